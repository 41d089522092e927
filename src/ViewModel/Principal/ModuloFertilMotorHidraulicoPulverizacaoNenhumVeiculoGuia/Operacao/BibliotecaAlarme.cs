/*
 * Plain data holders with no validation. One is an alarm record holding a name, a timestamp, a 2D
 * position and a float reading, with a one-line text form. The other two are identity/value string
 * pairs.
 */
using System;
using Solribex.Mathematics.Model.Geographic;
using Solribex.Mathematics.Model.TimeDate;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia.Operacao
{
    public class BibliotecaAlarme
    {
        /// <summary>
        /// The parameterless constructor leaves Nome and the other reference-typed properties at
        /// their defaults until they are set.
        /// </summary>
        public BibliotecaAlarme()
        {

        }

        public BibliotecaAlarme(string nome, CoarseSolribexEpochDateTime dataHoraAlarme, Position2D posicao, float valor)
        {
            Nome = nome;
            DataHoraAlarme = dataHoraAlarme;
            Posicao = posicao;
            Valor = valor;
        }
        public string Nome { get; set; }
        public CoarseSolribexEpochDateTime DataHoraAlarme { get; set; }
        public Position2D Posicao { get; set; }
        public float Valor { get; set; }

        /// <summary>
        /// Joins the four fields with " - ", using each field's own text form. For example, Nome
        /// "X" and Valor 1.5 give "X - &lt;time&gt; - &lt;position&gt; - 1.5", and a null Nome
        /// prints as empty text.
        /// </summary>
        public override string ToString()
        {
            return String.Format("{0} - {1} - {2} - {3}", Nome, DataHoraAlarme, Posicao, Valor);
        }
    }

    /// <summary>
    /// Holds both the identity and the value as strings, so any numeric reading must be converted
    /// by the caller.
    /// </summary>
    public class Indicador
    {
        public Indicador(string identidade, string valor)
        {
            Identidade = identidade;
            Valor = valor;
        }

        public string Identidade { get; set; }
        public string Valor { get; set; }
    }

    /// <summary>
    /// Has the same shape as Indicador, a string identity paired with a string value.
    /// </summary>
    public class Sensor
    {
        public Sensor(string identidade, string valor)
        {
            Identidade = identidade;
            Valor = valor;
        }

        public string Identidade { get; set; }
        public string Valor { get; set; }
    }
}
