/*
 * Lists the sixteen hexadecimal digits, each valued as its digit, so casting an int from 0 to 15
 * selects one.
 */
using System.Drawing.Drawing2D;

namespace System.Windows.Forms {
    /// <summary>
    /// 数码管显示的位
    /// </summary>
    public enum SevenSegmentDisplayDigit {
        D0 = 0,
        D1 = 1,
        D2 = 2,
        D3 = 3,
        D4 = 4,
        D5 = 5,
        D6 = 6,
        D7 = 7,
        D8 = 8,
        D9 = 9,
        A = 10,
        B = 11,
        C = 12,
        D = 13,
        E = 14,
        F = 15
    }
}
