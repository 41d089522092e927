// Stand-in for Solribex.Mathematics: named colours.
namespace Solribex.Mathematics.Model.Drawing
{
    public static class Colors
    {
        public static Color Black => new Color(0, 0, 0);
    }
}
