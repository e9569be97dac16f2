/*
 * Draws a vertical throttle: a caption label on top, then a panel with two rails, an alert band
 * and calibration ticks, and a draggable PictureBox bar whose center marks the value. OnResize
 * computes the bar, label and panel rectangles, and OnPaint draws inside them; when no drag is
 * active, OnPaint also moves the bar to match Value. Dragging the bar with the left button keeps
 * it within the inner panel and raises ValueScrolling with an aligned value on each move. On
 * release it stores the bar's value and raises ValueScrolled. ValueSpaceModel converts between
 * values and pixel heights above the inner panel's bottom.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BradaRex.UserControl;

namespace System.Windows.Forms
{
    [DefaultBindingProperty("Value"),
    DefaultEvent("ValueScrolled"),
    System.Runtime.InteropServices.ComVisible(true),
    System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
    public class AnalogThrottle : AnalogControl
    {
        #region Set Form

        /// <summary>
        /// Creates the label and bar with zero sizes; their real sizes and positions come from
        /// OnResize, which the constructor calls afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            this._label = new Label();
            this._bar = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this._bar)).BeginInit();
            this.SuspendLayout();
            // _label
            this._label.Anchor = AnchorStyles.None;
            this._label.AutoSize = true;
            this._label.BackColor = Color.Transparent;
            this._label.Location = new System.Drawing.Point(0, 0);
            this._label.Name = "_label";
            this._label.Size = new Size(0, 15);
            this._label.TabIndex = 1;
            // _bar
            this._bar.BackColor = Color.FromArgb(128, 128, 255);
            this._bar.BorderStyle = BorderStyle.FixedSingle;
            this._bar.Cursor = Cursors.SizeNS;
            this._bar.Location = new Point(0, 0);
            this._bar.Name = "_bar";
            this._bar.Size = new Size(0, 0);
            this._bar.TabIndex = 0;
            this._bar.TabStop = false;
            // AnalogThrottle
            this.Controls.Add(this._label);
            this.Controls.Add(this._bar);
            ((System.ComponentModel.ISupportInitialize)(this._bar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion


        #region Form Event

        /// <summary>
        /// _movingBar keeps the grab point's Y in bar coordinates; any value of 0 or more marks a
        /// drag in progress.
        /// </summary>
        private void _bar_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                _movingBar = e.Y;
            }
        }
        private void _bar_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Clearing the drag state before setting Value lets the next paint snap the bar to
                // the stored value through setBarPos.
                _movingBar = -1;
                // calcBarValue is passed here unaligned, unlike the value given to ValueScrolling.
                Value = calcBarValue();
                if (ValueScrolled != null)
                {
                    ValueScrolled(Value);
                }
            }
        }
        private void _bar_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves are ignored unless a left-button drag began on the bar.
            if (_movingBar < 0 || e.Button != System.Windows.Forms.MouseButtons.Left) return;

            // e.Y is relative to the bar, which moves along with the drag, so this is the shift
            // since the last move event and the grab point stays under the cursor.
            int offset = e.Y - _movingBar;

            // Clamps so the bar's center (Top plus _halfBarHeight) stays between the inner panel's
            // top and bottom; past either edge the bar is pinned to that edge instead of moved.
            if (_bar.Top + offset + _halfBarHeight < _innerPanel.Top) _bar.Top = _innerPanel.Top - _halfBarHeight;
            else if (_bar.Top + offset + _halfBarHeight > _innerPanel.Top + _innerPanel.Height) _bar.Top = _innerPanel.Top + _innerPanel.Height - _bar.Height + _halfBarHeight;
            else _bar.Top += offset;

            // Listeners see the value rounded to ValueAlign, while Value itself stays unchanged
            // until release.
            if (ValueScrolling != null)
            {
                ValueScrolling(normalizeValue(calcBarValue()));
            }

            // Repaints; setBarPos is skipped during the drag so it does not pull the bar back.
            Refresh();
        }

        /// <summary>
        /// Measures the bar center's height above the inner panel's bottom, clamped to 0..inner
        /// height, and asks ValueSpaceModel for the value at that height. Example: inner Top 40,
        /// Height 200, bar Top 132, half 8 gives 40 + 200 - 132 - 8 = 100.
        /// </summary>
        private decimal calcBarValue()
        {
            int offset = _innerPanel.Top + _innerPanel.Height - _bar.Top - _halfBarHeight;
            if (offset < 0) offset = 0;
            else if (offset > _innerPanel.Height) offset = _innerPanel.Height;

            return (decimal)ValueSpaceModel.AskValueBySpace(offset, _innerPanel.Height);
        }

        /// <summary>
        /// resizeBar runs first because resizePanel reads the bar height and _halfBarHeight that it
        /// sets.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            resizeBar();
            relocateLabel();
            resizePanel();

            Refresh();
        }
        #endregion



        #region Partition

        /// <summary>
        /// Centers the label horizontally along the top edge.
        /// </summary>
        private void relocateLabel()
        {
            _label.Top = 0;
            _label.Left = (Width - _label.Width) / 2;
        }


        /// <summary>
        /// _panel spans from the label's bottom to the control's bottom; _innerPanel is the travel
        /// range of the bar's center and the area where ticks are drawn; _alertArea runs from the
        /// panel top down to AlertValue's level.
        /// </summary>
        private Rectangle _panel = new Rectangle();
        private Rectangle _innerPanel = new Rectangle();
        private Rectangle _alertArea = new Rectangle();
        private decimal _alertValue = 10.0M;
        private decimal _valueAlign = 1.0M;
        private Color _panelColor = Color.White;
        private Brush _panelBrush = new SolidBrush(Color.White);
        private SolidBrush _railBrush = new SolidBrush(Color.Black);
        private SolidBrush _alertBrush = new SolidBrush(Color.Red);
        private double _barRatio = 0.05;
        /// <summary>
        /// -1 means no drag is in progress.
        /// </summary>
        private int _movingBar = -1;
        /// <summary>
        /// 0 selects a solid panel brush; above 0 selects a gradient that is lightened by this
        /// amount in the middle.
        /// </summary>
        private byte _panelGlossy = 0;
        private int _halfBarHeight;

        /// <summary>
        /// BORDER_SIZE is the gap from the panel's side to a rail; RAIL_BORDER, 20, is the inner
        /// panel's offset from the panel's side.
        /// </summary>
        private const int BORDER_SIZE = 10;
        private const int RAIL_SIZE = 10;
        private const int RAIL_BORDER = BORDER_SIZE + RAIL_SIZE;


        /// <summary>
        /// InitializeComponent must run first because the handlers and the padding use _label and
        /// _bar; OnResize(null) then performs the first layout.
        /// </summary>
        public AnalogThrottle()
        {
            InitializeComponent();
            initializeEventHandler();

            _label.Padding = new Padding(5);

            OnResize(null);
        }
        private void initializeEventHandler()
        {
            _bar.MouseDown += new MouseEventHandler(_bar_MouseDown);
            _bar.MouseUp += new MouseEventHandler(_bar_MouseUp);
            _bar.MouseMove += new MouseEventHandler(_bar_MouseMove);
        }

        #region Public APIs

        /// <summary>
        /// Raised on each drag move with the aligned bar value.
        /// </summary>
        [Category("Behavior")]
        public event ValueHandler ValueScrolling;

        /// <summary>
        /// Raised on release, after Value is set from the bar.
        /// </summary>
        [Category("Behavior")]
        public event ValueHandler ValueScrolled;

        /// <summary>
        /// Get or set alert area limit value.
        /// </summary>
        [Category("Behavior"),
         Description("Get or set alert area limit value.")]
        public decimal AlertValue
        {
            get { return _alertValue; }
            set
            {
                _alertValue = value;
                // The alert band's height depends on this value, so the layout is recomputed.
                resizePanel();
                Refresh();
            }
        }

        /// <summary>
        /// Get or set a number that the throttle value should be multiple of the number.
        /// <remarks>Notice: The number should greater or equal to "MinorCalibration" and less or equal to DIFF(Maximum, Minimum).
        /// If the number is invalid, auto-correction will be used.</remarks>
        /// </summary>
        [Category("Behavior"),
         Description("Get or set a number that the throttle value should be multiple of the number.")]
        public decimal ValueAlign
        {
            get { return _valueAlign; }
            set
            {
                // Zero or negative alignment is rejected; otherwise the current Value is
                // re-aligned at once.
                if (value <= 0) { throw new ArgumentOutOfRangeException("Align number must greater than 0."); }
                else _valueAlign = value;
                normalizeValue();
            }
        }
        /// <summary>
        /// Minimum and Maximum are kept even when they are not multiples of ValueAlign, so both
        /// ends stay reachable; values that are already aligned are left alone.
        /// </summary>
        protected override void normalizeValue()
        {
            if (Value == Minimum || Value == Maximum || Value % _valueAlign == 0) return;
            else Value = normalizeValue(Value);
        }
        /// <summary>
        /// Rounds to the nearest multiple of ValueAlign. lowInteger truncates toward zero,
        /// highAlign is the next multiple away from zero, and a tie goes to highAlign. With align
        /// 5: 12 gives 10 and 15 at distances 2 and 3, so 10; 12.5 is a tie and gives 15; -12 gives
        /// -10.
        /// </summary>
        private decimal normalizeValue(decimal value)
        {
            int lowInteger = (int)(value / ValueAlign);

            decimal lowAlign = ValueAlign * lowInteger;
            decimal highAlign = ValueAlign * (value > 0 ? lowInteger + 1 : lowInteger - 1);

            return (Math.Abs(highAlign - value) <= Math.Abs(lowAlign - value) ? highAlign : lowAlign);
        }

        /// <summary>
        /// Redirected property "ForeColor".
        /// </summary>
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                base.ForeColor = value;
                _label.ForeColor = value;
            }
        }

        /// <summary>
        ///Get or set color of bar.
        /// </summary>
        [Category("Appearance"),
         Description("Get or set color of bar.")]
        public Color BarColor
        {
            get { return _bar.BackColor; }
            set { _bar.BackColor = value; }
        }

        /// <summary>
        ///Get or set color of the panel.
        /// </summary>
        [Category("Appearance"),
         Description("Get or set color of the panel.")]
        public Color PanelColor
        {
            get { return _panelColor; }
            set
            {
                _panelColor = value;
                // The gradient brush bakes in the color, so it is rebuilt.
                rebuildPanelBrush();
                Refresh();
            }
        }
        /// <summary>
        ///Get or set panel glossy level.
        /// </summary>
        [Category("Appearance"),
         Description("Get or set panel glossy level.")]
        public byte PanelGlossy
        {
            get { return _panelGlossy; }
            set
            {
                _panelGlossy = value;
                // The glossy level picks the brush type and its middle color, so the brush is
                // rebuilt.
                rebuildPanelBrush();
                Refresh();
            }
        }

        /// <summary>
        ///Get or set color of the rail.
        /// </summary>
        [Category("Appearance"),
         Description("Get or set color of the rail.")]
        public Color RailColor
        {
            get { return _railBrush.Color; }
            set
            {
                // The brush is changed in place, so no rebuild is needed.
                _railBrush.Color = value;
                Refresh();
            }
        }

        /// <summary>
        ///Get or set color of alert area.
        /// </summary>
        [Category("Appearance"),
         Description("Get or set color of alert area.")]
        public Color AlertColor
        {
            get { return _alertBrush.Color; }
            set
            {
                _alertBrush.Color = value;
                Refresh();
            }
        }

        /// <summary>
        /// Get or set the ratio of bar height. Ratio locate between 0.0 and 1.0.
        /// <exception cref="ArgumentOutOfRangeException">The ratio you set is not between 0.0 and 1.0.</exception>
        /// </summary>
        [Category("Appearance"),
         Description("Get or set the ratio of bar height. Ratio locate between 0.0 and 1.0.")]
        public double BarRatio
        {
            get { return _barRatio; }
            set
            {
                // Values outside 0..1 throw; a new ratio changes the bar height, so the whole
                // layout is redone.
                if (value > 1 || value < 0) throw new ArgumentOutOfRangeException("Ratio locate between 0.0 and 1.0.");
                _barRatio = value;
                OnResize(null);
            }
        }


        protected override System.Drawing.Size DefaultSize
        {
            get
            {
                return new System.Drawing.Size(120, 320);
            }
        }

        [Browsable(true)]
        public override System.Drawing.Font Font
        {
            get { return base.Font; }
            set
            {
                base.Font = value;
                // _label is null until InitializeComponent runs, so an early call only sets the
                // base font; after that, the label's new height requires a relayout.
                if (_label != null)
                {
                    _label.Font = value;
                    OnResize(null);
                }
            }
        }
        [Browsable(true)]
        public override string Text
        {
            get
            {
                if (_label != null) return _label.Text;
                else return string.Empty;
            }
            set
            {
                if (_label == null) return;
                _label.Text = value;
                // A new text can change the label's width, so the label is re-centered.
                relocateLabel();
            }
        }
        #endregion


        #region Paint

        /// <summary>
        /// The bar spans the full width, with height Height × BarRatio; e.g. 320 × 0.05 = 16, half
        /// 8. Its Top here uses the panel height from the previous layout; setBarPos sets the real
        /// position at paint time.
        /// </summary>
        private void resizeBar()
        {
            _bar.Left = 0;
            _bar.Width = Width;
            _bar.Height = (int)(Height * BarRatio);
            _bar.Top = _panel.Height - _bar.Height;
            _halfBarHeight = _bar.Height / 2;
        }
        private void resizePanel()
        {
            // panelHeight is the space left below the label after the bar and RAIL_BORDER;
            // _panel.Height adds those back, so it equals Height minus the label height.
            int panelHeight = Height - _label.Height - _bar.Height - RAIL_BORDER;
            // The panel takes the middle 80% of the width; with Width 120 it starts at 12 and is
            // 96 wide.
            _panel.X = (int)(Width * 0.1);
            _panel.Y = _label.Height;
            _panel.Width = (int)(Width * 0.8);
            _panel.Height = panelHeight + _bar.Height + RAIL_BORDER;

            // The inner panel sits between the two rails: with panel width 96 it starts 20 in and
            // is 96 - 40 = 56 wide. It starts half a bar plus a border below the panel top so the
            // bar's center can reach it.
            _innerPanel.X = _panel.X + RAIL_BORDER;
            _innerPanel.Y = _panel.Y + _halfBarHeight + BORDER_SIZE;
            _innerPanel.Width = _panel.Width - BORDER_SIZE * 2 - RAIL_SIZE * 2;
            _innerPanel.Height = _panel.Height - _bar.Height - RAIL_BORDER;

            _alertArea.X = _panel.X;
            _alertArea.Y = _panel.Y;
            _alertArea.Width = _panel.Width;
            // alertTop is AlertValue's height above the inner panel's bottom, so the band ends on
            // the same line where a tick for AlertValue would be drawn.
            int alertTop = (int)ValueSpaceModel.GetValueInSpace((double)_alertValue, _innerPanel.Height);
            _alertArea.Height = _innerPanel.Height - alertTop + BORDER_SIZE + _halfBarHeight;

            // The gradient brush is bound to the _panel rectangle, so it is rebuilt after each
            // layout.
            rebuildPanelBrush();
        }

        private void rebuildPanelBrush()
        {
            // The previous brush is disposed before every replacement.
            _panelBrush.Dispose();
            if (_panelGlossy > 0)
            {
                //Linear gradient
                _panelBrush = new System.Drawing.Drawing2D.LinearGradientBrush(_panel, _panelColor, _panelColor, 90);
                // Vertical gradient: the panel color at top and bottom and the lightened color in
                // the middle.
                System.Drawing.Drawing2D.ColorBlend blend = new System.Drawing.Drawing2D.ColorBlend(3);
                blend.Colors = new Color[] { _panelColor, calcGlossyColor(_panelColor, _panelGlossy), _panelColor, };
                blend.Positions = new float[]{ 0, (float)0.5, 1 };
                ((System.Drawing.Drawing2D.LinearGradientBrush)_panelBrush).InterpolationColors = blend;
            }
            else
            {
                _panelBrush = new SolidBrush(_panelColor);
            }
        }
        /// <summary>
        /// Adds level to each of R, G and B, saturating at 255, and keeps alpha; e.g. R 200 with
        /// level 80 becomes 255.
        /// </summary>
        private Color calcGlossyColor(Color original, byte level)
        {
            byte bD = original.A;
            byte bR = byteAdd(original.R, level);
            byte bG = byteAdd(original.G, level);
            byte bB = byteAdd(original.B, level);
            return Color.FromArgb(bD, bR, bG, bB);
        }
        private byte byteAdd(byte b1, byte b2)
        {
            // The sum is computed as int, so it is clamped instead of wrapping.
            return (byte)(b1 + b2 > 255 ? 255 : b1 + b2);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            // The saved transform is restored after drawing so the translations do not carry into
            // base.OnPaint.
            var originalMatrix = g.Transform;

            paintPanel(g);

            g.TranslateTransform(_panel.X, _panel.Y);
            paintRail(g);

            // Translations add up: rails are drawn in panel coordinates, then ticks in inner panel
            // coordinates.
            g.TranslateTransform(_innerPanel.X - _panel.X, _innerPanel.Y - _panel.Y);
            paintCalibration(g);

            // Bar placement runs on every paint, not only when Value changes.
            setBarPos();

            g.Transform = originalMatrix;

            base.OnPaint(e);
        }

        private void paintPanel(Graphics g)
        {
            // A Transparent panel color skips both the panel and the alert band.
            if (_panelColor == System.Drawing.Color.Transparent) return;

            g.FillRectangle(_panelBrush, _panel);
            // The band is drawn only when AlertValue is below Maximum.
            if (_alertValue < Maximum) g.FillRectangle(_alertBrush, _alertArea);
        }
        private void paintRail(Graphics g)
        {
            if (_railBrush.Color == System.Drawing.Color.Transparent) return;

            // Two rails of RAIL_SIZE width cover the full panel height, mirrored: one starts
            // BORDER_SIZE from the left edge, and the other ends BORDER_SIZE from the right edge.
            var railSize = new Rectangle(BORDER_SIZE, 0, RAIL_SIZE, _panel.Height);

            g.FillRectangle(_railBrush, railSize);

            railSize.X = _panel.Width - RAIL_BORDER;
            g.FillRectangle(_railBrush, railSize);
        }
        private void paintCalibration(Graphics g)
        {
            // A Transparent major pen skips both minor and major ticks.
            if (_majorPen.Color == System.Drawing.Color.Transparent) return;

            int length;

            // Minor ticks skip positions on the major grid and show numbers only in mode All;
            // major ticks are 1.2 times as long, capped at the inner width, and numbered unless
            // the mode is None.
            if (MinorCalibration != 0.0M)
            {
                length = (int)(_innerPanel.Width * CalibrationRatio);
                var font = CalibrationNumber == CalibrationNumberMode.All ? _calibrationMinorFont : null;
                paintCalibrationTask(g, _minorPen, length, MinorCalibration, MajorCalibration, font);
            }

            if (MajorCalibration != 0.0M)
            {
                length = (int)(_innerPanel.Width * CalibrationRatio * 1.2);
                if (length > _innerPanel.Width) length = _innerPanel.Width;
                var font = CalibrationNumber != CalibrationNumberMode.None ? _calibrationMajorFont : null;
                paintCalibrationTask(g, _majorPen, length, MajorCalibration, 0, font);
            }
        }
        /// <summary>
        /// Draws a tick from x 0 to length at each step of gape from Minimum to Maximum. It skips
        /// values whose Modulo by avoid matches Minimum's and places each number just right of its
        /// tick.
        /// </summary>
        private void paintCalibrationTask(Graphics g, Pen p, int length, decimal gape, decimal avoid = 0, Font number = null)
        {
            int fromMargin = 0;
            if (number != null)
            {
                // Half the text height, so each number is centered vertically on its tick.
                fromMargin = (int)(g.MeasureString("0123456789.", number).Height / 2);
            }

            decimal avoidModulo = 0;
            if (avoid != 0) avoidModulo = MathExtension.Modulo(Minimum, avoid);

            for (decimal i = Minimum; i <= Maximum; i += gape)
            {
                if (avoid > 0 && MathExtension.Modulo(i, avoid) == avoidModulo) continue;

                // Converts the value's height above the inner bottom into a y measured from the
                // inner panel's top.
                int pos = _innerPanel.Height - (int)ValueSpaceModel.GetValueInSpace((double)i, _innerPanel.Height);

                g.DrawLine(p, 0, pos, length, pos);
                if (number != null)
                {
                    g.DrawString(i.ToString(), number, _calibrationNumBrush, length, pos - fromMargin);
                }
            }
        }


        private void setBarPos()
        {
            // During a drag the bar follows the mouse instead of Value.
            if (_movingBar >= 0) return;

            int barPos = (int)ValueSpaceModel.GetValueInSpace((double)Value, _innerPanel.Height);
            // Places the bar's center barPos pixels above the inner panel's bottom, the inverse of
            // calcBarValue; BringToFront keeps the label from covering the bar.
            _bar.Top = _innerPanel.Top + _innerPanel.Height - _halfBarHeight - barPos;
            _bar.BringToFront();
        }
        #endregion

        #endregion


        #region Set component

        private System.ComponentModel.IContainer components = null;



        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            // The three brushes belong to the control and are disposed only when disposing is
            // true.
            if (disposing)
            {
                _panelBrush.Dispose();
                _railBrush.Dispose();
                _alertBrush.Dispose();
            }
        }
        #endregion

        private Label _label;
        private PictureBox _bar;
    }
}
