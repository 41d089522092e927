/*
 * Holds the bindable state for a view: the configuration and controller model passed to the
 * constructor, four observable collections of alarm and telemetry messages, three menu visibility
 * flags and a ShapeMap. Every property setter stores a new value only when it differs by Equals,
 * then raises PropertyChanged through OnPropertyChanged. Bound views therefore refresh when a
 * value is replaced but not when the same value is assigned again. Two collection-change handlers
 * stamp a fixed legend onto telemetry items as they are added. They act only on collections whose
 * CollectionChanged event they are attached to.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.ApontamentosAlarme;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.ApontamentosAlarmeResumido;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasContinua;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasContinuaResumida;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Mathematics.Model.Drawing;
using Solribex.Mathematics.Model.GeoMapping;
using Solribex.Presentation.View.Components.Seletor;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilHidraulico
{
    public class ConteudoCentralNavegacaoFertilMotorHidraulicoViewModel : IModeloApresentacaoConteudoPrincipal, INotifyPropertyChanged
    {
        #region Event Handlers

        /// <summary>
        /// Raised synchronously from OnPropertyChanged with the name of the property that changed;
        /// it stays null until a view subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Produce / Consume Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Collections.ObjectModel.ObservableCollection<Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.ApontamentosAlarme.ColecaoApontamentoAlarme> colecaoDeColecaoApontamentoAlarme;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Collections.ObjectModel.ObservableCollection<Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasContinua.ColecaoTelemetriaContinua> colecaoDeColecaoTelemetriaContinua;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Collections.ObjectModel.ObservableCollection<Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.ApontamentosAlarmeResumido.ColecaoApontamentoAlarmeResumido> colecaoDeColecaoApontamentoAlarmeResumido;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Collections.ObjectModel.ObservableCollection<Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasContinuaResumida.ColecaoTelemetriaContinuaResumida> colecaoDeColecaoTelemetriaContinuaResumida;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil.ConfiguracaoFertil configuracaoFertil;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Solribex.Maquina.Controladores.ModeloAplicacao.Fertil.ModeloAplicacaoControladorFertilMotorHidraulico modeloAplicacaoControladorFertilMotorHidraulico;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool menuVistaAbre = true;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool menuVistaFecha;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool menuRealinhamento;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ShapeMap shapeMapKdTree;

        #endregion

        #region Old Fields

        /// <summary>
        /// Legend given to each ColecaoTelemetriaContinua added to a watched collection; it differs
        /// from the resumida legend below only in its colour value, and both use the same Paint
        /// arguments.
        /// </summary>
        private LegendWithPaint legendaTelemetriaContinua = new LegendaFixa(
            new Color(80, 0, 80, 0), new Paint(0f, Colors.Black, true));
        private LegendWithPaint legendaTelemetriaContinuaResumida = new LegendaFixa(
            new Color(80, 0, 100, 0), new Paint(0f, Colors.Black, true));

        #endregion

        #region Constructors

        /// <summary>
        /// Assigns through the properties rather than the fields, so the Equals guard applies. A
        /// null argument leaves the field null without raising anything. Any event raised here
        /// reaches no one, because no handler can be subscribed before construction ends.
        /// </summary>
        public ConteudoCentralNavegacaoFertilMotorHidraulicoViewModel(
            ConfiguracaoFertil configuracaoFertil, ModeloAplicacaoControladorFertilMotorHidraulico modeloAplicacaoControladorFertilMotorHidraulico)
        {
            ConfiguracaoFertil = configuracaoFertil;
            ModeloAplicacaoControladorFertilMotorHidraulico = modeloAplicacaoControladorFertilMotorHidraulico;
        }

        #endregion

        #region Produce / Consume Properties

        public System.Collections.ObjectModel.ObservableCollection<ColecaoApontamentoAlarme> ColecaoDeColecaoApontamentoAlarme
        {
            get => colecaoDeColecaoApontamentoAlarme;
            set
            {
                // Object.Equals is true for the same reference, for both null, or by a type's own
                // equality override, so assigning the current collection again raises no event;
                // changes to the collection's items are reported by the collection itself, not by
                // this property.
                if (Equals(ColecaoDeColecaoApontamentoAlarme, value)) return;
                colecaoDeColecaoApontamentoAlarme = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ColecaoDeColecaoApontamentoAlarme)));
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<ColecaoTelemetriaContinua> ColecaoDeColecaoTelemetriaContinua
        {
            get => colecaoDeColecaoTelemetriaContinua;
            set
            {
                if (Equals(ColecaoDeColecaoTelemetriaContinua, value)) return;
                colecaoDeColecaoTelemetriaContinua = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ColecaoDeColecaoTelemetriaContinua)));
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<ColecaoApontamentoAlarmeResumido> ColecaoDeColecaoApontamentoAlarmeResumido
        {
            get => colecaoDeColecaoApontamentoAlarmeResumido;
            set
            {
                if (Equals(ColecaoDeColecaoApontamentoAlarmeResumido, value)) return;
                colecaoDeColecaoApontamentoAlarmeResumido = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ColecaoDeColecaoApontamentoAlarmeResumido)));
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<ColecaoTelemetriaContinuaResumida> ColecaoDeColecaoTelemetriaContinuaResumida
        {
            get => colecaoDeColecaoTelemetriaContinuaResumida;
            set
            {
                if (Equals(ColecaoDeColecaoTelemetriaContinuaResumida, value)) return;
                colecaoDeColecaoTelemetriaContinuaResumida = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ColecaoDeColecaoTelemetriaContinuaResumida)));
            }
        }

        public ConfiguracaoFertil ConfiguracaoFertil
        {
            get => configuracaoFertil;
            set
            {
                // Compares against the field rather than the property; the result matches the
                // collection setters, which compare through the getter.
                if (Equals(configuracaoFertil, value)) return;
                configuracaoFertil = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ConfiguracaoFertil)));
            }
        }

        public ModeloAplicacaoControladorFertilMotorHidraulico ModeloAplicacaoControladorFertilMotorHidraulico
        {
            get => modeloAplicacaoControladorFertilMotorHidraulico;
            set
            {
                if (Equals(modeloAplicacaoControladorFertilMotorHidraulico, value)) return;
                modeloAplicacaoControladorFertilMotorHidraulico = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ModeloAplicacaoControladorFertilMotorHidraulico)));
            }
        }

        // ViewVisibility

        /// <summary>
        /// Quando verdadeiro abre o menu para seleção das configurações de cada seção do menu de configuração de máquina.
        /// </summary>
        public bool MenuVistaAbre
        {
            get => menuVistaAbre;
            set
            {
                // Repeating the current value is ignored, e.g. setting MenuVistaAbre to true right
                // after construction raises nothing because it already starts true.
                if (menuVistaAbre == value)
                    return;
                menuVistaAbre = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(MenuVistaAbre)));
            }
        }

        /// <summary>
        /// Quando verdadeiro fecha o menu para seleção das configurações de cada seção do menu de configuração de máquina.
        /// </summary>
        public bool MenuVistaFecha
        {
            get => menuVistaFecha;
            set
            {
                if (menuVistaFecha == value)
                    return;
                menuVistaFecha = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(MenuVistaFecha)));
            }
        }

        /// <summary>
        /// Quando verdadeiro abre o menu para seleção das configurações a serem realizadas nas opções de
        /// realinhamento da telemetria da máquina.
        /// </summary>
        public bool MenuRealinhamento
        {
            get => menuRealinhamento;
            set
            {
                if (menuRealinhamento == value)
                    return;
                menuRealinhamento = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(MenuRealinhamento)));
            }
        }

        /// <summary>
        /// ShapeMap com os pontos de telemetria obtidos da execução que não foram realinhados e não geraram uma tela apta a ser exibida.
        /// </summary>
        public ShapeMap ShapeMapKdTree
        {
            get => shapeMapKdTree;
            set
            {
                // Notifies only when a different ShapeMap is assigned, judged by Equals; changes
                // made inside the current ShapeMap are not reported through this property.
                if (Equals(shapeMapKdTree, value)) return;
                shapeMapKdTree = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShapeMapKdTree)));
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Handles only Add notifications; removals, replacements, moves and resets are ignored. So
        /// is any change after which the sender holds no items, e.g. the Reset raised by Clear.
        /// </summary>
        private void ColecaoDeColecaoTelemetriaContinuaOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The sender must be an ObservableCollection of ColecaoTelemetriaContinua, otherwise
            // this cast throws InvalidCastException.
            if (((System.Collections.ObjectModel.ObservableCollection<ColecaoTelemetriaContinua>)sender).Count == 0)
            {
                return;
            }

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Every new item gets the legendaTelemetriaContinua value, overwriting any
                    // legend it arrived with; an item of another type in NewItems throws
                    // InvalidCastException in the foreach.
                    foreach (ColecaoTelemetriaContinua item in e.NewItems)
                    {
                        item.Legenda = legendaTelemetriaContinua;
                    }
                    break;
            }
        }

        /// <summary>
        /// Follows the same rules as the handler above, for the resumida collection and its legend.
        /// </summary>
        private void ColecaoDeColecaoTelemetriaContinuaResumidaOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (((System.Collections.ObjectModel.ObservableCollection<ColecaoTelemetriaContinuaResumida>)sender).Count == 0)
            {
                return;
            }

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (ColecaoTelemetriaContinuaResumida item in e.NewItems)
                    {
                        item.Legenda = legendaTelemetriaContinuaResumida;
                    }

                    break;
            }
        }

        /// <summary>
        /// Protected so derived classes can raise notifications for their own properties; the
        /// null-conditional call makes it a no-op when no handler is subscribed.
        /// </summary>
        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }

        #endregion
    }
}
