/*
 * Pairs a component identity with a button state, and shows the item in lists as the identity's
 * Valor converted to text with the current culture.
 */
namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Informacao
{
    public class Componete
    {
        public Solribex.Maquina.Mensagens.ModuloEmbarcado.Componentes.Dados.IdentidadeComponente IdentidadeComponente
        {
            get;
            set;
        }

        public Solribex.Aplicacao.Fertil.BasicFertil.Core.Estados.EstadosDoBotao EstadosDoBotao
        {
            get;
            set;
        }

        public override string ToString ()
        {
            return IdentidadeComponente.Valor.ToString(System.Globalization.CultureInfo.CurrentCulture);
        }
    }
}
