/*
 * Presentation model that, once bound to a device session, loads the selected work and three
 * device configurations (application, applying, controlling) over the message bus and exposes them
 * as bindable properties. It also collects continuous telemetry geometry for display.
 * InicializarControlador must run first: it stores the session that every later load and command
 * reads, starts the device monitor and hooks its telemetry collections, builds the field outline,
 * and loads the configurations with the application one first, because the controlling one depends
 * on it. It then registers bus handlers that reload all three on change. Loaded objects stay in
 * private fields while the public properties hold clones, and telemetry additions are posted to
 * the synchronization context.
 */
namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.ControladorDoFertil
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Collections.ObjectModel;
    using Solribex;
    using Solribex.Aplicacao.Fertil.BasicFertil.Core.Enums;
    using Solribex.Aplicacao.Login.Aplicacao.Configuracao;
    using Solribex.Domain.Application.Messaging;
    using Solribex.Framework;    
    using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.Aplicativos;
    using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.DispositivosAplicativo;
    using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.DispositivosTrabalhandoPorAplicacao;
    using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloFlightGearTeste.Aplicativos;
    using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloFlightGearTeste.DispositivoAplicativos;
    using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloTeste.Aplicativos;
    using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloBase.ComponentesTeorico;
    using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloBase.DispositivosAplicando;
    using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloBase.DispositivosControlando;
    using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloBase.TiposAplicacao;
    using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloTeste.Alarmes;
    using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloTeste.DispositivosAplicando;
    using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloTeste.DispositivosControlando;
    using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloTeste.Indicadores;
    using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloTeste.Sensores;
    using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloTeste.TiposAplicacao;
    using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloTeste.TiposControlador;
    using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.ModuloTeste.Telemetrias;
    using Solribex.Maquina.Controladores.Mensagens;
    using Solribex.Maquina.Controladores.Mensagens.ModuloBase.Controladores;
    using Solribex.Maquina.Controladores.Mensagens.ModuloBase.DispositivosTrabalhandoPorAplicacao;
    using Solribex.Maquina.Embarcado.Componentes.Mensagens.ModuloBase.ComponentesSimulados;
    using Solribex.Maquina.Embarcado.Componentes.Mensagens.ModuloSimulado;
    using Solribex.Maquina.Embarcado.Componentes.Mensagens.ModuloSimulado.ModuloBasico;
    using Solribex.Maquina.Mensagens.ModuloCapacidade.DispositivosAplicativo;
    using Solribex.Maquina.Mensagens.ModuloCapacidade.DispositivosAplicativo.Dados;
    using Solribex.Maquina.Mensagens.ModuloCapacidade.DispositivosAplicativo.Eventos;
    using Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDoDispositivo.Dados;
    using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasContinua.Dados;
    using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasContinuaResumida.Dados;
    using Solribex.Maquina.Mensagens.ModuloCapacidade.Trabalhos;
    using Solribex.Maquina.Mensagens.ModuloCapacidade.Trabalhos.Dados;
    using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosAplicando;
    using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosAplicando.Dados;
    using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosAplicando.Eventos;
    using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando;
    using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
    using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Eventos;
    using Solribex.Maquina.Mensagens.ModuloControlador.TiposControlador.Dados;
    using Solribex.Mathematics.Model.Dimensions.Length;
    using Solribex.Mathematics.Model.Dimensions.Speed;
    using Solribex.Mathematics.Model.GeoMapping;
    using Solribex.Mathematics.Model.Geographic;
    using Solribex.Mathematics.Model.Geometry.DoublePrecision;
    using Solribex.Presentation.View;
    using Solribex.Presentation.View.IO;
    using Solribex.Validation;

    /// <summary>
    /// Auxilia a manipulação dos dados entre a apresentação do dispositivo e o monitoramento pelo desk
    /// </summary>
    public abstract class ControladorFertilBase : ModeloApresentacaoBase<Void, Void>, IDisposable
    {
        /// <summary>
        /// Carries every query and command this class sends (work lookup, repository loads, sensor
        /// and controller commands) and holds the event handler registrations kept in
        /// eventosAssinados.
        /// </summary>
        private readonly Bus bus;
        private readonly MessageDialog messageDialog;
        /// <summary>
        /// Telemetry handlers post their additions here, so TelemetriasContinuas changes on this
        /// context's thread rather than on the thread that raised the collection event; the same
        /// context is also handed to MonitorDispositivos.
        /// </summary>
        private readonly SynchronizationContext synchronizationContext;
        /// <summary>
        /// Holds the PropertyChanged subscribers and performs assign-and-notify for the setters
        /// that call SetProperty; other setters notify through the base OnPropertyChanged instead.
        /// </summary>
        private readonly PropertyChangedDispatcher propertyChangedDispatcher;
        private readonly PreferencesStorage<ConfiguracoesDispositivo> preferencesStorage;
        /// <summary>
        /// Holds the three bus event registrations made at the end of InicializarControlador; it is
        /// replaced on every initialization and disposed in Dispose, so it is null until the first
        /// initialization reaches that point.
        /// </summary>
        private DisposableContainer eventosAssinados;
        /// <summary>
        /// Set only by InicializarControlador; every load helper, TaskBtnTrabalho and
        /// FinalizarSimulacao dereference it, so those must run after initialization.
        /// </summary>
        private SessaoDoDispositivo sessaoDoDispositivo;
        /// <summary>
        /// Receives the raw loaded object straight from TryGetValue's out argument, while the
        /// public property gets a Clone; the change handler compares incoming identities against
        /// this field, not against the clone.
        /// </summary>
        private DispositivoAplicativo<ParametrosAplicativoFlightGearTeste> dispositivoAplicativo;
        private DispositivoAplicando<
                MetasSensorTeste,
                MetasAlarmeTeste,
                MetasIndicadorTeste,
                ParametroTipoAplicacaoTeste> dispositivoAplicando;
        private DispositivoControlando<ParametroTipoAplicacaoTeste> dispositivoControlando;
        /// <summary>
        /// Width and the two GPS offsets below are filled from the first section of the controlling
        /// device, then given defaults when still unset.
        /// </summary>
        private Metre larguraDeAplicacao;
        private Metre deslocamentoXGps;
        private Metre deslocamentoYGps;
        /// <summary>
        /// Flipped only by InicarPararSimulacao, and only after the start or stop step reported
        /// success.
        /// </summary>
        private bool operando;
        private Point2D posicaoGPS;
        private double headingGPS;
        private float velocidade;
        /// <summary>
        /// Created once in the constructor and never replaced, so a view bound to it keeps the same
        /// instance; only the two continuous telemetry handlers add to it, and nothing here removes
        /// items.
        /// </summary>
        private ObservableCollection<GeoPolygon2D> telemetriasContinuas;
        /// <summary>
        /// Set at the start of Dispose(bool) so the sensor command and handler release run at most
        /// once, even if Dispose is called again while the first call is awaiting.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Inicializa uma nova instância. 
        /// </summary>
        /// <param name="bus">
        /// Trata as mensagens de Aplicação
        /// </param>
        /// <param name="messageDialog">
        /// Trata mensagens de dialogo.
        /// </param>
        /// <param name="navigationController">
        /// Trata navagação entre paginas.
        /// </param>
        /// <param name="synchronizationContext">
        /// Trata mensagens de sincronização.
        /// </param>
        /// <param name="preferencesStorage">
        /// Guarda as configurações do dispositivo.
        /// </param>
        protected ControladorFertilBase(
            Bus bus,
            MessageDialog messageDialog,
            NavigationController navigationController,
            SynchronizationContext synchronizationContext,
            PreferencesStorage<ConfiguracoesDispositivo> preferencesStorage)
            : base(bus, messageDialog, navigationController)
        {
            this.bus = bus;
            this.messageDialog = messageDialog;
            this.synchronizationContext = synchronizationContext;
            this.preferencesStorage = preferencesStorage;
            // Created before the properties below are first set, because setters using SetProperty
            // depend on it and the PropertyChanged event stores its handlers in it.
            this.propertyChangedDispatcher = new PropertyChangedDispatcher(this, true);
            this.telemetriasContinuas = new ObservableCollection<GeoPolygon2D>();
            // The monitor is only constructed here; it starts watching devices when
            // InicializarControlador calls Iniciar with the session's device identity.
            this.MonitorDispositivos = new MonitorDispositivos(bus, synchronizationContext);
            // Invoking this command runs TaskBtnTrabalho, which reads sessaoDoDispositivo, so it
            // is meant to be used after InicializarControlador has stored a session.
            this.ComandoTrabalho = new SynchronizedCommand(this.TaskBtnTrabalho, SynchronizationBehavior.ProducerConsumer);
        }
         
        /// <summary>
        /// Ocorre quando uma propriedade é alterada.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Subscribers go to the dispatcher instead of a field-like event, so SetProperty calls
            // and the event share one handler list.
            add
            {
                this.propertyChangedDispatcher.AddHandler(value);
            }

            remove
            {
                this.propertyChangedDispatcher.RemoveHandler(value);
            }
        }

        /// <summary>
        /// Sessão do dispositivo.
        /// </summary>
        public SessaoDoDispositivo SessaoDoDispositivo
        {
            get
            {
                return this.sessaoDoDispositivo;
            }
        }

        private MonitorDispositivos monitorDispositivos;

        /// <summary>
        /// Monitor dos dispostivos
        /// </summary>
        public MonitorDispositivos MonitorDispositivos
        {
            // The setter is private and only the constructor assigns it, so the monitor instance
            // is fixed for the lifetime of this object.
            get => this.monitorDispositivos;

            private set
            {
                // Same value means no assignment and no notification; this guard pattern repeats
                // in every setter of this class.
                if (object.Equals(this.monitorDispositivos, value))
                {
                    return;
                }

                this.monitorDispositivos = value;

                this.OnPropertyChanged(nameof(this.MonitorDispositivos));
            }
        }

        private Trabalho trabalhoSelecionado;

        /// <summary>
        /// Trabalho selecionado
        /// </summary>
        public Trabalho TrabalhoSelecionado
        {
            get => this.trabalhoSelecionado;

            private set
            {
                if (object.Equals(this.trabalhoSelecionado, value))
                {
                    return;
                }

                this.trabalhoSelecionado = value;

                this.OnPropertyChanged(nameof(this.TrabalhoSelecionado));
            }
        }

        /// <summary>
        /// Starts as Dose and is never changed by the loading code here; only callers of the public
        /// setter change it.
        /// </summary>
        private ListaTipoControlador tipoControlador = ListaTipoControlador.Dose;

        /// <summary>
        /// Auxiliar para a exibição no aplicativo
        /// </summary>
        public ListaTipoControlador TipoControlador
        {
            get => tipoControlador;

            set
            {
                if (tipoControlador == value) return;

                // SetProperty assigns the backing field and raises PropertyChanged through the
                // dispatcher, so the preceding equality check only avoids that call for unchanged
                // values.
                this.propertyChangedDispatcher.SetProperty(ref this.tipoControlador, value, nameof(TipoControlador));
            }
        }

        /// <summary>
        /// Independent of tipoControlador: nothing in this class copies one into the other, so
        /// callers that change TipoControlador must also set this value to keep them matching.
        /// </summary>
        private ListaTipoControlador tipoControladorClone;

        /// <summary>
        /// Cópia de TipoControlador, utilizar somente pelos Width dos StackLayout's da página fertilizadora.
        /// </summary>
        public ListaTipoControlador TipoControladorClone
        {
            get => tipoControladorClone;

            set
            {
                if (tipoControladorClone == value)
                {
                    return;
                }

                this.tipoControladorClone = value;

                this.OnPropertyChanged(nameof(this.TipoControladorClone));
            }
        }

        private ShapeMap contornoDoTalhao;

        /// <summary>
        /// ShapeMap do talhão de trabalho
        /// </summary>
        public ShapeMap ContornoDoTalhao
        {
            get => this.contornoDoTalhao;

            // Private setter: only InicializarControlador assigns the outline, with a new ShapeMap
            // on every call.
            private set
            {
                if (object.Equals(this.contornoDoTalhao, value))
                {
                    return;
                }

                this.contornoDoTalhao = value;

                this.OnPropertyChanged(nameof(this.ContornoDoTalhao));
            }
        }

        /// <summary>
        /// Se está operando, ou seja, está com o botão Iniciar ou Reiniciar
        /// </summary>
        public bool Operando
        {
            get => this.operando;

            set
            {
                if (this.operando == value)
                {
                    return;
                }

                this.propertyChangedDispatcher.SetProperty(ref this.operando, value, nameof(this.Operando));
            }
        }

        /// <summary>
        /// Representa a posição atual do dispositivo em coordenadas globais.
        /// O eixo Y é a Latitude e o X é a longitude. Portanto, o Ponto com
        /// Y:-30 , X:90 significa -30 latitude 90 longitude.
        /// </summary>
        public Point2D PosicaoGPS
        {
            get
            {
                return posicaoGPS;
            }
            set
            {
                // Compares with Point2D's default equality, so setting the same coordinates again
                // raises no notification.
                if (EqualityComparer<Point2D>.Default.Equals(this.posicaoGPS, value))
                {
                    return;
                }

                this.propertyChangedDispatcher.SetProperty(ref this.posicaoGPS, value, nameof(this.PosicaoGPS));
            }
        }

        /// <summary>
        /// Representa o heading atual no tempo exibido no dispositivo em graus. 
        /// Heding é a direção norte. 0 normal ao angulo dirigido na direção norte,
        /// positivo se Este e negativo Oeste, podendo variar de -180 a 180 graus.
        /// </summary>
        public double HeadingGPS
        {
            get
            {
                return this.headingGPS;
            }

            set
            {
                // Exact double comparison: any difference, however small, counts as a change and
                // raises a notification.
                if (this.headingGPS == value)
                {
                    return;
                }

                this.propertyChangedDispatcher.SetProperty(ref this.headingGPS, value, nameof(this.HeadingGPS));
            }
        }

        /// <summary>
        /// Velocidade do GPS em  Km/h.
        /// </summary>
        public float Velocidade
        {
            get
            {
                return this.velocidade;
            }

            set
            {
                if (this.velocidade == value)
                {
                    return;
                }

                this.propertyChangedDispatcher.SetProperty(ref this.velocidade, value, nameof(this.Velocidade));
            }
        }

        /// <summary>
        /// Poligonos ou Trilha de operação exibidas no dispositivo
        /// </summary>
        public ObservableCollection<GeoPolygon2D> TelemetriasContinuas
        {
            get
            {
                return this.telemetriasContinuas;
            }
        }

        /// <summary>
        /// Dispositivo aplicativo atual.
        /// </summary>
        public DispositivoAplicativo<ParametrosAplicativoFlightGearTeste> DispositivoAplicativo
        {
            get
            {
                return this.dispositivoAplicativo;
            }
            private set
            {
                if (this.dispositivoAplicativo == value)
                {
                    return;
                }

                this.propertyChangedDispatcher.SetProperty(ref this.dispositivoAplicativo, value, nameof(this.DispositivoAplicativo));             
            }
        }

        /// <summary>
        /// Dispositivo aplicando.
        /// </summary>
        public DispositivoAplicando<
                MetasSensorTeste,
                MetasAlarmeTeste,
                MetasIndicadorTeste,
                ParametroTipoAplicacaoTeste> DispositivoAplicando
        {
            get
            {
                return this.dispositivoAplicando;
            }
            private set
            {
                if (this.dispositivoAplicando == value)
                {
                    return;
                }

                this.propertyChangedDispatcher.SetProperty(ref this.dispositivoAplicando, value, nameof(this.DispositivoAplicando));

                            
            }
        }

        /// <summary>
        /// Dispositivo controlando.
        /// </summary>
        public DispositivoControlando<ParametroTipoAplicacaoTeste> DispositivoControlando
        {
            get
            {
                return this.dispositivoControlando;
            }
            private set
            {
                if (this.dispositivoControlando == value)
                {
                    return;
                }

                this.propertyChangedDispatcher.SetProperty(ref this.dispositivoControlando, value, nameof(this.DispositivoControlando));

            }
        }

        /// <summary>
        /// Largura de aplicação. Placeholder.
        /// </summary>
        public Metre LarguraDeAplicacao
        {
            get
            {
                return this.larguraDeAplicacao;
            }
            set
            {
                if (this.larguraDeAplicacao == value)
                {
                    return;
                }

                this.propertyChangedDispatcher.SetProperty(ref this.larguraDeAplicacao, value, nameof(this.LarguraDeAplicacao));
            }
        }

        /// <summary>
        /// Deslocamento do GPS. Placeholder.
        /// </summary>
        public Metre DeslocamentoXGps
        {
            get
            {
                return this.deslocamentoXGps;
            }
            set
            {
                if (this.deslocamentoXGps == value)
                {
                    return;
                }

                this.propertyChangedDispatcher.SetProperty(ref this.deslocamentoXGps, value, nameof(this.DeslocamentoXGps));                
            }
        }

        /// <summary>
        /// Deslocamento do GPS. Placehld.
        /// </summary>
        public Metre DeslocamentoYGps
        {
            get
            {
                return this.deslocamentoYGps;
            }
            set
            {
                if (this.deslocamentoYGps == value)
                {
                    return;
                }

                this.propertyChangedDispatcher.SetProperty(ref this.deslocamentoYGps, value, nameof(this.DeslocamentoYGps));
            }
        }

        private SynchronizedCommand comandoTrabalho;

        /// <summary>
        /// Obtêm comando para trabalhar apenas em um talhão
        /// </summary>
        public SynchronizedCommand ComandoTrabalho
        {
            get => this.comandoTrabalho;

            set
            {
                if (object.Equals(this.comandoTrabalho, value))
                {
                    return;
                }

                this.comandoTrabalho = value;

                this.OnPropertyChanged(nameof(this.ComandoTrabalho));
            }
        }

        /// <summary>
        /// Inicializa o controlador do Fertil e está atrelado a uma sessão do dispositivo.
        /// </summary>
        /// <param name="sessaoDoDispositivo">Sessão do dispositivo.</param>
        /// <returns>Tarefa de execução.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="sessaoDoDispositivo"/> é <b>null</b>.</exception>
        public async Task InicializarControlador(SessaoDoDispositivo sessaoDoDispositivo)
        {
            // Throws ArgumentNullException for a null session, before any state of this object is
            // changed.
            Requires.NotNull(sessaoDoDispositivo, nameof(sessaoDoDispositivo));

            // Stored first because the monitor start, work query, every load helper and the sensor
            // command below all read the session.
            this.sessaoDoDispositivo = sessaoDoDispositivo;
                        
            // A failed monitor start only shows a message; initialization continues, but no
            // telemetry collection gets hooked in that case.
            if (!await this.MonitorDispositivos.Iniciar(sessaoDoDispositivo.Identidade.IdentidadeDispositivo))
            {
                await this.messageDialog.ShowAsync("Erro ao iniciar Monitor de Dispositivos");
            }
            else
            {
                // The collection itself is subscribed before the loop, so devices added later are
                // hooked by DispositivosTrabalhandoPorAplicacao_CollectionChanged while the loop
                // covers those already present.
                this.MonitorDispositivos.MonitorDispositivosTrabalhandoPorAplicacao.DispositivosTrabalhandoPorAplicacao.CollectionChanged += this.DispositivosTrabalhandoPorAplicacao_CollectionChanged;

                // Hooks the same eight handlers that the collection handler attaches on Add, so
                // existing and later devices are treated alike.
                foreach (var item in this.MonitorDispositivos.MonitorDispositivosTrabalhandoPorAplicacao.DispositivosTrabalhandoPorAplicacao)
                {
                    item.ColecaoApontamentoAlarme.Alarmes.CollectionChanged += this.Alarmes_CollectionChanged;
                    item.ColecaoApontamentoAlarmeResumido.Alarmes.CollectionChanged += this.AlarmesResumidos_CollectionChanged;

                    item.ColecaoTelemetriaPontual.Telemetrias.CollectionChanged += this.TelemetriasPotuais_CollectionChanged;

                    item.ColecaoTelemetriaPontualResumida.Telemetrias.CollectionChanged += this.TelemetriasPotuaisResumidas_CollectionChanged;

                    item.ColecaoTelemetriaIntermitente.Telemetrias.CollectionChanged += this.TelemetriasIntermitentes_CollectionChanged;

                    item.ColecaoTelemetriaIntermitenteResumida.Telemetrias.CollectionChanged += this.TelemetriasIntermitentesResumidas_CollectionChanged;

                    item.ColecaoTelemetriaContinua.Telemetrias.CollectionChanged += this.TelemetriasContinuas_CollectionChanged;

                    item.ColecaoTelemetriaContinuaResumida.Telemetrias.CollectionChanged += this.TelemetriasContinuasResumidas_CollectionChanged;                    
                }
            }
            
            // Writes default device settings when no preferences file exists yet; TaskBtnTrabalho
            // repeats this check.
            if (!this.preferencesStorage.FileExists())
            {
                await this.preferencesStorage.WriteFileAsync(new ConfiguracoesDispositivo());
            }

            // Looks up the work by the session's device identity and work identity; the result
            // carries either the work or its warnings.
            Result<Trabalho, AvisosTrabalho> resultadoObterTrabalho = await this.bus
                                  .Send(
                                        new ObterTrabalho(
                                                    sessaoDoDispositivo.Identidade.IdentidadeDispositivo,
                                                    sessaoDoDispositivo.IdentidadeTrabalho));

            // On failure TrabalhoSelecionado keeps its earlier value (null on a first call) and
            // the warnings are shown in the message.
            if (resultadoObterTrabalho.TryGetValue(out Trabalho trabalhoObtido, out AvisosTrabalho avisosTrabalho))
            {
                this.TrabalhoSelecionado = trabalhoObtido;
            }
            else
            {
                await this.messageDialog.ShowAsync($"Erro ao obter trabalho: {avisosTrabalho}");
            }

            // A new polygon map with exactly one shape is built on each call; when no work was
            // loaded the shape stays empty instead of being omitted.
            ContornoDoTalhao = new ShapeMap(ShapeType.Polygon);
            Shape shapeContornoDoTalhao = ContornoDoTalhao.NewShape();
            this.ContornoDoTalhao.Shapes.Add(shapeContornoDoTalhao);
            // The cast relies on NewShape of a Polygon map yielding a PolygonShape; the work's
            // outline is added converted to a degree polygon.
            if (this.TrabalhoSelecionado != null)
                ((PolygonShape)shapeContornoDoTalhao).Polygons.Add(this.TrabalhoSelecionado.Contorno.ToDegreePolygon());

            // The application configuration loads first because CarregarDispositivoControlando
            // reads its ConfiguracaoPadrao; if it fails, initialization stops here with no bus
            // handlers registered and no sensor command sent.
            if (!await this.CarregarDispositivoAplicativo())
                return;

            // The results of these two loads are not checked, so initialization goes on even when
            // either one showed an error.
            await this.CarregarDispositivoAplicando();
            await this.CarregarDispositivoControlando();

            // Disposes registrations from an earlier initialization, so calling
            // InicializarControlador again does not leave duplicate handlers.
            if (this.eventosAssinados != null)
            {
                this.eventosAssinados.Dispose();
            }

            // Registered after the loads, so the handlers compare incoming identities against
            // fields those loads have filled; each handler reloads all three configurations.
            this.eventosAssinados = new DisposableContainer(
                this.bus.RegisterEventHandler(new TransientEventMessageHandler<DispositivoControlandoAlterado>(this.DispositivoControlandoAlterado)),
                this.bus.RegisterEventHandler(new TransientEventMessageHandler<DispositivoAplicativoAlterado>(this.DispositivoAplicativoAlterado)),
                this.bus.RegisterEventHandler(new TransientEventMessageHandler<DispositivoAplicandoAlterado>(this.DispositivoAplicandoAlterado)));

            // Enables the simulated precise position sensor for this device; Dispose sends the
            // same command with the second argument false.
            AvisosComponenteSimulado avisosComponenteSimulado = await this.bus.Send(
                        new AlterarSensorPosicaoPrecisoFligthGear(
                            sessaoDoDispositivo.Identidade.IdentidadeDispositivo,
                            true,
                            "127.0.0.1",
                            true));

            // Any warning other than Nenhum counts as failure and only shows a message; the method
            // still completes normally.
            if (avisosComponenteSimulado != AvisosComponenteSimulado.Nenhum)
            {
                await this.messageDialog.ShowAsync("Erro ao iniciar sensor de posição preciso");
            }
            
        }

        /// <summary>
        /// Método para Iniciar e Parar o controlador.
        /// </summary>
        /// <returns>Tarefa de progresso.</returns>
        public async Task InicarPararSimulacao()
        {
            // Operando false selects start and true selects stop; for example, with Operando false
            // and IniciarSimulacao returning true, Operando ends true.
            if (!this.Operando)
            {
                if (await this.IniciarSimulacao() == false)
                {
                    return;
                }
            }
            else
            {
                // When stopping fails, the method returns here and Operando stays true, so the
                // next call tries to stop again.
                if (await this.FinalizarSimulacao() == false)
                {
                    return;
                }
            }

            // Reached only after the chosen step succeeded, so Operando always reflects the last
            // successful start or stop.
            this.Operando = !this.Operando;
        }

        /// <summary>
        /// Libera os recurso usados. 
        /// </summary>
        public void Dispose()
        {
            // Because Dispose(bool) is async void, this call can return before the sensor command
            // completes and before the bus handlers are released.
            this.Dispose(true);
        }

        /// <summary>
        /// Libera recursos.
        /// </summary>
        /// <param name="disposing">Se o metodo esta sendo solicitado.</param>
        [SuppressMessage("Style", "IDE1005:Delegar para propriedades condicionais", Justification = "Mais simples e mais facil de ler com If-Else.", MessageId = "null")]
        protected override async void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                // Marked first, so a second Dispose call during the await below finds the flag set
                // and does nothing.
                this.disposed = true;

                // The sensor command is sent only when InicializarControlador stored a session;
                // its warning result is not checked.
                if (this.sessaoDoDispositivo != null)
                {
                    AvisosComponenteSimulado avisosComponenteSimulado =  await this.bus.Send(
                                new AlterarSensorPosicaoPrecisoFligthGear(
                                    this.sessaoDoDispositivo.Identidade.IdentidadeDispositivo,
                                    false,
                                    "127.0.0.1",
                                    true));
                }

                // Releases the three bus registrations; the null check covers a controller that
                // never reached the registration step.
                this.eventosAssinados?.Dispose();
            }
        }

        /// <summary>
        /// Refreshes TrabalhoSelecionado with the same query as initialization but without a
        /// message on failure; it reads sessaoDoDispositivo unguarded.
        /// </summary>
        private async Task TaskBtnTrabalho()
        {
            if (!this.preferencesStorage.FileExists())
            {
                await this.preferencesStorage.WriteFileAsync(new ConfiguracoesDispositivo());
            }

            Result<Trabalho, AvisosTrabalho> resultadoObterTrabalho = await this.bus.Send(
                                  new ObterTrabalho(
                                              this.sessaoDoDispositivo.Identidade.IdentidadeDispositivo,
                                              this.sessaoDoDispositivo.IdentidadeTrabalho));

            // The warnings are discarded, so a failed lookup leaves TrabalhoSelecionado unchanged
            // without telling the user.
            if (resultadoObterTrabalho.TryGetValue(out Trabalho trabalhoObtido,out _))
            {
                this.TrabalhoSelecionado = trabalhoObtido;
            }
        }

        /// <summary>
        /// A change to any of the three configurations reloads all three, but only when the
        /// notification's identity matches the loaded field; other devices' notifications are
        /// ignored.
        /// </summary>
        private async Task DispositivoAplicativoAlterado(DispositivoAplicativoAlterado notification, CancellationToken cancellationToken)
        {
            if (notification != null && notification.DispositivoAplicativo.Identidade == this.dispositivoAplicativo.Identidade)
            {
                await this.RecarregarDados();
            }
        }

        private async Task DispositivoAplicandoAlterado(DispositivoAplicandoAlterado notification, CancellationToken cancellationToken)
        {
            if (notification != null && notification.DispositivoAplicando.Identidade == this.dispositivoAplicando.Identidade)
            {
                await this.RecarregarDados();
            }
        }

        private async Task DispositivoControlandoAlterado(DispositivoControlandoAlterado notification, CancellationToken cancellationToken)
        {
            if (notification != null && notification.DispositivoControlando.Identidade == this.dispositivoControlando.Identidade)
            {
                await this.RecarregarDados();
            }
        }

        /// <summary>
        /// Same order and early exit as initialization: application first, then applying and
        /// controlling, whose results are ignored.
        /// </summary>
        private async Task RecarregarDados()
        {
            if (!await this.CarregarDispositivoAplicativo())
                return;

            await this.CarregarDispositivoAplicando();
            await this.CarregarDispositivoControlando();
        }

        /// <summary>
        /// First tries to fetch the existing configuration by an identity made of the device and
        /// the TesteFlightGear application; on any failure it falls back to ObterOuInicializar, and
        /// only a second failure shows a message and returns false.
        /// </summary>
        private async Task<bool> CarregarDispositivoAplicativo()
        {
            Result<DispositivoAplicativo<ParametrosAplicativoFlightGearTeste>, AvisosDispositivoAplicativo> resultadoObterApenasDispositivoAplicativo =
                  await RepositorioDispositivoAplicativo.ObterApenas<ParametrosAplicativoFlightGearTeste>(
                          this.bus,
                          this.sessaoDoDispositivo.Identidade.IdentidadeDispositivo,
                          new IdentidadeDispositivoAplicativo(
                              this.sessaoDoDispositivo.Identidade.IdentidadeDispositivo,
                              FabricaIdentidadeAplicativo.TesteFlightGear));

            // The out target is the field itself, so a successful lookup stores the raw object
            // directly in dispositivoAplicativo.
            if (!resultadoObterApenasDispositivoAplicativo.TryGetValue(
                out this.dispositivoAplicativo,
                out AvisosDispositivoAplicativo avisosDispositivoAplicativo))
            {
                Result<DispositivoAplicativo<ParametrosAplicativoFlightGearTeste>, AvisosDispositivoAplicativo> resultadoObterOuInicializarDispositivoAplicativo =
                    await RepositorioDispositivoAplicativoFlightGearTeste.ObterOuInicializar(
                        this.bus,
                        this.sessaoDoDispositivo.Identidade.IdentidadeDispositivo,
                        this.sessaoDoDispositivo.Identidade.IdentidadeDispositivo);

                if (!resultadoObterOuInicializarDispositivoAplicativo.TryGetValue(
                        out this.dispositivoAplicativo,
                        out avisosDispositivoAplicativo))
                {
                    await this.messageDialog.ShowAsync($"Erro ao obter dispositivo aplicando: {avisosDispositivoAplicativo}");
                    return false;
                }
            }

            // Only a clone is published, so edits made through the bound property do not touch the
            // field instance used for identity checks.
            this.DispositivoAplicativo = this.dispositivoAplicativo.Clone();

            return true;
        }

        /// <summary>
        /// Same fetch-then-create pattern as CarregarDispositivoAplicativo, with an identity made
        /// of the device and the Teste application type.
        /// </summary>
        private async Task<bool> CarregarDispositivoAplicando()
        {
            Result<DispositivoAplicando<
                    MetasSensorTeste,
                    MetasAlarmeTeste,
                    MetasIndicadorTeste,
                    ParametroTipoAplicacaoTeste>, AvisosDispositivoAplicando> resultadoObterApenasDispositivoAplicando =
                  await RepositorioDispositivoAplicando.ObterApenas<
                          MetasSensorTeste,
                          MetasAlarmeTeste,
                          MetasIndicadorTeste,
                          ParametroTipoAplicacaoTeste>(
                          this.bus,
                          this.sessaoDoDispositivo.Identidade.IdentidadeDispositivo,
                          new IdentidadeDispositivoAplicando(
                              this.sessaoDoDispositivo.Identidade.IdentidadeDispositivo,
                              FabricaIdentidadeTipoAplicacao.Teste));

            // Any failure, whatever the warning, falls back to ObterOuInicializar; the controlling
            // load instead creates only on NaoEncontrado.
            if (!resultadoObterApenasDispositivoAplicando.TryGetValue(
                out this.dispositivoAplicando,
                out AvisosDispositivoAplicando avisosDispositivoAplicando))
            {
                Result<DispositivoAplicando<
                        MetasSensorTeste,
                        MetasAlarmeTeste,
                        MetasIndicadorTeste,
                        ParametroTipoAplicacaoTeste>, AvisosDispositivoAplicando> resultadoObterOuInicializarDispositivoAplicando =
                    await RepositorioDispositivoAplicandoTeste.ObterOuInicializar(
                        this.bus,
                        this.sessaoDoDispositivo.Identidade.IdentidadeDispositivo,
                        this.sessaoDoDispositivo.Identidade.IdentidadeDispositivo);

                if (!resultadoObterOuInicializarDispositivoAplicando.TryGetValue(
                        out this.dispositivoAplicando,
                        out avisosDispositivoAplicando))
                {
                    await this.messageDialog.ShowAsync($"Erro ao obter dispositivo aplicando: {avisosDispositivoAplicando}");
                    return false;
                }
            }

            this.DispositivoAplicando = this.dispositivoAplicando.Clone();

            return true;
        }

        /// <summary>
        /// Maps the application's ConfiguracaoPadrao.Valor to a controller type, builds the
        /// controlling identity from it, then fetches the configuration or creates it when not
        /// found, and finally fills the width and GPS offset properties from the first section.
        /// </summary>
        private async Task<bool> CarregarDispositivoControlando()
        {
            // Starts at zero, so a Valor outside 0 to 3 matches no branch and keeps this value.
            IdentidadeTipoControladorTeste identidadeTipoControlador = 0;

            //0: controlador de dose
            //1: controlador de taxa de dose
            //2: controlador de taxa de dose pressão
            //3: pressão

            if (this.dispositivoAplicativo.ConfiguracaoPadrao.Valor == 0) //dose
            {
                // Example: Valor 0 selects CalculoVelocidadeMaximaEVazao; Valor 1 selects
                // ToleranciaDerivativa; Valor 2 or 3 both select
                // VelociadadeCorrenteDosagemEsperada.
                identidadeTipoControlador = IdentidadeTipoControladorTeste.CalculoVelocidadeMaximaEVazao;
            }
            else if (this.dispositivoAplicativo.ConfiguracaoPadrao.Valor == 1) //taxa
            {
                identidadeTipoControlador = IdentidadeTipoControladorTeste.ToleranciaDerivativa;
            }
            else if (this.dispositivoAplicativo.ConfiguracaoPadrao.Valor == 3 ||
                     this.dispositivoAplicativo.ConfiguracaoPadrao.Valor == 2) //dosePressao ou pressao
            {
                identidadeTipoControlador = IdentidadeTipoControladorTeste.VelociadadeCorrenteDosagemEsperada;
            }


            // The identity combines the device with a controller type made of the Teste
            // application type and the selected enum value cast to byte.
            IdentidadeDispositivoControlando identidadeDispositivoControlando = new IdentidadeDispositivoControlando(this.sessaoDoDispositivo.Identidade.IdentidadeDispositivo,
                                                                                                new IdentidadeTipoControlador(
                                                                                                    FabricaIdentidadeTipoAplicacao.Teste,
                                                                                                    (byte)identidadeTipoControlador));
            

            Result<DispositivoControlando<ParametroTipoAplicacaoTeste>, AvisosDispositivoControlando> resultadoObterApenasDispositivoControlando =
                      await RepositorioDispositivoControlando.ObterApenas<ParametroTipoAplicacaoTeste>(
                              this.bus,
                              this.sessaoDoDispositivo.Identidade.IdentidadeDispositivo,
                              identidadeDispositivoControlando);

            if (!resultadoObterApenasDispositivoControlando.TryGetValue(
                out this.dispositivoControlando,
                out AvisosDispositivoControlando avisosDispositivoControlando))
            {
                // Only NaoEncontrado leads to creation; any other warning shows a message and
                // returns false without trying to create.
                if (avisosDispositivoControlando == AvisosDispositivoControlando.NaoEncontrado)
                {
                    // Creates the configuration with the selected controller type and a single
                    // section one metre wide.
                    Result<DispositivoControlando<ParametroTipoAplicacaoTeste>, AvisosDispositivoControlando> resultadoObterOuInicializarDispositivoControlando =
                            await RepositorioDispositivoControlandoTeste.ObterOuInicializar(
                                this.bus,
                                this.sessaoDoDispositivo.Identidade.IdentidadeDispositivo,
                                this.sessaoDoDispositivo.Identidade.IdentidadeDispositivo,
                                identidadeTipoControlador,
                                new Metre[] { new Metre(1d) });

                    if (!resultadoObterOuInicializarDispositivoControlando.TryGetValue(
                            out this.dispositivoControlando,
                            out avisosDispositivoControlando))
                    {
                        await this.messageDialog.ShowAsync($"Erro ao obter dispositivo controlando: {avisosDispositivoControlando}");
                        return false;
                    }
                }
                else
                {
                    await this.messageDialog.ShowAsync($"Erro ao obter dispositivo controlando: {avisosDispositivoControlando}");
                    return false;
                }
            }

            // The following defaults are written to the clone only, not to the
            // dispositivoControlando field.
            this.DispositivoControlando = this.dispositivoControlando.Clone();

            

            // Missing minimum or maximum speeds are set to 0 km/h so later readers of the clone
            // find a value.
            if (!this.DispositivoControlando.Parametros.VelocidadeMinima.HasValue)
                this.DispositivoControlando.Parametros.VelocidadeMinima = new KilometrePerHour(0f);

            if (!this.DispositivoControlando.Parametros.VelocidadeMaxima.HasValue)
                this.DispositivoControlando.Parametros.VelocidadeMaxima = new KilometrePerHour(0f);

            // Only the first section supplies width and offsets; with no sections the properties
            // keep their values from an earlier load.
            if (this.DispositivoControlando.Secoes.Count > 0)
            {
                this.LarguraDeAplicacao = this.DispositivoControlando.Secoes[0].Largura;
                this.DeslocamentoXGps = this.DispositivoControlando.Secoes[0].Deslocamento.X;
                this.DeslocamentoYGps = this.DispositivoControlando.Secoes[0].Deslocamento.Y;
            }

            // These checks read the backing fields after the copy above; for example, a first load
            // with no sections leaves width at default and it becomes 1 m, while both offsets
            // become 0 m.
            if(this.larguraDeAplicacao == default(Metre))
                this.LarguraDeAplicacao = new Metre(1f);

            if (this.deslocamentoXGps == default(Metre))
                this.DeslocamentoXGps = new Metre(0f);

            if (this.deslocamentoYGps == default(Metre))
                this.DeslocamentoYGps = new Metre(0f);

            return true;
        }


        /// <summary>
        /// Yields once and always reports success, so starting only flips Operando in
        /// InicarPararSimulacao.
        /// </summary>
        private async Task<bool> IniciarSimulacao()
        {

            await Task.Yield();
            return true;
        }

        /// <summary>
        /// Sends AlterarStatusControlador with false for the embedded controller, then
        /// FinalizarControlador; the second command is sent only if the first returned Nenhum, and
        /// any other warning shows a message and returns false.
        /// </summary>
        private async Task<bool> FinalizarSimulacao()
        {
            AlterarStatusControlador comandoAlterarStatusControlador = new AlterarStatusControlador(
                this.sessaoDoDispositivo.Identidade.IdentidadeDispositivo,
                this.dispositivoControlando.Identidade,
                false,
                LocalControlador.Embarcado);

            AvisosControlador avisosControlador = await this.bus.Send(comandoAlterarStatusControlador);

            if (avisosControlador != AvisosControlador.Nenhum)
            {
                await this.messageDialog.ShowAsync($"Não foi possível alterar o status do controlador: {avisosControlador}");
                return false;
            }

            FinalizarControlador comandoFinalizarControlador = new FinalizarControlador(
                this.sessaoDoDispositivo.Identidade.IdentidadeDispositivo,
                this.dispositivoControlando.Identidade);

            avisosControlador = await this.bus.Send(comandoFinalizarControlador);

            if (avisosControlador != AvisosControlador.Nenhum)
            {
                await this.messageDialog.ShowAsync($"Não foi possível finalizar controlador: {avisosControlador}");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Keeps the eight per-device collection handlers in step with the monitor's device list:
        /// attached on Add, detached on Remove and Reset; other actions change no subscriptions.
        /// </summary>
        private void DispositivosTrabalhandoPorAplicacao_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var item in e.NewItems)
                {
                    if (item is DispositivoTrabalhandoPorAplicacao dtpa)
                    {
                        dtpa.ColecaoApontamentoAlarme.Alarmes.CollectionChanged += this.Alarmes_CollectionChanged;

                        dtpa.ColecaoApontamentoAlarmeResumido.Alarmes.CollectionChanged += this.AlarmesResumidos_CollectionChanged;

                        dtpa.ColecaoTelemetriaPontual.Telemetrias.CollectionChanged += this.TelemetriasPotuais_CollectionChanged;

                        dtpa.ColecaoTelemetriaPontualResumida.Telemetrias.CollectionChanged += this.TelemetriasPotuaisResumidas_CollectionChanged;

                        dtpa.ColecaoTelemetriaIntermitente.Telemetrias.CollectionChanged += this.TelemetriasIntermitentes_CollectionChanged;

                        dtpa.ColecaoTelemetriaIntermitenteResumida.Telemetrias.CollectionChanged += this.TelemetriasIntermitentesResumidas_CollectionChanged;

                        dtpa.ColecaoTelemetriaContinua.Telemetrias.CollectionChanged += this.TelemetriasContinuas_CollectionChanged;

                        dtpa.ColecaoTelemetriaContinuaResumida.Telemetrias.CollectionChanged += this.TelemetriasContinuasResumidas_CollectionChanged;
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (var item in e.OldItems)
                {
                    if (item is DispositivoTrabalhandoPorAplicacao dtpa)
                    {
                        dtpa.ColecaoApontamentoAlarme.Alarmes.CollectionChanged -= this.Alarmes_CollectionChanged;

                        dtpa.ColecaoApontamentoAlarmeResumido.Alarmes.CollectionChanged -= this.AlarmesResumidos_CollectionChanged;

                        dtpa.ColecaoTelemetriaPontual.Telemetrias.CollectionChanged -= this.TelemetriasPotuais_CollectionChanged;

                        dtpa.ColecaoTelemetriaPontualResumida.Telemetrias.CollectionChanged -= this.TelemetriasPotuaisResumidas_CollectionChanged;

                        dtpa.ColecaoTelemetriaIntermitente.Telemetrias.CollectionChanged -= this.TelemetriasIntermitentes_CollectionChanged;

                        dtpa.ColecaoTelemetriaIntermitenteResumida.Telemetrias.CollectionChanged -= this.TelemetriasIntermitentesResumidas_CollectionChanged;

                        dtpa.ColecaoTelemetriaContinua.Telemetrias.CollectionChanged -= this.TelemetriasContinuas_CollectionChanged;

                        dtpa.ColecaoTelemetriaContinuaResumida.Telemetrias.CollectionChanged -= this.TelemetriasContinuasResumidas_CollectionChanged;
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // Falls back to an empty array when OldItems is null, as it is for a Reset raised
                // by ObservableCollection.Clear.
                foreach (var item in e.OldItems ?? Array.Empty<object>())
                {
                    if (item is DispositivoTrabalhandoPorAplicacao dtpa)
                    {
                        dtpa.ColecaoApontamentoAlarme.Alarmes.CollectionChanged -= this.Alarmes_CollectionChanged;

                        dtpa.ColecaoApontamentoAlarmeResumido.Alarmes.CollectionChanged -= this.AlarmesResumidos_CollectionChanged;

                        dtpa.ColecaoTelemetriaPontual.Telemetrias.CollectionChanged -= this.TelemetriasPotuais_CollectionChanged;

                        dtpa.ColecaoTelemetriaPontualResumida.Telemetrias.CollectionChanged -= this.TelemetriasPotuaisResumidas_CollectionChanged;

                        dtpa.ColecaoTelemetriaIntermitente.Telemetrias.CollectionChanged -= this.TelemetriasIntermitentes_CollectionChanged;

                        dtpa.ColecaoTelemetriaIntermitenteResumida.Telemetrias.CollectionChanged -= this.TelemetriasIntermitentesResumidas_CollectionChanged;

                        dtpa.ColecaoTelemetriaContinua.Telemetrias.CollectionChanged -= this.TelemetriasContinuas_CollectionChanged;

                        dtpa.ColecaoTelemetriaContinuaResumida.Telemetrias.CollectionChanged -= this.TelemetriasContinuasResumidas_CollectionChanged;
                    }
                }
            }
        }

        private void Alarmes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }

        private void AlarmesResumidos_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }

        private void TelemetriasPotuais_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }

        private void TelemetriasPotuaisResumidas_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }

        private void TelemetriasIntermitentes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }

        private void TelemetriasIntermitentesResumidas_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Posts e.NewItems to the synchronization context; for actions without new items the state
        /// is null, the IList check fails and nothing is added. Only TelemetriaContinuaGeometria
        /// items contribute their geometry.
        /// </summary>
        private void TelemetriasContinuas_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {            
            this.synchronizationContext.Post(
                parameter =>
                {
                    if (parameter is System.Collections.IList items)
                    {
                        foreach (var item in items)
                        {
                            if (item is TelemetriaContinuaGeometria telemetriaContinua)
                            {
                                TelemetriasContinuas.Add(telemetriaContinua.Geometria);
                            }
                        }
                    }
                }, e.NewItems);
        }

        /// <summary>
        /// Same posting as the non-summarized handler, but for TelemetriaContinuaResumidaGeometria
        /// items; both kinds feed the same TelemetriasContinuas collection.
        /// </summary>
        private void TelemetriasContinuasResumidas_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.synchronizationContext.Post(
                parameter =>
                {
                    if (parameter is System.Collections.IList items)
                    {
                        foreach (var item in items)
                        {
                            if (item is TelemetriaContinuaResumidaGeometria telemetriaContinua)
                            {
                                TelemetriasContinuas.Add(telemetriaContinua.Geometria);
                            }
                        }
                    }
                }, e.NewItems);
        }
    }
}
