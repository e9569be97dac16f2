/*
 * Owner-drawn button with rounded corners that paints its own fill, centred text and a hover
 * highlight from three solid brushes. The mouse handlers track hover and left-button press state
 * and repaint, so the text shifts one pixel while pressed and the gloss overlay shows while
 * hovered.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using BradaRex.ExtensionMethod.Color;
using BradaRex.ExtensionMethod.Graphics;

namespace TalviBex.Controls {
	public class JMButton : Control {
		private IContainer components;

		private readonly SizeF BTN_OFFSET = new SizeF(1, 1);

		// 角丸の半径
		private int _cornerRadius = 6;

		// 背景を描画するブラシ
		private SolidBrush _bgBrush = new SolidBrush(Color.White);

		// 文字の色
		private SolidBrush _textBrush = new SolidBrush(Color.Black);

		// ハイライトを描画するブラシ
		private SolidBrush _glossBrush = new SolidBrush(Color.Transparent);

		// 描画範囲
		private Rectangle _rect;

		// マウスが乗っているかどうかを示すフラグ
		private bool _mouseHover;
		// マウスが押されているかどうかを示すフラグ
		private bool _mousePress;

		public JMButton() {
			// Required before base.BackColor can be set to Transparent, which Windows Forms
			// otherwise rejects.
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			InitializeComponent();
			base.BackColor = Color.Transparent;
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			components = new Container();
		}

		/// <summary>
		/// 角丸の半径
		/// </summary>
		public int CornerRadius {
			get {
				return _cornerRadius;
			}
			// Negative values are clamped, so -3 becomes 0.
			set {
				_cornerRadius = value;
				if (_cornerRadius < 0) _cornerRadius = 0;
			}
		}

		#region Color
		/// <summary>
		/// Hides Control.BackColor: only the fill brush changes, while the underlying control keeps
		/// its transparent background.
		/// </summary>
		public new Color BackColor {
			get {
				return _bgBrush.Color;
			}
			set {
				_bgBrush.Color = value;
			}
		}

		public override Color ForeColor {
			get {
				return _textBrush.Color;
			}
			// Also passes the value to the base so its own ForeColor change handling runs.
			set {
				_textBrush.Color = value;
				base.ForeColor = value;
			}
		}

		public Color GlossColor {
			get { return _glossBrush.Color; }
			set { _glossBrush.Color = value; }
		}
		#endregion Color

		/// <summary>
		/// 描画イベント
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e) {
			Graphics g = e.Graphics;

			// 描画品質
			g.SmoothingMode = SmoothingMode.HighQuality;
			// 背景描画
			g.FillRoundedRectangle(_bgBrush, _rect, _cornerRadius);
			// 文字列
			if (_mousePress) {
				// While pressed, the text moves one pixel right and down to look pushed in.
				g.DrawString(this.Text, this.Font, _textBrush, calcDrawStringPosition(g, this.Text, this.Font, this.Size) + BTN_OFFSET);
			} else {
				g.DrawString(this.Text, this.Font, _textBrush, calcDrawStringPosition(g, this.Text, this.Font, this.Size));
			}
			// ハイライト描画
			if (_mouseHover) {
				// Drawn after the text, so the gloss colour tints the text as well.
				g.FillRoundedRectangle(_glossBrush, _rect, _cornerRadius);
			}
		}

		protected override void OnTextChanged(EventArgs e) {
			base.OnTextChanged(e);
			this.Refresh();
		}

		/// <summary>
		/// Keeps the fill rectangle equal to the client area moved one pixel up and to the left.
		/// </summary>
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			_rect = this.ClientRectangle;
			_rect.Offset(-1, -1);
		}

		protected override void OnMouseEnter(EventArgs e) {
			_mouseHover = true;
			base.OnMouseEnter(e);
			Refresh();
		}
		protected override void OnMouseLeave(EventArgs e) {
			_mouseHover = false;
			base.OnMouseLeave(e);
			Refresh();
		}
		/// <summary>
		/// Only the left button changes press state and reaches the base handler, so MouseDown and
		/// MouseUp subscribers see no other button.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				_mousePress = true;
				base.OnMouseDown(e);
				Refresh();
			}
		}
		protected override void OnMouseUp(MouseEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				_mousePress = false;
				base.OnMouseUp(e);
				Refresh();
			}
		}
		protected override void OnMouseClick(MouseEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				base.OnMouseClick(e);
			}
		}

		/// <summary>
		/// Centres by the measured text size within the whole control, e.g. a 100 by 30 control
		/// with 40 by 14 text draws at (30, 8).
		/// </summary>
		private PointF calcDrawStringPosition(Graphics g, string s, Font f, Size sz) {
			SizeF size = g.MeasureString(s, f);
			PointF point = new Point();
			point.X = (sz.Width - size.Width) / 2;
			point.Y = (sz.Height - size.Height) / 2;
			return point;
		}
	}
}
