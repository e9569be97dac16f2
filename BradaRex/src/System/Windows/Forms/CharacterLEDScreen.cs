/*
 * Draws a row of 16-segment characters. It keeps a list of SixteenSegmentDisplay objects as
 * painters and draws each one, shifted, on this control's Graphics whenever the base class calls
 * paintDigit. Each paint first matches the number of digits to the current character count, then
 * sizes them to equal slices of the width, then assigns one character of Text to each digit. The
 * Text and count setters only store values and call Refresh, so all layout happens during
 * painting. Colors are pushed to existing digits when set and again on every paint, which covers
 * digits created later.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using BradaRex.UserControl;

namespace System.Windows.Forms {
    /// <summary>
    /// This control shows the 16-segment LED display.
    /// </summary>
    public class CharacterLEDScreen : BradaRex.UserControl.LEDDigitDisplay {
        private bool _autoAdjustCharacters = false;
        private int _countOfCharacters = 4;
        /// <summary>
        /// Starts as four spaces, matching the default count of four.
        /// </summary>
        private string _text = "    ";

        /// <summary>
        /// These digit objects are used only for painting; their count follows CurrentCharacters.
        /// </summary>
        private List<LEDDigitDisplay> _characters;

        private IContainer components;

        /// <summary>
        /// Show the 16-segment LED display.
        /// </summary>
        public CharacterLEDScreen() {
            InitializeComponent();
            initializeVariable();
        }
        /// <summary>
        /// Initialize variables.
        /// </summary>
        protected void initializeVariable() {
            _characters = new List<LEDDigitDisplay>();
        }

        #region Public
        /// <summary>
        /// Get or set auto adjust characters. If true, the number of characters will be auto adjust by text length.
        /// </summary>
        [Category("Behavior")]
        [Description("Get or set auto adjust characters. If true, the number of characters will be auto adjust by text length.")]
        public bool AutoAdjustCharacters {
            get { return _autoAdjustCharacters; }
            set { _autoAdjustCharacters = value;
                Refresh();
            }
        }
        /// <summary>
        /// Indicates the current characters.
        /// </summary>
        public int CurrentCharacters {
            get {
                // With auto adjust on there is one digit per character; Text is never stored
                // empty, so the count is at least 1.
                if (_autoAdjustCharacters)
                    return Text.Length;
                return CountOfCharacters;
            }
        }
        /// <summary>
        /// Get or set count of characters.
        /// </summary>
        [Category("Behavior")]
        [Description("Get or set count of characters.")]
        public int CountOfCharacters {
            get { return _countOfCharacters; }
            set {
                // Rejecting zero and negative values keeps CurrentCharacters at least 1 when auto
                // adjust is off, and adjustSize divides by that count.
                if (value <= 0) {
                    throw new ArgumentOutOfRangeException("Characters must be greater than 0.");
                }
                _countOfCharacters = value;
                Refresh();
            }
        }
        protected override System.Drawing.Size DefaultSize {
            // With four characters, this default gives 40 by 24 pixel digits.
            get { return new System.Drawing.Size(160, 24); }
        }
        [Browsable(false)]
        public override int Value {
            // A numeric value does not apply to this control: reads return int.MinValue and writes
            // are ignored.
            get { return int.MinValue; }
            set {}
        }
        [Browsable(true)]
        public override string Text {
            get { return _text; }
            set {
                // Empty text is stored as a single space, and characters with codes below 32 or
                // above 127 become spaces, so A, tab, B is stored as A, space, B.
                if (value.Length == 0) {
                    _text = " ";
                }
                else {
                    char[] list = value.ToCharArray();
                    for (int i = 0; i < list.Length; ++i) {
                        int c = list[i];
                        if ( c > 127 || c < 32 ) {
                            list[i] = ' ';
                        }
                    }
                    _text = new string(list);
                }
                Refresh();
            }
        }
        /// <summary>
        /// Get or set LED light-off color.
        /// </summary>
        [Category("Appearance")]
        [Description("Get or set LED light-off color.")]
        public override Color OffColor {
            // _offBrush is inherited from the base control; the new color is also copied to every
            // current digit.
            get { return _offBrush.Color; }
            set {
                _offBrush.Color = value;
                foreach ( LEDDigitDisplay item in _characters ) {
                    item.OffColor = value;
                }
                Refresh();
            }
        }
        public override Color ForeColor {
            get { return base.ForeColor; }
            set {
                base.ForeColor = value;
                foreach ( LEDDigitDisplay item in _characters ) {
                    item.ForeColor = value;
                }
                Refresh();
            }
        }
        #endregion Public

        #region Drawing
        /// <summary>
        /// Only for drawing.
        /// </summary>
        /// <param name="g">
        /// Graphics.
        /// </param>
        protected internal override void paintDigit(Graphics g) {
            // The order matters: setCharacterValue indexes _characters up to CurrentCharacters, so
            // adjustCharacters must first make the list long enough.
            adjustCharacters();
            adjustSize();
            setCharacterValue();
            int i = 0;
            foreach (LEDDigitDisplay item in _characters) {
                // Each digit's paintDigit ends with ResetTransform, so the shift is set afresh per
                // digit: 0, one width, two widths, ...
                g.TranslateTransform(i++ * item.Width, 0);
                item.paintDigit(g);
            }
        }
        private void adjustCharacters() {
            // Digits are added at the end and removed from the front until the count matches;
            // going from 4 digits to 2 drops the first two.
            while (CurrentCharacters != _characters.Count) {
                if (CurrentCharacters > _characters.Count) {
                    _characters.Add(new SixteenSegmentDisplay());
                }
                else {
                    _characters.RemoveAt(0);
                }
            }
            foreach (LEDDigitDisplay item in _characters) {
                item.ForeColor = ForeColor;
                item.OffColor = OffColor;
            }
        }
        private void adjustSize() {
            // This is integer division: a 160-pixel control with 4 characters gives 40-pixel
            // digits, and at 162 pixels the last 2 pixels stay unused.
            int itemWidth = Width / CurrentCharacters;
            for (int i = 0 ; i < CurrentCharacters ; ++i) {
                _characters[i].Width = itemWidth;
                _characters[i].Height = Height;
                _characters[i].Left = i * itemWidth;
            }
        }
        private void setCharacterValue() {
            string text = Text;
            // In fixed mode, short text is padded on the left, so AB with 4 characters becomes two
            // spaces then AB and appears right-aligned. Longer text shows only its first
            // CountOfCharacters characters.
            if (!_autoAdjustCharacters && text.Length < _countOfCharacters) {
                int insertCount = _countOfCharacters - text.Length;
                for (int i = 0; i < insertCount; ++i) {
                    text = text.Insert(0, " ");
                }
            }
            for (int i = 0; i < CurrentCharacters; ++i) {
                // Each character is passed to the digit's Value as its character code.
                _characters[i].Value = text[i];
            }
        }
        #endregion Drawing

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            components = new Container();
        }
    }
}
