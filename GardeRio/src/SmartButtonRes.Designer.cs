using System.Collections.Generic;
using System.Drawing;
using System.Resources;

namespace GardeRio
{
    /// <summary>
    /// The SmartButtonTest images from SmartButtonRes.resx: disabled, enabled, hovering and
    /// pressing, plain and switched. Each image is read once, so every read hands out the same
    /// instance.
    /// </summary>
    internal static class SmartButtonRes
    {
        private static readonly ResourceManager resourceMan = new ResourceManager("GardeRio.SmartButtonRes", typeof(SmartButtonRes).Assembly);
        private static readonly Dictionary<string, Bitmap> images = new Dictionary<string, Bitmap>();

        private static Bitmap get(string name)
        {
            lock (images)
            {
                Bitmap image;
                if (!images.TryGetValue(name, out image))
                {
                    image = (Bitmap)resourceMan.GetObject(name);
                    images.Add(name, image);
                }
                return image;
            }
        }

        internal static Bitmap D64 { get { return get("D64"); } }
        internal static Bitmap E64 { get { return get("E64"); } }
        internal static Bitmap H64 { get { return get("H64"); } }
        internal static Bitmap P64 { get { return get("P64"); } }
        internal static Bitmap SD64 { get { return get("SD64"); } }
        internal static Bitmap SE64 { get { return get("SE64"); } }
        internal static Bitmap SH64 { get { return get("SH64"); } }
        internal static Bitmap SP64 { get { return get("SP64"); } }
    }
}
