using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BradaRex.UserControl;

namespace System.Windows.Forms {
    /// <summary>
    /// Optimization version of <code>PictureBox</code>
    /// <para>Combine picture box and toggle controller.</para>
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ToolboxBitmap(typeof(SmartImage), "SmartImage.png")]
    [ComVisible(true)]
    [DefaultBindingProperty("Name")]
    public class SmartImage : PictureBox, ISmartControl {
        internal SmartControlKernel _kernel;

        private IContainer components;

        public SmartImage() {
            InitializeComponent();
            // All image and switch state is delegated to the kernel; the properties below only
            // forward to it.
            _kernel = new SmartControlKernel(this, "Image");
        }

        /// <summary>
        /// Get or set the image of "Disabled".
        /// </summary>
        [Category("Appearance")]
        [Description("Get or set the image of \"Disabled\".")]
        public Image DisabledImage {
            get { return _kernel.DisabledImage; }
            set { _kernel.DisabledImage = value; }
        }
        /// <summary>
        /// Get or set the image of "Enabled / Ready".
        /// </summary>
        [Category("Appearance")]
        [Description("Get or set the image of \"Enabled / Ready\".")]
        public Image EnabledImage {
            get { return _kernel.EnabledImage; }
            set { _kernel.EnabledImage = value; }
        }
        /// <summary>
        /// Get or set the image of "Mouse Hovering".
        /// </summary>
        [Category("Appearance")]
        [Description("Get or set the image of \"Mouse Hovering\".")]
        public Image HoveringImage {
            get { return _kernel.HoveringImage; }
            set { _kernel.HoveringImage = value; }
        }
        /// <summary>
        /// Get or set the image of "Mouse Pressing".
        /// </summary>
        [Category("Appearance")]
        [Description("Get or set the image of \"Mouse Pressing\".")]
        public Image PressingImage {
            get { return _kernel.PressingImage; }
            set { _kernel.PressingImage = value; }
        }
        /// <summary>
        /// Get or set the image of "Switch to highlight / Working, but Disabled".
        /// </summary>
        [Category("Appearance")]
        [Description("Get or set the image of \"Switch to highlight / Working, but Disabled\".")]
        public Image SwitchedDisabledImage {
            get { return _kernel.SwitchedDisabledImage; }
            set { _kernel.SwitchedDisabledImage = value; }
        }
        /// <summary>
        /// Get or set the image of "Switch to highlight / Working".
        /// </summary>
        [Category("Appearance")]
        [Description("Get or set the image of \"Switch to highlight / Working\".")]
        public Image SwitchedEnabledImage {
            get { return _kernel.SwitchedEnabledImage; }
            set { _kernel.SwitchedEnabledImage = value; }
        }
        /// <summary>
        /// Get or set the image of "Switch to highlight / Working, and Mouse Hovering".
        /// </summary>
        [Category("Appearance")]
        [Description("Get or set the image of \"Switch to highlight / Working, and Mouse Hovering\".")]
        public Image SwitchedHoveringImage {
            get { return _kernel.SwitchedHoveringImage; }
            set { _kernel.SwitchedHoveringImage = value; }
        }
        /// <summary>
        /// Get or set the image of "Switch to highlight / Working, and Mouse Pressing".
        /// </summary>
        [Category("Appearance")]
        [Description("Get or set the image of \"Switch to highlight / Working, and Mouse Pressing\".")]
        public Image SwitchedPressingImage {
            get { return _kernel.SwitchedPressingImage; }
            set { _kernel.SwitchedPressingImage = value; }
        }
        /// <summary>
        /// Get or set working / ready.
        /// </summary>
        [Category("Behavior")]
        [Description("Get or set working / ready.")]
        public bool Switch {
            get { return _kernel.Switch; }
            set { _kernel.Switch = value; }
        }

        /// <summary>
        /// Refresh image.
        /// </summary>
        public void RefreshImage() {
            _kernel.RefreshImage();
        }

        protected override void OnPaint(PaintEventArgs pe) {
            try {
                // InvalidOperationException raised while painting is swallowed, so a frame painted
                // from a wrong-thread image change is skipped instead of crashing.
                base.OnPaint(pe);
            }
            catch (InvalidOperationException) { /* Operation cross-thread. */ }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            ((ISupportInitialize)this).BeginInit();
            SuspendLayout();
            Size = new System.Drawing.Size(32, 32);
            ((ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }
    }
}
