namespace System.Windows.Forms
{
    /// <summary>
    /// RingProgressBar control
    /// </summary>
    public partial class RingProgressBar : Control, IDisposable
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
