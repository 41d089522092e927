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
}
