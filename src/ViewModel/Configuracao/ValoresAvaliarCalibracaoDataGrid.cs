/*
 * Holds one row of a four-column data grid as plain strings passed to the constructor. Values are
 * stored as given, with no parsing, validation or change notification, so null is allowed in every
 * column.
 */
namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao
{
    public class ValoresAvaliarCalibracaoDataGrid
    {
        private string velocidadeKilometrePerHourValue;
        private string minimaKiloHectareHoraValue;
        private string maximaKiloHectareHoraValue;
        private string calibracaoValue;

        /// <summary>
        /// The arguments map in order to the Velocidade, Minima, Maxima and Calibracao columns.
        /// </summary>
        public ValoresAvaliarCalibracaoDataGrid(string velocidade, string minima, string maxima, string calibracao)
        {
            velocidadeKilometrePerHourValue = velocidade;
            minimaKiloHectareHoraValue = minima;
            maximaKiloHectareHoraValue = maxima;
            calibracaoValue = calibracao;
        }

        public string Velocidade
        {
            get
            {
                // The getter returns the stored text unchanged, so any formatting or units must be
                // applied before the row is built.
                return velocidadeKilometrePerHourValue;
            }
            set
            {
                velocidadeKilometrePerHourValue = value;
            }
        }
        public string Minima
        {
            get
            {
                return minimaKiloHectareHoraValue;
            }
            set
            {
                minimaKiloHectareHoraValue = value;
            }
        }
        public string Maxima
        {
            get
            {
                return maximaKiloHectareHoraValue;
            }
            set
            {
                maximaKiloHectareHoraValue = value;
            }
        }
        public string Calibracao
        {
            get
            {
                return calibracaoValue;
            }
            set
            {
                // The setter raises no change notification, so code that relies on notifications
                // to refresh the grid will not see this assignment.
                calibracaoValue = value;
            }
        }
    }
}
