// Stand-in for the machine's guidance messages: the vehicle's position and the AB lines it keeps.
using System.Collections.Generic;
using Solribex.Domain.Application.Messaging;
using Solribex.Maquina.Controladores.Mensagens.Controladores;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;
using Solribex.Mathematics.Model.Geographic;

namespace Solribex.Maquina.Controladores.Mensagens.Veiculo
{
    public sealed class ObterPosicaoVeiculo : IMessage<Position2D>
    {
        public ObterPosicaoVeiculo(IdentidadeDispositivo identidadeDispositivo)
        {
            IdentidadeDispositivo = identidadeDispositivo;
        }

        public IdentidadeDispositivo IdentidadeDispositivo { get; }
    }

    public sealed class ObterLinhasAbGuardadas : IMessage<IReadOnlyList<string>>
    {
        public ObterLinhasAbGuardadas(IdentidadeDispositivo identidadeDispositivo)
        {
            IdentidadeDispositivo = identidadeDispositivo;
        }

        public IdentidadeDispositivo IdentidadeDispositivo { get; }
    }

    /// <summary>Keeps a guidance line (AB or free curve) under a name.</summary>
    public sealed class GuardarLinhaAb : IMessage<AvisosControlador>
    {
        public GuardarLinhaAb(IdentidadeDispositivo identidadeDispositivo, string nome, IReadOnlyList<Position2D> pontos)
        {
            IdentidadeDispositivo = identidadeDispositivo;
            Nome = nome;
            Pontos = pontos;
        }

        public IdentidadeDispositivo IdentidadeDispositivo { get; }

        public string Nome { get; }

        public IReadOnlyList<Position2D> Pontos { get; }
    }

    public sealed class ApagarLinhaAb : IMessage<AvisosControlador>
    {
        public ApagarLinhaAb(IdentidadeDispositivo identidadeDispositivo, string nome)
        {
            IdentidadeDispositivo = identidadeDispositivo;
            Nome = nome;
        }

        public IdentidadeDispositivo IdentidadeDispositivo { get; }

        public string Nome { get; }
    }
}

namespace Solribex.Maquina.Controladores.Mensagens.Veiculo
{
    public sealed class ObterPontosLinhaAb : IMessage<IReadOnlyList<Position2D>>
    {
        public ObterPontosLinhaAb(IdentidadeDispositivo identidadeDispositivo, string nome)
        {
            IdentidadeDispositivo = identidadeDispositivo;
            Nome = nome;
        }

        public IdentidadeDispositivo IdentidadeDispositivo { get; }

        public string Nome { get; }
    }
}
