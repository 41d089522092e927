// Stand-in for the machine's telemetry: the records the device keeps while a controller applies, and the queries
// that page through them per work and application type.
using System;
using System.Collections.Generic;
using Solribex.Domain.Application.Messaging;
using Solribex.Framework.Modelo.Consulta;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Trabalhos.Dados;
using Solribex.Maquina.Mensagens.ModuloCapacidade.TrabalhosPorAplicacao.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.TiposAplicacao.Dados;
using Solribex.Mathematics.Model.Dimensions.Length;
using Solribex.Mathematics.Model.Geographic;

namespace Solribex.Maquina.Mensagens.ModuloCapacidade.TrabalhosPorAplicacao.Dados
{
    public readonly record struct IdentidadeTrabalhoPorAplicacao(IdentidadeTrabalho IdentidadeTrabalho, IdentidadeTipoAplicacao IdentidadeTipoAplicacao);
}

namespace Solribex.Maquina.Mensagens.ModuloOperacao
{
    /// <summary>Pages through one kind of telemetry recorded for a work and application type, oldest first.</summary>
    public abstract class ObterTodasTelemetriasPorTrabalhoPorAplicacao<T, TAvisos> : IMessage<Result<PaginaResultado<T>, TAvisos>>
    {
        protected ObterTodasTelemetriasPorTrabalhoPorAplicacao(IdentidadeDispositivo identidadeDispositivo, IdentidadeTrabalhoPorAplicacao identidadeTrabalhoPorAplicacao, int inicio, int quantidade, bool maisRecentesPrimeiro)
        {
            IdentidadeDispositivo = identidadeDispositivo;
            IdentidadeTrabalhoPorAplicacao = identidadeTrabalhoPorAplicacao;
            Inicio = inicio;
            Quantidade = quantidade;
            MaisRecentesPrimeiro = maisRecentesPrimeiro;
        }

        public IdentidadeDispositivo IdentidadeDispositivo { get; }

        public IdentidadeTrabalhoPorAplicacao IdentidadeTrabalhoPorAplicacao { get; }

        public int Inicio { get; }

        public int Quantidade { get; }

        /// <summary>Newest records first (the 4-argument constructor leaves it false: oldest first).</summary>
        public bool MaisRecentesPrimeiro { get; }
    }
}

namespace Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasPontual.Dados
{
    /// <summary>One point recorded while applying.</summary>
    public sealed record TelemetriaPontual(Position2D Posicao, float Dose, float Velocidade, DateTime DataHora);
}

namespace Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasPontualResumida.Dados
{
    /// <summary>The points of one application pass (start to stop): how many, mean dose (kg/ha) and speed (km/h), first and last time.</summary>
    public sealed record TelemetriaPontualResumida(int Pontos, float DoseMedia, float VelocidadeMedia, DateTime Inicio, DateTime Fim);
}

namespace Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasIntermitente.Dados
{
    /// <summary>One application pass: when and where it started and stopped (Fim null while still applying).</summary>
    public sealed record TelemetriaIntermitente(DateTime Inicio, DateTime? Fim, Position2D PosicaoInicio, Position2D? PosicaoFim);
}

namespace Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasIntermitenteResumida.Dados
{
    /// <summary>All passes of a work: how many, time applying in the finished ones, first start and last stop.</summary>
    public sealed record TelemetriaIntermitenteResumida(int Passadas, TimeSpan TempoAplicando, DateTime Inicio, DateTime? Fim);
}

namespace Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasContinua.Dados
{
    /// <summary>The move between two successive applying points, with the dose applied on it.</summary>
    public sealed record TelemetriaContinua(Position2D Inicio, Position2D Fim, DateTime DataHoraInicio, DateTime DataHoraFim, float Dose);
}

namespace Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasContinuaResumida.Dados
{
    /// <summary>The continuous records of one application pass merged: its path, times, length and length-weighted mean dose.</summary>
    public sealed record TelemetriaContinuaResumida(IReadOnlyList<Position2D> Caminho, DateTime DataHoraInicio, DateTime DataHoraFim, Metre Distancia, float DoseMedia);
}

namespace Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasPontual
{
    using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasPontual.Dados;

    public enum AvisosTelemetriaPontual
    {
        Nenhum = 0,
        PaginaInvalida,
    }

    public sealed class ObterTodasTelemetriasPontualPorTrabalhoPorAplicacao(IdentidadeDispositivo identidadeDispositivo, IdentidadeTrabalhoPorAplicacao identidadeTrabalhoPorAplicacao, int inicio, int quantidade, bool maisRecentesPrimeiro)
        : ObterTodasTelemetriasPorTrabalhoPorAplicacao<TelemetriaPontual, AvisosTelemetriaPontual>(identidadeDispositivo, identidadeTrabalhoPorAplicacao, inicio, quantidade, maisRecentesPrimeiro)
    {
        public ObterTodasTelemetriasPontualPorTrabalhoPorAplicacao(IdentidadeDispositivo identidadeDispositivo, IdentidadeTrabalhoPorAplicacao identidadeTrabalhoPorAplicacao, int inicio, int quantidade)
            : this(identidadeDispositivo, identidadeTrabalhoPorAplicacao, inicio, quantidade, false)
        {
        }
    }
}

