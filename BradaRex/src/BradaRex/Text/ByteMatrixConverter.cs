/*
 * Builds and caches a fixed-size brightness matrix for each character drawn in a given font. It
 * draws the character black on a large white canvas, cuts it to its measured size, and scales it
 * to _width by _height. It then reads the result as 24-bit rows and converts each pixel to one
 * inverted gray byte. Results are kept in _book. Both lookup and generation hold a lock on the
 * instance, which also covers the shared _lastStride that the two conversion steps pass between
 * them.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace BradaRex.Text
{
    public class ByteMatrixConverter
    {
        private Dictionary<char, byte[]> _book = new Dictionary<char, byte[]>();
        private Brush _brush = new SolidBrush(Color.Black);
        
        private Font _font;
        public Font Font
        {
            get
            {
                return _font;
            }
        }

        private int _width;
        public int Width
        {
            get
            {
                return _width;
            }
        }

        private int _height;
        public int Height
        {
            get
            {
                return _height;
            }
        }

        private int _lastStride;

        public ByteMatrixConverter(Font font, int width, int height)
        {
            // A null font falls back to the system default, and sizes below 1 are raised to 1, so
            // every matrix has at least one cell.
            if (font == null)
                font = SystemFonts.DefaultFont;

            _font = font;

            if (width < 1)
                width = 1;
            _width = width;

            if (height < 1)
                height = 1;
            _height = height;
        }

        public byte[] GetMatrix(char c)
        {
            // The book is read under the same lock that generateMatrix adds to it under.
            lock (this)
            {
                // Callers receive the cached array itself, so changing it changes what later calls
                // for the same character return.
                if (_book.ContainsKey(c))
                    return _book[c];

                // generateMatrix takes the same lock again. Monitor locks are reentrant on one
                // thread, so this nesting does not block.
                generateMatrix(c);

                if (_book.ContainsKey(c))
                    return _book[c];

                return null;
            }
        }

        private void generateMatrix(char c)
        {
            lock (this)
            {
                if (_book.ContainsKey(c))
                    return;

                _book.Add(c, convertRGBArrayToGrayscaleArray(convertCharToBitmapByteArray(c)));
            }
        }

        private byte[] convertCharToBitmapByteArray(char c)
        {
            // Create a bitmap with size = font size * 10
            Bitmap bmp = new Bitmap((int)Font.Size * 10, (int)Font.Size * 10, PixelFormat.Format24bppRgb);

            // Initialize graphics and draw char to bitmap
            Graphics g = Graphics.FromImage(bmp);
            // A white background means untouched areas become 0 after the inversion in
            // convert3BytesTo1Byte.
            g.Clear(Color.White);
            SizeF size = g.MeasureString(c.ToString(), _font);
            g.DrawString(c.ToString(), _font, _brush, 0, 0);
            g.Dispose();

            // Trim the bitmap to char size.
            Bitmap bmp2 = new Bitmap((int)size.Width, (int)size.Height);
            g = Graphics.FromImage(bmp2);
            // Copies the top-left part of the canvas, which cuts the drawing to the measured
            // string size.
            g.DrawImageUnscaled(bmp, 0, 0);
            bmp.Dispose();

            // Resample bitmap to specified size.
            Bitmap bmp3 = new Bitmap(bmp2, _width, _height);
            bmp2.Dispose();

            // Copy bitmap to captured byte[] array,
            // which lost some bitter between _width and _height
            BitmapData data = bmp3.LockBits(new Rectangle(0, 0, _width, _height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            IntPtr scan = data.Scan0;
            // Set here and read by convertRGBArrayToGrayscaleArray. Both run inside
            // generateMatrix's lock, so one character's stride is not read for another.
            _lastStride = Math.Abs(data.Stride);
            byte[] buffer = new byte[_lastStride * data.Height];
            Marshal.Copy(scan, buffer, 0, buffer.Length);
            bmp3.UnlockBits(data);
            bmp3.Dispose();

            return buffer;
        }

        private byte[] convertRGBArrayToGrayscaleArray(byte[] bytes)
        {
            // Some image ceiling is not %4.
            bool noPadding = (_width % 4) == 3;
            List<byte> list = new List<byte>(_width * _height);

            for (long i = 0; i < bytes.LongLength; i += _lastStride)
            {
                for (int j = 0; j + 2 < _lastStride; j += 3)
                    list.Add(convert3BytesTo1Byte(bytes[i + j], bytes[i + j + 1], bytes[i + j + 2]));

                // Width 3 rows hold 9 pixel bytes padded to 12, so the inner loop reads one extra
                // pixel from padding, which this removes.
                if (noPadding)
                    list.RemoveAt(list.Count - 1);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Bytes arrive in memory order, blue first, but the mean does not depend on order.
        /// Inversion makes ink high: black gives 255, white gives 0, and gray 128 gives 255 - 128 =
        /// 127.
        /// </summary>
        private byte convert3BytesTo1Byte(byte r, byte g, byte b)
        {
            // 3 to 1
            return (byte)(255 - (r + g + b) / 3);
        }
    }
}
