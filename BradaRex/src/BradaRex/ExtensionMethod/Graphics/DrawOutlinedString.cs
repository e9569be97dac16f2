using System.Drawing;
using System.Drawing.Drawing2D;

namespace BradaRex.ExtensionMethod.Graphics
{
    /// <summary>
    /// Draws text laid out in a rectangle, filled with a brush and outlined with a pen.
    /// </summary>
    public static class DrawOutlinedString
    {
        public static void DrawString( this System.Drawing.Graphics g, string s, Font font, Brush brush, Rectangle layoutRectangle, Pen pen, StringFormat format )
        {
            using( GraphicsPath path = new GraphicsPath() )
            {
                float emSize = g.DpiY * font.SizeInPoints / 72;
                path.AddString( s, font.FontFamily, (int)font.Style, emSize, layoutRectangle, format );
                g.FillPath( brush, path );
                g.DrawPath( pen, path );
            }
        }
    }
}
