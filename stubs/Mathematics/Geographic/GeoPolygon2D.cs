// Stand-in for Solribex.Mathematics: a polygon on the ground whose vertices are UTM positions.
using System;
using System.Collections.Generic;
using System.Linq;
using Solribex.Mathematics.Model.Geometry.DoublePrecision;

namespace Solribex.Mathematics.Model.Geographic
{
    public sealed class GeoPolygon2D
    {
        private readonly Position2D[] vertices;

        public GeoPolygon2D(IEnumerable<Position2D> vertices)
        {
            ArgumentNullException.ThrowIfNull(vertices);
            this.vertices = vertices.ToArray();
        }

        /// <summary>The vertices in degrees (X = longitude, Y = latitude), in the same order.</summary>
        public IReadOnlyList<Point2D> ToDegreePolygon()
        {
            return Array.ConvertAll(vertices, vertex => vertex.ToDegreePoint());
        }
    }
}
