/*
 * Backs a report view by turning a ConfiguracaoFertil and replies from a message bus into
 * collections a view can bind to. Four chart series are refilled with fixed label, value and
 * colour triples. The indicator and sensor lists are rebuilt by reflection every time their
 * properties are read. Five loaders each send a query for the selected job over the bus, then
 * clear their collection and store the reply's items as one grouped entry. Change notification is
 * raised by hand, so a new configuration, or a change inside its indicator or sensor objects,
 * tells bindings to read the derived properties again.
 */
namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilHidraulico;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilHidraulico.Operacao;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Infraestrutura.Dependency;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.Indicadores;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.Sensores;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasContinuaResumida;
using Solribex.Maquina.Controladores.ModeloAplicacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Maquina.Mensagens.ModuloCapacidade.TrabalhosPorAplicacao.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasContinuaResumida;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasContinuaResumida.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasIntermitente;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasIntermitenteResumida;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasPontual;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasPontualResumida;
using Solribex.Mathematics.Model.Drawing;
using Solribex.Mathematics.Model.GeoMapping;
using Solribex.Framework.Modelo.Consulta;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasPontual;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasPontualResumida;
using Solribex.Presentation.View.Components.Seletor;
using Length = Solribex.Mathematics.Model.Dimensions.Length.Metre;
using Area = Solribex.Mathematics.Model.Dimensions.Area.Hectare;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasIntermitente;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasIntermitenteResumida;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasContinua;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasContinua.Dados;
using Angle = Solribex.Mathematics.Model.Dimensions.Angle.Degree;

/// <summary>
/// Implements INotifyPropertyChanged by hand. Most public properties carry DoNotNotify, so the
/// PropertyChanged weaver leaves them alone and only the explicit OnPropertyChanged calls and the
/// forwarding handlers raise events.
/// </summary>
public class ConteudoCentralRelatorioFertilMotorHidraulicoViewModel : IModeloApresentacaoConteudoPrincipal, INotifyPropertyChanged
{
    /// <summary>
    /// Message bus that every query-sending loader goes through. It is assigned once, in the
    /// constructor.
    /// </summary>
    private readonly Bus bus;
    /// <summary>
    /// Getter-only chart series: the instance never changes, so bindings follow it through
    /// CollectionChanged raised by ListaRendimentoEfetivoGeral's Clear and Add calls, not through
    /// PropertyChanged.
    /// </summary>
    [DoNotNotify]
    public ObservableCollection<Tuple<string, float, Solribex.Mathematics.Model.Drawing.Color>> RendimentoEfetivoGeral { get; } = new ObservableCollection<Tuple<string, float, Solribex.Mathematics.Model.Drawing.Color>>();

    /// <summary>
    /// Filled by ListaRendimentoGlobalEfetivo, with the same label, value and colour tuple shape.
    /// </summary>
    [DoNotNotify]
    public ObservableCollection<Tuple<string, float, Solribex.Mathematics.Model.Drawing.Color>> RendimentoGlobalEfetivo { get; } = new ObservableCollection<Tuple<string, float, Solribex.Mathematics.Model.Drawing.Color>>();

    /// <summary>
    /// Filled by ListaTempoLinhaSelecionada with three fixed entries.
    /// </summary>
    [DoNotNotify]
    public ObservableCollection<Tuple<string, float, Solribex.Mathematics.Model.Drawing.Color>> TempoLinhaSelecionada { get; } = new ObservableCollection<Tuple<string, float, Solribex.Mathematics.Model.Drawing.Color>>();

    /// <summary>
    /// Filled by ListaTempoOperacionalVeiculo with three fixed entries.
    /// </summary>
    [DoNotNotify]
    public ObservableCollection<Tuple<string, float, Solribex.Mathematics.Model.Drawing.Color>> TempoOperacionalVeiculo { get; } = new ObservableCollection<Tuple<string, float, Solribex.Mathematics.Model.Drawing.Color>>();

