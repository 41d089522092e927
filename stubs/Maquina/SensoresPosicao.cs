// Stand-in for the machine's position-sensor settings and simulators.
using Solribex.Domain.Application.Messaging;
using Solribex.Maquina.Embarcado.Componentes.Mensagens.ModuloBasico.SensoresPosicao.Dados;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;

namespace Solribex.Maquina.Embarcado.Componentes.Mensagens.ModuloBasico.SensoresPosicao.Dados
{
    public enum TipoSensorPosicao
    {
        PrecisoBasico,
        BaseTIMXPressA1,
        AntenaP2B,
        AntenaP3A,
        AntenaP3B,
        AntenaP4P5AC,
        AntenaP4P5B,
        AntenaP6DAC,
        AntenaP6DB,
        AntenaP6ENBC,
        AntenaP6ENBD,
        AntenaP6FP1P2,
        AntenaP7,
    }
}

namespace Solribex.Maquina.Embarcado.Componentes.Mensagens.ModuloSimulado
{
    public enum AvisosComponenteSimulado
    {
        Ok = 0,
        Sucesso = Ok,
        Nenhum = Ok,
        PortaInvalida,
        ParametroInvalido,
    }

    /// <summary>Opens (or closes) the precise position sensor on a serial port.</summary>
    public sealed class AlterarSensorPosicaoPrecisoSerial : IMessage<AvisosComponenteSimulado>
    {
        public AlterarSensorPosicaoPrecisoSerial(IdentidadeDispositivo identidadeDispositivo, bool inicializar, string porta, uint baudrate, bool preciso, TipoSensorPosicao tipo)
        {
            IdentidadeDispositivo = identidadeDispositivo;
            Inicializar = inicializar;
            Porta = porta;
            Baudrate = baudrate;
            Preciso = preciso;
            Tipo = tipo;
        }

        public IdentidadeDispositivo IdentidadeDispositivo { get; }

        public bool Inicializar { get; }

        public string Porta { get; }

        public uint Baudrate { get; }

        public bool Preciso { get; }

        public TipoSensorPosicao Tipo { get; }
    }
}

namespace Solribex.Maquina.Embarcado.Componentes.Mensagens.ModuloSimulado.ModuloBasico
{
    /// <summary>Drives the position sensor from a file of positions ("east;north" in metres, one a line); an empty
    /// name drives it straight ahead from where the vehicle is. The number is the time between positions (ms).</summary>
    public sealed class AlterarSensorPosicaoArquivo : IMessage<AvisosComponenteSimulado>
    {
        public AlterarSensorPosicaoArquivo(IdentidadeDispositivo identidadeDispositivo, int periodo, string arquivo)
        {
            IdentidadeDispositivo = identidadeDispositivo;
            Periodo = periodo;
            Arquivo = arquivo;
        }

        public IdentidadeDispositivo IdentidadeDispositivo { get; }

        public int Periodo { get; }

        public string Arquivo { get; }
    }

    /// <summary>Drives the position sensor from a FlightGear simulator at the given address.</summary>
    public sealed class AlterarSensorPosicaoFligthGear : IMessage<AvisosComponenteSimulado>
    {
        public AlterarSensorPosicaoFligthGear(IdentidadeDispositivo identidadeDispositivo, bool inicializar, string ip, bool preciso)
        {
            IdentidadeDispositivo = identidadeDispositivo;
            Inicializar = inicializar;
            Ip = ip;
            Preciso = preciso;
        }

        public IdentidadeDispositivo IdentidadeDispositivo { get; }

        public bool Inicializar { get; }

        public string Ip { get; }

        public bool Preciso { get; }
    }
}
