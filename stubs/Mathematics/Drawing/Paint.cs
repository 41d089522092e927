// Stand-in for Solribex.Mathematics: how a line or an area is painted: stroke width, colour and whether it is filled.
namespace Solribex.Mathematics.Model.Drawing
{
    public sealed class Paint
    {
        public Paint(float width, Color color, bool fill)
        {
            Width = width;
            Color = color;
            Fill = fill;
        }

        public float Width { get; }

        public Color Color { get; }

        public bool Fill { get; }
    }
}
