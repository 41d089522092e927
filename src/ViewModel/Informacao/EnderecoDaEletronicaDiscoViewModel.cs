/*
 * Backs a disc electronics address screen that holds nineteen sample rows, built once in the
 * constructor, in a read-only observable collection a view can bind to. Its two commands, confirm
 * and back, both pop this page off the navigation stack and save nothing first. The run hooks
 * finish at once, so the rows are never refilled or cleared when the page opens again.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Presentation.View;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Informacao
{
    public class EnderecoDaEletronicaDiscoViewModel : ModeloApresentacaoBase<Void, Void>
    {
        
        public EnderecoDaEletronicaDiscoViewModel(Solribex.Framework.Aplicacao.Messaging.Bus bus, Solribex.Presentation.View.NavigationController navigationController, Solribex.Presentation.View.MessageDialog messageDialog)
            : base(bus, messageDialog, navigationController)
        {
            this.comandoBtnConfirmar =  new Solribex.Presentation.View.SynchronizedCommand(this.TaskBtnConfirmar, Solribex.Presentation.View.SynchronizationBehavior.Silenced, reentrancyPrevention: true);
            this.comandoBtnVoltar = new Solribex.Presentation.View.SynchronizedCommand(this.TaskBtnVoltar, Solribex.Presentation.View.SynchronizationBehavior.Silenced, reentrancyPrevention: true);

            this.ListaDeTesteEnderecoEletronica = new ObservableCollection<TesteEnderecoEletronica>();

            // The loop covers index 1 through 19, which gives 19 rows. For index 1 the row reads
            // Disco 1, GRV: 326498, 249, Cabo 1, and each number then grows by one per row.
            for (int index = 1; index < 20; index++)
            {
                this.ListaDeTesteEnderecoEletronica.Add(new TesteEnderecoEletronica( "Disco", "Disco " + index.ToString(CultureInfo.CurrentCulture), "GRV: " + (326497+index).ToString(CultureInfo.CurrentCulture), (248+index).ToString(CultureInfo.CurrentCulture), "Cabo " + index.ToString(CultureInfo.CurrentCulture)));
            }
        }

        
        
        public ObservableCollection<TesteEnderecoEletronica> ListaDeTesteEnderecoEletronica
        {
            get;
        }
        public ICommand BtnConfirmar => this.comandoBtnConfirmar;
        public ICommand BtnVoltar => this.comandoBtnVoltar;
        
        
        
        /// <summary>
        /// Nothing needs preparing on start, because the list is filled in the constructor and
        /// stays the same afterwards.
        /// </summary>
        protected override Task OnRunStarting(Void input)
        {
            return Task.CompletedTask;
        }

        protected override Task OnRunFinishing()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Confirm and back are the same here: each awaits the pop of this page through WithSync.
        /// </summary>
        private async Task TaskBtnConfirmar()
        {
            await this.NavigationController.PopAsync(this).WithSync();
        }
        private async Task TaskBtnVoltar()
        {
            await this.NavigationController.PopAsync(this).WithSync();
        }
        
        
        private readonly Solribex.Presentation.View.SynchronizedCommand comandoBtnConfirmar;
        private readonly Solribex.Presentation.View.SynchronizedCommand comandoBtnVoltar;
    }
}
