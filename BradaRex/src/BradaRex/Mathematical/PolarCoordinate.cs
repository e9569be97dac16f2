/*
 * Converts an angle in degrees to a Cartesian point on a circle of the set radius around the
 * origin, with 0 degrees along +x and angles growing toward +y.
 */
using System;
using System.Drawing;

namespace BradaRex.Mathematical
{
    public class PolarCoordinate
    {
        double _radius;

        public double Radius
        {
            get
            {
                return _radius;
            }
            set
            {
                // Negative values, NaN and positive infinity are rejected and the old radius is
                // kept; zero is allowed and maps every angle to (0, 0).
                if (value < 0 || double.IsNaN(value) || value == double.PositiveInfinity)
                {
                    throw new ArgumentOutOfRangeException("Radius can not be negative value or non-value.");
                }

                _radius = value;
            }
        }


        public PolarCoordinate(double radius = 1)
        {
            Radius = radius;
        }


        /// <summary>
        /// The Result is cartesian coordinate
        /// </summary>
        public PointF GetPoint(double degree)
        {
            double radian = MathExtension.DegreeToRadian(degree);

            // For radius 10 and 90 degrees, cos gives about 0 and sin gives 1, so the point is
            // near (0, 10).
            return new PointF((float)(Math.Cos(radian) * Radius), (float)(Math.Sin(radian) * Radius));
        }
        public PointF GetPoint(decimal degree)
        {
            return GetPoint((double)degree);
        }
    }
}
