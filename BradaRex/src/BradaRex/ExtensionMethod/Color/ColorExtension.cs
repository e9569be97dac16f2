/*
 * Extension methods for System.Drawing.Color that format a color, invert it, desaturate it,
 * compare it with another color and do clamped arithmetic on its red, green and blue channels. The
 * arithmetic overloads follow one pattern. A public method resets an out flag, then a private
 * per-channel helper clamps to 0..255 and ORs that channel's TricolorFlag into the flag when it
 * clamps, and the overloads without a flag call the flagged ones and discard it. Every method here
 * that builds a color with the three-argument FromArgb returns an opaque color, so input alpha is
 * dropped; only Mix and Average carry alpha through. Complementary relies on
 * GetBrightestTricolorValue and GetDarkestTricolorValue, which turn the tie-aware flags from
 * GetBrightestTricolor and GetDarkestTricolor into a single channel value.
 */
using System.Drawing;

namespace BradaRex.ExtensionMethod.Color
{
    public static class ColorExtension
    {
        /// <summary>
        /// Returns a string representation of the color. The format parameter specifies how to format the string.
        /// (R, G, B, A) can be replaced with the following letters, respectively: 
        /// R = red channel 
        /// G = green channel
        /// B = blue channel
        /// A = alpha channel
        /// </summary>
        /// <param name="format">Format of the string. (A, R, G, B) if empty or null.</param>
        public static string ToString(this System.Drawing.Color c, string format)
        {
            // Null and the empty string both fall back to the default, which for an opaque color
            // gives something like "(255, 10, 20, 30)".
            if (format == null || format == string.Empty) format = "(A, R, G, B)";
            // Every capital R, G, B and A is replaced, even inside words, so "Red" would become
            // "255ed"; lowercase letters stay as they are. Replacing in the order R, G, B, A works
            // for the default because each inserted value is digits only.
            return format
                    .Replace("R", c.R.ToString())
                    .Replace("G", c.G.ToString())
                    .Replace("B", c.B.ToString())
                    .Replace("A", c.A.ToString());
        }

        /// <summary>
        /// Returns the invert of this color.
        /// </summary>
        public static System.Drawing.Color Invert(this System.Drawing.Color c)
        {
            // Subtracting from white gives 255 minus each channel, which can never go below zero,
            // so no underflow is flagged; (10, 200, 255) becomes (245, 55, 0).
            return Subtract(System.Drawing.Color.White, c);
        }

        /// <summary>
        /// Returns the complementary color of this color.
        /// </summary>
        public static System.Drawing.Color Complementary(this System.Drawing.Color c)
        {
            // Adding the largest and smallest channel and subtracting each channel mirrors the
            // channels around their midpoint. Each result stays within min..max, so the byte casts
            // never wrap. Example (200, 100, 50): x = 250, result (50, 150, 200).
            int x = c.GetBrightestTricolorValue() + c.GetDarkestTricolorValue();
            return System.Drawing.Color.FromArgb(
                (byte)(x - c.R),
                (byte)(x - c.G),
                (byte)(x - c.B));
        }

        /// <summary>
        /// Returns a desaturated version of this color.
        /// </summary>
        public static System.Drawing.Color Desaturate(this System.Drawing.Color c)
        {
            // A plain mean with integer division, so (255, 0, 0) gives 85 and (1, 1, 0) gives 0.
            int v = (c.R + c.G + c.B) /3;
            return System.Drawing.Color.FromArgb(v, v, v);
        }

        /// <summary>
        /// Returns a grayscale version of this color. Using Rec. 601.
        /// </summary>
        public static System.Drawing.Color Grayscale(this System.Drawing.Color c)
        {
            // The weights 38, 75 and 15 sum to 128, so the shift by 7 divides by 128 and white
            // stays 255; pure red gives 38 * 255 >> 7 = 75.
            int v = (c.R * 38 + c.G * 75 + c.B * 15) >> 7;
            return System.Drawing.Color.FromArgb(v, v, v);
        }

