/*
 * Draws a six-sided die face as a control. OnPaint scales the Graphics so the face becomes a
 * square grid of _layoutBlocks units and fills a rounded face. It then places dots at the grid
 * points listed for the current value, taken from the normal or compact table according to the
 * Style flags. Property setters update the shared brushes, value, style or corner ratio and
 * repaint. changeStyle must run after Style or RoundAngle change, because it swaps the layout
 * tables and recomputes the corner value that drawing reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using BradaRex.ExtensionMethod.Graphics;

namespace System.Windows.Forms
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
    [DefaultBindingProperty("Value")]
    public class SixSidedDice : Control
    {
        // Number of cells and dot sizes for "Normal" and "Compact" styles
        protected const float N_BLOCKS = 6f;
        protected const float C_BLOCKS = 4f;
        /// <summary>
        /// Dot diameters are in grid units: 1.2 of 6 is a fifth of the face side, and 0.9 of 4 is
        /// 22.5 percent.
        /// </summary>
        protected const float N_SIZE = 1.2f;
        protected const float C_SIZE = 0.9f;

        private System.ComponentModel.IContainer components;

        // The number of dots in cell on dice
        protected float _layoutBlocks = N_BLOCKS;

        // The default position of dots in cell at "Normal" style 
        protected static readonly List<Point>[] N_POS = { new List<Point>(new Point[] { new Point(3, 3) }),
                                                          new List<Point>(new Point[] { new Point(1, 1), new Point(5, 5) }),
                                                          new List<Point>(new Point[] { new Point(1, 1), new Point(3, 3), new Point(5, 5) }),
                                                          new List<Point>(new Point[] { new Point(1, 1), new Point(1, 5), new Point(5, 1), new Point(5, 5) }),
                                                          new List<Point>(new Point[] { new Point(1, 1), new Point(1, 5), new Point(3, 3), new Point(5, 1), new Point(5, 5) }),
                                                          new List<Point>(new Point[] { new Point(1, 1), new Point(1, 3), new Point(1, 5), new Point(5, 1), new Point(5, 3), new Point(5, 5) })};

        // The default position of dots in cell at "Compact" style 
        protected static readonly List<Point>[] C_POS = { new List<Point>(new Point[] { new Point(2, 2) }),
                                                          new List<Point>(new Point[] { new Point(2, 1), new Point(2, 3) }),
                                                          new List<Point>(new Point[] { new Point(1, 1), new Point(2, 2), new Point(3, 3) }),
                                                          new List<Point>(new Point[] { new Point(1, 1), new Point(1, 3), new Point(3, 1), new Point(3, 3) }),
                                                          new List<Point>(new Point[] { new Point(1, 1), new Point(1, 3), new Point(2, 2), new Point(3, 1), new Point(3, 3) }),
                                                          new List<Point>(new Point[] { new Point(1, 1), new Point(1, 2), new Point(1, 3), new Point(3, 1), new Point(3, 2), new Point(3, 3) })};

        // The position of dots in use
        protected List<Point>[] _dotPositions = N_POS;

        // The size rate of each dot
        protected float _dotSize = N_SIZE;

        // Brushes with different color
        protected SolidBrush _faceBrush = new SolidBrush(Color.White);
        protected SolidBrush _foreBrush = new SolidBrush(Color.Black);
        /// <summary>
        /// Used instead of the fore brush on faces whose per-face style flag is set, as decided by
        /// usingAlternativeColor.
        /// </summary>
        protected SolidBrush _alternativeBrush = new SolidBrush(Color.Red);

        // Dice characteristics
        protected int _value = 1;
        protected bool _keepSquare = true;
        /// <summary>
        /// _roundAngle holds the clamped 0 to 1 ratio, and _round is the corner value in grid units
        /// derived from it by changeStyle.
        /// </summary>
        protected float _roundAngle;
        protected float _round;
        protected SixSidedDiceStyle _style;

/*=====================================Methods=====================================*/
        public SixSidedDice()
        {
            // Lets BackColor be set to Transparent, which a plain Control rejects with an
            // exception.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            InitializeComponent();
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

        [Category("Appearance")]
        [Description("Get ot set the color of dice faces.")]
        public Color FaceColor
        {
            get
            {
                return _faceBrush.Color;
            }
            set
            {
                // The brush is changed in place, so the next paint picks up the new color without
                // a new brush.
                _faceBrush.Color = value;
                Refresh();
            }
        }

        [Category("Appearance")]
        [Description("Get ot set the major color of dots.")]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                // The brush and the base property are kept equal, because drawing reads the brush
                // while the getter reads the base.
                _foreBrush.Color = value;
                base.ForeColor = value;
                Refresh();
            }
        }

        [Category("Appearance")]
        [Description("Get ot set the alternative color of dots.")]
        public Color AlternativeColor
        {
            get
            {
                return _alternativeBrush.Color;
            }
            set
            {
                _alternativeBrush.Color = value;
                Refresh();
            }
        }

        [Category("Behavior")]
        [Description("Get or set the value of dice, 1 to 6.")]
        public int Value
        {
            get
            {
                return _value;
            }
            set
            {
                // The check matters because drawDots indexes the position tables with _value - 1.
                if (value > 6 || value < 1)
                    throw new ArgumentOutOfRangeException("The die value must be between 1 and 6.");
                _value = value;
                Refresh();
            }
        }

        [Category("Behavior")]
        [Description("Get or set the dice should keep square or not.")]
        public bool KeepSquare
        {
            get
            {
                return _keepSquare;
            }
            set
            {
                _keepSquare = value;
                // Turning the flag on squares the control at once by matching height to width, and
                // OnResize keeps it square afterwards.
                if (value && Height != Width)
                    Height = Width;
            }
        }

        [Category("Appearance")]
        [Description("Get or set the rounded angle ratio, 0 to 1.")]
        public float RoundAngle
        {
            get
            {
                return _roundAngle;
            }
            set
            {
                // Out-of-range ratios are clamped, not rejected: 1.5 becomes 1 and -0.2 becomes 0.
                if (value > 1)
                    _roundAngle = 1;
                else if (value < 0)
                    _roundAngle = 0;
                else
                    _roundAngle = value;
                changeStyle();
            }
        }

        [Category("Appearance")]
        [Description("Get or set the style of dice.")]
        public SixSidedDiceStyle Style
        {
            get
            {
                return _style;
            }
            set
            {
                _style = value;
                // A new style may switch between the normal and compact layouts, so the tables and
                // corner value are rebuilt.
                changeStyle();
            }
        }

