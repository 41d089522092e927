// Stand-in for Solribex.Mathematics: an angle in degrees, compared by value.
namespace Solribex.Mathematics.Model.Dimensions.Angle
{
    public readonly record struct Degree(double Value);
}
