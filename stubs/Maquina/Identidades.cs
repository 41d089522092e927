// Stand-in for the machine's identities: device, application type, controller type, controlling device and
// the device session that the terminal opens.
namespace Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados
{
    public readonly record struct IdentidadeDispositivo(long Valor)
    {
        public override string ToString() => Valor.ToString();
    }
}

namespace Solribex.Maquina.Mensagens.ModuloControlador.TiposAplicacao.Dados
{
    public readonly record struct IdentidadeTipoAplicacao(byte Valor)
    {
        public static IdentidadeTipoAplicacao Fertil => new IdentidadeTipoAplicacao(1);
    }
}

namespace Solribex.Maquina.Mensagens.ModuloControlador.TiposControlador.Dados
{
    using Solribex.Maquina.Mensagens.ModuloControlador.TiposAplicacao.Dados;

    public readonly record struct IdentidadeTipoControlador(IdentidadeTipoAplicacao IdentidadeTipoAplicacao, byte Valor)
    {
        public static IdentidadeTipoControlador Fertil => new IdentidadeTipoControlador(IdentidadeTipoAplicacao.Fertil, 1);
    }
}

namespace Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados
{
    using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;
    using Solribex.Maquina.Mensagens.ModuloControlador.TiposControlador.Dados;

    public readonly record struct IdentidadeDispositivoControlando(IdentidadeDispositivo IdentidadeDispositivo, IdentidadeTipoControlador IdentidadeTipoControlador);
}

namespace Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloBase.TiposAplicacao
{
    using Solribex.Maquina.Mensagens.ModuloControlador.TiposAplicacao.Dados;

    public static class FabricaIdentidadeTipoAplicacao
    {
        public static IdentidadeTipoAplicacao Fertil { get; } = IdentidadeTipoAplicacao.Fertil;

        public static IdentidadeTipoAplicacao Pulverizacao { get; } = new IdentidadeTipoAplicacao(2);

        public static IdentidadeTipoAplicacao Veiculo { get; } = new IdentidadeTipoAplicacao(3);
    }
}

namespace Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.TiposControlador
{
    using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloBase.TiposAplicacao;
    using Solribex.Maquina.Mensagens.ModuloControlador.TiposControlador.Dados;

    public static class IdentidadeTipoControladorFertil
    {
        public static IdentidadeTipoControlador Fertil { get; } = IdentidadeTipoControlador.Fertil;
    }
}

namespace Solribex.Maquina.Mensagens.ModuloCapacidade.Trabalhos.Dados
{
    public readonly record struct IdentidadeTrabalho(long Valor);
}

namespace Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDoDispositivo.Dados
{
    using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;
    using Solribex.Maquina.Mensagens.ModuloCapacidade.Trabalhos.Dados;

    public readonly record struct IdentidadeSessaoDoDispositivo(IdentidadeDispositivo IdentidadeDispositivo);

    /// <summary>The session that the terminal opens on a device, for a work.</summary>
    public class SessaoDoDispositivo
    {
        public SessaoDoDispositivo(IdentidadeDispositivo identidadeDispositivo, IdentidadeTrabalho identidadeTrabalho)
        {
            Identidade = new IdentidadeSessaoDoDispositivo(identidadeDispositivo);
            IdentidadeTrabalho = identidadeTrabalho;
        }

        public IdentidadeSessaoDoDispositivo Identidade { get; }

        public IdentidadeTrabalho IdentidadeTrabalho { get; }
    }
}
