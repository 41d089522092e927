// Stand-in for Solribex.Mathematics: a colour as alpha, red, green and blue bytes.
namespace Solribex.Mathematics.Model.Drawing
{
    public readonly record struct Color(byte A, byte R, byte G, byte B)
    {
        public Color(byte r, byte g, byte b)
            : this(255, r, g, b)
        {
        }

        public static Color FromArgb(byte r, byte g, byte b)
        {
            return new Color(r, g, b);
        }
    }
}
