using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace System.Windows.Controls
{
    /// <summary>
    /// <see cref="DirListBox" /> provides same functionality as <see cref="ListBox" />.
    /// It is also display directories instead of <see cref="string" /> item. It also provides three property,
    /// <see cref="SelectedIndex" />, <see cref="SelectedItem" /> and <see cref="SelectedValue" />,
    /// to indicate current directory when you double click on the list, and triger an <see cref="Change" /> event.
    /// </summary>
    public partial class DirListBox
    {
        /// <summary>
        /// Event handler of <see cref="Change" /> event.
        /// </summary>
        public event EventHandler Change;

        /// <summary>
        /// Raise <see cref="Change" /> event.
        /// </summary>
        /// <param name="e">not used.</param>
        protected void OnChange( EventArgs e )
        {
            if ( Change != null )
            {
                Change( this, e );
            }
        }

        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public string this[int index]
        {
            get { return get_DirList( index ); }
        }

        /// <summary>
        /// Get content of list by index from <see cref="SelectedIndex" />.
        /// </summary>
        /// <param name="index">Index of item.</param>
        /// <returns>Content of the item.</returns>
        public string get_DirList( int index )
        {
            // An index outside the sub-directories gives an empty string; the rows are panels, so
            // the path is read from _dirs[index + _level].
            return index < 0 || index + _level >= _dirs.Count ? string.Empty : _dirs[index + _level];
        }

        /// <summary>
        /// Get count of elements in <see cref="Items" />.
        /// </summary>
        /// <remarks>
        /// One direcotry may have large amount of sub-directories.
        /// Return this instead of <see cref="ListBox.Count" />.
        /// </remarks>
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public int DirListCount
        {
            // Only the sub-directory rows are counted; the _level rows before them are the path
            // levels themselves.
            get { return base.Items.Count - _level; }
        }

        /*
         * Level of currnet directory.
         * It is useful to get current displaying directories by SelectedIndex :
         * `DirListBox[i]` equals `Items[i + _level]`;
         * `DirListBox.DirListIndex` equals `SelectedIndex - _level`;
         */
        protected int _level;

        /// <summary>
        /// Get or set index of selected item.
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public int DirListIndex
        {
            // Negative when the selection is on one of the path-level rows rather than on a
            // sub-directory.
            get { return this.SelectedIndex - _level; }
            set { this.SelectedIndex = _level + value; }
        }

        /// <summary>
        /// Used to store current directory.
        /// </summary>
        private string _path;

        /// <summary>
        /// Get or set current path.
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public string Path
        {
            get { return _path; }
            // The rows are rebuilt for the new directory, which is then selected among them.
            set { setPath( value ); refreshListBox(); selectCurrentDir(); }
        }

#pragma warning disable

        /// <summary>
        /// Hide <see cref="ListBox.SelectedItem" />.
        /// </summary>
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public new object SelectedItem
        {
            // Null when nothing is selected.
            get { return this.SelectedIndex < 0 ? null : _dirs[this.SelectedIndex].ToString(); }
        }

        /// <summary>
        /// Hide <see cref="ListBox.SelectedValue" />.
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public new object SelectedValue
        {
            get { return this.SelectedIndex < 0 ? null : _dirs[this.SelectedIndex].ToString(); }
        }

        /// <summary>
        /// Hide <see cref="ListBox.DisplayMemberPath" />.
        /// </summary>
        [Browsable( false )]
        public new string DisplayMemberPath
        {
            get { return string.Empty; }
            set { }
        }

        /// <summary>
        /// Hide <see cref="ListBox.ItemsSource" />.
        /// </summary>
        [Browsable( false )]
        public new System.Collections.IEnumerable ItemsSource
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Hide <see cref="ListBox.Items" />.
        /// </summary>
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public new object[] Items
        {
            // A copy of _dirs, so changes to the returned array do not reach the list.
            get { return _dirs.ToArray(); }
        }

        /// <summary>
        /// Hide <see cref="System.Windows.Controls.ListBox.SelectedValuePath" />.
        /// </summary>
        [Browsable( false )]
        public new string SelectedValuePath
        {
            get { return string.Empty; }
            set { }
        }

        /// <summary>
        /// Hide <see cref="System.Windows.Controls.ListBox.SelectionMode" />.
        /// </summary>
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public new SelectionMode SelectionMode
        {
            get { return SelectionMode.Single; }
            set { }
        }

#pragma warning restore

        /// <summary>
        /// Spacing of items.
        /// </summary>
        private readonly Thickness PANEL_MARGIN = new Thickness( 1 );

        /// <summary>
        /// Initiate component and display current working directory.
        /// </summary>
        public DirListBox()
        {
            InitializeComponent();

            initList();
            // initList has already set this same path, so this call returns early unless the
            // working directory changed in between.
            setPath( Environment.CurrentDirectory );
        }

        private void initList()
        {
            // _dirs must exist before setPath, which clears and fills it.
            _dirs = new List<string>();
            setPath( Environment.CurrentDirectory );
            refreshListBox();
        }

        protected override void OnMouseDoubleClick( MouseButtonEventArgs e )
        {
            // SelectedItem reads _dirs, so SelectedIndex is checked first to keep a -1 index out
            // of it.
            if ( SelectedIndex < 0 || SelectedItem == null )
            {
                return;
            }

            string content = _dirs[SelectedIndex];

            // Sets the current path before selecting, because selectCurrentDir looks for _path in
            // _dirs.
            setPath( content );

            selectCurrentDir();

            // Rebuilds the rows from the new _dirs while keeping the selected index.
            this.refreshListBox();

            base.OnMouseDoubleClick( e );
        }

        /// <summary>
        /// List directories as the path level.
        /// </summary>
        private List<string> _dirs;

        /// <summary>
        /// Hightlight current working directory.
        /// </summary>
        protected void selectCurrentDir()
        {
            for ( int i = 0; i < _dirs.Count; i++ )
            {
                // Ordinal string comparison: a path that differs only in case or in a trailing
                // separator is not matched and the selection stays as it was.
                if ( _dirs[i] == _path )
                {
                    this.SelectedIndex = i;
                    return;
                }
            }
        }

        /// <summary>
        /// Set current working directory.
        /// </summary>
        /// <param name="path">Path of directory.</param>
        /// <param name="force">Forcely refresh all directory list.</param>
        protected virtual void setPath( string path, bool force = false )
        {
            // The same path gives an early return unless force is true, so a plain call never
            // re-reads the sub-directories.
            if ( path == _path && force == false )
            {
                return;
            }

            // Row order is fixed: first each ancestor from parsePath, then the sub-directories.
            // _level counts the ancestor rows.
            _dirs.Clear();

            foreach ( string backtrack in parsePath( path ) )
            {
                _dirs.Add( backtrack );
            }

            try
            {
                // The trailing separator makes a bare drive such as "C:" list the drive root
                // rather than the drive's current directory.
                foreach ( string subdir in System.IO.Directory.GetDirectories( path + "\\" ) )
                {
                    _dirs.Add( subdir );
                }
            }
            catch ( System.IO.IOException ) { }
            catch ( UnauthorizedAccessException ) { }

            if ( path != _path )
            {
                // Equals the number of ancestor rows added above, because both split on the same
                // separator; "C:\a\b" gives 3.
                _level = getDirLevel( path );

                _path = path;

                // Change is raised after _level and _path are updated, so handlers reading Path
                // or DirListIndex see the new directory.
                OnChange( new EventArgs() );
            }
        }

        /// <summary>
        /// Strings array spliting source string with '\'.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        protected virtual string[] parsePath( string path )
        {
            string[] backtrack = path.Split( '\\' );
            // Each element is joined to the running prefix; "C:\a\b" becomes "C:", "C:\a",
            // "C:\a\b".
            for ( int i = 1; i < backtrack.Length; i++ )
            {
                backtrack[i] = string.Format(
                    "{0}\\{1}", backtrack[i - 1], backtrack[i] );
            }
            return backtrack;
        }

        /// <summary>
        /// Get last node of string splited by '\'.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        protected string parseDirName( string path )
        {
            // With no separator, LastIndexOf gives -1 and the increment gives 0, so the whole
            // string is returned.
            int last = path.LastIndexOf( '\\' );
            last++;
            return path.Substring( last, path.Length - last );
        }

        /// <summary>
        /// Get level of path.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        protected int getDirLevel( string path )
        {
            // A trailing separator adds an empty segment and counts as one extra level.
            return path.Split( '\\' ).Length;
        }

        protected void refreshListBox()
        {
            var cache = this.SelectedIndex;
            base.Items.Clear();

            foreach ( var path in _dirs )
            {
                int level = getDirLevel( path );
                StackPanel s = new StackPanel();
                Thickness m = PANEL_MARGIN;
                // Indent is 5 units per level; a path at level 3 gets a left margin of 1 + 15.
                m.Left += 5 * level;
                s.Orientation = Orientation.Horizontal;
                s.Margin = m;
                s.Children.Add( getDirImage( level ) );
                s.Children.Add( pathToTextBlock( path ) );
                base.Items.Add( s );
            }

            /*
             * This is not needed if Items with same orders, here is just to be sure.
             */
            this.SelectedIndex = cache;
        }

        /// <summary>
        /// Get image and set it as an Icon.
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        protected Image getDirImage( int level )
        {

            // The image has no Source, so the icon column shows nothing.
            return new Image();
        }

        protected TextBlock pathToTextBlock( string path )
        {
            return new TextBlock { Text = parseDirName( path ) };
        }
    }
}
