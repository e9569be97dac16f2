/*
 * Draws a circular progress indicator on a square WinForms control: a full background ring, plus a
 * foreground band. In normal style the band's length maps Value between Minimum and Maximum to 0
 * to 360 degrees; in Marquee style it is a fixed 120-degree band that a timer rotates. Property
 * setters clamp their inputs, keep Minimum below Maximum and Value inside the range, then call
 * Refresh to repaint at once. The timer raises Elapsed off the UI thread, so its handler advances
 * the marquee angle and marshals the repaint through Invoke. OnPaint rotates the coordinate system
 * before drawRingProgressBar builds and fills the paths.
 */
namespace System.Windows.Forms
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using System.Windows.Forms;

    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    [DefaultBindingProperty("Value")]
    public partial class RingProgressBar : Control, IDisposable
    {
        /// <summary>
        /// This is a System.Timers timer, so Elapsed is raised on a pool thread rather than the UI
        /// thread, which is why repaints go through Update.
        /// </summary>
        private System.Timers.Timer _timer;
        /// <summary>
        /// Start angle of the marquee band in degrees, kept in 0..354 by the 6-degree step taken
        /// modulo 360.
        /// </summary>
        private int _marquee;
        /// <summary>
        /// The control owns both brushes: the color properties change them in place and Dispose
        /// releases them.
        /// </summary>
        protected SolidBrush _backgroundRingBrush;
        protected SolidBrush _foregroundRingBrush;
        private int _maximum;
        private int _minimum;
        private int _value;
        private int _step;
        private ProgressBarStyle _style;
        private int _ringWidth;

        /// <summary>
        /// The timer ticks only while a marquee is showing, meaning the style is Marquee and the
        /// control is both visible and enabled.
        /// </summary>
        private void checkTimer()
        {
            _timer.Enabled = _style == ProgressBarStyle.Marquee && Visible && Enabled;
        }

        public RingProgressBar()
        {
            _timer = new System.Timers.Timer();
            _backgroundRingBrush = new SolidBrush(Color.Silver);
            _foregroundRingBrush = new SolidBrush(Color.LawnGreen);
            // Minimum keeps its default of 0, so the initial range is 0..100 and Value starts at
            // 0.
            _maximum = 100;
            _step = 1;
            _ringWidth = 10;
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.InitializeComponent();
            this.DoubleBuffered = true;

            // Re-evaluates the timer whenever visibility or enabled state changes, so a hidden or
            // disabled marquee stops animating.
            EnabledChanged += (t, e) => { checkTimer(); };
            VisibleChanged += (t, e) => { checkTimer(); };
            _timer.Elapsed += _timer_Elapsed;
        }

        #region visit property

        [Description("Get or set background color of progress bar.")]
        [Category("Appearance")]
        public Color RingColor
        {
            get
            {
                return this._backgroundRingBrush.Color;
            }
            set
            {
                this._backgroundRingBrush.Color = value;
                // Refresh invalidates and repaints synchronously, so the new color shows before
                // the setter returns.
                this.Refresh();
            }
        }

        [Description("Get or set foreground color of progress bar.")]
        [Category("Appearance")]
        public override Color ForeColor
        {
            get
            {
                return this._foregroundRingBrush.Color;
            }
            set
            {
                // The base value is set as well so Control's own ForeColor handling sees the
                // change, while painting reads the brush.
                base.ForeColor = value;
                this._foregroundRingBrush.Color = value;
                this.Refresh();
            }
        }

        [Description("Get or set the maximum value of the range of the control.")]
        [Category("Behavior")]
        public int Maximum
        {
            get
            {
                return this._maximum;
            }
            set
            {
                // Maximum must stay above Minimum so calculateValue never divides by zero. For
                // example, with Minimum 10, setting 5 stores 11.
                if (value <= this._minimum)
                {
                    value = this._minimum + 1;
                }
                this._maximum = value;
                // Narrowing the range may leave Value outside it, so Value is clamped again.
                this.checkValue();
                this.Refresh();
            }
        }

        [Description("Get or set the minimum value of the range of the control.")]
        [Category("Behavior")]
        public int Minimum
        {
            get
            {
                return this._minimum;
            }
            set
            {
                // Minimum is clamped to 0..Maximum-1. With Maximum 100, setting 150 stores 99 and
                // setting -5 stores 0.
                if (value < 0)
                {
                    value = 0;
                }
                else if (value >= this._maximum)
                {
                    value = this._maximum - 1;
                }
                this._minimum = value;
                this.checkValue();
                this.Refresh();
            }
        }

        [Description("Get or set the current position of the progress bar.")]
        [Category("Behavior")]
        public int Value
        {
            get
            {
                return this._value;
            }
            set
            {
                // Out-of-range values are clamped rather than rejected: 150 with range 0..100
                // becomes 100.
                this._value = value;
                this.checkValue();
                this.Refresh();
            }
        }

        /// <summary>
        /// Pulls _value back into Minimum..Maximum. Every setter and Increment that can move the
        /// value or the bounds calls it afterwards.
        /// </summary>
        private void checkValue()
        {
            if (this._value > this._maximum)
            {
                this._value = this._maximum;
            }
            else if (this._value < this._minimum)
            {
                this._value = this._minimum;
            }
        }

        #region does not use properties
        /// <summary>
        /// These members are hidden from the property grid. The auto-properties among them only
        /// store values locally and do not pass them to Control.
        /// </summary>
        [Browsable(false)]
        public override bool AllowDrop
        {
            get;
            set;
        }

        [Browsable(false)]
        public bool CausesValidation
        {
            get;
            set;
        }

        /// <summary>
        /// The default size is square to match OnResize, which forces Width to equal Height.
        /// </summary>
        protected override Size DefaultSize
        {
            get
            {
                return new Size(64,64);
            }
        }

        [Browsable(false)]
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
            }
        }

        [Browsable(false)]
        public ImeMode ImeMode
        {
            get;
            set;
        }

        [Description("Get or set the time period, in milliseconds, that it takes the progress to roll a circle in the progress bar.")]
        [Category("Behavior")]
        public int MarqueeAnimationSpeed
        {
            get
            {
                // The interval is the delay between ticks, and each tick moves the band 6 degrees.
                // A full turn therefore takes 60 intervals, for example 3 seconds at 50 ms.
                return (int)_timer.Interval;
            }
            set
            {
                // Zero and negative values are rejected before they reach the timer.
                if (value <= 0)
                {
                    throw new ArgumentException("MarqueeAnimationSpeed must be non-negative");
                }
                _timer.Interval = value;
            }
        }


        [Browsable(false)]
        public Padding Padding
        {
            get;
            set;
        }

        [Description("Get or set the amount when call PerformStep method increases the current position of the progress bar.")]
        [Category("Behavior")]
        public int Step
        {
            get
            {
                return _step;
            }
            set
            {
                // Step is not checked, so a negative value makes PerformStep move backwards, still
                // clamped at Minimum.
                _step = value;
            }
        }

        [Description("Get or set the manner in which progress should be indicated on the progress bar.")]
        [Category("Behavior")]
        public ProgressBarStyle Style
        {
            get
            {
                return this._style;
            }
            set
            {
                // Changing the style starts or stops the marquee timer through checkTimer.
                this._style = value;
                this.checkTimer();
                this.Refresh();
            }
        }

        [Browsable(false)]
        public bool TabStop
        {
            get;
            set;
        }

        [Browsable(false)]
        [Bindable(false)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }
        #endregion

        #endregion

        /// <summary>
        /// Get or set the width of the ring.
        /// </summary>
        [Description("Get or set the width of the ring.")]
        [Category("Appearance")]
        public int RingWidth
        {
            get
            {
                return _ringWidth;
            }
            set
            {
                // The width is capped at (Height - 4) / 2 so the inner circle keeps a positive
                // radius. Height 64 allows at most 30, which leaves smallR at 31 - 30 = 1.
                if (value < 1)
                {
                    value = 1;
                }
                else if (value > (this.Height - 4) / 2)
                {
                    value = (this.Height - 4) / 2;
                }
                this._ringWidth = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// Increase the current position of the progress bar by the specified value.
        /// </summary>
        /// <param name="value">The amount by which to increment the progress bar's current position.</param>
        public void Increment(int value)
        {
            // A marquee has no position to advance, so incrementing is refused in that style.
            if (_style == ProgressBarStyle.Marquee)
            {
                throw new InvalidOperationException("Style is ProgressBarStyle.Marquee");
            }
            // The sum is clamped by checkValue rather than wrapped, so repeated steps stop at
            // Maximum.
            this._value += value;
            this.checkValue();
            this.Refresh();
        }

        /// <summary>
        /// Advances the current position of the progress bar by the amount of the System.Windows.Forms.RingProgressBar.Step property.
        /// </summary>
        public void PerformStep()
        {
            this.Increment(_step);
        }

        private delegate void Updater(Control ctrl);
        /// <summary>
        /// Refreshes ctrl on the UI thread. When called from the timer thread it re-invokes itself
        /// through Invoke and returns. Any exception from Invoke is discarded, so that tick simply
        /// draws nothing.
        /// </summary>
        private void Update(Control ctrl)
        {
            if (InvokeRequired)
            {
                try
                {
                    Updater u = new Updater(Update);
                    Invoke(u, new object[] { ctrl });
                }
                catch
                {
                }
                return;
            }

            ctrl.Refresh();
        }

        void _timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Ticks are ignored at design time, so the designer surface does not animate.
            if (this.DesignMode)
            {
                return;
            }
            // Each tick advances the band 6 degrees, and the modulo keeps the angle below 360.
            _marquee += 6;
            _marquee %= 360;
            this.Update(this);
        }

        protected override void OnResize(EventArgs e)
        {
            // The minimum height is two ring widths plus 5 pixels, so with RingWidth 10 the
            // control is at least 25 tall. Width is then forced to Height because the drawing uses
            // Height for both axes.
            int size = _ringWidth * 2 + 5;
            if (this.Height <= size)
            {
                this.Height = size;
            }
            this.Width = this.Height;
            base.OnResize(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The transform is saved here and restored afterwards, so base.OnPaint sees the
            // untouched coordinate system.
            Matrix mat = e.Graphics.Transform;
            // Moving the origin to the bottom-left corner and rotating by -90 degrees makes local
            // x point up and local y point right. As a result, arc angle 0 lies at twelve o'clock
            // and angles grow clockwise.
            e.Graphics.TranslateTransform(0, this.Size.Height);
            e.Graphics.RotateTransform(-90);
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;

            drawRingProgressBar(e.Graphics);

            e.Graphics.Transform = mat;
            base.OnPaint(e);
        }

        private void drawRingProgressBar(Graphics g)
        {

            // Leaves one pixel of margin on each side, so paintSize is Size minus 2 and rect
            // starts at (1,1).
            Size paintSize = this.Size - new Size(2, 2);
            Rectangle rect = new Rectangle(1, 1, paintSize.Width, paintSize.Height);
            // The division is done in integers before conversion to float. Height 64 gives
            // paintSize 62 and bigR 31, and with RingWidth 10, smallR is 21.
            float bigR = paintSize.Height / 2;
            float smallR = bigR - _ringWidth;
            float progress = calculateValue();
            System.Drawing.Drawing2D.GraphicsPath bigOne = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.GraphicsPath progressOne = new System.Drawing.Drawing2D.GraphicsPath();

            // Two ellipses in one path, filled with the default alternate fill mode, paint only
            // the band between them, which forms the background ring.
            bigOne.AddEllipse(rect);
            bigOne.AddEllipse(_ringWidth, _ringWidth, paintSize.Height - _ringWidth * 2, paintSize.Height - _ringWidth * 2);
            g.FillPath(_backgroundRingBrush, bigOne);
            // Moves the origin to the ring's center so the arcs below can be placed by radius and
            // angle.
            g.TranslateTransform(bigR + 1, bigR);

            if (_style == ProgressBarStyle.Marquee)
            {
                // pos and pos2 are the outer and inner edges of the ring at the marquee angle.
                // Their midpoint, shifted by half the ring width, is the corner of a RingWidth
                // square whose half-circle gives the band a rounded start cap.
                PointF pos = new PointF((float)(bigR * Math.Cos(MathExtension.DegreeToRadian(_marquee))), (float)(bigR * Math.Sin(MathExtension.DegreeToRadian(_marquee))));
                PointF pos2 = new PointF((float)(smallR * Math.Cos(MathExtension.DegreeToRadian(_marquee))), (float)(smallR * Math.Sin(MathExtension.DegreeToRadian(_marquee))));
                PointF finalPos = new PointF((pos.X + pos2.X) / 2 - (_ringWidth / 2), (pos.Y + pos2.Y) / 2 - (_ringWidth / 2));

                // The band is outlined in order: start cap, outer arc forward 120 degrees, end
                // cap, then inner arc back 120 degrees, so the outline returns to its start.
                progressOne.AddArc(finalPos.X, finalPos.Y, _ringWidth, _ringWidth, 180 + _marquee, 180);
                progressOne.AddArc(-bigR, -bigR, bigR * 2, bigR * 2, _marquee, 120);

                int temp = _marquee + 120;
                pos = new PointF((float)(bigR * Math.Cos(MathExtension.DegreeToRadian(temp))), (float)(bigR * Math.Sin(MathExtension.DegreeToRadian(temp))));
                pos2 = new PointF((float)(smallR * Math.Cos(MathExtension.DegreeToRadian(temp))), (float)(smallR * Math.Sin(MathExtension.DegreeToRadian(temp))));
                finalPos = new PointF((pos.X + pos2.X) / 2 - (_ringWidth / 2), (pos.Y + pos2.Y) / 2 - (_ringWidth / 2));

                progressOne.AddArc(finalPos.X, finalPos.Y, _ringWidth, _ringWidth, temp, 180);
                progressOne.AddArc(-smallR, -smallR, smallR * 2, smallR * 2, temp, -120);
            }
            else
            {
                // In normal style the start cap is fixed at angle 0, centered on the ring's
                // midline at radius smallR plus half the width.
                progressOne.AddArc(smallR, -_ringWidth / 2, _ringWidth, _ringWidth, 180, 180);

                // rect keeps its paintSize width and height but is moved onto the new origin, so
                // it can serve as the outer arc's bounds.
                rect.X = rect.Y = (int)-(bigR) + 1;
                // The outer edge sweeps from 0 to progress degrees, for example 90 for Value 25 in
                // 0..100.
                progressOne.AddArc(rect, 0, progress);

                PointF pos = new PointF((float)(bigR * Math.Cos(MathExtension.DegreeToRadian(progress))), (float)(bigR * Math.Sin(MathExtension.DegreeToRadian(progress))));
                PointF pos2 = new PointF((float)(smallR * Math.Cos(MathExtension.DegreeToRadian(progress))), (float)(smallR * Math.Sin(MathExtension.DegreeToRadian(progress))));
                PointF finalPos = new PointF((pos.X + pos2.X) / 2 - (_ringWidth / 2), (pos.Y + pos2.Y) / 2 - (_ringWidth / 2));

                // Adds the end cap at the progress angle, then runs the inner edge back by
                // -progress to angle 0.
                progressOne.AddArc(finalPos.X, finalPos.Y, _ringWidth, _ringWidth, progress, 180);
                progressOne.AddArc(-smallR, -smallR, smallR * 2, smallR * 2, progress, -progress);
            }

            progressOne.FillMode = FillMode.Winding;
            // CloseFigure joins the end of the inner arc back to the start cap.
            progressOne.CloseFigure();
            g.FillPath(_foregroundRingBrush, progressOne);
        }

        /// <summary>
        /// Maps Value to degrees as (Value - Minimum) * 360 / (Maximum - Minimum), so range 10..110
        /// with Value 60 gives 180. The setters keep Maximum above Minimum, so the divisor is at
        /// least 1.
        /// </summary>
        private float calculateValue()
        {
            return ((this._value - this._minimum) * 360f) / (this._maximum - this._minimum);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            // After the base, which may still raise VisibleChanged, so the marquee timer stops
            // for good.
            if (disposing)
            {
                // The timer and both brushes were created by this control, so it releases them
                // here.
                _timer.Dispose();
                _backgroundRingBrush.Dispose();
                _foregroundRingBrush.Dispose();
            }
        }
    }
}
