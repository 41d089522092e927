// Stand-in for Solribex.Mathematics: a position on the ground in UTM metres (WGS 84), convertible to degrees.
using System;
using System.Globalization;
using Solribex.Mathematics.Model.Geometry.DoublePrecision;

namespace Solribex.Mathematics.Model.Geographic
{
    public readonly struct Position2D
    {
        private const double ScaleFactor = 0.9996;
        private const double SemiMajorAxis = 6378137d;
        private const double Flattening = 1d / 298.257223563;
        private const double FalseEasting = 500000d;
        private const double FalseNorthingSouth = 10000000d;

        public Position2D(double x, double y, int zone, bool southernHemisphere)
        {
            X = x;
            Y = y;
            Zone = zone;
            SouthernHemisphere = southernHemisphere;
        }

        /// <summary>Easting in metres.</summary>
        public double X { get; }

        /// <summary>Northing in metres.</summary>
        public double Y { get; }

        public int Zone { get; }

        public bool SouthernHemisphere { get; }

        /// <summary>
        /// The position in degrees: X = longitude, Y = latitude (inverse transverse Mercator series, Snyder 1987).
        /// </summary>
        public Point2D ToDegreePoint()
        {
            double e2 = Flattening * (2d - Flattening);
            double ep2 = e2 / (1d - e2);
            double e1 = (1d - Math.Sqrt(1d - e2)) / (1d + Math.Sqrt(1d - e2));
            double x = X - FalseEasting;
            double y = SouthernHemisphere ? Y - FalseNorthingSouth : Y;

            double mu = y / ScaleFactor / (SemiMajorAxis * (1d - e2 / 4d - 3d * e2 * e2 / 64d - 5d * e2 * e2 * e2 / 256d));
            double phi1 = mu
                + (3d * e1 / 2d - 27d * Math.Pow(e1, 3) / 32d) * Math.Sin(2d * mu)
                + (21d * e1 * e1 / 16d - 55d * Math.Pow(e1, 4) / 32d) * Math.Sin(4d * mu)
                + 151d * Math.Pow(e1, 3) / 96d * Math.Sin(6d * mu)
                + 1097d * Math.Pow(e1, 4) / 512d * Math.Sin(8d * mu);

            double sin = Math.Sin(phi1);
            double cos = Math.Cos(phi1);
            double tan = Math.Tan(phi1);
            double c1 = ep2 * cos * cos;
            double t1 = tan * tan;
            double w = 1d - e2 * sin * sin;
            double n1 = SemiMajorAxis / Math.Sqrt(w);
            double r1 = SemiMajorAxis * (1d - e2) / (w * Math.Sqrt(w));
            double d = x / (n1 * ScaleFactor);

            double latitude = phi1 - n1 * tan / r1 * (
                d * d / 2d
                - (5d + 3d * t1 + 10d * c1 - 4d * c1 * c1 - 9d * ep2) * Math.Pow(d, 4) / 24d
                + (61d + 90d * t1 + 298d * c1 + 45d * t1 * t1 - 252d * ep2 - 3d * c1 * c1) * Math.Pow(d, 6) / 720d);
            double longitude = (
                d
                - (1d + 2d * t1 + c1) * Math.Pow(d, 3) / 6d
                + (5d - 2d * c1 + 28d * t1 - 3d * c1 * c1 + 8d * ep2 + 24d * t1 * t1) * Math.Pow(d, 5) / 120d) / cos;

            double centralMeridian = Zone * 6d - 183d;
            return new Point2D(centralMeridian + longitude * 180d / Math.PI, latitude * 180d / Math.PI);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "UTM {0}{1} {2:0.00} E {3:0.00} N", Zone, SouthernHemisphere ? 'S' : 'N', X, Y);
        }
    }
}
