// Stand-in for Solribex.Mathematics: a length in metres, compared by value.
namespace Solribex.Mathematics.Model.Dimensions.Length
{
    public readonly record struct Metre(double Value);
}
