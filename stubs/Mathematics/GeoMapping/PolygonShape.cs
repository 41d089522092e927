// Stand-in for Solribex.Mathematics: a map shape made of polygons in degrees (X = longitude, Y = latitude).
using System.Collections.Generic;
using Solribex.Mathematics.Model.Geometry.DoublePrecision;

namespace Solribex.Mathematics.Model.GeoMapping
{
    public sealed class PolygonShape : Shape
    {
        public List<IReadOnlyList<Point2D>> Polygons { get; } = new List<IReadOnlyList<Point2D>>();
    }
}
