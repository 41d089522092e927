/*
 * Drives an advanced-configuration popup for one product, offering two follow-up screens: the dose
 * error band and the section-cut inertia. Each of these buttons runs a task that copies this
 * model's Produto into the target presenter's model and marks the button pressed. The task then
 * pops the popup, runs the target presenter forward and, once that run completes, restores the
 * button and finishes this model with Void. Produto is read only at press time, so the caller must
 * set it first, as RootProdutoPopUpViewModel does before opening this popup. Confirm does nothing,
 * and back pops and finishes without opening anything.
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
    /// Input and result are both Void, so Produto, set directly on the model, is the only data this
    /// popup receives.
    /// </summary>
    public class ProdutoRootConfiguracaoAvancadaPopUpViewModel : ModeloApresentacao<Void, Void>
    {
        /// <summary>
        /// Each command is built once in the constructor and handed out by its matching ICommand
        /// property, so bindings always get the same instance.
        /// </summary>
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;
        private readonly SynchronizedCommand comandoBtnFaixaDeErro;
        private readonly SynchronizedCommand comandoBtnInerciaDoCorteDeSecao;
        
        /// <summary>
        /// The two target presenters are injected and kept, so the same instances receive Produto
        /// and are run on every press.
        /// </summary>
        public ProdutoRootConfiguracaoAvancadaPopUpViewModel(
            Bus bus,
            NavigationController navigationController,
            MessageDialog messageDialog,
            PresenterBase<FaixaDeErroDaDoseViewModel, Void, Void> faixaDeErroDaDose,
            PresenterBase<InerciaDoCorteDeSecaoViewModel, Void, Void> inerciaDoCorteDeSecao) :
            base(bus, messageDialog, navigationController)
        {
            this.comandoBtnConfirmar = new SynchronizedCommand(TaskBtnConfirmar);
            this.comandoBtnVoltar = new SynchronizedCommand(TaskBtnVoltar);
            this.comandoBtnFaixaDeErro = new SynchronizedCommand(TaskBtnFaixaDeErro);
            this.comandoBtnInerciaDoCorteDeSecao = new SynchronizedCommand(TaskBtnInerciaDoCorteDeSecao);
            this.FaixaDeErroDaDose = faixaDeErroDaDose;
            this.InerciaDoCorteDeSecao = inerciaDoCorteDeSecao;
        }

        //
        // BEGIN USE CASE MAPS AND VIEWMODELS PROXIES
        //
        
        public PresenterBase<FaixaDeErroDaDoseViewModel, Void, Void> FaixaDeErroDaDose { get; }
        public PresenterBase<InerciaDoCorteDeSecaoViewModel, Void, Void> InerciaDoCorteDeSecao { get; }

        /// <summary>
        /// Product number handed in by the opening popup, 0 until assigned; the setter's equality
        /// check means assigning the same value raises no PropertyChanged.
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

        EstadosDoBotao estadoBtnFaixaDeErro = EstadosDoBotao.Normal;
        /// <summary>
        /// Bound to the error-band button: Pressionado while its task is opening and running the
        /// target, Normal otherwise.
        /// </summary>
        public EstadosDoBotao ConfiguracaoEstadoBtnFaixaDeErro
        {
            get => estadoBtnFaixaDeErro;
            set
            {
                if (estadoBtnFaixaDeErro == value) { return; }
                estadoBtnFaixaDeErro = value;
                OnPropertyChanged();
            }
        }

        EstadosDoBotao estadoBtnInerciaDoCorteDeSecao = EstadosDoBotao.Normal;
        public EstadosDoBotao ConfiguracaoEstadoBtnInerciaDoCorteDeSecao
        {
            get => estadoBtnInerciaDoCorteDeSecao;
            set
            {
                if (estadoBtnInerciaDoCorteDeSecao == value) { return; }
                estadoBtnInerciaDoCorteDeSecao = value;
                OnPropertyChanged();
            }
        }

        // faixa de erro click btn
        public ICommand BtnFaixaDeErro => comandoBtnFaixaDeErro;
        
        // inercia do corte de secao click btn
        public ICommand BtnInerciaDoCorteDeSecao => comandoBtnInerciaDoCorteDeSecao;

        // nao faz nada no advance config
        public override ICommand BtnConfirmar => comandoBtnConfirmar;
        // cutting off handler
        public override ICommand BtnVoltar => comandoBtnVoltar;
        
        //
        // END UI BINDINGS
        //
        
        private async Task TaskBtnFaixaDeErro()
        {
            // Copied before navigation so the error-band model already holds the product when
            // RunAsync starts it; Produto 3 here becomes Produto 3 there.
            this.FaixaDeErroDaDose.ModeloApresentacao.Produto = this.Produto;
            this.ConfiguracaoEstadoBtnFaixaDeErro = EstadosDoBotao.Pressionado;
            // The popup is popped first, the same pop the back button uses, and only then is the
            // target run forward.
            await this.NavigationController.PopAsync().WithSync();
            await LifecycleRunExtensions.RunAsync<FaixaDeErroDaDoseViewModel, Void>(this.NavigationController, this.FaixaDeErroDaDose, NavigationAction.Forward).WithSync();
            // Reached only when RunAsync's task completes without throwing; otherwise the button
            // stays Pressionado and Finish is skipped.
            this.ConfiguracaoEstadoBtnFaixaDeErro = EstadosDoBotao.Normal;
            // Finishing comes last, after the child screen's run, and returns Void.Value to match
            // the Void result type.
            await Finish(Void.Value).WithSync();
        }
        
        /// <summary>
        /// Same copy, press, pop, run, reset and finish sequence as the error-band task, applied to
        /// the section-cut inertia presenter and its own button state.
        /// </summary>
        private async Task TaskBtnInerciaDoCorteDeSecao()
        {
            this.InerciaDoCorteDeSecao.ModeloApresentacao.Produto = this.Produto;
            this.ConfiguracaoEstadoBtnInerciaDoCorteDeSecao = EstadosDoBotao.Pressionado;
            await this.NavigationController.PopAsync().WithSync();
            await LifecycleRunExtensions.RunAsync<InerciaDoCorteDeSecaoViewModel, Void>(this.NavigationController, this.InerciaDoCorteDeSecao, NavigationAction.Forward).WithSync(); // ir para pagina
            this.ConfiguracaoEstadoBtnInerciaDoCorteDeSecao = EstadosDoBotao.Normal;
            await Finish(Void.Value).WithSync();
        }
        
        /// <summary>
        /// nao faz nada no advance config.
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
            // Back only pops and finishes; no button state changes and no child screen runs.
            await NavigationController.PopAsync().WithSync();
            await Finish(Void.Value).WithSync();

        }
    }
}
