// Stand-in for the machine's controlling-device records: the parameters each controller keeps on the device,
// and the repository that reads them through the bus.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solribex.Domain.Application.Messaging;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloBase.DispositivosControlando;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.TiposAplicacao;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.TiposControlador.Dados;
using Solribex.Mathematics.Model.Dimensions.Length;

namespace Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados
{
    /// <summary>A section of the implement: its width.</summary>
    public class DispositivoControlandoSecao
    {
        public DispositivoControlandoSecao(Metre largura)
        {
            Largura = largura;
        }

        public Metre Largura { get; }
    }
}

namespace Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando
{
    public enum AvisosDispositivoControlando
    {
        Nenhum = 0,
        NaoEncontrado,
    }
}

namespace Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloBase.DispositivosControlando
{
    public class DispositivoControlando<TParametros>
        where TParametros : class
    {
        public DispositivoControlando(IdentidadeDispositivoControlando identidade, TParametros parametros, IReadOnlyList<DispositivoControlandoSecao> secoes)
        {
            Identidade = identidade;
            Parametros = parametros;
            Secoes = secoes;
        }

        public IdentidadeDispositivoControlando Identidade { get; }

        public TParametros Parametros { get; }

        public IReadOnlyList<DispositivoControlandoSecao> Secoes { get; }
    }

    public sealed class ObterDispositivoControlandoFertil : IMessage<Result<DispositivoControlando<ParametroTipoAplicacaoFertil>, AvisosDispositivoControlando>>
    {
        public ObterDispositivoControlandoFertil(IdentidadeDispositivoControlando identidade)
        {
            Identidade = identidade;
        }

        public IdentidadeDispositivoControlando Identidade { get; }
    }
}

namespace Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.TiposAplicacao
{
    /// <summary>Parameters of a fertiliser controller (doses in kg/ha, calibration in kg per motor turn).</summary>
    public class ParametroTipoAplicacaoFertil
    {
        public float? Dose1 { get; set; }

        public float? Dose2 { get; set; }

        public float? Dose3 { get; set; }

        public float? CalibracaoProdutoUm { get; set; }

        public float? RpmLimiteMaximoP1 { get; set; }

        public float? RpmLimiteMinimoP1 { get; set; }

        public float? NivelAlarmeTanqueProdutoUm { get; set; }

        public static ParametroTipoAplicacaoFertil Padrao() => new ParametroTipoAplicacaoFertil
        {
            Dose1 = 100f,
            Dose2 = 200f,
            Dose3 = 300f,
            CalibracaoProdutoUm = 0.5f,
            RpmLimiteMaximoP1 = 120f,
            RpmLimiteMinimoP1 = 5f,
            NivelAlarmeTanqueProdutoUm = 500f,
        };

        public ParametroTipoAplicacaoFertil Clone() => (ParametroTipoAplicacaoFertil)MemberwiseClone();
    }
}

namespace Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.DispositivosControlando
{
    public static class RepositorioDispositivoControlandoFertil
    {
        public static Task<Result<DispositivoControlando<ParametroTipoAplicacaoFertil>, AvisosDispositivoControlando>> Obter(Bus bus, IdentidadeDispositivo identidadeDispositivo, IdentidadeDispositivo identidadeDispositivoDono, IdentidadeTipoControlador identidadeTipoControlador)
            => bus.Send(new ObterDispositivoControlandoFertil(new IdentidadeDispositivoControlando(identidadeDispositivo, identidadeTipoControlador)));
    }
}
