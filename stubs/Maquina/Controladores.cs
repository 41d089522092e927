// Stand-in for the machine's controller messages: start, stop, status, command and parameters of a controller,
// the fertiliser tests, the dose table, and the controller as the device reports it.
using System.Collections.Generic;
using Solribex.Domain.Application.Messaging;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloBase.DispositivosControlando;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.TiposAplicacao;
using Solribex.Maquina.Controladores.Mensagens.Controladores;
using Solribex.Maquina.Controladores.Mensagens.ModuloFertil.Controle;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Trabalhos.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Mathematics.Model.Dimensions.Speed;

namespace Solribex.Maquina.Controladores.Mensagens.Controladores
{
    public enum AvisosControlador
    {
        Ok = 0,
        Nenhum = Ok,
        ControladorNaoInicializado,
        ControladorJaInicializado,
        ControladorNaoInstalado,
        ParametroInvalido,
        VelocidadeInvalida,
    }

    public class SessaoDeTrabalhoControlador
    {
        public SessaoDeTrabalhoControlador(IReadOnlyList<DispositivoControlandoSecao> secoes)
        {
            Secoes = secoes;
        }

        public IReadOnlyList<DispositivoControlandoSecao> Secoes { get; }
    }

    public class ConfiguracaoControlador
    {
        public ConfiguracaoControlador(SessaoDeTrabalhoControlador sessaoDeTrabalho)
        {
            SessaoDeTrabalho = sessaoDeTrabalho;
        }

        public SessaoDeTrabalhoControlador SessaoDeTrabalho { get; }
    }

    /// <summary>A controller running on the device.</summary>
    public class Controlador
    {
        public Controlador(IdentidadeDispositivoControlando identidade, ConfiguracaoControlador configuracaoControlador)
        {
            Identidade = identidade;
            ConfiguracaoControlador = configuracaoControlador;
        }

        public IdentidadeDispositivoControlando Identidade { get; }

        public ConfiguracaoControlador ConfiguracaoControlador { get; }
    }

    /// <summary>Starts a controller for the work in progress.</summary>
    public sealed class InicializarControlador : IMessage<Result<Controlador, AvisosControlador>>
    {
        public InicializarControlador(IdentidadeDispositivoControlando identidade, IdentidadeTrabalho identidadeTrabalho)
        {
            Identidade = identidade;
            IdentidadeTrabalho = identidadeTrabalho;
        }

        public IdentidadeDispositivoControlando Identidade { get; }

        public IdentidadeTrabalho IdentidadeTrabalho { get; }
    }

    public sealed class FinalizarControlador : IMessage<AvisosControlador>
    {
        public FinalizarControlador(IdentidadeDispositivoControlando identidade)
        {
            Identidade = identidade;
        }

        public IdentidadeDispositivoControlando Identidade { get; }
    }

    /// <summary>Starts (true) or stops (false) the application of a controller.</summary>
    public sealed class AlterarStatusControlador : IMessage<AvisosControlador>
    {
        public AlterarStatusControlador(IdentidadeDispositivoControlando identidade, bool aplicando)
        {
            Identidade = identidade;
            Aplicando = aplicando;
        }

        public IdentidadeDispositivoControlando Identidade { get; }

        public bool Aplicando { get; }
    }
}

namespace Solribex.Maquina.Controladores.Mensagens.Controladores.Eventos
{
    public sealed class ControladorFinalizado
    {
        public ControladorFinalizado(IdentidadeDispositivoControlando identidade)
        {
            Identidade = identidade;
        }

        public IdentidadeDispositivoControlando Identidade { get; }
    }

    /// <summary>Raised by the device when it changes a fertiliser controller's parameters itself (the RPM test).</summary>
    public sealed class ParametrosControladorFertilAlterados
    {
        public ParametrosControladorFertilAlterados(IdentidadeDispositivoControlando identidade, ParametroTipoAplicacaoFertil parametros)
        {
            Identidade = identidade;
            Parametros = parametros;
        }

        public IdentidadeDispositivoControlando Identidade { get; }

        public ParametroTipoAplicacaoFertil Parametros { get; }
    }
}

namespace Solribex.Maquina.Controladores.Mensagens.ModuloFertil.Controle
{
    public enum EnumProduto
    {
        Um = 1,
        Dois = 2,
        Tres = 3,
    }

    /// <summary>What the operator asks of a fertiliser controller: fixed dose, or variable rate from a map.</summary>
    public class ComandoControladorFertil
    {
        public bool TaxaVariada { get; set; }

        public float DoseProduto1 { get; set; }

        public ComandoControladorFertil Clone() => (ComandoControladorFertil)MemberwiseClone();
    }

