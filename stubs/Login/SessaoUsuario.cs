// Stand-in for the Login application's user session: the device the user works on and the work planning
// (with its maps) the user chose.
using System.Collections.Generic;
using Solribex.Aplicacao.Login.Aplicacao.GerenciamentoTrabalho;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;
using Solribex.Mathematics.Model.GeoMapping;

namespace Solribex.Aplicacao.Login.Aplicacao.GerenciamentoTrabalho
{
    /// <summary>A map of the work planning; Mapa may be null.</summary>
    public sealed record MapaPlanejamentoTrabalho(ShapeMap Mapa);

    public record PlanejamentoTrabalhoBase(IReadOnlyList<MapaPlanejamentoTrabalho> MapasPlanejamentoTrabalho);
}

namespace Solribex.Aplicacao.Login.Aplicacao.Login
{
    public class SessaoUsuario
    {
        public SessaoUsuario(IdentidadeDispositivo identidadeDispositivo, PlanejamentoTrabalhoBase planejamentoTrabalho)
        {
            IdentidadeDispositivo = identidadeDispositivo;
            PlanejamentoTrabalho = planejamentoTrabalho;
        }

        public IdentidadeDispositivo IdentidadeDispositivo { get; }

        public PlanejamentoTrabalhoBase PlanejamentoTrabalho { get; }
    }
}
