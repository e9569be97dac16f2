/*
 * Shows a row of digits by drawing one SevenSegmentDisplay per digit onto this control's own
 * surface. The digit controls are kept in a list and painted through paintDigit; they are not
 * added as child controls. The number lives in Text, which holds digit characters only. The digit
 * count is either CountOfDigits or, with AutoAdjustDigits, the length of Text. Each paint first
 * grows or shrinks the digit list to that count, sizes the digits and hands each one its
 * character, then lets them draw in turn.
 */
using System;
using System.Collections.Generic;
using BradaRex.UserControl;
using System.ComponentModel;
using System.Drawing;

namespace System.Windows.Forms
{
    [ToolboxBitmap( typeof( DecimalLEDScreen ), "DecimalLEDScreen.png" )]
    public class DecimalLEDScreen : LEDDigitDisplay
    {
        #region event & deligate
        #endregion

        #region field

        private System.ComponentModel.IContainer components;

		private bool _autoAdjustDigits;

        private List<LEDDigitDisplay> _digit;

        #endregion

        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region ComponentDesigner generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        #region property

		[Category( "Behavior" )]
		[Description( "Get or set auto adjust digits. If true, the number of digits will be auto adjust by text length." )]
		public bool AutoAdjustDigits
		{
			get { return _autoAdjustDigits; }
			set
			{
				_autoAdjustDigits = value;
				Refresh();
			}
		}

		public int CurrentDigits
		{
			get
			{
				// Never zero in either mode, because Text never becomes empty and CountOfDigits
				// rejects values below 1.
				if( _autoAdjustDigits )
					return this.Text.Length;
				return CountOfDigits;
			}
		}

		private int _countOfDigits = 4;
        [Description( "Get or set count of digits." )]
        [Category( "Behavior" )]
        public int CountOfDigits
        {
            get { return _countOfDigits; }
            set
            {
                if( value <= 0 )
                {
                    throw new ArgumentOutOfRangeException( "Digits must be greater than 0." );
                }
                _countOfDigits = value;
                Refresh();
            }
        }

        protected override Size DefaultSize
        {
            get { return new Size( 160, 24 ); }
        }

        [Browsable( false )]
        public override int Value
        {
            get {
                // The shown number is carried by Text, so reads always return int.MinValue and
                // writes are ignored.
                return int.MinValue;
            }
            
            set {
                // prevent set value
            }
        }

        private string _text = "0000";
        [Browsable( true )]
        public override string Text
        {
            get { return _text; }
            set
            {
                // Any non-digit character replaces the whole text with "0"; for example "12a4"
                // becomes "0".
                foreach( char c in value.ToCharArray() )
                {
                    if( !char.IsDigit( c ) )
                    {
                        value = "0";
                        break;
                    }
                }
                _text = value;

                if( _text == string.Empty ) _text = "0";
                Refresh();
            }
        }

        [Category( "Appearance" )]
        [Description( "Get or set LED light-off color." )]
        public override Color OffColor
        {
            get { return _offBrush.Color; }
            set {
                _offBrush.Color = value;
                // Applied to existing digits at once; digits created later get the color in
                // adjustDigits.
                foreach( var d in _digit ) d.OffColor = value;
                Refresh();
            }
        }

        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set {
                base.ForeColor = value;
                foreach( var d in _digit ) d.ForeColor = value;
                Refresh();
            }
        }

        #endregion

        public DecimalLEDScreen()
        {
            InitializeComponent();
            initializeVariable();
        }

        protected void initializeVariable()
        {
            _digit = new List<LEDDigitDisplay>();
        }

        protected internal override void paintDigit( Graphics g )
        {
            adjustDigits();
            adjustSize();
            setDigitValue();

            int digit = 0;
            foreach( LEDDigitDisplay led in _digit )
            {
                g.TranslateTransform( digit++ * led.Width, 0 );
                
                led.paintDigit( g );
            }
        }

        private void adjustDigits()
        {
            // Missing digits are appended at the end and surplus ones are removed from the front
            // until the count matches.
            while( CurrentDigits != _digit.Count )
            {
                if( CurrentDigits > _digit.Count )
                {
                    _digit.Add( new SevenSegmentDisplay() );
                }
                else
                {
                    _digit.RemoveAt( 0 );
                }
            }
            // Colors are pushed to every digit on each paint, so newly created digits match the
            // screen.
            foreach( LEDDigitDisplay led in _digit )
            {
                led.ForeColor = ForeColor;
                led.OffColor = OffColor;
            }
        }

        private void adjustSize()
        {
            // Integer division: a width of 161 over 4 digits gives 40 pixels each and leaves 1
            // pixel unused.
            int w = Width / CurrentDigits;
            for( int i = 0; i < CurrentDigits; ++i )
            {

                _digit[i].Width = w;
                _digit[i].Height = Height;
                _digit[i].Left = i * w;
            }
        }

        private void setDigitValue()
        {
            string value = this.Text;
			if( !_autoAdjustDigits )
            {
                // Without auto adjust, a short text is left-padded with zeros, so "42" on 4 digits
                // shows 0042. A longer text shows only its first CountOfDigits characters, since
                // the loop below stops at CurrentDigits.
                if( value.Length < _countOfDigits )
                {
                    int empty = _countOfDigits - value.Length;
                    for( int i = 0; i < empty; ++i )
                    {
                        value = value.Insert( 0, "0" );
                    }
                }
            }

            for( int i = 0; i < CurrentDigits; ++i )
            {
                // Each character is parsed on its own into its digit's value.
                _digit[i].Value = int.Parse( value.Substring( i, 1 ) );
            }
        }
    }
}
