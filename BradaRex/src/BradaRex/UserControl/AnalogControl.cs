/*
 * Base for analog gauge-style controls. It keeps a decimal range and value and mirrors the bounds
 * as doubles into a replaceable SpaceModel. It also holds the protected pens, brush, fonts and
 * ratios that derived classes draw calibration marks, numbers and the needle with. Setting Value
 * clamps it to Minimum..Maximum, lets a subclass adjust it once through normalizeValue, repaints,
 * and raises ValueChanged only when the stored value changed. Every appearance setter writes into
 * its drawing object or field and then calls Refresh, so a change shows at once. Several inherited
 * properties are hidden from the designer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BradaRex;
using BradaRex.Mathematical.SpaceModels;

namespace BradaRex.UserControl
{
    public abstract class AnalogControl : System.Windows.Forms.Control
    {
        #region CONST
        private const float DEF_NEEDLE_WIDTH = 2;

        protected const float DEF_PEN_WIDTH = 1.2F;

        /// <summary>
        /// Ratio of major to minor calibration pen width; with the default width of 1.2 the major
        /// pen is 1.8 wide.
        /// </summary>
        protected const float BOLD_PEN_RATIO = 1.5F;
        #endregion CONST

        #region Events
        /// <summary>
        /// Raised from the Value setter with the stored value, and only when the clamped and
        /// normalized result differs from the value held before the set.
        /// </summary>
        [Category("Behavior")]
        public event ValueHandler ValueChanged;  
        #endregion Events

        #region Properties
        /// <summary>
        /// Starts at the default range 0..10; Maximum and Minimum are copied into it when a new
        /// model is assigned, and on every change after that.
        /// </summary>
        private BradaRex.Mathematical.SpaceModels.SpaceModel _spaceModel = new LinearSpaceModel(0.0, 10.0);

        /// <summary>
        /// Hidden from the property grid; assigning a model goes through setSpaceModel, which
        /// overwrites the model's bounds with this control's Minimum and Maximum.
        /// </summary>
        [Browsable(false)]
        public virtual BradaRex.Mathematical.SpaceModels.SpaceModel ValueSpaceModel
        {
            get { return _spaceModel; }
            set { setSpaceModel(value); }
        }

        private void setSpaceModel(BradaRex.Mathematical.SpaceModels.SpaceModel model)
        {
            // Reassigning the current model does nothing, so no resize pass or repaint happens.
            if (model == _spaceModel) return;
            if (model == null)
                throw new ArgumentNullException("Space module should not be null.");
            _spaceModel = model;
            // Bounds are copied from this control, so the range set on the incoming model is
            // overwritten, in an order that holds whatever that range was.
            if ((double)Maximum >= _spaceModel.Minimum)
            {
                _spaceModel.Maximum = (double)Maximum;
                _spaceModel.Minimum = (double)Minimum;
            }
            else
            {
                // Example: the model holds 20..30 and the control 0..10; Maximum 10 is below the
                // model's Minimum 20, so Minimum drops to 0 first and Maximum to 10 after, and the
                // model never holds a minimum above its maximum.
                _spaceModel.Minimum = (double)Minimum;
                _spaceModel.Maximum = (double)Maximum;
            }
            // Runs the resize handling with null event arguments so overrides that depend on the
            // model recompute before the repaint.
            OnResize(null);
            Refresh();
        }

        private decimal _maximum = 10.0M;

        [Category("Behavior"), Description("Get or set upper bound of value.")]
        public virtual decimal Maximum
        {
            get { return _maximum; }
            set
            {
                // Equal bounds are allowed but Maximum may not fall below Minimum, so moving the
                // range from 0..10 to 20..30 needs Maximum set to 30 before Minimum is set to 20;
                // the other order throws because 20 > 10.
                if (value < _minimum)
                    throw new ArgumentOutOfRangeException("Maximum must greater than Minimum.");
                _maximum = value;
                // The model's bound is kept in step as a double.
                _spaceModel.Maximum = (double)value;
                Refresh();
            }
        }

        private decimal _minimum = 0.0M;

        [Category("Behavior"), Description("Get or set lower bound of value.")]
        public virtual decimal Minimum
        {
            get { return _minimum; }
            set
            {
                // Mirror of the Maximum check; a Minimum equal to Maximum is accepted.
                if (value > _maximum)
                    throw new ArgumentOutOfRangeException("Minimum must lesser than Maximum.");
                _minimum = value;
                _spaceModel.Minimum = (double)value;
                Refresh();
            }
        }

        private decimal _value = 0.0M;

        [Category("Behavior"), Description("Get or set the value.")]
        public virtual decimal Value
        {
            get { return _value; }
            set
            {
                // Saved before clamping and normalizing so the event test compares against the
                // value the caller replaced. Example with range 0..10 and value 4: setting 12
                // stores 10 and raises ValueChanged(10); setting 12 again stores 10 and raises
                // nothing.
                decimal tSource = _value;
                if (value > _maximum) _value = _maximum;
                else if (value < _minimum) _value = _minimum;
                else _value = value;
                // Subclasses can snap the clamped value here, setting Value again; that inner set
                // only stores, and the change event compares against the value from before both
                // steps, so it is raised once.
                if (_normalizing) return;
                _normalizing = true;
                normalizeValue();
                _normalizing = false;
                Refresh();
                if (tSource != _value)
                    OnValueChanged(_value);
            }
        }

        /// <summary>
        /// True only while normalizeValue runs inside the Value setter, making nested Value sets
        /// store-only.
        /// </summary>
        private bool _normalizing;

        /// <summary>
        /// Raises ValueChanged with the stored _value; with no subscribers nothing happens.
        /// </summary>
        protected void OnValueChanged(decimal value)
        {
            if (ValueChanged != null)
                ValueChanged(_value);
        }

        /// <summary>
        /// Override to adjust the clamped value by assigning Value, which is clamped again but not
        /// normalized again.
        /// </summary>
        protected virtual void normalizeValue()
        { }

        protected Pen _majorPen = new Pen(Color.Black, DEF_PEN_WIDTH * BOLD_PEN_RATIO);

        protected Pen _minorPen = new Pen(Color.Black, DEF_PEN_WIDTH);

        [Category("Appearance"), Description("Get or set color of calibration.")]
        public virtual Color CalibrationColor
        {
            // Both calibration pens share one color, so the major pen's color stands for both and
            // the setter writes both.
            get { return _majorPen.Color; }
            set { _majorPen.Color = value; _minorPen.Color = value; Refresh(); }
        }

        protected SolidBrush _calibrationNumBrush = new SolidBrush(Color.Black);

        [Category("Appearance"), Description("Get or set color of calibration number.")]
        public virtual Color CalibrationNumberColor
        {
            get { return _calibrationNumBrush.Color; }
            set { _calibrationNumBrush.Color = value; Refresh(); }
        }

        protected Pen _needlePen = new Pen(Color.Red, DEF_NEEDLE_WIDTH);

        [Category("Appearance"), Description("Get or set color of needle.")]
        public virtual Color NeedleColor
        {
            get { return _needlePen.Color; }
            set { _needlePen.Color = value; Refresh(); }
        }

        private double _needleRatio = 0.8;

        [Category("Appearance"), Description("Get or set the ratio of needle length. Ratio locate between 0.0 and 1.0 .")]
        public virtual double NeedleRatio
        {
            get { return _needleRatio; }
            set
            {
                // Both ends, 0.0 and 1.0, are accepted; anything outside throws and leaves the
                // ratio unchanged.
                if (value > 1.0 || value < 0.0)
                    throw new ArgumentOutOfRangeException("Ratio locate between 0.0 and 1.0 .");
                _needleRatio = value; Refresh();
            }
        }

        [Category("Appearance"), Description("Get or set color of needle.")]
        public virtual float NeedleWidth
        {
            get { return _needlePen.Width; }
            set
            {
                // Widths below 0.5 are raised rather than rejected, so 0 or a negative width gives
                // a 0.5-wide needle.
                if (value < 0.5F) value = 0.5F;
                _needlePen.Width = value; Refresh();
            }
        }

        private float _calibrationWidth = 1.2F;

        [Category("Appearance"), Description("Get or set the width of calibration.")]
        public virtual float CalibrationWidth
        {
            get
            {
                return _calibrationWidth;
            }
            set
            {
                // Negative widths become 0; the major pen gets 1.5 times the width, so a width of
                // 2 gives pens 3 and 2 wide.
                if (value < 0F) value = 0F;
                _calibrationWidth = value;
                _majorPen.Width = value * BOLD_PEN_RATIO;
                _minorPen.Width = value;
                Refresh();
            }
        }

        private CalibrationNumberMode _calibrationNumber;

        [Category("Appearance"), Description("Show calibration number or not.")]
        public virtual CalibrationNumberMode CalibrationNumber
        {
            get { return _calibrationNumber; }
            set { _calibrationNumber = value; Refresh(); }
        }

        private double _calibrationRatio = 0.1;

        [Category("Appearance"), Description("Get or set the ratio of calibration length. Ratio locate between 0.0 and 1.0.")]
        public virtual double CalibrationRatio
        {
            get { return _calibrationRatio; }
            set
            {
                if (value > 1.0 || value < 0.0)
                    throw new ArgumentOutOfRangeException("Ratio locate between 0.0 and 1.0.");
                _calibrationRatio = value;
                Refresh();
            }
        }

        private decimal _minorCalibration = 1.0M;

        [Category("Behavior"), Description("Get or set minor calibration.")]
        public virtual decimal MinorCalibration
        {
            get { return _minorCalibration; }
            set
            {
                // Zero passes this check; only a negative step throws.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("Calibration must greater than 0.");
                _minorCalibration = value;
                Refresh();
            }
        }

        private decimal _majorCalibration = 5.0M;

        [Category("Behavior"), Description("Get or set major (bold) calibration.")]
        public virtual decimal MajorCalibration
        {
            get { return _majorCalibration; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("Calibration must greater than 0.");
                _majorCalibration = value;
                Refresh();
            }
        }

        /// <summary>
        /// Default calibration fonts are Arial at 6 and 7.2 points (1.2 × 5 and 1.2 × 6).
        /// </summary>
        protected Font _calibrationMinorFont = new Font("Arial", DEF_PEN_WIDTH * 5);

        protected Font _calibrationMajorFont = new Font("Arial", DEF_PEN_WIDTH * 6);

        [Category("Appearance"), Description("Get or set font of calibration number.")]
        public virtual Font CalibrationFont
        {
            get { return _calibrationMinorFont; }
            set
            {
                _calibrationMinorFont = value;
                // The major font is derived at 1.2 times the given size, so a 10-point font gives
                // 12-point major numbers; the getter returns the minor font.
                _calibrationMajorFont = new Font(value.FontFamily, value.Size * DEF_PEN_WIDTH, value.Style);
                Refresh();
            }
        }

        /// <summary>
        /// AllowDrop, CausesValidation, ImeMode and TabStop are re-declared as auto-properties, so
        /// values set through them are stored here and do not reach the base Control; Font and Text
        /// pass through but are hidden from the property grid.
        /// </summary>
        [Browsable(false)]
        public override bool AllowDrop { get; set; }
        [Browsable(false)]
        public new bool CausesValidation { get; set; }
        [Browsable(false)]
        public override Font Font { get { return base.Font; } set { base.Font = value; } }
        [Browsable(false)]
        public new ImeMode ImeMode { get; set; }

        [Browsable(false)]
        public new bool TabStop { get; set; }

        [Browsable(false)]
        public override string Text { get { return base.Text; } set { base.Text = value; } }
        #endregion Properties

        private System.ComponentModel.IContainer components;

        public AnalogControl()
        {
            // Allows a transparent BackColor; double buffering reduces flicker from the repaint
            // that each property change triggers.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            InitializeComponent();
            DoubleBuffered = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
