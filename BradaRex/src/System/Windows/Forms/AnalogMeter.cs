/*
 * Draws a meter shaped as a ring sector: an outer and an inner arc around an origin set R below
 * the top edge, spanning 60, 90 or 120 degrees, with a filled panel, an optional alert band from
 * AlertValue to the end of the scale, minor and major ticks with optional rotated numbers, a
 * two-tone border and a needle. Resizing clamps the height to 0.3–0.55 of the width, then calcSize
 * recomputes radii, panel outline and alert band, which OnPaint draws in a transform whose 0
 * degrees points straight up. Setters that change geometry rerun that calculation; colour setters
 * only repaint. A child label shows Text above the inner arc.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

using BradaRex.UserControl;
using BradaRex.Mathematical;

namespace System.Windows.Forms
{
    [ToolboxBitmap(typeof(AnalogMeter), "AnalogMeter.png")]
    [DefaultBindingProperty("Value")]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    public class AnalogMeter : AnalogControl
    {

        /// <summary>
        /// Each arc is sampled at 21 points, 20 equal steps; the panel outline holds the outer arc
        /// then the inner arc, hence 42. BORDER_GAPE is the number of degrees left blank at each
        /// end of the scale.
        /// </summary>
        const int ARC_POINTS = 21;
        const int BORDER_POINTS = 42;
        const int BORDER_GAPE = 2;


        /// <summary>
        /// Height limits as fractions of width, applied in OnResize; e.g. width 400 allows heights
        /// 120 to 220.
        /// </summary>
        const float MAX_HEIGHT_RATIO = 0.55f;
        const float MIN_HEIGHT_RATIO = 0.3f;

        [Description("Get or set surface degree of meter."),
         Category("Appearance")]
        public AnalogMeterSurfaceDegree SurfaceDegree
        {
            get
            {
                return _surfaceDegree;
            }
            set
            {
                _surfaceDegree = value;

                // Start angle and drawable span must be updated before OnResize, because the radii
                // and outlines are computed from them.
                setDegree();

                OnResize(null);
            }
        }

        void setDegree()
        {
            // The surface is centred on 0 degrees: for Degree60 the start is -30 and the drawable
            // span is 60 - 2*2 = 56, leaving 2 degrees blank at both ends.
            _degreeStart = -(int)_surfaceDegree / 2;
            _drawableDegree = (int)_surfaceDegree - 2 * BORDER_GAPE;
        }

        [Description("Get or set alert area limit value."),
         Category("Behavior")]
        public decimal AlertValue
        {
            get
            {
                return _alertValue;
            }
            set
            {
                _alertValue = value;

                // Only the alert band depends on this value, so the radii are not recomputed.
                calcAlertArea();

                Refresh();
            }
        }

        [Browsable(true)]
        public override string Text
        {
            get
            {
                // Returns an empty string while the label has not been created.
                if (_label != null)
                {
                    return _label.Text;
                }
                return String.Empty;
            }
            set
            {
                _label.Text = value;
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

        [Description("Get or set color of the panel."),
         Category("Appearance")]
        public Color PanelColor
        {
            get
            {
                return _panelBrush.Color;
            }
            set
            {
                _panelBrush.Color = value;
                Refresh();
            }
        }

        [Description("Get or set color of border."),
         Category("Appearance")]
        public Color BorderDarkColor
        {
            get { return _borderDarkPen.Color; }
            set
            {
                _borderDarkPen.Color = value;
                Refresh();
            }
        }

        [Description("Get or set color of border."),
         Category("Appearance")]
        public Color BorderLightColor
        {
            get { return _borderLightPen.Color; }
            set
            {
                _borderLightPen.Color = value;
                Refresh();
            }
        }

        [Description("Get or set the size of border."),
         Category("Appearance")]
        public float BorderSize
        {
            get { return _borderDarkPen.Width; }
            set
            {
                _borderDarkPen.Width = value;
                _borderLightPen.Width = value;

                // calcCircle pulls the outer radius in by twice the border width, so all geometry
                // has to be recomputed.
                calcSize();

                Refresh();
            }
        }

        [Description("Get or set color of alert area."),
         Category("Appearance")]
        public Color AlertColor
        {
            get { return _alertPen.Color; }
            set
            {
                _alertPen.Color = value;
                Refresh();
            }
        }

        PolarCoordinate _outter = new PolarCoordinate(1);
        PolarCoordinate _inner = new PolarCoordinate(1);

        /// <summary>
        /// Matches the Degree60 default; setDegree in the constructor recomputes it together with
        /// _degreeStart.
        /// </summary>
        int _drawableDegree = (int)AnalogMeterSurfaceDegree.Degree60 - 2 * BORDER_GAPE;
        AnalogMeterSurfaceDegree _surfaceDegree = AnalogMeterSurfaceDegree.Degree60;

        decimal _alertValue = 10.0M;

        SolidBrush _panelBrush = new SolidBrush(Color.White);
        Pen _borderDarkPen = new Pen(Color.Gray);
        Pen _borderLightPen = new Pen(Color.White);
        SolidBrush _alertPen = new SolidBrush(Color.Red);


        /// <summary>
        /// Fraction of the ring width, measured inward from the outer arc, at which tick marks
        /// begin.
        /// </summary>
        double _calibrationSpace = 0.15;

        [Description("Get or set the ratio of calibration space. Space ratio locate between 0.0 and 1.0 ."),
         Category("Appearance")]
        public double CalibrationSpace
        {
            get
            {
                return _calibrationSpace;
            }
            set
            {
                if (value > 1 || value < 0)
                {
                    throw new ArgumentOutOfRangeException("Ratio locate between 0.0 and 1.0 .");
                }

                _calibrationSpace = value;

                Refresh();
            }
        }


        protected override Size DefaultSize
        {
            get
            {
                // A 2:1 size already lies inside the height limits, so OnResize keeps it
                // unchanged.
                return new Size(400, 200);
            }
        }

        PointF _origin;
        PointF[] _panelBorder;
        PointF[] _alertBorder;

        int _degreeStart;

        System.ComponentModel.IContainer components;
        Label _label;

        [Browsable(true)]
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                _label.Font = value;
            }
        }


        public AnalogMeter()
        {
            InitializeComponent();
            setDegree();
            // Computes the initial radii and outlines; the panel and alert outlines stay null
            // until this runs.
            OnResize(null);
        }


        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Limits use truncated ints: width 401 gives a maximum height of (int)220.55 = 220.
            if (Height > (int)(Width * MAX_HEIGHT_RATIO))
            {
                Height = (int)(Width * MAX_HEIGHT_RATIO);
            }
            else if (Height < (int)(Width * MIN_HEIGHT_RATIO))
            {
                Height = (int)(Width * MIN_HEIGHT_RATIO);
            }

            calcSize();

            Refresh();
        }


        void calcSize()
        {
            calcCircle();

            calcBorder();

            calcAlertArea();
        }


        void calcCircle()
        {
            switch (_surfaceDegree)
            {
                case AnalogMeterSurfaceDegree.Degree60:
                    // A 60-degree sector's outer chord equals R, so the width fits the arc; the
                    // inner arc's ends at ±30 degrees sit r·cos30 above the origin, and solving
                    // Height = R - r·cos30 gives r. E.g. 400×200: R 400, r ≈ 230.9.
                    _outter.Radius = Width;
                    _inner.Radius = (_outter.Radius - Height) / (Math.Sqrt(3) / 2);
                    break;


                case AnalogMeterSurfaceDegree.Degree90:
                    // A 90-degree chord is R·√2, and the inner ends at ±45 degrees sit r·√2/2
                    // above the origin, which gives both formulas.
                    _outter.Radius = Width / Math.Sqrt(2);
                    _inner.Radius = (_outter.Radius - Height) * 2 / Math.Sqrt(2);
                    break;


                case AnalogMeterSurfaceDegree.Degree120:
                    // A 120-degree chord is R·√3, and the inner ends at ±60 degrees sit r/2 above
                    // the origin.
                    _outter.Radius = Width / Math.Sqrt(3);
                    _inner.Radius = (_outter.Radius - Height) * 2;
                    break;


                default:
                    throw new InvalidOperationException("Unknown degree");
            }

            if (_borderDarkPen.Width > 0)
            {
                // Done after the inner radius is set, so only the outer arc moves inward to make
                // room for the border; with the default 1-pixel pen, R 400 becomes 398.
                _outter.Radius -= _borderDarkPen.Width * 2;
            }

            // The origin lies R below the top, so the outer arc's apex reaches the top edge and
            // the circle's centre usually falls below the control.
            _origin = new PointF(Width / 2, (float)_outter.Radius);
        }


        void calcBorder()
        {
            _panelBorder = new PointF[BORDER_POINTS];

            // Steps cover the whole surface, not only the drawable span; for Degree60 they run
            // from -30 to +30 degrees in steps of 3.
            decimal step = (int)_surfaceDegree / (decimal)(ARC_POINTS - 1);

            for (int i = 0; i < ARC_POINTS; i++)
            {
                _panelBorder[i] = _outter.GetPoint(_degreeStart + step * i);

                // Inner points are stored from the end backwards, so the polygon runs along the
                // outer arc and returns along the inner arc without crossing itself.
                _panelBorder[BORDER_POINTS - i - 1] = _inner.GetPoint(_degreeStart + step * i);
            }
        }


        void calcAlertArea()
        {
            // At or above Maximum there is no band; the previous outline is left in place, but
            // paintAlertArea skips drawing as well.
            if (_alertValue >= Maximum)
            {
                return;
            }

            _alertBorder = new PointF[BORDER_POINTS];

            decimal degreeAlert = (decimal)ValueSpaceModel.GetValueInSpace((double)_alertValue, _drawableDegree);
            // The band starts at the alert value's angle, and its 20 steps end exactly at the far
            // edge: start + gap + degreeAlert + (surface - gap - degreeAlert). E.g. Degree60 with
            // degreeAlert 40 spans 12 to 30 degrees in steps of 0.9.
            decimal step = ((int)_surfaceDegree - BORDER_GAPE - degreeAlert) / (ARC_POINTS - 1);

            for (int i = 0; i < ARC_POINTS; i++)
            {
                decimal degree = _degreeStart + BORDER_GAPE + degreeAlert + step * i;

                _alertBorder[i] = _outter.GetPoint(degree);

                _alertBorder[BORDER_POINTS - i - 1] = _inner.GetPoint(degree);
            }
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;

            Matrix oldTrans = g.Transform;

            // Moves the origin to the circle centre and turns the axes so 0 degrees points up and
            // positive angles go right; the last shift runs along the rotated x axis and moves the
            // drawing down by one border width.
            g.TranslateTransform(_origin.X, _origin.Y);
            g.RotateTransform(-90);
            g.TranslateTransform(-_borderDarkPen.Width, 0);

            // The order sets the stacking: the alert band covers the panel, ticks and border lie
            // above it, and the needle is drawn last.
            paintPanel(g);

            paintAlertArea(g);

            paintCalibration(g);

            paintBorder(g);

            paintNeedle(g);

            // Restored before base.OnPaint so its handlers see the untouched transform.
            g.Transform = oldTrans;

            base.OnPaint(e);
        }


        void paintPanel(Graphics g)
        {
            if (_panelBorder == null)
            {
                calcBorder();
            }

            g.FillPolygon(_panelBrush, _panelBorder);


            // Centres the label horizontally and puts its bottom at R - r, the height of the inner
            // arc's midpoint, so the text sits just above the inner arc.
            _label.Left = (Width - _label.Width) / 2;
            _label.Top = (int)_outter.Radius - (int)_inner.Radius - _label.Height;
        }


        void paintAlertArea(Graphics g)
        {
            if (_alertValue >= Maximum)
            {
                return;
            }

            // A transparent alert colour skips the fill entirely.
            if (_alertPen.Color == Color.Transparent)
            {
                return;
            }

            if (_alertBorder == null)
            {
                calcAlertArea();
            }

            g.FillPolygon(_alertPen, _alertBorder);
        }


        void paintCalibration(Graphics g)
        {
            double radius;


            // Paint minor calibration
            if (MinorCalibration != 0)
            {
                // Minor ticks run from the start radius inward by CalibrationRatio of the ring
                // width.
                radius = _outter.Radius - (_outter.Radius - _inner.Radius) * CalibrationRatio;

                // Minor ticks get numbers only in All mode, major ticks in every mode except None.
                Font numberFont = CalibrationNumber == CalibrationNumberMode.All ? _calibrationMinorFont : null;
                // Passing MajorCalibration as the value to avoid keeps minor ticks off positions
                // where a major tick is drawn.
                paintCalibrationTask(g, _minorPen, radius, MinorCalibration, MajorCalibration, numberFont);
            }


            // Paint major calibraton
            if (MajorCalibration != 0)
            {
                // The factor 1.2 lets major ticks reach further toward the inner arc than minor
                // ones.
                radius = _outter.Radius - (_outter.Radius - _inner.Radius) * CalibrationRatio * 1.2;

                Font numberFont = CalibrationNumber != CalibrationNumberMode.None ? _calibrationMajorFont : null;
                paintCalibrationTask(g, _majorPen, radius, MajorCalibration, 0, numberFont);
            }
        }


        void paintCalibrationTask(Graphics g, Pen p, double length, decimal gape, decimal avoid = 0, Font number = null)
        {
            // With R 398, r ≈ 230.9 and space 0.15, ticks start at about 372.9; numbers are
            // centred halfway between that start and the outer arc, less the border width.
            double startRadius = _outter.Radius - (_outter.Radius - _inner.Radius) * _calibrationSpace;

            PolarCoordinate startPolar = new PolarCoordinate(startRadius);
            PolarCoordinate endPolar = new PolarCoordinate(length);
            PolarCoordinate numPolar = new PolarCoordinate((startRadius + _outter.Radius) / 2 - _borderDarkPen.Width);


            decimal avoidValue = 0;
            if (avoid != 0)
            {
                // Values whose MathExtension.Modulo by avoid matches that of Minimum lie on the
                // major grid counted from Minimum, e.g. Minimum 0, major 10 and minor 2 skip 0,
                // 10, 20.
                avoidValue = MathExtension.Modulo(Minimum, avoid);
            }


            for (decimal i = Minimum; i <= Maximum; i += gape)
            {
                if (avoid > 0 && MathExtension.Modulo(i, avoid) == avoidValue)
                {
                    continue;
                }


                // Each value's angle is ValueSpaceModel's result within the drawable span, offset
                // past the start angle and the blank gap.
                decimal degree = _degreeStart + BORDER_GAPE + (decimal)ValueSpaceModel.GetValueInSpace((double)i, _drawableDegree);
                PointF startPoint = startPolar.GetPoint(degree);

                g.DrawLine(p, startPolar.GetPoint(degree), endPolar.GetPoint(degree));


                if (number != null)
                {
                    PointF pos = numPolar.GetPoint(degree);
                    paintCalibrationNumber(g, pos, (float)degree, number, i);
                }
            }
        }


        void paintCalibrationNumber(Graphics g, PointF pos, float degree, Font f, decimal value)
        {
            using (Image img = createCalibrationNumberImage(f, degree, value))
            {
                // Moves from the anchor to the image's top-left corner so the number is centred on
                // its anchor.
                pos.X = pos.X - img.Size.Width / 2;
                pos.Y = pos.Y - img.Size.Height / 2;

                g.DrawImage(img, pos);
            }
        }


        Image createCalibrationNumberImage(Font f, float degree, decimal value)
        {
            SizeF strSize;
            // Text is measured on a screen Graphics because the image size is not known until the
            // text has been measured.
            using (Graphics screen = Graphics.FromHwnd(IntPtr.Zero))
                strSize = screen.MeasureString(value.ToString(), f);

            // A square of the longer text side keeps the centre fixed when the text is rotated
            // about it.
            int imgSize = (int)Math.Ceiling(strSize.Width > strSize.Height ? strSize.Width : strSize.Height);

            Image img = new Bitmap(imgSize, imgSize, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Graphics g = Graphics.FromImage(img);
            g.CompositingQuality = CompositingQuality.HighQuality;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

            g.TranslateTransform(imgSize / 2, imgSize / 2);
            // This +90 and the -90 of the paint transform cancel, so each number ends up turned by
            // its own degree: upright at the top of the scale and leaning along the arc elsewhere.
            g.RotateTransform(degree + 90);
            g.DrawString(value.ToString(), f, _calibrationNumBrush, -strSize.Width / 2, -strSize.Height / 2);
            g.Dispose();

            // The caller owns the returned image and disposes it.
            return img;
        }


        void paintBorder(Graphics g)
        {
            if (_borderDarkPen.Width <= 0) return;


            g.DrawPolygon(_borderDarkPen, _panelBorder);

            PointF[] pts = new PointF[ARC_POINTS + 1];
            // Copies indices 20 to 41: the outer arc's right end, then the whole inner arc back to
            // the left, so the light pen redraws the right edge and inner arc over the dark
            // outline.
            Array.Copy(_panelBorder, ARC_POINTS - 1, pts, 0, ARC_POINTS + 1);

            g.DrawLines(_borderLightPen, pts);
        }


        void paintNeedle(Graphics g)
        {
            if (_needlePen.Color == Color.Transparent)
            {
                return;
            }

            decimal degree = (decimal)ValueSpaceModel.GetValueInSpace((double)Value, _drawableDegree);
            degree = _degreeStart + BORDER_GAPE + degree;

            // Radius r + (R - r)·NeedleRatio: the needle reaches that far out from the inner arc,
            // so a ratio of 1 spans the whole ring.
            double length_ratio = _outter.Radius - (_outter.Radius - _inner.Radius) * (1 - NeedleRatio);
            PolarCoordinate polar = new PolarCoordinate(length_ratio);


            g.DrawLine(_needlePen, polar.GetPoint(degree), _inner.GetPoint(degree));
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Creates the auto-sized transparent label behind Text, Font and ForeColor; those setters
        /// dereference it, so it must exist before they run.
        /// </summary>
        void InitializeComponent()
        {
            _label = new Label();
            SuspendLayout();

            _label.Anchor = AnchorStyles.None;
            _label.AutoSize = true;
            _label.BackColor = Color.Transparent;
            _label.Location = new Point(0, 0);
            _label.Name = "_label";
            _label.Size = new Size(0, 15);
            _label.TabIndex = 0;

            Controls.Add(_label);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
