/*
 * Top-level selector for the electric-motor fertilizer with no spraying or vehicle controller. It
 * passes its services, the three application models and the three configuration presenter
 * factories to its base. It then builds four central contents (operation, navigation,
 * configuration and report), and each one receives the selector itself as its ConfiguracaoFertil.
 * The contents are listed in ConteudosPrincipais, and four commands switch between them by setting
 * EnumTelaRoot and ConteudoAtual together. Construction ends on the configuration screen, and a
 * back command asks the navigation controller to pop this view model.
 */
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using PropertyChanged;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Enums;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDoDispositivo.Dados;
using Solribex.Mathematics.Model.Geographic;
using Solribex.Presentation.View;
using Solribex.Presentation.View.Components.Seletor;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilEletrico
{
    public class SeletorFertilMotorEletrico : FertilMotorEletricoUmProdutoPulverizacaoNenhumVeiculoNenhum,
        ISeletorModeloApresentacaoFertil
    {
        #region Propriedades

        private IModeloApresentacaoConteudoPrincipal conteudoAtual;

        /// <summary>
        /// Equals skips redundant notifications, so pressing the tab that is already shown raises
        /// no PropertyChanged for ConteudoAtual.
        /// </summary>
        public IModeloApresentacaoConteudoPrincipal ConteudoAtual
        {
            get => conteudoAtual;
            set
            {
                if (Equals(conteudoAtual, value)) return;
                conteudoAtual = value;
                OnPropertyChanged(nameof(ConteudoAtual));
            }
        }

        /// <summary>
        /// Set only in the constructor and never replaced. It holds the same four instances that
        /// the show commands assign to ConteudoAtual, in the order operation, navigation,
        /// configuration, report.
        /// </summary>
        public ObservableCollection<IModeloApresentacaoConteudoPrincipal>
            ConteudosPrincipais
        {
            get;
        }

        /// <summary>
        /// Kept as readonly fields so that switching screens reuses one instance per screen.
        /// Anything held on a content object persists when the user leaves that screen and returns.
        /// </summary>
        private readonly ConteudoCentralOperacaoFertilMotorEletricoViewModel operacaoEletrico;
        private readonly ConteudoCentralNavegacaoFertilMotorEletricoViewModel navegacaoEletrico;
        private readonly ConteudoCentralConfiguracaoFertilMotorEletricoViewModel configuracaoEletrico;
        private readonly ConteudoCentralRelatorioFertilMotorEletricoViewModel relatorioEletrico;

        public ICommand BotaoReajustar { get; }

        #endregion

        #region Comandos

        public ICommand ExibirTrabalho { get; set; }
        public ICommand ExibirOperacao { get; }
        public ICommand ExibirRelatorio { get; }
        public ICommand ExibirConfiguracao { get; }
        public ICommand ExibirNavegacao { get; }
        public ICommand BotaoRetaAB { get; }
        public ICommand BotaoCurvaAB { get; }
        public ICommand BotaoPontoA { get; }
        public ICommand BotaoPontoB { get; }
        public ICommand BotaoRealinhar { get; }
        public ICommand BotaoBandeira { get; }
        public ICommand BotaoCurvaLivre { get; }
        public ICommand BotaoTesoura { get; }
        public ICommand BotaoTipoDeLinha { get; }
        public ICommand BotaoPilotoAutomatico { get; }
        public ICommand BotaoBussola { get; }
        public ICommand BotaoAlinharTiroReto { get; }
        public ICommand BotaoGravarCurvaLivre { get; }
        public ICommand BotaoBordadura { get; }
        public ICommand BotaoBuscarLinhaGerenciarAB { get; }
        public ICommand BotaoApagarLinhaTiroReto { get; set; }
        public ICommand BotaoApagarLinhaGerenciarAB { get; }
        public ICommand BotaoGerenciarABCurva { get; }
        public ICommand BotaoGerenciarABReta { get; }
        public ICommand Voltar { get; }
        public ICommand Sair { get; set; }
        public ICommand BotaoVoltarMenu { get; }
        public ICommand ExibirDose { get; set; }
        public ICommand ExibirAlarme { get; set; }
        public ICommand BotaoPower { get; }

        public ICommand BotaoMargemBordadura { get; }

        public ICommand BotaoRealinharBordadura { get; }
        public ICommand BotaoCriarBandeira { get; }
        public ICommand BotaoOcultarExibirBandeira { get; set; }
        public ICommand BotaoCriarBordadura { get; }
        public ICommand BotaoMostrarOcultarBordadura { get; set; }
        public ICommand BotaoMostrarOcultarMargemBordadura { get; set; }

        /// <summary>
        /// Read through ISeletorModeloApresentacaoFertil, this is always null, so code using the
        /// interface must cope with having no device monitor.
        /// </summary>
        MonitorDispositivos ISeletorModeloApresentacaoFertil.MonitorDispositivos => null;

        #endregion

        #region Construtores

        /// <summary>
        /// The base constructor runs before this body, so the inherited state is already
        /// initialised by the time this is handed to the contents below.
        /// </summary>
        public SeletorFertilMotorEletrico(Bus bus, MessageDialog messageDialog,
            SynchronizationContext synchronizationContext, NavigationController navigationController,
            ModeloAplicacaoControladorFertilMotorEletrico fertil,
            ModeloAplicacaoControladorPulverizacaoNenhum pulverizacao,
            ModeloAplicacaoControladorVeiculoNenhum veiculo,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorEletrico>,
                IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoNenhum>,
                    IdentidadeDispositivoControlando, Void>>
                fabricaConfiguracaoPulverizacao,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>,
                IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo) : base(bus, messageDialog,
            synchronizationContext,
            navigationController,
            fertil, pulverizacao, veiculo, fabricaConfiguracaoFertil, fabricaConfiguracaoPulverizacao,
            fabricaConfiguracaoVeiculo)
        {
            // Passing this compiles only because the selector is a ConfiguracaoFertil through its
            // base. All four contents therefore share that single object.
            operacaoEletrico = new ConteudoCentralOperacaoFertilMotorEletricoViewModel(this);
            navegacaoEletrico = new ConteudoCentralNavegacaoFertilMotorEletricoViewModel(this);
            configuracaoEletrico = new ConteudoCentralConfiguracaoFertilMotorEletricoViewModel(this);
            relatorioEletrico = new ConteudoCentralRelatorioFertilMotorEletricoViewModel(this);
            ConteudosPrincipais =
                new ObservableCollection<IModeloApresentacaoConteudoPrincipal>(
                    new IModeloApresentacaoConteudoPrincipal[]
                    {
                        operacaoEletrico, navegacaoEletrico, configuracaoEletrico, relatorioEletrico
                    });

            // Each show command wraps a method that finishes synchronously and returns a completed
            // task.
            ExibirConfiguracao = new SynchronizedCommand(TaskExibirConfiguracao);
            ExibirNavegacao = new SynchronizedCommand(TaskExibirNavegacao);
            ExibirOperacao = new SynchronizedCommand(TaskExibirOperacao);
            ExibirRelatorio = new SynchronizedCommand(TaskExibirRelatorio);
            BotaoVoltarMenu = new SynchronizedCommand(TaskVoltar);
            // Must stay after the fields above are assigned. If called earlier,
            // configuracaoEletrico would still be null, Equals(null, null) would be true and
            // ConteudoAtual would stay unset. The returned completed task is discarded.
            TaskExibirConfiguracao();
        }

        #endregion

        #region Procedimentos

        /// <summary>
        /// Every show method sets EnumTelaRoot before ConteudoAtual, so a handler reacting to the
        /// content change already sees the matching screen value. For example, Operacao pairs with
        /// operacaoEletrico.
        /// </summary>
        private Task TaskExibirOperacao()
        {
            EnumTelaRoot = EnumTelaRoot.Operacao;
            ConteudoAtual = operacaoEletrico;
            return Task.CompletedTask;
        }

        private Task TaskExibirRelatorio()
        {
            EnumTelaRoot = EnumTelaRoot.Relatorio;
            ConteudoAtual = relatorioEletrico;
            return Task.CompletedTask;
        }

        private Task TaskExibirConfiguracao()
        {
            EnumTelaRoot = EnumTelaRoot.Configuracao;
            ConteudoAtual = configuracaoEletrico;
            return Task.CompletedTask;
        }

        private Task TaskExibirNavegacao()
        {
            EnumTelaRoot = EnumTelaRoot.Navegacao;
            ConteudoAtual = navegacaoEletrico;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Awaits PopAsync with this view model and the SessaoDoDispositivo type argument, passing
        /// the result through WithSync before completing.
        /// </summary>
        private async Task TaskVoltar()
        {
            await NavigationController.PopAsync<SessaoDoDispositivo>(this).WithSync();
        }

        /// <summary>
        /// Within this class it is written only by the four show methods, which pair Operacao,
        /// Relatorio, Configuracao and Navegacao with the matching content field.
        /// </summary>
        public EnumTelaRoot EnumTelaRoot { get; set; }

        #endregion
    }
}