/*======================================Task=======================================*/
        protected void changeStyle()
        {
            // CompactDots picks the 4-unit grid with dots at 1 to 3. Otherwise the 6-unit grid is
            // used, with dots at 1, 3 and 5.
            if (usingStyle(SixSidedDiceStyle.CompactDots))
            {
                _layoutBlocks = C_BLOCKS;
                _dotPositions = C_POS;
                _dotSize = C_SIZE;
            }
            else
            {
                _layoutBlocks = N_BLOCKS;
                _dotPositions = N_POS;
                _dotSize = N_SIZE;
            }

            // The corner value scales with the grid. RoundAngle 1 gives 6 * 1 / 2 = 3 units in the
            // normal layout and 4 * 1 / 2 = 2 in the compact one, half the side either way, while
            // 0.5 gives 1.5 in the normal grid.
            _round = _layoutBlocks * _roundAngle / 2;

            Refresh();
        }

/*===================================BindingOVerride===============================*/
        [Browsable(false)]
        public override bool AllowDrop { get; set; }
        /// <summary>
        /// These are declared anew as auto-properties hidden from the designer, and they keep their
        /// own values apart from the same-named Control members.
        /// </summary>
        [Browsable(false)]
        public bool CausesValidation { get; set; }
        /// <summary>
        /// A newly placed die starts at 32 by 32 pixels.
        /// </summary>
        protected override System.Drawing.Size DefaultSize { get { return new System.Drawing.Size(32, 32); } }
        [Browsable(false)]
        public override System.Drawing.Font Font { get { return base.Font; } set { base.Font = value; } }
        [Browsable(false)]
        public ImeMode ImeMode { get; set; }
        [Browsable(false)]
        public System.Windows.Forms.Padding Padding { get; set; }
        [Browsable(false)]
        public bool TabStop { get; set; }
        [Bindable(false)]
        [Browsable(false)]
        public override string Text { get { return base.Text; } set { base.Text = value; } }

/*==================================Graphic=======================================*/
        /// <summary>
        /// We should keeping square when maually resize control.
        /// </summary>
        /// <param name="e">Not used</param>
        protected override void OnResize(EventArgs e)
        {
            // Setting Height here raises another resize, and on that pass Height already equals
            // Width, so it goes only one level deep.
            if (_keepSquare && Height != Width)
                Height = Width;
            base.OnResize(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // The transform is saved and restored before base.OnPaint, so Paint subscribers
            // receive the graphics unscaled.
            System.Drawing.Drawing2D.Matrix ori = g.Transform;

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            // One grid unit becomes Width / _layoutBlocks pixels. A 32-pixel die in the normal
            // layout gets 32 / 6, about 5.33 pixels per unit, so all later drawing uses grid
            // coordinates.
            g.ScaleTransform(Width / _layoutBlocks, Height / _layoutBlocks);

            drawFace(g);
            drawDots(g);

            g.Transform = ori;
            base.OnPaint(e);
        }

        protected void drawFace(Graphics g)
        {
            // The face covers the whole grid, 0 to _layoutBlocks on both axes.
            g.FillRoundedRectangle(_faceBrush, 0, 0, _layoutBlocks, _layoutBlocks, _round);
        }

        protected void drawDots(Graphics g)
        {
            Brush brush;
            if (usingAlternativeColor())
                brush = _alternativeBrush;
            else
                brush = _foreBrush;

            // With BiggerDot1 set, face 1 draws its single dot 1.75 times larger, 1.2 * 1.75 = 2.1
            // units in the normal layout.
            if (_value == 1 && usingStyle(SixSidedDiceStyle.BiggerDot1))
                drawDot(g, brush, _dotPositions[0][0], true);
            else
                foreach (Point p in _dotPositions[_value - 1])
                    drawDot(g, brush, p);
        }

        protected void drawDot(Graphics g, Brush b, Point pt, bool bigger = false)
        {
            float size = bigger ? _dotSize * 1.75f : _dotSize;
            // Points are dot centers, so the box starts half a size back: center (3, 3) with size
            // 1.2 spans 2.4 to 3.6.
            float offset = size / 2;
            g.FillEllipse(b, pt.X - offset, pt.Y - offset, size, size);
        }

        protected bool usingStyle(SixSidedDiceStyle style)
        {
            // True only when every bit of the given flag is also set in _style, so combined styles
            // are tested flag by flag.
            return ((_style & style) == style);
        }

        protected bool usingAlternativeColor()
        {
            // Enum.GetValues returns the members sorted by value. The member at index _value is
            // the flag checked for the current face, so face N's color depends on the N-th entry
            // after the first.
            var altStyle = (SixSidedDiceStyle)Enum.GetValues(typeof(SixSidedDiceStyle)).GetValue(_value);
            return usingStyle(altStyle);
        }
    }
}