        /// <summary>
        /// Returns the RGB color difference with the target color. 0 means the same. 1 means the most difference.
        /// </summary>
        public static float RGBDifference(this System.Drawing.Color c, System.Drawing.Color target)
        {
            // Euclidean distance in RGB divided by its largest possible value, 255 * sqrt(3), so
            // black against white gives exactly 1 and every pair lands in 0..1.
            double b = System.Math.Sqrt(System.Math.Pow(c.R-target.R, 2) + System.Math.Pow(c.G-target.G, 2) + System.Math.Pow(c.B-target.B, 2))/ System.Math.Sqrt(3)/255;
            return (float)b;
        }

        /// <summary>
        /// Places both colors in the double-cone space built by getXYZFromHSL and returns the
        /// straight-line distance between them. Identical colors give 0, and black against white
        /// gives 1, since both sit on the axis at lightness 0 and 1.
        /// </summary>
        public static float HSLDifference(this System.Drawing.Color c, System.Drawing.Color target)
        {
            double x1, y1, z1;
            getXYZFromHSL(c, out x1, out y1, out z1);
            double x0, y0, z0;
            getXYZFromHSL(target, out x0, out y0, out z0);
            return (float)System.Math.Sqrt(System.Math.Pow(x1 - x0, 2) +
                                  System.Math.Pow(y1 - y0, 2) + System.Math.Pow(z1 - z0, 2));
        }

        private static void getXYZFromHSL(System.Drawing.Color color, out double x, out double y, out double z)
        {
            // z is HSL lightness in 0..1. c is 1 at lightness 0.5 and falls to 0 at 0 and 1, so
            // black, white and every gray (saturation 0) lie on the axis. The radius c * s / 2 is
            // at most 0.5, reached by a fully saturated color at lightness 0.5, and the hue sets
            // the angle around the axis.
            z = color.GetBrightness();
            double c = (0.5 - System.Math.Abs(z - 0.5)) * 2;
            // GetHue gives degrees, which are converted before Cos and Sin.
            double radian = System.MathExtension.DegreeToRadian(color.GetHue());
            double s = color.GetSaturation();
            x = c * s / 2d * System.Math.Cos(radian);
            y = c * s / 2d * System.Math.Sin(radian);
        }

        public static System.Drawing.Color Add(this System.Drawing.Color c, byte offset)
        {
            TricolorFlag _;
            // Delegating to the flagged overload keeps a single clamping path; the flag is thrown
            // away.
            return c.Add(offset, out _);
        }
        public static System.Drawing.Color Add(this System.Drawing.Color c, byte offset, out TricolorFlag overflow)
        {
            // The flag must start at None because add only ORs bits in; afterwards it names every
            // channel that was clamped. Example: (250, 10, 10) plus 10 gives (255, 20, 20) with
            // overflow = R.
            overflow = TricolorFlag.None;
            return System.Drawing.Color.FromArgb(
                add(c.R, offset, ref overflow, TricolorFlag.R),
                add(c.G, offset, ref overflow, TricolorFlag.G),
                add(c.B, offset, ref overflow, TricolorFlag.B));
        }
        public static System.Drawing.Color Add(this System.Drawing.Color c, System.Drawing.Color target)
        {
            TricolorFlag _;
            return c.Add(target, out _);
        }
        public static System.Drawing.Color Add(this System.Drawing.Color c, System.Drawing.Color target, out TricolorFlag overflow)
        {
            overflow = TricolorFlag.None;
            return System.Drawing.Color.FromArgb(
                add(c.R, target.R, ref overflow, TricolorFlag.R),
                add(c.G, target.G, ref overflow, TricolorFlag.G),
                add(c.B, target.B, ref overflow, TricolorFlag.B));
        }
        /// <summary>
        /// Adds in int so the sum cannot wrap, then clamps to 255 and marks the channel in flag
        /// when clamping happens.
        /// </summary>
        private static byte add(byte a, byte b, ref TricolorFlag flag, TricolorFlag channel)
        {
            int i = a + b;
            if (i > 255)
            {
                i = 255;
                flag = flag | channel;
            }
            return (byte)i;
        }


