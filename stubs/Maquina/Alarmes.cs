// Stand-in for the machine's alarm records and the query that pages through them.
using Solribex.Domain.Application.Messaging;
using Solribex.Framework.Modelo.Consulta;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.Alarmes.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.TiposAplicacao.Dados;
using Solribex.Mathematics.Model.Geographic;
using Solribex.Mathematics.Model.TimeDate;

namespace Solribex.Maquina.Mensagens.ModuloControlador.Alarmes.Dados
{
    public class Alarme
    {
        public Alarme(IdentidadeTipoAplicacao identidadeTipoAplicacao, string nome, CoarseSolribexEpochDateTime dataHora, Position2D posicao, float valor, bool critico)
        {
            Critico = critico;
            IdentidadeTipoAplicacao = identidadeTipoAplicacao;
            Nome = nome;
            DataHora = dataHora;
            Posicao = posicao;
            Valor = valor;
        }

        public IdentidadeTipoAplicacao IdentidadeTipoAplicacao { get; }

        public string Nome { get; }

        public CoarseSolribexEpochDateTime DataHora { get; }

        public Position2D Posicao { get; }

        public float Valor { get; }

        /// <summary>The operator must act at once.</summary>
        public bool Critico { get; }
    }
}

namespace Solribex.Maquina.Mensagens.ModuloControlador.Alarmes
{
    public enum AvisosAlarme
    {
        Nenhum = 0,
        PaginaInvalida,
    }

    public sealed class ObterTodosAlarmesTipoAplicacao : IMessage<Result<PaginaResultado<Alarme>, AvisosAlarme>>
    {
        public ObterTodosAlarmesTipoAplicacao(IdentidadeDispositivo identidadeDispositivo, IdentidadeTipoAplicacao identidadeTipoAplicacao, int inicio, int quantidade)
        {
            IdentidadeDispositivo = identidadeDispositivo;
            IdentidadeTipoAplicacao = identidadeTipoAplicacao;
            Inicio = inicio;
            Quantidade = quantidade;
        }

        public IdentidadeDispositivo IdentidadeDispositivo { get; }

        public IdentidadeTipoAplicacao IdentidadeTipoAplicacao { get; }

        public int Inicio { get; }

        public int Quantidade { get; }
    }
}
