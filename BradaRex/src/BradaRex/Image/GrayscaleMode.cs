using System.Drawing;

namespace BradaRex.Image {
    /// <summary>
    /// 灰度模式
    /// </summary>
    public enum GrayscaleMode { Average, Psychology, RedOnly, GreenOnly, BlueOnly, Custom }
}
