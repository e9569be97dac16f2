/*
 * Base control for one LED digit. Subclasses draw through paintDigit, and OnPaint wraps that call
 * with high-quality smoothing and restores the Graphics transform afterwards, so translations a
 * subclass applies while drawing do not reach base painting.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

namespace BradaRex.UserControl
{
    [
    DefaultBindingProperty( "Value" ),
    ClassInterface( ClassInterfaceType.AutoDispatch ),
    ComVisible( true )
    ]
    public abstract partial class LEDDigitDisplay : System.Windows.Forms.Control
    {
        #region event & deligate

        #endregion

        #region field

        /// <summary>
        /// Defaults are a black background, maroon for unlit segments and red for lit ones; Dispose
        /// releases both brushes.
        /// </summary>
        protected Color _backColor = Color.Black;
        protected SolidBrush _offBrush = new SolidBrush( Color.Maroon );
        protected SolidBrush _foreBrush = new SolidBrush( Color.Red );

        #endregion

        public LEDDigitDisplay()
        {
            InitializeComponent();
        }

        protected override void OnPaint( PaintEventArgs e )
        {
            Matrix oldMatrix = e.Graphics.Transform;
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            paintDigit( e.Graphics );
            e.Graphics.Transform = oldMatrix;
            base.OnPaint( e );
        }
    }
}
