/*
 * Mutable pair of an identifier and a display value, both kept as strings.
 */
namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilHidraulico.Operacao
{
    public class Indicador
    {
        #region Construtor

        /// <summary>
        /// Values are stored unchanged; no parsing or formatting happens here.
        /// </summary>
        public Indicador(string identidade, string valor)
        {
            Identidade = identidade;
            Valor = valor;
        }
        #endregion

        #region Propriedades

        public string Identidade { get; set; }
        
        public string Valor { get; set; }
        #endregion
    }
}
