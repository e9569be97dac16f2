/*
 * Turns a bitmap into one byte per pixel. Convert first stores the chosen channel-mixing function
 * in doGrayscale. It then copies the image, resized if asked, as 24-bit rows into a buffer and
 * records the row stride in _lastStride. Finally it walks that buffer row by row, feeding each
 * blue-green-red triple to the stored function. Both fields are shared state set by the earlier
 * steps, so the steps must run in this order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace BradaRex.Image
{
    public class ByteMatrixConverter
    {
        private Func<int, int, int, byte> doGrayscale;

        private int _lastStride;

        private byte desaturate(int r, int g, int b)
        {
            // Plain truncated mean: pure red (255, 0, 0) gives 255 / 3 = 85.
            return (byte)((r + g + b) / 3);
        }

        private byte grayscale(int r, int g, int b)
        {
            // The weights 38, 75 and 15 sum to 128, so shifting right by 7 divides by the total.
            // White gives 255 * 128 >> 7 = 255, and pure green gives 255 * 75 >> 7 = 149.
            return (byte)((r * 38 + g * 75 + b * 15) >> 7);
        }

        private byte redOnly(int r, int g, int b)
        {
            return (byte)r;
        }
        
        private byte greenOnly(int r, int g, int b)
        {
            return (byte)g;
        }

        private byte blueOnly(int r, int g, int b)
        {
            return (byte)b;
        }

        public byte[] Convert(Bitmap image, int width = 0, int height = 0, GrayscaleMode mode = GrayscaleMode.Psychology, Func<int, int, int, byte> customConverter = null)
        {
            assignGrayscaleMethod(mode, customConverter);
            if (width <= 0)
                width = image.Width;
            if (height <= 0)
                height = image.Height;
            // The bitmap step must run first because it sets _lastStride, which the grayscale step
            // uses to split the buffer into rows.
            return convertRGBArrayToGrayscaleArray(convertBitmapToByteArray(image, width, height),width,height);
        }

        /// <summary>
        /// A null custom converter with Custom mode throws. A mode not listed in the cases leaves
        /// doGrayscale as the previous call set it.
        /// </summary>
        private void assignGrayscaleMethod(GrayscaleMode mode, Func<int, int, int, byte> customConverter = null)
        {
            switch (mode)
            {
                case GrayscaleMode.Average:
                    doGrayscale = desaturate;
                    break;
                case GrayscaleMode.Psychology:
                    doGrayscale = grayscale;
                    break;
                case GrayscaleMode.RedOnly:
                    doGrayscale = redOnly;
                    break;
                case GrayscaleMode.GreenOnly:
                    doGrayscale = greenOnly;
                    break;
                case GrayscaleMode.BlueOnly:
                    doGrayscale = blueOnly;
                    break;
                case GrayscaleMode.Custom:
                    if (customConverter == null)
                        throw new ArgumentNullException("CustomConverter");
                    doGrayscale = customConverter;
                    break;
            }
        }

        private byte[] convertBitmapToByteArray(Bitmap bmp, int width, int height)
        {
            // If width is not given way it will be set to image width.
            if (width <= 0)
                width = bmp.Width;
            if (height <= 0)
                height = bmp.Height;

            // If the image size is not right, recreate a by given size.
            if (width != bmp.Width || height != bmp.Height)
                bmp = new Bitmap(bmp, width, height);

            // Create a byte array as buffer to store bit from bitmap.
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            IntPtr scan = data.Scan0;
            // Stride is the byte length of one row, padded to a multiple of four. It can be
            // negative for bottom-up bitmaps, so the magnitude is kept for walking rows.
            _lastStride = Math.Abs(data.Stride);
            byte[] buffer = new byte[_lastStride * data.Height];

            // Copy the bit to buffer
            Marshal.Copy(scan, buffer, 0, buffer.Length);

            // Unlock the data of image and return the value.
            bmp.UnlockBits(data);
            return buffer;
        }

        private byte[] convertRGBArrayToGrayscaleArray(byte[] bytes, int width, int height)
        {
            // Some image ceiling is not %4.
            bool noPadding = (width % 4) == 3;

            // Create a list with size given.
            List<byte> list = new List<byte>(width * height);

            // Convert color to grayscale
            for (long i = 0; i < bytes.LongLength; i += _lastStride)
            {
                // 24-bit pixels are stored blue, green, red.
                for (int j = 0; j + 2 < _lastStride; j += 3)
                    list.Add(doGrayscale(bytes[i + j + 2], bytes[i + j + 1], bytes[i + j]));

                // Each row yields stride / 3 pixels, which is one too many when width % 4 is 3.
                // For example, width 3 has 9 pixel bytes in a 12-byte stride, so the loop reads a
                // fourth pixel from padding that this drops. Width 2 has stride 8 and yields
                // exactly 2.
                if (noPadding)
                    list.RemoveAt(list.Count - 1);
            }
            return list.ToArray();
        }
    }
}
