/*
 * Draws small drive and folder icons into new transparent 32-bit ARGB bitmaps. GetBitmap picks a
 * drawing method by IconFactoryType, and each method makes a Size by Size bitmap and scales its
 * Graphics by Size, so every shape is given in a unit square from 0 to 1. Painting uses the pen
 * and brushes whose colours BorderColor and ContentColor set. Fixed outlines are built once in the
 * static constructor and shared by all instances, while Size and the colours are read at each
 * GetBitmap call.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing;
using BradaRex;

namespace BradaRex.Internal {
    internal enum IconFactoryType { Null, UnknownDrive, HardDisk, RemovableDisk, DiscDrive, RAMDisk, NetworkStorage, NoRootDrive, CircleFolderOpen, CircleFolderClose }

    internal class IconFactory {
        /// <summary>
        /// Unit-square outlines built once in the static constructor; the drawing methods only read
        /// them, and every instance shares them.
        /// </summary>
        private static readonly GraphicsPath CROSS_PATH, FLAT_PATH;
        private static readonly GraphicsPath QUESTION_PATH;
        private static readonly GraphicsPath FLOPPY_PATH;

        // 图像长宽
        private int _size = 24;
        /// <summary>
        /// Values of zero or less are stored as 1, so setting -5 gives 1 by 1 bitmaps; a new size
        /// affects only bitmaps made afterwards.
        /// </summary>
        public int Size {
            get { return _size; }
            set {
                if (value <= 0) value = 1;
                _size = value;
            }
        }

        // 边缘画刷与画笔
        private Pen _pen = new Pen(Color.Black, 0.05F);
        private SolidBrush _border = new SolidBrush(Color.Black);
        /// <summary>
        /// Sets both the solid brush and the outline pen, so outlines and dark details share one
        /// colour.
        /// </summary>
        public Color BorderColor {
            get { return _border.Color; }
            set {
                _border.Color = value;
                _pen.Color = value;
            }
        }

        // 内容画刷
        private SolidBrush _content = new SolidBrush(Color.White);
        public Color ContentColor {
            get { return _content.Color; }
            set { _content.Color = value; }
        }

        // 静态构造
        static IconFactory() {
            // 十字路径
            float l = 0.3f, r = 0.45f, g = 0.55f, h = 0.7f;
            // With l 0.3, r 0.45, g 0.55 and h 0.7, these points trace a plus sign centred on 0.5
            // with arms 0.1 wide reaching from 0.3 to 0.7; the last point repeats the first to
            // close it.
            PointF[] cp = new PointF[] {
                new PointF(r, r), new PointF(r, l),new PointF(g, l),new PointF(g, r),
                new PointF(h, r), new PointF(h, g),new PointF(g, g),new PointF(g, h),
                new PointF(r, h),new PointF(r, g),new PointF(l, g),new PointF(l, r),
                new PointF(r, r)
            };
            CROSS_PATH = new GraphicsPath();
            CROSS_PATH.AddLines(cp);

            // 水平线路径
            PointF[] fp = new PointF[] {
                new PointF(h, r), new PointF(h, g), new PointF(l, g),
                new PointF(l, r), new PointF(h, r)
            };
            // The same coordinates give a bar from x 0.3 to 0.7 and y 0.45 to 0.55, the cross's
            // horizontal arm alone.
            FLAT_PATH = new GraphicsPath();
            FLAT_PATH.AddLines(fp);

            // 问号
            QUESTION_PATH = new GraphicsPath();
            // 小弧
            QUESTION_PATH.AddArc(0.25F, 0.1F, 0.5F, 0.5F, 180F, 270F);
            // 竖线
            QUESTION_PATH.AddLine(0.5F, 0.6F, 0.5F, 0.75F);
            QUESTION_PATH.AddLine(0.5F, 0.75F, 0.4F, 0.75F);
            // 圆弧的起始点
            QUESTION_PATH.AddLine(0.4F, 0.75F, 0.4F, 0.5F);
            // 大弧
            QUESTION_PATH.AddArc(0.35F, 0.2F, 0.3F, 0.3F, 90F, -270F);
            // 此线是为了与小弧连起来的
            QUESTION_PATH.AddLine(0.35F, 0.35F, 0.25F, 0.35F);
            // 以上，形成一个完整的图形
            QUESTION_PATH.CloseFigure();

            // 软盘路径
            l = 0.1F;
            // Reassigning the locals leaves the cross and bar unchanged, since their PointF values
            // were already copied into arrays. The new values outline a square from 0.1 to 0.9
            // whose top-right corner is cut from (0.75, 0.1) to (0.9, 0.25).
            r = 0.25F;
            g = 0.75F;
            h = 0.9F;
            PointF[] flp = new PointF[] { 
                new PointF(l, l), new PointF(g, l), new PointF(h, r), 
                new PointF(h, h), new PointF(l, h), new PointF(l, l) };
            FLOPPY_PATH = new GraphicsPath();
            FLOPPY_PATH.AddLines(flp);
            FLOPPY_PATH.CloseFigure();
        }


        // 获取创建好的Bitmap
        public Bitmap GetBitmap(IconFactoryType type) {
            // Null gives a blank transparent bitmap, while a value outside the listed ones falls
            // to default and returns null. RemovableDisk draws a floppy and NoRootDrive a hard
            // disk with a question mark.
            switch (type) {
                default: return null;
                case IconFactoryType.Null: return getEmptyBitmap();
                case IconFactoryType.UnknownDrive: return getUnknownDriver();
                case IconFactoryType.HardDisk: return getHardDisk();
                case IconFactoryType.RemovableDisk: return getFloppy();
                case IconFactoryType.DiscDrive: return getDisc();
                case IconFactoryType.RAMDisk: return getRamDisk();
                case IconFactoryType.NetworkStorage: return getNetworkStorage();
                case IconFactoryType.NoRootDrive: return getUnknownHardDisk();
                case IconFactoryType.CircleFolderOpen: return getCircleFolderOpen();
                case IconFactoryType.CircleFolderClose: return getCircleFolderClose();
            }
        }

        private Bitmap getEmptyBitmap() {
            // A new 32bppArgb bitmap starts fully transparent, so pixels that no shape covers stay
            // clear; the caller owns the returned bitmap.
            return new Bitmap(_size, _size, PixelFormat.Format32bppArgb);
        }

        #region 绘制各种图像的函数

        // 光盘
        private Bitmap getDisc() {
            Bitmap result = getEmptyBitmap();
            using (Graphics g = Graphics.FromImage(result)) {
                g.SmoothingMode = SmoothingMode.HighQuality;
                // After this scale, 1 unit spans Size pixels, pen width included: at Size 24 the
                // disc from 0.05 to 0.95 covers pixels 1.2 to 22.8, and the 0.05 pen strokes 1.2
                // pixels.
                g.ScaleTransform(_size, _size);
                using (GraphicsPath hole = new GraphicsPath()) {
                    hole.AddEllipse(0.425F, 0.425F, 0.15F, 0.15F);
                    // Excluding the hole before filling keeps the centre transparent instead of
                    // painted over.
                    g.ExcludeClip(new Region(hole));

                    g.FillEllipse(_content, 0.05F, 0.05F, 0.9F, 0.9F);
                    g.DrawEllipse(_pen, 0.05F, 0.05F, 0.9F, 0.9F);

                    // The clip must be reset before stroking the hole, or its outline inside the
                    // excluded area would be cut away.
                    g.ResetClip();
                    g.DrawPath(_pen, hole);
                }
            }
            return result;
        }

        // 软盘
        private Bitmap getFloppy() {
            Bitmap result = getEmptyBitmap();
            using (Graphics g = Graphics.FromImage(result)) {
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.ScaleTransform(_size, _size);
                g.FillPath(_content, FLOPPY_PATH);
                g.DrawPath(_pen, FLOPPY_PATH);

                // Outline of the shutter near the top, with a border-coloured slot inside it.
                g.DrawRectangle(_pen, 0.3F, 0.1F, 0.4F, 0.35F);
                g.FillRectangle(_border, 0.35F, 0.175F, 0.1F, 0.2F);
            }
            return result;
        }

        // 十字文件夹
        private Bitmap getCircleFolderClose() {
            Bitmap result = getEmptyBitmap();
            using (Graphics g = Graphics.FromImage(result)) {
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.ScaleTransform(_size, _size);
                // A border-coloured disc with the cross filled on top in content colour; the open
                // variant uses the bar instead.
                g.FillEllipse(_border, 0.05F, 0.05F, 0.9F, 0.9F);
                g.FillPath(_content, CROSS_PATH);
            }
            return result;
        }

        // 平行文件夹
        private Bitmap getCircleFolderOpen() {
            Bitmap result = getEmptyBitmap();
            using (Graphics g = Graphics.FromImage(result)) {
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.ScaleTransform(_size, _size);
                g.FillEllipse(_border, 0.05F, 0.05F, 0.9F, 0.9F);
                g.FillPath(_content, FLAT_PATH);
            }
            return result;
        }

        // 驱动器-未知类型
        private Bitmap getUnknownDriver() {
            Bitmap result = getEmptyBitmap();
            using (Graphics g = Graphics.FromImage(result)) {
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.ScaleTransform(_size, _size);
                paintQuestionMark(g);
            }
            return result;
        }

        // 驱动器-普通硬盘
        private Bitmap getHardDisk() {
            Bitmap result = getEmptyBitmap();
            using (Graphics g = Graphics.FromImage(result)) {
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.ScaleTransform(_size, _size);
                paintHDD(g);
            }
            return result;
        }

        // 驱动器-网络存储
        private Bitmap getNetworkStorage() {
            Bitmap result = getEmptyBitmap();
            using (Graphics g = Graphics.FromImage(result)) {
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.ScaleTransform(_size, _size);
                paintHDD(g);
                // A stem from the body's bottom edge at 0.7 down to a line across 0.1 to 0.9 at
                // 0.85.
                g.DrawLine(_pen, 0.5F, 0.7F, 0.5F, 0.85F);
                g.DrawLine(_pen, 0.1F, 0.85F, 0.9F, 0.85F);
            }
            return result;
        }

        // 驱动器-RAM虚拟磁盘
        private Bitmap getRamDisk() {
            Bitmap result = getEmptyBitmap();
            using (Graphics g = Graphics.FromImage(result)) {
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.ScaleTransform(_size, _size);
                paintHDD(g);
                // A diagonal line and two border-coloured bars are drawn over the drive body.
                g.DrawLine(_pen, 0.4F, 0.2F, 0.6F, 0.7F);
                g.FillRectangle(_border, 0.2F, 0.3F, 0.1F, 0.3F);
                g.FillRectangle(_border, 0.35F, 0.3F, 0.1F, 0.3F);
            }
            return result;
        }

        // 驱动器-未知类型硬盘
        private Bitmap getUnknownHardDisk() {
            Bitmap result = getEmptyBitmap();
            using (Graphics g = Graphics.FromImage(result)) {
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.ScaleTransform(_size, _size);
                // The body is painted first so the question mark lands on top where they overlap.
                paintHDD(g);
                paintQuestionMark(g);
            }
            return result;
        }
        #endregion

        #region 绘图辅助函数
        // 绘制硬盘形状
        private void paintHDD(Graphics g) {
            // The body spans x 0.1 to 0.9 and y 0.2 to 0.7 and is filled before it is outlined, so
            // the fill doesn't cover the stroke; g must already be scaled to unit coordinates.
            g.FillRectangle(_content, 0.1F, 0.2F, 0.8F, 0.5F);
            g.DrawRectangle(_pen, 0.1F, 0.2F, 0.8F, 0.5F);
            g.FillRectangle(_border, 0.65F, 0.35F, 0.15F, 0.075F);
        }

        // 绘制问号形状
        private void paintQuestionMark(Graphics g) {
            // Same fill-then-stroke order for the curved mark, then a dot below it from y 0.775 to
            // 0.925.
            g.FillPath(_content, QUESTION_PATH);
            g.DrawPath(_pen, QUESTION_PATH);
            g.FillEllipse(_content, 0.375F, 0.775F, 0.15F, 0.15F);
            g.DrawEllipse(_pen, 0.375F, 0.775F, 0.15F, 0.15F);
        }
        #endregion
    }
}
