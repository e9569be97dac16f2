/*
 * Draws a radar chart: spokes spread evenly around the centre, polygon calibration rings at fixed
 * value steps, and a filled polygon whose corner on each spoke lies at that spoke's value. The
 * setters for Spoke, Maximum, Minimum and Values call normalizeValues to keep one in-range value
 * per spoke. OnResize derives the centre and usable radius from the width and font sizes. OnPaint
 * moves the origin to the centre, turns the drawing a quarter turn, and then draws the rings,
 * spokes, value polygon and labels in that order, so later layers cover earlier ones.
 */
using BradaRex.Mathematical;
using BradaRex.UserControl;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using PixelFormat = System.Drawing.Imaging.PixelFormat;

namespace System.Windows.Forms
{
    [ClassInterface( ClassInterfaceType.AutoDispatch )]
    [ComVisible( true )]
    [DefaultBindingProperty( "Values" )]
    public class RadarChart : AnalogControl
    {
        /// <summary>
        /// Spoke is clamped into this range, so a value of 1 becomes 3 and a value of 20 becomes
        /// 16.
        /// </summary>
        protected const int MIN_SPOKE = 3;
        protected const int MAX_SPOKE = 16;

        /// <summary>
        /// Once OnPaint has translated to _origin, this point is the chart centre, where every
        /// spoke starts.
        /// </summary>
        protected readonly Point ORIGIN = new Point( 0, 0 );

        [Browsable( false )]
        new public decimal Value { get; set; }

        private int _spoke = 3;
        [Description( "Get or set spoke (axis) amount." )]
        [Category( "Behavior" )]
        public int Spoke
        {
            get { return _spoke; }
            set { setSpoke( value ); }
        }

        private void setSpoke( int spoke )
        {
            if ( spoke < MIN_SPOKE )
            {
                spoke = MIN_SPOKE;
            }
            else if ( spoke > MAX_SPOKE )
            {
                spoke = MAX_SPOKE;
            }

            _spoke = spoke;
            // When the spoke count rises, padding the values first gives painting a value to read
            // for each new spoke.
            normalizeValues();
            this.Refresh();
        }

        private Pen _spokePen = new Pen( Color.Black, 2.0f );
        [Description( "Get or set color of spokes." )]
        [Category( "Appearance" )]
        public Color SpokeColor
        {
            get { return _spokePen.Color; }
            set { _spokePen.Color = value; this.Refresh(); }
        }

        [Description( "Get or set the width of spoke." )]
        [Category( "Appearance" )]
        public float SpokeWidth
        {
            get { return _spokePen.Width; }
            set
            {
                if ( value < 0f )
                {
                    value = 0f;
                }
                _spokePen.Width = value;
                this.Refresh();
            }
        }

        [Description( "Get or set upper bound of value." )]
        [Category( "Behavior" )]
        public override decimal Maximum
        {
            get { return base.Maximum; }
            // Moving a bound re-clamps the stored values into the new range.
            set { base.Maximum = value; normalizeValues(); this.Refresh(); }
        }

        [Description( "Get or set lower bound of value." )]
        [Category( "Behavior" )]
        public override decimal Minimum
        {
            get { return base.Minimum; }
            set { base.Minimum = value; normalizeValues(); this.Refresh(); }
        }

        private List<decimal> _values = new List<decimal>( new[] { 0.0m, 0.0m, 0.0m } );
        [Description( "Get or set all of the values." )]
        [Category( "Behavior" )]
        public decimal[] Values
        {
            get
            {
                return _values.ToArray();
            }
            set
            {
                // The list is replaced as a whole, then padded and clamped; a null array makes
                // AddRange throw after the list has already been cleared.
                _values.Clear();
                _values.AddRange( value );
                normalizeValues();
                this.Refresh();
            }
        }

        /// <summary>
        /// Pads _values with Minimum until there is one value per spoke, then clamps the first
        /// _spoke entries into Minimum..Maximum. Entries past the spoke count are kept but not
        /// drawn. For example, with 5 spokes, bounds 0..10 and values {12, -1, 3}, the list becomes
        /// {10, 0, 3, 0, 0}.
        /// </summary>
        private void normalizeValues()
        {
            int n = this._spoke - _values.Count;
            if ( n > 0 )
            {
                for ( int i = 0; i < n; i++ )
                {
                    _values.Add( Minimum );
                }
            }

            for ( int i = 0; i < this._spoke; i++ )
            {
                if ( _values[i] < Minimum )
                {
                    _values[i] = Minimum;
                }
                else if ( _values[i] > Maximum )
                {
                    _values[i] = Maximum;
                }
            }
        }

