/*
 * Drives the main screen of the single-product hydraulic-motor fertilizer application. It builds
 * four central content view models (operation, configuration, report, navigation) and exposes
 * commands that swap which one is current. It also handles popping back, leaving, and opening the
 * dose and work-management flows. When a run starts, it switches the device's position sensor to a
 * simulated source through the bus and then restarts the controller. That restart is split across
 * two methods that share the reiniciarDispositivoTrabalhando flag: one finalizes a running
 * controller and raises the flag, and the ControladorFinalizado handler registered in the
 * constructor waits for the controller to clear before initializing it again.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Enums;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Informacao;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp;
using Solribex.Aplicacao.Login.Apresentacao.GerenciamentoTrabalho.PainelDeControle;
using Solribex.Aplicacao.Login.Apresentacao.Login.PainelDeControle;
using Solribex.Framework.Aplicacao;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Maquina.Controladores.Mensagens;
using Solribex.Maquina.Controladores.Mensagens.Controladores.Eventos;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Maquina.Embarcado.Componentes.Mensagens.ModuloBasico.SensoresPosicao.Dados;
using Solribex.Maquina.Embarcado.Componentes.Mensagens.ModuloSimulado;
using Solribex.Maquina.Embarcado.Componentes.Mensagens.ModuloSimulado.ModuloBasico;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDoDispositivo.Dados;
using Solribex.Presentation.View;
using Solribex.Presentation.View.Components.Seletor;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilHidraulico
{
    /// <summary>
    /// Takes the bus, dialogs, navigation and the three controller models from its base, and adds
    /// screen selection and bindable commands on top of them.
    /// </summary>
    public class SeletorFertilMotorHidraulico : FertilMotorHidraulicoUmProdutoPulverizacaoNenhumVeiculoNenhum, ISeletorModeloApresentacaoFertil, INotifyPropertyChanged
    {
        #region Variaveis

        /// <summary>
        /// Used by InicializarSetupArquivo and InicializarSetupFlightGear to show an error dialog
        /// when the simulator rejects a sensor change.
        /// </summary>
        private readonly MessageDialog messageDialog;

        /// <summary>
        /// Used only by TaskExibirDose, and only on the first call; the presenter it creates is
        /// cached in doseTeorica.
        /// </summary>
        private readonly Factory<PresenterBase<DoseViewModel, Void, Void>> fabricaDoseTeorica;

        /// <summary>
        /// Disposed by TaskExibirTrabalho when the work-management flow returns AlterarSessao.
        /// </summary>
        private readonly CicloDeVidaLogin lifecycleLogin;

        /// <summary>
        /// Backing field for ConteudoAtual; write it through the property so bound views receive
        /// PropertyChanged.
        /// </summary>
        private IModeloApresentacaoConteudoPrincipal conteudoAtual;

        /// <summary>
        /// Run repeatedly by TaskExibirTrabalho until it returns an option that ends the loop;
        /// disposed there on AlterarSeparador or AlterarTarefa.
        /// </summary>
        private readonly CicloDeVidaGerenciamentoTrabalho lifecycleGerenciamentoTrabalho;

        /// <summary>
        /// The four central contents are created once in the constructor and reused. The TaskExibir
        /// methods only swap which one is ConteudoAtual, so each content keeps its state across
        /// screen changes.
        /// </summary>
        private readonly ConteudoCentralConfiguracaoFertilMotorHidraulicoViewModel configuracaoHidraulico;

        private readonly ConteudoCentralNavegacaoFertilMotorHidraulicoViewModel navegacaoHidraulico;

        private readonly ConteudoCentralOperacaoFertilMotorHidraulicoViewModel operacaoHidraulico;

        private readonly ConteudoCentralRelatorioFertilMotorHidraulicoViewModel relatorioHidraulico;

        /// <summary>
        /// Backing fields for the commands whose setters notify; the constructor assigns
        /// exibirTrabalho and sair through those setters.
        /// </summary>
        private ICommand exibirTrabalho;

        private ICommand botaoApagarLinhaTiroReto;

        private ICommand sair;

        #endregion Variaveis

        /// <summary>
        /// Builds the four contents and fixes their order, wires each command to its task,
        /// subscribes to ControladorFinalizado, and finally shows the configuration screen. The
        /// base receives the bus, dialogs, navigation, the three controller models and their
        /// configuration factories.
        /// </summary>
        public SeletorFertilMotorHidraulico(
            Bus bus,
            MessageDialog messageDialog,
            SynchronizationContext synchronizationContext,
            NavigationController navigationController,
            MenusInterativosDoPopUp menusInterativosDoPopUp,
            ModeloAplicacaoControladorFertilMotorHidraulico fertil,
            ModeloAplicacaoControladorPulverizacaoNenhum pulverizacao,
            ModeloAplicacaoControladorVeiculoNenhum veiculo,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo,
            Factory<PresenterBase<DoseViewModel, Void, Void>> fabricaDoseTeorica,
            Factory<PresenterBase<ConfiguracaoAplicativoViewModel, Void, Void>> fabricaConfiguracaoAplicativo,
            Factory<PresenterBase<ConfigurarSensorDeTrabalhoViewModel, Void, Void>> fabricaConfigurarSensorDeTrabalho,
            Factory<PresenterBase<ConfigurarVelocidadeDeTrabalhoViewModel, Void, Void>> fabricaConfigurarVelocidadeDeTrabalho,
            Factory<PresenterBase<InformacaoDoGpsViewModel, Void, Void>> fabricaInformacaoDoGps,
            Factory<PresenterBase<ConfigurarAntenaViewModel, Void, Void>> fabricaConfigurarAntena,
            Factory<PresenterBase<InformacaoDoSistemaViewModel, Void, Void>> fabricaInformacaoDoSistema,
            CicloDeVidaGerenciamentoTrabalho lifecycleGerenciamentoTrabalho,
            CicloDeVidaLogin lifecycleLogin
        ) : base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo, fabricaConfiguracaoFertil, fabricaConfiguracaoPulverizacao, fabricaConfiguracaoVeiculo)
        {
            this.messageDialog = messageDialog;

            this.fabricaDoseTeorica = fabricaDoseTeorica;
            this.lifecycleLogin = lifecycleLogin;
            this.lifecycleGerenciamentoTrabalho = lifecycleGerenciamentoTrabalho;

            // The selector itself is passed in two parameter positions, together with the popup
            // menus and the factories for the configuration sub-screens.
            configuracaoHidraulico = new ConteudoCentralConfiguracaoFertilMotorHidraulicoViewModel(this, menusInterativosDoPopUp, this, navigationController, fabricaConfiguracaoAplicativo, fabricaInformacaoDoGps, fabricaConfigurarAntena, fabricaInformacaoDoSistema, fabricaConfigurarSensorDeTrabalho, fabricaConfigurarVelocidadeDeTrabalho);
            navegacaoHidraulico = new ConteudoCentralNavegacaoFertilMotorHidraulicoViewModel(this, fertil);
            operacaoHidraulico = new ConteudoCentralOperacaoFertilMotorHidraulicoViewModel(this, menusInterativosDoPopUp);
            relatorioHidraulico = new ConteudoCentralRelatorioFertilMotorHidraulicoViewModel(bus, this);

            // The list order is the order the modes are listed in (see the inline note). It is
            // independent of the first screen shown, which is configuration.
            ConteudosPrincipais = new ObservableCollection<IModeloApresentacaoConteudoPrincipal>
                              {
                                  //Ordem de exibição dos modos
                                  operacaoHidraulico,
                                  configuracaoHidraulico,
                                  relatorioHidraulico,
                                  navegacaoHidraulico
                              };

            // Each command wraps a Task-returning method in SynchronizedCommand with
            // CanExecuteSync. ExibirTrabalho, ExibirDose and Sair go through notifying setters;
            // the others are get-only and can only be assigned here.
            ExibirConfiguracao = new SynchronizedCommand(TaskExibirConfiguracao, SynchronizationBehavior.CanExecuteSync);
            ExibirNavegacao = new SynchronizedCommand(TaskExibirNavegacao, SynchronizationBehavior.CanExecuteSync);
            ExibirOperacao = new SynchronizedCommand(TaskExibirOperacao, SynchronizationBehavior.CanExecuteSync);
            ExibirRelatorio = new SynchronizedCommand(TaskExibirRelatorio, SynchronizationBehavior.CanExecuteSync);
            BotaoVoltarMenu = new SynchronizedCommand(TaskVoltar, SynchronizationBehavior.CanExecuteSync);
            ExibirTrabalho = new SynchronizedCommand(TaskExibirTrabalho, SynchronizationBehavior.CanExecuteSync);

            ExibirDose = new SynchronizedCommand(TaskExibirDose, SynchronizationBehavior.CanExecuteSync);
            BotaoPower = new SynchronizedCommand(TaskComandoBotaoPower, SynchronizationBehavior.CanExecuteSync);
            Sair = new SynchronizedCommand(TaskSair, SynchronizationBehavior.CanExecuteSync);

            // The registration returned by RegisterEventHandler is collected in this container and
            // kept in the disposable field, the only place this class holds it.
            ImmutableDisposableContainer container = new ImmutableDisposableContainer();
            container.Add(bus.RegisterEventHandler<ControladorFinalizado>(EventoDispositivoControladorFinalizado));

            disposable?.Dispose();
            disposable = container;

            // Makes configuration the first screen. The task finishes synchronously, so
            // EnumTelaRoot and ConteudoAtual are already set when the constructor returns.
            TaskExibirConfiguracao();
        }

        /// <summary>
        /// Raised by ReiniciarControlador only when a controller already exists. It tells
        /// EventoDispositivoControladorFinalizado that the finalization is a restart; finalizations
        /// without the flag, such as the one in TaskSair, do not re-initialize the controller.
        /// </summary>
        private bool reiniciarDispositivoTrabalhando;

        /// <summary>
        /// Holds the container built in the constructor with the ControladorFinalizado
        /// registration.
        /// </summary>
        private readonly IDisposable disposable;

        /// <summary>
        /// Order matters: base startup first, then the session's position sensor is switched to the
        /// file simulator, then the controller is restarted. The bool from InicializarSetupArquivo
        /// is discarded, so the restart proceeds even after a failed setup has shown its error
        /// dialog.
        /// </summary>
        protected override async Task OnRunStarting(SessaoDoDispositivo input)
        {
            await base.OnRunStarting(input).WithSync();

            await InicializarSetupArquivo(input).WithSync();

            ReiniciarControlador();
        }

        /// <summary>
        /// With no controller present it initializes one directly and the event handler plays no
        /// part. Otherwise it raises the flag before calling ComandoFinalizar, so the flag is
        /// already set when ControladorFinalizado arrives. Re-initialization then happens in
        /// EventoDispositivoControladorFinalizado, not here.
        /// </summary>
        private void ReiniciarControlador()
        {
            if (ModeloAplicacaoControladorFertilMotorHidraulico.Controlador == null)
            {
                ModeloAplicacaoControladorFertilMotorHidraulico.ComandoInicializar.Execute(null);
                return;
            }

            reiniciarDispositivoTrabalhando = true;
            ModeloAplicacaoControladorFertil.ComandoFinalizar.Execute(null);
        }

        /*Funções de biblioteca com recursos para o setup da aplicacao de testes para simulação de comunicação com a esp*/
        public async Task<bool> InicializarSetupArquivo(SessaoDoDispositivo sessaoDoDispositivo)
        {
            // A null session yields false without sending a message or showing a dialog.
            if (sessaoDoDispositivo is null) return false;

            // Bus.Send returns an AvisosComponenteSimulado. Any value other than Ok counts as
            // failure, and its name becomes the body of the error dialog.
            var avisoSimulador = await Bus.Send(new AlterarSensorPosicaoArquivo(sessaoDoDispositivo.Identidade.IdentidadeDispositivo, 50, string.Empty)).WithSync();

            if (avisoSimulador != AvisosComponenteSimulado.Ok)
            {
                await messageDialog.ShowAsync("Erro ao iniciar Simulador de Sensor de Posicao", avisoSimulador.ToString(), EventLevel.Error).WithSync();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same pattern as InicializarSetupArquivo, but switches the session's position sensor to
        /// the FlightGear simulator through AlterarSensorPosicaoFligthGear.
        /// </summary>
        public async Task<bool> InicializarSetupFlightGear(SessaoDoDispositivo sessaoDoDispositivo)
        {
            if (sessaoDoDispositivo is null) return false;

            var avisoSimulador = await Bus.Send(new AlterarSensorPosicaoFligthGear(sessaoDoDispositivo.Identidade.IdentidadeDispositivo, true, "127.0.0.1", true)).WithSync();

            if (avisoSimulador != AvisosComponenteSimulado.Ok)
            {
                await messageDialog.ShowAsync("Erro ao iniciar Simulador de Sensor de Posicao FligthGear", avisoSimulador.ToString(), EventLevel.Error).WithSync();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same pattern again, this time switching to a serial position sensor of type
        /// BaseTIMXPressA1 through AlterarSensorPosicaoPrecisoSerial.
        /// </summary>
        public async Task<bool> InicializarSetupPortaSerial(SessaoDoDispositivo sessaoDoDispositivo)
        {
            if (sessaoDoDispositivo is null) return false;

            var avisoSimulador = await Bus.Send(new AlterarSensorPosicaoPrecisoSerial(sessaoDoDispositivo.Identidade.IdentidadeDispositivo, true, "/dev/ttyHSL1", 115200, true, TipoSensorPosicao.BaseTIMXPressA1 )).WithSync();

            if (avisoSimulador != AvisosComponenteSimulado.Ok)
            {
                await MessageDialog.ShowAsync("Erro ao iniciar Simulador de Sensor de Posicao Serial", avisoSimulador.ToString(), EventLevel.Error).WithSync();
                return false;
            }

            return true;
        }

        #region Task

        /// <summary>
        /// Each TaskExibir method sets EnumTelaRoot and ConteudoAtual together so the root screen
        /// marker and the displayed content stay in step. Both setters ignore repeats, so showing
        /// the current screen again raises no PropertyChanged.
        /// </summary>
        private Task TaskExibirOperacao()
        {
            EnumTelaRoot = EnumTelaRoot.Operacao;
            ConteudoAtual = operacaoHidraulico;

            return Task.CompletedTask;
        }

        private Task TaskExibirRelatorio()
        {
            EnumTelaRoot = EnumTelaRoot.Relatorio;
            ConteudoAtual = relatorioHidraulico;

            // Unlike the other screens, the report rebuilds its four lists every time it is shown,
            // after it has become the current content.
            relatorioHidraulico.ListaRendimentoEfetivoGeral();
            relatorioHidraulico.ListaRendimentoGlobalEfetivo();
            relatorioHidraulico.ListaTempoLinhaSelecionada();
            relatorioHidraulico.ListaTempoOperacionalVeiculo();

            return Task.CompletedTask;
        }

        private Task TaskExibirConfiguracao()
        {
            EnumTelaRoot = EnumTelaRoot.Configuracao;
            ConteudoAtual = configuracaoHidraulico;

            return Task.CompletedTask;

        }

        private Task TaskExibirNavegacao()
        {
            EnumTelaRoot = EnumTelaRoot.Navegacao;
            ConteudoAtual = navegacaoHidraulico;

            return Task.CompletedTask;
        }

        /// <summary>
        /// Lazily created presenter for the dose screen; null until ExibirDose first runs.
        /// </summary>
        private PresenterBase<DoseViewModel, Void, Void> doseTeorica;

        private async Task TaskExibirDose()
        {
            // The presenter is created once, and the same instance is pushed on every later call.
            if (doseTeorica is null) doseTeorica = fabricaDoseTeorica.Create();

            await NavigationController.PushAsync(doseTeorica).WithSync();
        }

        /// <summary>
        /// Loops on the work-management lifecycle. AlterarSeparador or AlterarTarefa dispose that
        /// lifecycle, CancelarTrabalho pops this selector, and AlterarSessao disposes the login
        /// lifecycle; each of these ends the loop. Any other option starts another RunAsync round,
        /// so the flow reopens until one of those four options is chosen.
        /// </summary>
        private async Task TaskExibirTrabalho()
        {
            ResultadoCicloDeVidaGerenciamentoTrabalho resultado;
            while (true)
            {
                resultado = await lifecycleGerenciamentoTrabalho.RunAsync(Void.Value).WithSync();

                if (resultado.OpcaoSelecionada == OpcoesCicloDeVidaGerenciamentoTrabalho.AlterarSeparador ||
                    resultado.OpcaoSelecionada == OpcoesCicloDeVidaGerenciamentoTrabalho.AlterarTarefa)
                {
                    // Disposing the work-management lifecycle, or the login lifecycle in the
                    // AlterarSessao branch, is the only action these branches take before leaving
                    // the loop.
                    lifecycleGerenciamentoTrabalho.Dispose();
                    break;
                }

                if (resultado.OpcaoSelecionada == OpcoesCicloDeVidaGerenciamentoTrabalho.CancelarTrabalho)
                {
                    // Cancelling the work removes this selector from navigation, the same way
                    // TaskVoltar does.
                    await NavigationController.PopAsync(this).WithSync();
                    break;
                }

                if (resultado.OpcaoSelecionada == OpcoesCicloDeVidaGerenciamentoTrabalho.AlterarSessao)
                {
                    lifecycleLogin.Dispose();
                    break;
                }
            }
        }

        /// <summary>
        /// Only a Yes answer acts: it finalizes through the base's ComandoFinalizar without raising
        /// reiniciarDispositivoTrabalhando, then pops this selector. Any other answer leaves the
        /// screen unchanged.
        /// </summary>
        private async Task TaskSair()
        {
            MessageDialogResult resultado = await MessageDialog.ShowQuestionAsync("Deseja sair da aplicação?").WithSync();

            if (resultado == MessageDialogResult.Yes)
            {
                ComandoFinalizar.Execute(null);
                await NavigationController.PopAsync(this).WithSync();

                return;
            }
        }

        /// <summary>
        /// Forwards the power button to the controller model's ComandoAlterarStatus. The returned
        /// task is already complete.
        /// </summary>
        private Task TaskComandoBotaoPower()
        {
            ModeloAplicacaoControladorFertilMotorHidraulico.ComandoAlterarStatus.Execute(null);

            return Task.CompletedTask;
        }

        /// <summary>
        /// Pops this selector from navigation and does not finalize the controller, unlike
        /// TaskSair.
        /// </summary>
        private async Task TaskVoltar()
        {
            await NavigationController.PopAsync(this).WithSync();
        }

        #endregion Task

        #region Events

        /// <summary>
        /// Ignores the event unless a restart was requested. Otherwise it polls every 200 ms,
        /// honoring the cancellation token, until the controller reference clears; then it lowers
        /// the flag and initializes a new controller. Example: if Controlador becomes null 450 ms
        /// after the event, the checks at 0, 200 and 400 ms loop again, and the check at about 600
        /// ms exits.
        /// </summary>
        private async Task EventoDispositivoControladorFinalizado(ControladorFinalizado notification, CancellationToken cancellationtoken)
        {
            if (!reiniciarDispositivoTrabalhando)
                return;

            while (ModeloAplicacaoControladorFertil.Controlador != null)
                await Task.Delay(200, cancellationtoken).NoSync();

            // The flag is lowered before initializing, so any later finalization is treated as
            // ordinary unless ReiniciarControlador raises the flag again.
            reiniciarDispositivoTrabalhando = false;

            ModeloAplicacaoControladorFertil.ComandoInicializar.Execute(null);
        }

        #endregion Events

        #region Propriedades

        /// <summary>
        /// The setter compares with the static Equals, so assigning the same content, or null over
        /// null, raises nothing.
        /// </summary>
        public IModeloApresentacaoConteudoPrincipal ConteudoAtual
        {
            get => conteudoAtual;
            set
            {
                if (Equals(conteudoAtual, value)) return;
                conteudoAtual = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Assigned once in the constructor; this collection instance is never replaced.
        /// </summary>
        public ObservableCollection<IModeloApresentacaoConteudoPrincipal> ConteudosPrincipais { get; }

        /// <summary>
        /// Unlike most commands here, this one has a notifying setter, so the command can be
        /// replaced after construction and the view is told.
        /// </summary>
        public ICommand ExibirTrabalho
        {
            get => exibirTrabalho;
            set
            {
                if (Equals(exibirTrabalho, value)) return;
                exibirTrabalho = value;
                OnPropertyChanged();
            }
        }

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

        public ICommand BotaoApagarLinhaTiroReto
        {
            get => botaoApagarLinhaTiroReto;
            set
            {
                if (Equals(botaoApagarLinhaTiroReto, value)) return;
                botaoApagarLinhaTiroReto = value;
                OnPropertyChanged();
            }
        }

        public ICommand BotaoApagarLinhaGerenciarAB { get; }

        public ICommand BotaoGerenciarABCurva { get; }

        public ICommand BotaoGerenciarABReta { get; }

        public ICommand Voltar { get; }

        public ICommand Sair
        {
            get => sair;
            set
            {
                if (Equals(sair, value)) return;
                sair = value;
                OnPropertyChanged();
            }
        }

        private EnumTelaRoot enumTelaRoot;

        /// <summary>
        /// Compares the enum values with ==, so only a change to a different screen value raises
        /// PropertyChanged.
        /// </summary>
        public EnumTelaRoot EnumTelaRoot
        {
            get => enumTelaRoot;
            set
            {
                if (enumTelaRoot == value) return;
                enumTelaRoot = value;
                OnPropertyChanged();
            }
        }

        public ICommand BotaoVoltarMenu { get; }

        private ICommand exibirDose;

        public ICommand ExibirDose
        {
            get => exibirDose;
            set
            {
                if (Equals(exibirDose, value)) return;
                exibirDose = value;
                OnPropertyChanged();
            }
        }

        private ICommand exibirAlarme;

        public ICommand ExibirAlarme
        {
            get => exibirAlarme;
            set
            {
                if (Equals(exibirAlarme, value)) return;
                exibirAlarme = value;
                OnPropertyChanged();
            }
        }

        public ICommand BotaoPower { get; }

        public ICommand BotaoMargemBordadura { get; }

        public ICommand BotaoRealinharBordadura { get; }

        public ICommand BotaoCriarBandeira { get; }

        private ICommand botaoOcultarExibirBandeira;

        public ICommand BotaoOcultarExibirBandeira
        {
            get => botaoOcultarExibirBandeira;
            set
            {
                if (Equals(botaoOcultarExibirBandeira, value)) return;
                botaoOcultarExibirBandeira = value;
                OnPropertyChanged();
            }
        }

        public ICommand BotaoCriarBordadura { get; }

        private ICommand botaoMostrarOcultarBordadura;

        public ICommand BotaoMostrarOcultarBordadura
        {
            get => botaoMostrarOcultarBordadura;
            set
            {
                if (Equals(botaoMostrarOcultarBordadura, value)) return;
                botaoMostrarOcultarBordadura = value;
                OnPropertyChanged();
            }
        }

        private ICommand botaoMostrarOcultarMargemBordadura;

        public ICommand BotaoMostrarOcultarMargemBordadura
        {
            get => botaoMostrarOcultarMargemBordadura;
            set
            {
                if (Equals(botaoMostrarOcultarMargemBordadura, value)) return;
                botaoMostrarOcultarMargemBordadura = value;
                OnPropertyChanged();
            }
        }

        public ICommand BotaoReajustar { get; }

        MonitorDispositivos ISeletorModeloApresentacaoFertil.MonitorDispositivos { get; }
        #endregion Propriedades
    }
}
