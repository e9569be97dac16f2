using System.Collections.Generic;
using System.Drawing;

namespace BradaRex.Text
{
    /// <summary>
    /// The on/off twin of ByteMatrixConverter: a character as width x height cells, row by row,
    /// true where the glyph has ink.
    /// </summary>
    public class DotMatrixConverter
    {
        private Dictionary<char, bool[]> _book = new Dictionary<char, bool[]>();
        private ByteMatrixConverter _shades;

        public int Width
        {
            get
            {
                return _shades.Width;
            }
        }

        public DotMatrixConverter(Font font, int width, int height)
        {
            _shades = new ByteMatrixConverter(font, width, height);
        }

        public bool[] GetMatrix(char c)
        {
            lock (this)
            {
                bool[] matrix;
                if (!_book.TryGetValue(c, out matrix))
                {
                    byte[] shades = _shades.GetMatrix(c);
                    matrix = new bool[shades.Length];
                    for (int i = 0; i < shades.Length; i++)
                        matrix[i] = shades[i] >= 128;
                    _book.Add(c, matrix);
                }
                return matrix;
            }
        }
    }
}
