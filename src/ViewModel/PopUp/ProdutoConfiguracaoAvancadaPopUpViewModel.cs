/*
 * Backs a product advanced-settings pop-up with buttons that lead to control, pulse and address
 * configuration screens. Each of those buttons copies this pop-up's Produto into its target
 * presenter's model, marks its own button state Pressionado, awaits a pop and then a push of that
 * presenter on the shared NavigationController, resets the state to Normal and calls Finish.
 * Voltar only pops and finishes.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Estados;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao;
using Solribex.Domain.Application.Messaging;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp
{
    public class ProdutoConfiguracaoAvancadaPopUpViewModel : ModeloApresentacao<Void, Void>
    {
        #region comandos

        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;
        private readonly SynchronizedCommand comandoBtnConfiguracaoDeControle;
        private readonly SynchronizedCommand comandoBtnConfiguracaoDePulsos;
        private readonly SynchronizedCommand comandoBtnConfiguracaoDeEndereco;

        #endregion

        /// <summary>
        /// The three presenters come from the caller and are kept in get-only properties, so the
        /// same instances are reused on every click.
        /// </summary>
        public ProdutoConfiguracaoAvancadaPopUpViewModel(Bus bus, NavigationController navigationController,
            MessageDialog messageDialog, PresenterBase<ConfiguracaoDeControleViewModel, Void, Void> configuracaoDeControle,
            PresenterBase<ConfiguracaoDePulsosViewModel, Void, Void> configuracaoDePulsos,
            PresenterBase<ConfiguracaoDeEnderecoViewModel, Void, Void> configuracaoDeEndereco) : base(bus, messageDialog,
            navigationController)
        {
            comandoBtnConfirmar = new SynchronizedCommand(TaskBtnConfirmar);
            comandoBtnVoltar = new SynchronizedCommand(TaskBtnVoltar);
            comandoBtnConfiguracaoDeControle = new SynchronizedCommand(TaskBtnConfiguracaoDeControle);
            comandoBtnConfiguracaoDeEndereco = new SynchronizedCommand(TaskBtnConfiguracaoDeEndereco);
            comandoBtnConfiguracaoDePulsos = new SynchronizedCommand(TaskBtnConfiguracaoDePulsos);

            ConfiguracaoDeControle = configuracaoDeControle;
            ConfiguracaoDePulsos = configuracaoDePulsos;
            ConfiguracaoDeEndereco = configuracaoDeEndereco;
        }

        public PresenterBase<ConfiguracaoDeControleViewModel, Void, Void> ConfiguracaoDeControle { get; }

        public PresenterBase<ConfiguracaoDePulsosViewModel, Void, Void> ConfiguracaoDePulsos { get; }

        public PresenterBase<ConfiguracaoDeEnderecoViewModel, Void, Void> ConfiguracaoDeEndereco { get; }

        /// <summary>
        /// Product number passed to each configuration screen this pop-up opens; it is the only
        /// data handed on, and it stays 0 until set.
        /// </summary>
        private int _produto;

        public int Produto
        {
            get => _produto;
            set
            {
                // The equality check keeps PropertyChanged from firing when the same value is
                // written again.
                if (_produto == value) return;
                _produto = value;
                OnPropertyChanged();
            }
        }

        #region configuração Estados dos botões

        /// <summary>
        /// Each state field backs a property that raises PropertyChanged and is held at Pressionado
        /// only while its button's navigation is running.
        /// </summary>
        private EstadosDoBotao _configuracaoEstadoBtnControle;

        public EstadosDoBotao ConfiguracaoEstadoBtnControle
        {
            get => _configuracaoEstadoBtnControle;
            set
            {
                if (_configuracaoEstadoBtnControle == value) return;
                _configuracaoEstadoBtnControle = value;
                OnPropertyChanged();
            }
        }

        private EstadosDoBotao _configuracaoEstadoBtnPulsos;

        public EstadosDoBotao ConfiguracaoEstadoBtnPulsos
        {
            get => _configuracaoEstadoBtnPulsos;
            set
            {
                if (_configuracaoEstadoBtnPulsos == value) return;
                _configuracaoEstadoBtnPulsos = value;
                OnPropertyChanged();
            }
        }

        private EstadosDoBotao _configuracaoEstadoBtnEndereco;

        public EstadosDoBotao ConfiguracaoEstadoBtnEndereco
        {
            get => _configuracaoEstadoBtnEndereco;
            set
            {
                if (_configuracaoEstadoBtnEndereco == value) return;
                _configuracaoEstadoBtnEndereco = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Interface

        /// <summary>
        /// The same command instance is returned on every read, giving bindings one stable ICommand
        /// per button.
        /// </summary>
        public ICommand BtnConfiguracaoDeControle => comandoBtnConfiguracaoDeControle;
        public ICommand BtnConfiguracaoDePulsos => comandoBtnConfiguracaoDePulsos;
        public ICommand BtnConfiguracaoDeEndereco => comandoBtnConfiguracaoDeEndereco;

        #endregion


        public override ICommand BtnConfirmar => comandoBtnConfirmar;

        public override ICommand BtnVoltar => comandoBtnVoltar;


        #region Metodos

        /// <summary>
        /// Produto is copied first, before any await, so the target model carries it before
        /// RunAsync pushes; e.g. Produto = 2 sets ConfiguracaoDeControle.ModeloApresentacao.Produto
        /// to 2 before the control screen appears.
        /// </summary>
        private async Task TaskBtnConfiguracaoDeControle()
        {
            ConfiguracaoDeControle.ModeloApresentacao.Produto = Produto;
            // Lógica coloca botão pressionado
            ConfiguracaoEstadoBtnControle = EstadosDoBotao.Pressionado;
            
            // If the pop or the push throws, the state stays Pressionado and Finish is not called.
            await NavigationController.PopAsync().WithSync();
            await NavigationController.RunAsync(ConfiguracaoDeControle, NavigationAction.Push).WithSync();
            // Define Estados dos Botões
            ConfiguracaoEstadoBtnControle = EstadosDoBotao.Normal;
            
            await Finish(Void.Value).WithSync();
        }

        /// <summary>
        /// Same sequence as the control handler, targeting the pulse configuration presenter and
        /// its own button state.
        /// </summary>
        private async Task TaskBtnConfiguracaoDePulsos()
        {
            ConfiguracaoDePulsos.ModeloApresentacao.Produto = Produto;
            // Lógica coloca botão pressionado
            ConfiguracaoEstadoBtnPulsos = EstadosDoBotao.Pressionado;
            
            await NavigationController.PopAsync().WithSync();
            await NavigationController.RunAsync(ConfiguracaoDePulsos, NavigationAction.Push).WithSync();
            // Define Estados dos Botões
            ConfiguracaoEstadoBtnPulsos = EstadosDoBotao.Normal;
            
            await Finish(Void.Value).WithSync();        }

        /// <summary>
        /// Same sequence again, targeting the address configuration presenter.
        /// </summary>
        private async Task TaskBtnConfiguracaoDeEndereco()
        {
            ConfiguracaoDeEndereco.ModeloApresentacao.Produto = Produto;
            // Lógica coloca botão pressionado
            ConfiguracaoEstadoBtnEndereco = EstadosDoBotao.Pressionado;
            
            await NavigationController.PopAsync().WithSync();
            await NavigationController.RunAsync(ConfiguracaoDeEndereco, NavigationAction.Push).WithSync();
            // Define Estados dos Botões
            ConfiguracaoEstadoBtnEndereco = EstadosDoBotao.Normal;
            
            await Finish(Void.Value).WithSync();
        }


        private Task TaskBtnConfirmar()
        {
            return Task.CompletedTask;
        }


        /// <summary>
        /// Back button: pops and finishes without pushing and without touching any button state or
        /// Produto.
        /// </summary>
        private async Task TaskBtnVoltar()
        {
            await NavigationController.PopAsync().WithSync();
            await Finish(Void.Value).WithSync();
        }

        #endregion
    }
}
