// Stand-in for the older machine API's simulated position sensor: the message that starts or stops simulating a
// theoretical position sensor, the sensor's status (UTM position, heading, speed) and the events it raises.
using Solribex.Domain.Application.Messaging;
using Solribex.Maquina.Embarcado.Componente.Mensagens.ModuloBasico.SensoresPosicao;
using Solribex.Maquina.Embarcado.Componente.Mensagens.ModuloBasico.SensoresPosicao.Dados;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;
using Solribex.Maquina.Mensagens.ModuloEmbarcado.ComponentesTeorico.Dados;
using Solribex.Mathematics.Model.Dimensions.Angle;
using Solribex.Mathematics.Model.Dimensions.Speed;
using Solribex.Mathematics.Model.Geographic;

namespace Solribex.Maquina.Embarcado.Componente.Mensagens.ModuloBasico.SensoresPosicao
{
    public enum AvisosSensorPosicao
    {
        Nenhum = 0,
        SensorPosicaoNaoEncontrado,
        SensorPosicaoNaoSimulado,
    }
}

namespace Solribex.Maquina.Embarcado.Componente.Mensagens.ModuloBasico.SensoresPosicao.Dados
{
    /// <summary>Where the sensor is (UTM metres), where it heads (degrees clockwise from north) and how fast.</summary>
    public sealed record StatusSensorPosicao(Position2D Posicao, Degree Heading, KilometrePerHour Velocidade)
    {
        public StatusSensorPosicao()
            : this(default, default, default)
        {
        }
    }
}

namespace Solribex.Maquina.Embarcado.Componente.Mensagens.ModuloBasico.SensoresPosicao.Eventos
{
    public sealed record SensorPosicaoCadastrado(IdentidadeComponenteTeorico Identidade);

    public sealed record SensorPosicaoDescadastrado(IdentidadeComponenteTeorico Identidade);

    public sealed record StatusSensorPosicaoAlterado(IdentidadeComponenteTeorico Identidade, StatusSensorPosicao StatusSensorPosicao);
}

namespace Solribex.Maquina.Embarcado.ComponenteTeorico.Mensagens.ModuloBasico.SensoresPosicao
{
    /// <summary>Starts (Simular) or stops simulating a theoretical position sensor. The stand-in never connects
    /// to the address and ports.</summary>
    public sealed record AlterarSimulacaoSensorPosicao(IdentidadeDispositivo IdentidadeDispositivo, IdentidadeComponenteTeorico Identidade, AlterarSimulacaoSensorPosicao.TipoSimulacaoSensorPosicao Tipo, bool Simular, string Ip, int PortaEntrada, int PortaSaida) : IMessage<AvisosSensorPosicao>
    {
        public enum TipoSimulacaoSensorPosicao
        {
            FlightGear,
        }
    }
}
