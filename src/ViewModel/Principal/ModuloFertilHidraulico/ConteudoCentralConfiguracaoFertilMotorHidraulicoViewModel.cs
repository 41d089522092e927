/*
 * Runs the commands of a central configuration screen. Six commands lazily create a presenter from
 * their factory and push it onto the navigation controller. The seventh forwards to
 * ConfiguracaoFertil's ExibirConfiguracaoFertil command. Each presenter is created on first use
 * and cached in a field, so later invocations push that same instance. Dispose releases the
 * commands and then any cached presenters, and a flag turns repeat calls into no-ops.
 */
using PropertyChanged;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Informacao;
using Solribex.Presentation.View;
using Solribex.Presentation.View.Components.Seletor;
using Solribex.Presentation.View.UseCase;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilHidraulico
{
    public class ConteudoCentralConfiguracaoFertilMotorHidraulicoViewModel : IModeloApresentacaoConteudoPrincipal, INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// Each factory is called at most once per instance, and only when the matching cached
        /// presenter field below is still null.
        /// </summary>
        private readonly Factory<PresenterBase<InformacaoDoGpsViewModel, Void, Void>> fabricaInformacaoDoGps;
        private readonly Factory<PresenterBase<ConfigurarAntenaViewModel, Void, Void>> fabricaConfigurarAntena;
        private readonly Factory<PresenterBase<InformacaoDoSistemaViewModel, Void, Void>> fabricaInformacaoDoSistema;
        private readonly Factory<PresenterBase<ConfiguracaoAplicativoViewModel, Void, Void>> fabricaConfiguracaoAplicativo;
        private readonly Factory<PresenterBase<ConfigurarSensorDeTrabalhoViewModel, Void, Void>> fabricaConfigurarSensorDeTrabalho;
        private readonly Factory<PresenterBase<ConfigurarVelocidadeDeTrabalhoViewModel, Void, Void>> fabricaConfigurarVelocidadeDeTrabalho;

        /// <summary>
        /// Cached presenters stay null until their command first runs. They are then reused on
        /// every later push and disposed in Dispose.
        /// </summary>
        private PresenterBase<ConfiguracaoAplicativoViewModel, Void, Void> configuracaoAplicativo;
        private PresenterBase<ConfigurarAntenaViewModel, Void, Void> configurarAntena;
        private PresenterBase<InformacaoDoGpsViewModel, Void, Void> informacaoDoGps;
        private PresenterBase<InformacaoDoSistemaViewModel, Void, Void> informacaoDoSistema;
        private PresenterBase<ConfigurarSensorDeTrabalhoViewModel, Void, Void> configurarSensorDeTrabalho;
        private PresenterBase<ConfigurarVelocidadeDeTrabalhoViewModel, Void, Void> configurarVelocidadeDeTrabalho;

        /// <summary>
        /// Set at the start of the first Dispose call, so any later or re-entrant call skips all
        /// the disposal work.
        /// </summary>
        private bool disposed;
        #endregion

        #region Constructors
        /// <summary>
        /// Every dependency must be non-null for its command to work, because the handlers
        /// dereference the factories, NavigationController and ConfiguracaoFertil without checks.
        /// </summary>
        public ConteudoCentralConfiguracaoFertilMotorHidraulicoViewModel(
            ConfiguracaoFertil configuracaoFertil,
            MenusInterativosDoPopUp menusInterativosDoPopUp,

            SeletorFertilMotorHidraulico seletorFertilMotorHidraulico,
            NavigationController navigationController,
        Factory<PresenterBase<ConfiguracaoAplicativoViewModel, Void, Void>> fabricaConfiguracaoAplicativo,
        Factory<PresenterBase<InformacaoDoGpsViewModel, Void, Void>> fabricaInformacaoDoGps,
        Factory<PresenterBase<ConfigurarAntenaViewModel, Void, Void>> fabricaConfigurarAntena,
        Factory<PresenterBase<InformacaoDoSistemaViewModel, Void, Void>> fabricaInformacaoDoSistema,
        Factory<PresenterBase<ConfigurarSensorDeTrabalhoViewModel, Void, Void>> fabricaConfigurarSensorDeTrabalho,
        Factory<PresenterBase<ConfigurarVelocidadeDeTrabalhoViewModel, Void, Void>> fabricaConfigurarVelocidadeDeTrabalho
        )
        {
            SeletorFertilMotorHidraulico = seletorFertilMotorHidraulico;
            ConfiguracaoFertil = configuracaoFertil;
            NavigationController = navigationController;
            MenusInterativosDoPopUp = menusInterativosDoPopUp;
            this.fabricaConfiguracaoAplicativo = fabricaConfiguracaoAplicativo;
            this.fabricaConfigurarSensorDeTrabalho = fabricaConfigurarSensorDeTrabalho;
            this.fabricaConfigurarVelocidadeDeTrabalho = fabricaConfigurarVelocidadeDeTrabalho;
            this.fabricaInformacaoDoGps = fabricaInformacaoDoGps;
            this.fabricaConfigurarAntena = fabricaConfigurarAntena;
            this.fabricaInformacaoDoSistema = fabricaInformacaoDoSistema;

            // Command-to-handler mapping: ComandoInformacaoDoDispositivo runs
            // TaskInformacaoDoSistema, and ComandoConfiguracaoProduto runs
            // ConfiguracaoInstalacaoPopUp, which opens the ConfiguracaoAplicativo presenter. All
            // seven commands use SynchronizationBehavior.ExecuteWhileLocked.
            ComandoInformacaoGps = new SynchronizedCommand(TaskInformacaoDoGps, SynchronizationBehavior.ExecuteWhileLocked);
            ComandoConfigurarAntena = new SynchronizedCommand(TaskConfigurarAntenaAsync, SynchronizationBehavior.ExecuteWhileLocked);
            ComandoInformacaoDoDispositivo = new SynchronizedCommand(TaskInformacaoDoSistema, SynchronizationBehavior.ExecuteWhileLocked);
            ComandoConfiguracao = new SynchronizedCommand(TaskConfiguracao, SynchronizationBehavior.ExecuteWhileLocked);
            ComandoConfiguracaoProduto = new SynchronizedCommand(ConfiguracaoInstalacaoPopUp, SynchronizationBehavior.ExecuteWhileLocked);
            ComandoConfigurarSensorDeTrabalho = new SynchronizedCommand(ConfigurarSensorDeTrabalhoPopUp, SynchronizationBehavior.ExecuteWhileLocked);
            ComandoConfigurarVelocidadeDeTrabalho = new SynchronizedCommand(ConfigurarVelocidadeDeTrabalhoPopUp, SynchronizationBehavior.ExecuteWhileLocked);
        }
        #endregion

        #region Properties
        public SeletorFertilMotorHidraulico SeletorFertilMotorHidraulico { get; set;}
        public MenusInterativosDoPopUp MenusInterativosDoPopUp { get; set; }
        public ConfiguracaoFertil ConfiguracaoFertil { get; set; }
        public NavigationController NavigationController { get; set; }
        /// <summary>
        /// These four command properties have setters, so outside code can replace them. Dispose
        /// only disposes whatever instance each one holds at that moment.
        /// </summary>
        public SynchronizedCommand ComandoInformacaoGps { get; set; }
        public SynchronizedCommand ComandoConfigurarAntena { get; set; }
        public SynchronizedCommand ComandoInformacaoDoDispositivo { get; set; }
        public SynchronizedCommand ComandoConfiguracao { get; set; }
        /// <summary>
        /// These three are get-only, so they keep the instances built in the constructor.
        /// </summary>
        public SynchronizedCommand ComandoConfiguracaoProduto { get; }
        public SynchronizedCommand ComandoConfigurarSensorDeTrabalho { get; }
        public SynchronizedCommand ComandoConfigurarVelocidadeDeTrabalho { get; }

        #endregion

        #region Methods
        /// <summary>
        /// Commands are disposed first, then presenters. Presenters whose command never ran are
        /// still null, and the null-conditional calls skip them.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                disposed = true;
                ComandoConfiguracaoProduto?.Dispose();
                ComandoInformacaoGps?.Dispose();
                ComandoConfigurarSensorDeTrabalho?.Dispose();
                ComandoConfigurarVelocidadeDeTrabalho?.Dispose();
                ComandoConfigurarAntena?.Dispose();
                ComandoInformacaoDoDispositivo?.Dispose();
                ComandoConfiguracao?.Dispose();
                ((IDisposable)informacaoDoGps)?.Dispose();
                ((IDisposable)informacaoDoSistema)?.Dispose();
                ((IDisposable)configurarSensorDeTrabalho)?.Dispose();
                ((IDisposable)configurarVelocidadeDeTrabalho)?.Dispose();
                ((IDisposable)configurarAntena)?.Dispose();
                ((IDisposable)configuracaoAplicativo)?.Dispose();
            }
        }

        /// <summary>
        /// On the first call the presenter is created and cached. On every later call the same
        /// instance is pushed again, so any state it holds carries over between visits.
        /// </summary>
        private async Task TaskInformacaoDoGps()
        {
            if (informacaoDoGps is null) informacaoDoGps = fabricaInformacaoDoGps.Create();

            await NavigationController.PushAsync(informacaoDoGps).WithSync();
        }

        /// <summary>
        /// Backs ComandoInformacaoDoDispositivo. It uses the same create-once-then-push pattern
        /// with the system information presenter.
        /// </summary>
        private async Task TaskInformacaoDoSistema()
        {
            if (informacaoDoSistema is null) informacaoDoSistema = fabricaInformacaoDoSistema.Create();

            await NavigationController.PushAsync(informacaoDoSistema).WithSync();
        }

        /// <summary>
        /// Backs ComandoConfiguracaoProduto. It lazily creates the ConfiguracaoAplicativo presenter
        /// and pushes it.
        /// </summary>
        private async Task ConfiguracaoInstalacaoPopUp()
        {
            if (configuracaoAplicativo is null) configuracaoAplicativo = fabricaConfiguracaoAplicativo.Create();

            await NavigationController.PushAsync(configuracaoAplicativo).WithSync();
        }

        /// <summary>
        /// Same lazy pattern for the work sensor presenter. Its first push triggers the factory
        /// call.
        /// </summary>
        private async Task ConfigurarSensorDeTrabalhoPopUp()
        {
            if (configurarSensorDeTrabalho is null) configurarSensorDeTrabalho = fabricaConfigurarSensorDeTrabalho.Create();

            await NavigationController.PushAsync(configurarSensorDeTrabalho).WithSync();
        }

        /// <summary>
        /// Same lazy pattern for the work speed presenter.
        /// </summary>
        private async Task ConfigurarVelocidadeDeTrabalhoPopUp()
        {
            if (configurarVelocidadeDeTrabalho is null) configurarVelocidadeDeTrabalho = fabricaConfigurarVelocidadeDeTrabalho.Create();

            await NavigationController.PushAsync(configurarVelocidadeDeTrabalho).WithSync();
        }

        /// <summary>
        /// Backs ComandoConfigurarAntena with the same create-once-then-push pattern.
        /// </summary>
        private async Task TaskConfigurarAntenaAsync()
        {
            if (configurarAntena is null) configurarAntena = fabricaConfigurarAntena.Create();

            await NavigationController.PushAsync(configurarAntena).WithSync();
        }

        /// <summary>
        /// Unlike the other handlers, this one is synchronous and navigates nothing itself. It
        /// hands a null parameter to ConfiguracaoFertil's command.
        /// </summary>
        private void TaskConfiguracao()
        {
            ConfiguracaoFertil.ExibirConfiguracaoFertil.Execute(null);
        }
        #endregion

        #region PropertyChanged
        /// <summary>
        /// Declared to satisfy INotifyPropertyChanged; nothing in this class raises it directly.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