        private RadarChartNumberPosition _numberPosition;
        [Category( "Appearance" )]
        [Description( "Get or set the value number position." )]
        public RadarChartNumberPosition NumberPosition
        {
            get { return _numberPosition; }
            set
            {
                _numberPosition = value;
                this.Refresh();
            }
        }

        private SolidBrush _numberBrush = new SolidBrush( Color.Blue );
        [Category( "Appearance" )]
        [Description( "Get or set color of value number." )]
        public Color NumberColor
        {
            get { return _numberBrush.Color; }
            set { _numberBrush.Color = value; this.Refresh(); }
        }

        private Font _numberFont = new Font( "Arial", 6f );
        [Description( "Get or set the font of value number." )]
        [Category( "Appearance" )]
        public Font NumberFont
        {
            get { return _numberFont; }
            // The usable radius depends on font size, so a font change recomputes the geometry
            // through OnResize, which also repaints.
            set { _numberFont = value; OnResize( null ); }
        }

        new public Font CalibrationFont
        {
            get { return base.CalibrationFont; }
            set { base.CalibrationFont = value; OnResize( null ); }
        }

        protected SolidBrush _fillBrush = new SolidBrush( Color.Transparent );
        [Description( "Get or set the color of value area, recommend using a translucent color." )]
        [Category( "Appearance" )]
        public Color FillColor
        {
            get { return _fillBrush.Color; }
            set { _fillBrush.Color = value; this.Refresh(); }
        }

        private IContainer components;

        protected Point _origin;

        /// <summary>
        /// Radius in pixels against which value2Len scales values; the spoke ends lie at this
        /// radius.
        /// </summary>
        protected double _len;

        protected PolarCoordinate _outter = new PolarCoordinate( 1.0 );

        protected override Size DefaultSize
        {
            get
            {
                return new Size( 200, 200 );
            }
        }

        public RadarChart()
        {
            this.InitializeComponent();
            // Computes the centre and radius before the first paint.
            this.OnResize( null );
        }

        protected override void OnResize( EventArgs e )
        {
            base.OnResize( e );
            // Keeps the control square, so the rings stay regular polygons.
            Height = Width;
            _origin = new Point( this.Width / 2, this.Height / 2 );
            // Leaves room for the larger of the two font sizes, then takes 95% of what remains.
            // For example, width 200 with font size 6 gives (100 - 6) * 0.95 = 89.3 pixels.
            _len = ( this.Width / 2 - Math.Max( _calibrationMajorFont.Size, _numberFont.Size ) ) * 0.95;
            _outter.Radius = _len;
            this.Refresh();
        }

        protected override void OnPaint( PaintEventArgs e )
        {
            System.Drawing.Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;
            // Saving and restoring the caller's transform keeps the translate and rotate from
            // affecting base.OnPaint.
            Matrix m = g.Transform;
            g.TranslateTransform( _origin.X, _origin.Y );
            // This quarter turn applies to everything drawn below; createNumberImage turns its
            // text back by +90 degrees so the labels stay upright.
            g.RotateTransform( -90 );

            drawCalibration( g );

            drawSpokes( g );

            drawValues( g );

            drawValueNumbers( g );

            g.Transform = m;

            base.OnPaint( e );
        }

        private void drawSpokes( Graphics g )
        {
            double angle = 0;
            // Spokes are equally spaced; for example, 5 spokes are 72 degrees apart.
            double angleSpacing = 360.0 / _spoke;

            for ( int i = 0; i < this._spoke; i++ )
            {
                g.DrawLine( _spokePen, ORIGIN, _outter.GetPoint( angle ) );
                angle += angleSpacing;
            }
        }

        private void drawCalibration( Graphics g )
        {
            // Minor rings skip steps that fall on major rings and show numbers only in
            // CalibrationNumberMode.All. Major rings show numbers unless the mode is None.
            if ( MinorCalibration != 0m )
            {
                Font font = ( CalibrationNumber == CalibrationNumberMode.All ) ? _calibrationMinorFont : null;
                drawCalibrationTask( g, _minorPen, MinorCalibration, MajorCalibration, font );
            }
            if ( MajorCalibration != 0m )
            {
                Font font = ( CalibrationNumber == CalibrationNumberMode.None ) ? null : _calibrationMajorFont;
                drawCalibrationTask( g, _majorPen, MajorCalibration, 0m, font );
            }
        }

