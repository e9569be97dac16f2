using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace System.Windows.Forms
{
    [ProvideProperty("Exclude", typeof(Control))]
    [DefaultEvent("Paint")]
    [ToolboxBitmap(typeof(SmartButton), "DrawableSurface.png")]
    public sealed partial class DrawableSurface : Component, IExtenderProvider
    {
        private List<Control> _exclusion = new List<Control>();

        public DrawableSurface()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This method receive all Control.Paint event from controls assigned
        /// </summary>
        /// <param name="sender">Paint event sender. Usually is Control object</param>
        /// <param name="e">Paint event arguement. Graphics has been scanned back to correct location.</param>
        private void doPaint(object sender, PaintEventArgs e)
        {
            if (Paint != null)
                Paint(sender, e);
        }

        /// <summary>
        /// Force refresh surface while base window resizing.
        /// </summary>
        /// <param name="sender">The sender from Form.Resize.</param>
        /// <param name="e">Empty argument from Form.Resize.</param>
        private void base_Resize(object sender, EventArgs e)
        {
            _base.Invalidate(true);
        }

        /// <summary>
        /// Assign new panting event handler to new added control (and its children).
        /// </summary>
        /// <remarks>
        /// Notice that this method should be binded as a ControlEventHandler.
        /// </remarks>
        /// <param name="sender">New added control (and maybe their children).</param>
        /// <param name="e">Control event argument.</param>
        private void ctrl_ControlAdded(object sender, ControlEventArgs e)
        {
            processControl(e.Control);
        }

        /// <summary>
        /// This method receive all control.Paint event and scan graphics back to correct location.
        /// </summary>
        /// <param name="sender">Paint event sender. Usually is Control object</param>
        /// <param name="e">Paint event arguement, to be changed if controls are not direct child of _base</param>
        private void ctrl_Paint(object sender, PaintEventArgs e)
        {
            // Determine sender is Control or not
            Control senderCtrl = sender as Control;

            // Check AvoidColorStacked propergy
            if (_avoid && senderCtrl.BackColor == Color.Transparent)
            {
                // Check all parent don't have transparent back color
                Control ctrl = senderCtrl;
                while (ctrl != null && !(ctrl is Form))
                {
                    ctrl = ctrl.Parent;
                    if (ctrl.BackColor == Color.Transparent)
                        return;
                }
            }

            // The sender draws on after this handler, so its Graphics is given back as it came.
            var state = e.Graphics.Save();
            // Check sender is not base
            if (senderCtrl != _base)
            {
                // Calculate correct location of control in realtive to base
                System.Drawing.Point pt = _base.PointToClient(senderCtrl.Parent.PointToScreen(senderCtrl.Location));
                pt.X += (senderCtrl.Width - senderCtrl.ClientSize.Width) / 2;
                pt.Y += (senderCtrl.Height - senderCtrl.ClientSize.Height) / 2;

                // Add move back command to graphics and re-assign to eventargs.
                e.Graphics.TranslateTransform(-pt.X, -pt.Y);
            }

            // Call user painting event
            doPaint(sender, e);
            e.Graphics.Restore(state);
        }

        /// <summary>
        /// Manage base and its children to draw.
        /// </summary>
        private void processBase()
        {
            if (DesignMode && _base == null)
                return;
            _base.Resize += new EventHandler(base_Resize);

            processControl(_base);
        }

        /// <summary>
        /// Manage all of control and its children indepently.
        /// </summary>
        /// <param name="ctrl">Control to be manageged.</param>
        private void processControl(Control ctrl)
        {
            // Check this control has been excluded or not
            if(_exclusion.Contains(ctrl))
                return;

            // Add/Update Paint event to control
            removeControl(ctrl);
            addControl(ctrl);

            // Process all children of control
            foreach (Control child in ctrl.Controls)
                processControl(child);
        }

        /// <summary>
        /// Add event binding of some painting event to control of given.
        /// </summary>
        /// <param name="ctrl">Control with add binding.</param>
        private void addControl(Control ctrl)
        {
            ctrl.Paint += new PaintEventHandler(ctrl_Paint);
            ctrl.ControlAdded += new ControlEventHandler(ctrl_ControlAdded);
        }

        /// <summary>
        /// Remove event binding of some painting event from control of given.
        /// </summary>
        /// <param name="ctrl">Control with remove binding.</param>
        private void removeControl(Control ctrl)
        {
            ctrl.Paint -= ctrl_Paint;
            ctrl.ControlAdded -= ctrl_ControlAdded;
        }
    }

    partial class DrawableSurface
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Painting event handler. You should put your painting code here.
        /// </summary>
        [Category("Appearance")]
        public event EventHandler<PaintEventArgs> Paint;

        #region Windows Form Designer generated code

        private Form _base = null;
        private bool _avoid = false;

        /// <summary>
        /// Dispose all resources has been used.
        /// </summary>
        /// <param name="disposing">
        /// If true, dispose all component resources;
        /// false other resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Basic initialization of DrawableSurface.
        /// </summary>
        /// <remarks>
        /// !!! Don't manually edit !!!
        /// </remarks>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Get or set the base window of the surface. Notice that base window
        /// can only be set once.
        /// </summary>
        [Category("Behavior")]
        [Description("Get or set the base window of the surface. Notice that base window can only be set once.")]
        public Form BaseWindow
        {
            get
            {
                return _base;
            }
            set
            {
                // Check value
                if (value == null && DesignMode == false)
                    throw new ArgumentNullException("Surface base window can not be null.");
                if (_base != null && DesignMode == false)
                    throw new InvalidOperationException("Surfase base window already exist.");

                // Assign the base window
                _base = value;

                // Manage the base control
                processBase();
            }
        }

        /// <summary>
        /// Get or set the avoidance of painting semitransparent color to multiple layer of controls.
        /// </summary>
        [Category("Appearance")]
        [Description("Get or set the avoidance of painting semitransparent color to multiple layer of controls.")]
        public bool AvoidColorStacked
        {
            get
            {
                return _avoid;
            }
            set
            {
                _avoid = value;
                if(_base != null && !_base.IsDisposed)
                    _base.Refresh();
            }
        }
        #endregion

        /// <summary>
        /// Determine exclude control from painting surface.
        /// </summary>
        /// <param name="ctrl">Control to be excluded.</param>
        /// <param name="exclude">Yes or no.</param>
        public void SetExclude(Control ctrl, bool exclude)
        {
            if(exclude)
            {
                if(!_exclusion.Contains(ctrl))
                    _exclusion.Add(ctrl);
            }
            else
                _exclusion.Remove(ctrl);

            // A base window already set takes the change at once.
            if(_base != null)
            {
                if(exclude)
                    removeTree(ctrl);
                else
                    processControl(ctrl);
                ctrl.Invalidate(true);
            }
        }

        private void removeTree(Control ctrl)
        {
            removeControl(ctrl);
            foreach (Control child in ctrl.Controls)
                removeTree(child);
        }

        /// <summary>
        /// Check spcified control is excluded from surface.
        /// </summary>
        /// <param name="ctrl">Control for check.</param>
        [Description("This control should be exclude from drawable surface or not.")]
        public bool GetExclude(Control ctrl)
        {
            return _exclusion.Contains(ctrl);
        }

        /// <summary>
        /// Designed for IExtenderProvider
        /// </summary>
        public bool CanExtend(object extendee)
        {
            return (extendee is Control) && !(extendee is Form);
        }
    }
}
