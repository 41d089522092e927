/*
 * Backs a popup with one navigation option, the product electronics address screen. Its button
 * task marks the button pressed, pops the popup, runs the injected address presenter forward and,
 * once that run completes, resets the button and finishes with Void. Unlike the product popups, it
 * passes no Produto to its target. Confirm completes at once with no effect, and back only pops
 * and finishes.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Domain.Application.Messaging;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Informacao;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Estados;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Old = Solribex.Presentation.View.UseCase;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp
{
    /// <summary>
    /// Void in and out: the popup takes no input and its result only signals that it has finished.
    /// </summary>
    public class RootCortePopUpViewModel : ModeloApresentacao<Void, Void>
    {
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;
        private readonly SynchronizedCommand comandoBtnEndereco;

        public RootCortePopUpViewModel(
            Bus bus,
            NavigationController navigationController,
            MessageDialog messageDialog,
            PresenterBase<EnderecoDaEletronicaProdutoViewModel, Void, Void> enderecoDaEletronicaProduto) :
            base(bus, messageDialog, navigationController)
        {
            // The address presenter is kept for the life of this model and is run again on every
            // press of the address button.
            this.EnderecoDaEletronicaProduto = enderecoDaEletronicaProduto;
            this.comandoBtnConfirmar = new SynchronizedCommand(TaskBtnConfirmar);
            this.comandoBtnVoltar = new SynchronizedCommand(TaskBtnVoltar);
            this.comandoBtnEndereco = new SynchronizedCommand(TaskBtnEndereco);
        }

        //
        // BEGIN USE CASE MAPS AND VIEWMODELS PROXIES
        //
        
        public PresenterBase<EnderecoDaEletronicaProdutoViewModel, Void, Void> EnderecoDaEletronicaProduto { get; }

        //
        // END USE CASE MAPS AND VIEWMODELS PROXIES
        //

        
        //
        // BEGIN UI BINDINGS
        //
        
        
        EstadosDoBotao estadoBtnEndereco = EstadosDoBotao.Normal;
        /// <summary>
        /// Pressionado from the start of the address task until the target's run completes; the
        /// equality check skips notifications when the same state is set again.
        /// </summary>
        public EstadosDoBotao ConfiguracaoEstadoBtnEndereco
        {
            get => estadoBtnEndereco;
            set
            {
                if (estadoBtnEndereco == value) { return; }
                estadoBtnEndereco = value;
                OnPropertyChanged();
            }
        }
        
        public ICommand BtnEndereco => comandoBtnEndereco;
        
        public override ICommand BtnConfirmar => comandoBtnConfirmar;
        
        public override ICommand BtnVoltar => comandoBtnVoltar;
        
        //
        // END UI BINDINGS
        //
        
        private async Task TaskBtnEndereco()
        {
            this.ConfiguracaoEstadoBtnEndereco = EstadosDoBotao.Pressionado;
            
            // The popup is popped before the address screen is run forward, the same pop that back
            // performs.
            await this.NavigationController.PopAsync().WithSync();
            
            await LifecycleRunExtensions.RunAsync<EnderecoDaEletronicaProdutoViewModel, Void>(this.NavigationController, this.EnderecoDaEletronicaProduto, NavigationAction.Forward).WithSync();
            
            // Reached only if RunAsync completes without throwing; otherwise the button stays
            // Pressionado and Finish is never called.
            this.ConfiguracaoEstadoBtnEndereco = EstadosDoBotao.Normal;
            
            await Finish(Void.Value).WithSync();
        }

        /// <summary>
        /// nao faz nada no rootPopUp
        /// </summary>
        private Task TaskBtnConfirmar()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// competencia do controlador. cutting off handler
        /// </summary>
        private async Task TaskBtnVoltar()
        {
            // Back finishes right after the pop, with no button state to reset and no target to
            // run.
            await NavigationController.PopAsync().WithSync();
            await Finish(Void.Value).WithSync();
        }
    }
}
