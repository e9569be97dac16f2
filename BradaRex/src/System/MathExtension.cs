/*
 * Arithmetic helpers: a modulo that, for a positive divisor, returns a value from 0 up to but not
 * including the divisor even for negative dividends, and conversions between radians and degrees.
 */
using System;

namespace System
{
    public static class MathExtension
    {
        public static double Modulo( double dividend, double divisor )
        {
            // Example: Modulo(-7, 3) gives -7 % 3 = -1, then (-1 + 3) % 3 = 2; a non-negative
            // dividend uses % directly.
            return dividend >= 0 ? dividend % divisor : ( dividend % divisor + divisor ) % divisor;
        }

        public static long Modulo( long dividend, long divisor )
        {
            return dividend >= 0 ? dividend % divisor : ( dividend % divisor + divisor ) % divisor;
        }

        public static int Modulo( int dividend, int divisor )
        {
            return dividend >= 0 ? dividend % divisor : ( dividend % divisor + divisor ) % divisor;
        }

        /// <summary>
        /// Only this overload is an extension method, callable as value.Modulo(divisor).
        /// </summary>
        public static decimal Modulo( this decimal dividend, decimal divisor )
        {
            return dividend >= 0 ? dividend % divisor : ( dividend % divisor + divisor ) % divisor;
        }

        /// <summary>
        /// Degrees = Radians/pi * 180 
        /// </summary>
        public static double RadianToDegree( double r )
        {
            // Example: Math.PI gives 180.
            return r*180/Math.PI;
        }

        /// <summary>
        /// Radians = Degrees/180 * pi
        /// </summary>
        public static double DegreeToRadian( double d )
        {
            return d*Math.PI/180;
        }

    }
}
