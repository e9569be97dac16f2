/*
 * Draws a two-colour bar for an integer value inside a Minimum..Maximum range. The colour
 * properties keep their values in two brushes that OnPaint reuses, and each property setter stores
 * its value and then calls Refresh so the control repaints at once. OnPaint scales the drawing to
 * a unit square whose x axis runs along the bar, turns that square to match BarDirection, and
 * passes it to paintBar, which needs only the fraction of the range that Value covers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace System.Windows.Forms
{
    /// <summary>
    /// A bar showing a value between Minimum and Maximum with two colors.
    /// </summary>
    [ClassInterface( ClassInterfaceType.AutoDispatch )]
    [ComVisible( true )]
    [ToolboxBitmap( typeof( ColorBar ), "ColorBar.png" )]
    [DefaultBindingProperty( "Value" )]
    public class ColorBar : System.Windows.Forms.Control
    {
        /// <summary>
        /// The colour getters read from these brushes, so they hold BackColor and ForeColor for
        /// painting; the setters update the base property as well.
        /// </summary>
        protected SolidBrush _backgroundBrush = new SolidBrush( Color.Black );
        protected SolidBrush _foregroundBrush = new SolidBrush( Color.Gray );

        private int _maximum = 10;
        private int _value = 10;
        private int _minimum = 0;
        private System.ComponentModel.IContainer components;
        private Direction _barDirection;

        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if ( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }


        /// <summary>
        /// Set or Get the background Color.
        /// </summary>
        public override Color BackColor
        {
            get { return _backgroundBrush.Color; }
            set
            {
                base.BackColor = value;
                _backgroundBrush.Color = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// Set or Get the foreground Color.
        /// </summary>
        public override Color ForeColor
        {
            get { return _foregroundBrush.Color; }
            set
            {
                base.ForeColor = value;
                _foregroundBrush.Color = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// Get or set the direction of bar.
        /// </summary>
        [Category( "Behavior" )]
        [Description( "Get or set the direction of bar." )]
        public Direction BarDirection
        {
            get { return _barDirection; }
            set { _barDirection = value; this.Refresh(); }
        }

        /// <summary>
        /// Get or set upper bound of bar value.
        /// </summary>
        [Category( "Behavior" )]
        [Description( "Get or set upper bound of bar value." )]
        public int Maximum
        {
            get { return _maximum; }
            set
            {
                // The strict comparison keeps Maximum - Minimum at least 1, which is the divisor
                // in paintBar.
                if ( value <= _minimum )
                {
                    throw new ArgumentOutOfRangeException( "Maximum must greater than Minimum." );
                }

                _maximum = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// Get or set lower bound of bar value.
        /// </summary>
        [Category( "Behavior" )]
        [Description( "Get or set lower bound of bar value." )]
        public int Minimum
        {
            get { return _minimum; }
            set
            {
                if ( value >= _maximum )
                {
                    throw new ArgumentOutOfRangeException( "Minimum must lesser than Maximum." );
                }

                _minimum = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// Get or set bar value.
        /// </summary>
        [Category( "Behavior" )]
        [Description( "Get or set bar value." )]
        public int Value
        {
            get { return _value; }
            set
            {
                // Out-of-range values are clamped instead of rejected: with Minimum 0 and Maximum
                // 10, setting 15 stores 10 and setting -3 stores 0.
                if ( value > _maximum )
                {
                    _value = _maximum;
                }
                else if ( value < _minimum )
                {
                    _value = _minimum;
                }
                else
                {
                    _value = value;
                }
                this.Refresh();
            }
        }

        /// <summary>
        /// AllowDrop here and CausesValidation, ImeMode and TabStop below keep their values in
        /// their own backing fields, so setting them does not change the base Control's state.
        /// </summary>
        [Browsable( false )]
        public override bool AllowDrop { get; set; }

        [Browsable( false )]
        public Boolean CausesValidation { get; set; }

        /// <summary>
        /// Default size of the bar.
        /// </summary>
        protected override Size DefaultSize
        {
            get { return new Size( 240, 24 ); }
        }

        /// <summary>
        /// Cancel.
        /// </summary>
        [Browsable( false )]
        public override Font Font
        {
            get { return base.Font; }
            set { base.Font = value; }
        }

        /// <summary>
        /// Cancel.
        /// </summary>
        [Browsable( false )]
        public System.Windows.Forms.ImeMode ImeMode { get; set; }

        [Browsable( false )]
        public bool TabStop { get; set; }

        /// <summary>
        /// Cancel.
        /// </summary>
        [Bindable( false )]
        [Browsable( false )]
        public override string Text { get { return base.Text; } set { base.Text = value; } }


        /// <summary>
        /// Initiate component and enable DoubleBuffered.
        /// </summary>
        public ColorBar()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Double buffering keeps the two overlapping fills from flickering, since every
            // property change repaints.
            DoubleBuffered = true;
        }

        #region Repaint

        protected override void OnPaint( PaintEventArgs e )
        {
            base.OnPaint( e );
            var g = e.Graphics;
            // After this scale one unit spans the whole control, so paintBar draws in the square
            // 0..1 on both axes whatever the control's size.
            g.ScaleTransform( this.Size.Width, this.Size.Height );

            // The transforms are prepended, so a point (u, v) is rotated, then translated, then
            // scaled. Downward maps it to (1 - v, u), so the fill grows from the top; Leftward
            // maps it to (1 - u, 1 - v), growing from the right; Upward maps it to (v, 1 - u),
            // growing from the bottom. Any other direction leaves the bar filling from the left.
            switch ( _barDirection )
            {
                case Direction.Downward:
                    g.TranslateTransform( 1, 0 );
                    g.RotateTransform( 90 );
                    break;
                case Direction.Leftward:
                    g.TranslateTransform( 1, 1 );
                    g.RotateTransform( 180 );
                    break;
                case Direction.Upward:
                    g.TranslateTransform( 0, 1 );
                    g.RotateTransform( -90 );
                    break;
            }

            paintBar( g );
        }

        /// <summary>
        /// Repaint the bar.
        /// </summary>
        /// <param name="g"></param>
        protected virtual void paintBar( Graphics g )
        {
            // Fraction of the range covered. For example, Minimum 0, Maximum 10 and Value 4 give
            // 0.4, so the foreground fills x from 0 to 0.4 and the background fills x from 0.4 to
            // 1.
            float ratio = (float)( _value - _minimum ) / ( _maximum - _minimum );

            // The two fills meet at ratio and do not overlap, so each part of the bar is painted
            // once.
            g.FillRectangle( _backgroundBrush, ratio, 0, 1 - ratio, 1 );
            g.FillRectangle( _foregroundBrush, 0, 0, ratio, 1 );
        }

        #endregion
    }
}
