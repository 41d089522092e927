/*
 * Holds a name, a color and a numeric value that are set once in the constructor and then only
 * read through getter properties.
 */
using Solribex.Mathematics.Model.Drawing;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilHidraulico
{
    public class ChartElement
    {
        private string name;
        private Color color;
        private float value;

        /// <summary>
        /// Arguments are stored as given, with no checks.
        /// </summary>
        public ChartElement(string name, Color color, float value)
        {
            this.name = name;
            this.color = color;
            this.value = value;
        }

        public string Name => name;

        public Color Color => color;

        public float Value => value;
    }
}
