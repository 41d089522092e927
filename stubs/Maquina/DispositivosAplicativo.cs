// Stand-in for the machine's device-application records (the settings each application keeps on the device)
// and the repositories that read and store them through the bus.
using System;
using System.Threading.Tasks;
using Solribex.Domain.Application.Messaging;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.DispositivosAplicativo;
using Solribex.Maquina.Embarcado.Componentes.Mensagens.ModuloBasico.SensoresPosicao.Dados;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;
using Solribex.Maquina.Mensagens.ModuloCapacidade.DispositivosAplicativo;

namespace Solribex.Maquina.Mensagens.ModuloCapacidade.DispositivosAplicativo
{
    public enum AvisosDispositivoAplicativo
    {
        Nenhum = 0,
        Nulo = Nenhum,
        DispositivoAplicativoNaoEncontrado,
        DispositivoAplicativoInvalido,
    }
}

namespace Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.DispositivosAplicativo
{
    /// <summary>Settings of one application, kept on the device.</summary>
    public abstract class ParametrosAplicativo
    {
        /// <summary>Puts the defaults of a device that has never been configured.</summary>
        public virtual void Inicializar()
        {
        }

        public ParametrosAplicativo Clone() => (ParametrosAplicativo)MemberwiseClone();
    }

    public class DispositivoAplicativo<TParametros>
        where TParametros : ParametrosAplicativo, new()
    {
        public DispositivoAplicativo()
            : this(default, new TParametros())
        {
        }

        public DispositivoAplicativo(IdentidadeDispositivo identidadeDispositivo, TParametros parametros)
        {
            IdentidadeDispositivo = identidadeDispositivo;
            Parametros = parametros;
        }

        public IdentidadeDispositivo IdentidadeDispositivo { get; }

        public TParametros Parametros { get; set; }
    }

    public sealed class ObterOuInicializarDispositivoAplicativo<TParametros> : IMessage<Result<DispositivoAplicativo<TParametros>, AvisosDispositivoAplicativo>>
        where TParametros : ParametrosAplicativo, new()
    {
        public ObterOuInicializarDispositivoAplicativo(IdentidadeDispositivo identidadeDispositivo)
        {
            IdentidadeDispositivo = identidadeDispositivo;
        }

        public IdentidadeDispositivo IdentidadeDispositivo { get; }
    }

    public sealed class AlterarDispositivoAplicativo<TParametros> : IMessage<AvisosDispositivoAplicativo>
        where TParametros : ParametrosAplicativo, new()
    {
        public AlterarDispositivoAplicativo(IdentidadeDispositivo identidadeDispositivo, DispositivoAplicativo<TParametros> dispositivoAplicativo)
        {
            IdentidadeDispositivo = identidadeDispositivo;
            DispositivoAplicativo = dispositivoAplicativo;
        }

        public IdentidadeDispositivo IdentidadeDispositivo { get; }

        public DispositivoAplicativo<TParametros> DispositivoAplicativo { get; }
    }

    /// <summary>Reads (creating with defaults the first time) and stores a device application.</summary>
    public abstract class RepositorioDispositivoAplicativo<TParametros>
        where TParametros : ParametrosAplicativo, new()
    {
        public static Task<Result<DispositivoAplicativo<TParametros>, AvisosDispositivoAplicativo>> ObterOuInicializar(Bus bus, IdentidadeDispositivo identidadeDispositivo, IdentidadeDispositivo identidadeDispositivoDono)
            => bus.Send(new ObterOuInicializarDispositivoAplicativo<TParametros>(identidadeDispositivo));

        public static Task<AvisosDispositivoAplicativo> Alterar(Bus bus, IdentidadeDispositivo identidadeDispositivo, DispositivoAplicativo<TParametros> dispositivoAplicativo)
            => bus.Send(new AlterarDispositivoAplicativo<TParametros>(identidadeDispositivo, dispositivoAplicativo));
    }
}

namespace Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloFertilizacao.Aplicativos
{
    public class ParametrosAplicativoFertilizacao : ParametrosAplicativo
    {
        public string Porta { get; set; }

        public uint? Baudrate { get; set; }

        public TipoSensorPosicao? TipoAntena { get; set; }

        public float? VelocidadeTeoricaTeste { get; set; }

        public override void Inicializar()
        {
            Porta = "/dev/ttyHSL1";
            Baudrate = 115200;
            TipoAntena = TipoSensorPosicao.BaseTIMXPressA1;
        }
    }
}

namespace Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloFertilizacao.DispositivoAplicativos
{
    using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloFertilizacao.Aplicativos;

    public sealed class RepositorioDispositivoAplicativoFertilizacao : RepositorioDispositivoAplicativo<ParametrosAplicativoFertilizacao>
    {
    }
}

namespace Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloVeiculo.Aplicativos
{
    public class ParametrosAplicativoVeiculo : ParametrosAplicativo
    {
        public string Porta { get; set; }

        public int? Baudrate { get; set; }

        public TipoSensorPosicao? TipoAntena { get; set; }
    }
}

namespace Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloVeiculo.DispositivoAplicativos
{
    using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloVeiculo.Aplicativos;

    public sealed class RepositorioDispositivoAplicativoVeiculo : RepositorioDispositivoAplicativo<ParametrosAplicativoVeiculo>
    {
    }
}
