/*
 * Holds the bindable state of this mode's navigation screen. It exposes the four controller models
 * from the constructor as read-only properties, plus four boolean flags whose setters raise
 * PropertyChanged only when the value actually changes. Its one command toggles ExibirBandeira,
 * which starts true. TimerRealinhar is a settable slot; nothing in this class creates, starts or
 * disposes it.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Input;
using Solribex.Aplicacao.Login.Apresentacao.AvisoSistema;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Presentation.View;
using Solribex.Presentation.View.Components.Seletor;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia
{
    public class ConteudoCentralNavegacaoFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuiaViewModel :
        IModeloApresentacaoConteudoPrincipal, INotifyPropertyChanged
    {
        /// <summary>
        /// The three menu flags start false.
        /// </summary>
        private bool menuBussola;
        private bool menuNovoBordadura;
        private bool menuRealinhamento;
        /// <summary>
        /// Starts true, so the first toggle of ComandoOcultarExibirBandeira hides the flag.
        /// </summary>
        private bool exibirBandeira = true;

        public ConteudoCentralNavegacaoFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuiaViewModel(
            ConfiguracaoFertil configuracaoFertil,
            ModeloAplicacaoControladorFertilMotorHidraulico modeloAplicacaoControladorFertilMotorHidraulico,
            ModeloAplicacaoControladorPulverizacaoNenhum modeloAplicacaoControladorPulverizacaoNenhum,
            ModeloAplicacaoControladorVeiculoGuia modeloAplicacaoControladorVeiculoGuia,
            Factory<AvisoSistemaPresenter> fabricaAvisoSistemaPresenter)
        {
            ConfiguracaoFertil = configuracaoFertil;
            ModeloAplicacaoControladorFertilMotorHidraulico = modeloAplicacaoControladorFertilMotorHidraulico;
            ModeloAplicacaoControladorPulverizacaoNenhum = modeloAplicacaoControladorPulverizacaoNenhum;
            ModeloAplicacaoControladorVeiculoGuia = modeloAplicacaoControladorVeiculoGuia;
            // The toggle goes through the property rather than the field, so each press raises
            // PropertyChanged: true becomes false, then true again.
            ComandoOcultarExibirBandeira = new SynchronizedCommand(() => ExibirBandeira = !ExibirBandeira);
        }

        public ConfiguracaoFertil ConfiguracaoFertil { get; }

        public ModeloAplicacaoControladorFertilMotorHidraulico ModeloAplicacaoControladorFertilMotorHidraulico { get; }

        public ModeloAplicacaoControladorPulverizacaoNenhum ModeloAplicacaoControladorPulverizacaoNenhum { get; }

        public ModeloAplicacaoControladorVeiculoGuia ModeloAplicacaoControladorVeiculoGuia { get; }

        public bool MenuBussola
        {
            get => menuBussola;
            set
            {
                // Same guard in all four setters: assigning the current value returns early and
                // raises no event, so bindings are not refreshed for no change.
                if (menuBussola == value) return;
                menuBussola = value;
                OnPropertyChanged();
            }
        }

        public bool MenuNovoBordadura
        {
            get => menuNovoBordadura;
            set
            {
                if (menuNovoBordadura == value) return;
                menuNovoBordadura = value;
                OnPropertyChanged();
            }
        }

        public bool MenuRealinhamento
        {
            get => menuRealinhamento;
            set
            {
                if (menuRealinhamento == value) return;
                menuRealinhamento = value;
                OnPropertyChanged();
            }
        }

        public bool ExibirBandeira
        {
            get => exibirBandeira;
            set
            {
                if (exibirBandeira == value) return;
                exibirBandeira = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Settable from outside; this class only stores the System.Threading.Timer and neither
        /// creates nor disposes it.
        /// </summary>
        public Timer TimerRealinhar { get; set; }

        public ICommand ComandoOcultarExibirBandeira { get; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the MenuBussola setter raises
        /// the event for "MenuBussola" without passing a string.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
