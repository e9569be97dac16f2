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
            // AddMemoryFont takes a pointer, so the embedded font bytes are copied into unmanaged
            // memory first.
            int length = Resource.JMFont.Length;
            IntPtr iPtr = Marshal.AllocCoTaskMem(length);
            Marshal.Copy(Resource.JMFont, 0, iPtr, length);
            _fonts.AddMemoryFont(iPtr, length);
            Marshal.FreeCoTaskMem(iPtr);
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
            return new Font(_fonts.Families[0], size, style);
        }

        #endregion
    }
}
