/*
 * A Windows Forms button whose state images (normal, hovering, pressed and disabled, each in a
 * plain and a switched form) and Switch flag are all held by a SmartControlKernel created in the
 * constructor. The button stores none of this itself: each property, and RefreshImage, forwards to
 * the kernel. The only local rule is that FlatStyle cannot be set to System.
 */
using System.Drawing;
using System.Windows.Forms;
using BradaRex.UserControl;

namespace System.Windows.Forms
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
    [System.ComponentModel.DefaultBindingProperty("Name")]
    [ToolboxBitmap(typeof(SmartButton), "SmartButton.png")]
    public class SmartButton : Button, BradaRex.UserControl.ISmartControl
    {
        /// <summary>
        /// Holds all image and Switch state for this button; every forwarded property dereferences
        /// it, so it is null until the constructor assigns it.
        /// </summary>
        internal BradaRex.UserControl.SmartControlKernel _kernel;

        /// <summary>
        /// Filled by InitializeComponent; Dispose releases it only when disposing is true, while
        /// base.Dispose runs in both cases.
        /// </summary>
        private System.ComponentModel.IContainer components;

        # region 组件设计器生成的代码
        /// <summary> 清理所有正在使用的资源。 </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。 
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        #endregion

        #region User Property
        /// <summary>
        /// None of the eight image properties keeps a copy here. Each get and set goes straight to
        /// the kernel member of the same name, so the kernel is the only store.
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Get or set the image of \"Disabled\".")]
        public Image DisabledImage
        {
            get
            {
                return _kernel.DisabledImage;
            }
            set
            {
                _kernel.DisabledImage = value;
            }
        }

        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Get or set the image of \"Enabled / Ready\".")]
        public Image EnabledImage
        {
            get
            {
                return _kernel.EnabledImage;
            }
            set
            {
                _kernel.EnabledImage = value;
            }
        }

        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Get or set the image of \"Mouse Hovering\".")]
        public Image HoveringImage
        {
            get
            {
                return _kernel.HoveringImage;
            }
            set
            {
                _kernel.HoveringImage = value;
            }
        }

        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Get or set the image of \"Mouse Pressing\".")]
        public Image PressingImage
        {
            get
            {
                return _kernel.PressingImage;
            }
            set
            {
                _kernel.PressingImage = value;
            }
        }

        /// <summary>
        /// The four Switched images belong to the working state that Switch turns on, as their
        /// Description attributes say; like the others, they are only forwarded.
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Get or set the image of \"Switch to highlight / Working, but Disabled\".")]
        public Image SwitchedDisabledImage
        {
            get
            {
                return _kernel.SwitchedDisabledImage;
            }
            set
            {
                _kernel.SwitchedDisabledImage = value;
            }
        }

        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Get or set the image of \"Switch to highlight / Working\".")]
        public Image SwitchedEnabledImage
        {
            get
            {
                return _kernel.SwitchedEnabledImage;
            }
            set
            {
                _kernel.SwitchedEnabledImage = value;
            }
        }

        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Get or set the image of \"Switch to highlight / Working, and Mouse Hovering\".")]
        public Image SwitchedHoveringImage
        {
            get
            {
                return _kernel.SwitchedHoveringImage;
            }
            set
            {
                _kernel.SwitchedHoveringImage = value;
            }
        }

        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Get or set the image of \"Switch to highlight / Working, and Mouse Pressing\".")]
        public Image SwitchedPressingImage
        {
            get
            {
                return _kernel.SwitchedPressingImage;
            }
            set
            {
                _kernel.SwitchedPressingImage = value;
            }
        }

        /// <summary>
        /// Hides Button.FlatStyle with new, so the check runs only through a SmartButton-typed
        /// reference; code holding a Button or Control reference reaches the base property
        /// directly. Setting System throws InvalidEnumArgumentException and leaves the style
        /// unchanged.
        /// </summary>
        public new FlatStyle FlatStyle
        {
            get
            {
                return base.FlatStyle;
            }
            set
            {
                if (value == FlatStyle.System)
                    throw new System.ComponentModel.InvalidEnumArgumentException("SmartButton.FlatStyle can not be FlatStyle.System");
                base.FlatStyle = value;
            }
        }

        /// <summary>
        /// Forwarded to the kernel like the images; per the description, true means working and
        /// false means ready.
        /// </summary>
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("Get or set working / ready.")]
        public bool Switch
        {
            get
            {
                return _kernel.Switch;
            }
            set
            {
                _kernel.Switch = value;
            }
        }
        #endregion
        /// <summary>
        /// Designer setup runs first, then the kernel is attached, receiving this button and the
        /// name "Image".
        /// </summary>
        public SmartButton()
        {
            InitializeComponent();
            _kernel = new SmartControlKernel(this, "Image");
        }

        /// <summary>
        /// Only asks the kernel to refresh; the button does no drawing of its own here.
        /// </summary>
        public void RefreshImage()
        {
            _kernel.RefreshImage();
        }
    }
}
