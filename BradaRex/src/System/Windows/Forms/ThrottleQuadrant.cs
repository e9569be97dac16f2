/*
 * Implements a vertical throttle lever: a draggable PictureBox bar slides over a painted panel
 * that has two rails, calibration ticks and a needle, and its position is turned into a value, and
 * back, through the base class's ValueSpaceModel. OnResize computes the layout, first the bar,
 * then the panel, then the label. Painting reads those rectangles and shifts the Graphics origin
 * from control to panel to inner panel. During a left-button drag, ValueScrolling reports the
 * aligned value without changing Value. On release, Value is set and ValueScrolled fires.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using BradaRex.UserControl;

namespace System.Windows.Forms {
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [DefaultBindingProperty("Value")]
    [DefaultEvent("ValueScrolled")]
    [ComVisible(true)]
    public class ThrottleQuadrant : AnalogControl {
        #region Events
        [Category("Behavior")]
        public event ValueHandler ValueScrolling;
        [Category("Behavior")]
        public event ValueHandler ValueScrolled;
        #endregion
        #region Properties
        [Category("Behavior")]
        [Description("Get or set a number that the throttle value should be multiple of the number.")]
        public decimal ValueAlign {
            get {
                return _valueAlign;
            }
            // Zero and negative steps are rejected, because normalizeValue divides by this step.
            // After a change, the current Value is re-aligned at once.
            set {
                if (value <= 0) {
                    throw new ArgumentOutOfRangeException("Align number must greater than 0.");
                }
                _valueAlign = value;
                normalizeValue();
            }
        }
        protected override void normalizeValue() {
            // The range ends are left as they are, even when they are not multiples of the step.
            if (Value == Minimum || Value == Maximum || Value % _valueAlign == 0) {
                return;
            }
            Value = normalizeValue(Value);
        }
        /// <summary>
        /// Rounds to the nearest multiple of ValueAlign, and ties go away from zero. For example,
        /// with align 0.5 and 1.3, integer is 2, so low is 1.0 and high is 1.5, and 1.5 wins (0.2
        /// against 0.3). With -1.3, the int cast truncates to -2, so low is -1.0 and high is -1.5,
        /// giving -1.5. A value of 1.25 is a tie and returns 1.5.
        /// </summary>
        private decimal normalizeValue(decimal value) {
            int integer = (int)(value / ValueAlign);
            decimal low = ValueAlign * (integer);
            decimal high = ValueAlign * (value > 0 ? integer + 1 : integer - 1);
            return Math.Abs(high - value) <= Math.Abs(low - value) ? high : low;
        }
        public override Color ForeColor {
            get {
                return base.ForeColor;
            }
            // Keeps the caption label's color in step with the control's foreground.
            set {
                base.ForeColor = value;
                _label.ForeColor = value;
            }
        }
        [Category("Appearance")]
        [Description("Get or set color of bar.")]
        public Color BarColor {
            get {
                return _bar.BackColor;
            }
            // The color is stored only on the bar control; there is no separate field for it.
            set {
                _bar.BackColor = value;
            }
        }
        [Category("Appearance")]
        [Description("Get or set color of the panel.")]
        public Color PanelColor {
            get {
                return _panelColor;
            }
            set {
                _panelColor = value;
                rebuildPanelBrush();
                Refresh();
            }
        }
        [Category("Appearance")]
        [Description("Get or set panel glossy level.")]
        public byte PanelGlossy {
            get {
                return _panelGlossy;
            }
            set {
                _panelGlossy = value;
                rebuildPanelBrush();
                Refresh();
            }
        }
        [Category("Appearance")]
        [Description("Get or set color of the rail.")]
        public Color RailColor {
            get {
                return _railBrush.Color;
            }
            // The rails and the bar carriers share one color.
            set {
                _railBrush.Color = value;
                _carrierPen.Color = value;
                Refresh();
            }
        }
        [Category("Appearance")]
        [Description("Get or set the ratio of bar height. Ratio locate between 0.0 and 1.0.")]
        public double BarRatio {
            get {
                return _barRatio;
            }
            set {
                if (value > 1 || value < 0) {
                    throw new ArgumentOutOfRangeException("Ratio locate between 0.0 and 1.0.");
                }
                _barRatio = value;
                // The bar height depends on this ratio and the panel layout depends on the bar
                // height, so the whole layout is recomputed.
                OnResize(null);
            }
        }
        #endregion

        private const int BORDER_SIZE = 10;
        private const int RAIL_SIZE = 10;
        /// <summary>
        /// Total horizontal space taken by one border plus one rail; it is also used as the panel's
        /// vertical padding.
        /// </summary>
        private const int RAIL_BORDER = BORDER_SIZE * 2;
        private Rectangle _panel = new Rectangle();
        private Rectangle _innerPanel = new Rectangle();
        private decimal _valueAlign = 1.0m;
        private Color _panelColor = Color.White;
        private Brush _panelBrush = new SolidBrush(Color.White);
        private SolidBrush _railBrush = new SolidBrush(Color.Black);
        private Pen _carrierPen = new Pen(Color.Black);
        private double _barRatio = 0.1;
        protected override Size DefaultSize {
            get {
                return new Size(120, 320);
            }
        }
        [Browsable(true)]
        public override Font Font {
            get {
                return base.Font;
            }
            set {
                base.Font = value;
                // The null check is needed because the base constructor can set Font before
                // InitializeComponent has created _label.
                if (_label != null) {
                    _label.Font = value;
                }
            }
        }
        [Browsable(true)]
        public override string Text {
            get {
                if (_label != null) {
                    return _label.Text;
                } else {
                    return String.Empty;
                }
            }
            set {
                if (_label != null) {
                    _label.Text = value;
                    // The label sizes itself to its text, so its width changes and it has to be
                    // centred again.
                    relocateLabel();
                }
            }
        }

        public ThrottleQuadrant() {
            InitializeComponent();
            initializeEventHandler();
            // Lays out the bar, panel and label once, using the default size.
            OnResize(null);
        }
        private void initializeEventHandler() {
            _bar.MouseDown += new MouseEventHandler(_bar_MouseDown);
            _bar.MouseUp += new MouseEventHandler(_bar_MouseUp);
            _bar.MouseMove += new MouseEventHandler(_bar_MouseMove);
        }
        /// <summary>
        /// While a drag is in progress, this holds the Y at which the bar was grabbed, measured in
        /// the bar's own coordinates. Zero is a valid grab point, so tests use &gt;= 0.
        /// </summary>
        private int _movingBar = -1;// -1 => none
        private void _bar_MouseDown(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {
                _movingBar = e.Y;
            }
        }
        private void _bar_MouseUp(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {
                _movingBar = -1;
                // Maps the bar's top, within its travel range of 0 to Height - 10 - bar height,
                // onto the inner panel's height. With the default 120 by 320 layout, the travel is
                // 278 and the inner height is 214, so a top of 139 gives an offset of 107. Integer
                // division truncates the result.
                int offset = _bar.Top * _innerPanel.Height / (Height - 10 - _bar.Height);
                // The offset counts down from the top, while the space model measures from the
                // bottom, hence the subtraction.
                Value = (decimal)ValueSpaceModel.AskValueBySpace(_innerPanel.Height - offset, _innerPanel.Height);
                if (ValueScrolled != null) {
                    ValueScrolled(Value);
                }
            }
        }
        private void _bar_MouseMove(object sender, MouseEventArgs e) {
            if (_movingBar >= 0 && e.Button == MouseButtons.Left) {
                // e.Y is relative to the bar, and the bar moves with the pointer, so subtracting
                // the grab point gives the step since the last move.
                int dy = e.Y - _movingBar;
                // The bar is clamped so it stays between the control's top and 10 pixels above its
                // bottom.
                if (_bar.Top + dy < 0) {
                    _bar.Top = 0;
                } else if (_bar.Bottom + dy > Height - 10) {
                    _bar.Top = Height - 10 - _bar.Height;
                } else {
                    _bar.Top += dy;
                }
                if (ValueScrolling != null) {
                    int offset = _bar.Top * _innerPanel.Height / (Height - 10 - _bar.Height);
                    decimal value = (decimal)ValueSpaceModel.AskValueBySpace(_innerPanel.Height - offset, _innerPanel.Height);
                    // Only the reported value is aligned; Value itself does not change until the
                    // mouse button is released.
                    ValueScrolling(normalizeValue(value));
                }
                Refresh();
            }
        }

        protected override void OnResize(EventArgs e) {
            base.OnResize(e);
            // The bar is sized first, because resizePanel reads _bar.Height. Its Top here uses the
            // previous panel height, and paintNeedle later overrides it whenever no drag is in
            // progress.
            resizeBar();
            resizePanel();
            relocateLabel();
            Refresh();
        }
        private void relocateLabel() {
            // Places the caption directly above the panel, centred across the full control width.
            _label.Top = _panel.Top - _label.Height;
            _label.Left = (Width - _label.Width)/2;
        }
        private void resizeBar() {
            _bar.Left = 0;
            _bar.Width = Width;
            _bar.Height = (int)(Height * BarRatio);
            _bar.Top = _panel.Height - _bar.Height;
        }
        private void resizePanel() {
            // Example with the defaults (120 by 320, ratio 0.1): the bar is 32 high, up is 268,
            // the panel is at (12, 85) with size 96 by 234, and the inner panel is at (32, 95)
            // with size 56 by 214, sitting between the two rails.
            int up = Height - _bar.Height - RAIL_BORDER;
            _panel.X = (int)(Width * 0.1);
            _panel.Y = (int)(up * 0.2) + _bar.Height;
            _panel.Width = (int)(Width * 0.8);
            _panel.Height = (int)(up * 0.8) + RAIL_BORDER;
            _innerPanel.X = _panel.X + RAIL_BORDER;
            _innerPanel.Y = _panel.Y + BORDER_SIZE;
            _innerPanel.Width = _panel.Width - BORDER_SIZE * 2 - RAIL_SIZE * 2;
            _innerPanel.Height = _panel.Height - RAIL_BORDER;
            // The gradient is tied to the panel rectangle, so it must be rebuilt whenever the
            // panel moves or resizes.
            rebuildPanelBrush();
        }
        private void rebuildPanelBrush() {
            // The old brush is disposed before it is replaced, because this runs on every resize
            // and on every colour or gloss change.
            _panelBrush.Dispose();
            if (_panelGlossy > 0) {
                // A vertical gradient that runs from the panel colour to a lightened centre and
                // back to the panel colour. A gloss of 0 gives a plain solid fill instead.
                _panelBrush = new LinearGradientBrush(_panel, _panelColor, _panelColor, 90.0f);
                ColorBlend cb = new ColorBlend(3);
                cb.Colors = new Color[3] { _panelColor, calcGlossyColor(_panelColor, _panelGlossy), _panelColor };
                cb.Positions = new float[3] { 0.0f, 0.5f, 1.0f };
                ((LinearGradientBrush)_panelBrush).InterpolationColors = cb;
            } else {
                _panelBrush = new SolidBrush(_panelColor);
            }
        }
        /// <summary>
        /// Lightens each RGB channel by level, stopping at 255, and keeps alpha. For example, a red
        /// channel of 200 with level 80 becomes 255.
        /// </summary>
        private Color calcGlossyColor(Color original, byte level) {
            byte A = original.A;
            byte R = byteAdd(original.R, level);
            byte G = byteAdd(original.G, level);
            byte B = byteAdd(original.B, level);
            return Color.FromArgb(A, R, G, B);
        }
        private byte byteAdd(byte b1, byte b2) {
            return (byte)((b1 + b2 > 255) ? 255 : b1 + b2);
        }
        private byte _panelGlossy;
        protected override void OnPaint(PaintEventArgs e) {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;
            // The caller's transform is saved so it can be restored before base.OnPaint runs.
            Matrix original = g.Transform;
            
            paintPanel(g);
            // The rails are drawn in panel coordinates.
            g.TranslateTransform(_panel.X, _panel.Y);
            paintRail(g);
            // This is relative to the previous translation, so the origin ends up at the inner
            // panel's corner for the ticks and the needle.
            g.TranslateTransform(_innerPanel.X - _panel.X, _innerPanel.Y - _panel.Y);
            paintCalibration(g);
            paintNeedle(g);
            // The bar carriers use control coordinates.
            g.ResetTransform();
            paintBarCarrier(g);
            // Keeps the bar above the label and above the painted surface.
            _bar.BringToFront();

            g.Transform = original;
            base.OnPaint(e);
        }
        private void paintPanel(Graphics g) {
            // Color equality also compares whether a colour is a named colour, so only the named
            // Transparent value skips painting.
            if (_panelColor == Color.Transparent) {
                return;
            }
            g.FillRectangle(_panelBrush, _panel);
        }
        private void paintRail(Graphics g) {
            if (_railBrush.Color == Color.Transparent) {
                return;
            }
            // One rail runs from x 10 to 20 of the panel, the other from panel width - 20 to panel
            // width - 10. The inner panel lies between them.
            Rectangle rail = new Rectangle(BORDER_SIZE, 0, RAIL_SIZE, _panel.Height);
            g.FillRectangle(_railBrush, rail);
            rail.X = _panel.Width - BORDER_SIZE * 2;
            g.FillRectangle(_railBrush, rail);
        }
        private void paintCalibration(Graphics g) {
            // If the major pen is transparent, the minor ticks are skipped as well.
            if (_majorPen.Color == Color.Transparent) {
                return;
            }
            int length;
            // A zero step would make the tick loop never end, so each tick set is drawn only when
            // its step is non-zero.
            if (MinorCalibration != 0.0m) {
                length = (int)(_innerPanel.Width * CalibrationRatio);
                Font number = CalibrationNumber == CalibrationNumberMode.All? _calibrationMinorFont : null;
                // Minor ticks pass the major step as avoid, so they skip the positions where major
                // ticks are drawn.
                paintCalibrationTask(g, _minorPen, length, MinorCalibration, MajorCalibration, number);
            }
            if (MajorCalibration != 0.0m) {
                // Major ticks are 1.2 times longer than minor ticks, but never longer than the
                // inner panel is wide.
                length = (int)(_innerPanel.Width * CalibrationRatio * 1.2);
                if (length > _innerPanel.Width) {
                    length = _innerPanel.Width;
                }
                Font number = CalibrationNumber != CalibrationNumberMode.None? _calibrationMajorFont : null;
                paintCalibrationTask(g, _majorPen, length, MajorCalibration, 0, number);
            }
        }
        private void paintCalibrationTask(Graphics g, Pen p, int length, decimal gape, decimal avoid = 0m, Font number = null) {
            int numberHalfHeight = 0;
            if (number != null) {
                // Half the text height, used so each number is centred vertically on its tick
                // line.
                numberHalfHeight = (int)(g.MeasureString("0123456789.", number).Height / 2);
            }
            decimal divisibleMin = 0;
            if (avoid != 0) {
                divisibleMin = Minimum.Modulo(avoid);
            }
            for (decimal i = Minimum; i <= Maximum; i += gape) {
                // Skips values whose Modulo by avoid matches Minimum's, so the minor ticks do not
                // overdraw the major ones.
                if (avoid > 0 && i.Modulo(avoid) == divisibleMin) {
                    continue;
                }
                // The space model's distance is measured from the bottom, so it is subtracted from
                // the height to get a top-down Y coordinate.
                int heightBasedOnSpace = _innerPanel.Height - (int)ValueSpaceModel.GetValueInSpace((double)i, _innerPanel.Height);
                g.DrawLine(p, 0, heightBasedOnSpace, length, heightBasedOnSpace);
                if (number != null) {
                    g.DrawString(i.ToString(), number, _calibrationNumBrush, length, heightBasedOnSpace - numberHalfHeight);
                }
            }
        }
        private void paintNeedle(Graphics g) {
            if (_needlePen.Color == Color.Transparent) {
                return;
            }
            int heightBasedOnSpace;
            // When the bar is not being dragged, the needle follows Value and the bar is moved to
            // match, using the inverse of the mouse mapping. With the default layout, a needle at
            // y 107 puts the bar's top at 107 * 278 / 214 = 139.
            if (_movingBar < 0) {
                heightBasedOnSpace = _innerPanel.Height - (int)ValueSpaceModel.GetValueInSpace((double)Value, _innerPanel.Height);
                _bar.Top = heightBasedOnSpace * (Height - 10 - _bar.Height) / _innerPanel.Height;
            } else {
                // While dragging, the needle follows the bar instead.
                heightBasedOnSpace = _bar.Top * _innerPanel.Height / (Height - 10 - _bar.Height);
            }
            g.DrawLine(_needlePen, 0, heightBasedOnSpace, _innerPanel.Width, heightBasedOnSpace);
        }
        private void paintBarCarrier(Graphics g) {
            // The needle's Y in control coordinates: the bar-to-inner-height mapping plus the
            // inner panel's top.
            int locateTo = _bar.Top * _innerPanel.Height / (Height - 10 - _bar.Height) + _innerPanel.Top;
            // Each carrier is 8 pixels wide and runs from the bar's bottom edge down to the
            // needle. The left one sits inside the left rail, and the right one starts one pixel
            // past the inner panel's right edge.
            Rectangle rail = new Rectangle(_innerPanel.X - BORDER_SIZE + 1, _bar.Bottom, 8, locateTo - _bar.Bottom);
            g.FillRectangle(_panelBrush, rail);
            g.DrawRectangle(_carrierPen, rail);
            rail.X = _innerPanel.X + _innerPanel.Width + 1;
            g.FillRectangle(_panelBrush, rail);
            g.DrawRectangle(_carrierPen, rail);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Label _label;
        private PictureBox _bar;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
            // These brush and pen fields are created by this class and are not held in the
            // component container, so they are released here.
            if (disposing) {
                _panelBrush.Dispose();
                _railBrush.Dispose();
                _carrierPen.Dispose();
            }
        }

        /// <summary>
        /// Creates the caption label and the bar. The bar starts at size 0, gets a vertical-resize
        /// cursor, and takes its real size from OnResize.
        /// </summary>
        private void InitializeComponent() {
            this._label = new System.Windows.Forms.Label();
            this._bar = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this._bar)).BeginInit();
            this.SuspendLayout();
            // 
            // _label
            // 
            this._label.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._label.AutoSize = true;
            this._label.BackColor = System.Drawing.Color.Transparent;
            this._label.Location = new System.Drawing.Point(0, 0);
            this._label.Name = "_label";
            this._label.Size = new System.Drawing.Size(0, 15);
            this._label.TabIndex = 1;
            // 
            // _bar
            // 
            this._bar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this._bar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._bar.Cursor = System.Windows.Forms.Cursors.SizeNS;
            this._bar.Location = new System.Drawing.Point(0, 0);
            this._bar.Name = "_bar";
            this._bar.Size = new System.Drawing.Size(0, 0);
            this._bar.TabIndex = 0;
            this._bar.TabStop = false;
            // 
            // ThrottleQuadrant
            // 
            this.Controls.Add(this._label);
            this.Controls.Add(this._bar);
            ((System.ComponentModel.ISupportInitialize)(this._bar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
