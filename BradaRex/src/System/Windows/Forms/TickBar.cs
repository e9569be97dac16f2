/*
 * A horizontal slider built on AnalogControl. A rail with tick marks is painted across the
 * control, inset by BORDER_SIZE at each end; a label sits centered above the rail, and a child
 * PictureBox drawn as an upward-pointing marker is the draggable bar. Values and pixels convert
 * through the inherited ValueSpaceModel in rail coordinates, which begin BORDER_SIZE pixels in.
 * Dragging moves the bar directly and raises ValueScrolling without changing Value; releasing sets
 * Value and raises ValueScrolled. Outside a drag, painting places the bar from Value.
 */
using BradaRex.UserControl;
using System.Drawing;
using System.Windows.Forms;
using System;
using VForms = System.Windows.Forms;

namespace System.Windows.Forms
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
    [System.ComponentModel.DefaultBindingProperty("Value")]
    [System.ComponentModel.DefaultEvent("ValueScrolled")]
    public class TickBar : AnalogControl
    {
        /// <summary>
        /// One standard mouse-wheel notch; the wheel handler divides the event delta by it with
        /// integer division.
        /// </summary>
        private const int DELTA = 120;

        /// <summary>
        /// Blank pixels at each end of the rail, and also the offset between control coordinates
        /// and rail coordinates.
        /// </summary>
        private const int BORDER_SIZE = 16;

        /// <summary>
        /// Half the bar width, so the bar is 14 pixels wide and Width / 2 is exact.
        /// </summary>
        private const int HALF_BAR = 7;

        private const int RAIL_WIDTH = 2;

        /// <summary>
        /// The step that values snap to; the setter keeps it above 0.
        /// </summary>
        private decimal _valueAlign = 1.0M;

        private System.ComponentModel.IContainer components;

        private Label _label;

        private PictureBox _bar;

        protected System.Drawing.SolidBrush _barBrush = new System.Drawing.SolidBrush(Color.Red);

        private System.Drawing.SolidBrush _railBrush = new System.Drawing.SolidBrush(Color.Black);

        /// <summary>
        /// Mouse X inside the bar where a left-button drag began, or -1 when no drag is in
        /// progress; the move handler and paintNeedle both test it.
        /// </summary>
        private int _movingBar = -1;

        public TickBar()
        {
            SetStyle(ControlStyles.Selectable, true);
            InitializeComponent();
            initializeEventHandler();
            // Lays out the rail, bar and label once, so the control draws correctly before its
            // first real resize.
            OnResize(null);
        }

        /// <summary> 清理所有正在使用的资源。 </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this._label = new System.Windows.Forms.Label();
            this._bar = new VForms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this._bar)).BeginInit();
            this.SuspendLayout();

            this._label.AutoSize = true;
            this._label.BackColor = System.Drawing.Color.Transparent;
            this._label.Location = new System.Drawing.Point(0, 0);
            this._label.Name = "_label";
            this._label.Size = new System.Drawing.Size(41, 15);
            this._label.TabIndex = 0;
            this._label.Text = "";

            this._bar.BackColor = System.Drawing.Color.Transparent;
            this._bar.Cursor = VForms.Cursors.SizeWE;
            this._bar.Location = new System.Drawing.Point(0, 0);
            this._bar.Name = "_bar";
            this._bar.Size = new System.Drawing.Size(HALF_BAR * 2, 0);
            this._bar.TabIndex = 0;
            this._bar.TabStop = false;

            this.Controls.Add(this._label);
            this.Controls.Add(this._bar);
            ((System.ComponentModel.ISupportInitialize)(this._bar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region User Event
        [System.ComponentModel.Category("Behavior")]
        public event ValueHandler ValueScrolling;

        [System.ComponentModel.Category("Behavior")]
        public event ValueHandler ValueScrolled;
        #endregion

        #region User Property
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("Get or set a number that the throttle value should be multiple of the number.")]
        public decimal ValueAlign
        {
            get
            {
                return _valueAlign;
            }
            set
            {
                // Zero and negative steps are rejected before being stored, and the current Value
                // is re-snapped to the new step at once.
                if (value <= 0M) throw new System.ArgumentOutOfRangeException("Align number must greater than 0.");
                _valueAlign = value;
                normalizeValue();
            }
        }

        protected override void normalizeValue()
        {
            // Minimum and Maximum are kept even when they are not multiples of the step, and a
            // value that is already aligned is not reassigned.
            if (Value == Minimum || Value == Maximum || Value % _valueAlign == 0) return;
            Value = normalizeValue(Value);
        }

        private decimal normalizeValue(decimal value)
        {
            // Rounds to the nearest multiple of ValueAlign, with exact halves going away from
            // zero. With align 5, 12 gives candidates 10 and 15 and returns 10; 12.5 returns 15;
            // -12 gives -10 and -15 and returns -10. The int cast throws OverflowException when
            // value / ValueAlign is outside the int range.
            int quotient = (int)(value / ValueAlign);
            decimal division = ValueAlign * quotient;
            decimal hopcount = ValueAlign * (value > 0 ? (quotient + 1) : quotient - 1);
            return global::System.Math.Abs(hopcount - value) <= global::System.Math.Abs(division - value) ? hopcount : division;
        }

        /// <summary>
        /// Hidden from the designer; on this control the needle color is the bar color.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override Color NeedleColor
        {
            get
            {
                return BarColor;
            }
            set
            {
                BarColor = value;
            }
        }

        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
                _label.ForeColor = value;
            }
        }

        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Get or set color of bar.")]
        public virtual Color BarColor
        {
            get
            {
                return _barBrush.Color;
            }
            set
            {
                _barBrush.Color = value;
                // The color is baked into the bar's bitmap, so changing it rebuilds the bar.
                resizeBar();
            }
        }

        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Get or set color of the rail.")]
        public Color RailColor
        {
            get
            {
                return _railBrush.Color;
            }
            set
            {
                _railBrush.Color = value;
                // The rail is painted in OnPaint, so a full repaint is needed.
                Refresh();
            }
        }

        protected override Size DefaultSize
        {
            get
            {
                // Size a new TickBar takes when none is set.
                return new Size(400, 180);
            }
        }

        [System.ComponentModel.Browsable(true)]
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                // The guard covers calls made before InitializeComponent has created the label.
                if (_label != null) _label.Font = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        public override string Text
        {
            get
            {
                // Text lives only in the label; before the label exists, Text reads as empty and
                // writes are ignored.
                return _label == null ? String.Empty : _label.Text;
            }
            set
            {
                if (_label == null) return;
                _label.Text = value;
                // The label auto-sizes, so its width changes with the text and it has to be
                // re-centered.
                relocateLabel();
                _label.Refresh();
            }
        }

        [System.ComponentModel.Browsable(false)]
        public override float NeedleWidth
        {
            get
            {
                return base.NeedleWidth;
            }
            set
            {
                base.NeedleWidth = value;
            }
        }

        public override double NeedleRatio
        {
            get
            {
                return base.NeedleRatio;
            }
            set
            {
                base.NeedleRatio = value;
                // Bar height depends on NeedleRatio, so the bar is rebuilt.
                resizeBar();
            }
        }
        #endregion

        #region Event Handler Associated Functions
        private void initializeEventHandler()
        {

            _bar.MouseDown += new VForms.MouseEventHandler(_bar_MouseDown);
            _bar.MouseUp += new VForms.MouseEventHandler(_bar_MouseUp);
            _bar.MouseMove += new VForms.MouseEventHandler(_bar_MouseMove);
            // Wheel input is handled on both the bar and the control, so scrolling works with the
            // pointer over either one.
            _bar.MouseWheel += new VForms.MouseEventHandler(_ui_MouseWheel);
            MouseWheel += new VForms.MouseEventHandler(_ui_MouseWheel);
            // Focus is taken on enter and handed to the parent on leave; Windows Forms delivers
            // wheel input to the focused control, so the wheel acts only while the pointer is over
            // the slider.
            MouseEnter += new System.EventHandler(_ui_MouseEnter);
            MouseLeave += new System.EventHandler(_ui_MouseLeave);
            MouseDown += new VForms.MouseEventHandler(_ui_MouseDown);
        }

        private void _bar_MouseDown(object sender, VForms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // e.X is relative to the bar, so this is the grab offset inside it.
                _movingBar = e.X;
            }

        }

        private void _bar_MouseUp(object sender, VForms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                _movingBar = -1;
                // The bar's center is moved into rail coordinates by removing BORDER_SIZE and then
                // turned into a value. Value is assigned first, so ValueScrolled receives Value as
                // it stands after that assignment.
                int barMid = _bar.Left + _bar.Width / 2 - BORDER_SIZE;
                Value = (decimal)ValueSpaceModel.AskValueBySpace(barMid, _railLength);
                if (ValueScrolled != null) ValueScrolled(Value);
            }

        }

        private void _bar_MouseMove(object sender, VForms.MouseEventArgs e)
        {
            if (_movingBar < 0 || e.Button != MouseButtons.Left) return;
            // Because the bar follows the pointer, e.X minus the grab offset is the distance moved
            // since the last event. The new center is clamped to BORDER_SIZE..Width - BORDER_SIZE,
            // the ends of the rail; with Width 400 and a 14-pixel bar, Left stays within 9..377.
            int deltaX = e.X - _movingBar;
            if (_bar.Left + deltaX + _bar.Width / 2 < BORDER_SIZE)
            {
                _bar.Left = BORDER_SIZE - _bar.Width / 2;
            }
            else if (_bar.Right + deltaX - _bar.Width / 2 > Width - BORDER_SIZE)
            {
                _bar.Left = Width - BORDER_SIZE - _bar.Width / 2;
            }
            else
            {
                _bar.Left += deltaX;
            }
            // ValueScrolling receives the snapped value for the current position, but Value itself
            // does not change until the button is released.
            if (ValueScrolling != null)
            {
                int barMid = _bar.Left + _bar.Width / 2 - BORDER_SIZE;
                decimal v = (decimal)ValueSpaceModel.AskValueBySpace(barMid, _railLength);
                ValueScrolling(normalizeValue(v));
            }
            // While _movingBar is set, paintNeedle leaves the bar where the drag put it.
            Refresh();
        }

        private void _ui_MouseLeave(object sender, System.EventArgs e)
        {
            if (Focused && Parent != null) Parent.Focus();
        }

        private void _ui_MouseEnter(object sender, System.EventArgs e)
        {
            if (!Focused) Focus();
        }

        private void _ui_MouseWheel(object sender, VForms.MouseEventArgs e)
        {
            // Each full notch moves Value by one ValueAlign, so a Delta of 240 moves two steps,
            // and a Delta smaller than 120 in magnitude moves nothing because the division
            // truncates.
            Value += (e.Delta / DELTA) * ValueAlign;
        }

        private void _ui_MouseDown(object sender, VForms.MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            // Clicks on the bar go to the bar's own handlers, since it is a child control. Clicks
            // on the control left or right of the bar step Value by MajorCalibration, like paging.
            if (e.X < _bar.Left)
            {
                Value -= MajorCalibration;
                return;
            }
            if (e.X > _bar.Right)
            {
                Value += MajorCalibration;
                return;
            }
        }
        #endregion

        private int _railLength;

        private int _railTop;

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);

            resizeRail();
            resizeBar();
            relocateLabel();
            Refresh();
        }

        private void relocateLabel()
        {
            // The label's bottom edge rests on the rail line, and the label is centered across the
            // full width.
            _label.Top = _railTop - _label.Height;
            _label.Left = (Width - _label.Width) / 2;
        }

        private void resizeBar()
        {
            int barH0 = Height / 2;
            int barH1 = (int)(Height * NeedleRatio / 3);
            _bar.Width = HALF_BAR * 2;
            _bar.Height = barH0 + barH1;
            _bar.Top = _railTop - barH1 - barH0 / 2;
            // A pentagon traced as the bottom edge, the right side up to where the peak starts,
            // the apex at top center, then the left side back down.
            global::System.Drawing.Point[] points = new global::System.Drawing.Point[]{
                new Point(0, _bar.Height),
                new Point(_bar.Width,_bar.Height),
                new Point(_bar.Width, barH1),
                new Point(_bar.Width/2, 0),
                new Point(0,barH1),
                new Point(0,_bar.Height)
            };
            // The new bitmap is assigned before the old one is disposed, so the PictureBox never
            // holds a disposed image; the ARGB format leaves pixels outside the polygon
            // transparent.
            Image old = _bar.Image;
            _bar.Image = new Bitmap(_bar.Width, _bar.Height,
                System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            if (old != null)
                old.Dispose();
            global::System.Drawing.Graphics g = global::System.Drawing.Graphics.FromImage(_bar.Image);
            g.SmoothingMode = global::System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.FillPolygon(_barBrush, points);
            g.Dispose();
        }

        private void resizeRail()
        {
            // The rail runs between the two borders and sits at two thirds of the height.
            _railLength = Width - BORDER_SIZE * 2;
            _railTop = Height * 2 / 3;
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            // The original transform is saved and restored at the end. Rail and ticks are drawn
            // after a shift by BORDER_SIZE so they can use rail coordinates from 0, and the shift
            // is removed before paintNeedle, which works in control coordinates.
            System.Drawing.Drawing2D.Matrix m = g.Transform;
            g.TranslateTransform(BORDER_SIZE, 0);
            paintRail(g);
            paintCalibration(g);
            g.ResetTransform();
            paintNeedle(g);
            // Keeps the bar above the label.
            _bar.BringToFront();
            g.Transform = m;
            base.OnPaint(e);
        }

        private void paintRail(Graphics g)
        {
            if (_railBrush.Color == Color.Transparent) return;
            // A strip RAIL_WIDTH tall whose bottom edge is _railTop; a transparent rail color
            // skips drawing it.
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, _railTop - RAIL_WIDTH, _railLength, RAIL_WIDTH);
            g.FillRectangle(_railBrush, rect);
        }

        private void paintCalibration(Graphics g)
        {
            // A transparent major pen hides all ticks, minor ones included.
            if (_majorPen.Color == Color.Transparent) return;
            int length;
            // Minor ticks are CalibrationRatio of the rail's height, and major ticks are 1.2 times
            // longer but never pass the rail line. Minor numbers appear only in All mode, and
            // major numbers in every mode except None. Passing MajorCalibration as avoid keeps
            // minor ticks off positions where a major tick is drawn.
            if (MinorCalibration != 0M)
            {
                length = (int)(_railTop * CalibrationRatio);
                Font minorFont = CalibrationNumber == CalibrationNumberMode.All ? _calibrationMinorFont : null;
                paintCalibrationTask(g, _minorPen, length, MinorCalibration, MajorCalibration, minorFont);
            }
            if (MajorCalibration != 0M)
            {
                length = (int)(_railTop * CalibrationRatio * 1.2);
                if (length > _railTop) length = _railTop;
                Font majorFont = CalibrationNumber != CalibrationNumberMode.None ? _calibrationMajorFont : null;
                paintCalibrationTask(g, _majorPen, length, MajorCalibration, 0, majorFont);
            }
        }

        private void paintCalibrationTask(Graphics g, Pen p, int length, decimal gape, decimal avoid = 0, Font number = null)
        {
            int temp = 0;
            decimal mod = 0;
            if (avoid != 0) mod = MathExtension.Modulo(Minimum, avoid);
            // Ticks start at Minimum and step by gape up to Maximum, each drawn downward from y 0;
            // callers pass only a nonzero gape. With avoid set, a value whose remainder by avoid
            // equals Minimum's lies on the major grid and is skipped: Minimum 0, major 10 and
            // minor 2 draw minor ticks at 2, 4, 6, 8, 12 and so on. Each number is centered under
            // its tick using half its measured width.
            for (decimal desciple = Minimum; desciple <= Maximum; desciple += gape)
            {
                if (avoid > 0 && MathExtension.Modulo(desciple, avoid) == mod) continue;
                int cx = (int)ValueSpaceModel.GetValueInSpace((double)desciple, _railLength);
                g.DrawLine(p, cx, 0, cx, length);
                if (number != null)
                {
                    temp = (int)(g.MeasureString(desciple.ToString(), number).Width / 2);
                    g.DrawString(desciple.ToString(), number, _calibrationNumBrush, cx - temp, length);
                }
            }
        }

        private void paintNeedle(Graphics g)
        {
            if (_needlePen.Color == Color.Transparent) return;
            int x;
            // Outside a drag, the bar is moved so its center sits over Value's rail position;
            // during a drag the bar keeps its position and x is taken from it instead.
            if (_movingBar < 0)
            {
                x = (int)ValueSpaceModel.GetValueInSpace((double)Value, _railLength);
                _bar.Left = x + BORDER_SIZE - _bar.Width / 2;
            }
            else
            {
                x = _bar.Left + _bar.Width / 2 - BORDER_SIZE;
            }
        }
    }
}
