/*
 * Bit flags for six-sided die drawing options, combined with OR.
 */
namespace System.Windows.Forms {
    /// <summary>
    /// 亚洲型是 Alternative1|Alternative4|BiggerDot1|CompactDots
    /// </summary>
    [Flags]
    public enum SixSidedDiceStyle {
        None = 0,
        Alternative1 = 1,
        Alternative2 = 2,
        Alternative3 = 4,
        Alternative4 = 8,
        Alternative5 = 16,
        Alternative6 = 32,
        BiggerDot1 = 64,
        CompactDots = 128,
        /// <summary>
        /// Numerically 1 + 8 + 64 + 128 = 201.
        /// </summary>
        AsiaStyle = Alternative1 | Alternative4 | BiggerDot1 | CompactDots
    }
}