        public static System.Drawing.Color Subtract(this System.Drawing.Color c, byte offset)
        {
            TricolorFlag _;
            return c.Subtract(offset, out _);
        }
        public static System.Drawing.Color Subtract(this System.Drawing.Color c, byte offset, out TricolorFlag underflow)
        {
            // Works like Add, starting from None and collecting the clamped channels; (5, 100, 0)
            // minus 10 gives (0, 90, 0) with underflow = R | B.
            underflow = TricolorFlag.None;
            return System.Drawing.Color.FromArgb(
                subtract(c.R, offset, ref underflow, TricolorFlag.R),
                subtract(c.G, offset, ref underflow, TricolorFlag.G),
                subtract(c.B, offset, ref underflow, TricolorFlag.B));
        }

        public static System.Drawing.Color Subtract(this System.Drawing.Color c, System.Drawing.Color target)
        {
            TricolorFlag _;
            return c.Subtract(target, out _);
        }
        public static System.Drawing.Color Subtract(this System.Drawing.Color c, System.Drawing.Color target, out TricolorFlag underflow)
        {
            underflow = TricolorFlag.None;
            return System.Drawing.Color.FromArgb(
                subtract(c.R, target.R, ref underflow, TricolorFlag.R),
                subtract(c.G, target.G, ref underflow, TricolorFlag.G),
                subtract(c.B, target.B, ref underflow, TricolorFlag.B));
        }
        /// <summary>
        /// Subtracts in int, clamps at 0 and marks the channel when clamping happens.
        /// </summary>
        private static byte subtract(byte a, byte b, ref TricolorFlag flag, TricolorFlag channel)
        {
            int i = a - b;
            if (i < 0)
            {
                i = 0;
                flag = flag | channel;
            }
            return (byte)i;
        }

        public static System.Drawing.Color Multiply(this System.Drawing.Color c, float ratio)
        {
            TricolorFlag _;
            return c.Multiply(ratio, out _);
        }
        public static System.Drawing.Color Multiply(this System.Drawing.Color c, float ratio, out TricolorFlag overflow)
        {
            // Negative, NaN and infinite ratios are rejected before any channel is touched; a
            // ratio of 0 is allowed and gives black.
            if ((ratio < 0) || double.IsNaN(ratio) || double.IsInfinity(ratio))
                throw new global::System.ArgumentException();
            overflow = TricolorFlag.None;
            return System.Drawing.Color.FromArgb(
                multiply(c.R, ratio, ref overflow, TricolorFlag.R),
                multiply(c.G, ratio, ref overflow, TricolorFlag.G),
                multiply(c.B, ratio, ref overflow, TricolorFlag.B));
        }
        private static byte multiply(byte b, float r, ref TricolorFlag flag, TricolorFlag channel)
        {
            // Clamping happens before rounding so the byte cast cannot wrap, and halves round away
            // from zero: 3 * 0.5 = 1.5 gives 2, while 200 * 1.5 = 300 gives 255 with the channel
            // flagged.
            double x = b * r;
            if (x > 255.0)
            {
                x = 255.0;
                flag = flag | channel;
            }
            return (byte)System.Math.Round(x, 0, System.MidpointRounding.AwayFromZero);
        }

        public static System.Drawing.Color Multiply(this System.Drawing.Color c, System.Drawing.Color target)
        {
            // Channel-wise product of two colors; no flag is needed because the result of multiply
            // never exceeds 255.
            return System.Drawing.Color.FromArgb(
                multiply(c.R, target.R),
                multiply(c.G, target.G),
                multiply(c.B, target.B));
        }

        public static byte multiply(byte a, byte b)
        {
            // Scales the product back to 0..255 with integer division, so 255 leaves a channel
            // unchanged and 128 with 128 gives 16384 / 255 = 64.
            return (byte)(a * b / 255);
        }

        public static System.Drawing.Color Average(this System.Drawing.Color c, System.Drawing.Color target)
        {
            // A ratio of 0.5 weights both colors equally, alpha included.
            return c.Mix(target, 0.5f);
        }

