/*
 * Backs a menu popup that leads to one of four injected presenters: installation settings, work
 * sensor settings, work speed settings and system information. Each of the four handlers runs the
 * same sequence. It marks its own button state Pressionado, pops the current navigation entry,
 * pushes its presenter as a modal, sets the state back to Normal once that call completes, and
 * finishes this presenter with Void.Value. The back command only pops and finishes, and the
 * confirm command completes immediately without navigating. The button states are bindable
 * properties that raise change notifications, so the view can show which button is active while
 * navigation is under way.
 */
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Estados;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Informacao;
using Solribex.Domain.Application.Messaging;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using System.Threading.Tasks;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp
{
    public class SistemaPopUpViewModel : ModeloApresentacao<Void, Void>
    {
        #region [ Atributos ]
        /// <summary>
        /// Every command is built once in the constructor around one private Task method and handed
        /// out unchanged through an ICommand property.
        /// </summary>
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;
        private readonly SynchronizedCommand comandoBtnConfiguracaoDeInstalacao;
        private readonly SynchronizedCommand comandoBtnConfiguracaoSensorDeTrabalho;
        private readonly SynchronizedCommand comandoBtnConfiguracaoVelocidadeDeTrabalho;
        private readonly SynchronizedCommand comandoBtnInformacaoDoSistema;

        /// <summary>
        /// Visual states for the four navigation buttons. Each handler sets its own field to
        /// Pressionado on entry and back to Normal after its modal's RunAsync completes.
        /// </summary>
        private EstadosDoBotao configuracaoEstadoBtnInstalacao;
        private EstadosDoBotao configuracaoEstadoBtnSensorTrabalho;
        private EstadosDoBotao configuracaoEstadoBtnVelocidadeTrabalho;
        private EstadosDoBotao configuracaoEstadoBtnInformacaoSistema;
        #endregion [ Atributos ]

        #region [ Construtor ]

        /// <summary>
        /// The four presenters are stored as given and reused on every press, so each button always
        /// opens the same presenter instance.
        /// </summary>
        public SistemaPopUpViewModel(
            Bus bus, 
            NavigationController navigationController,
            MessageDialog messageDialog,
            PresenterBase <ConfiguracaoDeInstalacaoViewModel,Void,Void> configuracaoDeInstalacao,
            PresenterBase<ConfigurarSensorDeTrabalhoViewModel, Void, Void> configurarSensorDeTrabalho,
            PresenterBase<ConfigurarVelocidadeDeTrabalhoViewModel, Void, Void> configurarVelocidadeDeTrabalho,
            PresenterBase<InformacaoDoSistemaViewModel, Void, Void> informacaoDoSistema) : base(bus, messageDialog, navigationController)
        {
            #region [ Comando ]

            comandoBtnConfirmar = new SynchronizedCommand(TaskBtnConfirmar);
            comandoBtnVoltar = new SynchronizedCommand(TaskBtnVoltar);
            comandoBtnConfiguracaoDeInstalacao = new SynchronizedCommand(TaskBtnConfiguracaoDeInstalacao);
            comandoBtnConfiguracaoSensorDeTrabalho = new SynchronizedCommand(TaskBtnConfiguracaoSensorDeTrabalho);
            comandoBtnConfiguracaoVelocidadeDeTrabalho = new SynchronizedCommand(TaskBtnConfiguracaoVelocidadeDeTrabalho);
            comandoBtnInformacaoDoSistema = new SynchronizedCommand(TaskBtnInformacaoDoSistema);
            #endregion [ Comando ]

            ConfiguracaoDeInstalacao = configuracaoDeInstalacao;
            ConfigurarSensorDeTrabalho = configurarSensorDeTrabalho;
            ConfigurarVelocidadeDeTrabalho = configurarVelocidadeDeTrabalho;
            InformacaoDoSistema = informacaoDoSistema;
        }
        #endregion [ Construtor ]

        #region [ Propriedades ]

        /// <summary>
        /// Both overrides supply the base class's confirm and back buttons with this popup's own
        /// commands.
        /// </summary>
        public override System.Windows.Input.ICommand BtnConfirmar => comandoBtnConfirmar;
        public override System.Windows.Input.ICommand BtnVoltar => comandoBtnVoltar;
        public PresenterBase<ConfiguracaoDeInstalacaoViewModel, Void,Void> ConfiguracaoDeInstalacao { get; }
        public PresenterBase<ConfigurarSensorDeTrabalhoViewModel, Void, Void> ConfigurarSensorDeTrabalho { get; }
        public PresenterBase<ConfigurarVelocidadeDeTrabalhoViewModel, Void, Void> ConfigurarVelocidadeDeTrabalho { get; }
        public PresenterBase<InformacaoDoSistemaViewModel, Void, Void> InformacaoDoSistema { get; }
        /// <summary>
        /// Returns early when the value is unchanged, so bindings are notified only on a real
        /// change; the other three state properties follow the same pattern.
        /// </summary>
        public EstadosDoBotao ConfiguracaoEstadoBtnInstalacao
        {
            get => configuracaoEstadoBtnInstalacao;
            set
            {
                if (configuracaoEstadoBtnInstalacao == value) return;

                configuracaoEstadoBtnInstalacao = value;

                OnPropertyChanged(nameof(ConfiguracaoEstadoBtnInstalacao));
            }
        }

        public EstadosDoBotao ConfiguracaoEstadoBtnSensorTrabalho
        {
            get => configuracaoEstadoBtnSensorTrabalho;
            set
            {
                if (configuracaoEstadoBtnSensorTrabalho == value) return;

                configuracaoEstadoBtnSensorTrabalho = value;

                OnPropertyChanged(nameof(ConfiguracaoEstadoBtnSensorTrabalho));
            }
        }

        public EstadosDoBotao ConfiguracaoEstadoBtnVelocidadeTrabalho
        {
            get => configuracaoEstadoBtnVelocidadeTrabalho;
            set
            {
                if (configuracaoEstadoBtnVelocidadeTrabalho == value) return;

                configuracaoEstadoBtnVelocidadeTrabalho = value;

                OnPropertyChanged(nameof(ConfiguracaoEstadoBtnVelocidadeTrabalho));
            }
        }
        public EstadosDoBotao ConfiguracaoEstadoBtnInformacaoSistema
        {
            get => configuracaoEstadoBtnInformacaoSistema;
            set
            {
                if (configuracaoEstadoBtnInformacaoSistema == value) return;

                configuracaoEstadoBtnInformacaoSistema = value;

                OnPropertyChanged(nameof(ConfiguracaoEstadoBtnInformacaoSistema));
            }
        }
        /// <summary>
        /// Exposed as ICommand for binding; each getter returns the command instance created in the
        /// constructor.
        /// </summary>
        public System.Windows.Input.ICommand BtnConfiguracaoDeInstalacao => comandoBtnConfiguracaoDeInstalacao;
        public System.Windows.Input.ICommand BtnConfiguracaoSensorDeTrabalho => comandoBtnConfiguracaoSensorDeTrabalho;
        public System.Windows.Input.ICommand BtnConfiguracaoVelocidadeDeTrabalho => comandoBtnConfiguracaoVelocidadeDeTrabalho;
        public System.Windows.Input.ICommand BtnInformacaoDoSistema => comandoBtnInformacaoDoSistema;
        #endregion [ Propriedades ]

        #region [ Métodos ]
        /// <summary>
        /// The back path pops the current entry and finishes with Void.Value, without touching any
        /// button state.
        /// </summary>
        private async Task TaskBtnVoltar()
        {
            await NavigationController.PopAsync().WithSync();
            await Finish(Void.Value).WithSync();
        }

        /// <summary>
        /// Confirmar completes immediately; it neither navigates nor calls Finish.
        /// </summary>
        private Task TaskBtnConfirmar()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Example: pressing the installation button sets its state to Pressionado, pops this
        /// popup's entry, pushes ConfiguracaoDeInstalacao as a modal and waits for that task, then
        /// sets the state to Normal and finishes. If any awaited call throws, the state stays
        /// Pressionado and Finish is not reached.
        /// </summary>
        private async Task TaskBtnConfiguracaoDeInstalacao()
        {
            ConfiguracaoEstadoBtnInstalacao = EstadosDoBotao.Pressionado;
            await NavigationController.PopAsync().WithSync();
            await NavigationController.RunAsync(ConfiguracaoDeInstalacao, NavigationAction.PushModal).WithSync();
            ConfiguracaoEstadoBtnInstalacao = EstadosDoBotao.Normal;
            await Finish(Void.Value).WithSync();
        }

        /// <summary>
        /// Same sequence as the installation handler, using the sensor button state and the
        /// ConfigurarSensorDeTrabalho presenter.
        /// </summary>
        private async Task TaskBtnConfiguracaoSensorDeTrabalho()
        {
            ConfiguracaoEstadoBtnSensorTrabalho = EstadosDoBotao.Pressionado;
            await NavigationController.PopAsync().WithSync();
            await NavigationController.RunAsync(ConfigurarSensorDeTrabalho, NavigationAction.PushModal).WithSync();
            ConfiguracaoEstadoBtnSensorTrabalho = EstadosDoBotao.Normal;
            await Finish(Void.Value).WithSync();
        }

        /// <summary>
        /// Same sequence again, driving the speed button state and opening
        /// ConfigurarVelocidadeDeTrabalho.
        /// </summary>
        private async Task TaskBtnConfiguracaoVelocidadeDeTrabalho()
        {
            ConfiguracaoEstadoBtnVelocidadeTrabalho = EstadosDoBotao.Pressionado;
            await NavigationController.PopAsync().WithSync();
            await NavigationController.RunAsync(ConfigurarVelocidadeDeTrabalho, NavigationAction.PushModal).WithSync();
            ConfiguracaoEstadoBtnVelocidadeTrabalho = EstadosDoBotao.Normal;
            await Finish(Void.Value).WithSync();
        }

        /// <summary>
        /// Same sequence again, driving the information button state and opening
        /// InformacaoDoSistema.
        /// </summary>
        private async Task TaskBtnInformacaoDoSistema()
        {
            ConfiguracaoEstadoBtnInformacaoSistema = EstadosDoBotao.Pressionado;
            await NavigationController.PopAsync().WithSync();
            await NavigationController.RunAsync(InformacaoDoSistema, NavigationAction.PushModal).WithSync();
            ConfiguracaoEstadoBtnInformacaoSistema = EstadosDoBotao.Normal;
            await Finish(Void.Value).WithSync();
        }
        #endregion [ Métodos ]
    }
}
