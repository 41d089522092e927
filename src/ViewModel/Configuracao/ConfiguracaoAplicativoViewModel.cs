/*
 * Hub screen for application settings. Each of five buttons pushes one settings sub-screen,
 * Confirmar runs the controller's parameter command and leaves, and Voltar just leaves. Sub-screen
 * presenters come from injected factories; each is created on its first use and reused for every
 * later push. Each push handler marks its button Pressionado, awaits the navigation push and sets
 * it back to Normal, so the view can show which button is in use. Nothing is loaded when the
 * screen starts, and the ConfiguracaoFertil passed to the constructor is what Confirmar acts on.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Estados;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Informacao;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao
{
    public class ConfiguracaoAplicativoViewModel : ModeloApresentacaoBase<Void, Void>
    {
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;
        private readonly SynchronizedCommand comandoBtnConfigurarTanque;
        private readonly SynchronizedCommand comandoBtnConfigurarVelocidade;
        private readonly SynchronizedCommand comandoBtnConfigurarSecao;
        private readonly SynchronizedCommand comandoBtnConfigurarFaixaDeErroDose;
        private readonly SynchronizedCommand comandoBtnEnderecoDaEletronicaProduto;

        /// <summary>
        /// The factories are kept rather than called here, so a presenter is only built when its
        /// property is first read.
        /// </summary>
        private readonly Factory<PresenterBase<ConfigurarTanqueProdutoViewModel, Void, Void>> fabricaConfigurarTanqueProduto;
        private readonly Factory<PresenterBase<ConfigurarVelocidadeDeTrabalhoViewModel, Void, Void>> fabricaConfigurarVelocidadeDeTrabalho;
        private readonly Factory<PresenterBase<ConfigurarSecaoViewModel, Void, Void>> fabricaConfigurarSecao;
        private readonly Factory<PresenterBase<FaixaDeErroDaDoseViewModel, Void, Void>> fabricaFaixaDeErroDaDose;
        private readonly Factory<PresenterBase<Informacao.EnderecoDaEletronicaProdutoViewModel, Void, Void>> fabricaEnderecoDaEletronicaProduto;

        /// <summary>
        /// Cached presenters, null until the matching property is first read. After that the same
        /// instance is pushed every time, so any state it holds carries over between visits.
        /// </summary>
        private PresenterBase<ConfigurarTanqueProdutoViewModel, Void, Void> configurarTanqueProduto;
        private PresenterBase<ConfigurarVelocidadeDeTrabalhoViewModel, Void, Void> configurarVelocidadeDeTrabalho;
        private PresenterBase<ConfigurarSecaoViewModel, Void, Void> configurarSecao;
        private PresenterBase<FaixaDeErroDaDoseViewModel, Void, Void> faixaDeErroDaDose;
        private PresenterBase<Informacao.EnderecoDaEletronicaProdutoViewModel, Void, Void> enderecoDaEletronicaProduto;


        public ConfiguracaoAplicativoViewModel(
            Framework.Aplicacao.Messaging.Bus bus,
            ConfiguracaoFertil configuracaoFertil,
            NavigationController navigationController,
            MessageDialog messageDialog,
            Factory<PresenterBase<ConfigurarTanqueProdutoViewModel, Void, Void>> fabricaConfigurarTanqueProduto,
            Factory<PresenterBase<ConfigurarVelocidadeDeTrabalhoViewModel, Void, Void>> fabricaConfigurarVelocidadeDeTrabalho,
            Factory<PresenterBase<ConfigurarSecaoViewModel, Void, Void>> fabricaConfigurarSecao,
            Factory<PresenterBase<FaixaDeErroDaDoseViewModel, Void, Void>> fabricaFaixaDeErroDaDose,
            Factory<PresenterBase<EnderecoDaEletronicaProdutoViewModel, Void, Void>> fabricaEnderecoDaEletronicaProduto)
            : base(bus, messageDialog, navigationController)
        {
            ConfiguracaoFertil = configuracaoFertil;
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
        /// The setter raises PropertyChanged only when Equals reports a different value, so
        /// reassigning the same configuration sends no notification.
        /// </summary>
        ConfiguracaoFertil configuracaoFertil;
        public ConfiguracaoFertil ConfiguracaoFertil
        {
            get => configuracaoFertil;
            set
            {
                if (Equals(configuracaoFertil, value)) return;
                configuracaoFertil = value;
                OnPropertyChanged(nameof(ConfiguracaoFertil));
            }
        }

        /// <summary>
        /// Reading the property is what creates the presenter: ?? returns the cached instance, or
        /// calls Create once and stores the result. Any read, including one from the view, triggers
        /// that creation.
        /// </summary>
        public PresenterBase<ConfigurarTanqueProdutoViewModel, Void, Void> ConfigurarTanqueProduto => configurarTanqueProduto ?? (configurarTanqueProduto = fabricaConfigurarTanqueProduto.Create());
        public PresenterBase<ConfigurarVelocidadeDeTrabalhoViewModel, Void, Void> ConfigurarVelocidadeDeTrabalho => configurarVelocidadeDeTrabalho ?? (configurarVelocidadeDeTrabalho = fabricaConfigurarVelocidadeDeTrabalho.Create());
        public PresenterBase<ConfigurarSecaoViewModel, Void, Void> ConfigurarSecao => configurarSecao ?? (configurarSecao = fabricaConfigurarSecao.Create());

        /// <summary>
        /// Same lazy pattern. EnderecoDaEletronicaProduto uses the view model type from the
        /// Informacao namespace.
        /// </summary>
        public PresenterBase<FaixaDeErroDaDoseViewModel, Void, Void> FaixaDeErroDaDose => faixaDeErroDaDose ?? (faixaDeErroDaDose = fabricaFaixaDeErroDaDose.Create());
        public PresenterBase<Informacao.EnderecoDaEletronicaProdutoViewModel, Void, Void> EnderecoDaEletronicaProduto => enderecoDaEletronicaProduto ?? (enderecoDaEletronicaProduto = fabricaEnderecoDaEletronicaProduto.Create());

        /// <summary>
        /// Each EstadosDoBotao property below backs one button's visual state. Its setter raises
        /// PropertyChanged only when the value changes, so setting Normal when it is already Normal
        /// sends nothing.
        /// </summary>
        EstadosDoBotao tanquePressionado;
        public EstadosDoBotao TanquePressionado
        {
            get => tanquePressionado;
            set
            {
                if (tanquePressionado == value) return;
                tanquePressionado = value;
                OnPropertyChanged(nameof(TanquePressionado));
            }
        }

        EstadosDoBotao velocidadePressionado;
        public EstadosDoBotao VelocidadePressionado
        {
            get => velocidadePressionado;
            set
            {
                if (velocidadePressionado == value) return;
                velocidadePressionado = value;
                OnPropertyChanged(nameof(VelocidadePressionado));
            }
        }

        EstadosDoBotao configuracaoSecaoPressionado;
        public EstadosDoBotao ConfiguracaoSecaoPressionado
        {
            get => configuracaoSecaoPressionado;
            set
            {
                if (configuracaoSecaoPressionado == value) return;
                configuracaoSecaoPressionado = value;
                OnPropertyChanged(nameof(ConfiguracaoSecaoPressionado));
            }
        }

        EstadosDoBotao faixaErroDosePressionado;
        public EstadosDoBotao FaixaErroDosePressionado
        {
            get => faixaErroDosePressionado;
            set
            {
                if (faixaErroDosePressionado == value) return;
                faixaErroDosePressionado = value;
                OnPropertyChanged(nameof(FaixaErroDosePressionado));
            }
        }

        EstadosDoBotao enderecoEletronicaPressionado;
        public EstadosDoBotao EnderecoEletronicaPressionado
        {
            get => enderecoEletronicaPressionado;
            set
            {
                if (enderecoEletronicaPressionado == value) return;
                enderecoEletronicaPressionado = value;
                OnPropertyChanged(nameof(EnderecoEletronicaPressionado));
            }
        }

        /// <summary>
        /// Commands exposed for binding. Each wraps one private handler in a SynchronizedCommand
        /// built in the constructor.
        /// </summary>
        public ICommand BtnConfirmar => comandoBtnConfirmar;
        public ICommand BtnVoltar => comandoBtnVoltar;
        public ICommand BtnConfigurarTanque => comandoBtnConfigurarTanque;
        public ICommand BtnConfigurarVelocidade => comandoBtnConfigurarVelocidade;
        public ICommand BtnConfigurarSecao => comandoBtnConfigurarSecao;
        public ICommand BtnConfigurarFaixaDeErroDose => comandoBtnConfigurarFaixaDeErroDose;
        public ICommand BtnEnderecoDaEletronicaProduto => comandoBtnEnderecoDaEletronicaProduto;


        /// <summary>
        /// No data is fetched on start; every value comes from the injected ConfiguracaoFertil and
        /// the lazily created presenters.
        /// </summary>
        protected override Task OnRunStarting(Void input)
        {
            return Task.CompletedTask;
        }

        protected override Task OnRunFinishing()
        {
            return Task.CompletedTask;
        }

        private async Task TaskBtnConfirmar()
        {
            // Runs the controller model's ComandoAlteraParametro with a null parameter before
            // popping. Execute returns void, so nothing is awaited here, and the pop follows as
            // soon as the call returns.
            ConfiguracaoFertil.ModeloAplicacaoControladorFertil.ComandoAlteraParametro.Execute(null);

            await NavigationController.PopAsync(this).WithSync();
        }

        private async Task TaskBtnVoltar()
        {
            // Pops without running ComandoAlteraParametro, which is the only difference from
            // TaskBtnConfirmar.
            await NavigationController.PopAsync(this).WithSync();
        }

        private async Task TaskBtnConfigurarTanque()
        {
            // Marks the button pressed for the length of the awaited push. The reset to Normal
            // runs only once that push returns without an exception.
            TanquePressionado = EstadosDoBotao.Pressionado;

            // Reading ConfigurarTanqueProduto here creates the presenter on the first press.
            await NavigationController.PushAsync(ConfigurarTanqueProduto).WithSync();

            TanquePressionado = EstadosDoBotao.Normal;
        }

        private async Task TaskBtnConfigurarVelocidade()
        {
            // Same press, push and reset sequence as the tank button, here for the working-speed
            // screen.
            VelocidadePressionado = EstadosDoBotao.Pressionado;

            await NavigationController.PushAsync(ConfigurarVelocidadeDeTrabalho).WithSync();

            VelocidadePressionado = EstadosDoBotao.Normal;
        }

        private async Task TaskBtnConfigurarSecao()
        {
            // Same sequence for the section screen; reading ConfigurarSecao builds its presenter
            // on first press.
            ConfiguracaoSecaoPressionado = EstadosDoBotao.Pressionado;

            await NavigationController.PushAsync(ConfigurarSecao).WithSync();

            ConfiguracaoSecaoPressionado = EstadosDoBotao.Normal;
        }

        private async Task TaskBtnConfigurarFaixaDeErroDose()
        {
            FaixaErroDosePressionado = EstadosDoBotao.Pressionado;

            // Same sequence for the dose error range screen.
            await NavigationController.PushAsync(FaixaDeErroDaDose).WithSync();

            FaixaErroDosePressionado = EstadosDoBotao.Normal;
        }

        private async Task TaskBtnEnderecoDaEletronicaProduto()
        {
            EnderecoEletronicaPressionado = EstadosDoBotao.Pressionado;

            // Same sequence for the electronics address screen, using the presenter type from the
            // Informacao namespace.
            await NavigationController.PushAsync(EnderecoDaEletronicaProduto).WithSync();

            EnderecoEletronicaPressionado = EstadosDoBotao.Normal;
        }
    }
}