        /// <summary>
        /// ratio is the weight of this color and 1 - ratio is the weight of target, so 1 returns c
        /// and 0 returns target before any arithmetic; values outside 0..1 throw.
        /// </summary>
        public static System.Drawing.Color Mix(this System.Drawing.Color c, System.Drawing.Color target, float ratio)
        {
            if (ratio < 0 || ratio > 1) throw new global::System.ArgumentOutOfRangeException();
            if (ratio == 1) return c;
            if (ratio == 0) return target;
            return System.Drawing.Color.FromArgb(
                        mix(c.A, target.A, ratio),
                        mix(c.R, target.R, ratio),
                        mix(c.G, target.G, ratio),
                        mix(c.B, target.B, ratio));
        }
        private static byte mix(byte a, byte b, float ratio)
        {
            if (ratio < 0 || ratio > 1) throw new global::System.ArgumentOutOfRangeException();
            // The cast truncates, so mixing 0 and 255 at 0.5 gives 127, not 128.
            return (byte)(a * ratio + b * (1 - ratio));
        }

        public static byte GetBrightestTricolorValue(this System.Drawing.Color c)
        {
            // When channels tie for the top, R wins over G and G wins over B, because each
            // combined flag maps to its first channel. Each value GetBrightestTricolor can return
            // has a case here.
            switch (c.GetBrightestTricolor())
            {
                default:
                    throw null;
                case TricolorFlag.B:
                    return c.B;
                case TricolorFlag.R:
                case TricolorFlag.R | TricolorFlag.G:
                case TricolorFlag.R | TricolorFlag.B:
                case TricolorFlag.All:
                    return c.R;
                case TricolorFlag.G:
                case TricolorFlag.G | TricolorFlag.B:
                    return c.G;
            }
        }

        public static byte GetDarkestTricolorValue(this System.Drawing.Color c)
        {
            // Uses the same tie rule for the lowest channel, with every value GetDarkestTricolor
            // returns covered.
            switch (c.GetDarkestTricolor())
            {
                default:
                    throw null;
                case TricolorFlag.B:
                    return c.B;
                case TricolorFlag.R:
                case TricolorFlag.R | TricolorFlag.G:
                case TricolorFlag.R | TricolorFlag.B:
                case TricolorFlag.All:
                    return c.R;
                case TricolorFlag.G:
                case TricolorFlag.G | TricolorFlag.B:
                    return c.G;
            }
        }

        public static TricolorFlag GetBrightestTricolor(this System.Drawing.Color c)
        {
            // Returns the channel holding the largest value, or the OR of all channels tied for
            // it; (10, 10, 5) gives R | G and (7, 7, 7) gives All.
            if (c.R > c.G)
            {
                if (c.R > c.B)
                    return TricolorFlag.R;
                else
                    if (c.R < c.B)
                    return TricolorFlag.B;
                else
                    return TricolorFlag.R | TricolorFlag.B;
            }
            else if (c.R < c.G)
            {
                if (c.G > c.B)
                    return TricolorFlag.G;
                else
                    if (c.G < c.B)
                    return TricolorFlag.B;
                else
                    return TricolorFlag.G | TricolorFlag.B;
            }
            else
            {
                if (c.R > c.B)
                    return TricolorFlag.R | TricolorFlag.G;
                else
                    if (c.R < c.B)
                    return TricolorFlag.B;
                else
                    return TricolorFlag.All;
            }
        }

        public static TricolorFlag GetDarkestTricolor(this System.Drawing.Color c)
        {
            // Mirrors GetBrightestTricolor for the smallest value; (5, 5, 10) gives R | G and (9,
            // 3, 3) gives G | B.
            if (c.R < c.G)
            {
                if (c.R < c.B)
                    return TricolorFlag.R;
                else
                    if (c.R > c.B)
                    return TricolorFlag.B;
                else
                    return TricolorFlag.R | TricolorFlag.B;
            }
            else if (c.R > c.G)
            {
                if (c.G < c.B)
                    return TricolorFlag.G;
                else
                    if (c.G > c.B)
                    return TricolorFlag.B;
                else
                    return TricolorFlag.G | TricolorFlag.B;
            }
            else
            {
                if (c.R < c.B)
                    return TricolorFlag.R | TricolorFlag.G;
                else
                    if (c.R > c.B)
                    return TricolorFlag.B;
                else
                    return TricolorFlag.All;
            }
        }

    }
}
