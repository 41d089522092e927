// Stand-in for Solribex.Mathematics: a size or offset on the ground, in UTM metres along X (east) and Y (north).
using Solribex.Mathematics.Model.Dimensions.Length;

namespace Solribex.Mathematics.Model.Geographic
{
    public readonly record struct GeoSizeUtm2D(Metre X, Metre Y)
    {
        public static GeoSizeUtm2D Zero => new GeoSizeUtm2D(new Metre(0d), new Metre(0d));
    }
}