    /// <summary>
    /// Assigning a different configuration also raises change for ShapeMapKdTree, Indicadores and
    /// Sensores, because those getters compute their result from it and cache nothing. Equals
    /// short-circuits, so assigning the same object again raises no event.
    /// </summary>
    [DoNotNotify]
    public ConfiguracaoFertil ConfiguracaoFertil { get => configuracaoFertil; set { if (Equals(configuracaoFertil, value)) return; configuracaoFertil = value; OnPropertyChanged(nameof(ShapeMapKdTree)); OnPropertyChanged(nameof(Indicadores)); OnPropertyChanged(nameof(Sensores)); OnPropertyChanged(nameof(ConfiguracaoFertil)); } }
    /// <summary>
    /// Raises change only when the value actually flips. It starts true through its backing field.
    /// </summary>
    [DoNotNotify]
    public bool MenuVistaAbre { get => menuVistaAbre; set { if (menuVistaAbre == value) return; menuVistaAbre = value; OnPropertyChanged(nameof(MenuVistaAbre)); } }
    /// <summary>
    /// Starts false. Setting it does not touch MenuVistaAbre, so callers must keep the pair
    /// consistent themselves.
    /// </summary>
    [DoNotNotify]
    public bool MenuVistaFecha { get => menuVistaFecha; set { if (menuVistaFecha == value) return; menuVistaFecha = value; OnPropertyChanged(nameof(MenuVistaFecha)); } }
    /// <summary>
    /// Built again on every read, so each binding refresh after a ConfiguracaoFertil change gets a
    /// new map object rather than an edited one.
    /// </summary>
    [DoNotNotify]
    public ShapeMap ShapeMapKdTree
    {
        get
        {
            AbrirRelatorioControladorGuia();

            // With no selected job the getter returns null, and bindings receive no map.
            if (ConfiguracaoFertil.ModeloAplicacaoControladorFertil.TrabalhoSelecionado is not null)
            {
                // The map holds exactly one polygon shape, and its single polygon is the selected
                // job's contour converted to degree coordinates by ToDegreePolygon. The cast to
                // PolygonShape goes with the map having been created as ShapeType.Polygon.
                ShapeMap shapeMap = new ShapeMap(ShapeType.Polygon);
                PolygonShape forma = (PolygonShape)shapeMap.NewShape();
                shapeMap.Shapes.Add(forma);
                forma.Polygons.Add(ConfiguracaoFertil.ModeloAplicacaoControladorFertil.TrabalhoSelecionado.Contorno.ToDegreePolygon());

                return shapeMap;
            }

            return null;
        }
    }
    /// <summary>
    /// The telemetry collections have internal setters that raise change only when a different
    /// instance is assigned. The loaders never reassign them; they call Clear and Add on whichever
    /// instance is current.
    /// </summary>
    [DoNotNotify]
    public ObservableCollection<ColecaoTelemetriaContinua> TelemetriasContinuas { get => telemetriasContinuas; internal set { if (Equals(telemetriasContinuas, value)) return; telemetriasContinuas = value; OnPropertyChanged(nameof(TelemetriasContinuas)); } }
    [DoNotNotify]
    public ObservableCollection<ColecaoTelemetriaContinuaResumida> TelemetriasContinuasResumidas { get => telemetriasContinuasResumidas; internal set { if (Equals(telemetriasContinuasResumidas, value)) return; telemetriasContinuasResumidas = value; OnPropertyChanged(nameof(TelemetriasContinuasResumidas)); } }

    [DoNotNotify]
    public ObservableCollection<ColecaoTelemetriaIntermitente> TelemetriasIntermitentes { get => telemetriasIntermitentes; internal set { if (Equals(telemetriasIntermitentes, value)) return; telemetriasIntermitentes = value; OnPropertyChanged(nameof(TelemetriasIntermitentes)); } }
    [DoNotNotify]
    public ObservableCollection<ColecaoTelemetriaIntermitenteResumida> TelemetriasIntermitentesResumidas { get => telemetriasIntermitentesResumidas; internal set { if (Equals(telemetriasIntermitentesResumidas, value)) return; telemetriasIntermitentesResumidas = value; OnPropertyChanged(nameof(TelemetriasIntermitentesResumidas)); } }

