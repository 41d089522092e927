/*
 * Presents one fertilizer job report by turning controller state and bus query results into
 * bindable collections. The injected ConfiguracaoFertil is the shared state: the map outline, the
 * indicator and sensor lists, and every telemetry query read from it, mostly through its
 * ModeloAplicacaoControladorFertil and the selected job. Changes on that model's Indicadores and
 * Sensores objects come back as change notices for the matching list properties, so views re-read
 * them. The Obter* methods query the Bus for the selected job and refill the telemetry collections
 * in place, while the Lista* methods fill four chart series with fixed values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia.Operacao;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Framework.Modelo.Consulta;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasContinua;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasContinuaResumida;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasIntermitente;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasIntermitenteResumida;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasPontual;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasPontualResumida;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasContinuaResumida;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasContinuaResumida.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasIntermitente;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasIntermitente.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasIntermitenteResumida;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasIntermitenteResumida.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasPontual;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasPontual.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasPontualResumida;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasPontualResumida.Dados;
using Solribex.Mathematics.Model.Drawing;
using Solribex.Mathematics.Model.GeoMapping;
using Solribex.Mathematics.Model.Dimensions.Length;
using Solribex.Maquina.Mensagens.ModuloCapacidade.TrabalhosPorAplicacao.Dados;
using Solribex.Presentation.View.Components.Seletor;



namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia
{
    /// <summary>
    /// View model for the report's central content; it raises PropertyChanged for its own setters
    /// and for changes forwarded from the controller model.
    /// </summary>
    public class ConteudoCentralRelatorioFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuiaViewModel :
        IModeloApresentacaoConteudoPrincipal, INotifyPropertyChanged
    {
        /// <summary>
        /// Message bus that the telemetry loaders send their queries through, one awaited reply per
        /// call.
        /// </summary>
        private readonly Bus bus;

        /// <summary>
        /// Chart series of (label, value, colour) tuples; each stays empty until its matching
        /// Lista* method fills it.
        /// </summary>
        public ObservableCollection<Tuple<string, float, Color>> RendimentoEfetivoGeral { get; } = new();
        public ObservableCollection<Tuple<string, float, Color>> RendimentoGlobalEfetivo { get; } = new();
        public ObservableCollection<Tuple<string, float, Color>> TempoLinhaSelecionada { get; } = new();
        public ObservableCollection<Tuple<string, float, Color>> TempoOperacionalVeiculo { get; } = new();

        /// <summary>
        /// Needs a non-null configuracaoFertil: the setter runs first, then the next two lines
        /// dereference the controller model to subscribe to its Indicadores and Sensores objects.
        /// </summary>
        public ConteudoCentralRelatorioFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuiaViewModel(Bus bus, ConfiguracaoFertil configuracaoFertil)
        {
            this.bus = bus;
            // Goes through the property, not the field, so the setter's change notices also run
            // here; there are no subscribers yet at construction.
            ConfiguracaoFertil = configuracaoFertil;
            ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Indicadores.PropertyChanged += Indicadores_PropertyChanged;
            ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Sensores.PropertyChanged += Sensores_PropertyChanged;
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        private ConfiguracaoFertil configuracaoFertil;
        public ConfiguracaoFertil ConfiguracaoFertil
        {
            get => configuracaoFertil;
            set
            {
                // Skips notices when the same configuration is assigned again.
                if (!Equals(configuracaoFertil, value))
                {
                    configuracaoFertil = value;
                    // The map, indicator and sensor getters all read from the configuration, so
                    // each is announced along with the configuration so bindings re-read them.
                    RaisePropertyChanged(nameof(ShapeMapKdTree));
                    RaisePropertyChanged(nameof(Indicadores));
                    RaisePropertyChanged(nameof(Sensores));
                    RaisePropertyChanged(nameof(ConfiguracaoFertil));
                }
            }
        }

        /// <summary>
        /// Independent flag that starts true; nothing in this class keeps it the opposite of
        /// MenuVistaFecha.
        /// </summary>
        private bool menuVistaAbre = true;
        public bool MenuVistaAbre
        {
            get => menuVistaAbre;
            set
            {
                if (menuVistaAbre != value)
                {
                    menuVistaAbre = value;
                    RaisePropertyChanged(nameof(MenuVistaAbre));
                }
            }
        }

        /// <summary>
        /// Starts false and changes only through its setter, which raises a notice only when the
        /// value actually changes.
        /// </summary>
        private bool menuVistaFecha = false;
        public bool MenuVistaFecha
        {
            get => menuVistaFecha;
            set
            {
                if (menuVistaFecha != value)
                {
                    menuVistaFecha = value;
                    RaisePropertyChanged(nameof(MenuVistaFecha));
                }
            }
        }

        /// <summary>
        /// Each read builds a new map, so two reads never return the same instance; null means no
        /// job is selected.
        /// </summary>
        public ShapeMap? ShapeMapKdTree
        {
            get
            {
                AbrirRelatorioControladorGuia();
                if (ConfiguracaoFertil.ModeloAplicacaoControladorFertil.TrabalhoSelecionado is not null)
                {
                    // The map gets a single polygon shape holding the selected job's outline after
                    // ToDegreePolygon conversion.
                    var shapeMap = new ShapeMap(ShapeType.PolygonShape);
                    var polyShape = shapeMap.NewShape();
                    // The code relies on NewShape returning a PolygonShape for a map of
                    // ShapeType.PolygonShape, which the null-forgiving cast on the next line
                    // assumes.
                    shapeMap.Shapes.Add(polyShape);
                    (polyShape as PolygonShape)!.Polygons.Add(ConfiguracaoFertil.ModeloAplicacaoControladorFertil.TrabalhoSelecionado.Contorno.ToDegreePolygon());
                    return shapeMap;
                }
                else return null;
            }
        }

        /// <summary>
        /// Loaders clear and add to the existing instance, so bindings see CollectionChanged; the
        /// internal setter is only for swapping the whole collection, which raises PropertyChanged.
        /// </summary>
        private ObservableCollection<ColecaoTelemetriaContinua> telemetriasContinuas = new ObservableCollection<ColecaoTelemetriaContinua>();
        public ObservableCollection<ColecaoTelemetriaContinua> TelemetriasContinuas
        {
            get => telemetriasContinuas;
            internal set
            {
                // Equals on two collections compares references, so a notice is raised only when a
                // different instance is assigned.
                if (!Equals(TelemetriasContinuas, value))
                {
                    telemetriasContinuas = value;
                    RaisePropertyChanged(nameof(TelemetriasContinuas));
                }
            }
        }

        /// <summary>
        /// Filled by ObterTelemetriasContinuasResumidas with at most one element that wraps the
        /// whole query result.
        /// </summary>
        private ObservableCollection<ColecaoTelemetriaContinuaResumida> telemetriasContinuasResumidas = new ObservableCollection<ColecaoTelemetriaContinuaResumida>();
        public ObservableCollection<ColecaoTelemetriaContinuaResumida> TelemetriasContinuasResumidas
        {
            get => telemetriasContinuasResumidas;
            internal set
            {
                if (!Equals(TelemetriasContinuasResumidas, value))
                {
                    telemetriasContinuasResumidas = value;
                    RaisePropertyChanged(nameof(TelemetriasContinuasResumidas));
                }
            }
        }

        /// <summary>
        /// Declared nullable, yet ObterTelemetriasIntermitentes calls Clear on it without a null
        /// check, so it must hold a collection before that loader runs.
        /// </summary>
        private ObservableCollection<ColecaoTelemetriaIntermitente>? telemetriasIntermitentes = new ObservableCollection<ColecaoTelemetriaIntermitente>();
        public ObservableCollection<ColecaoTelemetriaIntermitente>? TelemetriasIntermitentes
        {
            get => telemetriasIntermitentes;
            internal set
            {
                if (!Equals(TelemetriasIntermitentes, value))
                {
                    telemetriasIntermitentes = value;
                    RaisePropertyChanged(nameof(TelemetriasIntermitentes));
                }
            }
        }

        /// <summary>
        /// Same rule as the other nullable telemetry collections: its loader clears it directly, so
        /// it must not be null when loading.
        /// </summary>
        private ObservableCollection<ColecaoTelemetriaIntermitenteResumida>? telemetriasIntermitentesResumidas = new ObservableCollection<ColecaoTelemetriaIntermitenteResumida>();
        public ObservableCollection<ColecaoTelemetriaIntermitenteResumida>? TelemetriasIntermitentesResumidas
        {
            get => telemetriasIntermitentesResumidas;
            internal set
            {
                if (!Equals(TelemetriasIntermitentesResumidas, value))
                {
                    telemetriasIntermitentesResumidas = value;
                    RaisePropertyChanged(nameof(TelemetriasIntermitentesResumidas));
                }
            }
        }

        /// <summary>
        /// Refilled by ObterTelemetriasPontuais; after a successful reply it holds zero or one
        /// element.
        /// </summary>
        private ObservableCollection<ColecaoTelemetriaPontual>? telemetriasPontuais = new ObservableCollection<ColecaoTelemetriaPontual>();
        public ObservableCollection<ColecaoTelemetriaPontual>? TelemetriasPontuais
        {
            get => telemetriasPontuais;
            internal set
            {
                if (!Equals(TelemetriasPontuais, value))
                {
                    telemetriasPontuais = value;
                    RaisePropertyChanged(nameof(TelemetriasPontuais));
                }
            }
        }

        /// <summary>
        /// Refilled by ObterTelemetriasPontuaisResumidas, which clears it without a null check.
        /// </summary>
        private ObservableCollection<ColecaoTelemetriaPontualResumida>? telemetriasPontuaisResumidas = new ObservableCollection<ColecaoTelemetriaPontualResumida>();
        public ObservableCollection<ColecaoTelemetriaPontualResumida>? TelemetriasPontuaisResumidas
        {
            get => telemetriasPontuaisResumidas;
            internal set
            {
                if (!Equals(TelemetriasPontuaisResumidas, value))
                {
                    telemetriasPontuaisResumidas = value;
                    RaisePropertyChanged(nameof(TelemetriasPontuaisResumidas));
                }
            }
        }

        /// <summary>
        /// Each read returns a new, empty collection, so bindings always see zero alarms.
        /// </summary>
        public System.Collections.ObjectModel.Collection<BibliotecaAlarme> Alarmes
        {
            get
            {
                return new System.Collections.ObjectModel.Collection<BibliotecaAlarme>();
            }
        }

        /// <summary>
        /// Rebuilt on every read by reflection over every public property of the controller model's
        /// Indicadores object, one Indicador per property in GetProperties order.
        /// </summary>
        public System.Collections.ObjectModel.Collection<Indicador> Indicadores
        {
            get
            {
                var valorIndicador = ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Indicadores;
                var type = valorIndicador.GetType();
                IList<PropertyInfo> props = [.. type.GetProperties()];
                var listaIndicadores = new System.Collections.ObjectModel.Collection<Indicador>();

                foreach (var prop in props)
                {
                    // A null property value becomes "0"; otherwise ToString is used, so a property
                    // holding 3 yields Indicador(name, "3"). GetValue runs twice, once for the
                    // null test and once for the text.
                    listaIndicadores.Add(new Indicador(prop.Name, prop.GetValue(valorIndicador, null) is null ? "0" : prop.GetValue(valorIndicador, null).ToString()));
                }
                return listaIndicadores;
            }
        }

        /// <summary>
        /// Built the same way as Indicadores, from the public properties of the controller model's
        /// Sensores object; it is read again whenever Sensores_PropertyChanged raises its notice.
        /// </summary>
        public System.Collections.ObjectModel.Collection<Sensor> Sensores
        {
            get
            {
                var valorSensor = ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Sensores;
                var type = valorSensor.GetType();
                IList<PropertyInfo> props = [.. type.GetProperties()];
                var listaSensores = new System.Collections.ObjectModel.Collection<Sensor>();

                foreach (var prop in props)
                {
                    // Null values are shown as "0", so a missing reading and a real zero read the
                    // same in the list.
                    listaSensores.Add(new Sensor(prop.Name, prop.GetValue(valorSensor, null) is null ? "0" : prop.GetValue(valorSensor, null).ToString()));
                }
                return listaSensores;
            }
        }

        public void ListaRendimentoEfetivoGeral()
        {
            // Clearing first means repeated calls replace the two points instead of appending
            // duplicates.
            RendimentoEfetivoGeral.Clear();
            RendimentoEfetivoGeral.Add(new Tuple<string, float, Color>("Efetivo", 150, new Color(0, 124, 116)));
            RendimentoEfetivoGeral.Add(new Tuple<string, float, Color>("Geral", 456, new Color(161, 107, 0)));
        }

        public void ListaRendimentoGlobalEfetivo()
        {
            // Fixed two-point series: Global at 115 and Efetivo at 320, each with its own RGB
            // colour.
            RendimentoGlobalEfetivo.Clear();
            RendimentoGlobalEfetivo.Add(new Tuple<string, float, Color>("Global", 115, new Color(0, 124, 116)));
            RendimentoGlobalEfetivo.Add(new Tuple<string, float, Color>("Efetivo", 320, new Color(0, 35, 161)));
        }

        public void ListaTempoLinhaSelecionada()
        {
            // Three fixed points whose values sum to 21 (10 + 8 + 3), so a pie chart shows them as
            // shares of 21.
            TempoLinhaSelecionada.Clear();
            TempoLinhaSelecionada.Add(new Tuple<string, float, Color>("Perto", 10, new Color(128, 0, 128)));
            TempoLinhaSelecionada.Add(new Tuple<string, float, Color>("Próximo", 8, new Color(183, 65, 183)));
            TempoLinhaSelecionada.Add(new Tuple<string, float, Color>("Longe", 3, new Color(238, 130, 238)));
        }

        public void ListaTempoOperacionalVeiculo()
        {
            // Fixed values 10, 3 and 5 sum to 18, so Trabalhando takes 10/18 of a proportional
            // chart.
            TempoOperacionalVeiculo.Clear();
            TempoOperacionalVeiculo.Add(new Tuple<string, float, Color>("Trabalhando", 10, new Color(120, 151, 32)));
            TempoOperacionalVeiculo.Add(new Tuple<string, float, Color>("Translado", 3, new Color(246, 165, 0)));
            TempoOperacionalVeiculo.Add(new Tuple<string, float, Color>("Parado", 5, new Color(179, 9, 16)));
        }

        /// <summary>
        /// Awaits an empty task and returns false, the value the other loaders use for no error; no
        /// collection changes.
        /// </summary>
        public async Task<bool> ObterTelemetriasContinuas()
        {
            await Task.Run(() => { });
            return false;
        }

        /// <summary>
        /// Returns true only when the bus reply is an error; false means success or that no job was
        /// selected, in which case nothing is sent or cleared.
        /// </summary>
        public async Task<bool> ObterTelemetriasContinuasResumidas()
        {
            if (ConfiguracaoFertil.ModeloAplicacaoControladorFertil.TrabalhoSelecionado is not null)
            {
                // The query is keyed by this device's identity plus a job-by-application identity
                // built from the selected job and the controller's application type; every Obter*
                // loader passes the same trailing 0, int.MaxValue, false arguments.
                var comandoObterTelemetrias = new Maquina.Mensagens.ModuloOperacao.TelemetriasContinuaResumida.ObterTodasTelemetriasContinuaResumidaPorTrabalhoPorAplicacao(ConfiguracaoFertil.ModeloAplicacaoControladorFertil.SessaoDoDispositivo.Identidade.IdentidadeDispositivo, new IdentidadeTrabalhoPorAplicacao(ConfiguracaoFertil.ModeloAplicacaoControladorFertil.TrabalhoSelecionado.Identidade, ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Identidade.IdentidadeTipoControlador.IdentidadeTipoAplicacao), 0, int.MaxValue, false);
                var retornoObterTelemetrias = await bus.Send(comandoObterTelemetrias).WithSync();
                if (retornoObterTelemetrias.IsError)
                {
                    // On error the collection keeps its previous contents.
                    return retornoObterTelemetrias.IsError;
                }

                // Unlike the other loaders, clearing happens before the value check, so a reply
                // without a readable value or a null Controlador leaves this collection empty.
                TelemetriasContinuasResumidas.Clear();
                if (retornoObterTelemetrias.TryGetValue(out PaginaResultado<TelemetriaContinuaResumida> paginaResultado, out AvisosTelemetriaContinuaResumida avisoTelemetriasContinuasResumidas)
                    && ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Controlador is not null)
                {
                    // Total working width is the sum of section widths: sections of 3, 3 and 6
                    // give 12, passed as new Metre(12) to the factory for every item.
                    var largura = ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Controlador.ConfiguracaoControlador.SessaoDeTrabalho.Secoes.Select(s => s.Largura.Value).Sum();

                    // All items go into one ColecaoTelemetriaContinuaResumida, so the outer
                    // collection holds one element or, for an empty page, none.
                    if (paginaResultado.Itens.Any())
                        TelemetriasContinuasResumidas
                            .Add(new ColecaoTelemetriaContinuaResumida(paginaResultado.Itens.Span.ToArray().Select(x => FabricaTelemetriaContinuaResumidaGeometrica
                            .CriarTelemetriaContinuaResumidaGeometria(x, new Metre(largura)))
                            .ToList()));
                }
                // Reached only after the early error return, so this returns false.
                return retornoObterTelemetrias.IsError;
            }
            return false;
        }

        public async Task<bool> ObterTelemetriasIntermitentes()
        {
            if (ConfiguracaoFertil.ModeloAplicacaoControladorFertil.TrabalhoSelecionado is not null)
            {
                // Same query shape as the other loaders, for the intermittent telemetry type.
                var comandoObterTelemetrias = new Maquina.Mensagens.ModuloOperacao.TelemetriasIntermitente.ObterTodasTelemetriasIntermitentePorTrabalhoPorAplicacao(ConfiguracaoFertil.ModeloAplicacaoControladorFertil.SessaoDoDispositivo.Identidade.IdentidadeDispositivo, new IdentidadeTrabalhoPorAplicacao(ConfiguracaoFertil.ModeloAplicacaoControladorFertil.TrabalhoSelecionado.Identidade, ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Identidade.IdentidadeTipoControlador.IdentidadeTipoAplicacao), 0, int.MaxValue, false);
                var retornoObterTelemetrias = await bus.Send(comandoObterTelemetrias).WithSync();
                if (retornoObterTelemetrias.IsError)
                {
                    return retornoObterTelemetrias.IsError;
                }
                // Clearing happens only after a readable value, so a non-error reply without one
                // leaves earlier contents in place.
                if (retornoObterTelemetrias.TryGetValue(out PaginaResultado<TelemetriaIntermitente> paginaResultado, out AvisosTelemetriaIntermitente avisoTelemetriasIntermitentes))
                {
                    TelemetriasIntermitentes.Clear();
                    if (paginaResultado.Itens.Any())
                        TelemetriasIntermitentes.Add(new ColecaoTelemetriaIntermitente(paginaResultado.Itens.ToArray()));
                }
                return retornoObterTelemetrias.IsError;
            }
            return false;
        }

        public async Task<bool> ObterTelemetriasIntermitentesResumidas()
        {
            if (ConfiguracaoFertil.ModeloAplicacaoControladorFertil.TrabalhoSelecionado is not null)
            {
                // Same identity pair and arguments as the other loaders, sent for the summarized
                // intermittent type.
                var comandoObterTelemetrias = new Maquina.Mensagens.ModuloOperacao.TelemetriasIntermitenteResumida.ObterTodasTelemetriasIntermitenteResumidaPorTrabalhoPorAplicacao(ConfiguracaoFertil.ModeloAplicacaoControladorFertil.SessaoDoDispositivo.Identidade.IdentidadeDispositivo, new IdentidadeTrabalhoPorAplicacao(ConfiguracaoFertil.ModeloAplicacaoControladorFertil.TrabalhoSelecionado.Identidade, ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Identidade.IdentidadeTipoControlador.IdentidadeTipoAplicacao), 0, int.MaxValue, false);
                var retornoObterTelemetrias = await bus.Send(comandoObterTelemetrias).WithSync();
                if (retornoObterTelemetrias.IsError)
                {
                    return retornoObterTelemetrias.IsError;
                }
                // The warnings out value is not used; only the page feeds the collection.
                if (retornoObterTelemetrias.TryGetValue(out PaginaResultado<TelemetriaIntermitenteResumida> paginaResultado, out AvisosTelemetriaIntermitenteResumida avisoTelemetriasIntermitentesResumidas))
                {
                    TelemetriasIntermitentesResumidas.Clear();
                    if (paginaResultado.Itens.Any())
                        TelemetriasIntermitentesResumidas.Add(new ColecaoTelemetriaIntermitenteResumida(paginaResultado.Itens.ToEnumerable()));
                }
                return retornoObterTelemetrias.IsError;
            }
            return false;
        }

        public async Task<bool> ObterTelemetriasPontuais()
        {
            if (ConfiguracaoFertil.ModeloAplicacaoControladorFertil.TrabalhoSelecionado is not null)
            {
                // Query for point telemetry of the selected job, built with the same identity pair
                // as the other loaders.
                var comandoObterTelemetrias = new Maquina.Mensagens.ModuloOperacao.TelemetriasPontual.ObterTodasTelemetriasPontualPorTrabalhoPorAplicacao(ConfiguracaoFertil.ModeloAplicacaoControladorFertil.SessaoDoDispositivo.Identidade.IdentidadeDispositivo, new IdentidadeTrabalhoPorAplicacao(ConfiguracaoFertil.ModeloAplicacaoControladorFertil.TrabalhoSelecionado.Identidade, ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Identidade.IdentidadeTipoControlador.IdentidadeTipoAplicacao), 0, int.MaxValue, false);
                var retornoObterTelemetrias = await bus.Send(comandoObterTelemetrias).WithSync();
                if (retornoObterTelemetrias.IsError)
                {
                    return retornoObterTelemetrias.IsError;
                }
                // Clears and refills only after the reply yields a page, so an unreadable reply
                // leaves the previous point data.
                if (retornoObterTelemetrias.TryGetValue(out PaginaResultado<TelemetriaPontual> paginaResultado, out AvisosTelemetriaPontual avisoTelemetriasPontuais))
                {
                    TelemetriasPontuais.Clear();
                    if (paginaResultado.Itens.Any())
                        TelemetriasPontuais.Add(new ColecaoTelemetriaPontual(paginaResultado.Itens.ToEnumerable()));
                }
                return retornoObterTelemetrias.IsError;
            }
            return false;
        }

        public async Task<bool> ObterTelemetriasPontuaisResumidas()
        {
            if (ConfiguracaoFertil.ModeloAplicacaoControladorFertil.TrabalhoSelecionado is not null)
            {
                // Query for summarized point telemetry; an error reply returns true before any
                // collection is touched.
                var comandoObterTelemetrias = new Maquina.Mensagens.ModuloOperacao.TelemetriasPontualResumida.ObterTodasTelemetriasPontualResumidaPorTrabalhoPorAplicacao(ConfiguracaoFertil.ModeloAplicacaoControladorFertil.SessaoDoDispositivo.Identidade.IdentidadeDispositivo, new IdentidadeTrabalhoPorAplicacao(ConfiguracaoFertil.ModeloAplicacaoControladorFertil.TrabalhoSelecionado.Identidade, ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Identidade.IdentidadeTipoControlador.IdentidadeTipoAplicacao), 0, int.MaxValue, false);
                var retornoObterTelemetrias = await bus.Send(comandoObterTelemetrias).WithSync();
                if (retornoObterTelemetrias.IsError)
                {
                    return retornoObterTelemetrias.IsError;
                }
                // Same pattern: clear inside the successful branch, then add one wrapper
                // collection when the page has items.
                if (retornoObterTelemetrias.TryGetValue(out PaginaResultado<TelemetriaPontualResumida> paginaResultado, out AvisosTelemetriaPontualResumida avisoTelemetriasPontuaisResumidas))
                {
                    TelemetriasPontuaisResumidas.Clear();
                    if (paginaResultado.Itens.Any())
                        TelemetriasPontuaisResumidas.Add(new ColecaoTelemetriaPontualResumida(paginaResultado.Itens.ToEnumerable()));
                }
                return retornoObterTelemetrias.IsError;
            }
            return false;
        }

        private void AbrirRelatorioControladorGuia()
        {
        }

        /// <summary>
        /// Any property change on the sensor object, whatever its name, is reported as a change of
        /// the whole Sensores list, so the view re-reads the reflected list.
        /// </summary>
        private void Sensores_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Sensores)));
        }

        /// <summary>
        /// Forwards every change on the indicator object as a change of Indicadores; the event's
        /// property name is ignored.
        /// </summary>
        private void Indicadores_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Indicadores)));
        }
        private void ColecaoDeColecaoApontamentoAlarme_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Alarmes)));
        }

        /// <summary>
        /// The null-conditional call makes this a no-op when no view has subscribed.
        /// </summary>
        private void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
