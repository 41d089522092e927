// Stand-in for the machine's telemetry: the observable collections the report and map screens fill from the
// telemetry queries, the continuous records' legend, and the alarm-pointing collections.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasContinuaResumida.Dados;
using Solribex.Mathematics.Model.Dimensions.Length;
using Solribex.Mathematics.Model.Drawing;
using Solribex.Mathematics.Model.Geographic;

namespace Solribex.Maquina.Cadastro.DominioControlador.Mensagens
{
    /// <summary>A legend that paints every record with one colour.</summary>
    public sealed class LegendaFixa : LegendWithPaint
    {
        public LegendaFixa(Color cor, Paint paint)
            : base(paint)
        {
            Cor = cor;
        }

        public Color Cor { get; }
    }
}

namespace Solribex.Maquina.Cadastro.DominioOperacao.Mensagens
{
    /// <summary>Telemetry records of one kind, in the order given.</summary>
    public abstract class ColecaoTelemetria<T>
    {
        protected ColecaoTelemetria(IEnumerable<T> telemetrias)
        {
            Telemetrias = new ObservableCollection<T>(telemetrias);
        }

        public ObservableCollection<T> Telemetrias { get; }
    }
}

namespace Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasPontual
{
    using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasPontual.Dados;

    public sealed class ColecaoTelemetriaPontual : ColecaoTelemetria<TelemetriaPontual>
    {
        public ColecaoTelemetriaPontual(IEnumerable<TelemetriaPontual> telemetrias)
            : base(telemetrias)
        {
        }
    }
}

namespace Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasPontualResumida
{
    using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasPontualResumida.Dados;

    public sealed class ColecaoTelemetriaPontualResumida : ColecaoTelemetria<TelemetriaPontualResumida>
    {
        public ColecaoTelemetriaPontualResumida(IEnumerable<TelemetriaPontualResumida> telemetrias)
            : base(telemetrias)
        {
        }
    }
}

namespace Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasIntermitente
{
    using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasIntermitente.Dados;

    public sealed class ColecaoTelemetriaIntermitente : ColecaoTelemetria<TelemetriaIntermitente>
    {
        public ColecaoTelemetriaIntermitente(IEnumerable<TelemetriaIntermitente> telemetrias)
            : base(telemetrias)
        {
        }
    }
}

namespace Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasIntermitenteResumida
{
    using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasIntermitenteResumida.Dados;

    public sealed class ColecaoTelemetriaIntermitenteResumida : ColecaoTelemetria<TelemetriaIntermitenteResumida>
    {
        public ColecaoTelemetriaIntermitenteResumida(IEnumerable<TelemetriaIntermitenteResumida> telemetrias)
            : base(telemetrias)
        {
        }
    }
}

namespace Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasContinua
{
    /// <summary>Continuous records on the map, painted with <see cref="Legenda"/>.</summary>
    public sealed class ColecaoTelemetriaContinua
    {
        public LegendWithPaint Legenda { get; set; }
    }
}

namespace Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasContinuaResumida
{
    /// <summary>Application passes as map strips, painted with <see cref="Legenda"/>.</summary>
    public sealed class ColecaoTelemetriaContinuaResumida : ColecaoTelemetria<TelemetriaContinuaResumidaGeometria>
    {
        public ColecaoTelemetriaContinuaResumida(IEnumerable<TelemetriaContinuaResumidaGeometria> telemetrias)
            : base(telemetrias)
        {
        }

        public LegendWithPaint Legenda { get; set; }
    }
}

namespace Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasContinuaResumida.Dados
{
    /// <summary>An application pass with the strip it covered.</summary>
    public sealed class TelemetriaContinuaResumidaGeometria
    {
        public TelemetriaContinuaResumidaGeometria(TelemetriaContinuaResumida telemetria, GeoPolygon2D geometria)
        {
            Telemetria = telemetria;
            Geometria = geometria;
        }

        public TelemetriaContinuaResumida Telemetria { get; }

        public GeoPolygon2D Geometria { get; }
    }

    public static class FabricaTelemetriaContinuaResumidaGeometrica
    {
        /// <summary>The pass with the strip of the given width along its path.</summary>
        public static TelemetriaContinuaResumidaGeometria CriarTelemetriaContinuaResumidaGeometria(TelemetriaContinuaResumida telemetria, Metre largura)
        {
            return new TelemetriaContinuaResumidaGeometria(telemetria, Faixa(telemetria.Caminho, largura.Value));
        }

        /// <summary>
        /// The strip of the given width centred on the path: each vertex is offset half the width to each side,
        /// square to the direction from its previous to its next vertex; left side forward, right side back.
        /// </summary>
        private static GeoPolygon2D Faixa(IReadOnlyList<Position2D> caminho, double largura)
        {
            var esquerda = new List<Position2D>();
            var direita = new List<Position2D>();
            for (int i = 0; i < caminho.Count; i++)
            {
                Position2D antes = caminho[Math.Max(i - 1, 0)];
                Position2D depois = caminho[Math.Min(i + 1, caminho.Count - 1)];
                double dx = depois.X - antes.X;
                double dy = depois.Y - antes.Y;
                double comprimento = Math.Sqrt(dx * dx + dy * dy);
                double nx = comprimento > 0d ? -dy / comprimento * largura / 2d : 0d;
                double ny = comprimento > 0d ? dx / comprimento * largura / 2d : 0d;
                Position2D p = caminho[i];
                esquerda.Add(new Position2D(p.X + nx, p.Y + ny, p.Zone, p.SouthernHemisphere));
                direita.Add(new Position2D(p.X - nx, p.Y - ny, p.Zone, p.SouthernHemisphere));
            }

            direita.Reverse();
            return new GeoPolygon2D(esquerda.Concat(direita));
        }
    }
}

namespace Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.ApontamentosAlarme
{
    /// <summary>Alarms recorded by the device.</summary>
    public sealed class ColecaoApontamentoAlarme
    {
    }
}

namespace Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.ApontamentosAlarmeResumido
{
    /// <summary>The latest alarm of each name.</summary>
    public sealed class ColecaoApontamentoAlarmeResumido
    {
    }
}
