/*
 * Opens this mode's configuration sub-screens by pushing presenters onto the NavigationController,
 * with one SynchronizedCommand per screen, each built with ExecuteWhileLocked. Six presenters (GPS
 * information, antenna, system information, application configuration, work sensor and work speed)
 * are made by their factories on first use and cached in fields. Later presses push that same
 * cached instance again. The four vehicle screens (light bar, implement, section and antenna
 * offset) get a new presenter on every press, pushed with the guide vehicle controller's identity
 * read from the selector at that moment. ComandoConfiguracao only forwards to the Execute of
 * ConfiguracaoFertil.ExibirConfiguracaoFertil.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Informacao;
using Solribex.Presentation.View;
using Solribex.Presentation.View.Components.Seletor;
using Solribex.Presentation.View.UseCase;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia
{
    public class ConteudoCentralConfiguracaoFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuiaViewModel : IModeloApresentacaoConteudoPrincipal, INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// Only six factories are kept as fields, because their presenters are created lazily by
        /// the Task methods; the four vehicle-configuration factories live only inside the
        /// constructor's command lambdas.
        /// </summary>
        private readonly Factory<PresenterBase<InformacaoDoGpsViewModel, Void, Void>> fabricaInformacaoDoGps;
        private readonly Factory<PresenterBase<ConfigurarAntenaViewModel, Void, Void>> fabricaConfigurarAntena;
        private readonly Factory<PresenterBase<InformacaoDoSistemaViewModel, Void, Void>> fabricaInformacaoDoSistema;
        private readonly Factory<PresenterBase<ConfiguracaoAplicativoViewModel, Void, Void>> fabricaConfiguracaoAplicativo;
        private readonly Factory<PresenterBase<ConfigurarSensorDeTrabalhoViewModel, Void, Void>> fabricaConfigurarSensorDeTrabalho;
        private readonly Factory<PresenterBase<ConfigurarVelocidadeDeTrabalhoViewModel, Void, Void>> fabricaConfigurarVelocidadeDeTrabalho;

        /// <summary>
        /// Presenter cache: each field stays null until its command first runs, then holds the
        /// instance that every later press pushes again, so a reopened screen is the same object as
        /// before.
        /// </summary>
        private PresenterBase<ConfiguracaoAplicativoViewModel, Void, Void> configuracaoAplicativo;
        private PresenterBase<ConfigurarAntenaViewModel, Void, Void> configurarAntena;
        private PresenterBase<InformacaoDoGpsViewModel, Void, Void> informacaoDoGps;
        private PresenterBase<InformacaoDoSistemaViewModel, Void, Void> informacaoDoSistema;
        private PresenterBase<ConfigurarSensorDeTrabalhoViewModel, Void, Void> configurarSensorDeTrabalho;
        private PresenterBase<ConfigurarVelocidadeDeTrabalhoViewModel, Void, Void> configurarVelocidadeDeTrabalho;
        #endregion

        #region Constructors
        /// <summary>
        /// Stores the collaborators and builds every command; nothing is created or pushed here, so
        /// no presenter exists until a command runs.
        /// </summary>
        public ConteudoCentralConfiguracaoFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuiaViewModel(
            ConfiguracaoFertil configuracaoFertil,
            MenusInterativosDoPopUp menusInterativosDoPopUp,

            SeletorFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia seletorFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia,
            NavigationController navigationController,
            Factory<PresenterBase<InformacaoDoGpsViewModel, Void, Void>> fabricaInformacaoDoGps,
            Factory<PresenterBase<ConfigurarAntenaViewModel, Void, Void>> fabricaConfigurarAntena,
            Factory<PresenterBase<InformacaoDoSistemaViewModel, Void, Void>> fabricaInformacaoDoSistema,
            Factory<PresenterBase<ConfiguracaoAplicativoViewModel, Void, Void>> fabricaConfiguracaoAplicativo,
            Factory<PresenterBase<ConfigurarSensorDeTrabalhoViewModel, Void, Void>> fabricaConfigurarSensorDeTrabalho,
            Factory<PresenterBase<ConfigurarVelocidadeDeTrabalhoViewModel, Void, Void>> fabricaConfigurarVelocidadeDeTrabalho,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoBarraDeLuz, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoBarraDeLuz,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoImplemento, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoImplemento,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoSecao, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoSecao,
            Factory<PresenterBase<ModeloApresentacaoDeslocamentoAntena, IdentidadeDispositivoControlando, Void>> fabricaDeslocamentoAntena)
        {
            // The selector and NavigationController are dereferenced by the command methods
            // without null checks, so a null here only shows up as a NullReferenceException when a
            // command runs.
            SeletorFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia = seletorFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia;
            ConfiguracaoFertil = configuracaoFertil;
            NavigationController = navigationController;
            MenusInterativosDoPopUp = menusInterativosDoPopUp;
            this.fabricaConfiguracaoAplicativo = fabricaConfiguracaoAplicativo;
            this.fabricaConfigurarSensorDeTrabalho = fabricaConfigurarSensorDeTrabalho;
            this.fabricaConfigurarVelocidadeDeTrabalho = fabricaConfigurarVelocidadeDeTrabalho;
            this.fabricaInformacaoDoGps = fabricaInformacaoDoGps;
            this.fabricaConfigurarAntena = fabricaConfigurarAntena;
            this.fabricaInformacaoDoSistema = fabricaInformacaoDoSistema;

            // The command names do not all match their targets: ComandoInformacaoDoDispositivo
            // runs TaskInformacaoDoSistema and ComandoConfiguracaoProduto runs
            // ConfiguracaoInstalacaoPopUp, which opens the application configuration presenter.
            ComandoInformacaoGps = new SynchronizedCommand(TaskInformacaoDoGps, SynchronizationBehavior.ExecuteWhileLocked);
            ComandoConfigurarAntena = new SynchronizedCommand(TaskConfigurarAntenaAsync, SynchronizationBehavior.ExecuteWhileLocked);
            ComandoInformacaoDoDispositivo = new SynchronizedCommand(TaskInformacaoDoSistema, SynchronizationBehavior.ExecuteWhileLocked);
            ComandoConfiguracao = new SynchronizedCommand(TaskConfiguracao, SynchronizationBehavior.ExecuteWhileLocked);
            ComandoConfiguracaoProduto = new SynchronizedCommand(ConfiguracaoInstalacaoPopUp, SynchronizationBehavior.ExecuteWhileLocked);
            ComandoConfigurarSensorDeTrabalho = new SynchronizedCommand(ConfigurarSensorDeTrabalhoPopUp, SynchronizationBehavior.ExecuteWhileLocked);
            ComandoConfigurarVelocidadeDeTrabalho = new SynchronizedCommand(ConfigurarVelocidadeDeTrabalhoPopUp, SynchronizationBehavior.ExecuteWhileLocked);
            // Each lambda captures its factory and calls the generic ExibirConfiguracaoVeiculo,
            // with TModelo inferred from the factory type; for this line TModelo is
            // ModeloApresentacaoConfiguracaoBarraDeLuz.
            ComandoConfiguracaoBarraDeLuz = new SynchronizedCommand(() => ExibirConfiguracaoVeiculo(fabricaConfiguracaoBarraDeLuz), SynchronizationBehavior.ExecuteWhileLocked);
            ComandoConfiguracaoImplemento = new SynchronizedCommand(() => ExibirConfiguracaoVeiculo(fabricaConfiguracaoImplemento), SynchronizationBehavior.ExecuteWhileLocked);
            ComandoConfiguracaoSecao = new SynchronizedCommand(() => ExibirConfiguracaoVeiculo(fabricaConfiguracaoSecao), SynchronizationBehavior.ExecuteWhileLocked);
            ComandoDeslocamentoAntena = new SynchronizedCommand(() => ExibirConfiguracaoVeiculo(fabricaDeslocamentoAntena), SynchronizationBehavior.ExecuteWhileLocked);
        }
        #endregion

        #region Properties
        /// <summary>
        /// The first four commands have setters while the rest are get-only; replacing one after
        /// construction swaps the command that later reads of the property return.
        /// </summary>
        public SeletorFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia SeletorFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia { get; set; }
        public MenusInterativosDoPopUp MenusInterativosDoPopUp { get; set; }
        public ConfiguracaoFertil ConfiguracaoFertil { get; set; }
        public NavigationController NavigationController { get; set; }
        public SynchronizedCommand ComandoInformacaoGps { get; set; }
        public SynchronizedCommand ComandoConfigurarAntena { get; set; }
        public SynchronizedCommand ComandoInformacaoDoDispositivo { get; set; }
        public SynchronizedCommand ComandoConfiguracao { get; set; }
        public SynchronizedCommand ComandoConfiguracaoProduto { get; }
        public SynchronizedCommand ComandoConfigurarSensorDeTrabalho { get; }
        public SynchronizedCommand ComandoConfigurarVelocidadeDeTrabalho { get; }
        public SynchronizedCommand ComandoConfiguracaoBarraDeLuz { get; }
        public SynchronizedCommand ComandoConfiguracaoImplemento { get; }
        public SynchronizedCommand ComandoConfiguracaoSecao { get; }
        public SynchronizedCommand ComandoDeslocamentoAntena { get; }

        #endregion

        #region Methods
        /// <summary>
        /// Shared pattern of the six cached screens: create through the factory only when the field
        /// is null, then push the cached presenter with no parameter, so a second press pushes the
        /// instance created by the first.
        /// </summary>
        private async Task TaskInformacaoDoGps()
        {
            if (informacaoDoGps is null) informacaoDoGps = fabricaInformacaoDoGps.Create();

            await NavigationController.PushAsync(informacaoDoGps).WithSync();
        }

        private async Task TaskInformacaoDoSistema()
        {
            if (informacaoDoSistema is null) informacaoDoSistema = fabricaInformacaoDoSistema.Create();

            await NavigationController.PushAsync(informacaoDoSistema).WithSync();
        }

        /// <summary>
        /// Bound to ComandoConfiguracaoProduto; it creates and caches the application configuration
        /// presenter.
        /// </summary>
        private async Task ConfiguracaoInstalacaoPopUp()
        {
            if (configuracaoAplicativo is null) configuracaoAplicativo = fabricaConfiguracaoAplicativo.Create();

            await NavigationController.PushAsync(configuracaoAplicativo).WithSync();
        }

        private async Task ConfigurarSensorDeTrabalhoPopUp()
        {
            if (configurarSensorDeTrabalho is null) configurarSensorDeTrabalho = fabricaConfigurarSensorDeTrabalho.Create();

            await NavigationController.PushAsync(configurarSensorDeTrabalho).WithSync();
        }

        private async Task ConfigurarVelocidadeDeTrabalhoPopUp()
        {
            if (configurarVelocidadeDeTrabalho is null) configurarVelocidadeDeTrabalho = fabricaConfigurarVelocidadeDeTrabalho.Create();

            await NavigationController.PushAsync(configurarVelocidadeDeTrabalho).WithSync();
        }

        private async Task TaskConfigurarAntenaAsync()
        {
            if (configurarAntena is null) configurarAntena = fabricaConfigurarAntena.Create();

            await NavigationController.PushAsync(configurarAntena).WithSync();
        }

        /// <summary>
        /// Unlike the cached screens, this calls fabrica.Create on every press, so each visit
        /// starts from a fresh presenter. The identity argument is read from the selector's
        /// ModeloAplicacaoControladorVeiculoGuia at press time. The constraint requires TModelo to
        /// take IdentidadeDispositivoControlando as its input, so the pushed parameter type matches
        /// that model.
        /// </summary>
        private async Task ExibirConfiguracaoVeiculo<TModelo>(Factory<PresenterBase<TModelo, IdentidadeDispositivoControlando, Void>> fabrica)
            where TModelo : PresentationModelBase<IdentidadeDispositivoControlando, Void>
        {
            await NavigationController.PushAsync(fabrica.Create(), SeletorFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia.ModeloAplicacaoControladorVeiculoGuia.Identidade).WithSync();
        }

        /// <summary>
        /// Synchronous: it runs ConfiguracaoFertil's own command with a null parameter and awaits
        /// nothing, so whatever that command starts is not tracked by this SynchronizedCommand.
        /// </summary>
        private void TaskConfiguracao()
        {
            ConfiguracaoFertil.ExibirConfiguracaoFertil.Execute(null);
        }
        #endregion

        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