namespace Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasPontualResumida
{
    using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasPontualResumida.Dados;

    public enum AvisosTelemetriaPontualResumida
    {
        Nenhum = 0,
        PaginaInvalida,
    }

    public sealed class ObterTodasTelemetriasPontualResumidaPorTrabalhoPorAplicacao(IdentidadeDispositivo identidadeDispositivo, IdentidadeTrabalhoPorAplicacao identidadeTrabalhoPorAplicacao, int inicio, int quantidade, bool maisRecentesPrimeiro)
        : ObterTodasTelemetriasPorTrabalhoPorAplicacao<TelemetriaPontualResumida, AvisosTelemetriaPontualResumida>(identidadeDispositivo, identidadeTrabalhoPorAplicacao, inicio, quantidade, maisRecentesPrimeiro)
    {
        public ObterTodasTelemetriasPontualResumidaPorTrabalhoPorAplicacao(IdentidadeDispositivo identidadeDispositivo, IdentidadeTrabalhoPorAplicacao identidadeTrabalhoPorAplicacao, int inicio, int quantidade)
            : this(identidadeDispositivo, identidadeTrabalhoPorAplicacao, inicio, quantidade, false)
        {
        }
    }
}

namespace Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasIntermitente
{
    using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasIntermitente.Dados;

    public enum AvisosTelemetriaIntermitente
    {
        Nenhum = 0,
        PaginaInvalida,
    }

    public sealed class ObterTodasTelemetriasIntermitentePorTrabalhoPorAplicacao(IdentidadeDispositivo identidadeDispositivo, IdentidadeTrabalhoPorAplicacao identidadeTrabalhoPorAplicacao, int inicio, int quantidade, bool maisRecentesPrimeiro)
        : ObterTodasTelemetriasPorTrabalhoPorAplicacao<TelemetriaIntermitente, AvisosTelemetriaIntermitente>(identidadeDispositivo, identidadeTrabalhoPorAplicacao, inicio, quantidade, maisRecentesPrimeiro)
    {
        public ObterTodasTelemetriasIntermitentePorTrabalhoPorAplicacao(IdentidadeDispositivo identidadeDispositivo, IdentidadeTrabalhoPorAplicacao identidadeTrabalhoPorAplicacao, int inicio, int quantidade)
            : this(identidadeDispositivo, identidadeTrabalhoPorAplicacao, inicio, quantidade, false)
        {
        }
    }
}

namespace Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasIntermitenteResumida
{
    using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasIntermitenteResumida.Dados;

    public enum AvisosTelemetriaIntermitenteResumida
    {
        Nenhum = 0,
        PaginaInvalida,
    }

    public sealed class ObterTodasTelemetriasIntermitenteResumidaPorTrabalhoPorAplicacao(IdentidadeDispositivo identidadeDispositivo, IdentidadeTrabalhoPorAplicacao identidadeTrabalhoPorAplicacao, int inicio, int quantidade, bool maisRecentesPrimeiro)
        : ObterTodasTelemetriasPorTrabalhoPorAplicacao<TelemetriaIntermitenteResumida, AvisosTelemetriaIntermitenteResumida>(identidadeDispositivo, identidadeTrabalhoPorAplicacao, inicio, quantidade, maisRecentesPrimeiro)
    {
        public ObterTodasTelemetriasIntermitenteResumidaPorTrabalhoPorAplicacao(IdentidadeDispositivo identidadeDispositivo, IdentidadeTrabalhoPorAplicacao identidadeTrabalhoPorAplicacao, int inicio, int quantidade)
            : this(identidadeDispositivo, identidadeTrabalhoPorAplicacao, inicio, quantidade, false)
        {
        }
    }
}

namespace Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasContinuaResumida
{
    using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasContinuaResumida.Dados;

    public enum AvisosTelemetriaContinuaResumida
    {
        Nenhum = 0,
        PaginaInvalida,
    }

    public sealed class ObterTodasTelemetriasContinuaResumidaPorTrabalhoPorAplicacao(IdentidadeDispositivo identidadeDispositivo, IdentidadeTrabalhoPorAplicacao identidadeTrabalhoPorAplicacao, int inicio, int quantidade, bool maisRecentesPrimeiro)
        : ObterTodasTelemetriasPorTrabalhoPorAplicacao<TelemetriaContinuaResumida, AvisosTelemetriaContinuaResumida>(identidadeDispositivo, identidadeTrabalhoPorAplicacao, inicio, quantidade, maisRecentesPrimeiro)
    {
        public ObterTodasTelemetriasContinuaResumidaPorTrabalhoPorAplicacao(IdentidadeDispositivo identidadeDispositivo, IdentidadeTrabalhoPorAplicacao identidadeTrabalhoPorAplicacao, int inicio, int quantidade)
            : this(identidadeDispositivo, identidadeTrabalhoPorAplicacao, inicio, quantidade, false)
        {
        }
    }
}
