/*
 * Draws a horizontal chart of a DuoPlayConfig: a NAME_SPACE-pixel column on the left holds the two
 * channel names, and the rest holds a bar area sized in OnResize. OnPaint draws the names and then
 * the bars, and each step sets a transform that maps a logical height of HEIGHT units onto the bar
 * area's pixels. The two bars are shifted so that the points where their skips end line up on a
 * solid vertical line. A dotted line marks the config's length after that point. Setting Config
 * repaints at once, and the colour properties write straight into the pens and brushes used for
 * drawing.
 */
using TalviBex.Settings;

using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace TalviBex.Controls
{
    /// <summary>
    /// 双音量游戏进度图表
    /// </summary>
    public class DuoPlayDiagram : Control
    {
        /// <summary>
        /// Pixel width kept for names on the left; GAPE is the margin between names and bars and
        /// again at the right edge.
        /// </summary>
        private const int NAME_SPACE = 200;
        private const int GAPE = 12;

        /// <summary>
        /// Bar tops and name centres are in logical units out of HEIGHT; 20 + BAR_HEIGHT/2 = 25 and
        /// 70 + 5 = 75, so each name is centred on its bar.
        /// </summary>
        private const int LEFT_TOP = 20;
        private const int LEFT = 25;
        private const int RIGHT_TOP = 70;
        private const int RIGHT = 75;

        /// <summary>
        /// Used as the logical bar thickness and also as the divisor for the vertical pixel margin
        /// in OnResize.
        /// </summary>
        private const int BAR_HEIGHT = 10;
        private const float HEIGHT = 100;
        /// <summary>
        /// The pen width is paintWidth/80 in logical x units, so after scaling a vertical line is
        /// about barArea.Width/80 pixels wide, whatever the media length.
        /// </summary>
        private const float PEN_RATIO = 80.0f;

        /// <summary>
        /// 双音量游戏配置
        /// </summary>
        private DuoPlayConfig _config;

        /// <summary>
        /// 图表画笔
        /// </summary>
        private Pen _forePen = new Pen(Color.Black, 2);

        /// <summary>
        /// 图表画刷
        /// </summary>
        private SolidBrush _foreBrush = new SolidBrush(Color.Black);

        /// <summary>
        /// 左声道画刷
        /// </summary>
        private SolidBrush _left = new SolidBrush(Color.Red);

        /// <summary>
        /// 右声道画刷
        /// </summary>
        private SolidBrush _right = new SolidBrush(Color.Green);

        /// <summary>
        /// 绘图区域
        /// </summary>
        private Rectangle _barArea = new Rectangle();
        
        #region Properties
        
        /// <summary>
        /// 获取或设置前景色
        /// </summary>
        public override Color ForeColor
        {
            get { return _foreBrush.Color; }
            set
            {
                // The base value is set as well so the inherited ForeColor state stays in step
                // with the brush and pen.
                base.ForeColor = value;
                _foreBrush.Color = value;
                _forePen.Color = value;
            }
        }

        /// <summary>
        /// 获取或设置左声道颜色
        /// </summary>
        public Color LeftColor
        {
            get { return _left.Color; }
            set { _left.Color = value; }
        }
        
        /// <summary>
        /// 获取或设置右声道颜色
        /// </summary>
        public Color RightColor
        {
            get { return _right.Color; }
            set { _right.Color = value; }
        }

        /// <summary>
        /// 获取背景颜色，Transparent
        /// </summary>
        public override Color BackColor
        {
            // Only the getter is overridden, so the getter reports Transparent whatever the base
            // setter stores.
            get { return Color.Transparent; }
        }

        /// <summary>
        /// 获取或设置双音量游戏配置
        /// </summary>
        public DuoPlayConfig Config
        {
            get { return _config; }
            // Refresh repaints synchronously; a null config paints the message in OnPaint.
            set { _config = value; this.Refresh(); }
        }

        #endregion
        
        #region Constructor

        /// <summary>
        /// 构造函数
        /// </summary>
        public DuoPlayDiagram()
        {
            // WinForms rejects a Transparent BackColor unless this style is set first, so the
            // order of these two lines matters.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            base.BackColor = Color.Transparent;
        }
        
        #endregion

        #region OnOtherResize/OnPaint Method

        /// <summary>
        /// 组件大小更改事件回调
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Integer margin above and below: Height 200 gives hh 20 and a bar area 160 high at y
            // 20; Width 600 gives x 212 and width 600-200-24 = 376.
            int hh = this.Height / BAR_HEIGHT;
            _barArea = new Rectangle(NAME_SPACE + GAPE,
                                     hh,
                                     this.Width - NAME_SPACE - GAPE*2,
                                     this.Height - hh*2);
        }
        
        /// <summary>
        /// 绘制事件回调
        /// </summary>
        /// <param name="pe"></param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            if (_config != null)
            {
                // The Graphics belongs to the paint event, so it is not disposed here.
                Graphics g = pe.Graphics;
                this.drawNameSpace(g);
                this.drawBarArea(g);
            }
            else
            {
                pe.Graphics.DrawString("Config is NULL, can not show diagram.", this.Font, _foreBrush, 0, 0);
            }
        }

        /// <summary>
        /// The pen and brushes go with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                _forePen.Dispose();
                _foreBrush.Dispose();
                _left.Dispose();
                _right.Dispose();
            }
        }

        #endregion

        #region 绘图相关


        #region Name-Space
        
        /// <summary>
        /// 绘制名称区域
        /// </summary>
        /// <param name="g"></param>
        private void drawNameSpace(Graphics g)
        {
            // Only y is scaled, so x stays in pixels while 0..HEIGHT spans the bar area
            // vertically.
            g.TranslateTransform(0, _barArea.Top);
            g.ScaleTransform(1, _barArea.Height / HEIGHT);

            // HEIGHT is passed as x, so each name is centred at pixel 100, the middle of the
            // 200-pixel name column.
            this.drawName(g, HEIGHT, LEFT, _config.Left.Name);
            this.drawName(g, HEIGHT, RIGHT, _config.Right.Name);

            // Resets the transform so that drawBarArea starts from identity.
            g.ResetTransform();
        }

        /// <summary>
        /// 绘制名称
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="text"></param>
        private void drawName(Graphics g, float x, float y, string text)
        {
            SizeF size = g.MeasureString(text, this.Font);
            
            // Centres the text on (x, y), then clamps the left edge at 0 so a long name starts at
            // the column edge.
            x -= size.Width / 2;
            y -= size.Height / 2;

            if (x < 0)
            {
                x = 0;
            }

            g.DrawString(text, this.Font, _foreBrush, x, y);
        }
        
        #endregion

        #region Bar-Area

        /// <summary>
        /// 绘制绘图区域
        /// </summary>
        /// <param name="g"></param>
        private void drawBarArea(Graphics g)
        {
            // Each bar is shifted by start - Skip so both skip points fall at x = start. Example:
            // Left 5000/1000 and Right 6000/3000 give start 3000 and paintWidth 3000+4000 = 7000;
            // the left bar spans 2000..7000 and the right bar spans 0..6000.
            int lMoved = _config.Left.Length - _config.Left.Skip;
            int rMoved = _config.Right.Length - _config.Right.Skip;
            int start = Math.Max(_config.Left.Skip, _config.Right.Skip);
            float paintWidth = start + Math.Max(lMoved, rMoved);
            // With both lengths and skips at 0, this avoids a zero scale and a zero pen width.
            if (paintWidth == 0)
            {
                paintWidth = 1;
            }

            _forePen.Width = paintWidth / PEN_RATIO;

            g.TranslateTransform(_barArea.Left, _barArea.Top);
            g.ScaleTransform(_barArea.Width / paintWidth, _barArea.Height / HEIGHT);
            g.FillRectangle(_left, start - _config.Left.Skip, LEFT_TOP, _config.Left.Length, BAR_HEIGHT);
            g.FillRectangle(_right, start - _config.Right.Skip, RIGHT_TOP, _config.Right.Length, BAR_HEIGHT);
            _forePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            // Solid line at the common skip point.
            g.DrawLine(_forePen, start, 0, start, HEIGHT);
            _forePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            // Dotted line at the config's Length past the skip point, in the same units as the
            // channel lengths.
            g.DrawLine(_forePen, start + _config.Length, 0, start + _config.Length, HEIGHT);
            g.ResetTransform();
        }

        #endregion
        
        #endregion
        
    }
}
