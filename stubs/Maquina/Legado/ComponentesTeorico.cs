// Stand-in for the older machine API's theoretical components (a component the controller expects, such as a
// position sensor, before it is bound to real electronics): identities, parameters, messages and events.
using System.Collections.Generic;
using Solribex.Domain.Application.Messaging;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Maquina.Mensagens.ModuloEmbarcado.Componentes.Dados;
using Solribex.Maquina.Mensagens.ModuloEmbarcado.ComponentesTeorico.Dados;
using Solribex.Maquina.Mensagens.ModuloEmbarcado.TiposComponente.Dados;
using Solribex.Maquina.Mensagens.ModuloEmbarcado.TiposComponente.Dados.Parametros;

namespace Solribex.Maquina.Mensagens.ModuloEmbarcado.TiposComponente.Dados
{
    public readonly record struct IdentidadeTipoComponente(byte Valor);
}

namespace Solribex.Maquina.Mensagens.ModuloEmbarcado.TiposComponente.Dados.Parametros
{
    public readonly record struct IdentidadeParametroTipoComponente(IdentidadeTipoComponente IdentidadeTipoComponente, byte Valor);

    public sealed record ParametroTipoComponente(IdentidadeParametroTipoComponente Identidade, string Nome, float Valor, bool Editavel);
}

namespace Solribex.Maquina.Mensagens.ModuloEmbarcado
{
    public static class FabricaIdentidadeTipoComponente
    {
        public static IdentidadeTipoComponente SensorPosicao { get; } = new IdentidadeTipoComponente(1);
    }
}

namespace Solribex.Maquina.Mensagens.ModuloEmbarcado.ComponentesTeorico.Dados
{
    public readonly record struct IdentidadeComponenteTeorico(IdentidadeDispositivoControlando IdentidadeDispositivoControlando, int Valor);

    /// <summary>A component the controller expects; IdentidadeComponente is the real component it is bound to, if any.</summary>
    public sealed record ComponenteTeorico(IdentidadeComponenteTeorico Identidade, string Nome, IdentidadeTipoComponente IdentidadeTipoComponente, IReadOnlyList<ParametroTipoComponente> Parametros, IdentidadeComponente? IdentidadeComponente);
}

namespace Solribex.Maquina.Mensagens.ModuloEmbarcado.ComponentesTeorico
{
    public enum AvisosComponenteTeorico
    {
        Nenhum = 0,
        NaoEncontrado,
    }

    public sealed record ObterComponenteTeorico(IdentidadeDispositivo IdentidadeDispositivo, IdentidadeComponenteTeorico Identidade) : IMessage<Result<ComponenteTeorico, AvisosComponenteTeorico>>;

    public sealed record CadastrarComponenteTeoricoComIdentidade(IdentidadeDispositivo IdentidadeDispositivo, ComponenteTeorico ComponenteTeorico) : IMessage<AvisosComponenteTeorico>;

    public static class ResultadoAvisosAnulaveisExtensions
    {
        /// <summary>TryGetValue for callers that keep the warning in a nullable variable (null when there is a value).</summary>
        public static bool TryGetValue<T, TAvisos>(this Result<T, TAvisos> resultado, out T valor, out TAvisos? avisos)
            where TAvisos : struct
        {
            bool temValor = resultado.TryGetValue(out valor, out TAvisos aviso);
            avisos = temValor ? null : aviso;
            return temValor;
        }
    }
}

namespace Solribex.Maquina.Mensagens.ModuloEmbarcado.ComponentesTeorico.Eventos
{
    public sealed record ComponenteTeoricoCadastrado(ComponenteTeorico ComponenteTeorico);
}