    [DoNotNotify]
    public ObservableCollection<ColecaoTelemetriaPontual> TelemetriasPontuais { get => telemetriasPontuais; internal set { if (Equals(telemetriasPontuais, value)) return; telemetriasPontuais = value; OnPropertyChanged(nameof(TelemetriasPontuais)); } }
    [DoNotNotify]
    public ObservableCollection<ColecaoTelemetriaPontualResumida> TelemetriasPontuaisResumidas { get => telemetriasPontuaisResumidas; internal set { if (Equals(telemetriasPontuaisResumidas, value)) return; telemetriasPontuaisResumidas = value; OnPropertyChanged(nameof(TelemetriasPontuaisResumidas)); } }


    public Collection<Alarme> Alarmes
    {
        get {
            return new Collection<Alarme>();
        }
    }
    /// <summary>
    /// Each read walks the public properties of the runtime type of the controller's indicator
    /// object and creates one Indicador per property: its name plus its value as text. A null value
    /// becomes "0", so an unset reading shows as zero. A value of 2.5 becomes "2.5" or "2,5"
    /// depending on the current culture. Reflection does not promise declaration order for the
    /// list.
    /// </summary>
    public Collection<Indicador> Indicadores
    {
        get
        {
            IndicadoresFertil indicadoresFertil = ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Indicadores;

            IList<PropertyInfo> props = new List<PropertyInfo>(indicadoresFertil.GetType().GetProperties());
            Collection<Indicador> indicadores = new Collection<Indicador>();
            foreach (PropertyInfo prop in props)
            {
                // GetValue runs twice per property, once for the null test and once for the text,
                // so a getter with side effects runs twice.
                indicadores.Add(new Indicador(prop.Name, prop.GetValue(indicadoresFertil, null) == null ? "0" : prop.GetValue(indicadoresFertil, null).ToString()));
            }
            return indicadores;
        }
    }
    /// <summary>
    /// The same reflection walk as Indicadores, applied to the sensor object and producing Sensor
    /// entries. A new collection is built on every read, so after Sensores_PropertyChanged the view
    /// receives a fresh list.
    /// </summary>
    public Collection<Sensor> Sensores
    {
        get
        {
            SensoresFertil sensoresFertil = ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Sensores;

            IList<PropertyInfo> props = new List<PropertyInfo>(sensoresFertil.GetType().GetProperties());
            Collection<Sensor> sensores = new Collection<Sensor>();
            foreach (PropertyInfo prop in props)
            {
                sensores.Add(new Sensor(prop.Name, prop.GetValue(sensoresFertil, null) is null ? "0" : prop.GetValue(sensoresFertil, null).ToString()));
            }
            return sensores;
        }
    }

