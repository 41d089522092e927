// Stand-in for Solribex.Mathematics: an area in hectares, compared by value.
namespace Solribex.Mathematics.Model.Dimensions.Area
{
    public readonly record struct Hectare(double Value);
}
