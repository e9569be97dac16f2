using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using BradaRex.Internal;

namespace System.Windows.Forms {
    /// <summary>
    /// Display directory.
    /// </summary>
    public class DirListBox : ListBox {
        /// <summary>
        /// Current level.
        /// </summary>
        protected int _level = 0;
        /// <summary>
        /// Open icon.
        /// </summary>
        protected Bitmap _open;
        /// <summary>
        /// Close icon.
        /// </summary>
        protected Bitmap _close;
        /// <summary>
        /// The value null means no path has been applied yet, so the first setPath always fills the
        /// list.
        /// </summary>
        private string _path = null;

        internal IconFactory _icon = new IconFactory();

        private IContainer components;

        /// <summary>
        /// Display directory.
        /// </summary>
        public DirListBox() {
            InitializeComponent();
            initStyle();
            initIcon();
            setPath(Environment.CurrentDirectory);
        }
        private void initStyle() {
            // Owner drawing with fixed-height rows is required so OnDrawItem can indent and draw
            // an icon on each row.
            base.ItemHeight = Font.Height + 2;
            base.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
        }
        private void initIcon() {
            // The icon size is the font size converted from points to screen pixels; a 9 pt font
            // at 96 DPI gives 12 px.
            _icon.Size = (int)(Font.SizeInPoints / 72 * Graphics.FromHwnd(IntPtr.Zero).DpiY);
            _open = _icon.GetBitmap(IconFactoryType.CircleFolderOpen);
            _close = _icon.GetBitmap(IconFactoryType.CircleFolderClose);
        }

        /// <summary>
        /// Get or set the font.
        /// </summary>
        [Description("Get or set the font.")]
        public override Font Font {
            get { return base.Font; }
            set {
                base.Font = value;
                // Icons are bitmaps baked from the font size and colors, so they are rebuilt
                // whenever any of these change.
                initIcon();
            }
        }
        /// <summary>
        /// Get or set the text color and icon bolder color.
        /// </summary>
        [Description("Get or set the text color and icon bolder color.")]
        public override Color ForeColor {
            get { return base.ForeColor; }
            set {
                base.ForeColor = value;
                _icon.BorderColor = value;
                initIcon();
            }
        }
        /// <summary>
        /// Get or set the background color and icon content color.
        /// </summary>
        [Description("Get or set the background color and icon content color.")]
        public override Color BackColor {
            get { return base.BackColor; }
            set {
                base.BackColor = value;
                _icon.ContentColor = value;
                initIcon();
            }
        }

        protected override void OnFontChanged(EventArgs e) {
            base.OnFontChanged(e);
            base.ItemHeight = Font.Height + 2;
        }

