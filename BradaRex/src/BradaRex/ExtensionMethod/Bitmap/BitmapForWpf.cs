/*
 * Converts a GDI+ bitmap into a WPF BitmapImage by encoding it into an in-memory stream and
 * decoding that stream back through WPF; the one-argument overload encodes as BMP.
 */
using System.Drawing;
using System.Windows.Media.Imaging;
using System.IO;
using System;

namespace BradaRex.ExtensionMethod.Bitmap
{
    public static class BitmapForWPF
    {
        public static BitmapImage ToBitmapImage(this System.Drawing.Bitmap bitmap)
        {
            return ToBitmapImage(bitmap, System.Drawing.Imaging.ImageFormat.Bmp);
        }

        public static BitmapImage ToBitmapImage(this System.Drawing.Bitmap bitmap, System.Drawing.Imaging.ImageFormat format)
        {
            // Metafile formats are refused before anything is encoded.
            if (format == System.Drawing.Imaging.ImageFormat.Emf
                || format == System.Drawing.Imaging.ImageFormat.Wmf)
            {
                throw new NotSupportedException("Do not support this format.");
            }


            BitmapImage b = new BitmapImage();

            using (MemoryStream m = new MemoryStream())
            {
                bitmap.Save(m, format);
                // Rewind after Save, or the decoder would start reading at the end of the written
                // data.
                m.Position = 0;

                b.BeginInit();
                b.StreamSource = m;
                // OnLoad makes EndInit decode the whole stream at once, so the image stays usable
                // after the using block disposes the MemoryStream.
                b.CacheOption = BitmapCacheOption.OnLoad;
                b.EndInit();
            }

            return b;
        }
    }
}
