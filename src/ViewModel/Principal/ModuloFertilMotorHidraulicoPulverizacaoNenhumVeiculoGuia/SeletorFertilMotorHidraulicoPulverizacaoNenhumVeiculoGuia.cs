/*
 * Drives the main screen for the fertilizer, hydraulic-motor, no-spraying and guidance-vehicle
 * setup. It builds four central content view models: operation, configuration, report and
 * navigation. It switches between them through ConteudoAtual and EnumTelaRoot, and exposes UI
 * commands that forward to the fertilizer and guidance controller models or push pop-up presenters
 * through NavigationController. Local flags remember state between button presses, such as whether
 * points A and B exist, whether a bordadura is open, and whether the border or buffer is shown.
 * OnRunStarting configures the file position sensor simulator, subscribes to alarm changes and
 * restarts the controllers. When a controller already exists, that restart is finished by the
 * ControladorFinalizado bus handler, which reinitializes once the fertilizer controller is gone.
 * OnRunFinishing removes the alarm subscriptions added at start.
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
using Solribex.Aplicacao.Login.Apresentacao;
using Solribex.Aplicacao.Login.Apresentacao.AvisoSistema;
using Solribex.Aplicacao.Login.Apresentacao.GerenciamentoTrabalho.PainelDeControle;
using Solribex.Aplicacao.Login.Apresentacao.Login.PainelDeControle;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.DispositivosAplicativo;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloVeiculo.Aplicativos;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloVeiculo.DispositivoAplicativos;
using Solribex.Maquina.Controladores.Mensagens.Controladores.Eventos;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Maquina.Embarcado.Componentes.Mensagens.ModuloBasico.SensoresPosicao.Dados;
using Solribex.Maquina.Embarcado.Componentes.Mensagens.ModuloSimulado;
using Solribex.Maquina.Embarcado.Componentes.Mensagens.ModuloSimulado.ModuloBasico;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;
using Solribex.Maquina.Mensagens.ModuloCapacidade.DispositivosAplicativo;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDoDispositivo.Dados;
using Solribex.Mathematics.Model.Geographic;
using Solribex.Presentation.View;
using Solribex.Presentation.View.Components.Seletor;
using Solribex.Presentation.View.UseCase;
using Solribex.Threading;
using Solribex.Validation;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia
{
    public class SeletorFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia : FertilMotorHidraulicoUmProdutoPulverizacaoNenhumVeiculoGuia,
        ISeletorModeloApresentacaoFertil
    {
        /// <summary>
        /// Backing field for Visivel; within this class it is only ever switched to true, by
        /// UltimoAlarme_PropertyChanged.
        /// </summary>
        private bool visivel;
        /// <summary>
        /// Factories for the curve and straight line-list pop-ups; the presenters they build are
        /// created on first use and cached in the two fields below, so later presses push the same
        /// instance.
        /// </summary>
        private readonly Factory<PresenterBase<PaginaListaDeLinhasCurvaPopUpViewModel, Void, Void>> fabricaPaginaListaDeLinhasCurvaPopUp;
        private readonly Factory<PresenterBase<PaginaListaDeLinhasRetaPopUpViewModel, Void, Void>> fabricaPaginaListaDeLinhasRetaPopUp;
        private PresenterBase<PaginaListaDeLinhasCurvaPopUpViewModel, Void, Void> paginaListaDeLinhasCurvaPopUp;
        private PresenterBase<PaginaListaDeLinhasRetaPopUpViewModel, Void, Void> paginaListaDeLinhasRetaPopUp;

        public bool Visivel
        {
            get => visivel;
            set
            {
                if (visivel == value) return;
                visivel = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Starts as true and is kept as the inverse of visivelCritico;
        /// UltimoAlarmeCritico_PropertyChanged is the only place that changes both, flipping them
        /// together on the first critical alarme.
        /// </summary>
        private bool notVisivelCritico = true;
        public bool NotVisivelCritico
        {
            get => notVisivelCritico;
            set
            {
                if (notVisivelCritico == value) return;
                notVisivelCritico = value;
                OnPropertyChanged();
            }
        }


        private bool visivelCritico;

        public bool VisivelCritico
        {
            get => visivelCritico;
            set
            {
                if (visivelCritico == value) return;
                visivelCritico = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Set by ReiniciarControlador when a controller is still running, and read by
        /// EventoDispositivoControladorFinalizado so that only a restart-driven finalize triggers
        /// reinitialization. A finalize from TaskVoltar leaves it false and therefore does not
        /// restart anything.
        /// </summary>
        private bool reiniciarDispositivoTrabalhando;

        private readonly ConteudoCentralConfiguracaoFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuiaViewModel configuracao;
        private readonly ConteudoCentralNavegacaoFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuiaViewModel navegacao;
        private readonly ConteudoCentralOperacaoFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuiaViewModel operacao;
        private readonly ConteudoCentralRelatorioFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuiaViewModel relatorio;
        private readonly MessageDialog messageDialog;
        private readonly Factory<AvisoSistemaPresenter> fabricaAvisoSistemaPresenter;

        private readonly Factory<PresenterBase<DoseViewModel, Void, Void>> fabricaDoseTeorica;
        private readonly Factory<PresenterBase<AlarmeViewModel, Void, Void>> fabricaAlarme;
        private readonly CicloDeVidaLogin lifecycleLogin;
        private readonly CicloDeVidaGerenciamentoTrabalho lifecycleGerenciamentoTrabalho;
        /// <summary>
        /// Holds the container with the ControladorFinalizado bus registration made in the
        /// constructor.
        /// </summary>
        private readonly IDisposable disposable;
        /// <summary>
        /// Created lazily by TaskExibirDose and TaskExibirAlarme on the first press and reused for
        /// every later push.
        /// </summary>
        private PresenterBase<DoseViewModel, Void, Void> doseTeorica;
        private PresenterBase<AlarmeViewModel, Void, Void> alarme;
        /// <summary>
        /// Set to true by the PontoACriado and PontoBCriado controller events and never cleared
        /// here, so once a point exists every later press of that point's button asks for
        /// confirmation first.
        /// </summary>
        private bool pontoACriado;
        private bool pontoBCriado;
        /// <summary>
        /// Toggles between start and finish: false means the next BotaoCriarBordadura press starts
        /// a bordadura, true means it asks whether to close it.
        /// </summary>
        private bool bordaduraCriada;
        /// <summary>
        /// Each flag records which argument the next toggle sends: null while the flag is false,
        /// false once it is true.
        /// </summary>
        private bool exibirOcultarBordadura;
        private bool exibirOcultarBuffer;

        public SeletorFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia(
            Bus bus,
            MessageDialog messageDialog,
            SynchronizationContext synchronizationContext,
            NavigationController navigationController,
            MenusInterativosDoPopUp menusInterativosDoPopUp,
            ModeloAplicacaoControladorFertilMotorHidraulico fertil,
            ModeloAplicacaoControladorPulverizacaoNenhum pulverizacao,
            ModeloAplicacaoControladorVeiculoGuia veiculo,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo,
            Factory<PresenterBase<DoseViewModel, Void, Void>> fabricaDoseTeorica,
            Factory<PresenterBase<AlarmeViewModel, Void, Void>> fabricaAlarme,
            Factory<PresenterBase<ConfiguracaoAplicativoViewModel, Void, Void>> fabricaConfiguracaoAplicativo,
            Factory<PresenterBase<ConfigurarSensorDeTrabalhoViewModel, Void, Void>> fabricaConfigurarSensorDeTrabalho,
            Factory<PresenterBase<ConfigurarVelocidadeDeTrabalhoViewModel, Void, Void>> fabricaConfigurarVelocidadeDeTrabalho,
            Factory<PresenterBase<InformacaoDoGpsViewModel, Void, Void>> fabricaInformacaoDoGps,
            Factory<PresenterBase<ConfigurarAntenaViewModel, Void, Void>> fabricaConfigurarAntena,
            Factory<PresenterBase<InformacaoDoSistemaViewModel, Void, Void>> fabricaInformacaoDoSistema,
            Factory<PresenterBase<PaginaListaDeLinhasCurvaPopUpViewModel, Void, Void>> fabricaPaginaListaDeLinhasCurvaPopUp,
            Factory<PresenterBase<PaginaListaDeLinhasRetaPopUpViewModel, Void, Void>> fabricaPaginaListaDeLinhasRetaPopUp,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoBarraDeLuz, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoBarraDeLuzVeiculo,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoImplemento, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoImplementoVeiculo,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoSecao, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoSecaoVeiculo,
            Factory<PresenterBase<ModeloApresentacaoDeslocamentoAntena, IdentidadeDispositivoControlando, Void>> fabricaDeslocamentoAntenaVeiculo,
            CicloDeVidaGerenciamentoTrabalho lifecycleGerenciamentoTrabalho, Factory<AvisoSistemaPresenter> fabricaAvisoSistemaPresenter,
            CicloDeVidaLogin lifecycleLogin)

            : base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo, fabricaConfiguracaoFertil,
                fabricaConfiguracaoPulverizacao, fabricaConfiguracaoVeiculo)
        {
            // Only bus is checked; the other arguments are stored or passed on as given.
            Requires.NotNull(bus, "bus");
            this.messageDialog = messageDialog;
            this.fabricaDoseTeorica = fabricaDoseTeorica;
            this.fabricaAlarme = fabricaAlarme;
            this.fabricaAvisoSistemaPresenter = fabricaAvisoSistemaPresenter;
            this.fabricaPaginaListaDeLinhasCurvaPopUp = fabricaPaginaListaDeLinhasCurvaPopUp;
            this.fabricaPaginaListaDeLinhasRetaPopUp = fabricaPaginaListaDeLinhasRetaPopUp;
            this.lifecycleLogin = lifecycleLogin;
            this.lifecycleGerenciamentoTrabalho = lifecycleGerenciamentoTrabalho;


            // Each content view model is built here and receives this instance, together with the
            // factories and controller models it needs for its own pages.
            configuracao =
                new ConteudoCentralConfiguracaoFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuiaViewModel(
                    this, menusInterativosDoPopUp, this, navigationController, fabricaInformacaoDoGps,
                    fabricaConfigurarAntena, fabricaInformacaoDoSistema, fabricaConfiguracaoAplicativo, fabricaConfigurarSensorDeTrabalho,
                    fabricaConfigurarVelocidadeDeTrabalho, fabricaConfiguracaoBarraDeLuzVeiculo,
                    fabricaConfiguracaoImplementoVeiculo, fabricaConfiguracaoSecaoVeiculo, fabricaDeslocamentoAntenaVeiculo);

            navegacao =
                new ConteudoCentralNavegacaoFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuiaViewModel(
                    this, fertil, pulverizacao,
                    veiculo, fabricaAvisoSistemaPresenter);

            operacao =
                new ConteudoCentralOperacaoFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuiaViewModel(this, fertil, menusInterativosDoPopUp);

            relatorio =
                new ConteudoCentralRelatorioFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuiaViewModel(bus, this);

            // Order in the collection: operation, configuration, report, navigation. The screen
            // shown first is not taken from this order but set by TaskExibirConfiguracao below.
            ConteudosPrincipais =
                new ObservableCollection<IModeloApresentacaoConteudoPrincipal>
                    {
                        operacao, configuracao, relatorio, navegacao
                    };


            // Every button maps to a Task-returning method wrapped in SynchronizedCommand;
            // BotaoVoltarMenu and Sair share TaskVoltar, so both ask the same exit question.
            ExibirConfiguracao = new SynchronizedCommand(TaskExibirConfiguracao);
            ExibirNavegacao = new SynchronizedCommand(TaskExibirNavegacao);
            ExibirOperacao = new SynchronizedCommand(TaskExibirOperacao);
            ExibirRelatorio = new SynchronizedCommand(TaskExibirRelatorio);
            BotaoVoltarMenu = new SynchronizedCommand(TaskVoltar);
            ExibirTrabalho = new SynchronizedCommand(TaskExibirTrabalho);
            ExibirDose = new SynchronizedCommand(TaskExibirDose);
            ExibirAlarme = new SynchronizedCommand(TaskExibirAlarme);
            BotaoPower = new SynchronizedCommand(TaskComandoBotaoPower);
            Sair = new SynchronizedCommand(TaskVoltar);
            BotaoRetaAB = new SynchronizedCommand(TaskComandoRetaAb);
            BotaoCurvaAB = new SynchronizedCommand(TaskComandoCurvaAb);
            BotaoPontoA = new SynchronizedCommand(TaskMarcarPontoA);
            BotaoPontoB = new SynchronizedCommand(TaskMarcarPontoB);
            BotaoRealinhar = new SynchronizedCommand(TaskRealinhar);
            BotaoApagarLinhaTiroReto = new SynchronizedCommand(TaskComandoApagarLinhaTiroReto);
            BotaoCriarBandeira = new SynchronizedCommand(TaskBotaoCriarBandeira);
            BotaoOcultarExibirBandeira = new SynchronizedCommand(TaskBotaoOcultarExibirBandeira);
            BotaoCriarBordadura = new SynchronizedCommand(TaskCriarBordadura);
            BotaoMostrarOcultarBordadura = new SynchronizedCommand(TaskMostrarOcultarBordadura);
            BotaoMostrarOcultarMargemBordadura = new SynchronizedCommand(TaskMostrarOcultarMargemBordadura);
            BotaoCurvaLivre = new SynchronizedCommand(TaskComandoCurvaLivre);
            BotaoPilotoAutomatico = new SynchronizedCommand(TaskPilotoAutomatico);
            BotaoBussola = new SynchronizedCommand(TaskAbrirFecharBussolaTiroReto);
            // The only command here that is not a private task method: it calls the guidance
            // controller's ComandoAlinharTiroReto directly with a null argument.
            BotaoReajustar = new SynchronizedCommand(() =>
                ModeloAplicacaoControladorVeiculoGuia.ComandoAlinharTiroReto.Execute(null));
            BotaoBordadura = new SynchronizedCommand(TaskBordadura);
            BotaoGravarCurvaLivre = new SynchronizedCommand(TaskGravarCurvaLivre);
            BotaoGerenciarABCurva = new SynchronizedCommand(TaskExibirBuscaGerenciarLinhaABCurva);
            BotaoGerenciarABReta = new SynchronizedCommand(TaskExibirBuscaGerenciarLinhaABReta);
            BotaoMargemBordadura = new SynchronizedCommand(TaskMargemBordadura);
            BotaoRealinharBordadura = new SynchronizedCommand(TaskRealinharBordadura);

            // Runs synchronously after the content view models exist, so the instance starts with
            // EnumTelaRoot.Configuracao and ConteudoAtual set to configuracao.
            TaskExibirConfiguracao();

            // The bus registration is kept in the container so it can be released together with
            // any other handles added to it.
            var container = new ImmutableDisposableContainer();
            container.Add(bus.RegisterEventHandler<ControladorFinalizado>(EventoDispositivoControladorFinalizado));


            disposable?.Dispose();
            disposable = container;
            // Removing before adding keeps at most one subscription of this instance's handlers on
            // each event, even if they were already attached.
            ModeloAplicacaoControladorVeiculoGuia.PontoACriado -= EventPontoACriado;
            ModeloAplicacaoControladorVeiculoGuia.PontoACriado += EventPontoACriado;
            ModeloAplicacaoControladorVeiculoGuia.PontoBCriado -= EventPontoBCriado;
            ModeloAplicacaoControladorVeiculoGuia.PontoBCriado += EventPontoBCriado;
        }

        #region Propriedades

        private IModeloApresentacaoConteudoPrincipal conteudoAtual;

        /// <summary>
        /// Equals guards against raising PropertyChanged when the same content view model is
        /// assigned again, for example on repeated presses of the same tab.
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

        public ObservableCollection<IModeloApresentacaoConteudoPrincipal> ConteudosPrincipais { get; }

        private ICommand exibirTrabalho;

        /// <summary>
        /// The commands with setters raise PropertyChanged when replaced. The getter-only commands
        /// are assigned once in the constructor and stay fixed.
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
        public ICommand BotaoCurvaLivre { get; }
        public ICommand BotaoTesoura { get; }
        public ICommand BotaoTipoDeLinha { get; }
        public ICommand BotaoPilotoAutomatico { get; }
        public ICommand BotaoBussola { get; }
        public ICommand BotaoReajustar { get; }
        public ICommand BotaoGravarCurvaLivre { get; }
        public ICommand BotaoBordadura { get; }
        public ICommand BotaoBuscarLinhaGerenciarAB { get; }

        private ICommand botaoApagarLinhaTiroReto;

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

        private ICommand botaoMargemBordadura;

        public ICommand BotaoMargemBordadura
        {
            get => botaoMargemBordadura;
            set
            {
                if (Equals(botaoMargemBordadura, value)) return;
                botaoMargemBordadura = value;
                OnPropertyChanged();
            }
        }

        private ICommand botaoRealinharBordadura;

        public ICommand BotaoRealinharBordadura
        {
            get => botaoRealinharBordadura;
            set
            {
                if (Equals(botaoRealinharBordadura, value)) return;
                botaoRealinharBordadura = value;
                OnPropertyChanged();
            }
        }

        public ICommand Voltar { get; }

        private ICommand sair;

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
        /// Identifies the shown screen; the Exibir tasks always set it together with ConteudoAtual
        /// so both stay in step.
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

        private ICommand botaoAlinharTiroReto;

        public ICommand BotaoAlinharTiroReto
        {
            get => botaoAlinharTiroReto;
            set
            {
                if (Equals(botaoAlinharTiroReto, value)) return;
                botaoAlinharTiroReto = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Returns false without sending anything when the session is null. Otherwise it sends
        /// AlterarSensorPosicaoArquivo for the session's device and treats any reply other than
        /// AvisosComponenteSimulado.Sucesso as failure, shows an error dialog with the reply text
        /// and returns false.
        /// </summary>
        public async Task<bool> InicializarSetupArquivo(SessaoDoDispositivo sessaoDoDispositivo)
        {
            if (sessaoDoDispositivo is null) return false;
            var avisoSimulador = await Bus.Send(new AlterarSensorPosicaoArquivo(sessaoDoDispositivo.Identidade.IdentidadeDispositivo, 50, string.Empty));

            if (avisoSimulador is not AvisosComponenteSimulado.Sucesso)
            {
                await messageDialog.ShowAsync("Erro ao iniciar Simulador de Sensor de Posicao", avisoSimulador.ToString(), EventLevel.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same flow as InicializarSetupArquivo, but it sends AlterarSensorPosicaoFligthGear
        /// pointed at the loopback address 127.0.0.1. A null session returns false, and a
        /// non-Sucesso reply shows an error dialog and returns false.
        /// </summary>
        public async Task<bool> InicializarSetupFlightGear(SessaoDoDispositivo sessaoDoDispositivo)
        {
            if (sessaoDoDispositivo is null) return false;
            var avisoSimulador = await Bus.Send(new AlterarSensorPosicaoFligthGear(sessaoDoDispositivo.Identidade.IdentidadeDispositivo, true, "127.0.0.1", true));

            if (avisoSimulador is not AvisosComponenteSimulado.Sucesso)
            {
                await messageDialog.ShowAsync("Erro ao iniciar Simulador de Sensor de Posicao FligthGear", avisoSimulador.ToString(), EventLevel.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Needs both the parameter and the SessaoDoDispositivo property to be non-null. It reads
        /// the vehicle application parameters with ObterOuInicializar, upgrades a stored 9600 baud
        /// rate to 115200 and saves it, then sends the serial sensor message. Missing values fall
        /// back to /dev/ttyHSL1, 115200 and PrecisoBasico. For example, Porta null and Baudrate
        /// 9600 is saved as 115200 and sent as ("/dev/ttyHSL1", 115200, stored or basic antenna).
        /// When the lookup fails, all the defaults are used.
        /// </summary>
        public async Task<bool> InicializarSetupPortaSerial(SessaoDoDispositivo sessaoDoDispositivo)
        {
            if (sessaoDoDispositivo is null || SessaoDoDispositivo is null) return false;

            var consultaDispAplicativo =
                await RepositorioDispositivoAplicativoVeiculo.ObterOuInicializar(Bus, SessaoDoDispositivo.Identidade.IdentidadeDispositivo,
                                                                      SessaoDoDispositivo.Identidade.IdentidadeDispositivo);

            AvisosComponenteSimulado avisosComponenteSimulado;
            if (consultaDispAplicativo.TryGetValue(out DispositivoAplicativo<ParametrosAplicativoVeiculo> dispositivoAplicativo, out _))
            {
                // A null Baudrate does not match this pattern, so it skips the save and falls to
                // the 115200 default in the message below.
                if (dispositivoAplicativo.Parametros.Baudrate is 9600)
                {
                    dispositivoAplicativo.Parametros.Baudrate = 115200;
                    await RepositorioDispositivoAplicativoVeiculo.Alterar(Bus, ModeloAplicacaoControladorVeiculo.SessaoDoDispositivo.Identidade.IdentidadeDispositivo,
                                                               dispositivoAplicativo);
                }

                // The cast to uint is applied after the null fallback, so a saved value or the
                // 115200 default is always sent.
                avisosComponenteSimulado = await Bus.Send(new AlterarSensorPosicaoPrecisoSerial(
                                                              sessaoDoDispositivo.Identidade.IdentidadeDispositivo, true,
                                                              dispositivoAplicativo.Parametros.Porta ?? "/dev/ttyHSL1",
                                                              (uint)(dispositivoAplicativo.Parametros.Baudrate ?? 115200), true,
                                                              dispositivoAplicativo.Parametros.TipoAntena ??
                                                              TipoSensorPosicao.PrecisoBasico));
            }
            else
            {
                avisosComponenteSimulado = await Bus.Send(new AlterarSensorPosicaoPrecisoSerial(sessaoDoDispositivo.Identidade.IdentidadeDispositivo,
                                                                                              true, "/dev/ttyHSL1", 115200, true, TipoSensorPosicao.PrecisoBasico));
            }

            if (avisosComponenteSimulado is not AvisosComponenteSimulado.Sucesso)
            {
                await MessageDialog.ShowAsync("Erro ao iniciar Simulador de Sensor de Posicao Serial", avisosComponenteSimulado.ToString(), EventLevel.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The base start runs first; the file simulator result is ignored here, so a failure only
        /// shows its dialog and start-up continues. The alarm subscriptions are matched by the
        /// removals in OnRunFinishing, and ReiniciarControlador runs last.
        /// </summary>
        protected override async Task OnRunStarting(SessaoDoDispositivo input)
        {
            await base.OnRunStarting(input);

            await InicializarSetupArquivo(input);
            UltimoAlarme.PropertyChanged += UltimoAlarme_PropertyChanged;
            UltimoAlarmeCritico.PropertyChanged += UltimoAlarmeCritico_PropertyChanged;
            ReiniciarControlador();

            return;
        }

        /// <summary>
        /// Removes exactly the two handlers added in OnRunStarting before running the base finish.
        /// </summary>
        protected override Task OnRunFinishing()
        {
            UltimoAlarme.PropertyChanged -= UltimoAlarme_PropertyChanged;
            UltimoAlarmeCritico.PropertyChanged -= UltimoAlarmeCritico_PropertyChanged;
            return base.OnRunFinishing();
        }

        /// <summary>
        /// The first notification turns critical visibility on and its inverse off. Every
        /// notification, including later ones, re-raises both property names so bindings refresh
        /// even when the values did not change.
        /// </summary>
        private void UltimoAlarmeCritico_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (VisivelCritico is false)
            {
                VisivelCritico = true;
                NotVisivelCritico = false;
            }
            OnPropertyChanged(nameof(VisivelCritico));
            OnPropertyChanged(nameof(NotVisivelCritico));
        }

        /// <summary>
        /// Makes the alarm area visible on the first change and re-raises Visivel on every change
        /// so bound views refresh.
        /// </summary>
        private void UltimoAlarme_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Visivel is not true) Visivel = true;
            OnPropertyChanged(nameof(Visivel));
        }

        /// <summary>
        /// When both the fertilizer and guidance controllers are null, it starts them directly.
        /// When either one exists, it sets reiniciarDispositivoTrabalhando and finalizes instead.
        /// The new start then happens in EventoDispositivoControladorFinalizado after the
        /// ControladorFinalizado notification arrives.
        /// </summary>
        private void ReiniciarControlador()
        {
            if (ModeloAplicacaoControladorFertilMotorHidraulico.Controlador is null && ModeloAplicacaoControladorVeiculoGuia.Controlador is null)
            {
                ModeloAplicacaoControladorFertilMotorHidraulico.ComandoInicializar.Execute(null);
                // The guidance initialize command is invoked with a null-conditional, so a missing
                // command is skipped while the fertilizer one is not.
                ModeloAplicacaoControladorVeiculoGuia.ComandoInicializar?.Execute(null);
            }
            else
            {
                reiniciarDispositivoTrabalhando = true;
                ComandoFinalizar.Execute(null);
            }
        }

        private Task TaskExibirOperacao()
        {
            EnumTelaRoot = EnumTelaRoot.Operacao;
            ConteudoAtual = operacao;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Besides switching the screen, it asks the report view model to rebuild its four lists,
        /// so the data is refreshed on every visit to the report.
        /// </summary>
        private Task TaskExibirRelatorio()
        {
            EnumTelaRoot = EnumTelaRoot.Relatorio;
            ConteudoAtual = relatorio;

            relatorio.ListaRendimentoEfetivoGeral();
            relatorio.ListaRendimentoGlobalEfetivo();
            relatorio.ListaTempoLinhaSelecionada();
            relatorio.ListaTempoOperacionalVeiculo();

            return Task.CompletedTask;
        }

        private Task TaskExibirConfiguracao()
        {
            EnumTelaRoot = EnumTelaRoot.Configuracao;
            ConteudoAtual = configuracao;
            return Task.CompletedTask;
        }

        /// <summary>
        /// NavigationMode is set to false and then to true, so it passes through a false-to-true
        /// change on each visit instead of just staying at true.
        /// </summary>
        private Task TaskExibirNavegacao()
        {
            EnumTelaRoot = EnumTelaRoot.Navegacao;
            ConteudoAtual = navegacao;
            ModeloAplicacaoControladorVeiculo.NavigationMode = false;
            ModeloAplicacaoControladorVeiculo.NavigationMode = true;
            return Task.CompletedTask;
        }

        /// <summary>
        /// navegacao.MenuBussola records whether the compass menu is open. Opening calls the open
        /// command with null, and closing calls the close command with false and clears the flag.
        /// </summary>
        private Task TaskAbrirFecharBussolaTiroReto()
        {
            if (!navegacao.MenuBussola)
            {
                navegacao.MenuBussola = true;
                ModeloAplicacaoControladorVeiculoGuia.ComandoAbrirBussolaTiroRecto.Execute(null);
            }
            else
            {
                navegacao.MenuBussola = false;
                ModeloAplicacaoControladorVeiculoGuia.ComandoFecharBussolaTiroRecto.Execute(false);
            }

            return Task.CompletedTask;
        }

        private Task TaskComandoRetaAb()
        {
            ModeloAplicacaoControladorVeiculoGuia.ComandoTipoDeLinhaRetaAb.Execute(new object());
            return Task.CompletedTask;
        }

        private Task TaskComandoCurvaAb()
        {
            ModeloAplicacaoControladorVeiculoGuia.ComandoTipoDeLinhaCurvaAb.Execute(new object());
            return Task.CompletedTask;
        }

        private Task TaskMargemBordadura()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Switches to the synchronization context before flipping the navigation menu flag,
        /// because the flag is read by the view.
        /// </summary>
        private async Task TaskRealinharBordadura()
        {
            await ContextSwitcher.SwitchTo(SynchronizationContext);
            navegacao.MenuNovoBordadura = !navegacao.MenuNovoBordadura;
        }

        private Task TaskComandoApagarLinhaTiroReto()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Marks a flag at the current position through the guidance controller; unlike the points,
        /// no local state is kept, so each press creates another one.
        /// </summary>
        private Task TaskBotaoCriarBandeira()
        {
            ModeloAplicacaoControladorVeiculoGuia.ComandoMarcarBandera.Execute(new object());
            return Task.CompletedTask;
        }

        private Task TaskBotaoOcultarExibirBandeira()
        {
            navegacao.ComandoOcultarExibirBandeira.Execute(new object());
            return Task.CompletedTask;
        }

        /// <summary>
        /// The first press starts a bordadura and sets bordaduraCriada. A later press pushes a
        /// confirmation notice: only Confirmar finishes the bordadura and resets the flag, and any
        /// other answer leaves it open with the flag still true.
        /// </summary>
        private async Task TaskCriarBordadura()
        {
            if (bordaduraCriada is not true)
            {
                ModeloAplicacaoControladorVeiculoGuia.ComandoIniciarBordadura.Execute(new object());
                bordaduraCriada = true;
            }
            else
            {
                var avisoSistemaPresenter = fabricaAvisoSistemaPresenter.Create();

                var resultadoAvisoSistemaPresenter = await NavigationController.PushAsync
                        <ModeloApresentacaoAvisoSistema, EntradaAvisoSistema, ResultadoAvisoSistema>(avisoSistemaPresenter,
                                                                                                      new EntradaAvisoSistema(TipoAvisoSistema.Confirmacao,
                                                                                                                              "Bordadura",
                                                                                                                              "Deseja realmente fechar a bordadura",
                                                                                                                              string.Empty, string.Empty,
                                                                                                                              string.Empty));

                if (resultadoAvisoSistemaPresenter.OpcaoSelecionada is OpcoesAvisoSistema.Confirmar)
                {
                    ModeloAplicacaoControladorVeiculoGuia.ComandoFinalizarBordadura.Execute(new object());
                    bordaduraCriada = false;
                }
            }
        }

        /// <summary>
        /// Alternates the argument of ComandoMostrarEsconderBordadura: null when the local flag was
        /// false, false when it was true, with the flag flipped on each press.
        /// </summary>
        private Task TaskMostrarOcultarBordadura()
        {
            if (exibirOcultarBordadura is not true)
            {
                exibirOcultarBordadura = true;
                ModeloAplicacaoControladorVeiculoGuia.ComandoMostrarEsconderBordadura.Execute(null);
            }
            else
            {
                exibirOcultarBordadura = false;
                ModeloAplicacaoControladorVeiculoGuia.ComandoMostrarEsconderBordadura.Execute(false);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Same alternation as TaskMostrarOcultarBordadura, applied to the buffer margin through
        /// ComandoMostrarEsconderBuffer and tracked by exibirOcultarBuffer.
        /// </summary>
        private Task TaskMostrarOcultarMargemBordadura()
        {
            if (exibirOcultarBuffer is not true)
            {
                exibirOcultarBuffer = true;
                ModeloAplicacaoControladorVeiculoGuia.ComandoMostrarEsconderBuffer.Execute(null);
            }
            else
            {
                exibirOcultarBuffer = false;
                ModeloAplicacaoControladorVeiculoGuia.ComandoMostrarEsconderBuffer.Execute(false);
            }

            return Task.CompletedTask;
        }

        private Task TaskComandoCurvaLivre()
        {
            ModeloAplicacaoControladorVeiculoGuia.ComandoTipoDeLinhaCurvaLivre.Execute(new object());
            return Task.CompletedTask;
        }

        private Task TaskPilotoAutomatico()
        {
            return Task.CompletedTask;
        }

        private Task TaskBordadura()
        {
            return Task.CompletedTask;
        }

        private Task TaskGravarCurvaLivre()
        {
            ModeloAplicacaoControladorVeiculoGuia.ComandoGravarCurvaLivre.Execute(new object());
            return Task.CompletedTask;
        }

        /// <summary>
        /// The curve line-list presenter is created on the first press and reused afterwards. The
        /// push is started without awaiting it, and the command returns at once.
        /// </summary>
        private Task TaskExibirBuscaGerenciarLinhaABCurva()
        {
            if (paginaListaDeLinhasCurvaPopUp is null) paginaListaDeLinhasCurvaPopUp = fabricaPaginaListaDeLinhasCurvaPopUp.Create();

            NavigationController.PushAsync(paginaListaDeLinhasCurvaPopUp);

            return Task.CompletedTask;
        }

        /// <summary>
        /// Same lazy creation and reuse as the curve version, for the straight line-list presenter.
        /// </summary>
        private Task TaskExibirBuscaGerenciarLinhaABReta()
        {
            if (paginaListaDeLinhasRetaPopUp is null) paginaListaDeLinhasRetaPopUp = fabricaPaginaListaDeLinhasRetaPopUp.Create();

            NavigationController.PushAsync(paginaListaDeLinhasRetaPopUp);

            return Task.CompletedTask;
        }


        /// <summary>
        /// Raised by the guidance controller once a point exists; the position is not used, only
        /// the fact that the point was created.
        /// </summary>
        private void EventPontoACriado(Position2D posPonto)
        {
            pontoACriado = true;
        }
        private void EventPontoBCriado(Position2D posPonto)
        {
            pontoBCriado = true;
        }
        /// <summary>
        /// The first press marks point A directly. After the controller reports PontoACriado, each
        /// press shows a confirmation notice first and marks a new point A only on Confirmar.
        /// </summary>
        private async Task TaskMarcarPontoA()
        {
            if (pontoACriado is not true)
            {
                ModeloAplicacaoControladorVeiculoGuia.ComandoMarcarPontoA.Execute(new object());
            }
            else
            {
                var avisoSistemaPresenter = fabricaAvisoSistemaPresenter.Create();

                var resultadoAvisoSistemaPresenter = await NavigationController.PushAsync
                        <ModeloApresentacaoAvisoSistema, EntradaAvisoSistema, ResultadoAvisoSistema>(avisoSistemaPresenter,
                                                                                                      new EntradaAvisoSistema(TipoAvisoSistema.Confirmacao,
                                                                                                                              "Nova marcação de ponto",
                                                                                                                              "Deseja fazer uma nova marcação de Ponto A",
                                                                                                                              string.Empty, string.Empty,
                                                                                                                              string.Empty));

                if (resultadoAvisoSistemaPresenter.OpcaoSelecionada is OpcoesAvisoSistema.Confirmar)
                {
                    ModeloAplicacaoControladorVeiculoGuia.ComandoMarcarPontoA.Execute(new object());
                }
            }
        }

        /// <summary>
        /// Mirrors TaskMarcarPontoA for point B, gated by pontoBCriado, which the PontoBCriado
        /// event sets.
        /// </summary>
        private async Task TaskMarcarPontoB()
        {
            if (pontoBCriado is not true)
            {
                ModeloAplicacaoControladorVeiculoGuia.ComandoMarcarPontoB.Execute(new object());
            }
            else
            {
                var avisoSistemaPresenter = fabricaAvisoSistemaPresenter.Create();

                var resultadoAvisoSistemaPresenter = await NavigationController.PushAsync
                        <ModeloApresentacaoAvisoSistema, EntradaAvisoSistema, ResultadoAvisoSistema>(avisoSistemaPresenter,
                                                                                                      new EntradaAvisoSistema(TipoAvisoSistema.Confirmacao,
                                                                                                                              "Nova marcação de ponto",
                                                                                                                              "Deseja fazer uma nova marcação de Ponto B",
                                                                                                                              string.Empty, string.Empty,
                                                                                                                              string.Empty));

                if (resultadoAvisoSistemaPresenter.OpcaoSelecionada is OpcoesAvisoSistema.Confirmar)
                {
                    ModeloAplicacaoControladorVeiculoGuia.ComandoMarcarPontoB.Execute(new object());
                }
            }
        }

        /// <summary>
        /// Toggles the realignment menu on the synchronization context. It then starts a one-shot
        /// timer: the due time is 5000 ms, and a period of -1 means it never repeats. The callback
        /// flips the menu back, so a press that opens it closes it again about 5 seconds later.
        /// Each press replaces navegacao.TimerRealinhar with a new timer.
        /// </summary>
        private async Task TaskRealinhar()
        {
            await ContextSwitcher.SwitchTo(SynchronizationContext);
            navegacao.MenuRealinhamento = !navegacao.MenuRealinhamento;
            navegacao.TimerRealinhar = new Timer(Timer_Callback, null, 5000, -1);
        }

        /// <summary>
        /// Timer callbacks run off the UI thread, so the toggle is posted to the synchronization
        /// context rather than applied here.
        /// </summary>
        private void Timer_Callback(object state)
        {
            SynchronizationContext.Post(_ => navegacao.MenuRealinhamento = !navegacao.MenuRealinhamento, null);
        }

        /// <summary>
        /// The dose presenter is created on the first press and reused, and the push is awaited so
        /// the command completes when the page returns.
        /// </summary>
        private async Task TaskExibirDose()
        {
            if (doseTeorica is null) doseTeorica = fabricaDoseTeorica.Create();
            await NavigationController.PushAsync(doseTeorica);
        }

        private async Task TaskExibirAlarme()
        {
            if (alarme is null) alarme = fabricaAlarme.Create();
            await NavigationController.PushAsync(alarme);
        }

        /// <summary>
        /// Runs the work-management lifecycle repeatedly until it returns a handled option. Navegar
        /// or Operar disposes that lifecycle; Cancelar pops this page; TrocarUsuario disposes the
        /// login lifecycle. Any other option starts the lifecycle again.
        /// </summary>
        private async Task TaskExibirTrabalho()
        {
            while (true)
            {
                var resultadoCicloDeVidaGerenciamentoTrabalho = await lifecycleGerenciamentoTrabalho.RunAsync(Void.Value);

                if (resultadoCicloDeVidaGerenciamentoTrabalho.OpcaoSelecionada is OpcoesCicloDeVidaGerenciamentoTrabalho.Navegar
                    or OpcoesCicloDeVidaGerenciamentoTrabalho.Operar)
                {
                    lifecycleGerenciamentoTrabalho.Dispose();
                    break;
                }

                if (resultadoCicloDeVidaGerenciamentoTrabalho.OpcaoSelecionada is OpcoesCicloDeVidaGerenciamentoTrabalho.Cancelar)
                {
                    await NavigationController.PopAsync(this);
                    break;
                }

                if (resultadoCicloDeVidaGerenciamentoTrabalho.OpcaoSelecionada is OpcoesCicloDeVidaGerenciamentoTrabalho.TrocarUsuario)
                {
                    lifecycleLogin.Dispose();
                    break;
                }
            }
        }

        /// <summary>
        /// Toggles the status of both controllers, then chooses the dose mode. If any shape
        /// polygons are loaded, the current command uses variable rate. Otherwise the fixed dose is
        /// the first non-null of Dose1, Dose2 and Dose3, or 0: with Dose1 null, Dose2 120 and Dose3
        /// 80, DoseProduto1 becomes 120. The command is sent last with ComandoAlterarComando, after
        /// the mode is set.
        /// </summary>
        private Task TaskComandoBotaoPower()
        {
            ModeloAplicacaoControladorFertilMotorHidraulico.ComandoAlterarStatus.Execute(null);
            ModeloAplicacaoControladorVeiculoGuia.ComandoAlterarStatus.Execute(null);
            if (ColecaoDeInformacaoShapePoligono.Count > 0)
            {
                ModeloAplicacaoControladorFertilMotorHidraulico.ComandoAtual.TaxaVariada = true;
            }
            else
            {
                ModeloAplicacaoControladorFertilMotorHidraulico.ComandoAtual.DoseProduto1 =
                    ModeloAplicacaoControladorFertilMotorHidraulico.Parametros.Dose1 ??
                    ModeloAplicacaoControladorFertilMotorHidraulico.Parametros.Dose2 ??
                    ModeloAplicacaoControladorFertilMotorHidraulico.Parametros.Dose3 ??
                    0;
                ModeloAplicacaoControladorFertilMotorHidraulico.ComandoAtual.TaxaVariada = false;
            }

            ModeloAplicacaoControladorFertilMotorHidraulico.ComandoAlterarComando.Execute(null);

            return Task.CompletedTask;
        }

        /// <summary>
        /// Only a Yes answer finalizes the controllers, waits 500 ms and pops this page; any other
        /// answer leaves everything running. Because reiniciarDispositivoTrabalhando is normally
        /// false here, the resulting ControladorFinalizado does not restart the controllers.
        /// </summary>
        private async Task TaskVoltar()
        {
            var result =
                await MessageDialog.ShowQuestionAsync("Deseja sair da aplicação?");

            if (result is MessageDialogResult.Yes)
            {
                ComandoFinalizar.Execute(null);
                await Task.Delay(500);
                await NavigationController.PopAsync(this);
            }
        }

        /// <summary>
        /// Acts only after a finalize requested by ReiniciarControlador. It polls every 200 ms
        /// until the fertilizer controller is gone, then clears the flag and initializes both
        /// controllers again. Cancelling the token ends the delay with an exception before the flag
        /// is cleared, so it stays true.
        /// </summary>
        private async Task EventoDispositivoControladorFinalizado(ControladorFinalizado notification, CancellationToken cancellationtoken)
        {
            if (reiniciarDispositivoTrabalhando is not true) return;

            while (ModeloAplicacaoControladorFertil.Controlador is not null)
            {
                await Task.Delay(200, cancellationtoken);
            }

            reiniciarDispositivoTrabalhando = false;
            ModeloAplicacaoControladorFertil.ComandoInicializar.Execute(null);
            ModeloAplicacaoControladorVeiculoGuia.ComandoInicializar?.Execute(null);
        }

        #endregion
    }
}
