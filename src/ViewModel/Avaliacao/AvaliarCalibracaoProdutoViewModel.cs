/*
 * Presentation model holding a product number and exposing confirm and back commands. Going back
 * pops the navigation stack and then ends the model's run with Void.Value.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Domain.Application.Messaging;
using Solribex.Presentation.View;
using Solribex.Presentation.View.Components;
using Solribex.Presentation.View.UseCase;
using Solribex.Domain.Application;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Avaliacao
{
    public class AvaliarCalibracaoProdutoViewModel : ModeloApresentacao<Void, Void>
    {
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;
        private int produto;

        public AvaliarCalibracaoProdutoViewModel(Bus bus, NavigationController navigationController, MessageDialog messageDialog)
            : base(bus, messageDialog, navigationController)
        {
            comandoBtnVoltar = new SynchronizedCommand(TaskBtnVoltar, SynchronizationBehavior.CombinedStart);
            comandoBtnConfirmar = new SynchronizedCommand(TaskBtnConfirmar, SynchronizationBehavior.CombinedStart);
        }

        public int Produto
        {
            get => produto;
            set
            {
                // Returns early when the value is unchanged, so bound views get PropertyChanged
                // only on a real change.
                if (produto == value) return;
                produto = value;
                OnPropertyChanged();
            }
        }

        public override ICommand BtnConfirmar => comandoBtnConfirmar;

        public override ICommand BtnVoltar => comandoBtnVoltar;

        private Task TaskBtnConfirmar()
        {
            return Task.CompletedTask;
        }

        private async Task TaskBtnVoltar()
        {
            // The pop is awaited before Finish, so this screen has already left the stack when its
            // run ends.
            await NavigationController.PopAsync().WithSync();
            await Finish(Void.Value).WithSync();
        }
    }
}
