// Stand-in for the machine framework's fertiliser modules: the root screen of a module (one fertiliser, one
// sprayer and one vehicle controller), its last-alarm banners, and the framework's own modules that have no
// screen of the application's.
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Domain.Application.Messaging;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
using Solribex.Maquina.Mensagens.ModuloControlador.Alarmes.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDoDispositivo.Dados;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Presentation.View.Components.Seletor
{
    /// <summary>A tab of a module's root screen.</summary>
    public interface IModeloApresentacaoConteudoPrincipal
    {
    }
}

namespace Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados
{
    /// <summary>Watches the devices working for each application.</summary>
    public class MonitorDispositivos
    {
    }
}

namespace Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil
{
    /// <summary>A module's root screen, as the fertiliser application picks it.</summary>
    public interface ISeletorModeloApresentacaoFertil
    {
        MonitorDispositivos MonitorDispositivos { get; }
    }

    /// <summary>The last alarm the device recorded (of one kind), for the banner.</summary>
    public class UltimoApontamentoAlarme : INotifyPropertyChanged
    {
        private Alarme alarme;

        public event PropertyChangedEventHandler PropertyChanged;

        public Alarme Alarme
        {
            get => alarme;
            set
            {
                alarme = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Alarme)));
            }
        }
    }

    /// <summary>Root screen of a module: its three controllers, their configuration screens and the alarm banners.</summary>
    public abstract class FertilModulo<TFertil, TPulverizacao, TVeiculo> : ConfiguracaoFertil
        where TFertil : ModeloAplicacaoControladorFertil
        where TPulverizacao : ModeloAplicacaoControladorPulverizacao
        where TVeiculo : ModeloAplicacaoControladorVeiculo
    {
        protected FertilModulo(
            Bus bus,
            MessageDialog messageDialog,
            SynchronizationContext synchronizationContext,
            NavigationController navigationController,
            TFertil fertil,
            TPulverizacao pulverizacao,
            TVeiculo veiculo,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<TFertil>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<TPulverizacao>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<TVeiculo>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo)
            : base(fertil)
        {
            Bus = bus;
            MessageDialog = messageDialog;
            SynchronizationContext = synchronizationContext;
            NavigationController = navigationController;
            ModeloAplicacaoControladorPulverizacao = pulverizacao;
            ModeloAplicacaoControladorVeiculo = veiculo;
            MonitorDispositivos = new MonitorDispositivos();
            UltimoAlarme = new UltimoApontamentoAlarme();
            UltimoAlarmeCritico = new UltimoApontamentoAlarme();
            ExibirConfiguracaoFertil = new SynchronizedCommand(() => navigationController.PushAsync(fabricaConfiguracaoFertil.Create(), fertil.Identidade));
            ExibirConfiguracaoPulverizacao = new SynchronizedCommand(() => navigationController.PushAsync(fabricaConfiguracaoPulverizacao.Create(), pulverizacao.Identidade));
            ExibirConfiguracaoVeiculo = new SynchronizedCommand(() => navigationController.PushAsync(fabricaConfiguracaoVeiculo.Create(), veiculo.Identidade));
            ComandoFinalizar = new SynchronizedCommand(() =>
            {
                fertil.ComandoFinalizar.Execute(null);
                pulverizacao.ComandoFinalizar.Execute(null);
                veiculo.ComandoFinalizar.Execute(null);
            });
            bus.RegisterEventHandler<Alarme>(AoRegistrarAlarme);
        }

        public Bus Bus { get; }

        public MessageDialog MessageDialog { get; }

        public SynchronizationContext SynchronizationContext { get; }

        public NavigationController NavigationController { get; }

        public SessaoDoDispositivo SessaoDoDispositivo { get; private set; }

        public ModeloAplicacaoControladorPulverizacao ModeloAplicacaoControladorPulverizacao { get; }

        public ModeloAplicacaoControladorVeiculo ModeloAplicacaoControladorVeiculo { get; }

        public MonitorDispositivos MonitorDispositivos { get; }

        public UltimoApontamentoAlarme UltimoAlarme { get; }

        public UltimoApontamentoAlarme UltimoAlarmeCritico { get; }

        public ICommand ExibirConfiguracaoPulverizacao { get; }

        public ICommand ExibirConfiguracaoVeiculo { get; }

        /// <summary>Stops the module's three controllers.</summary>
        public ICommand ComandoFinalizar { get; }

        protected override Task OnRunStarting(SessaoDoDispositivo input)
        {
            SessaoDoDispositivo = input;
            OnPropertyChanged(nameof(SessaoDoDispositivo));
            return Task.CompletedTask;
        }

        private Task AoRegistrarAlarme(Alarme alarme, CancellationToken cancellationToken)
        {
            (alarme.Critico ? UltimoAlarmeCritico : UltimoAlarme).Alarme = alarme;
            return Task.CompletedTask;
        }
    }

    public class FertilMotorHidraulicoUmProdutoPulverizacaoNenhumVeiculoNenhum : FertilModulo<ModeloAplicacaoControladorFertilMotorHidraulico, ModeloAplicacaoControladorPulverizacaoNenhum, ModeloAplicacaoControladorVeiculoNenhum>
    {
        public FertilMotorHidraulicoUmProdutoPulverizacaoNenhumVeiculoNenhum(Bus bus, MessageDialog messageDialog, SynchronizationContext synchronizationContext, NavigationController navigationController, ModeloAplicacaoControladorFertilMotorHidraulico fertil, ModeloAplicacaoControladorPulverizacaoNenhum pulverizacao, ModeloAplicacaoControladorVeiculoNenhum veiculo, Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil, Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao, Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo)
            : base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo, fabricaConfiguracaoFertil, fabricaConfiguracaoPulverizacao, fabricaConfiguracaoVeiculo)
        {
            ModeloAplicacaoControladorFertilMotorHidraulico = fertil;
        }

        public ModeloAplicacaoControladorFertilMotorHidraulico ModeloAplicacaoControladorFertilMotorHidraulico { get; }
    }

    public class FertilMotorHidraulicoUmProdutoPulverizacaoNenhumVeiculoGuia : FertilModulo<ModeloAplicacaoControladorFertilMotorHidraulico, ModeloAplicacaoControladorPulverizacaoNenhum, ModeloAplicacaoControladorVeiculoGuia>
    {
        public FertilMotorHidraulicoUmProdutoPulverizacaoNenhumVeiculoGuia(Bus bus, MessageDialog messageDialog, SynchronizationContext synchronizationContext, NavigationController navigationController, ModeloAplicacaoControladorFertilMotorHidraulico fertil, ModeloAplicacaoControladorPulverizacaoNenhum pulverizacao, ModeloAplicacaoControladorVeiculoGuia veiculo, Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil, Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao, Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo)
            : base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo, fabricaConfiguracaoFertil, fabricaConfiguracaoPulverizacao, fabricaConfiguracaoVeiculo)
        {
            ModeloAplicacaoControladorFertilMotorHidraulico = fertil;
            ModeloAplicacaoControladorVeiculoGuia = veiculo;
        }

        public ModeloAplicacaoControladorFertilMotorHidraulico ModeloAplicacaoControladorFertilMotorHidraulico { get; }

        public ModeloAplicacaoControladorVeiculoGuia ModeloAplicacaoControladorVeiculoGuia { get; }
    }

    /// <summary>A module the framework shows with its own screen: starts its controllers, turns application on and
    /// off, and exits.</summary>
    public abstract class FertilModuloPadrao<TFertil, TPulverizacao, TVeiculo> : FertilModulo<TFertil, TPulverizacao, TVeiculo>
        where TFertil : ModeloAplicacaoControladorFertil
        where TPulverizacao : ModeloAplicacaoControladorPulverizacao
        where TVeiculo : ModeloAplicacaoControladorVeiculo
    {
        protected FertilModuloPadrao(Bus bus, MessageDialog messageDialog, SynchronizationContext synchronizationContext, NavigationController navigationController, TFertil fertil, TPulverizacao pulverizacao, TVeiculo veiculo, Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<TFertil>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil, Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<TPulverizacao>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao, Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<TVeiculo>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo)
            : base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo, fabricaConfiguracaoFertil, fabricaConfiguracaoPulverizacao, fabricaConfiguracaoVeiculo)
        {
            BotaoPower = new SynchronizedCommand(() => fertil.ComandoAlterarStatus.Execute(null));
            Sair = new SynchronizedCommand(async () =>
            {
                ComandoFinalizar.Execute(null);
                await navigationController.PopAsync(this);
            });
        }

        public ICommand BotaoPower { get; }

        public ICommand Sair { get; }

        protected override async Task OnRunStarting(SessaoDoDispositivo input)
        {
            await base.OnRunStarting(input);
            ModeloAplicacaoControladorFertil.ComandoInicializar.Execute(null);
            ModeloAplicacaoControladorPulverizacao.ComandoInicializar.Execute(null);
            ModeloAplicacaoControladorVeiculo.ComandoInicializar.Execute(null);
        }
    }

    public class FertilSimulado : FertilModulo<ModeloAplicacaoControladorFertilSimulado, ModeloAplicacaoControladorPulverizacaoSimulado, ModeloAplicacaoControladorVeiculoGuia>
    {
        public FertilSimulado(Bus bus, MessageDialog messageDialog, SynchronizationContext synchronizationContext, NavigationController navigationController, ModeloAplicacaoControladorFertilSimulado fertil, ModeloAplicacaoControladorPulverizacaoSimulado pulverizacao, ModeloAplicacaoControladorVeiculoGuia veiculo, Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilSimulado>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil, Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoSimulado>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao, Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo)
            : base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo, fabricaConfiguracaoFertil, fabricaConfiguracaoPulverizacao, fabricaConfiguracaoVeiculo)
        {
        }
    }

    public class FertilMotorEletricoUmProdutoPulverizacaoNenhumVeiculoNenhum : FertilModulo<ModeloAplicacaoControladorFertilMotorEletrico, ModeloAplicacaoControladorPulverizacaoNenhum, ModeloAplicacaoControladorVeiculoNenhum>
    {
        public FertilMotorEletricoUmProdutoPulverizacaoNenhumVeiculoNenhum(Bus bus, MessageDialog messageDialog, SynchronizationContext synchronizationContext, NavigationController navigationController, ModeloAplicacaoControladorFertilMotorEletrico fertil, ModeloAplicacaoControladorPulverizacaoNenhum pulverizacao, ModeloAplicacaoControladorVeiculoNenhum veiculo, Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorEletrico>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil, Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao, Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo)
            : base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo, fabricaConfiguracaoFertil, fabricaConfiguracaoPulverizacao, fabricaConfiguracaoVeiculo)
        {
        }
    }

    public class FertilNenhum : FertilModulo<ModeloAplicacaoControladorFertilNenhum, ModeloAplicacaoControladorPulverizacaoNenhum, ModeloAplicacaoControladorVeiculoNenhum>
    {
        public FertilNenhum(Bus bus, MessageDialog messageDialog, SynchronizationContext synchronizationContext, NavigationController navigationController, ModeloAplicacaoControladorFertilNenhum fertil, ModeloAplicacaoControladorPulverizacaoNenhum pulverizacao, ModeloAplicacaoControladorVeiculoNenhum veiculo, Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil, Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao, Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo)
            : base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo, fabricaConfiguracaoFertil, fabricaConfiguracaoPulverizacao, fabricaConfiguracaoVeiculo)
        {
        }
    }

    public class FertilMotorHidraulicoDoisProdutosPulverizacaoTransistorVeiculoGuia : FertilModuloPadrao<ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos, ModeloAplicacaoControladorPulverizacaoTransistor, ModeloAplicacaoControladorVeiculoGuia>
    {
        public FertilMotorHidraulicoDoisProdutosPulverizacaoTransistorVeiculoGuia(Bus bus, MessageDialog messageDialog, SynchronizationContext synchronizationContext, NavigationController navigationController, ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos fertil, ModeloAplicacaoControladorPulverizacaoTransistor pulverizacao, ModeloAplicacaoControladorVeiculoGuia veiculo, Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil, Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistor>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao, Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo)
            : base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo, fabricaConfiguracaoFertil, fabricaConfiguracaoPulverizacao, fabricaConfiguracaoVeiculo)
        {
        }
    }

    public class FertilMotorHidraulicoDoisProdutosPulverizacaoTransistorVeiculoNenhum : FertilModuloPadrao<ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos, ModeloAplicacaoControladorPulverizacaoTransistor, ModeloAplicacaoControladorVeiculoNenhum>
    {
        public FertilMotorHidraulicoDoisProdutosPulverizacaoTransistorVeiculoNenhum(Bus bus, MessageDialog messageDialog, SynchronizationContext synchronizationContext, NavigationController navigationController, ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos fertil, ModeloAplicacaoControladorPulverizacaoTransistor pulverizacao, ModeloAplicacaoControladorVeiculoNenhum veiculo, Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil, Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistor>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao, Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo)
            : base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo, fabricaConfiguracaoFertil, fabricaConfiguracaoPulverizacao, fabricaConfiguracaoVeiculo)
        {
        }
    }

    public class FertilMotorHidraulicoDoisProdutosPulverizacaoPonteHVeiculoGuia : FertilModuloPadrao<ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos, ModeloAplicacaoControladorPulverizacaoPonteH, ModeloAplicacaoControladorVeiculoGuia>
    {
        public FertilMotorHidraulicoDoisProdutosPulverizacaoPonteHVeiculoGuia(Bus bus, MessageDialog messageDialog, SynchronizationContext synchronizationContext, NavigationController navigationController, ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos fertil, ModeloAplicacaoControladorPulverizacaoPonteH pulverizacao, ModeloAplicacaoControladorVeiculoGuia veiculo, Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil, Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteH>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao, Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo)
            : base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo, fabricaConfiguracaoFertil, fabricaConfiguracaoPulverizacao, fabricaConfiguracaoVeiculo)
        {
        }
    }

    public class FertilMotorHidraulicoDoisProdutosPulverizacaoPonteHVeiculoNenhum : FertilModuloPadrao<ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos, ModeloAplicacaoControladorPulverizacaoPonteH, ModeloAplicacaoControladorVeiculoNenhum>
    {
        public FertilMotorHidraulicoDoisProdutosPulverizacaoPonteHVeiculoNenhum(Bus bus, MessageDialog messageDialog, SynchronizationContext synchronizationContext, NavigationController navigationController, ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos fertil, ModeloAplicacaoControladorPulverizacaoPonteH pulverizacao, ModeloAplicacaoControladorVeiculoNenhum veiculo, Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil, Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteH>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao, Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo)
            : base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo, fabricaConfiguracaoFertil, fabricaConfiguracaoPulverizacao, fabricaConfiguracaoVeiculo)
        {
        }
    }

    public class FertilMotorHidraulicoUmProdutoPulverizacaoTransistorDoisProdutosVeiculoGuia : FertilModuloPadrao<ModeloAplicacaoControladorFertilMotorHidraulico, ModeloAplicacaoControladorPulverizacaoTransistorDoisProdutos, ModeloAplicacaoControladorVeiculoGuia>
    {
        public FertilMotorHidraulicoUmProdutoPulverizacaoTransistorDoisProdutosVeiculoGuia(Bus bus, MessageDialog messageDialog, SynchronizationContext synchronizationContext, NavigationController navigationController, ModeloAplicacaoControladorFertilMotorHidraulico fertil, ModeloAplicacaoControladorPulverizacaoTransistorDoisProdutos pulverizacao, ModeloAplicacaoControladorVeiculoGuia veiculo, Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil, Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistorDoisProdutos>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao, Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo)
            : base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo, fabricaConfiguracaoFertil, fabricaConfiguracaoPulverizacao, fabricaConfiguracaoVeiculo)
        {
        }
    }

    public class FertilMotorHidraulicoUmProdutoPulverizacaoTransistorDoisProdutosVeiculoNenhum : FertilModuloPadrao<ModeloAplicacaoControladorFertilMotorHidraulico, ModeloAplicacaoControladorPulverizacaoTransistorDoisProdutos, ModeloAplicacaoControladorVeiculoNenhum>
    {
        public FertilMotorHidraulicoUmProdutoPulverizacaoTransistorDoisProdutosVeiculoNenhum(Bus bus, MessageDialog messageDialog, SynchronizationContext synchronizationContext, NavigationController navigationController, ModeloAplicacaoControladorFertilMotorHidraulico fertil, ModeloAplicacaoControladorPulverizacaoTransistorDoisProdutos pulverizacao, ModeloAplicacaoControladorVeiculoNenhum veiculo, Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil, Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistorDoisProdutos>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao, Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo)
            : base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo, fabricaConfiguracaoFertil, fabricaConfiguracaoPulverizacao, fabricaConfiguracaoVeiculo)
        {
        }
    }

    public class FertilMotorHidraulicoUmProdutoPulverizacaoPonteHDoisProdutosVeiculoGuia : FertilModuloPadrao<ModeloAplicacaoControladorFertilMotorHidraulico, ModeloAplicacaoControladorPulverizacaoPonteHDoisProdutos, ModeloAplicacaoControladorVeiculoGuia>
    {
        public FertilMotorHidraulicoUmProdutoPulverizacaoPonteHDoisProdutosVeiculoGuia(Bus bus, MessageDialog messageDialog, SynchronizationContext synchronizationContext, NavigationController navigationController, ModeloAplicacaoControladorFertilMotorHidraulico fertil, ModeloAplicacaoControladorPulverizacaoPonteHDoisProdutos pulverizacao, ModeloAplicacaoControladorVeiculoGuia veiculo, Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil, Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteHDoisProdutos>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao, Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo)
            : base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo, fabricaConfiguracaoFertil, fabricaConfiguracaoPulverizacao, fabricaConfiguracaoVeiculo)
        {
        }
    }

    public class FertilMotorHidraulicoUmProdutoPulverizacaoPonteHDoisProdutosVeiculoNenhum : FertilModuloPadrao<ModeloAplicacaoControladorFertilMotorHidraulico, ModeloAplicacaoControladorPulverizacaoPonteHDoisProdutos, ModeloAplicacaoControladorVeiculoNenhum>
    {
        public FertilMotorHidraulicoUmProdutoPulverizacaoPonteHDoisProdutosVeiculoNenhum(Bus bus, MessageDialog messageDialog, SynchronizationContext synchronizationContext, NavigationController navigationController, ModeloAplicacaoControladorFertilMotorHidraulico fertil, ModeloAplicacaoControladorPulverizacaoPonteHDoisProdutos pulverizacao, ModeloAplicacaoControladorVeiculoNenhum veiculo, Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil, Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteHDoisProdutos>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao, Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo)
            : base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo, fabricaConfiguracaoFertil, fabricaConfiguracaoPulverizacao, fabricaConfiguracaoVeiculo)
        {
        }
    }
}
