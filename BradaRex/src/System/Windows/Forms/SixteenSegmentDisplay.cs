/*
 * Draws one character as a sixteen-segment display. The static constructor fills two shared tables
 * once: MAP gives each supported character a 16-bit pattern, and STORKE holds sixteen polygons
 * laid out on a 24 by 40 grid. Digit and Value pick the character, turning any unsupported one
 * into a space. paintDigit scales the grid to the control's size. It then fills every polygon,
 * choosing one of two brushes by testing the pattern bit with the same index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using BradaRex.UserControl;

namespace System.Windows.Forms
{

	/// <summary>
	/// A GUI module that display a digit like a 16 Segment Display that is used on train and bus.<br />
	/// Display Shape: <br />
	/// |----1----|----2----| <br />
	/// |\7  8  9/|\10 11 12/| <br />
	/// 3 6   A / B \ 13  16| <br />
	/// |  \  / C \ /  |    | <br />
	/// |4  E/F   G\H  15  16| <br />
	/// |5 /13 14 17\  |  21| <br />
	/// |/    F20    \|      | <br />
	/// |-----18------|-----| <br />
	/// 
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	[DefaultBindingProperty("Value")]
	public class SixteenSegmentDisplay : LEDDigitDisplay
	{
		
		/// <summary>
		/// Stroke for every segment.
		/// </summary>
		private static readonly List<Point[]> STORKE = new List<Point[]>(16);
		
		/// <summary>
		/// Map for digit and bit show.
		/// </summary>
		private static readonly Dictionary<Char, Int32> MAP = new Dictionary<Char, Int32>();
		
		/// <summary>
		/// Mask for every segment.
		/// </summary>
		private static readonly Int32[] MASK = new[] {0x8000, 0x4000, 0x2000, 0x1000, 0x0800, 0x0400, 0x0200, 0x0100, 0x0080, 0x0040, 0x0020, 0x0010, 0x0008, 0x0004, 0x0002, 0x0001};
		
		/// <summary>
		/// Container.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Display digit.
		/// </summary>
		private Char _digit = ' ';
		
		/// <summary>
		/// Display digit.
		/// </summary>
		[Description("Get or set digit.")]
		[Category("Behavior")]
		public Char Digit
		{
			get
			{
				return _digit;
			}
			set
			{
				// A character with no entry in MAP becomes a space, so _digit always holds a key
				// of MAP and the lookup in paintDigit cannot fail. For example, setting a tab
				// shows a blank.
				if (!MAP.ContainsKey(value)) {
					value = ' ';
				}
				_digit = value;
				Refresh();
			}
		}
		
		/// <summary>
		/// Value
		/// </summary>
		public override int Value
		{
			get
			{
				// Returns the character code of Digit, so a space reads back as 32.
				return Convert.ToInt32(Digit);
			}
			set
			{
				// The range check runs first, so Convert.ToChar never gets a value that does not
				// fit in a char. For example, -1, 70000 or any unmapped code all fall back to 32,
				// a space.
				if (value < Char.MinValue || value > Char.MaxValue || !MAP.ContainsKey(Convert.ToChar(value))) {
					value = (Int32)' ';
				}
				Digit = Convert.ToChar(value);
			}
		}
		
		/// <summary>
		/// Default size.
		/// </summary>
		protected override global::System.Drawing.Size DefaultSize {
			get {
				// 36 by 40 pixels against the 24 by 40 grid used in paintDigit, so by default the
				// segments are stretched 1.5 times across and kept at 1:1 down.
				return new Size(36, 40);
			}
		}

		/// <summary>
		/// Construtor.
		/// </summary>
		public SixteenSegmentDisplay() : base()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Initialization
		/// </summary>
		static SixteenSegmentDisplay()
		{
			// Runs once for the type before any instance is used and fills the static tables that
			// every control shares.
			buildMap();
			buildStroke();
		}
		
		/// <summary>
		/// Build storkes.
		/// </summary>
		private static void buildStroke()
		{
			// The order here is the bit order: STORKE[i] is lit by MASK[i], the i-th bit counted
			// from the most significant. The sixteen entries must stay aligned with the sixteen
			// masks.
			STORKE.Add(strokeBuilder(0, new Point(2, 2)));		//a
			STORKE.Add(strokeBuilder(0, new Point(12, 2)));		//h
			STORKE.Add(strokeBuilder(1, new Point(22, 2)));		//b
			STORKE.Add(strokeBuilder(1, new Point(22, 20)));	//i
			STORKE.Add(strokeBuilder(0, new Point(12, 38)));	//g
			STORKE.Add(strokeBuilder(0, new Point(2, 38)));		//f
			STORKE.Add(strokeBuilder(1, new Point(2, 20)));		//e
			STORKE.Add(strokeBuilder(1, new Point(2, 2)));		//a
			STORKE.Add(strokeBuilder(3, new Point(3, 3)));		//j
			STORKE.Add(strokeBuilder(1, new Point(12, 2)));		//h
			STORKE.Add(strokeBuilder(2, new Point(13, 19)));	//k
			STORKE.Add(strokeBuilder(0, new Point(12, 20)));	//m
			STORKE.Add(strokeBuilder(3, new Point(13, 21)));	//l
			STORKE.Add(strokeBuilder(1, new Point(12, 20)));	//i
			STORKE.Add(strokeBuilder(2, new Point(3, 37)));		//d
			STORKE.Add(strokeBuilder(0, new Point(2, 20)));		//n
		}
		
		/// <summary>
		/// Build a stroke pattern.
		/// </summary>
		/// <param name="direction">Stroke direction, 0 = left-to-right, 1 = top-to-bottom, 2 = clockwise, 3 = counter clockwise.</param>
		/// <param name="offset">Offset of painting.</param>
		/// <returns>Point list for Graphics.FillPolygon</returns>
		private static Point[] strokeBuilder(int direction, Point offset)
		{
			// Each pattern is a small polygon drawn from its own origin. Directions 0 and 1 give a
			// six-point bar, 10 long across or 18 long down. Directions 2 and 3 give a four-point
			// slanted strip that rises or falls 16 over 8 across.
			Point[] pattern;
			switch (direction)
			{
				case 0 :
					pattern = new Point[] {new Point(0, 0), new Point(1, -1), new Point(9, -1), new Point(10, 0), new Point(9, 1), new Point(1, 1)};
					break;
				case 1 :
					pattern = new Point[] {new Point(0, 0), new Point(-1, 1), new Point(-1, 17), new Point(0, 18), new Point(1, 17), new Point(1, 1)};
					break;
				case 2 :
					pattern = new Point[] {new Point(0, 0), new Point(0, -3), new Point(8, -16), new Point(8, -13)};
					break;
				case 3 :
					pattern = new Point[] {new Point(0, 0), new Point(0, 3), new Point(8, 16), new Point(8, 13)};
					break;
				default :
					throw new ArgumentException();
			}
			// Shifts the pattern into place; for example, direction 0 with offset (2, 2) yields
			// (2,2), (3,1), (11,1), (12,2), (11,3), (3,3). Every call builds a new array, so
			// strokes share no points.
			for (int i = 0; i<pattern.Length; i++) {
				pattern[i].X += offset.X;
				pattern[i].Y += offset.Y;
			}
			return pattern;
		}
		
		/// <summary>
		/// Build segment map for every digit and signal.
		/// </summary>
		private static void buildMap()
		{
			// Each value is a 16-bit pattern read against MASK, and a set bit lights the matching
			// stroke. MAP.Add throws on a repeated key, so each character may appear only once.
			MAP.Add(' ',		0x0000);
			MAP.Add('!',		0x0840);
			MAP.Add('"',		0x0140);
			MAP.Add('#',		0xFFFF);
			MAP.Add('$',		0xDD55);
			MAP.Add('%',		0x9977);
			MAP.Add('&',		0xDCAA);
			MAP.Add('\'',		0x0040);
			MAP.Add('(',		0x0824);
			MAP.Add(')',		0x0484);
			MAP.Add('*',		0x00BB);
			MAP.Add('+',		0x0055);
			MAP.Add(',',		0x0002);
			MAP.Add('-',		0x0011);
			MAP.Add('.',		0x0605);
			MAP.Add('/',		0x0022);
			MAP.Add('0',		0xFF22);
			MAP.Add('1',		0x3020);
			MAP.Add('2',		0xEC12);
			MAP.Add('3',		0xFC10);
			MAP.Add('4',		0x3111);
			MAP.Add('5',		0xCD09);
			MAP.Add('6',		0xDF11);
			MAP.Add('7',		0xF000);
			MAP.Add('8',		0xFF11);
			MAP.Add('9',		0xFD11);
			MAP.Add(':',		0x8504);
			MAP.Add(';',		0x8102);
			MAP.Add('<',		0x0028);
			MAP.Add('=',		0x0C11);
			MAP.Add('>',		0x0082);
			MAP.Add('?',		0xE910);
			MAP.Add('@',		0xEF50);
			MAP.Add('A',		0xF311);
			MAP.Add('B',		0xFC54);
			MAP.Add('C',		0xCF00);
			MAP.Add('D',		0xFC44);
			MAP.Add('E',		0xCF01);
			MAP.Add('F',		0xC301);
			MAP.Add('G',		0xDF10);
			MAP.Add('H',		0x3311);
			MAP.Add('I',		0xCC44);
			MAP.Add('J',		0x3E00);
			MAP.Add('K',		0x0329);
			MAP.Add('L',		0x0F00);
			MAP.Add('M',		0x33A0);
			MAP.Add('N',		0x3388);
			MAP.Add('O',		0xFF00);
			MAP.Add('P',		0xE311);
			MAP.Add('Q',		0xFF08);
			MAP.Add('R',		0xE319);
			MAP.Add('S',		0xDD11);
			MAP.Add('T',		0xC044);
			MAP.Add('U',		0x3F00);
			MAP.Add('V',		0x0322);
			MAP.Add('W',		0x330A);
			MAP.Add('X',		0x00AA);
			MAP.Add('Y',		0x00A4);
			MAP.Add('Z',		0xCC22);
			MAP.Add('\\',		0x0088);
			MAP.Add('[',		0x4844);
			MAP.Add(']',		0x8444);
			MAP.Add('^',		0x000A);
			MAP.Add('_',		0x0C00);
			MAP.Add('`',		0x0080);
			MAP.Add('a',		0x060D);
			MAP.Add('b',		0x0705);
			MAP.Add('c',		0x0601);
			MAP.Add('d',		0x0645);
			MAP.Add('e',		0x0603);
			MAP.Add('f',		0x0035);
			MAP.Add('g',		0x8547);
			MAP.Add('h',		0x0305);
			MAP.Add('i',		0x5000);
			MAP.Add('j',		0x5C00);
			MAP.Add('k',		0x005C);
			MAP.Add('l',		0x3000);
			MAP.Add('m',		0x1215);
			MAP.Add('n',		0x1014);
			MAP.Add('o',		0x1814);
			MAP.Add('p',		0x8341);
			MAP.Add('q',		0x894D);
			MAP.Add('r',		0x0014);
			MAP.Add('s',		0x0818);
			MAP.Add('t',		0x0855);
			MAP.Add('u',		0x0604);
			MAP.Add('v',		0x0202);
			MAP.Add('w',		0x120A);
			MAP.Add('x',		0x002B);
			MAP.Add('y',		0x00A2);
			MAP.Add('z',		0x0403);
			MAP.Add('{',		0x4845);
			MAP.Add('|',		0x0044);
			MAP.Add('}',		0x8454);
			MAP.Add('~',		0x2211);
		}
		
		/// <summary>
		/// Override parent.
		/// </summary>
		/// <param name="g"></param>
		protected internal override void paintDigit(Graphics g)
		{
			int segements = MAP[_digit];
			// Maps the 24 by 40 grid the strokes use onto the control's current size.
			g.ScaleTransform(Size.Width / 24.0F, Size.Height / 40.0F);
			for (int i=0; i<MASK.Length; i++) {
				// Each mask has a single bit, so this test is true exactly when that segment's bit
				// is set. Unlit segments are still filled, with _offBrush, rather than skipped.
				if ((segements & MASK[i]) == MASK[i]) {
					g.FillPolygon(_foreBrush, STORKE[i]);
				} else {
					g.FillPolygon(_offBrush, STORKE[i]);
				}
			}
			// Returns g to the identity transform, so drawing after this call is not scaled.
			g.ResetTransform();
		}
		
		/// <summary>
		/// Dispose.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(global::System.Boolean disposing)
		{
			// components is created only in InitializeComponent, and it is disposed before the
			// base releases the control.
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Initialize
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new global::System.ComponentModel.Container();
		}
	}
}
