/*
 * Declares a control contract: a Switch flag, four state images (disabled, enabled, hovering,
 * pressing), a matching Switched set of four, and RefreshImage. The alias pins Image to
 * System.Drawing.Image.
 */
using System.Drawing;

namespace BradaRex.UserControl {
    using Image = System.Drawing.Image;

    /// <summary>
    /// 会反映鼠标控制事件的控件接口
    /// </summary>
    public interface ISmartControl {
        bool Switch { get; set; }

        Image DisabledImage { get; set; }
        Image EnabledImage { get; set; }
        Image HoveringImage { get; set; }
        Image PressingImage { get; set; }

        Image SwitchedDisabledImage { get; set; }
        Image SwitchedEnabledImage { get; set; }
        Image SwitchedHoveringImage { get; set; }
        Image SwitchedPressingImage { get; set; }

        void RefreshImage();
    }
}
