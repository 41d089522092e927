// Stand-in for Solribex.Mathematics: the kind of shapes a shape map holds.
namespace Solribex.Mathematics.Model.GeoMapping
{
    public enum ShapeType
    {
        Polygon,

        // The same kind under the other name that callers use.
        PolygonShape = Polygon
    }
}
