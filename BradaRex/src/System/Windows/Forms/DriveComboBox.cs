/*
 * Lists the machine's drives in an owner-drawn, drop-down-only combo box. Each item is a
 * DriveInfo, drawn with an icon for its drive type and, optionally, its volume label. The
 * constructor forces the drawing style, fills the list and builds the icon cache. Font, ForeColor
 * and BackColor rebuild that cache, because icon size follows the font and icon colors follow the
 * control's colors. Refresh re-reads the drive list while keeping the chosen drive, and Drive
 * reads or selects an item by drive name. Inherited list members that would change the items or
 * style are hidden behind fixed values.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using BradaRex.Internal;
using System.IO;
using System.Collections.Generic;

namespace System.Windows.Forms
{
    public class DriveComboBox : ComboBox
    {
        #region field

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Draws the per-type icons; its size and colors are set before each rebuild of _icons.
        /// </summary>
        internal IconFactory _icon = new IconFactory();
        
        /// <summary>
        /// One bitmap per IconFactoryType value, filled by initIcon and read by infoToImage.
        /// </summary>
        private Dictionary<IconFactoryType, Bitmap> _icons;

        private bool _volumeLabel = true;
        
        #endregion
        
        #region properties

        [Description("Get or set the font.")]
        public override Font Font
        {
            get { return base.Font; }
            set
            {
                base.Font = value;
                initIcon();
            }
        }

        [Description( "Get or set the text color and icon bolder color." )]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                base.ForeColor = value;
                _icon.BorderColor = value;
                initIcon();
            }
        }

        [Description( "Get or set the background color and icon content color." )]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;
                _icon.ContentColor = value;
                initIcon();
            }
        }
        
        [Browsable( false ),DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public string Drive 
        {
            get
            {
                if( SelectedItem == null ) return string.Empty;
                // A DriveInfo's text is its name, so a drive named "C:\" is returned as "C:".
                return driveName( SelectedItem.ToString() );
            }
            set
            {
                // ArgumentNullException derives from ArgumentException, so initDriveInfo's catch
                // covers this case as well.
                if( value.Length == 0 ) throw new ArgumentNullException( "Drive should not be empty." );
                
                // Any path on a drive selects that drive, case-insensitively: "c:\temp\a.txt" has
                // the root "c:\", which becomes "c:" and matches "C:".
                string root = driveName( Path.GetPathRoot( value ) );
                foreach( DriveInfo info in base.Items )
                {
                    if( string.Equals( driveName( info.Name ), root, StringComparison.OrdinalIgnoreCase ) )
                    {
                        this.SelectedItem = info;
                        return;
                    }
                }
                // Also reached when the path has no root, as with a relative path, since its empty
                // root matches no drive name.
                throw new ArgumentException( "Drive not exist." );
            }
        }

        [Category( "Appearance" ), Description( "Get or set the drive item should shows volume label or not." )]
        public bool VolumeLabel
        {
            get { return _volumeLabel; }
            set 
            {
                _volumeLabel = value;
                // Invalidate only repaints; unlike Refresh, it does not re-read the drives.
                this.Invalidate();
            }
        }

        /// <summary>
        /// does not used property.
        /// </summary>
        [Browsable (false)]
        public new object DataSource {
            // Reads return fixed values and writes are ignored, which keeps the control on its own
            // drive list and drawing style.
            get { return null; } set {}
        }
        /// <summary>
        /// does not used property.
        /// </summary>
        [Browsable( false )]
        public new string DisplayMember {
            get { return string.Empty; } set {}
        }
        /// <summary>
        /// does not used property.
        /// </summary>
        [Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public new DrawMode DrawMode {
            get { return DrawMode.OwnerDrawFixed; }
            set { }
        }
        /// <summary>
        /// does not used property.
        /// </summary>
        [Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public new System.Windows.Forms.ComboBoxStyle DropDownStyle {
            get { return ComboBoxStyle.DropDownList; }
            set { }
        }
        /// <summary>
        /// does not used property.
        /// </summary>
        [Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public new ComboBox.ObjectCollection Items {
            // Callers get an empty collection; the control itself fills base.Items.
            get {return new ObjectCollection(this); }
        }
        /// <summary>
        /// does not used property.
        /// </summary>
        [Browsable( false )]
        public new int ItemHeight { get { return Height; } }
        /// <summary>
        /// does not used property.
        /// </summary>
        [Browsable( false )]
        public new int MaxLength {
            get { return 0; } set {}
        }
        /// <summary>
        /// does not used property.
        /// </summary>
        [Browsable( false )]
        public new bool Sorted { get { return false; } }

        /// <summary>
        /// Read-only: returns the selected drive's name, or an empty string when nothing is
        /// selected.
        /// </summary>
        [Browsable( false )]
        public override string Text {get { return Drive; }}
        /// <summary>
        /// does not used property.
        /// </summary>
        [Browsable( false )]
        public new string ValueMember {
            get { return string.Empty; }
            set { }
        }

        #endregion

        public DriveComboBox()
        {
            InitializeComponent();
            initStyle();
            initDriveInfo();
            initIcon();
        }

        private void initStyle()
        {
            base.DrawMode = DrawMode.OwnerDrawFixed;
            base.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        private void initIcon()
        {
            using( var g = Graphics.FromHwnd( IntPtr.Zero ) )
            {
                // Converts point size to pixels at the screen's vertical DPI: a 9 pt font at 96
                // DPI gives 12.
                _icon.Size = (int)( this.Font.SizeInPoints / 72.0F * g.DpiY );
            }

            _icons = new Dictionary<IconFactoryType, Bitmap>( 10 );
            // Every enum value gets a bitmap, so each lookup in infoToImage finds its key.
            foreach( IconFactoryType t in Enum.GetValues( typeof( IconFactoryType ) ) )
            {
                _icons.Add( t, _icon.GetBitmap( t ) );
            }
        }

        /// <summary>
        /// True while the items are rebuilt: Mono's Items.Clear() calls Refresh().
        /// </summary>
        private bool _initializing;

        protected void initDriveInfo()
        {
            // The chosen drive stays chosen when the list is rebuilt.
            string drive = SelectedItem == null ? Environment.CurrentDirectory : Drive;
            // Refresh skips initDriveInfo while this flag is set; without it, a Refresh triggered
            // by Clear would re-enter the rebuild.
            _initializing = true;
            base.Items.Clear();
            base.Items.AddRange( DriveInfo.GetDrives() );
            _initializing = false;

            // A working directory on no drive, such as a network share, leaves none selected.
            try
            {
                // On the first fill nothing is selected yet, so the drive of the working directory
                // is chosen.
                Drive = drive;
            }
            catch( ArgumentException ) { }
        }

        /// <summary>
        /// A drive's name without its trailing separator ("C:" for "C:\"); the root "/" stays.
        /// </summary>
        protected static string driveName( string name )
        {
            return name.Length > 1 ? name.TrimEnd( Path.DirectorySeparatorChar ) : name;
        }

        protected override void OnDrawItem( DrawItemEventArgs e )
        {
            // The index is negative when there is no item to draw, for example in an empty list.
            if( e.Index < 0 ) return;
            Brush textBrush = new SolidBrush( ForeColor );

            Rectangle _bound = e.Bounds;
            DriveInfo info = base.Items[e.Index] as DriveInfo;

            e.DrawBackground();
            
            Image icon = infoToImage( info );

            // The item box shrinks by 2 pixels on each side, and the icon is centred vertically:
            // 16 pixels of height and a 12-pixel icon give a 2-pixel offset. The text starts 2
            // pixels right of the icon, at the top of the shrunk box.
            _bound.Inflate( -2, -2 );
            int ytop = _bound.Y;
            _bound.Y += ( _bound.Height - icon.Height ) / 2;
            e.Graphics.DrawImageUnscaled( icon, _bound );

            _bound.X += icon.Width + 2;
            _bound.Y = ytop;
            e.Graphics.DrawString( infoToString( info ), e.Font, textBrush, _bound );
            textBrush.Dispose();

            e.DrawFocusRectangle();
        }

        protected Image infoToImage( DriveInfo info )
        {
            // Drive types without a case of their own, such as Unknown, use the unknown-drive
            // icon.
            switch( info.DriveType )
            {
                case DriveType.CDRom:
                    return _icons[IconFactoryType.DiscDrive];
                case DriveType.Fixed:
                    return _icons[IconFactoryType.HardDisk];
                case DriveType.Network:
                    return _icons[IconFactoryType.NetworkStorage];
                case DriveType.NoRootDirectory:
                    return _icons[IconFactoryType.NoRootDrive];
                case DriveType.Ram:
                    return _icons[IconFactoryType.RAMDisk];
                case DriveType.Removable:
                    return _icons[IconFactoryType.RemovableDisk];
                default:
                    return _icons[IconFactoryType.UnknownDrive];
            }
        }

        protected string infoToString( DriveInfo info )
        {
            string display = driveName( info.Name );
            try
            {
                // Reading a label can throw IOException, for example on a drive that is not ready.
                // The item then shows only its name; otherwise it reads like "C: [Data]".
                if( _volumeLabel )
                {
                    display += string.Format( " [{0}]", info.VolumeLabel );
                }
            }
            catch( IOException ) { }
            return display;
        }

        public override void Refresh()
        {
            // Every Refresh re-reads the drives, so added or removed drives appear, except during
            // the rebuild itself.
            if( !_initializing ) initDriveInfo();
            base.Refresh();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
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
