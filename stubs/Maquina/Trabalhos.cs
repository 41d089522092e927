// Stand-in for the machine's works (the field being worked, with its contour) and the query that reads one.
using Solribex.Domain.Application.Messaging;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Trabalhos.Dados;
using Solribex.Mathematics.Model.Geographic;

namespace Solribex.Maquina.Mensagens.ModuloCapacidade.Trabalhos.Dados
{
    public class Trabalho
    {
        public Trabalho(IdentidadeTrabalho identidade, string nome, GeoPolygon2D contorno)
        {
            Identidade = identidade;
            Nome = nome;
            Contorno = contorno;
        }

        public IdentidadeTrabalho Identidade { get; }

        public string Nome { get; }

        /// <summary>The field's contour.</summary>
        public GeoPolygon2D Contorno { get; }
    }
}

namespace Solribex.Maquina.Mensagens.ModuloCapacidade.Trabalhos
{
    public enum AvisosTrabalho
    {
        Nenhum = 0,
        TrabalhoNaoEncontrado,
    }

    public sealed class ObterTrabalho : IMessage<Result<Trabalho, AvisosTrabalho>>
    {
        public ObterTrabalho(IdentidadeDispositivo identidadeDispositivo, IdentidadeTrabalho identidadeTrabalho)
        {
            IdentidadeDispositivo = identidadeDispositivo;
            IdentidadeTrabalho = identidadeTrabalho;
        }

        public IdentidadeDispositivo IdentidadeDispositivo { get; }

        public IdentidadeTrabalho IdentidadeTrabalho { get; }
    }
}
