/*
 * Drives a pop-up that offers two routes, one to advanced motor configuration and one to a section
 * weight test, plus back and confirm actions. Each route command marks its button as pressed, pops
 * this pop-up off the navigation controller, runs the injected child presenter, sets the button
 * back to normal and then finishes with Void.Value. The two button-state properties raise change
 * notifications, so the view can show the pressed look while the route is running.
 */
using System.Threading.Tasks;
using System.Windows.Input;

using Solribex.Domain.Application.Messaging;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Estados;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Teste;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp
{
    public class ControladorRootPopUpViewModel :
        ModeloApresentacao<Void, Void>
    {
        /// <summary>
        /// Backing fields for the visual state of the two route buttons. They change only through
        /// their properties, so bindings are notified of every real change.
        /// </summary>
        private EstadosDoBotao estadoBtnConfiguracaoAvancada;
        private EstadosDoBotao estadoBtnTesteDePesoSecao;
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;
        private readonly SynchronizedCommand comandoBtnConfiguracaoAvancada;
        private readonly SynchronizedCommand comandoBtnTesteDePeso;
        /// <summary>
        /// Wraps each private task in a SynchronizedCommand and keeps the two child presenters for
        /// the route commands, which pass them to RunAsync. No navigation happens during
        /// construction.
        /// </summary>
        public ControladorRootPopUpViewModel(Bus bus,
            NavigationController navigationController,
            MessageDialog messageDialog,
            PresenterBase<MotorConfiguracaoAvancadaPopUpViewModel, Void, Void> motorConfiguracaoAvancadaPopUp,
            PresenterBase<TesteDeCalibracaoSecaoViewModel, Void, Void> testeDePesoSecao)
            : base(bus, messageDialog, navigationController)
        {
            comandoBtnConfirmar = new SynchronizedCommand(TaskBtnConfirmar);
            comandoBtnVoltar = new SynchronizedCommand(TaskBtnVoltar);
            comandoBtnConfiguracaoAvancada = new SynchronizedCommand(TaskBtnConfiguracaoAvancada);
            comandoBtnTesteDePeso = new SynchronizedCommand(TaskBtnTesteDePeso);
            MotorConfiguracaoAvancadaPopUp = motorConfiguracaoAvancadaPopUp;
            TesteDePesoSecao = testeDePesoSecao;
        }

        public PresenterBase<MotorConfiguracaoAvancadaPopUpViewModel, Void, Void> MotorConfiguracaoAvancadaPopUp { get; }
        public PresenterBase<TesteDeCalibracaoSecaoViewModel, Void, Void> TesteDePesoSecao { get; }
        public EstadosDoBotao ConfiguracaoEstadoBtnConfiguracaoAvancada
        {
            get => estadoBtnConfiguracaoAvancada;
            set
            {
                // An equal value returns early, so assigning Normal when the state is already
                // Normal raises no PropertyChanged.
                if (estadoBtnConfiguracaoAvancada == value) return;
                estadoBtnConfiguracaoAvancada = value;
                OnPropertyChanged(nameof(ConfiguracaoEstadoBtnConfiguracaoAvancada));
            }
        }
        public EstadosDoBotao ConfiguracaoEstadoBtnTesteDePesoSecao
        {
            get => estadoBtnTesteDePesoSecao;
            set
            {
                if (estadoBtnTesteDePesoSecao == value) return;
                estadoBtnTesteDePesoSecao = value;
                OnPropertyChanged(nameof(ConfiguracaoEstadoBtnTesteDePesoSecao));
            }
        }
        public ICommand BtnConfiguracaoAvancada
        {
            get => comandoBtnConfiguracaoAvancada;
        }
        public ICommand BtnTesteDePeso
        {
            get => comandoBtnTesteDePeso;
        }
        public override ICommand BtnConfirmar
        {
            get => comandoBtnConfirmar;
        }
        public override ICommand BtnVoltar
        {
            get => comandoBtnVoltar;
        }
        /// <summary>
        /// The pop comes before RunAsync, so the child presenter runs with this pop-up already
        /// popped. Finish is awaited only after RunAsync's task completes. If either navigation
        /// call throws, the button stays Pressionado and Finish is never reached.
        /// </summary>
        private async Task TaskBtnConfiguracaoAvancada()
        {
            ConfiguracaoEstadoBtnConfiguracaoAvancada = EstadosDoBotao.Pressionado;
            await NavigationController.PopAsync().WithSync();
            await NavigationController.RunAsync(MotorConfiguracaoAvancadaPopUp).WithSync();
            ConfiguracaoEstadoBtnConfiguracaoAvancada = EstadosDoBotao.Normal;
            await Finish(Void.Value).WithSync();
        }
        private async Task TaskBtnTesteDePeso()
        {
            ConfiguracaoEstadoBtnTesteDePesoSecao = EstadosDoBotao.Pressionado;
            await NavigationController.PopAsync().WithSync();
            await NavigationController.RunAsync(TesteDePesoSecao).WithSync();
            ConfiguracaoEstadoBtnTesteDePesoSecao = EstadosDoBotao.Normal;
            await Finish(Void.Value).WithSync();
        }
        /// <summary>
        /// Completes at once without navigating or finishing, so confirming has no effect here.
        /// </summary>
        private Task TaskBtnConfirmar()
        {
            return Task.CompletedTask;
        }
        /// <summary>
        /// Back only pops and finishes. No child presenter runs and no button state changes.
        /// </summary>
        private async Task TaskBtnVoltar()
        {
            await NavigationController.PopAsync().WithSync();
            await Finish(Void.Value).WithSync();
        }
    }
}
