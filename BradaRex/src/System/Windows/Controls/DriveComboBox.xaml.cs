/*
 * Shows the machine's drives in a combo box; each item is a horizontal panel holding an image and
 * a text block with the drive letter and, optionally, the volume label. The _drives list and the
 * combo box items are built in the same order, so SelectedIndex indexes both. Drive, SelectedItem,
 * SelectedValue and Text all read from _drives through that index. On construction the list is
 * filled once and the drive of the working directory is selected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace System.Windows.Controls {
    /// <summary>
    /// Interaction logic for DriveComboBox.xaml
    /// </summary>
    public partial class DriveComboBox : ComboBox {
        /// <summary>
        /// Runs parallel to the combo box items and is refilled only by initDrives.
        /// </summary>
        private List<DriveInfo> _drives;
        private bool _volumeLabel = true;
        private readonly Thickness PANEL_MARGIN = new Thickness(1);

        /// <summary>
        /// Select a drive.
        /// </summary>
        public DriveComboBox() {
            InitializeComponent();
            initDrives();
        }
        /// <summary>
        /// Initialization drives item.
        /// </summary>
        protected void initDrives() {
            base.Items.Clear();
            _drives = new List<DriveInfo>();
            foreach (DriveInfo info in DriveInfo.GetDrives()) {
                _drives.Add(info);
            }
            refreshComboBox();
            // After the list is filled, the drive of the current working directory is preselected;
            // a working directory on no drive, such as a network share, leaves none selected.
            try {
                Drive = Environment.CurrentDirectory;
            }
            catch (ArgumentException) { }
        }
        /// <summary>
        /// Reset and apply items
        /// </summary>
        protected void refreshComboBox() {
            // Clearing the items drops the selection, so the index is saved and restored; it stays
            // valid because _drives does not change here.
            int index = SelectedIndex;
            base.Items.Clear();
            foreach (DriveInfo drive in _drives) {
                StackPanel panel = new StackPanel();
                panel.Orientation = Orientation.Horizontal;
                panel.Margin = PANEL_MARGIN;
                panel.Children.Add(typeToImage(drive.DriveType));
                panel.Children.Add(infoToTextBlock(drive));
                base.Items.Add(panel);
            }
            SelectedIndex = index;
        }
        /// <summary>
        /// Create the image for the drive type.
        /// </summary>
        /// <param name="type">
        /// The drive type.
        /// </param>
        protected Image typeToImage(DriveType type) {
            return new Image();
        }
        /// <summary>
        /// Drive information to text block.
        /// </summary>
        /// <param name="info">
        /// Drive information.
        /// </param>
        protected TextBlock infoToTextBlock(DriveInfo info) {
            TextBlock result = new TextBlock();
            // A name such as C:\ is cut to C:, and with labels on it becomes, for example, C:
            // [Data].
            result.Text = info.Name.Substring(0, 2);
            // Reading VolumeLabel throws IOException for a drive that is not ready, such as an
            // empty optical drive; that item then shows the letter alone.
            try {
                if (_volumeLabel)
                    result.Text += string.Format(" [{0}]", info.VolumeLabel);
            }
            catch (IOException) { /* Volume not found! */ }
            return result;
        }

        /// <summary>
        /// Drive item shows volume label or not.
        /// </summary>
        [Category("Appearance")]
        [Description("Get or set the drive item should shows volume label or not.")]
        public bool VolumeLabel {
            get { return _volumeLabel; }
            set {
                // Setting the flag rebuilds every item so that the text blocks are regenerated.
                _volumeLabel = value;
                refreshComboBox();
            }
        }
        /// <summary>
        /// Selected Drive.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Drive {
            get {
                if (SelectedIndex < 0) return string.Empty;
                // Returns the letter and colon, for example D: for D:\, and an empty string when
                // nothing is selected.
                return _drives[SelectedIndex].Name.Substring(0, 2);
            }
            set {
                // Only the first character is compared, upper-cased, with each drive's first
                // character, so d, d: and d:\folder all select drive D:. A letter with no matching
                // drive throws ArgumentException.
                if (value.Length == 0) {
                    throw new ArgumentNullException("Drive should not be empty.");
                }
                for (int i = 0 ; i < _drives.Count ; ++i) {
                    if (_drives[i].Name.Substring(0, 1) == value.Substring(0, 1).ToUpper()) {
                        SelectedIndex = i;
                        return;
                    }
                }
                throw new ArgumentException("Drive not exist.");
            }
        }

        /// <summary>
        /// This and the members below are declared without override. They replace the base members
        /// only when the control is reached through a DriveComboBox reference; through a ComboBox
        /// reference the base members apply.
        /// </summary>
        [Browsable(false)]
        public string DisplayMemberPath {
            get { return string.Empty; }
            set { /* Empty */ }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedItem {
            // DriveInfo.ToString gives the drive name with its trailing separator, such as C:\,
            // whereas Drive drops the separator.
            get { return SelectedIndex < 0 ? null : _drives[SelectedIndex].ToString(); }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedValue {
            get { return SelectedIndex < 0 ? null : _drives[SelectedIndex].ToString(); }
        }
        [Browsable(false)]
        public IEnumerable ItemsSource {
            get { return null; }
            set { /* Empty */ }
        }
        [Browsable(false)]
        public bool IsEditable {
            get { return true; }
            set { /* Empty */ }
        }
        [Browsable(false)]
        public bool IsReadOnly {
            get { return true; }
            set { /* Empty */ }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        new public Object[] Items {
            // Returns the DriveInfo objects, not the panels held in the base Items.
            get { return _drives.ToArray(); }
        }
        [Browsable(false)]
        public string SelectedValuePath {
            get { return string.Empty; }
            set { /* Empty */ }
        }
        [Browsable(false)]
        public string Text {
            get { return Drive; }
        }
    }
}
