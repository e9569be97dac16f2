using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Text;

namespace TalviBex
{
    /// <summary>
    /// 符号字体
    /// </summary>
    public class DingbatFont
    {
        /// <summary>
        /// 私有字体集
        /// </summary>
        private PrivateFontCollection _fonts;

        private static readonly bool UNIX = Environment.OSVersion.Platform == PlatformID.Unix;

        #region Constructor

        /// <summary>
        /// 构造函数
        /// </summary>
        public DingbatFont()
        {
            this.initFont();
        }

        #endregion

        #region Private Method

        /// <summary>
        /// 初始化私有字体集
        /// </summary>
        private void initFont()
        {
            _fonts = new PrivateFontCollection();
            // GDI+ reads a font as long as it is used, so the embedded font is loaded from a file
            // of its own. libgdiplus draws the fonts of a private collection as empty boxes, so
            // under Mono the file goes to the user's font folder, where the font is found by name.
            byte[] font = Resource.JMFont;
            string folder = System.IO.Path.GetTempPath();
            if (UNIX)
            {
                folder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "fonts");
                System.IO.Directory.CreateDirectory(folder);
            }
            string file = System.IO.Path.Combine(folder, "TalviBex.JMFont." + font.Length + ".ttf");
            if (!System.IO.File.Exists(file) || new System.IO.FileInfo(file).Length != font.Length)
            {
                System.IO.File.WriteAllBytes(file, font);
            }
            _fonts.AddFontFile(file);
        }

        #endregion

        #region Public Method

        /// <summary>
        /// 创建符号字体
        /// </summary>
        /// <param name="size">字体大小</param>
        /// <param name="style">字体样式</param>
        /// <returns></returns>
        public Font CreateFont(float size, FontStyle style = FontStyle.Regular)
        {
            // Uses the first family in the collection, which is the one loaded from the embedded
            // font.
            FontFamily family = _fonts.Families[0];
            return UNIX ? new Font(family.Name, size, style) : new Font(family, size, style);
        }

        #endregion
    }
}
