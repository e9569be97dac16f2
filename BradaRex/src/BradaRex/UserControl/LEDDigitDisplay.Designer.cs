using System.ComponentModel;
using System.Drawing;

namespace BradaRex.UserControl
{
    public partial class LEDDigitDisplay : System.Windows.Forms.Control
    {
        #region field
        private System.ComponentModel.IContainer components;
        #endregion

        #region property

        [Category( "Behavior" )]
        [Description( "Get or set value." )]
        public abstract int Value { get; set; }

        public override Color BackColor
        {
            get { return _backColor; }
            set
            {
                base.BackColor = value;
                _backColor = value;
                Refresh();
            }
        }

        [Description( "Get or set LED light-off color." )]
        [Category( "Appearance" )]
        public virtual Color OffColor
        {
            get { return _offBrush.Color; }
            set
            {
                _offBrush.Color = value;
                Refresh();
            }
        }

        public override Color ForeColor
        {
            get { return _foreBrush.Color; }
            set
            {
                base.ForeColor = value;
                _foreBrush.Color = value;
                Refresh();
            }
        }

        [Browsable( false )]
        public override bool AllowDrop { get; set; }

        [Browsable( false )]
        public bool CausesValidation { get; set; }

        protected override Size DefaultSize
        {
            get { return new Size( 24, 40 ); }
        }

        [Browsable( false )]
        public override Font Font
        {
            get { return base.Font; }
            set { base.Font = value; }
        }

        [Browsable( false )]
        public System.Windows.Forms.ImeMode ImeMode { get; set; }

        [Browsable( false )]
        public new System.Windows.Forms.Padding Padding { get; set; }

        [Browsable( false )]
        public bool TabStop { get; set; }

        [Browsable( false ), Bindable( false )]
        public override string Text { get { return base.Text; } set { base.Text = value; } }
        
        #endregion

        protected internal abstract void paintDigit( Graphics g );

        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
            if( disposing )
            {
                _offBrush.Dispose();
                _foreBrush.Dispose();
            }
        }

        #region ComponentDesigner generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
