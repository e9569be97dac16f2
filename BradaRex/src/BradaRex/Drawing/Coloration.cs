/*
 * Derives a palette of shading colors from one primary color: assigning Primary recomputes the
 * grayscale, convex, metallic and text colors, which are then read through get-only properties.
 * Secondary is only stored and feeds none of them. Until Primary is first set, the derived fields
 * hold default Color values.
 */
using BradaRex.ExtensionMethod.Color;
using System.Drawing;

namespace BradaRex.Drawing
{
	public class Coloration
	{
		private Color _primary;
		private Color _secondary;

		private Color _grayscale;

		private Color _convexLuster;
		private Color _convexShadow;
		private Color _convexSide;

		private Color _metallic;
		private Color _metallicLuster;
		private Color _metallicSide;
		private Color _metallicShadow;

		private Color _binaryText;

		public Color Primary
		{
			get
			{
				return _primary;
			}

			set
			{
				_primary = value;
				setPrimaryColor();
			}
		}

		public Color Secondary
		{
			get
			{
				return _secondary;
			}

			set
			{
				_secondary = value;
			}
		}

		private void setPrimaryColor()
		{
			_grayscale = _primary.Grayscale();
			// calcConvex must run before calcMetallic, because the metallic luster mixes from
			// _convexLuster; in the other order it would use the previous primary's luster.
			calcConvex();
			calcMetallic();
			// The threshold is strict: a brightest channel of 129 selects Black text, while 128 or
			// less selects White.
			_binaryText = _grayscale.GetBrightestTricolorValue() > 128 ? Color.Black : Color.White;
		}

		private void calcConvex()
		{
			_convexLuster = _primary.Add(32);
			_convexShadow = _primary.Subtract(48);
			_convexSide = _primary.Multiply(0.9f);
		}

		private void calcMetallic()
		{
			Color gray = _primary.Desaturate().Add(64);
			Color darkGray = _primary.Multiply(0.7f).Desaturate();
			_metallic = _primary.Mix(gray, 0.5f);
			_metallicLuster = _convexLuster.Mix(gray, 0.3f);
			_metallicSide = _metallic.Multiply(0.9f);
			_metallicShadow = _primary.Multiply(0.75f).Mix(darkGray, 0.4f);
		}

		public Color Grayscale
		{
			get
			{
				return _grayscale;
			}
		}

		public Color ConvexLuster
		{
			get
			{
				return _convexLuster;
			}
		}

		public Color ConvexShadow
		{
			get
			{
				return _convexShadow;
			}
		}

		public Color ConvexSide
		{
			get
			{
				return _convexSide;
			}
		}

		public Color Metallic
		{
			get
			{
				return _metallic;
			}
		}

		public Color MetallicLuster
		{
			get
			{
				return _metallicLuster;
			}
		}

		public Color MetallicSide
		{
			get
			{
				return _metallicSide;
			}
		}

		public Color MetallicShadow
		{
			get
			{
				return _metallicShadow;
			}
		}

		public Color BinaryText
		{
			get
			{
				return _binaryText;
			}
		}
	}
}
