/*
 * Backs the product root popup, which carries a product number into three follow-up screens:
 * calibration evaluation, tank configuration and the advanced-configuration popup. The caller sets
 * Produto on this model, and each button task copies it into the chosen presenter's model before
 * that presenter runs forward, so the advanced popup can pass the same number on again. Each press
 * marks its button pressed, pops this popup, runs the target, restores the button once that run
 * completes and finishes with Void. Confirm does nothing; back pops and finishes without copying
 * anything.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Domain.Application.Messaging;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Avaliacao;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Estados;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Old = Solribex.Presentation.View.UseCase;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp
{
    /// <summary>
    /// Void in and out, so the product number travels only through the Produto property, never
    /// through the lifecycle input.
    /// </summary>
    public class RootProdutoPopUpViewModel : ModeloApresentacao<Void, Void>
    {
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;
        private readonly SynchronizedCommand comandoBtnAvaliarCalibracao;
        private readonly SynchronizedCommand comandoBtnConfigurarTanque;
        private readonly SynchronizedCommand comandoBtnConfiguracaoAvancada;

        /// <summary>
        /// All three target presenters are injected; the advanced one wraps
        /// ProdutoRootConfiguracaoAvancadaPopUpViewModel, which repeats this popup's pattern one
        /// level deeper.
        /// </summary>
        public RootProdutoPopUpViewModel(
            Bus bus,
            NavigationController navigationController,
            MessageDialog messageDialog,
            PresenterBase<AvaliarCalibracaoProdutoViewModel, Void, Void> avaliarCalibracaoProduto,
            PresenterBase<ConfigurarTanqueProdutoViewModel, Void, Void> configurarTanqueProduto,
            PresenterBase<ProdutoRootConfiguracaoAvancadaPopUpViewModel, Void, Void> produtoRootConfiguracaoAvancadaPopUp) :
            base(bus, messageDialog, navigationController)
        {
            this.comandoBtnConfirmar = new SynchronizedCommand(TaskBtnConfirmar);
            this.comandoBtnVoltar = new SynchronizedCommand(TaskBtnVoltar);

            // Each command wraps its task and is created once, so the ICommand properties below
            // always return the same instance.
            this.comandoBtnAvaliarCalibracao = new SynchronizedCommand(TaskBtnAvaliarCalibracao);
            
            this.comandoBtnConfigurarTanque = new SynchronizedCommand(TaskBtnConfigurarTanque);
            this.comandoBtnConfiguracaoAvancada = new SynchronizedCommand(TaskBtnConfiguracaoAvancada);

            this.AvaliarCalibracaoProduto = avaliarCalibracaoProduto;
            this.ConfigurarTanqueProduto = configurarTanqueProduto;
            this.ProdutoRootConfiguracaoAvancadaPopUp = produtoRootConfiguracaoAvancadaPopUp;

        }

        //
        // BEGIN USE CASE MAPS AND VIEWMODELS PROXIES
        //

        public PresenterBase<AvaliarCalibracaoProdutoViewModel, Void, Void> AvaliarCalibracaoProduto { get; }
        
        public PresenterBase<ConfigurarTanqueProdutoViewModel, Void, Void> ConfigurarTanqueProduto { get; }

        /// <summary>
        /// Presenter for the nested advanced popup; its model's Produto is overwritten on each
        /// press of the advanced button.
        /// </summary>
        public PresenterBase<ProdutoRootConfiguracaoAvancadaPopUpViewModel, Void, Void> ProdutoRootConfiguracaoAvancadaPopUp { get; }

        /// <summary>
        /// Product number shared with every target screen, 0 until the caller assigns it. It is
        /// read only when a button task runs, so a later change affects the next press but not a
        /// screen already opened.
        /// </summary>
        int produto;
        public int Produto
        {
            get => produto;
            set
            {
                if (produto == value) { return; }
                produto = value;
                OnPropertyChanged();
            }
        }
        
        //
        // END USE CASE MAPS AND VIEWMODELS PROXIES
        //
        
        
        
        //
        // BEGIN UI BINDINGS
        //
        
        EstadosDoBotao estadoBtnAvaliarCalibracao = EstadosDoBotao.Normal;
        /// <summary>
        /// Pressionado from the start of the calibration task until its target's run completes; the
        /// other two state properties follow the same equality-checked pattern.
        /// </summary>
        public EstadosDoBotao ConfiguracaoEstadoBtnAvaliarCalibracao
        {
            get => estadoBtnAvaliarCalibracao;
            set
            {
                if (estadoBtnAvaliarCalibracao == value) { return; }
                estadoBtnAvaliarCalibracao = value;
                OnPropertyChanged();
            }
        }
        
        EstadosDoBotao estadoBtnConfigurarTanque = EstadosDoBotao.Normal;
        public EstadosDoBotao ConfiguracaoEstadoBtnConfigurarTanque
        {
            get => estadoBtnConfigurarTanque;
            set
            {
                if (estadoBtnConfigurarTanque == value) { return; }
                estadoBtnConfigurarTanque = value;
                OnPropertyChanged();
            }
        }
        

        EstadosDoBotao estadoBtnConfiguracaoAvancada = EstadosDoBotao.Normal;
        public EstadosDoBotao ConfiguracaoEstadoBtnConfiguracaoAvancada
        {
            get => estadoBtnConfiguracaoAvancada;
            set
            {
                if (estadoBtnConfiguracaoAvancada == value) { return; }
                estadoBtnConfiguracaoAvancada = value;
                OnPropertyChanged();
            }
        }

        public ICommand BtnAvaliarCalibracao => comandoBtnAvaliarCalibracao;

        public ICommand BtnConfigurarTanque => comandoBtnConfigurarTanque;

        public ICommand BtnConfiguracaoAvancada => comandoBtnConfiguracaoAvancada;

        
        public override ICommand BtnConfirmar => comandoBtnConfirmar;
        public override ICommand BtnVoltar => comandoBtnVoltar;
        
        //
        // END UI BINDINGS
        //
        
        private async Task TaskBtnAvaliarCalibracao()
        {
            // The copy comes first so the calibration model holds the product before it is run;
            // with Produto 5 here, AvaliarCalibracaoProduto.ModeloApresentacao.Produto becomes 5.
            this.AvaliarCalibracaoProduto.ModeloApresentacao.Produto = this.Produto;
            this.ConfiguracaoEstadoBtnAvaliarCalibracao = EstadosDoBotao.Pressionado;
            // The popup is popped before the forward run, the same pop the back button uses.
            await this.NavigationController.PopAsync().WithSync(); 
            await LifecycleRunExtensions.RunAsync<AvaliarCalibracaoProdutoViewModel, Void>(this.NavigationController, this.AvaliarCalibracaoProduto, NavigationAction.Forward).WithSync(); //chama render 
            // Reached only when RunAsync's task completes without throwing; an exception leaves
            // the button Pressionado and skips Finish.
            this.ConfiguracaoEstadoBtnAvaliarCalibracao = EstadosDoBotao.Normal;
            await Finish(Void.Value).WithSync();

        }

        /// <summary>
        /// Same copy, press, pop, run, reset and finish sequence, aimed at the tank configuration
        /// screen.
        /// </summary>
        private async Task TaskBtnConfigurarTanque()
        {
            this.ConfigurarTanqueProduto.ModeloApresentacao.Produto = this.Produto;
            this.ConfiguracaoEstadoBtnConfigurarTanque = EstadosDoBotao.Pressionado;
            await this.NavigationController.PopAsync().WithSync();
            await LifecycleRunExtensions.RunAsync<ConfigurarTanqueProdutoViewModel, Void>(this.NavigationController, this.ConfigurarTanqueProduto, NavigationAction.Forward).WithSync();
            this.ConfiguracaoEstadoBtnConfigurarTanque = EstadosDoBotao.Normal;
            await Finish(Void.Value).WithSync();
        }

        /// <summary>
        /// Opens the nested advanced popup. For example, Produto 5 is copied into it, and pressing
        /// its error-band button then copies 5 on into FaixaDeErroDaDose, so the number reaches the
        /// grandchild screen.
        /// </summary>
        private async Task TaskBtnConfiguracaoAvancada()
        {
            this.ProdutoRootConfiguracaoAvancadaPopUp.ModeloApresentacao.Produto = this.Produto;
            this.ConfiguracaoEstadoBtnConfiguracaoAvancada = EstadosDoBotao.Pressionado;
            await this.NavigationController.PopAsync().WithSync(); 
            await LifecycleRunExtensions.RunAsync<ProdutoRootConfiguracaoAvancadaPopUpViewModel, Void>(this.NavigationController, this.ProdutoRootConfiguracaoAvancadaPopUp, NavigationAction.Forward).WithSync();
            // Here the awaited run is the nested popup's whole run, so this button stays pressed
            // until that popup's run completes.
            this.ConfiguracaoEstadoBtnConfiguracaoAvancada = EstadosDoBotao.Normal;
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
        /// cutting off controler
        /// </summary>
        private async Task TaskBtnVoltar()
        {
            // Back pops and finishes without copying Produto or changing any button state.
            await NavigationController.PopAsync().WithSync();
            await Finish(Void.Value).WithSync();
        }
    }
}
