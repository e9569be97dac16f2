using BradaRex.Image;
using System;

namespace BradaRex.ExtensionMethod.Color {
    /// <summary>
    /// RGB三分量标志
    /// </summary>
    [Flags]
    public enum TricolorFlag {
        /// <summary>
        /// 无分量
        /// </summary>
        None = 0,
        /// <summary>
        /// Single bits, so channels can be combined with bitwise or.
        /// </summary>
        R = 1,
        G = 2,
        B = 4,
        All = R | G | B
    }
}
