// Stand-in for the device: the guidance part of the simulated machine (position and the AB lines kept).
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solribex.Maquina.Controladores.Mensagens.Controladores;
using Solribex.Maquina.Controladores.Mensagens.Veiculo;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;
using Solribex.Mathematics.Model.Geographic;

namespace Solribex.Maquina
{
    public sealed partial class MaquinaSimulada
    {
        private readonly Dictionary<IdentidadeDispositivo, Dictionary<string, IReadOnlyList<Position2D>>> linhasAb = new Dictionary<IdentidadeDispositivo, Dictionary<string, IReadOnlyList<Position2D>>>();

        private void RegistrarVeiculo()
        {
            bus.RegisterHandler<ObterPosicaoVeiculo, Position2D>(m => Task.FromResult(Posicao));
            bus.RegisterHandler<ObterLinhasAbGuardadas, IReadOnlyList<string>>(m =>
            {
                lock (trava)
                    return Task.FromResult<IReadOnlyList<string>>(Linhas(m.IdentidadeDispositivo).Keys.ToList());
            });
            bus.RegisterHandler<ObterPontosLinhaAb, IReadOnlyList<Position2D>>(m =>
            {
                lock (trava)
                    return Task.FromResult(Linhas(m.IdentidadeDispositivo).TryGetValue(m.Nome ?? string.Empty, out var pontos) ? pontos : new Position2D[0]);
            });
            bus.RegisterHandler<GuardarLinhaAb, AvisosControlador>(m =>
            {
                if (string.IsNullOrWhiteSpace(m.Nome) || m.Pontos.Count < 2)
                    return Task.FromResult(AvisosControlador.ParametroInvalido);
                lock (trava)
                    Linhas(m.IdentidadeDispositivo)[m.Nome] = m.Pontos.ToList();
                return Task.FromResult(AvisosControlador.Ok);
            });
            bus.RegisterHandler<ApagarLinhaAb, AvisosControlador>(m =>
            {
                lock (trava)
                    return Task.FromResult(Linhas(m.IdentidadeDispositivo).Remove(m.Nome) ? AvisosControlador.Ok : AvisosControlador.ParametroInvalido);
            });
        }

        private Dictionary<string, IReadOnlyList<Position2D>> Linhas(IdentidadeDispositivo identidadeDispositivo)
        {
            if (!linhasAb.TryGetValue(identidadeDispositivo, out var linhas))
                linhasAb[identidadeDispositivo] = linhas = new Dictionary<string, IReadOnlyList<Position2D>>();
            return linhas;
        }
    }
}