        private void drawCalibrationTask( Graphics g, Pen p, decimal gape, decimal avoid = default( decimal ), Font number = null )
        {
            // Draws a ring at Minimum and at every gape after it, up to and including Maximum.
            // When avoid is non-zero, a step whose remainder modulo avoid equals Minimum's is
            // skipped. For example, Minimum 0, minor 2 and major 10 give minor rings at 2, 4, 6, 8
            // and 12, but not at 0, 10 or 20.
            decimal a = 0m;
            if ( avoid != 0m )
            {
                a = Minimum.Modulo( avoid );
            }

            for ( decimal v = Minimum; v <= Maximum; v += gape )
            {
                if ( avoid <= 0m || v.Modulo( avoid ) != a )
                {
                    drawPolygonCalibration( g, p, v );

                    if ( number != null )
                    {
                        drawCalibrationNumber( g, number, v );
                    }
                }
            }
        }

        /// <summary>
        /// Turns a value into a radius in pixels by scaling ValueSpaceModel's result by _len over
        /// the Maximum - Minimum span.
        /// </summary>
        private float value2Len( decimal value ) { return (float)( ValueSpaceModel.GetValueInSpace( (double)value ) * _len / (float)( Maximum - Minimum ) ); }

        private void drawPolygonCalibration( Graphics g, Pen p, decimal value )
        {
            PolarCoordinate pc = new PolarCoordinate( value2Len( value ) );
            PointF[] points = new PointF[_spoke];
            double angle = 0, spacing = 360.0 / _spoke;

            for ( int i = 0; i < this._spoke; i++ )
            {
                points[i] = pc.GetPoint( angle );
                angle += spacing;
            }

            g.DrawPolygon( p, points );
        }

        private void drawCalibrationNumber( Graphics g, Font f, decimal value )
        {
            // Calibration numbers sit on the drawing's x axis, at the radius of their ring.
            var point = new Point( (int)value2Len( value ), 0 );
            using ( var img = createNumberImage( f, _calibrationNumBrush, value ) )
            {
                // Center the image.
                point.X -= img.Width / 2;
                point.Y -= img.Height / 2;

                g.DrawImageUnscaled( img, point );
            }
        }

        private System.Drawing.Image createNumberImage( Font f, Brush b, decimal value )
        {
            SizeF size;
            // A screen graphics object is used only to measure the text before the bitmap exists.
            using ( var screen = Graphics.FromHwnd( IntPtr.Zero ) )
                size = screen.MeasureString( value.ToString(), f );
            // The bitmap is a square on the longer text side, so the text still fits after its 90
            // degree turn. For example, a 20 x 9 measurement gives a 20 x 20 image.
            int l = (int)Math.Ceiling( size.Width > size.Height ? size.Width : size.Height );
            var img = new Bitmap( l, l, PixelFormat.Format32bppArgb );
            Graphics ig = Graphics.FromImage( img );

            ig.CompositingQuality = CompositingQuality.HighQuality;
            ig.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            // Rotating about the bitmap centre and drawing the text centred on it cancels the
            // chart's -90 degree turn. The caller owns the returned bitmap and must dispose it.
            ig.TranslateTransform( l / 2, l / 2 );
            ig.RotateTransform( 90 );

            ig.DrawString( value.ToString(), f, b, -size.Width / 2, -size.Height / 2 );
            ig.Dispose();

            return img;
        }

        private void drawValues( Graphics g )
        {
            var pc = new PolarCoordinate( 1 );
            PointF[] points = new PointF[_spoke];
            double angle = 0, spacing = 360.0 / _spoke;

            for ( int i = 0; i < this._spoke; i++ )
            {
                pc.Radius = value2Len( _values[i] );

                points[i] = pc.GetPoint( angle );
                angle += spacing;
            }

            // The polygon is filled first and outlined second, so the outline stays visible over
            // the fill colour.
            g.FillPolygon( _fillBrush, points );
            g.DrawPolygon( _needlePen, points );
        }

        private void drawValueNumbers( Graphics g )
        {
            if ( _numberPosition == RadarChartNumberPosition.None )
            {
                return;
            }

            var pc = new PolarCoordinate( 1 );
            double angle = 0, spacing = 360.0 / _spoke;

            // Draw text.
            for ( int i = 0; i < this._spoke; i++ )
            {
                if ( this._numberPosition == RadarChartNumberPosition.OnBorder )
                {
                    // Dividing by 0.95 undoes the margin factor from OnResize, which places the
                    // labels on the outer circle just inside the font allowance.
                    pc.Radius = this._len / 0.95;
                }
                else
                {
                    pc.Radius = value2Len( _values[i] );
                }

                // A new bitmap is created and disposed for every label on every paint.
                var img = createNumberImage( this._numberFont, this._numberBrush, this._values[i] );

                var point = pc.GetPoint( angle );
                point.X -= img.Width / 2;
                point.Y -= img.Height / 2;

                g.DrawImage( img, point );
                img.Dispose();

                angle += spacing;
            }
        }


        protected override void Dispose( bool disposing )
        {
            if ( disposing && this.components != null )
            {
                this.components.Dispose();
            }

            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
