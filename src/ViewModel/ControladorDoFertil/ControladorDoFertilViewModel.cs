/*
 * Lets the user start and stop a FlightGear-driven simulated position sensor for the Fertil
 * controller type, and shows the sensor's live status in properties the view can bind to. Run must
 * be called first: it stores the user session, builds the position sensor's theoretical-component
 * identity and starts the shape view model. When not simulating, the start/stop task looks up or
 * registers the applying device, the controlling device and the theoretical component over the
 * bus, then enables simulation and subscribes to status events. When simulating, it disables
 * simulation and disposes that subscription.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.ShapeFromResource;
using Solribex.Aplicacao.Login.Aplicacao.Login;
using Solribex.Domain.Application.Messaging;
using Solribex.Maquina.Mensagens.ModuloEmbarcado.ComponentesTeorico;
using Solribex.Maquina.Mensagens.ModuloEmbarcado.ComponentesTeorico.Dados;
using Solribex.Maquina.Mensagens.ModuloEmbarcado.ComponentesTeorico.Eventos;
using Solribex.Maquina.Mensagens.ModuloEmbarcado.Componentes.Dados;
using Solribex.Maquina.Mensagens.ModuloEmbarcado.TiposComponente.Dados.Parametros;
using Solribex.Presentation.View;
using Solribex.Validation;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Eventos;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosAplicando;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosAplicando.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosAplicando.Eventos;
using Solribex.Maquina.Mensagens.ModuloEmbarcado;
using Solribex.Maquina.Mensagens.ModuloControlador.Alarmes.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.Indicadores.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.Sensores.Dados;
using Solribex.Maquina.Embarcado.ComponenteTeorico.Mensagens.ModuloBasico.SensoresPosicao;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;
using Solribex.Maquina.Embarcado.Componente.Mensagens.ModuloBasico.SensoresPosicao;
using Solribex.Maquina.Embarcado.Componente.Mensagens.ModuloBasico.SensoresPosicao.Dados;
using Solribex.Maquina.Embarcado.Componente.Mensagens.ModuloBasico.SensoresPosicao.Eventos;
using Solribex.Maquina.Mensagens.ModuloControlador.TiposControlador.Dados;
using Solribex.Maquina.Embarcado.Componente.Mensagens;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Enums;
using Solribex.Mathematics.Model.Geometry.DoublePrecision;
using Solribex.Maquina.Mensagens.ModuloControlador.TiposAplicacao.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.TiposAplicacao.Dados.Parametros;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.ControladorDoFertil
{
    /// <summary>
    /// Each bindable property raises PropertyChanged only when the assigned value differs from the
    /// stored one, so repeated identical status events cause no extra view refreshes.
    /// </summary>
    public class ControladorDoFertilViewModel : ModeloApresentacao<Void, Void>
    {
        #region Fields

        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;
        private readonly SynchronizedCommand comandoIniciarPararSimulacao;
        /// <summary>
        /// Holds the status-event subscription. It is null until the first successful start, is
        /// replaced by AssinarEventos on every start and is disposed on a successful stop.
        /// </summary>
        private ImmutableDisposableContainer disposableContainer;
        private ShapeFromResourceViewModel shapeFromResourceViewModel;
        /// <summary>
        /// Set only in Run; until then it is null and the start/stop task would dereference it.
        /// </summary>
        private IdentidadeComponenteTeorico idSensorPosicao;
        /// <summary>
        /// Also set only in Run; every bus message in the start/stop task is addressed with this
        /// session's device identity.
        /// </summary>
        private SessaoUsuario sessaoUsuario;
        private TipoControlador _tipoControladorClone;
        private TipoControlador _tipoControlador;
        private StatusSensorPosicao _statusSensorPosicao;
        /// <summary>
        /// Chooses which branch the start/stop task takes; it changes only after the bus confirms
        /// enabling or disabling, never when a step fails.
        /// </summary>
        private bool _simulando;
        private Point2D _posicaoGPS;
        private double _posicaoGPSHeading;
        private float _velocidade;
        /// <summary>
        /// Sent as the FlightGear server address in both the enable and the disable messages.
        /// </summary>
        private readonly string ipServidorFlightGear = "192.168.15.199";

        #endregion

        #region Constructors

        /// <summary>
        /// The shape view model is injected here but is initialised only when Run is called.
        /// </summary>
        public ControladorDoFertilViewModel(NavigationController navigationController, Bus bus, MessageDialog messageDialog, ShapeFromResourceViewModel shapeFromResourceViewModel) : base(bus, messageDialog, navigationController)
        {
            // Starts with an empty status so StatusSensorPosicao is non-null for bindings before
            // the first status event arrives.
            StatusSensorPosicao = new StatusSensorPosicao();

            // AvoidConcurrence matters most for the start/stop command, whose task spans several
            // awaited bus round trips and changes Simulando only at the end.
            comandoBtnConfirmar = new SynchronizedCommand(TaskBtnConfirmar, SynchronizationBehavior.AvoidConcurrence, true);
            comandoBtnVoltar = new SynchronizedCommand(TaskBtnVoltar, SynchronizationBehavior.AvoidConcurrence, true);
            comandoIniciarPararSimulacao = new SynchronizedCommand(TaskIniciarPararSimulacao, SynchronizationBehavior.AvoidConcurrence, true);

            _simulando = false;

            // Run later forwards the session to this view model and asks it to load its data.
            this.shapeFromResourceViewModel = shapeFromResourceViewModel;
        }

        #endregion

        public ShapeFromResourceViewModel ShapeFromResourceViewModel
        {
            get => shapeFromResourceViewModel;
        }

        public TipoControlador TipoControladorClone
        {
            get => _tipoControladorClone;
            set
            {
                if (_tipoControladorClone == value) { return; }
                _tipoControladorClone = value;
                OnPropertyChanged();
            }
        }

        public TipoControlador TipoControlador
        {
            get => _tipoControlador;
            set
            {
                if (_tipoControlador == value) { return; }
                _tipoControlador = value;
                OnPropertyChanged();
            }
        }
        public ICommand IniciarPararSimulacao
        {
            get => comandoIniciarPararSimulacao;
        }

        #region Commands

        public override ICommand BtnConfirmar
        {
            get => comandoBtnConfirmar;
        }

        public override ICommand BtnVoltar
        {
            get => comandoBtnVoltar;
        }

        #endregion
        public StatusSensorPosicao StatusSensorPosicao
        {
            get => _statusSensorPosicao;
            private set
            {
                // Compares with Equals rather than ==, so a new status instance that equals the
                // current one raises no notification.
                if (Equals(_statusSensorPosicao, value)) { return; }
                _statusSensorPosicao = value;
                OnPropertyChanged();
            }
        }

        public bool Simulando
        {
            get => _simulando;
            set
            {
                if (_simulando == value) { return; }
                _simulando = value;
                OnPropertyChanged();
            }
        }

        public Point2D PosicaoGPS
        {
            get => _posicaoGPS;
            set
            {
                if (_posicaoGPS == value) { return; }
                _posicaoGPS = value;
                OnPropertyChanged();
            }
        }

        public double PosicaoGPSHeading
        {
            get => _posicaoGPSHeading;
            set
            {
                if (_posicaoGPSHeading == value) { return; }
                _posicaoGPSHeading = value;
                OnPropertyChanged();
            }
        }

        public float Velocidade
        {
            get => _velocidade;
            set
            {
                if (_velocidade == value) { return; }
                _velocidade = value;
                OnPropertyChanged();
            }
        }

        #region Methods

        /// <summary>
        /// Throws through Requires.NotNull on a null session. The sensor identity combines the
        /// session's device, the Fertil controller type and component number 1, so the same device
        /// always resolves to the same sensor. The shape view model receives the session before
        /// InitializeData is called.
        /// </summary>
        public void Run(SessaoUsuario sessaoUsuario)
        {
            Requires.NotNull(sessaoUsuario, nameof(sessaoUsuario));
            this.sessaoUsuario = sessaoUsuario;
            this.idSensorPosicao = new IdentidadeComponenteTeorico(new IdentidadeDispositivoControlando(sessaoUsuario.IdentidadeDispositivo, IdentidadeTipoControlador.Fertil), 1);

            this.shapeFromResourceViewModel.Run(sessaoUsuario);
            this.shapeFromResourceViewModel.InitializeData();
        }

        /// <summary>
        /// In the start branch each entity is created only if its lookup fails, so pressing start
        /// again after a partial failure reuses whatever was already registered. Every failure
        /// shows an error dialog and returns with Simulando still false.
        /// </summary>
        private async Task TaskIniciarPararSimulacao()
        {
            if (!Simulando)
            {
                // The component lookup is sent first, but its result is examined only after both
                // devices exist, because the component's identity hangs under the controlling
                // device.
                Result<ComponenteTeorico, AvisosComponenteTeorico> retornoComponenteTeorico = await Bus.Send(new ObterComponenteTeorico(sessaoUsuario.IdentidadeDispositivo, idSensorPosicao)).WithSync();
                var idDispositivoAplicando = new IdentidadeDispositivoAplicando(this.sessaoUsuario.IdentidadeDispositivo, IdentidadeTipoAplicacao.Fertil);
                var retornoObterDispositivoAplicando = await Bus.Send(new ObterDispositivoAplicando(sessaoUsuario.IdentidadeDispositivo, idDispositivoAplicando)).WithSync();
                // When the lookup fails, a bare applying device is registered with no sensors,
                // alarms, indicators or parameters.
                if (!retornoObterDispositivoAplicando.TryGetValue(out DispositivoAplicando? dispositivoAplicando, out AvisosDispositivoAplicando avisosDispositivoAplicando))
                {
                    var cadastrarDispositivoAplicando = new CadastrarDispositivoAplicando(this.sessaoUsuario.IdentidadeDispositivo, new DispositivoAplicando(idDispositivoAplicando, Array.Empty<ValorMetaSensor>(), Array.Empty<ValorMetaAlarme>(), Array.Empty<ValorMetaIndicador>(), Array.Empty<ParametroTipoAplicacao>()));
                    // Awaits a DispositivoAplicandoCadastrado event filtered only by the session's
                    // device identity, not by application type.
                    var retornoDispositivoAplicandoCadastrado = await Bus.SendAndWaitEventIfZero<AvisosDispositivoAplicando, DispositivoAplicandoCadastrado>(cadastrarDispositivoAplicando, (dac) => dac.DispositivoAplicando.Identidade.IdentidadeDispositivo == this.sessaoUsuario.IdentidadeDispositivo).WithSync();
                    if (!retornoDispositivoAplicandoCadastrado.TryGetValue(out DispositivoAplicandoCadastrado? dispositivoAplicandoCadastrado, out avisosDispositivoAplicando))
                    {
                        await MessageDialog.ShowAsync($"Erro ao cadastrar dispositivo aplicando: {avisosDispositivoAplicando.ToString()}", null, EventLevel.Error).WithSync();
                        return;
                    }
                    // Either branch leaves dispositivoAplicando set, although later steps do not
                    // read it.
                    dispositivoAplicando = dispositivoAplicandoCadastrado.DispositivoAplicando;
                }
                // Uses the controlling-device identity embedded in idSensorPosicao, so the device
                // and the component registered below refer to the same controller.
                Result<DispositivoControlando, AvisosDispositivoControlando> retornoDispositivoControlando = await Bus.Send(new ObterDispositivoControlando(this.sessaoUsuario.IdentidadeDispositivo, idSensorPosicao.IdentidadeDispositivoControlando)).WithSync();
                if (!retornoDispositivoControlando.TryGetValue(out DispositivoControlando? dispositivoControlando, out AvisosDispositivoControlando avisosDispositivoControlando))
                {
                    // A missing controlling device is registered with zero size, no parameters, no
                    // sections and two null arguments.
                    var cadastrarDispositivoControlando = new CadastrarDispositivoControlando(
                        this.sessaoUsuario.IdentidadeDispositivo,
                        new DispositivoControlando(idSensorPosicao.IdentidadeDispositivoControlando, Mathematics.Model.Geographic.GeoSizeUtm2D.Zero, Array.Empty<ParametroTipoAplicacao>(), Array.Empty<DispositivoControlandoSecao>(), null, null));
                    var retornoCadastro = await Bus.SendAndWaitEventIfZero<AvisosDispositivoControlando, DispositivoControlandoCadastrado>(cadastrarDispositivoControlando,
                        (dc) => dc.DispositivoControlando.Identidade.IdentidadeDispositivo == sessaoUsuario.IdentidadeDispositivo).WithSync();
                    if (!retornoCadastro.TryGetValue(out DispositivoControlandoCadastrado? dispositivoControlandoCadastrado, out avisosDispositivoControlando))
                    {
                        await MessageDialog.ShowAsync($"Erro ao cadastrar dispositivo controlando: {avisosDispositivoControlando.ToString()}", null, EventLevel.Error).WithSync();
                        return;
                    }
                    dispositivoControlando = dispositivoControlandoCadastrado.DispositivoControlando;
                }

                // A missing component is registered under the fixed identity from Run, with a name
                // that ends in the device's Valor. Its two sensor-position parameters are index 0
                // "Tipo" with value 3 and index 1 "Frequencia" with value 1.
                if (!retornoComponenteTeorico.TryGetValue(out ComponenteTeorico? componenteTeorico, out AvisosComponenteTeorico? avisosComponenteTeorico))
                {
                    componenteTeorico = new ComponenteTeorico(
                        this.idSensorPosicao,
                        $"SensorPosicaoFertilBasicoSimulado{this.sessaoUsuario.IdentidadeDispositivo.Valor}",
                        FabricaIdentidadeTipoComponente.SensorPosicao,
                        new[]
                        {
                            new ParametroTipoComponente(new IdentidadeParametroTipoComponente(FabricaIdentidadeTipoComponente.SensorPosicao, (byte)0), "Tipo", 3f, false),
                            new ParametroTipoComponente(new IdentidadeParametroTipoComponente(FabricaIdentidadeTipoComponente.SensorPosicao, (byte)1), "Frequencia", 1f, false)
                        },
                        null);
                    var cadastroComponenteTeorico = new CadastrarComponenteTeoricoComIdentidade(this.sessaoUsuario.IdentidadeDispositivo, componenteTeorico);
                    // The event filter checks only the device under the component's controlling
                    // device, so any component registered for this device at that moment would
                    // satisfy it.
                    var retornoCadastroComponenteTeorico = await Bus.SendAndWaitEventIfZero<AvisosComponenteTeorico, ComponenteTeoricoCadastrado>(cadastroComponenteTeorico,
                        (cadastrado) => cadastrado.ComponenteTeorico.Identidade.IdentidadeDispositivoControlando.IdentidadeDispositivo == this.sessaoUsuario.IdentidadeDispositivo).WithSync();
                    if (!retornoCadastroComponenteTeorico.TryGetValue(out ComponenteTeoricoCadastrado? tmpComponenteTeoricoCadastrado, out avisosComponenteTeorico))
                    {
                        await MessageDialog.ShowAsync($"Erro ao cadastrar componente teorico sensor de posicao: {avisosComponenteTeorico}", null, EventLevel.Error).WithSync();
                        return;
                    }
                    componenteTeorico = tmpComponenteTeoricoCadastrado.ComponenteTeorico;
                }
                // The true flag asks to enable FlightGear simulation for the sensor; the two
                // trailing zeros are passed unchanged in both branches.
                var cadastroSensorPosicao = new AlterarSimulacaoSensorPosicao(
                    this.sessaoUsuario.IdentidadeDispositivo,
                    idSensorPosicao,
                    AlterarSimulacaoSensorPosicao.TipoSimulacaoSensorPosicao.FlightGear,
                    true,
                    this.ipServidorFlightGear,
                    0,
                    0);
                // Success is signalled by a SensorPosicaoCadastrado event or result; anything else
                // keeps the view in the stopped state.
                var retornoAlterarSimulacaoSensorPosicao = await Bus.SendAndWaitEventIfZero<AvisosSensorPosicao, SensorPosicaoCadastrado>(cadastroSensorPosicao).WithSync();
                if (!retornoAlterarSimulacaoSensorPosicao.TryGetValue(out SensorPosicaoCadastrado? sensorPosicaoCadastrado, out AvisosSensorPosicao avisosSensorPosicao))
                {
                    await MessageDialog.ShowAsync($"Falha ao iniciar a simulação do sensor de posição: {avisosSensorPosicao}", null, EventLevel.Error).WithSync();
                    return;
                }
                // Simulando turns true before subscribing, so it already reflects the running
                // state when the first status events arrive.
                Simulando = true;
                // Called once per successful start; the container from the previous run was
                // disposed when that run was stopped.
                AssinarEventos();
            }
            else
            {
                // Builds the same message as the start branch with the flag set to false.
                var descSensorPosicao = new AlterarSimulacaoSensorPosicao(
                    this.sessaoUsuario.IdentidadeDispositivo,
                    idSensorPosicao,
                    AlterarSimulacaoSensorPosicao.TipoSimulacaoSensorPosicao.FlightGear,
                    false,
                    this.ipServidorFlightGear,
                    0,
                    0);
                // A stop counts as successful only on SensorPosicaoDescadastrado. On failure
                // Simulando stays true and the subscription keeps updating the view.
                var retornoAlterarSimulacaoSensorPosicao = await Bus.SendAndWaitEventIfZero<AvisosSensorPosicao, SensorPosicaoDescadastrado>(descSensorPosicao).WithSync();
                if (!retornoAlterarSimulacaoSensorPosicao.TryGetValue(out SensorPosicaoDescadastrado? sensorPosicaoDescadastrado, out AvisosSensorPosicao avisosSensorPosicao))
                {
                    await MessageDialog.ShowAsync($"Falha ao parar a simulação do sensor de posição: {avisosSensorPosicao}", null, EventLevel.Error).WithSync();
                    return;
                }
                // The null-conditional call covers a container that was never created; after a
                // successful start it always holds the subscription.
                this.disposableContainer?.Dispose();
                Simulando = false;
            }
        }

        /// <summary>
        /// Creates a fresh container and adds the returned registration to it, so disposing the
        /// container on stop disposes that registration as well.
        /// </summary>
        private void AssinarEventos()
        {
            disposableContainer = new ImmutableDisposableContainer();
            disposableContainer.Add(Bus.RegisterEventHandler<StatusSensorPosicaoAlterado>(new TransientEventMessageHandler<StatusSensorPosicaoAlterado>(EventoStatusSensorPosicaoAlterado)));
        }

        /// <summary>
        /// Handles every StatusSensorPosicaoAlterado on the bus without checking the sensor
        /// identity. It stores the status first and then derives position in degrees, heading and
        /// speed from the stored property, so all four bound values come from the same event.
        /// </summary>
        private Task EventoStatusSensorPosicaoAlterado(StatusSensorPosicaoAlterado notification, CancellationToken cancellationtoken)
        {
            StatusSensorPosicao = notification.StatusSensorPosicao;
            // ToDegreePoint converts the sensor position into the Point2D exposed as PosicaoGPS.
            PosicaoGPS = StatusSensorPosicao.Posicao.ToDegreePoint();
            PosicaoGPSHeading = StatusSensorPosicao.Heading.Value;
            Velocidade = StatusSensorPosicao.Velocidade.Value;
            // Updates are synchronous, so the handler returns an already completed task.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Returns a completed task without touching any state, so the confirm command has no
        /// effect in this view model.
        /// </summary>
        private Task TaskBtnConfirmar()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Likewise, the back command neither navigates nor stops a running simulation.
        /// </summary>
        private Task TaskBtnVoltar()
        {
            return Task.CompletedTask;
        }

        #endregion
    }
}
