/*
 * Drives a pop-up that leads to the GPS information presenter, with back and confirm actions. The
 * information command marks its button as pressed, pops this pop-up, runs the injected presenter,
 * restores the button to normal and then finishes with Void.Value. The button state is a notifying
 * property, so the view can show it as pressed while the route is in progress.
 */
using System.Threading.Tasks;
using System.Windows.Input;

using Solribex.Domain.Application.Messaging;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Estados;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Informacao;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp
{
    public class GpsPopUpViewModel :
        ModeloApresentacao<Void, Void>
    {
        /// <summary>
        /// Visual state of the GPS information button. It is Pressionado only between the start of
        /// TaskBtnInformacaoDoGps and the completion of its RunAsync.
        /// </summary>
        private EstadosDoBotao estadoBtnInformacaoGps;
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;
        private readonly SynchronizedCommand comandoBtnInformacaoDoGps;
        public GpsPopUpViewModel(Bus bus,
            NavigationController navigationController,
            MessageDialog messageDialog,
            PresenterBase<InformacaoDoGpsViewModel, Void, Void> informacaoDoGps)
            : base(bus, messageDialog, navigationController)
        {
            comandoBtnConfirmar = new SynchronizedCommand(TaskBtnConfirmar);
            comandoBtnVoltar = new SynchronizedCommand(TaskBtnVoltar);
            comandoBtnInformacaoDoGps = new SynchronizedCommand(TaskBtnInformacaoDoGps);
            InformacaoDoGps = informacaoDoGps;
        }

        public PresenterBase<InformacaoDoGpsViewModel, Void, Void> InformacaoDoGps { get;  }
        public EstadosDoBotao ConfiguracaoEstadoBtnInformacaoGps
        {
            get => estadoBtnInformacaoGps;
            set
            {
                // The early return on an equal value means a repeated assignment raises no
                // PropertyChanged.
                if (estadoBtnInformacaoGps == value) return;
                estadoBtnInformacaoGps = value;
                OnPropertyChanged(nameof(ConfiguracaoEstadoBtnInformacaoGps));
            }
        }
        public ICommand BtnInformacaoDoGps
        {
            get => comandoBtnInformacaoDoGps;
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
        /// The state is set to pressed before any navigation, so the view reflects the press right
        /// away. It is set back to Normal only after RunAsync's task completes, and Finish comes
        /// last. A throw from PopAsync or RunAsync leaves the state Pressionado and skips Finish.
        /// </summary>
        private async Task TaskBtnInformacaoDoGps()
        {
            ConfiguracaoEstadoBtnInformacaoGps = EstadosDoBotao.Pressionado;
            await NavigationController.PopAsync().WithSync();
            await NavigationController.RunAsync(InformacaoDoGps).WithSync();
            ConfiguracaoEstadoBtnInformacaoGps = EstadosDoBotao.Normal;
            await Finish(Void.Value).WithSync();
        }
        /// <summary>
        /// Completes at once, so confirm has no navigation effect in this pop-up.
        /// </summary>
        private Task TaskBtnConfirmar()
        {
            return Task.CompletedTask;
        }
        /// <summary>
        /// Back pops and finishes without touching the button state.
        /// </summary>
        private async Task TaskBtnVoltar()
        {
            await NavigationController.PopAsync().WithSync();
            await Finish(Void.Value).WithSync();
        }
    }
}