        /// <summary>
        /// Get directory by index. If index out of the range, return string.Empty.
        /// </summary>
        /// <param name="index">
        /// Target index.
        /// </param>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string this[int index] {
            get { return get_DirList(index); }
        }
        /// <summary>
        /// Get directory by index. If index out of the range, return string.Empty.
        /// </summary>
        /// <param name="index">
        /// Target index.
        /// </param>
        public string get_DirList(int index) {
            // Items are the chain of ancestor paths followed by the subdirectories; _level is the
            // number of ancestor entries. Index 0 here maps to the first subdirectory.
            if (index < 0 || index + _level >= base.Items.Count) return string.Empty;
            return base.Items[index + _level].ToString();
        }
        /// <summary>
        /// Amount of folders is the current directory.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int DirListCount {
            // Counts only subdirectories, excluding the ancestor chain.
            get { return base.Items.Count - _level; }
        }
        /// <summary>
        /// Get or set the selected index.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int DirListIndex {
            get {
                return SelectedIndex - _level;
            }
            set {
                SelectedIndex = _level + value;
            }
        }

        protected override void OnDoubleClick(EventArgs e) {
            // A double-click moves into the clicked path, whether it is an ancestor or a
            // subdirectory, then reselects the current directory.
            if (SelectedItem == null) return;
            string path = SelectedItem.ToString();
            setPath(path);
            selectCurrentDir();
            base.OnDoubleClick(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e) {
            if (e.Index < 0) return;
            Brush brush = new SolidBrush(ForeColor);
            Rectangle rect = e.Bounds;
            string path = base.Items[e.Index] as string;
            int dirLevel = getDirLevel(path);

            //Draw background
            e.DrawBackground();

            //Draw icon
            rect.Inflate(-2, -2);
            // The indent is half the font size per path depth, so deeper entries shift to the
            // right.
            rect.X += (int)(Font.Size / 2 * dirLevel);
            int ty = rect.Y;
            rect.Y += (rect.Height - _open.Height) / 2;
            // Entries at or above the current depth are ancestors (including the current folder)
            // and get the open icon; subdirectories get the closed icon.
            e.Graphics.DrawImageUnscaled(dirLevel <= _level ? _open : _close, rect);

            //Draw text
            rect.X += _open.Width + 2;
            rect.Y = ty;
            e.Graphics.DrawString(parseDirName(path), e.Font, brush, rect);

            //Draw focus rectangle
            e.DrawFocusRectangle();
        }

        #region Important Method
        /// <summary>
        /// This method will set <code>Path</code> properly.
        /// </summary>
        public override void Refresh() {
            // The force flag reloads the list even when the path has not changed, picking up
            // folders created or deleted on disk.
            setPath(_path, true);
            base.Refresh();
        }

        private EventHandler onChange;
        /// <summary>
        /// Occur when path changed.
        /// </summary>
        [Description("Occur when path changed.")]
        public event EventHandler Change {
            add { onChange += value; }
            remove { onChange -= value; }
        }
        protected void OnChange(EventArgs e) {
            if (onChange != null)
                onChange(this, e);
        }
        /// <summary>
        /// Use this method to auto select current directory.
        /// </summary>
        protected void selectCurrentDir() {
            foreach (string dir in base.Items) {
                if (dir == _path) {
                    SelectedItem = dir;
                    break;
                }
            }
        }

        /// <summary>
        /// Set or get current path.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Path {
            get { return _path; }
            set { setPath(value); }
        }
        /// <summary>
        /// Set items by path.
        /// </summary>
        protected virtual void setPath(string path, bool force = false) {
            // The list is rebuilt as the ancestor chain from parsePath followed by the direct
            // subdirectories of path.
            if (path == _path && !force) return;
            base.Items.Clear();
            foreach (string item in parsePath(path))
                base.Items.Add(item);
            try {
                // The trailing separator is added so a bare drive such as "C:" lists the drive
                // root instead of the drive's current directory.
                string sep = System.IO.Path.DirectorySeparatorChar.ToString();
                foreach (string item in Directory.GetDirectories(path.EndsWith(sep) ? path : path + sep)) {
                    base.Items.Add(item);
                }
            }
            catch (IOException) { /* Invalid path! */ }
            catch (UnauthorizedAccessException) { /* Administrator's right required! */ }

            // The Change event fires after _level and _path are updated, so handlers see the new
            // Path.
            if (path != _path) {
                _level = getDirLevel(path);
                _path = path;
                OnChange(new EventArgs());
            }
        }
        /// <summary>
        /// Parse path to tokens.
        /// </summary>
        /// <param name="path">
        /// Object path.
        /// </param>
        protected virtual string[] parsePath(string path) {
            // Each token is the prefix path up to that segment: "C:\a\b" gives "C:", "C:\a",
            // "C:\a\b"; "/a/b" gives "/", "/a", "/a/b".
            char sep = System.IO.Path.DirectorySeparatorChar;
            string[] list = path.TrimEnd(sep).Split(sep);
            for (int i = 1; i < list.Length; ++i) {
                list[i] = list[i - 1] + sep + list[i];
            }
            if (list[0].Length == 0) list[0] = sep.ToString();
            return list;
        }
        /// <summary>
        /// parse full-path into directory's name.
        /// </summary>
        /// <param name="path">
        /// The target.
        /// </param>
        protected string parseDirName(string path) {
            if (path.Length == 1) return path;
            int pos = path.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            ++pos;
            return path.Substring(pos, path.Length - pos);
        }

        /// <summary>
        /// Get level of the directory.
        /// </summary>
        /// <param name="path">
        /// The directory.
        /// </param>
        protected int getDirLevel(string path) {
            // The depth equals the number of separated segments: "C:\a\b" gives 3, and "C:" or
            // "/" gives 1.
            char sep = System.IO.Path.DirectorySeparatorChar;
            return path.TrimEnd(sep).Split(sep).Length;
        }
        #endregion Important Method

        [Browsable(false)]
        public object DataSource {
            get { return null; }
            set { /* Empty */ }
        }
        [Browsable(false)]
        public string ValueMember {
            get { return string.Empty; }
            set { /* Empty */ }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ItemHeight {
            get { return Font.Height + 5; }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DrawMode DrawMode {
            get { return System.Windows.Forms.DrawMode.OwnerDrawFixed; }
            set { /* Empty */ }
        }
        [Browsable(false)]
        public int ColumnWidth {
            get { return base.ColumnWidth; }
            set { /* Disabled */ }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ObjectCollection Items {
            get { return new ObjectCollection(this); }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SelectionMode SelectionMode {
            get { return System.Windows.Forms.SelectionMode.One; }
            set { /* Empty */ }
        }
        [Browsable(false)]
        public bool Sorted {
            get { return false; }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            components = new Container();
        }
    }
}
