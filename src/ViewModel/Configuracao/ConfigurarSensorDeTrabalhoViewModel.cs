/*
 * Drives the work-sensor configuration screen: each button is a SynchronizedCommand that either
 * pushes another screen onto the NavigationController or pops this one. The electronics-address
 * screen is built lazily from its factory on first access and reused afterwards. The information
 * notice gets a fresh presenter from its factory every time it is opened.
 * EnderecoEletronicaPressionado is set to Pressionado before the address screen is pushed and back
 * to Normal once that push has been awaited, so the view can show the button as held while that
 * navigation runs. Confirm and back both just pop this screen, and no setting is written here.
 */
using System;
using System.Windows.Input;
using System.Threading.Tasks;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Estados;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Informacao;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.DispositivosAplicativo;
using Solribex.Aplicacao.Login.Apresentacao.AvisoSistema;


namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao
{
    public class ConfigurarSensorDeTrabalhoViewModel : ModeloApresentacaoBase<Void, Void>
    {
        #region Campos
        /// <summary>
        /// Used to build a new notice presenter on each press of the inversion-notice button; no
        /// presenter from it is cached.
        /// </summary>
        private readonly Factory<AvisoSistemaPresenter> fabricaAvisoSistemaPresenter;
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;
        private readonly SynchronizedCommand comandoBtnConfigurarEnderecoEletronicaSensorTrabalho;
        private readonly SynchronizedCommand comandoBtnConfiguracaoPower;
		private readonly SynchronizedCommand comandoBtnAvisoInverterLeituraDoSensorPopUp;
        /// <summary>
        /// The factory and the cached address presenter work as a pair: the cached field stays null
        /// until EnderecoDaEletronicaSensorDeTrabalho is first read.
        /// </summary>
        private readonly Factory<PresenterBase<EnderecoDaEletronicaSensorDeTrabalhoViewModel, Void, Void>> fabricaEnderecoDaEletronicaSensorDeTrabalho;
        private PresenterBase<EnderecoDaEletronicaSensorDeTrabalhoViewModel, Void, Void> enderecoDaEletronicaSensorDeTrabalho;
        #endregion Campos

        #region Construtor
        public ConfigurarSensorDeTrabalhoViewModel(
            Bus bus,
            NavigationController navigationController,
            MessageDialog messageDialog,
            Factory<PresenterBase<EnderecoDaEletronicaSensorDeTrabalhoViewModel, Void, Void>> fabricaEnderecoDaEletronicaSensorDeTrabalho,
            Factory<AvisoSistemaPresenter> fabricaAvisoSistemaPresenter)
            : base(bus, messageDialog, navigationController)
        {
            this.comandoBtnConfirmar = new SynchronizedCommand(this.TaskBtnConfirmar);
            this.comandoBtnVoltar = new SynchronizedCommand(this.TaskBtnVoltar);
            this.comandoBtnConfiguracaoPower = new SynchronizedCommand(this.TaskBtnSensorPower);
            this.comandoBtnConfigurarEnderecoEletronicaSensorTrabalho = new SynchronizedCommand(this.TaskBtnConfigurarEnderecoEletronicaSensorTrabalho);
            this.comandoBtnAvisoInverterLeituraDoSensorPopUp = new SynchronizedCommand(this.TaskAvisoInverterLeituraDoSensorPopUp);
            this.fabricaEnderecoDaEletronicaSensorDeTrabalho = fabricaEnderecoDaEletronicaSensorDeTrabalho;
            this.fabricaAvisoSistemaPresenter = fabricaAvisoSistemaPresenter;
        }
        #endregion Construtor

        #region Propriedades
        /// <summary>
        /// Creates the address presenter on the first read and returns that same instance
        /// afterwards, so repeated presses push one presenter rather than building a new one each
        /// time.
        /// </summary>
        public PresenterBase<EnderecoDaEletronicaSensorDeTrabalhoViewModel, Void, Void> EnderecoDaEletronicaSensorDeTrabalho
        {
            get
            {
                if (this.enderecoDaEletronicaSensorDeTrabalho == null)
                    this.enderecoDaEletronicaSensorDeTrabalho = this.fabricaEnderecoDaEletronicaSensorDeTrabalho.Create();

                return this.enderecoDaEletronicaSensorDeTrabalho;
            }
        }

        private EstadosDoBotao enderecoEletronicaPressionado;
        /// <summary>
        /// Visual state of the address button; the setter ignores equal values, so a change
        /// notification is raised only on a real transition such as Normal to Pressionado.
        /// </summary>
        public EstadosDoBotao EnderecoEletronicaPressionado
        {
            get => this.enderecoEletronicaPressionado;

            set
            {
                if (this.enderecoEletronicaPressionado == value)
                    return;

                this.enderecoEletronicaPressionado = value;
                OnPropertyChanged();
            }
        }

        private EstadosDoBotao informacaoPressionado;
        /// <summary>
        /// Uses the same change-only notification pattern as EnderecoEletronicaPressionado.
        /// </summary>
        public EstadosDoBotao InformacaoPressionado
        {
            get => this.informacaoPressionado;

            set
            {
                if (this.informacaoPressionado == value)
                    return;

                this.informacaoPressionado = value;
                OnPropertyChanged();
            }
        }
        #endregion Propriedades

        #region Comandos
        public ICommand BtnConfiguracaoPower { get => this.comandoBtnConfiguracaoPower; }
        public ICommand ComandoAvisoInverterLeituraDoSensorPopUp { get => this.comandoBtnAvisoInverterLeituraDoSensorPopUp; }
        public ICommand BtnConfigurarEnderecoEletronicaSensorTrabalho { get => this.comandoBtnConfigurarEnderecoEletronicaSensorTrabalho; }
        public ICommand BtnConfirmar { get => this.comandoBtnConfirmar; }
        public ICommand BtnVoltar { get => this.comandoBtnVoltar; }
        #endregion Comandos

        #region Metodos Herdados
        /// <summary>
        /// Takes no input and loads nothing, so the screen has no state to prepare before it is
        /// shown.
        /// </summary>
        protected override Task OnRunStarting(Void input)
        {
            return Task.CompletedTask;
        }

        protected override Task OnRunFinishing()
        {
            return Task.CompletedTask;
        }
        #endregion Metodos Herdados

        #region Metodos
        private async Task TaskAvisoInverterLeituraDoSensorPopUp()
        {
            AvisoSistemaPresenter avisoSistemaPresenter = this.fabricaAvisoSistemaPresenter.Create();

            // Opens an informational notice that explains the two sensor-reading modes: when
            // enabled, an activated sensor turns on Start; when disabled, a deactivated sensor
            // does.
            await this.NavigationController.PushAsync(avisoSistemaPresenter, new EntradaAvisoSistema
            (
                TipoAvisoSistema.Informacao,
                $"Informação",
                $"Habilitado: Sensor acionado liga o Start.\n\n\nDesabilitado: Sensor desacionado liga o Start.",
                "",
                "",
                ""
            ));               
        }

        private Task TaskBtnSensorPower()
        {
            return Task.CompletedTask;
        }

        private async Task TaskBtnConfigurarEnderecoEletronicaSensorTrabalho()
        {
            // The button is marked pressed before the push is awaited and returns to Normal only
            // after PushAsync completes; if the push throws, the state stays Pressionado.
            this.EnderecoEletronicaPressionado = EstadosDoBotao.Pressionado;
            await this.NavigationController.PushAsync(this.EnderecoDaEletronicaSensorDeTrabalho);
            this.EnderecoEletronicaPressionado = EstadosDoBotao.Normal;
        }

        private async Task TaskBtnConfirmar()
        {
            // Confirm and back behave the same way: both pop this screen without saving anything.
            await this.NavigationController.PopAsync(this);
        }

        private async Task TaskBtnVoltar()
        {
            await this.NavigationController.PopAsync(this);
        }

        #endregion Metodos     

    }
}
