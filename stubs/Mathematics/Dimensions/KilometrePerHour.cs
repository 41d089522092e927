// Stand-in for Solribex.Mathematics: a speed in kilometres per hour, compared by value.
namespace Solribex.Mathematics.Model.Dimensions.Speed
{
    public readonly record struct KilometrePerHour(float Value);
}