    /// <summary>
    /// Clear comes first so that repeated calls replace the series instead of appending to it.
    /// Bound charts see a Reset, then one Add per entry. Values and RGB colours are constants; for
    /// example, Efetivo is 150 against 456 for Geral.
    /// </summary>
    public void ListaRendimentoEfetivoGeral()
    {
        RendimentoEfetivoGeral.Clear();
        RendimentoEfetivoGeral.Add(new Tuple<string, float, Solribex.Mathematics.Model.Drawing.Color>("Efetivo", 150, new Solribex.Mathematics.Model.Drawing.Color(0, 124, 116)));
        RendimentoEfetivoGeral.Add(new Tuple<string, float, Solribex.Mathematics.Model.Drawing.Color>("Geral", 456, new Solribex.Mathematics.Model.Drawing.Color(161, 107, 0)));
    }
    /// <summary>
    /// Same replace-by-clear pattern, with two fixed entries: Global 115 and Efetivo 320.
    /// </summary>
    public void ListaRendimentoGlobalEfetivo()
    {
        RendimentoGlobalEfetivo.Clear();
        RendimentoGlobalEfetivo.Add(new Tuple<string, float, Solribex.Mathematics.Model.Drawing.Color>("Global", 115, new Solribex.Mathematics.Model.Drawing.Color(0, 124, 116)));
        RendimentoGlobalEfetivo.Add(new Tuple<string, float, Solribex.Mathematics.Model.Drawing.Color>("Efetivo", 320, new Solribex.Mathematics.Model.Drawing.Color(0, 35, 161)));
    }
    /// <summary>
    /// Same replace-by-clear pattern, with three fixed entries whose values fall from 10 to 3.
    /// </summary>
    public void ListaTempoLinhaSelecionada()
    {
        TempoLinhaSelecionada.Clear();
        TempoLinhaSelecionada.Add(new Tuple<string, float, Solribex.Mathematics.Model.Drawing.Color>("Perto", 10, new Solribex.Mathematics.Model.Drawing.Color(128, 0, 128)));
        TempoLinhaSelecionada.Add(new Tuple<string, float, Solribex.Mathematics.Model.Drawing.Color>("Próximo", 8, new Solribex.Mathematics.Model.Drawing.Color(183, 65, 183)));
        TempoLinhaSelecionada.Add(new Tuple<string, float, Solribex.Mathematics.Model.Drawing.Color>("Longe", 3, new Solribex.Mathematics.Model.Drawing.Color(238, 130, 238)));
    }
    /// <summary>
    /// Same replace-by-clear pattern, with three fixed entries: Trabalhando 10, Translado 3 and
    /// Parado 5.
    /// </summary>
    public void ListaTempoOperacionalVeiculo()
    {
        TempoOperacionalVeiculo.Clear();
        TempoOperacionalVeiculo.Add(new Tuple<string, float, Solribex.Mathematics.Model.Drawing.Color>("Trabalhando", 10, new Solribex.Mathematics.Model.Drawing.Color(120, 151, 32)));
        TempoOperacionalVeiculo.Add(new Tuple<string, float, Solribex.Mathematics.Model.Drawing.Color>("Translado", 3, new Solribex.Mathematics.Model.Drawing.Color(246, 165, 0)));
        TempoOperacionalVeiculo.Add(new Tuple<string, float, Solribex.Mathematics.Model.Drawing.Color>("Parado", 5, new Solribex.Mathematics.Model.Drawing.Color(179, 9, 16)));
    }
    public async Task<bool> ObterTelemetriasContinuas()
    {
        await Task.Run(() =>
        {

        });

        return false;
    }
    /// <summary>
    /// Returns true only when the bus reply is an error. False covers success, no selected job, and
    /// a reply from which TryGetValue yields no value, so false alone does not prove that data was
    /// loaded.
    /// </summary>
    public async Task<bool> ObterTelemetriasContinuasResumidas()
    {
        if (ConfiguracaoFertil.ModeloAplicacaoControladorFertil.TrabalhoSelecionado is not null)
        {
            // The query is scoped by the session's device identity plus the pair of selected job
            // and application type. The command takes 0 and int.MaxValue as its last two
            // arguments, and the reply is read as a single page with no follow-up request.
            ObterTodasTelemetriasContinuaResumidaPorTrabalhoPorAplicacao comandoObterTelemetrias =
            new ObterTodasTelemetriasContinuaResumidaPorTrabalhoPorAplicacao(
                ConfiguracaoFertil.ModeloAplicacaoControladorFertil.SessaoDoDispositivo.Identidade.IdentidadeDispositivo,
                new IdentidadeTrabalhoPorAplicacao(
                    ConfiguracaoFertil.ModeloAplicacaoControladorFertil.TrabalhoSelecionado.Identidade,
                    ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Identidade.IdentidadeTipoControlador.IdentidadeTipoAplicacao),
                0,
                int.MaxValue
            );

            var retornoObterTelemetrias = await bus.Send(comandoObterTelemetrias).WithSync();
            // On error the method returns before Clear, so the collection keeps whatever was
            // loaded earlier.
            if (retornoObterTelemetrias.IsError) return retornoObterTelemetrias.IsError;

            if (retornoObterTelemetrias.TryGetValue(out var paginaResultado, out var avisos))
            {
                // Clear runs before the Controlador check. A successful reply with no controller
                // therefore leaves the collection empty.
                TelemetriasContinuasResumidas.Clear();
                if (ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Controlador is not null)
                {
                    // Working width is the sum of every section's width. Sections of 3, 3 and 2.5
                    // give 8.5, which is wrapped as a Length in metres. No sections give 0.
                    double largura = ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Controlador.ConfiguracaoControlador.SessaoDeTrabalho.Secoes.Select(s => s.Largura.Value).Sum();
                    // The same width goes to the factory for every item, so all geometries share
                    // the full width. An empty page leaves the collection empty rather than
                    // holding one empty group; otherwise it holds exactly one group with all of
                    // the page's items.
                    if (paginaResultado.Itens.ToEnumerable().Any())
                        TelemetriasContinuasResumidas.Add(new ColecaoTelemetriaContinuaResumida(paginaResultado.Itens.Span.ToArray().Select(x => FabricaTelemetriaContinuaResumidaGeometrica.CriarTelemetriaContinuaResumidaGeometria(x, new Length(largura))).ToList()));
                }
            }

            return retornoObterTelemetrias.IsError;
        }

        return false;
    }
    /// <summary>
    /// Same flow and return meaning as ObterTelemetriasContinuasResumidas, but without the
    /// controller check or the width step: the items are passed as an array, unchanged, into one
    /// ColecaoTelemetriaIntermitente.
    /// </summary>
    public async Task<bool> ObterTelemetriasIntermitentes()
    {
        if (ConfiguracaoFertil.ModeloAplicacaoControladorFertil.TrabalhoSelecionado is not null)
        {
            ObterTodasTelemetriasIntermitentePorTrabalhoPorAplicacao comandoObterTelemetrias = new ObterTodasTelemetriasIntermitentePorTrabalhoPorAplicacao(
                ConfiguracaoFertil.ModeloAplicacaoControladorFertil.SessaoDoDispositivo.Identidade.IdentidadeDispositivo,
                new IdentidadeTrabalhoPorAplicacao(
                    ConfiguracaoFertil.ModeloAplicacaoControladorFertil.TrabalhoSelecionado.Identidade,
                    ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Identidade.IdentidadeTipoControlador.IdentidadeTipoAplicacao),
                0,
                int.MaxValue
            );

            var retornoObterTelemetrias = await bus.Send(comandoObterTelemetrias).WithSync();
            // An error returns true and leaves TelemetriasIntermitentes as it was.
            if (retornoObterTelemetrias.IsError) return retornoObterTelemetrias.IsError;

            if (retornoObterTelemetrias.TryGetValue(out var paginaResultado, out var avisos))
            {
                // Clear runs only once a value is present, so an empty page leaves the collection
                // empty.
                TelemetriasIntermitentes.Clear();
                if (paginaResultado.Itens.ToEnumerable().Any())
                    TelemetriasIntermitentes.Add(new ColecaoTelemetriaIntermitente(paginaResultado.Itens.ToArray()));
            }

            return retornoObterTelemetrias.IsError;
        }

        return false;
    }
    /// <summary>
    /// Same flow as ObterTelemetriasIntermitentes, filling TelemetriasIntermitentesResumidas. Items
    /// are passed as an enumerable instead of an array.
    /// </summary>
    public async Task<bool> ObterTelemetriasIntermitentesResumidas()
    {
        if (ConfiguracaoFertil.ModeloAplicacaoControladorFertil.TrabalhoSelecionado is not null)
        {
            ObterTodasTelemetriasIntermitenteResumidaPorTrabalhoPorAplicacao comandoObterTelemetrias = new ObterTodasTelemetriasIntermitenteResumidaPorTrabalhoPorAplicacao(
                ConfiguracaoFertil.ModeloAplicacaoControladorFertil.SessaoDoDispositivo.Identidade.IdentidadeDispositivo,
                new IdentidadeTrabalhoPorAplicacao(
                    ConfiguracaoFertil.ModeloAplicacaoControladorFertil.TrabalhoSelecionado.Identidade,
                    ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Identidade.IdentidadeTipoControlador.IdentidadeTipoAplicacao),
                0,
                int.MaxValue
            );

            var retornoObterTelemetrias = await bus.Send(comandoObterTelemetrias).WithSync();
            if (retornoObterTelemetrias.IsError) return retornoObterTelemetrias.IsError;

            if (retornoObterTelemetrias.TryGetValue(out var paginaResultado, out var avisos))
            {
                // After a successful reply the collection ends with zero or one group, never more,
                // so repeated calls do not pile up groups.
                TelemetriasIntermitentesResumidas.Clear();
                if (paginaResultado.Itens.ToEnumerable().Any())
                    TelemetriasIntermitentesResumidas.Add(new ColecaoTelemetriaIntermitenteResumida(paginaResultado.Itens.ToEnumerable()));
            }

            return retornoObterTelemetrias.IsError;
        }

        return false;
    }
    /// <summary>
    /// Same flow as ObterTelemetriasIntermitentesResumidas for single-point telemetry. It returns
    /// false without sending anything when no job is selected.
    /// </summary>
    public async Task<bool> ObterTelemetriasPontuais()
    {
        if (ConfiguracaoFertil.ModeloAplicacaoControladorFertil.TrabalhoSelecionado is not null)
        {
            ObterTodasTelemetriasPontualPorTrabalhoPorAplicacao comandoObterTelemetrias = new ObterTodasTelemetriasPontualPorTrabalhoPorAplicacao(
                ConfiguracaoFertil.ModeloAplicacaoControladorFertil.SessaoDoDispositivo.Identidade.IdentidadeDispositivo,
                new IdentidadeTrabalhoPorAplicacao(
                    ConfiguracaoFertil.ModeloAplicacaoControladorFertil.TrabalhoSelecionado.Identidade,
                    ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Identidade.IdentidadeTipoControlador.IdentidadeTipoAplicacao),
                0,
                int.MaxValue
            );

            var retornoObterTelemetrias = await bus.Send(comandoObterTelemetrias).WithSync();
            if (retornoObterTelemetrias.IsError) return retornoObterTelemetrias.IsError;

            if (retornoObterTelemetrias.TryGetValue(out var paginaResultado, out var avisos))
            {
                // Replaces the previous group only after a successful, value-bearing reply. An
                // error keeps the old contents.
                TelemetriasPontuais.Clear();
                if (paginaResultado.Itens.ToEnumerable().Any())
                    TelemetriasPontuais.Add(new ColecaoTelemetriaPontual(paginaResultado.Itens.ToEnumerable()));
            }

            return retornoObterTelemetrias.IsError;
        }

        return false;
    }
    /// <summary>
    /// Same flow for summarised single-point telemetry, filling TelemetriasPontuaisResumidas with
    /// at most one group.
    /// </summary>
    public async Task<bool> ObterTelemetriasPontuaisResumidas()
    {
        if (ConfiguracaoFertil.ModeloAplicacaoControladorFertil.TrabalhoSelecionado is not null)
        {
            ObterTodasTelemetriasPontualResumidaPorTrabalhoPorAplicacao comandoObterTelemetrias = new ObterTodasTelemetriasPontualResumidaPorTrabalhoPorAplicacao(
                ConfiguracaoFertil.ModeloAplicacaoControladorFertil.SessaoDoDispositivo.Identidade.IdentidadeDispositivo,
                new IdentidadeTrabalhoPorAplicacao(
                    ConfiguracaoFertil.ModeloAplicacaoControladorFertil.TrabalhoSelecionado.Identidade,
                    ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Identidade.IdentidadeTipoControlador.IdentidadeTipoAplicacao),
                0,
                int.MaxValue
            );

            var retornoObterTelemetrias = await bus.Send(comandoObterTelemetrias).WithSync();
            if (retornoObterTelemetrias.IsError) return retornoObterTelemetrias.IsError;

            if (retornoObterTelemetrias.TryGetValue(out var paginaResultado, out var avisos))
            {
                TelemetriasPontuaisResumidas.Clear();
                if (paginaResultado.Itens.ToEnumerable().Any())
                    TelemetriasPontuaisResumidas.Add(new ColecaoTelemetriaPontualResumida(paginaResultado.Itens.ToEnumerable()));
            }

            // Reaching this point means the reply was not an error, so the method returns false
            // here.
            return retornoObterTelemetrias.IsError;
        }

        return false;
    }
    private void AbrirRelatorioControladorGuia() { }

