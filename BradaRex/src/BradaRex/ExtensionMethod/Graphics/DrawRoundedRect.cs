using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BradaRex.ExtensionMethod.Graphics
{
    /// <summary>
    /// Extension methods on GDI+ Graphics. A radius of 0 draws a plain rectangle; any other radius
    /// builds a path of four quarter arcs.
    /// </summary>
    public static class DrawRoundedRect
    {
        /// <summary>
        /// Overload of <see cref="System.Drawing.Graphics.DrawRectangle(Pen, Rectangle)" /> for <see cref="RectangleF" />.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pen"></param>
        /// <param name="rect"></param>
        public static void DrawRectangle( this System.Drawing.Graphics g, Pen pen, RectangleF rect )
        {
            g.DrawRectangle( pen, rect.X, rect.Y, rect.Width, rect.Height );
        }

        /// <summary>
        /// Draw a rectangle with round corners.
        /// </summary>
        /// <param name="g">The graphics used for draw.</param>
        /// <param name="pen">The pen to draw.</param>
        /// <param name="rect">The shape of rectanlge.</param>
        /// <param name="radius">Radius of round corners.</param>
        public static void DrawRoundedRectangle( this System.Drawing.Graphics g, Pen pen, Rectangle rect, int radius )
        {
            DrawRoundedRectangle( g, pen, rect.X, rect.Y, rect.Width, rect.Height, radius );
        }

        /// <summary>
        /// Overload of <see cref="DrawRoundedRectangle(System.Drawing.Graphics, Pen, Rectangle, Int32)" />.
        /// </summary>
        /// <param name="x">The X-coordinate of the upper-left corner of the rectangle.</param>
        /// <param name="y">The Y-coordinate of the upper-left corner of the rectangle.</param>
        /// <param name="width">The width of the rectangle.</param>
        /// <param name="height">The height of the rectangle.</param>
        /// <param name="radius"></param>
        public static void DrawRoundedRectangle( this System.Drawing.Graphics g, Pen pen, int x, int y, int width, int height, int radius )
        {
            // Radius 0 skips the path. A radius larger than half the width or height makes
            // createPath throw.
            if ( radius == 0 )
            {
                g.DrawRectangle( pen, x, y, width, height );
            }
            else
            {
                using ( GraphicsPath path = createPath( x, y, width, height, radius ) )
                    g.DrawPath( pen, path );
            }
        }

        /// <summary>
        /// Overload of <see cref="DrawRoundedRectangle(System.Drawing.Graphics, Pen, Rectangle, Int32)" />.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pen"></param>
        /// <param name="rect"></param>
        /// <param name="radius"></param>
        public static void DrawRoundedRectangle( this System.Drawing.Graphics g, Pen pen, RectangleF rect, float radius )
        {
            DrawRoundedRectangle( g, pen, rect.X, rect.Y, rect.Width, rect.Height, radius );
        }

        /// <summary>
        /// Overload of <see cref="DrawRoundedRectangle(System.Drawing.Graphics, Pen, Rectangle, Int32)" />.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pen"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="radius"></param>
        public static void DrawRoundedRectangle( this System.Drawing.Graphics g, Pen pen, float x, float y, float width, float height, float radius )
        {
            if ( radius == 0 )
            {
                g.DrawRectangle( pen, x, y, width, height );
            }
            else
            {
                using ( GraphicsPath path = createPath( x, y, width, height, radius ) )
                    g.DrawPath( pen, path );
            }
        }

        /// <summary>
        /// Filled version of <see cref="DrawRoundedRectangle(System.Drawing.Graphics, Pen, Rectangle, Int32)" />.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="brush"></param>
        /// <param name="rect"></param>
        /// <param name="radius"></param>
        public static void FillRoundedRectangle( this System.Drawing.Graphics g, Brush brush, Rectangle rect, int radius )
        {
            FillRoundedRectangle( g, brush, rect.X, rect.Y, rect.Width, rect.Height, radius );
        }

        /// <summary>
        /// Filled version of <see cref="DrawRoundedRectangle(System.Drawing.Graphics, Pen, Int32, Int32, Int32, Int32, Int32)" />.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="brush"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="radius"></param>
        public static void FillRoundedRectangle( this System.Drawing.Graphics g, Brush brush, int x, int y, int width, int height, int radius )
        {
            if ( radius == 0 )
            {
                g.FillRectangle( brush, x, y, width, height );
            }
            else
            {
                using ( GraphicsPath path = createPath( x, y, width, height, radius ) )
                    g.FillPath( brush, path );
            }
        }

        /// <summary>
        /// Filled version of <see cref="DrawRoundedRectangle(System.Drawing.Graphics, Pen, RectangleF, Single)" />.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="brush"></param>
        /// <param name="rect"></param>
        /// <param name="radius"></param>
        public static void FillRoundedRectangle( this System.Drawing.Graphics g, Brush brush, RectangleF rect, float radius )
        {
            FillRoundedRectangle( g, brush, rect.X, rect.Y, rect.Width, rect.Height, radius );
        }

        /// <summary>
        /// Filled version of <see cref="DrawRoundedRectangle(System.Drawing.Graphics, Pen, Single, Single, Single, Single, Single)" />.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="brush"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="radius"></param>
        public static void FillRoundedRectangle( this System.Drawing.Graphics g, Brush brush, float x, float y, float width, float height, float radius )
        {
            if ( radius == 0 )
            {
                g.FillRectangle( brush, x, y, width, height );
            }
            else
            {
                using ( GraphicsPath path = createPath( x, y, width, height, radius ) )
                    g.FillPath( brush, path );
            }
        }

        /// <summary>
        /// Create path with round corner of Rectangle.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="radius"></param>
        /// <returns></returns>
        static private GraphicsPath createPath<T>( T x, T y, T width, T height, T radius ) where T : struct
        {
            try
            {
                // Every numeric T passes through float, so large ints lose precision beyond 2^24.
                float r = (float)Convert.ChangeType( radius, typeof( float ) );
                float ra = r * 2;
                float xCoord = (float)Convert.ChangeType( x, typeof( float ) );
                float yCoord = (float)Convert.ChangeType( y, typeof( float ) );
                float w = (float)Convert.ChangeType( width, typeof( float ) );
                float h = (float)Convert.ChangeType( height, typeof( float ) );

                // The corner ellipse is 2r across, so two corners must fit along each side. Radius
                // 10 needs width and height of at least 20.
                if ( ra > w || ra > h )
                {
                    throw new ArgumentOutOfRangeException(
                        "Radius of rounded corner can not bigger than half of Width / Height." );
                }

                var xw = xCoord + w;
                var yh = yCoord + h;
                int arc = 90;

                GraphicsPath path = new GraphicsPath();
                // Arcs run clockwise from the top-left, at 180°, 270°, 0° and 90°, each joined by
                // a straight edge so the outline stays continuous.
                path.AddArc( xCoord, yCoord, ra, ra, 180, arc );
                path.AddLine( xCoord + r, yCoord, xw - r, yCoord );
                path.AddArc( xw - ra, yCoord, ra, ra, 270, arc );
                path.AddLine( xw, yCoord + r, xw, yh - r );
                path.AddArc( xw - ra, yh - ra, ra, ra, 0, arc );
                path.AddLine( xw - r, yh, xCoord + r, yh );
                path.AddArc( xCoord, yh - ra, ra, ra, 90, arc );
                path.AddLine( xCoord, yh - r, xCoord, yCoord + r );
                path.CloseFigure();
                return path;
            }
            catch ( InvalidCastException e )
            {
                // Keeps the original exception as the inner exception.
                throw new InvalidCastException( "Cound not convert the generic type T to float.", e );
            }
        }
    }
}