    public sealed class AlterarComandoControladorFertil : IMessage<AvisosControlador>
    {
        public AlterarComandoControladorFertil(IdentidadeDispositivoControlando identidade, ComandoControladorFertil comando)
        {
            Identidade = identidade;
            Comando = comando;
        }

        public IdentidadeDispositivoControlando Identidade { get; }

        public ComandoControladorFertil Comando { get; }
    }

    public sealed class AlterarParametrosControladorFertil : IMessage<AvisosControlador>
    {
        public AlterarParametrosControladorFertil(IdentidadeDispositivoControlando identidade, ParametroTipoAplicacaoFertil parametros)
        {
            Identidade = identidade;
            Parametros = parametros;
        }

        public IdentidadeDispositivoControlando Identidade { get; }

        public ParametroTipoAplicacaoFertil Parametros { get; }
    }
}

namespace Solribex.Maquina.Controladores.Mensagens.Fertil
{
    /// <summary>Weight (calibration) test: turn the metering motor a number of times to collect the product.</summary>
    public sealed class ComandoFertilPeso : IMessage<AvisosControlador>
    {
        public ComandoFertilPeso(IdentidadeDispositivo identidadeDispositivo, IdentidadeDispositivoControlando identidade, int secao, float rpm, int voltas, EnumProduto produto)
        {
            IdentidadeDispositivo = identidadeDispositivo;
            Identidade = identidade;
            Secao = secao;
            Rpm = rpm;
            Voltas = voltas;
            Produto = produto;
        }

        public IdentidadeDispositivo IdentidadeDispositivo { get; }

        public IdentidadeDispositivoControlando Identidade { get; }

        public int Secao { get; }

        public float Rpm { get; }

        public int Voltas { get; }

        public EnumProduto Produto { get; }
    }

    /// <summary>Maximum-RPM test: open the valve up to the given RPM and keep the RPM the motor reached.</summary>
    public sealed class ComandoFertilRPM : IMessage<AvisosControlador>
    {
        public ComandoFertilRPM(IdentidadeDispositivo identidadeDispositivo, IdentidadeDispositivoControlando identidade, float rpm, EnumProduto produto)
        {
            IdentidadeDispositivo = identidadeDispositivo;
            Identidade = identidade;
            Rpm = rpm;
            Produto = produto;
        }

        public IdentidadeDispositivo IdentidadeDispositivo { get; }

        public IdentidadeDispositivoControlando Identidade { get; }

        public float Rpm { get; }

        public EnumProduto Produto { get; }
    }

    public class TabelaDoseMinimaMaxima
    {
        public TabelaDoseMinimaMaxima(KilometrePerHour velocidade, float doseMinimo, float doseMaximo)
        {
            Velocidade = velocidade;
            DoseMinimo = doseMinimo;
            DoseMaximo = doseMaximo;
        }

        public KilometrePerHour Velocidade { get; }

        public float DoseMinimo { get; }

        public float DoseMaximo { get; }
    }

    /// <summary>The smallest and largest dose (kg/ha) the controller can apply at a speed.</summary>
    public sealed class ObterTabelaDoseMinimaMaxima : IMessage<Result<TabelaDoseMinimaMaxima, AvisosControlador>>
    {
        public ObterTabelaDoseMinimaMaxima(IdentidadeDispositivoControlando identidade, KilometrePerHour velocidade)
        {
            Identidade = identidade;
            Velocidade = velocidade;
        }

        public IdentidadeDispositivoControlando Identidade { get; }

        public KilometrePerHour Velocidade { get; }
    }
}

namespace Solribex.Maquina.Controladores.Mensagens.ModuloFertil.Controle
{
    /// <summary>The product now in the tank (kg), after the operator filled it.</summary>
    public sealed class AlterarQuantidadeProdutoFertil : IMessage<AvisosControlador>
    {
        public AlterarQuantidadeProdutoFertil(IdentidadeDispositivoControlando identidade, float quantidade)
        {
            Identidade = identidade;
            Quantidade = quantidade;
        }

        public IdentidadeDispositivoControlando Identidade { get; }

        public float Quantidade { get; }
    }
}

namespace Solribex.Maquina.Controladores.Mensagens.Controladores
{
    /// <summary>Which fertiliser, sprayer and vehicle controllers the device has (e.g. "MotorHidraulico", "Nenhum", "Guia").</summary>
    public sealed record ConfiguracaoControladores(string Fertil, string Pulverizacao, string Veiculo);

    public sealed class ObterConfiguracaoControladores : IMessage<ConfiguracaoControladores>
    {
        public ObterConfiguracaoControladores(IdentidadeDispositivo identidadeDispositivo)
        {
            IdentidadeDispositivo = identidadeDispositivo;
        }

        public IdentidadeDispositivo IdentidadeDispositivo { get; }
    }
}
