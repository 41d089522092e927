/*
 * Describes controller variants as combinable bit flags and maps a Portuguese description of each
 * supported variant to its flag combination. Each flag marks one option: cutting, disc, two motors
 * or variable rate. GetTiposControladores builds a new dictionary on every call, so a caller can
 * change its own copy without affecting other callers.
 */
using System;
using System.Collections.Generic;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.Enums
{
    /// <summary>
    /// Each member is a distinct power of two, so OR-ed combinations never collide; for example
    /// ComCorte|ComDisco|TaxaVariada is 1+2+8 = 11.
    /// </summary>
    [Flags]
    public enum TipoControlador
    {
        /// <summary>
        /// Zero means no option is set, and HasFlag(Nenhum) returns true for any value, so test for
        /// it by equality.
        /// </summary>
        Nenhum = 0,
        ComCorte = 1,
        ComDisco = 2,
        ComDoisMotores = 4,
        TaxaVariada = 8,
    }

    public static class TipoControladorHelper
    {
        /// <summary>
        /// Returns twelve of the sixteen possible combinations: ComCorte is never paired with
        /// ComDoisMotores here, so a value such as 5 has no description.
        /// </summary>
        public static Dictionary<string, TipoControlador> GetTiposControladores()
        {
            var tiposControlador = new Dictionary<string, TipoControlador>();
            // Dictionary.Add throws on a duplicate key, so each description string must stay
            // unique.
            tiposControlador.Add("Sem corte, sem disco, um motor e taxa fixa", TipoControlador.Nenhum);
            tiposControlador.Add("Sem corte, sem disco, um motor e taxa variada", TipoControlador.TaxaVariada);
            tiposControlador.Add("Sem corte, com disco, um motor e taxa fixa", TipoControlador.ComDisco);
            tiposControlador.Add("Sem corte, com disco, um motor e taxa variada", TipoControlador.ComDisco | TipoControlador.TaxaVariada);
            tiposControlador.Add("Com corte, sem disco, um motor e taxa fixa", TipoControlador.ComCorte);
            tiposControlador.Add("Com corte, sem disco, um motor e taxa variada", TipoControlador.ComCorte | TipoControlador.TaxaVariada);
            tiposControlador.Add("Com corte, com disco, um motor e taxa fixa", TipoControlador.ComCorte | TipoControlador.ComDisco);
            tiposControlador.Add("Com corte, com disco, um motor e taxa variada", TipoControlador.ComCorte | TipoControlador.ComDisco | TipoControlador.TaxaVariada);
            tiposControlador.Add("Sem corte, sem disco, dois motores e taxa fixa", TipoControlador.ComDoisMotores);
            tiposControlador.Add("Sem corte, sem disco, dois motores e taxa variada", TipoControlador.ComDoisMotores | TipoControlador.TaxaVariada);
            tiposControlador.Add("Sem corte, com disco, dois motores e taxa fixa", TipoControlador.ComDisco | TipoControlador.ComDoisMotores);
            tiposControlador.Add("Sem corte, com disco, dois motores e taxa variada", TipoControlador.ComDisco | TipoControlador.ComDoisMotores | TipoControlador.TaxaVariada);

            return tiposControlador;
        }
    }
}
