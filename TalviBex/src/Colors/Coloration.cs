/*
 * Derives a palette from two chosen colours, primary and secondary, plus their average, and builds
 * brushes and an icon from them. Setting Primary or Secondary recomputes that colour's family and
 * then the mixed family, so every getter returns a precomputed value. Each family has a pale
 * background, a translucent overlay, dark, middle and bright shades of fixed lightness, and a
 * readable text colour. Gradient brushes are cached against the last rectangle and colours and
 * rebuilt on demand. GetIcon renders a rounded square filled with a primary-to-secondary gradient
 * and an outlined glyph in mixed shades.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using BradaRex.ExtensionMethod.Color;
using BradaRex.ExtensionMethod.Graphics;

namespace TalviBex.Colors {
	public class Coloration {
		// 色を作るときに基準になる明度
		private const float DARK = 0.2f;
		/// <summary>
		/// With DARK, these are HSL lightness values (0 to 1) passed to HSL2RGB; for pure red at
		/// full saturation MIDDLE gives (255, 0, 0).
		/// </summary>
		private const float MIDDLE = 0.5f;
		private const float BRIGHT = 0.8f;

		// 背景描画に使う色のアルファ値
		private const int BG_ALPHA = 64;
		// ボタンなどの色に二値化する境界値(0-255)
		private const int BG_GRAY = 192;
		// 前景色に二値化する境界値 (0-255)
		private const int FG_GRAY = 128;

		// ハイライトの強さ
		private const int BG_GLOSS = 128;

		// アイコンのサイズ
		private const int ICON_SIZE = 64;
		/// <summary>
		/// The whole 64 by 64 bitmap area, used both for the rounded background and as the box the
		/// glyph is centred in.
		/// </summary>
		private readonly Rectangle ICON_RECT = new Rectangle(0, 0, ICON_SIZE, ICON_SIZE);
		private const int ICON_ROUND = 16;

		// 描画に使う文字
		private const float ICON_FONT_BORDER = 3.0f;
		/// <summary>
		/// Drawn with the font from the dingbat font generator at MARK_SIZE, so the glyph shown
		/// depends on that font.
		/// </summary>
		private const string JM_MARK = "j";
		private const int MARK_SIZE = 48;

		#region members
		// プライマリカラー
		private Color _primary;
		/// <summary>
		/// Each family below is written only by its set method, so the values change only when
		/// Primary or Secondary is assigned.
		/// </summary>
		private Color _primaryBackground;
		private Color _primaryTranslucentBackground;
		private Color _primaryInDark;
		private Color _primaryInBright;
		private Color _primaryInMiddle;
		private Color _primaryText;
		
		// セカンダリカラー
		private Color _secondary;
		private Color _secondaryBackground;
		private Color _secondaryTranslucentBackground;
		private Color _secondaryInDark;
		private Color _secondaryInBright;
		private Color _secondaryInMiddle;
		private Color _secondaryText;
		
		// プライマリカラーとセカンダリカラーの中間色
		private Color _mixed;
		private Color _mixedBackground;
		private Color _mixedTranslucentBackground;
		private Color _mixedInDark;
		private Color _mixedInBright;
		private Color _mixedInMiddle;
		private Color _mixedText;

		// 色系統
		private Color _brightTranslucentBackground = Color.FromArgb(BG_ALPHA, Color.White);
		private Color _darkTranslucentBackground = Color.FromArgb(BG_ALPHA, Color.Black);

		// 最後に計算したときの値
		private Color _lastPrimary;
		private Color _lastSecondary;
		private Rectangle _lastBackground;
		/// <summary>
		/// Cached brushes, always rebuilt together by generateGradient; the _last fields record the
		/// rectangle and colours they were built for.
		/// </summary>
		private Brush _backgroundGradient;
		private Brush _glossGradient;
		#endregion

		/// <summary>
		/// Starts from gray over black; setMixed runs last because it averages the two colours
		/// already set.
		/// </summary>
		public Coloration() {
			_primary = Color.Gray;
			setPrimary();
			_secondary = Color.Black;
			setSecondary();
			setMixed();
		}

		public Color BrightTranslucentBackground {
			get { return _brightTranslucentBackground; }
		}

		public Color DarkTranslucentBackground {
			get { return _darkTranslucentBackground; }
		}

		#region primary color
		public Color Primary {
			get {
				return _primary;
			}
			// setMixed must follow setPrimary because the mixed colour is derived from the new
			// primary.
			set {
				_primary = value;
				setPrimary();
				setMixed();
			}
		}

		/// <summary>
		/// The shades keep hue and saturation and replace only lightness, so for gray (saturation
		/// 0) they are neutral grays, e.g. DARK gives (51, 51, 51). Nulling _backgroundGradient
		/// makes GetBackgroundGradient rebuild with the new colour.
		/// </summary>
		private void setPrimary() {
			_primaryBackground = calcBackground(_primary);
			// Light colours (grayscale R above 192) get the black translucent overlay and others
			// the white one; both fields are initialised before the constructor body calls this.
			_primaryTranslucentBackground = _primary.Grayscale().R > BG_GRAY ? _darkTranslucentBackground : _brightTranslucentBackground;
			_primaryInDark = HSL2RGB(_primary.GetHue(), _primary.GetSaturation(), DARK);
			_primaryInMiddle = HSL2RGB(_primary.GetHue(), _primary.GetSaturation(), MIDDLE);
			_primaryInBright = HSL2RGB(_primary.GetHue(), _primary.GetSaturation(), BRIGHT);
			_primaryText = calcText(_primary, _primaryInDark, _primaryInBright);
			_backgroundGradient = null;
		}

		public Color PrimaryBackground {
			get {
				return _primaryBackground;
			}
		}

		public Color PrimaryTranslucentBackground {
			get {
				return _primaryTranslucentBackground;
			}
		}
		public Color PrimaryInDark {
			get {
				return _primaryInDark;
			}
		}
		public Color PrimaryInBright {
			get {
				return _primaryInBright;
			}
		}
		public Color PrimaryInMiddle {
			get {
				return _primaryInMiddle;
			}
		}
		public Color PrimaryText {
			get {
				return _primaryText;
			}
		}
		#endregion

		#region secondary color
		public Color Secondary {
			get {
				return _secondary;
			}
			set {
				_secondary = value;
				setSecondary();
				setMixed();
			}
		}

		/// <summary>
		/// Same steps as setPrimary for _secondary; it also clears the cached background brush,
		/// whose lower part is drawn in secondary colours.
		/// </summary>
		private void setSecondary() {
			_secondaryBackground = calcBackground(_secondary);
			_secondaryTranslucentBackground = _secondary.Grayscale().R > BG_GRAY ? _darkTranslucentBackground : _brightTranslucentBackground;
			_secondaryInDark = HSL2RGB(_secondary.GetHue(), _secondary.GetSaturation(), DARK);
			_secondaryInMiddle = HSL2RGB(_secondary.GetHue(), _secondary.GetSaturation(), MIDDLE);
			_secondaryInBright = HSL2RGB(_secondary.GetHue(), _secondary.GetSaturation(), BRIGHT);
			_secondaryText = calcText(_secondary, _secondaryInDark, _secondaryInBright);
			_backgroundGradient = null;
		}

		public Color SecondaryBackground {
			get {
				return _secondaryBackground;
			}
		}

		public Color SecondaryTranslucentBackground {
			get {
				return _secondaryTranslucentBackground;
			}
		}
		public Color SecondaryInDark {
			get {
				return _secondaryInDark;
			}
		}
		public Color SecondaryInBright {
			get {
				return _secondaryInBright;
			}
		}
		public Color SecondaryInMiddle {
			get {
				return _secondaryInMiddle;
			}
		}
		public Color SecondaryText {
			get {
				return _secondaryText;
			}
		}
		#endregion

		#region mixed color
		/// <summary>
		/// Builds the mixed family from the colour returned by Average; it leaves the gradient
		/// cache alone because neither gradient uses mixed colours.
		/// </summary>
		private void setMixed() {
			_mixed = _primary.Average(_secondary);
			_mixedBackground = calcBackground(_mixed);
			_mixedTranslucentBackground = _mixed.Grayscale().R > BG_GRAY ? _darkTranslucentBackground : _brightTranslucentBackground;
			_mixedInDark = HSL2RGB(_mixed.GetHue(), _mixed.GetSaturation(), DARK);
			_mixedInMiddle = HSL2RGB(_mixed.GetHue(), _mixed.GetSaturation(), MIDDLE);
			_mixedInBright = HSL2RGB(_mixed.GetHue(), _mixed.GetSaturation(), BRIGHT);
			_mixedText = calcText(_mixed, _mixedInDark, _mixedInBright);
		}
		public Color Mixed {
			get {
				return _mixed;
			}
		}
		public Color MixedBackground {
			get {
				return _mixedBackground;
			}
		}
		public Color MixedTranslucentBackground {
			get {
				return _mixedTranslucentBackground;
			}
		}
		public Color MixedInDark {
			get {
				return _mixedInDark;
			}
		}
		public Color MixedInBright {
			get {
				return _mixedInBright;
			}
		}
		public Color MixedInMiddle {
			get {
				return _mixedInMiddle;
			}
		}
		public Color MixedText {
			get {
				return _mixedText;
			}
		}

		#endregion

		/// <summary>
		/// Returns the cached brush unless there is none or the rectangle or either colour differs
		/// from the last build. A rebuild by either getter disposes both old brushes, so callers
		/// should fetch the brush again instead of keeping an older one.
		/// </summary>
		public Brush GetBackgroundGradient(Rectangle background) {
			// グラデーションが無い or 描画面積が異なる or I/P色が異なる場合、再生成する
			if (_backgroundGradient == null || _lastBackground != background || _lastPrimary != Primary || _lastSecondary != Secondary) {
				generateGradient(background);
			}
			return _backgroundGradient;
		}

		/// <summary>
		/// Checks only the rectangle, since the gloss colours are constants; it shares
		/// _lastBackground with the background brush.
		/// </summary>
		public Brush GetGlossGradient(Rectangle background) {
			// グラデーションが無い or 描画面積が異なる場合、再生成する
			if (_glossGradient == null || _lastBackground != background) {
				generateGradient(background);
			}
			return _glossGradient;
		}

		private void generateGradient(Rectangle rect) {
			// The brushes built before are replaced for good.
			if (_backgroundGradient != null) _backgroundGradient.Dispose();
			if (_glossGradient != null) _glossGradient.Dispose();
			_backgroundGradient = generateBackgroundGradient(rect);
			_glossGradient = generateGlossGradient(rect);
			// Recording the inputs after building is what lets the checks in both getters reuse
			// these brushes next time.
			_lastBackground = rect;
			_lastPrimary = Primary;
			_lastSecondary = Secondary;
		}

		/// <summary>
		/// Vertical gradient that starts at the primary colour, fades through both pale backgrounds
		/// and ends in secondary. For a rect 480 pixels high the stops are 0, 0.1 (48 px down),
		/// 0.775 (108 px above the bottom), 0.99 and 1.0, so only the last 1% turns to
		/// SecondaryInMiddle.
		/// </summary>
		private Brush generateBackgroundGradient(Rectangle rect) {
			// Primary色のグラデーション
			LinearGradientBrush brush = new LinearGradientBrush(rect, _primary, _primary, LinearGradientMode.Vertical);
			ColorBlend blend = new ColorBlend(4);
			blend.Colors = new Color[] { Primary, PrimaryBackground, SecondaryBackground, Secondary, SecondaryInMiddle };
			blend.Positions = new float[] { 0.0f, 48.0f / rect.Height, (rect.Height - 108.0f) / rect.Height,
				0.99f, 1.0f };
			brush.InterpolationColors = blend;
			return brush;
		}

		/// <summary>
		/// Angled at 12.5 degrees, it has semi-transparent silver at the start and semi-transparent
		/// white at the end, and it is fully transparent from 0.2 to 0.7, so only the edges get a
		/// sheen when painted over the background.
		/// </summary>
		private Brush generateGlossGradient(Rectangle rect) {
			// 光沢っぽい感じがするグラデーション
			LinearGradientBrush brush = new LinearGradientBrush(rect, Primary, Primary, 7.5f + 5.0f);
			ColorBlend blend = new ColorBlend(4);
			blend.Colors = new Color[] {
				Color.FromArgb(BG_GLOSS, Color.Silver), Color.Transparent, 
				Color.Transparent, Color.FromArgb(BG_GLOSS, Color.White) };
			blend.Positions = new float[] { 0.0f, DARK, 0.7f, 1.0f };
			brush.InterpolationColors = blend;
			return brush;
		}

		/// <summary>
		/// Colours of brightness 0.97 or more become pure white, because lightness 1 makes every
		/// channel 255; others become a pale tint of their hue, e.g. pure red gives (255, 239,
		/// 239).
		/// </summary>
		private Color calcBackground(Color original) {
			if (original.GetBrightness() >= 0.97)
				return HSL2RGB(original.GetHue(), original.GetSaturation(), 1.0);
			return HSL2RGB(original.GetHue(), original.GetSaturation(), 0.97f);
		}

		/// <summary>
		/// Uses the dark shade as text on colours whose grayscale R exceeds 128 and the bright
		/// shade otherwise, so text contrasts with its colour.
		/// </summary>
		private Color calcText(Color original, Color dark, Color bright) {
			if (original.Grayscale().R > FG_GRAY)
				return dark;
			return bright;
		}

		/// <summary>
		/// Converts hue in degrees plus saturation and lightness (0 to 1) to an opaque Color. v is
		/// the largest channel and m the smallest; the hue's sextant picks which channel is v,
		/// which is m and which ramps between them by fract. Worked: h 120, s 1, l 0.2 gives v 0.4,
		/// m 0, sextant 2, so (0, 102, 0). When v is 0 the branch is skipped and all channels stay
		/// at l.
		/// </summary>
		private Color HSL2RGB(double h, double s, double l) {
			double r = l;
			double g = l;
			double b = l;
			double v = l <= 0.5 ? l * (1.0 + s) : l + s - l * s;
			if (v > 0) {
				double m = l + l - v;
				double sv = (v - m) / v;
				h /= 60.0;
				int sextant = (int)h;
				double fract = h - sextant;
				double vsf = v * sv * fract;
				double mid1 = m + vsf;
				double mid2 = v - vsf;
				switch (sextant) {
					case 0:
						r = v; g = mid1; b = m;
						break;
					case 1:
						r = mid2; g = v; b = m;
						break;
					case 2:
						r = m; g = v; b = mid1;
						break;
					case 3:
						r = m; g = mid2; b = v;
						break;
					case 4:
						r = mid1; g = m; b = v;
						break;
					case 5:
						r = v; g = m; b = mid2;
						break;
				}
			}
			// Channels are truncated, not rounded, when scaled to 0-255.
			return Color.FromArgb((byte)(r * 255.0f), (byte)(g * 255.0f), (byte)(b * 255.0f));
		}

		/// <summary>
		/// Draws on a 32-bit ARGB bitmap so the corners outside the rounded square stay
		/// transparent, then turns it into an Icon through an HICON handle.
		/// </summary>
		public Icon GetIcon() {
			using (Bitmap bmp = new Bitmap(ICON_SIZE, ICON_SIZE, PixelFormat.Format32bppArgb)) {
				using (Graphics g = Graphics.FromImage(bmp)) {
					// 背景を描画する
					g.FillRoundedRectangle(createIconGradient(), ICON_RECT, ICON_ROUND);
					// ＪＭマーク
					Font f = Global.Instance.DingbatFontGenerator.CreateFont(MARK_SIZE, FontStyle.Regular);
					StringFormat format = new StringFormat();
					format.Alignment = StringAlignment.Center;
					format.LineAlignment = StringAlignment.Center;
					// Passes a fill brush in the bright mixed shade and a 3-wide pen in the dark
					// mixed shade, with the glyph centred in ICON_RECT.
					g.DrawString(JM_MARK, f, new SolidBrush(_mixedInBright), ICON_RECT, new Pen(_mixedInDark, ICON_FONT_BORDER), format);
				}
				return Icon.FromHandle(bmp.GetHicon());
			}
		}

		/// <summary>
		/// Runs diagonally from primary at top-left to secondary at bottom-right.
		/// </summary>
		private Brush createIconGradient() {
			return new LinearGradientBrush(ICON_RECT, _primary, _secondary, LinearGradientMode.ForwardDiagonal);
		}
	}
}
