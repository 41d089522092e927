/*
 * Backs an installation screen that navigates to three sub-screens (product, work sensor,
 * distribution disc) and tracks a visual state for each of their buttons. The sub-screen
 * presenters come from injected factories; each is created on first access and reused afterwards.
 * Two check boxes gate the sensor and disc buttons: turning one on sets its button state to
 * Normal, and turning it off sets it to Desabilitado. Each navigation handler marks its button
 * Pressionado, awaits the push of the sub-screen, then resets the button to Normal. Confirm and
 * back both pop this view model.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Estados;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao
{
    public class ConfiguracaoDeInstalacaoViewModel : ModeloApresentacaoBase<Void, Void>
    {
        private readonly SynchronizedCommand comandoBtnConfigurarProduto;
        private readonly SynchronizedCommand comandoBtnConfigurarSensorDeTrabalho;
        private readonly SynchronizedCommand comandoBtnConfigurarDisco;
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;
        
        /// <summary>
        /// The factories are kept instead of their products, so each presenter is built only when
        /// its property is first read.
        /// </summary>
        private readonly Factory<PresenterBase<ConfigurarProdutoViewModel, Void, Void>> fabricaConfigurarProduto;
        private readonly Factory<PresenterBase<ConfigurarSensorDeTrabalhoViewModel, Void, Void>> fabricaConfigurarSensorDeTrabalho;
        private readonly Factory<PresenterBase<ConfigurarControleDoDiscoDistribuicaoViewModel, Void, Void>> fabricaConfigurarControleDoDiscoDistribuicao;
        
        /// <summary>
        /// Each stays null until the matching property getter is first read; from then on, that
        /// same presenter is returned every time.
        /// </summary>
        private PresenterBase<ConfigurarProdutoViewModel, Void, Void> configurarProduto;
        private PresenterBase<ConfigurarSensorDeTrabalhoViewModel, Void, Void> configurarSensorDeTrabalho;
        private PresenterBase<ConfigurarControleDoDiscoDistribuicaoViewModel, Void, Void> configurarControleDoDiscoDistribuicao;

        /// <summary>
        /// These are button states bound by the view. configuracaoProdutoPressionado is not set in
        /// the constructor, so it holds the enum's default value until the product handler runs.
        /// </summary>
        private EstadosDoBotao configuracaoSensorTrabalhoPressionado;
        private EstadosDoBotao configuracaoControleDiscoPressionado;
        private EstadosDoBotao configuracaoProdutoPressionado;

        private Boolean configuracaoControleDiscoCheckBox;
        private Boolean configuracaoSensorTrabalhoCheckBox;

        public ConfiguracaoDeInstalacaoViewModel(Bus bus, NavigationController navigationController,
            MessageDialog messageDialog, 
            Factory<PresenterBase<ConfigurarProdutoViewModel, Void, Void>> fabricaConfigurarProduto,
            Factory<PresenterBase<ConfigurarSensorDeTrabalhoViewModel, Void, Void>> fabricaConfigurarSensorDeTrabalho,
            Factory<PresenterBase<ConfigurarControleDoDiscoDistribuicaoViewModel, Void, Void>> fabricaConfigurarControleDoDiscoDistribuicao)
            : base(bus, messageDialog, navigationController)
        {
            this.comandoBtnConfigurarProduto = new SynchronizedCommand(this.TaskBtnConfigurarProduto);
            this.comandoBtnConfigurarSensorDeTrabalho = new SynchronizedCommand(this.TaskBtnConfigurarSensorDeTrabalho);
            this.comandoBtnConfigurarDisco = new SynchronizedCommand(this.TaskBtnConfigurarDisco);
            this.comandoBtnConfirmar = new SynchronizedCommand(this.TaskBtnConfirmar);
            this.comandoBtnVoltar = new SynchronizedCommand(this.TaskBtnVoltar);
            
            this.fabricaConfigurarProduto = fabricaConfigurarProduto;
            this.fabricaConfigurarSensorDeTrabalho = fabricaConfigurarSensorDeTrabalho;
            this.fabricaConfigurarControleDoDiscoDistribuicao = fabricaConfigurarControleDoDiscoDistribuicao;

            // The check boxes are assigned through their properties so the setters also update the
            // button states. The sensor field starts false, so setting it to true passes the
            // change check, notifies, and sets the sensor button to Normal.
            this.ConfiguracaoSensorTrabalhoCheckBox = true;
            // The disc field already starts false, so its setter ignores this assignment. That is
            // why the next line sets the disc button to Desabilitado explicitly; without it, the
            // button would stay at the enum default.
            this.ConfiguracaoControleDiscoCheckBox = false;
            this.ConfiguracaoControleDiscoPressionado = EstadosDoBotao.Desabilitado;
        }

        public PresenterBase<ConfigurarProdutoViewModel, Void, Void> ConfigurarProduto
        {
            get
            {
                // The factory's Create runs only on the first read. Later reads, including
                // repeated button presses, push the same presenter instance.
                if (this.configurarProduto == null) this.configurarProduto = this.fabricaConfigurarProduto.Create();
                return this.configurarProduto;
            }
        }

        public PresenterBase<ConfigurarSensorDeTrabalhoViewModel, Void, Void> ConfigurarSensorDeTrabalho
        {
            get
            {
                if (this.configurarSensorDeTrabalho == null) this.configurarSensorDeTrabalho = this.fabricaConfigurarSensorDeTrabalho.Create();
                return this.configurarSensorDeTrabalho;
            }
        }

        public PresenterBase<ConfigurarControleDoDiscoDistribuicaoViewModel, Void, Void> ConfigurarControleDoDiscoDistribuicao
        {
            get
            {
                if (this.configurarControleDoDiscoDistribuicao == null) this.configurarControleDoDiscoDistribuicao = this.fabricaConfigurarControleDoDiscoDistribuicao.Create();
                return this.configurarControleDoDiscoDistribuicao;
            }
        }
        
        public EstadosDoBotao ConfiguracaoSensorTrabalhoPressionado
        {
            get => this.configuracaoSensorTrabalhoPressionado;
            set
            {
                if (this.configuracaoSensorTrabalhoPressionado == value) return;

                this.configuracaoSensorTrabalhoPressionado = value;
                this.OnPropertyChanged(nameof(ConfiguracaoSensorTrabalhoPressionado));
            }
        }

        public EstadosDoBotao ConfiguracaoControleDiscoPressionado
        {
            get => this.configuracaoControleDiscoPressionado;
            set
            {
                if (this.configuracaoControleDiscoPressionado == value) return;

                this.configuracaoControleDiscoPressionado = value;
                this.OnPropertyChanged(nameof(ConfiguracaoControleDiscoPressionado));
            }
        }

        public EstadosDoBotao ConfiguracaoProdutoPressionado
        {
            get => this.configuracaoProdutoPressionado;
            set
            {
                if (this.configuracaoProdutoPressionado == value) return;

                this.configuracaoProdutoPressionado = value;
                this.OnPropertyChanged(nameof(ConfiguracaoProdutoPressionado));
            }
        }

        /// <summary>
        /// This setter updates the disc button state before storing the new check box value and
        /// raising its notification. A listener reacting to the button state change therefore still
        /// reads the old check box value.
        /// </summary>
        public Boolean ConfiguracaoControleDiscoCheckBox
        {
            get => this.configuracaoControleDiscoCheckBox;
            set
            {
                if (this.configuracaoControleDiscoCheckBox != value)
                {
                    if (value)
                    {
                        this.ConfiguracaoControleDiscoPressionado = EstadosDoBotao.Normal;
                    }
                    else
                    {
                        this.ConfiguracaoControleDiscoPressionado = EstadosDoBotao.Desabilitado;
                    }

                    this.configuracaoControleDiscoCheckBox = value;
                    this.OnPropertyChanged(nameof(ConfiguracaoControleDiscoCheckBox));
                }
            }
        }

        /// <summary>
        /// Here the order is reversed: the check box value is stored and announced first, then the
        /// button state follows. Listeners to the button change therefore already see the new check
        /// box value.
        /// </summary>
        public Boolean ConfiguracaoSensorTrabalhoCheckBox
        {
            get => this.configuracaoSensorTrabalhoCheckBox;
            set
            {
                if (value != this.configuracaoSensorTrabalhoCheckBox)
                {
                    this.configuracaoSensorTrabalhoCheckBox = value;
                    this.OnPropertyChanged(nameof(ConfiguracaoSensorTrabalhoCheckBox));

                    // The button state is derived from the stored flag: true gives Normal, false
                    // gives Desabilitado.
                    this.ConfiguracaoSensorTrabalhoPressionado = this.ConfiguracaoSensorTrabalhoCheckBox ? EstadosDoBotao.Normal : EstadosDoBotao.Desabilitado;
                }
            }
        }

        public ICommand BtnConfigurarProduto => this.comandoBtnConfigurarProduto;
        public ICommand BtnConfigurarDisco => this.comandoBtnConfigurarDisco;
        public ICommand BtnConfirmar => this.comandoBtnConfirmar;
        public ICommand BtnVoltar => this.comandoBtnVoltar;
        public ICommand BtnConfigurarSensorDeTrabalho => this.comandoBtnConfigurarSensorDeTrabalho;

        protected override Task OnRunStarting(Void input)
        {
            return Task.CompletedTask;
        }

        protected override Task OnRunFinishing()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// The button shows Pressionado while the push is in progress and returns to Normal only
        /// after the awaited navigation completes. If the push throws, the reset line is skipped
        /// and the button stays Pressionado.
        /// </summary>
        private async Task TaskBtnConfigurarProduto()
        {
            this.ConfiguracaoProdutoPressionado = EstadosDoBotao.Pressionado;
            await this.NavigationController.PushAsync(this.ConfigurarProduto).WithSync();
            this.ConfiguracaoProdutoPressionado = EstadosDoBotao.Normal;
        }

        /// <summary>
        /// Follows the same press, push and reset sequence, using the sensor presenter created on
        /// demand by its property.
        /// </summary>
        private async Task TaskBtnConfigurarSensorDeTrabalho()
        {
            this.ConfiguracaoSensorTrabalhoPressionado = EstadosDoBotao.Pressionado;
            await this.NavigationController.PushAsync(this.ConfigurarSensorDeTrabalho).WithSync();
            this.ConfiguracaoSensorTrabalhoPressionado = EstadosDoBotao.Normal;
        }

        /// <summary>
        /// Follows the same sequence again, with the disc presenter obtained through its lazily
        /// creating property.
        /// </summary>
        private async Task TaskBtnConfigurarDisco()
        {
            this.ConfiguracaoControleDiscoPressionado = EstadosDoBotao.Pressionado;
            await this.NavigationController.PushAsync(this.ConfigurarControleDoDiscoDistribuicao).WithSync();
            this.ConfiguracaoControleDiscoPressionado = EstadosDoBotao.Normal;
        }

        /// <summary>
        /// Awaiting the pop makes the command finish only after navigation ends.
        /// </summary>
        private async Task TaskBtnConfirmar()
        {
            await this.NavigationController.PopAsync(this).WithSync();
        }

        private async Task TaskBtnVoltar()
        {
            await this.NavigationController.PopAsync(this).WithSync();
        }
    }
}
