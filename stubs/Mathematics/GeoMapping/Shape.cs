// Stand-in for Solribex.Mathematics: the base of the shapes in a shape map.
namespace Solribex.Mathematics.Model.GeoMapping
{
    public abstract class Shape
    {
    }
}
