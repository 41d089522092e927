/*
 * Screen selector for the simulated fertilizer application. It forwards the bus, dialog service,
 * synchronization context, navigation controller, the three simulated controller models and the
 * three configuration presenter factories to FertilSimulado. It builds four central views
 * (operation, navigation, configuration, report), each wrapping this selector as its
 * ConfiguracaoFertil, and lists them in ConteudosPrincipais. The Exibir commands switch screens by
 * setting EnumTelaRoot and ConteudoAtual together, and construction ends on the operation screen.
 * BotaoVoltarMenu asks for confirmation; on Yes it runs ComandoFinalizar, waits 500 ms, then pops
 * this selector from navigation.
 */
using System;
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
using Solribex.Maquina.Controladores.Mensagens.Fertil;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Presentation.View;
using Solribex.Presentation.View.Components.Seletor;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilSimulado
{
    public class SeletorFertilSimulado :
        FertilSimulado,
        ISeletorModeloApresentacaoFertil
    {
        /// <summary>
        /// The four screen view models are created once and reused. Switching screens only changes
        /// which one ConteudoAtual points to, so each keeps its state across switches.
        /// </summary>
        private readonly ConteudoCentralConfiguracaoFertilSimuladoViewModel configuracaoSimulado;
        private readonly ConteudoCentralNavegacaoFertilSimuladoViewModel navegacaoSimulado;
        private readonly ConteudoCentralOperacaoFertilSimuladoViewModel operacaoSimulado;
        private readonly ConteudoCentralRelatorioFertilSimuladoViewModel relatorioSimulado;

        /// <summary>
        /// After construction this always refers to one of the four screen view models, because the
        /// only writes shown come from the Exibir tasks.
        /// </summary>
        private IModeloApresentacaoConteudoPrincipal conteudoAtual;
        private ICommand exibirTrabalho;
        private ICommand botaoApagarLinhaTiroReto;
        private ICommand sair;
        private EnumTelaRoot enumTelaRoot;
        private ICommand exibirDose;
        private ICommand exibirAlarme;
        private ICommand botaoOcultarExibirBandeira;
        private ICommand botaoMostrarOcultarBordadura;
        private ICommand botaoMostrarOcultarMargemBordadura;

        public SeletorFertilSimulado(
            Bus bus,
            MessageDialog messageDialog,
            SynchronizationContext synchronizationContext,
            NavigationController navigationController,
            ModeloAplicacaoControladorFertilSimulado fertil,
            ModeloAplicacaoControladorPulverizacaoSimulado pulverizacao,
            ModeloAplicacaoControladorVeiculoGuia veiculo,
            Factory<PresenterBase<
                    ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilSimulado>,
                    IdentidadeDispositivoControlando,
                    Void>>
                fabricaConfiguracaoFertil,
            Factory<PresenterBase<
                    ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoSimulado>,
                    IdentidadeDispositivoControlando,
                    Void>>
                fabricaConfiguracaoPulverizacao,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>,
                    IdentidadeDispositivoControlando, Void>>
                fabricaConfiguracaoVeiculo) : base(bus, messageDialog, synchronizationContext,
            navigationController, fertil, pulverizacao, veiculo, fabricaConfiguracaoFertil,
            fabricaConfiguracaoPulverizacao, fabricaConfiguracaoVeiculo)
        {
            // Each screen receives this selector as its ConfiguracaoFertil, so all four share the
            // selector's state rather than separate copies. They must exist before
            // TaskExibirOperacao runs at the end of the constructor, which reads operacaoSimulado.
            operacaoSimulado = new ConteudoCentralOperacaoFertilSimuladoViewModel(this);
            navegacaoSimulado = new ConteudoCentralNavegacaoFertilSimuladoViewModel(this);
            configuracaoSimulado = new ConteudoCentralConfiguracaoFertilSimuladoViewModel(this);
            relatorioSimulado = new ConteudoCentralRelatorioFertilSimuladoViewModel(this);
            // The collection holds the same four instances that ConteudoAtual switches between, in
            // the order operation, navigation, configuration, report.
            ConteudosPrincipais =
                new ObservableCollection<IModeloApresentacaoConteudoPrincipal>()
                {
                    operacaoSimulado,
                    navegacaoSimulado,
                    configuracaoSimulado,
                    relatorioSimulado
                };

            // Each screen command wraps a method that returns an already completed Task, so a
            // screen switch finishes synchronously inside the command.
            ExibirConfiguracao = new SynchronizedCommand(TaskExibirConfiguracao);
            ExibirNavegacao = new SynchronizedCommand(TaskExibirNavegacao);
            ExibirOperacao = new SynchronizedCommand(TaskExibirOperacao);
            ExibirRelatorio = new SynchronizedCommand(TaskExibirRelatorio);

            // Of the button commands shown, only this one is created in the constructor; its
            // handler is the asynchronous confirm-and-exit flow in TaskVoltar.
            BotaoVoltarMenu = new SynchronizedCommand(TaskVoltar);
            // Called directly rather than through ExibirOperacao, so the operation screen is
            // selected before the constructor returns. For example, EnumTelaRoot becomes Operacao
            // and ConteudoAtual becomes operacaoSimulado.
            TaskExibirOperacao();
        }

        public IModeloApresentacaoConteudoPrincipal ConteudoAtual
        {
            get => conteudoAtual;
            set
            {
                // Selecting the screen that is already shown passes this guard and raises no
                // PropertyChanged.
                if (object.Equals(conteudoAtual, value))
                {
                    return;
                }

                conteudoAtual = value;
                // The property name is a string literal here, unlike the nameof used in the screen
                // view models. Renaming the property requires editing this string too, or bindings
                // stop updating.
                OnPropertyChanged("ConteudoAtual");
            }
        }

        public ObservableCollection<IModeloApresentacaoConteudoPrincipal> ConteudosPrincipais { get; }

        public ICommand ExibirTrabalho
        {
            get => exibirTrabalho;

            set
            {
                if (object.Equals(exibirTrabalho, value))
                {
                    return;
                }

                exibirTrabalho = value;
                OnPropertyChanged("ExibirTrabalho");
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

        /// <summary>
        /// Gets or sets the <see cref="ICommand"/> BotaoApagarLinhaTiroReto.
        /// </summary>
        /// <value>
        /// The <see cref="ICommand"/> BotaoApagarLinhaTiroReto.
        /// </value>
        public ICommand BotaoApagarLinhaTiroReto
        {
            get => botaoApagarLinhaTiroReto;

            set
            {
                if (object.Equals(botaoApagarLinhaTiroReto, value))
                {
                    return;
                }

                botaoApagarLinhaTiroReto = value;
                OnPropertyChanged("BotaoApagarLinhaTiroReto");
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
                if (object.Equals(sair, value))
                {
                    return;
                }

                sair = value;
                OnPropertyChanged("Sair");
            }
        }

        public EnumTelaRoot EnumTelaRoot
        {
            get => enumTelaRoot;

            set
            {
                // EnumTelaRoot is a value type, so == compares the enum values directly.
                if (enumTelaRoot == value)
                {
                    return;
                }

                enumTelaRoot = value;
                OnPropertyChanged("EnumTelaRoot");
            }
        }

        public ICommand BotaoVoltarMenu { get; }

        public ICommand ExibirDose
        {
            get => exibirDose;

            set
            {
                if (object.Equals(exibirDose, value))
                {
                    return;
                }

                exibirDose = value;
                OnPropertyChanged("ExibirDose");
            }
        }

        public ICommand ExibirAlarme
        {
            get => exibirAlarme;

            set
            {
                if (object.Equals(exibirAlarme, value))
                {
                    return;
                }

                exibirAlarme = value;
                OnPropertyChanged("ExibirAlarme");
            }
        }

        public ICommand BotaoPower { get; }

        public ICommand BotaoMargemBordadura { get; }

        public ICommand BotaoRealinharBordadura { get; }

        public ICommand BotaoCriarBandeira { get; }

        public ICommand BotaoOcultarExibirBandeira
        {
            get => botaoOcultarExibirBandeira;

            set
            {
                if (object.Equals(botaoOcultarExibirBandeira, value))
                {
                    return;
                }

                botaoOcultarExibirBandeira = value;
                OnPropertyChanged("BotaoOcultarExibirBandeira");
            }
        }

        public ICommand BotaoCriarBordadura { get; }

        public ICommand BotaoMostrarOcultarBordadura
        {
            get => botaoMostrarOcultarBordadura;

            set
            {
                if (object.Equals(botaoMostrarOcultarBordadura, value))
                {
                    return;
                }

                botaoMostrarOcultarBordadura = value;
                OnPropertyChanged("BotaoMostrarOcultarBordadura");
            }
        }

        public ICommand BotaoMostrarOcultarMargemBordadura
        {
            get => botaoMostrarOcultarMargemBordadura;

            set
            {
                if (object.Equals(botaoMostrarOcultarMargemBordadura, value))
                {
                    return;
                }

                botaoMostrarOcultarMargemBordadura = value;
                OnPropertyChanged("BotaoMostrarOcultarMargemBordadura");
            }
        }

        public ICommand BotaoReajustar { get; }

        /// <summary>
        /// This member is reachable only through ISeletorModeloApresentacaoFertil and always yields
        /// null, so callers using that interface must handle a null monitor.
        /// </summary>
        MonitorDispositivos ISeletorModeloApresentacaoFertil.MonitorDispositivos => null;

        private Task TaskExibirOperacao()
        {
            // EnumTelaRoot is set before ConteudoAtual in every Exibir task. Handlers reacting to
            // the ConteudoAtual change therefore already see the matching screen value.
            EnumTelaRoot = EnumTelaRoot.Operacao;
            ConteudoAtual = operacaoSimulado;
            return Task.CompletedTask;
        }

        private Task TaskExibirRelatorio()
        {
            EnumTelaRoot = EnumTelaRoot.Relatorio;
            ConteudoAtual = relatorioSimulado;
            return Task.CompletedTask;
        }

        private Task TaskExibirConfiguracao()
        {
            EnumTelaRoot = EnumTelaRoot.Configuracao;

            ConteudoAtual = configuracaoSimulado;
            return Task.CompletedTask;
        }

        private Task TaskExibirNavegacao()
        {
            EnumTelaRoot = EnumTelaRoot.Navegacao;

            ConteudoAtual = navegacaoSimulado;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Only an explicit Yes ends the application; any other dialog result returns without
        /// changing any state.
        /// </summary>
        private async Task TaskVoltar()
        {
            var messageDialogResult = await MessageDialog.ShowQuestionAsync("Deseja sair da aplicação?")
                .WithSync();

            if (messageDialogResult == MessageDialogResult.Yes)
            {
                // ComandoFinalizar comes from the base class and is executed with a null
                // parameter.
                ComandoFinalizar.Execute(null);
                // A fixed 500 ms pause separates finishing from leaving the page. Without it, the
                // pop would follow ComandoFinalizar immediately.
                await Task.Delay(500)
                    .WithSync();
                // Removes this selector from the navigation stack, which happens only after
                // finishing and the delay.
                await NavigationController.PopAsync(this)
                    .WithSync();
            }
        }
    }
}
