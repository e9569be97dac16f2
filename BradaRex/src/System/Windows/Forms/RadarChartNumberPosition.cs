/*
 * Three placements, None, OnValue and OnBorder, numbered 0 to 2.
 */
namespace System.Windows.Forms {
    public enum RadarChartNumberPosition { None, OnValue, OnBorder }
}
