// Stand-in for Solribex.Mathematics: a point on a plane (for map points: X = longitude, Y = latitude, in degrees).
namespace Solribex.Mathematics.Model.Geometry.DoublePrecision
{
    public readonly record struct Point2D(double X, double Y);
}
