/*
 * Plain data record for one alarm, holding its identifier, the time it was raised and the
 * Position2D where it happened, all settable after construction.
 */
using System;
using Solribex.Mathematics.Model.Geographic;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilHidraulico.Operacao
{
    public class Alarme
    {
        #region Construtor
        /// <summary>
        /// Arguments are stored as given, with no null or range checks.
        /// </summary>
        public Alarme(string identidade, DateTime dataHoraAlarme, Position2D posicao)
        {
            Identidade = identidade;
            DataHoraAlarme = dataHoraAlarme;
            Posicao = posicao;
        }
        #endregion

        #region Propriedades

        public string Identidade { get; set; }
        

        public DateTime DataHoraAlarme { get; set; }
        

        public Position2D Posicao { get; set; }
        #endregion
    }
}
