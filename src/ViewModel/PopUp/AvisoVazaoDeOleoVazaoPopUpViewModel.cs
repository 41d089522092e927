/*
 * View model for a warning popup that carries no data in or out. The constructor wires confirm and
 * back to synchronized commands. Back pops navigation and then calls Finish with Void.Value, and
 * confirm returns a completed task.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Domain.Application.Messaging;
using Solribex.Presentation.View;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp
{
    public class AvisoVazaoDeOleoVazaoPopUpViewModel :
        ModeloApresentacao<Void, Void>
    {
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;

        public AvisoVazaoDeOleoVazaoPopUpViewModel(Bus bus, NavigationController navigationController, MessageDialog messageDialog) :
            base(bus, messageDialog, navigationController)
        {
            this.comandoBtnConfirmar = new SynchronizedCommand(this.TaskBtnConfirmar, SynchronizationBehavior.NeutralizeConcurrency, true);
            this.comandoBtnVoltar = new SynchronizedCommand(this.TaskBtnVoltar, SynchronizationBehavior.NeutralizeConcurrency, true);
        }

        public override ICommand BtnConfirmar => this.comandoBtnConfirmar;
        public override ICommand BtnVoltar => comandoBtnVoltar;

        /// <summary>
        /// Confirm performs no navigation and never calls Finish.
        /// </summary>
        private Task TaskBtnConfirmar()
        {
            return Task.CompletedTask;
        }

        private async Task TaskBtnVoltar()
        {
            // Finish runs only after PopAsync completes, so the result follows the page removal.
            await this.NavigationController.PopAsync().WithSync();
            await this.Finish(Void.Value).WithSync();
        }
    }
}
