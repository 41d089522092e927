/*
 * Mutable pair of a sensor identifier and its reading, both stored as strings exactly as passed to
 * the constructor.
 */
namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilHidraulico.Operacao
{
    public class Sensor
    {
        #region Construtor

        public Sensor(string identidade, string valor)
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
