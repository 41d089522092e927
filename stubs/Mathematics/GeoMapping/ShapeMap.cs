// Stand-in for Solribex.Mathematics: a map of shapes of one kind.
using System;
using System.Collections.Generic;

namespace Solribex.Mathematics.Model.GeoMapping
{
    public sealed class ShapeMap
    {
        private readonly ShapeType shapeType;

        public ShapeMap(ShapeType shapeType)
        {
            this.shapeType = shapeType;
        }

        public List<Shape> Shapes { get; } = new List<Shape>();

        /// <summary>Creates an empty shape of this map's kind; the caller adds it to <see cref="Shapes"/>.</summary>
        public Shape NewShape()
        {
            return shapeType switch
            {
                ShapeType.Polygon => new PolygonShape(),
                _ => throw new InvalidOperationException($"Shape type {shapeType} is not supported.")
            };
        }
    }
}
