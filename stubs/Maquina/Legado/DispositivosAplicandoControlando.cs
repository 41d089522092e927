// Stand-in for the older machine API's applying and controlling devices (non-generic: the metas and parameters
// are plain lists), with the messages that read and register them and the events that announce them.
using System.Collections.Generic;
using Solribex.Domain.Application.Messaging;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.Alarmes.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosAplicando.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.Indicadores.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.Sensores.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.TiposAplicacao.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.TiposAplicacao.Dados.Parametros;
using Solribex.Mathematics.Model.Dimensions.Length;
using Solribex.Mathematics.Model.Dimensions.Speed;
using Solribex.Mathematics.Model.Geographic;

namespace Solribex.Maquina.Mensagens.ModuloControlador.Sensores.Dados
{
    public sealed record ValorMetaSensor(byte Identidade, float Valor);
}

namespace Solribex.Maquina.Mensagens.ModuloControlador.Alarmes.Dados
{
    public sealed record ValorMetaAlarme(byte Identidade, float Valor);
}

namespace Solribex.Maquina.Mensagens.ModuloControlador.Indicadores.Dados
{
    public sealed record ValorMetaIndicador(byte Identidade, float Valor);
}

namespace Solribex.Maquina.Mensagens.ModuloControlador.TiposAplicacao.Dados.Parametros
{
    public sealed record ParametroTipoAplicacao(byte Identidade, string Nome, float Valor);
}

namespace Solribex.Maquina.Mensagens.ModuloControlador.DispositivosAplicando.Dados
{
    public readonly record struct IdentidadeDispositivoAplicando(IdentidadeDispositivo IdentidadeDispositivo, IdentidadeTipoAplicacao IdentidadeTipoAplicacao);

    public sealed record DispositivoAplicando(IdentidadeDispositivoAplicando Identidade, IReadOnlyList<ValorMetaSensor> MetasSensor, IReadOnlyList<ValorMetaAlarme> MetasAlarme, IReadOnlyList<ValorMetaIndicador> MetasIndicador, IReadOnlyList<ParametroTipoAplicacao> Parametros);
}

namespace Solribex.Maquina.Mensagens.ModuloControlador.DispositivosAplicando
{
    public enum AvisosDispositivoAplicando
    {
        Nenhum = 0,
        NaoEncontrado,
    }

    public sealed record ObterDispositivoAplicando(IdentidadeDispositivo IdentidadeDispositivo, IdentidadeDispositivoAplicando Identidade) : IMessage<Result<DispositivoAplicando, AvisosDispositivoAplicando>>;

    public sealed record CadastrarDispositivoAplicando(IdentidadeDispositivo IdentidadeDispositivo, DispositivoAplicando DispositivoAplicando) : IMessage<AvisosDispositivoAplicando>;
}

namespace Solribex.Maquina.Mensagens.ModuloControlador.DispositivosAplicando.Eventos
{
    public sealed record DispositivoAplicandoCadastrado(DispositivoAplicando DispositivoAplicando);
}

namespace Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados
{
    /// <summary>A controlling device: the GPS offset, its parameters, the implement's sections and the speed range.</summary>
    public sealed record DispositivoControlando(IdentidadeDispositivoControlando Identidade, GeoSizeUtm2D Deslocamento, IReadOnlyList<ParametroTipoAplicacao> Parametros, IReadOnlyList<DispositivoControlandoSecao> Secoes, KilometrePerHour? VelocidadeMinima, KilometrePerHour? VelocidadeMaxima);
}

namespace Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando
{
    public sealed record ObterDispositivoControlando(IdentidadeDispositivo IdentidadeDispositivo, IdentidadeDispositivoControlando Identidade) : IMessage<Result<DispositivoControlando, AvisosDispositivoControlando>>;

    public sealed record CadastrarDispositivoControlando(IdentidadeDispositivo IdentidadeDispositivo, DispositivoControlando DispositivoControlando) : IMessage<AvisosDispositivoControlando>;
}

namespace Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Eventos
{
    public sealed record DispositivoControlandoCadastrado(DispositivoControlando DispositivoControlando);
}
