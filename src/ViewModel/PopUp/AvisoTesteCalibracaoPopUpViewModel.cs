/*
 * View model for a warning popup whose result is a nullable bool. The constructor builds three
 * synchronized commands. Back finishes with null, the volume-warning command finishes with true,
 * and confirm does nothing. Both finishing paths pop the popup from navigation first and only then
 * call Finish. The caller can therefore tell the back path (null) apart from the warning path
 * (true).
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Domain.Application.Messaging;
using Solribex.Presentation.View;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp
{
    public class AvisoTesteCalibracaoPopUpViewModel :
        ModeloApresentacao<Void, bool?>
    {
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;
        private readonly SynchronizedCommand comandoAvisoVolumeColetadoNaoInformadoPopUp;

        public AvisoTesteCalibracaoPopUpViewModel(Bus bus, NavigationController navigationController, MessageDialog messageDialog) :
            base(bus, messageDialog, navigationController)
        {
            this.comandoBtnConfirmar = new SynchronizedCommand(this.TaskBtnConfirmar, SynchronizationBehavior.NeutralizeConcurrency, true);
            this.comandoBtnVoltar = new SynchronizedCommand(this.TaskBtnVoltar, SynchronizationBehavior.NeutralizeConcurrency, true);
            this.comandoAvisoVolumeColetadoNaoInformadoPopUp = new SynchronizedCommand(this.TaskAvisoVolumeColetadoNaoInformadoPopUp, SynchronizationBehavior.NeutralizeConcurrency, true);
        }

        public ICommand AvisoVolumeColetadoNaoInformadoPopUp => comandoAvisoVolumeColetadoNaoInformadoPopUp;
        public override ICommand BtnConfirmar => this.comandoBtnConfirmar;
        public override ICommand BtnVoltar => comandoBtnVoltar;

        /// <summary>
        /// Public and also exposed through a command, so it can be awaited directly as well as
        /// bound. It pops first, then reports true.
        /// </summary>
        public async Task TaskAvisoVolumeColetadoNaoInformadoPopUp()
        {
            await this.NavigationController.PopAsync().WithSync();
            await this.Finish(true).WithSync();
        }

        private Task TaskBtnConfirmar()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Uses null rather than false, so this path is distinct from the true sent by the warning
        /// command.
        /// </summary>
        private async Task TaskBtnVoltar()
        {
            await this.NavigationController.PopAsync().WithSync();
            await this.Finish(null).WithSync();
        }
    }
}
