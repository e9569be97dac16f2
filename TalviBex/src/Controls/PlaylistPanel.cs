/*
 * Connects a drive, folder and file browser to a playlist box and keeps that box in step with the
 * shared playlist object `_list`. Drive and folder changes flow down to the file list, and the
 * chosen folder is written to the settings. The add, remove and move handlers change the list box
 * and `_list` at the same index, so both must keep the same order. Removing and moving entries
 * also adjust the global playing index. `ApplyColor`, `LoadSetting` and `SaveSetting` are called
 * from outside through `ISubPanel`.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BradaRex;
using TalviBex.Colors;

namespace TalviBex.Controls
{
	public partial class PlaylistPanel : UserControl, ISubPanel
	{
		/// <summary>
		/// Alpha of each button's background colour: 192 of 255, about three quarters opaque.
		/// </summary>
		private const int ALPHA = 192;

		/// <summary>
		/// Static initialisers run before any instance field initialiser, so the fields below can
		/// read from `_g`.
		/// </summary>
		private static Global _g = Global.Instance;

		private Coloration _color = _g.Coloration;
		private Settings.Setting _setting = _g.Setting;
		private Playlists.Playlist _list = _g.Playlist;

		/// <summary>
		/// One font is created per panel and shared by every button, replacing the designer's
		/// Tahoma.
		/// </summary>
		private Font _dingbat = _g.DingbatFontGenerator.CreateFont(13, FontStyle.Regular);
		private Control[] _UILists;
		private JMButton[] _buttons;

		public PlaylistPanel()
		{
			InitializeComponent();

			// These arrays hold the designer's controls, so they must be built after
			// `InitializeComponent`. `applyFont` reads `_buttons`, so it must come after
			// `initControlArray`.
			this.initControlArray();
			this.applyFont();
		}

		private void initControlArray()
		{
			this._UILists = new Control[] { this.driveList, this.dirList, this.filelist, this.playlist };
			this._buttons = new JMButton[] { this.addMediaButton, this.addAllMediaButton, this.removeMediaButton, this.removeAllMediaButton, this.mediaMoveUpButton, this.mediaMoveDownButton };
		}

		private void applyFont()
		{
			foreach (JMButton button in this._buttons) {
				button.Font = _dingbat;
			}
		}

		private void driveList_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The chosen folder stays while its own drive is chosen again.
			if (this.dirList.Path.StartsWith(driveList.Drive, StringComparison.OrdinalIgnoreCase))
				return;
			// The folder list moves to the new drive first, and the file list then takes the
			// folder list's resulting path.
			this.dirList.Path = driveList.Drive;
			this.filelist.Path = dirList.Path;
		}

		private void driveList_SizeChanged(object sender, EventArgs e)
		{
			// Forces a repaint after a resize.
			this.driveList.Invalidate();
		}

		private void dirList_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.filelist.Path = dirList.Path;
		}

		private void dirList_Change(object sender, EventArgs e)
		{
			// The chosen folder is kept at once, so a refresh of the settings leaves it in place.
			this._setting.Folder = dirList.Path;
		}

		private void filelist_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left) {
				// The file name comes without a folder, so the list's current path is joined in
				// front of it.
				_g.Kernel.LoadAndPlay(Path.Combine(this.filelist.Path, this.filelist.FileName));
			}
		}

		private void playlist_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left) {
				// The clicked row becomes the shared playing index before the kernel loads and
				// plays.
				_g.PlaylistIndex = this.playlist.SelectedIndex;
				_g.Kernel.LoadDefault();
				_g.Kernel.Play();
			}
		}

		#region ISubPanel

		public void ApplyColor()
		{
			this.playlistLabel.ForeColor = this._color.PrimaryInDark;
			this.filelistLabel.ForeColor = this._color.PrimaryInDark;
			foreach (Control UI in this._UILists) {
				UI.BackColor = Color.White;
				UI.ForeColor = this._color.MixedInDark;
			}

			foreach (JMButton button in this._buttons) {
				// The same translucent colour is built for every button.
				Color c = Color.FromArgb(ALPHA, _color.MixedInBright);
				button.BackColor = c;
				button.ForeColor = this._color.MixedInMiddle;
				button.GlossColor = this._color.BrightTranslucentBackground;
			}
		}

		public void LoadSetting()
		{
			// The file list shows only the formats the settings allow.
			var patterns = new List<string>();
			if (this._setting.AllowPCM) patterns.Add("*.wav;*.pcm");
			if (this._setting.AllowMPEG) patterns.Add("*.mp2;*.mp3");
			if (this._setting.AllowMIDI) patterns.Add("*.mid;*.midi");
			if (this._setting.AllowWM) patterns.Add("*.wma");
			if (this._setting.AllowOGG) patterns.Add("*.ogg;*.oga");
			// Only the allowed formats are joined. For example, with only PCM and OGG allowed the
			// pattern becomes "*.wav;*.pcm;*.ogg;*.oga".
			this.filelist.Pattern = string.Join(";", patterns);

			string folder = this._setting.Folder;
			if (this._setting.RememberFolder && folder != string.Empty) {
				// Any exception, such as one from a folder that no longer exists, is swallowed.
				// The assignments after the failing one are then skipped.
				try {
					this.driveList.Drive = folder;
					this.dirList.Path = folder;
					this.filelist.Path = folder;
				}
				catch { }
			}
		}

		public void SaveSetting()
		{
			this._setting.Folder = this.dirList.Path;
		}

		#endregion

		private void addMediaButton_MouseClick(object sender, MouseEventArgs e)
		{
			if (this.filelist.SelectedItems.Count == 0) { return; }

			foreach (object item in this.filelist.SelectedItems) {
				// Each file goes into both the box and `_list` with the same full path, so their
				// indexes stay aligned.
				this.playlist.Items.Add(Path.Combine(this.filelist.Path, item.ToString()));
				this._list.Add(Path.Combine(this.filelist.Path, item.ToString()));
			}
		}

		private void addAllMediaButton_MouseClick(object sender, MouseEventArgs e)
		{
			foreach (string item in this.filelist) {
				this.playlist.Items.Add(Path.Combine(this.filelist.Path, item));
				this._list.Add(Path.Combine(this.filelist.Path, item));
			}
		}

		private void removeMediaButton_MouseClick(object sender, MouseEventArgs e)
		{
			int selectedItemCount = this.playlist.SelectedIndices.Count;
			// Rows are removed from the highest selected index down, so each removal leaves the
			// lower indices still to be removed unshifted.
			for(int i = selectedItemCount - 1; i >= 0; i--){
				int index = this.playlist.SelectedIndices[i];
				this._list.Remove(index, 1);
				this.playlist.Items.RemoveAt(index);
				// The index stays on the track that is playing.
				if (index < _g.PlaylistIndex) {
					// For example, with track 5 playing, removing row 2 moves the playing index to
					// 4.
					_g.PlaylistIndex--;
				}
			}
		}

		private void mediaMoveUpButton_MouseClick(object sender, MouseEventArgs e)
		{
			this.moveSelectedMedia(-1);
		}

		private void mediaMoveDownButton_MouseClick(object sender, MouseEventArgs e)
		{
			this.moveSelectedMedia(1);
		}

		/// <summary>
		/// Moves the selected entry one place in the box and in the playlist together; the
		/// selection and the playing track's index follow the entries.
		/// </summary>
		private void moveSelectedMedia(int offset)
		{
			int index = this.playlist.SelectedIndex;
			// Only the first selected row moves. If `_list` refuses the move, the box is left
			// unchanged, so the two never diverge.
			if (index < 0 || !this._list.Move(index, offset)) { return; }

			object item = this.playlist.Items[index];
			this.playlist.Items.RemoveAt(index);
			this.playlist.Items.Insert(index + offset, item);
			// The two rows swap places. For example, moving row 3 down while row 4 plays makes the
			// playing index 3.
			if (_g.PlaylistIndex == index) {
				_g.PlaylistIndex = index + offset;
			}
			else if (_g.PlaylistIndex == index + offset) {
				_g.PlaylistIndex = index;
			}
			// The selection is cleared and then set again, so only the moved row stays selected.
			this.playlist.ClearSelected();
			this.playlist.SelectedIndex = index + offset;
		}

		private void removeAllMediaButton_MouseClick(object sender, MouseEventArgs e)
		{
			// An empty playlist clears without a prompt.
			if (this.playlist.Items.Count == 0) { return; }

			switch (MessageBox.Show(
				"Playlist not saved, do you want to save it?",
				"Clear playlist",
				MessageBoxButtons.YesNoCancel,
				MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button3)) {
				case DialogResult.Cancel:
					return;
				case DialogResult.Yes:
					// The playlist is saved first; a cancelled save clears nothing.
					using (SaveFileDialog dialog = new SaveFileDialog()) {
						if (dialog.ShowDialog() != DialogResult.OK
							|| !this._list.Save(dialog.FileName, new Playlists.GeneralPlaylistFormatter(), true)) {
							return;
						}
					}
					// Clearing runs only after a successful save.
					goto default;
				// No clears the lists too; only Cancel leaves them untouched.
				default:
					this.playlist.Items.Clear();
					this._list.Clear();
					break;
			}
		}
	}
}
