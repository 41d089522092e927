/*
 * Presents a menu of five configuration sub-screens and a way to leave it. Each of seven commands
 * runs one private task. Two of the tasks pop this screen off the navigation stack, and five push
 * a child presenter and await it. The child presenters come from injected factories but are built
 * only on first use and then cached, so repeated visits reuse one instance per sub-screen. While a
 * child screen is awaited, the matching button-state property is held at Pressionado and then set
 * back to Normal, and each change raises a property notification for the view.
 */
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Informacao;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Estados;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao
{
    /// <summary>
    /// Takes Void as both input and result, so it is opened without data and hands nothing back to
    /// its caller.
    /// </summary>
    public class ConfigurarProdutoViewModel : ModeloApresentacaoBase<Void, Void>
    {
        /// <summary>
        /// Backing command for each button. The public ICommand properties below expose these same
        /// instances, which are created once in the constructor and never replaced.
        /// </summary>
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;

        private readonly SynchronizedCommand comandoBtnConfigurarTanque;

        private readonly SynchronizedCommand comandoBtnConfigurarVelocidade;

        private readonly SynchronizedCommand comandoBtnConfigurarSecao;

        private readonly SynchronizedCommand comandoBtnConfigurarFaixaDeErroDose;

        private readonly SynchronizedCommand comandoBtnEnderecoDaEletronicaProduto;


        /// <summary>
        /// One factory per child screen. Each is invoked at most once, from the matching lazy
        /// property below.
        /// </summary>
        private readonly Factory<PresenterBase<ConfigurarTanqueProdutoViewModel, Void, Void>> fabricaConfigurarTanqueProduto;

        private readonly Factory<PresenterBase<ConfigurarVelocidadeDeTrabalhoViewModel, Void, Void>> fabricaConfigurarVelocidadeDeTrabalho;

        private readonly Factory<PresenterBase<ConfigurarSecaoViewModel, Void, Void>> fabricaConfigurarSecao;

        private readonly Factory<PresenterBase<FaixaDeErroDaDoseViewModel, Void, Void>> fabricaFaixaDeErroDaDose;

        private readonly Factory<PresenterBase<EnderecoDaEletronicaProdutoViewModel, Void, Void>> fabricaEnderecoDaEletronicaProduto;

        /// <summary>
        /// Cached child presenters, null until the corresponding property is first read.
        /// </summary>
        private PresenterBase<ConfigurarTanqueProdutoViewModel, Void, Void> configurarTanqueProduto;
        private PresenterBase<ConfigurarVelocidadeDeTrabalhoViewModel, Void, Void> configurarVelocidadeDeTrabalho;
        private PresenterBase<ConfigurarSecaoViewModel, Void, Void> configurarSecao;
        private PresenterBase<FaixaDeErroDaDoseViewModel, Void, Void> faixaDeErroDaDose;
        private PresenterBase<EnderecoDaEletronicaProdutoViewModel, Void, Void> enderecoDaEletronicaProduto;
        /// <summary>
        /// Visual state of each menu button, exposed through the ...Pressionado properties. Each
        /// starts at the enum's default value until a button task assigns it.
        /// </summary>
        private EstadosDoBotao estadoBotaoTanque;
        private EstadosDoBotao estadoBotaoVelocidade;
        private EstadosDoBotao estadoBotaoSecao;
        private EstadosDoBotao estadoBotaoFaixaErroDose;
        private EstadosDoBotao estadoBotaoEnderecoEletronica;

        public ConfigurarProdutoViewModel(
            Bus bus,
            NavigationController navigationController,
            MessageDialog messageDialog,
            Factory<PresenterBase<ConfigurarTanqueProdutoViewModel, Void, Void>> fabricaConfigurarTanqueProduto,
            Factory<PresenterBase<ConfigurarVelocidadeDeTrabalhoViewModel, Void, Void>> fabricaConfigurarVelocidadeDeTrabalho,
            Factory<PresenterBase<ConfigurarSecaoViewModel, Void, Void>> fabricaConfigurarSecao,
            Factory<PresenterBase<FaixaDeErroDaDoseViewModel, Void, Void>> fabricaFaixaDeErroDaDose,
            Factory<PresenterBase<EnderecoDaEletronicaProdutoViewModel, Void, Void>> fabricaEnderecoDaEletronicaProduto) : base(bus, messageDialog, navigationController)
        {
            // Each command wraps one of the private task methods at the end of the class, so every
            // public Btn... property maps to exactly one task.
            comandoBtnConfirmar = new SynchronizedCommand(TaskBtnConfirmar);
            comandoBtnVoltar = new SynchronizedCommand(TaskBtnVoltar);
            comandoBtnConfigurarTanque = new SynchronizedCommand(TaskBtnConfigurarTanque);
            comandoBtnConfigurarVelocidade = new SynchronizedCommand(TaskBtnConfigurarVelocidade);
            comandoBtnConfigurarSecao = new SynchronizedCommand(TaskBtnConfigurarSecao);
            comandoBtnConfigurarFaixaDeErroDose = new SynchronizedCommand(TaskBtnConfigurarFaixaDeErroDose);
            comandoBtnEnderecoDaEletronicaProduto = new SynchronizedCommand(TaskBtnEnderecoDaEletronicaProduto);

            this.fabricaConfigurarVelocidadeDeTrabalho = fabricaConfigurarVelocidadeDeTrabalho;
            this.fabricaConfigurarTanqueProduto = fabricaConfigurarTanqueProduto;
            this.fabricaConfigurarSecao = fabricaConfigurarSecao;
            this.fabricaFaixaDeErroDaDose = fabricaFaixaDeErroDaDose;
            this.fabricaEnderecoDaEletronicaProduto = fabricaEnderecoDaEletronicaProduto;
        }

        /// <summary>
        /// Creates the presenter on first read and caches it. Later reads, including every later
        /// tap on the tank button, get the same instance, so whatever state that presenter keeps
        /// carries over between visits.
        /// </summary>
        public PresenterBase<ConfigurarTanqueProdutoViewModel, Void, Void> ConfigurarTanqueProduto
        {
            get
            {
                if (configurarTanqueProduto == null)
                    configurarTanqueProduto = fabricaConfigurarTanqueProduto.Create();
                return configurarTanqueProduto;
            }
        }

        /// <summary>
        /// Same lazy create-and-cache pattern as ConfigurarTanqueProduto, for the working-speed
        /// screen.
        /// </summary>
        public PresenterBase<ConfigurarVelocidadeDeTrabalhoViewModel, Void, Void> ConfigurarVelocidadeDeTrabalho
        {
            get
            {
                if (configurarVelocidadeDeTrabalho == null)
                    configurarVelocidadeDeTrabalho = fabricaConfigurarVelocidadeDeTrabalho.Create();
                return configurarVelocidadeDeTrabalho;
            }
        }

        public PresenterBase<ConfigurarSecaoViewModel, Void, Void> ConfigurarSecao
        {
            get
            {
                if (configurarSecao == null)
                    configurarSecao = fabricaConfigurarSecao.Create();
                return configurarSecao;
            }
        }


        public PresenterBase<FaixaDeErroDaDoseViewModel, Void, Void> FaixaDeErroDaDose
        {
            get
            {
                if (faixaDeErroDaDose == null)
                    faixaDeErroDaDose = fabricaFaixaDeErroDaDose.Create();
                return faixaDeErroDaDose;
            }
        }

        /// <summary>
        /// Same lazy pattern again. This is the last of the five cached child presenters.
        /// </summary>
        public PresenterBase<EnderecoDaEletronicaProdutoViewModel, Void, Void> EnderecoDaEletronicaProduto
        {
            get
            {
                if (enderecoDaEletronicaProduto == null)
                    enderecoDaEletronicaProduto = fabricaEnderecoDaEletronicaProduto.Create();
                return enderecoDaEletronicaProduto;
            }
        }

        /// <summary>
        /// Bound by the view to show the tank button's state. Because of the equality check,
        /// assigning the current value raises no notification, so only real transitions such as
        /// Normal to Pressionado reach the view.
        /// </summary>
        public EstadosDoBotao TanquePressionado
        {
            get => estadoBotaoTanque;
            set
            {
                if (estadoBotaoTanque == value) return;
                estadoBotaoTanque = value;
                OnPropertyChanged();
            }
        }

        public EstadosDoBotao VelocidadePressionado
        {
            get => estadoBotaoVelocidade;
            set
            {
                if (estadoBotaoVelocidade == value) return;
                estadoBotaoVelocidade = value;
                OnPropertyChanged();
            }
        }

        public EstadosDoBotao ConfiguracaoSecaoPressionado
        {
            get => estadoBotaoSecao;
            set
            {
                if (estadoBotaoSecao == value) return;
                estadoBotaoSecao = value;
                OnPropertyChanged();
            }
        }

        public EstadosDoBotao FaixaErroDosePressionado
        {
            get => estadoBotaoFaixaErroDose;
            set
            {
                if (estadoBotaoFaixaErroDose == value) return;
                estadoBotaoFaixaErroDose = value;
                OnPropertyChanged();
            }
        }
        public EstadosDoBotao EnderecoEletronicaPressionado
        {
            get => estadoBotaoEnderecoEletronica;
            set
            {
                if (estadoBotaoEnderecoEletronica == value) return;
                estadoBotaoEnderecoEletronica = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Read-only exposure of the commands for binding. The view receives the same command
        /// object on every read.
        /// </summary>
        public System.Windows.Input.ICommand BtnConfirmar { get => comandoBtnConfirmar; }
        public System.Windows.Input.ICommand BtnVoltar { get => comandoBtnVoltar; }

        public System.Windows.Input.ICommand BtnConfigurarTanque { get => comandoBtnConfigurarTanque; }

        public System.Windows.Input.ICommand BtnConfigurarVelocidade { get => comandoBtnConfigurarVelocidade; }

        public System.Windows.Input.ICommand BtnConfigurarSecao { get => comandoBtnConfigurarSecao; }

        public System.Windows.Input.ICommand BtnConfigurarFaixaDeErroDose { get => comandoBtnConfigurarFaixaDeErroDose; }

        public System.Windows.Input.ICommand BtnEnderecoDaEletronicaProduto { get => comandoBtnEnderecoDaEletronicaProduto; }

        /// <summary>
        /// Nothing needs preparing and the Void input carries no data, so the run starts with an
        /// already completed task.
        /// </summary>
        protected override System.Threading.Tasks.Task OnRunStarting(Void input)
        {

            return System.Threading.Tasks.Task.CompletedTask;
        }

        /// <summary>
        /// No cleanup is done and no result is produced when the run finishes.
        /// </summary>
        protected override System.Threading.Tasks.Task OnRunFinishing()
        {
            return System.Threading.Tasks.Task.CompletedTask;
        }

        /// <summary>
        /// Confirm and back both just pop this screen. No value is stored or returned here, since
        /// the result type is Void.
        /// </summary>
        private async System.Threading.Tasks.Task TaskBtnConfirmar()
        {
            await NavigationController.PopAsync(this).WithSync();
        }

        private async System.Threading.Tasks.Task TaskBtnVoltar()
        {
            await NavigationController.PopAsync(this).WithSync();
        }

        /// <summary>
        /// Marks the button pressed, pushes the cached tank presenter and waits for that screen to
        /// finish, then restores Normal. The state stays Pressionado for the whole time the child
        /// screen is open.
        /// </summary>
        private async System.Threading.Tasks.Task TaskBtnConfigurarTanque()
        {
            TanquePressionado = EstadosDoBotao.Pressionado;

            await NavigationController.PushAsync<ConfigurarTanqueProdutoViewModel>(
                    ConfigurarTanqueProduto).WithSync();

            TanquePressionado = EstadosDoBotao.Normal;
        }

        /// <summary>
        /// Same press, push and restore sequence as TaskBtnConfigurarTanque, using the
        /// working-speed presenter.
        /// </summary>
        private async System.Threading.Tasks.Task TaskBtnConfigurarVelocidade()
        {
            VelocidadePressionado = EstadosDoBotao.Pressionado;

            await NavigationController.PushAsync<ConfigurarVelocidadeDeTrabalhoViewModel>(
                    ConfigurarVelocidadeDeTrabalho).WithSync();

            VelocidadePressionado = EstadosDoBotao.Normal;
        }

        /// <summary>
        /// Same sequence, using the section presenter.
        /// </summary>
        private async System.Threading.Tasks.Task TaskBtnConfigurarSecao()
        {
            ConfiguracaoSecaoPressionado = EstadosDoBotao.Pressionado;

            await NavigationController.PushAsync<ConfigurarSecaoViewModel>(
                    ConfigurarSecao).WithSync();

            ConfiguracaoSecaoPressionado = EstadosDoBotao.Normal;
        }

        /// <summary>
        /// Same sequence, using the dose-error-range presenter.
        /// </summary>
        private async System.Threading.Tasks.Task TaskBtnConfigurarFaixaDeErroDose()
        {
            FaixaErroDosePressionado = EstadosDoBotao.Pressionado;

            await NavigationController.PushAsync<FaixaDeErroDaDoseViewModel>(
                    FaixaDeErroDaDose).WithSync();

            FaixaErroDosePressionado = EstadosDoBotao.Normal;

        }

        /// <summary>
        /// Same sequence for the last button, using the product-electronics-address presenter.
        /// </summary>
        private async System.Threading.Tasks.Task TaskBtnEnderecoDaEletronicaProduto()
        {
            EnderecoEletronicaPressionado = EstadosDoBotao.Pressionado;

            await NavigationController.PushAsync<EnderecoDaEletronicaProdutoViewModel>(
                    EnderecoDaEletronicaProduto).WithSync();

            EnderecoEletronicaPressionado = EstadosDoBotao.Normal;
        }
    }
}
