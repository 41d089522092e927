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

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Produce / Consume Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Collections.ObjectModel.ObservableCollection<Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.ApontamentosAlarme.ColecaoApontamentoAlarme> zd;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Collections.ObjectModel.ObservableCollection<Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasContinua.ColecaoTelemetriaContinua> ze;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Collections.ObjectModel.ObservableCollection<Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.ApontamentosAlarmeResumido.ColecaoApontamentoAlarmeResumido> zf;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Collections.ObjectModel.ObservableCollection<Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasContinuaResumida.ColecaoTelemetriaContinuaResumida> zg;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil.ConfiguracaoFertil zh;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Solribex.Maquina.Controladores.ModeloAplicacao.Fertil.ModeloAplicacaoControladorFertilMotorHidraulico zi;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool zj = true;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool zk;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool zl;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ShapeMap zm;

        #endregion

        #region Old Fields

        private LegendWithPaint legendaTelemetriaContinua = new LegendaFixa(
            new Color(80, 0, 80, 0), new Paint(0f, Colors.Black, true));
        private LegendWithPaint legendaTelemetriaContinuaResumida = new LegendaFixa(
            new Color(80, 0, 100, 0), new Paint(0f, Colors.Black, true));

        #endregion

        #region Constructors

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
            get => zd;
            set
            {
                if (Equals(ColecaoDeColecaoApontamentoAlarme, value)) return;
                zd = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ColecaoDeColecaoApontamentoAlarme)));
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<ColecaoTelemetriaContinua> ColecaoDeColecaoTelemetriaContinua
        {
            get => ze;
            set
            {
                if (Equals(ColecaoDeColecaoTelemetriaContinua, value)) return;
                ze = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ColecaoDeColecaoTelemetriaContinua)));
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<ColecaoApontamentoAlarmeResumido> ColecaoDeColecaoApontamentoAlarmeResumido
        {
            get => zf;
            set
            {
                if (Equals(ColecaoDeColecaoApontamentoAlarmeResumido, value)) return;
                zf = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ColecaoDeColecaoApontamentoAlarmeResumido)));
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<ColecaoTelemetriaContinuaResumida> ColecaoDeColecaoTelemetriaContinuaResumida
        {
            get => zg;
            set
            {
                if (Equals(ColecaoDeColecaoTelemetriaContinuaResumida, value)) return;
                zg = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ColecaoDeColecaoTelemetriaContinuaResumida)));
            }
        }

        public ConfiguracaoFertil ConfiguracaoFertil
        {
            get => zh;
            set
            {
                if (Equals(zh, value)) return;
                zh = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ConfiguracaoFertil)));
            }
        }

        public ModeloAplicacaoControladorFertilMotorHidraulico ModeloAplicacaoControladorFertilMotorHidraulico
        {
            get => zi;
            set
            {
                if (Equals(zi, value)) return;
                zi = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ModeloAplicacaoControladorFertilMotorHidraulico)));
            }
        }

        // ViewVisibility

        /// <summary>
        /// Quando verdadeiro abre o menu para seleção das configurações de cada seção do menu de configuração de máquina.
        /// </summary>
        public bool MenuVistaAbre
        {
            get => zj;
            set
            {
                if (zj == value)
                    return;
                zj = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(MenuVistaAbre)));
            }
        }

        /// <summary>
        /// Quando verdadeiro fecha o menu para seleção das configurações de cada seção do menu de configuração de máquina.
        /// </summary>
        public bool MenuVistaFecha
        {
            get => zk;
            set
            {
                if (zk == value)
                    return;
                zk = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(MenuVistaFecha)));
            }
        }

        /// <summary>
        /// Quando verdadeiro abre o menu para seleção das configurações a serem realizadas nas opções de
        /// realinhamento da telemetria da máquina.
        /// </summary>
        public bool MenuRealinhamento
        {
            get => zl;
            set
            {
                if (zl == value)
                    return;
                zl = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(MenuRealinhamento)));
            }
        }

        /// <summary>
        /// ShapeMap com os pontos de telemetria obtidos da execução que não foram realinhados e não geraram uma tela apta a ser exibida.
        /// </summary>
        public ShapeMap ShapeMapKdTree
        {
            get => zm;
            set
            {
                if (Equals(zm, value)) return;
                zm = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShapeMapKdTree)));
            }
        }

        #endregion

        #region Event Handlers

        private void ColecaoDeColecaoTelemetriaContinuaOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (((System.Collections.ObjectModel.ObservableCollection<ColecaoTelemetriaContinua>)sender).Count == 0)
            {
                return;
            }

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (ColecaoTelemetriaContinua item in e.NewItems)
                    {
                        item.Legenda = legendaTelemetriaContinua;
                    }
                    break;
            }
        }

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

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }

        #endregion
    }
}
