/*
 * Backs a popup offering two disc settings screens: distribution disc control and disc address
 * configuration. Each command pops the popup, runs its injected presenter forward and then
 * finishes this model with Void, so the chosen screen's run completes before this model does.
 * Neither task passes a product number to its target. The command exposed as
 * BtnConfiguracaoDeControle runs the disc address presenter, while BtnControleDiscoDistribuicao
 * runs the distribution-control presenter. Confirm returns a completed task and does nothing; back
 * pops and finishes.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Domain.Application.Messaging;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Estados;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Old = Solribex.Presentation.View.UseCase;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp
{
    /// <summary>
    /// Void in and out, so nothing is passed through the lifecycle and the result only marks
    /// completion.
    /// </summary>
    public class RootDiscoPopUpViewModel : ModeloApresentacao<Void, Void>
    {
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;
        private readonly SynchronizedCommand comandoBtnControleDiscoDistribuicao;
        private readonly SynchronizedCommand comandoBtnConfiguracaoDeControle;

        /// <summary>
        /// Both presenters are injected once and reused on every press, so repeated presses run the
        /// same presenter instances.
        /// </summary>
        public RootDiscoPopUpViewModel(
            Bus bus,
            NavigationController navigationController,
            MessageDialog messageDialog,
            PresenterBase<ConfigurarControleDoDiscoDistribuicaoViewModel, Void, Void> configurarControleDoDiscoDistribuicao,
            PresenterBase<ConfiguracaoEnderecoDiscoViewModel, Void, Void> configuracaoEnderecoDisco) :
            base(bus, messageDialog, navigationController)
        {
            // Commands are created here and exposed through read-only properties, so the bound
            // instances never change after construction.
            this.comandoBtnConfirmar = new SynchronizedCommand(TaskBtnConfirmar);
            this.comandoBtnVoltar = new SynchronizedCommand(TaskBtnVoltar);
            
            this.comandoBtnControleDiscoDistribuicao = new SynchronizedCommand(TaskBtnControleDiscoDistribuicao);
            this.comandoBtnConfiguracaoDeControle = new SynchronizedCommand(TaskBtnConfiguracaoDeControle);
            
            this.ConfigurarControleDoDiscoDistribuicao = configurarControleDoDiscoDistribuicao;
            this.ConfiguracaoEnderecoDisco = configuracaoEnderecoDisco;
        }

        //
        // BEGIN USE CASE MAPS AND VIEWMODELS PROXIES
        //

        public PresenterBase<ConfigurarControleDoDiscoDistribuicaoViewModel, Void, Void> ConfigurarControleDoDiscoDistribuicao { get; }
        public PresenterBase<ConfiguracaoEnderecoDiscoViewModel, Void, Void> ConfiguracaoEnderecoDisco { get; }
        
        //
        // END USE CASE MAPS AND VIEWMODELS PROXIES
        //


        //
        // BEGIN UI BINDINGS
        //
        
        EstadosDoBotao estadoBtnControleDiscoDistribuicao = EstadosDoBotao.Normal;
        public EstadosDoBotao ConfiguracaoEstadoBtnControleDiscoDistribuicao
        {
            get => estadoBtnControleDiscoDistribuicao;
            set
            {
                if (estadoBtnControleDiscoDistribuicao == value) { return; }
                estadoBtnControleDiscoDistribuicao = value;
                OnPropertyChanged();
            }
        }
        
        EstadosDoBotao estadoBtnEnderecoDisco = EstadosDoBotao.Normal;
        public EstadosDoBotao ConfiguracaoEstadoBtnEnderecoDisco
        {
            get => estadoBtnEnderecoDisco;
            set
            {
                if (estadoBtnEnderecoDisco == value) { return; }
                estadoBtnEnderecoDisco = value;
                OnPropertyChanged();
            }
        }

        // configuracao do controle do disco de distribuicao
        public ICommand BtnControleDiscoDistribuicao => comandoBtnControleDiscoDistribuicao;
        
        // nao faz nada no rootPopUp
        public override ICommand BtnConfirmar => comandoBtnConfirmar;
        // cutting off handler
        public override ICommand BtnVoltar => comandoBtnVoltar;
        
        // endereco do disco botao chamada
        public ICommand BtnConfiguracaoDeControle => comandoBtnConfiguracaoDeControle;
        
        //
        // END UI BINDINGS
        //
        
        private async Task TaskBtnControleDiscoDistribuicao()
        {
            // The popup is popped first, then the distribution-control screen is run forward;
            // Finish is awaited only after that run's task completes.
            await this.NavigationController.PopAsync().WithSync();
            await LifecycleRunExtensions.RunAsync<ConfigurarControleDoDiscoDistribuicaoViewModel, Void>(this.NavigationController, this.ConfigurarControleDoDiscoDistribuicao, NavigationAction.Forward).WithSync();            
            // If RunAsync throws, this line is not reached and this model is left unfinished.
            await Finish(Void.Value).WithSync(); 
        }

        /// <summary>
        /// Runs the disc address presenter, ConfiguracaoEnderecoDisco, with the same pop, run and
        /// finish sequence as the distribution-control task.
        /// </summary>
        private async Task TaskBtnConfiguracaoDeControle()
        {
            await this.NavigationController.PopAsync().WithSync();
            // The forward run must complete before Finish, so this model ends only after the
            // address screen has finished its run.
            await LifecycleRunExtensions.RunAsync<ConfiguracaoEnderecoDiscoViewModel, Void>(this.NavigationController, this.ConfiguracaoEnderecoDisco, NavigationAction.Forward).WithSync();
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
        /// cutting off controler.
        /// </summary>
        private async Task TaskBtnVoltar()
        {
            // Back finishes right after the pop, without running either settings screen.
            await NavigationController.PopAsync().WithSync();
            await Finish(Void.Value).WithSync();
        }
    }
}