    /// <summary>
    /// Forwards any property change on the sensor object as a change of Sensores. The changed
    /// property's name is dropped, so one changed reading makes bindings rebuild the whole list by
    /// reflection.
    /// </summary>
    private void Sensores_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Sensores)));
    }

    /// <summary>
    /// Same forwarding for the indicator object. Any changed indicator rebuilds the full
    /// Indicadores collection on the next read.
    /// </summary>
    private void Indicadores_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Indicadores)));
    }

    private void ColecaoDeColecaoApontamentoAlarme_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Alarmes)));
    }


    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// The null-conditional invoke makes raising an event with no subscribers a no-op. The
    /// hand-written setters call this after storing the new value.
    /// </summary>
    protected void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }


    #region Local properties
    /// <summary>
    /// Starts true, so MenuVistaAbre reads true before any assignment.
    /// </summary>
    private bool menuVistaAbre = true;
    private bool menuVistaFecha;
    /// <summary>
    /// Written only through the ConfiguracaoFertil setter, including from the constructor, so its
    /// change events always go with a new value.
    /// </summary>
    private ConfiguracaoFertil configuracaoFertil;
    /// <summary>
    /// These collections start empty and non-null, so the loaders can call Clear before anything is
    /// assigned through the internal setters.
    /// </summary>
    private ObservableCollection<ColecaoTelemetriaContinua> telemetriasContinuas = new ObservableCollection<ColecaoTelemetriaContinua>();
    private ObservableCollection<ColecaoTelemetriaContinuaResumida> telemetriasContinuasResumidas = new ObservableCollection<ColecaoTelemetriaContinuaResumida>();
    private ObservableCollection<ColecaoTelemetriaIntermitente> telemetriasIntermitentes = new ObservableCollection<ColecaoTelemetriaIntermitente>();
    private ObservableCollection<ColecaoTelemetriaIntermitenteResumida> telemetriasIntermitentesResumidas = new ObservableCollection<ColecaoTelemetriaIntermitenteResumida>();
    private ObservableCollection<ColecaoTelemetriaPontual> telemetriasPontuais = new ObservableCollection<ColecaoTelemetriaPontual>();
    private ObservableCollection<ColecaoTelemetriaPontualResumida> telemetriasPontuaisResumidas = new ObservableCollection<ColecaoTelemetriaPontualResumida>();
    /// <summary>
    /// Requires a non-null configuracaoFertil whose ModeloAplicacaoControladorFertil, Indicadores
    /// and Sensores are set, because all of them are dereferenced here. Assigning through the
    /// property raises its change events, but nothing can be subscribed yet.
    /// </summary>
    public ConteudoCentralRelatorioFertilMotorHidraulicoViewModel(
    Bus bus,
    ConfiguracaoFertil configuracaoFertil)
    {
        this.bus = bus;
        ConfiguracaoFertil = configuracaoFertil;
        // The handlers attach only to the indicator and sensor objects held at construction.
        // Assigning ConfiguracaoFertil later does not move them to the new configuration's
        // objects.
        ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Indicadores.PropertyChanged += Indicadores_PropertyChanged;
        ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Sensores.PropertyChanged += Sensores_PropertyChanged;
    }
    #endregion
}
