/*
 * Tests the playlist panel and the main window by calling their private click handlers and reading
 * their private controls through Reach, then checking both the visible list and the shared
 * playlist and playback state. panelWith gives each list test a fresh setup. It resets the shared
 * kernel and empties the playlist, copies generated waves into a new folder, points the file list
 * at that folder and adds each file through the panel's own add handler. The later tests build a
 * full UI and change settings, check boxes or window state, then call Refresh before checking that
 * each change is still in place.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TalviBex;
using TalviBex.Controls;
using TalviBex.Playlists;
using Xunit;

namespace Tests
{
    public class PlayerPanelTests
    {
        /// <summary>
        /// Every test reads and changes this one shared Global instance, so each test first puts
        /// the state it depends on back into a known condition.
        /// </summary>
        private static readonly Global G = Global.Instance;

        /// <summary>
        /// Builds a panel whose playlist holds the named tracks in the order given, and leaves duo
        /// mode off, playback stopped, normal sequence and no loop.
        /// </summary>
        private static PlaylistPanel panelWith(params string[] names)
        {
            // These resets come before the playlist is cleared so that nothing left over from an
            // earlier test is still playing or looping when the list changes.
            G.Kernel.DuoMode = false;
            G.Kernel.Stop();
            G.Kernel.Sequence = TalviBex.Players.SequenceMode.Normal;
            G.Kernel.Loop = TalviBex.Players.LoopMode.NoLoop;
            G.Playlist.Clear();
            // A new folder named by a GUID in "N" form (32 hex digits, no hyphens) keeps each
            // call's files apart from those of earlier calls in the same media folder.
            string folder = Directory.CreateDirectory(Path.Combine(Media.Folder, Guid.NewGuid().ToString("N"))).FullName;
            foreach (string name in names)
                File.Copy(Media.Wave(name, 3000), Path.Combine(folder, name + ".wav"));
            PlaylistPanel panel = new PlaylistPanel();
            FileListBox files = Reach.Get<FileListBox>(panel, "filelist");
            files.Path = folder;
            foreach (string name in names)
            {
                // Clearing first leaves only one file selected when the add handler runs, so each
                // click adds exactly that file and the playlist keeps the order of names.
                files.ClearSelected();
                files.SelectedItem = name + ".wav";
                Reach.Call(panel, "addMediaButton_MouseClick", panel, null);
            }
            return panel;
        }

        /// <summary>
        /// Strips folder and ".wav" from each list item so assertions can compare bare names such
        /// as "a".
        /// </summary>
        private static string[] names(ListBox box)
        {
            return box.Items.Cast<string>().Select(Path.GetFileNameWithoutExtension).ToArray();
        }

        [Fact]
        public void MoveUpAndDownReorderTheListAndPlaybackFollows()
        {
            using (PlaylistPanel panel = panelWith("a", "b", "c"))
            {
                ListBox box = Reach.Get<ListBox>(panel, "playlist");
                Assert.Equal(3, G.Playlist.Count);
                G.PlaylistIndex = 2;
                box.SelectedIndex = 2;
                // With "c" playing and selected at index 2, moving it up gives a, c, b, and both
                // the selection and the playing index follow it to 1.
                Reach.Call(panel, "mediaMoveUpButton_MouseClick", panel, null);
                Assert.Equal(new[] { "a", "c", "b" }, names(box));
                // The list box and the playlist must hold the same path strings in the same order,
                // not just the same names.
                Assert.Equal(box.Items.Cast<string>(), Enumerable.Range(0, 3).Select(i => G.Playlist[i]));
                Assert.Equal(1, box.SelectedIndex);
                Assert.Equal(1, G.PlaylistIndex);

                Reach.Call(panel, "mediaMoveUpButton_MouseClick", panel, null);
                // The first click lifts "c" to the top. The second finds it already at index 0 and
                // changes nothing, so the order stays c, a, b.
                Reach.Call(panel, "mediaMoveUpButton_MouseClick", panel, null);
                Assert.Equal(new[] { "c", "a", "b" }, names(box));
                Assert.Equal(0, G.PlaylistIndex);
                Reach.Call(panel, "mediaMoveDownButton_MouseClick", panel, null);
                Assert.Equal(new[] { "a", "c", "b" }, names(box));
                Assert.Equal(1, G.PlaylistIndex);

                // Next plays the track that now follows.
                Assert.True(G.Kernel.LoadDefault());
                // Next must follow the new order: from "c" at index 1 it moves to "b" at index 2.
                Assert.True(G.Kernel.Next());
                Assert.Equal("b", Path.GetFileNameWithoutExtension(G.Playlist[G.PlaylistIndex]));
            }
        }

        [Fact]
        public void RemovingEntriesKeepsTheIndexOnThePlayingTrack()
        {
            using (PlaylistPanel panel = panelWith("b", "a", "c"))
            {
                ListBox box = Reach.Get<ListBox>(panel, "playlist");
                // "a" is playing at index 1 while "b", at index 0, is removed. The index must drop
                // to 0 so it still points at "a".
                G.PlaylistIndex = 1;
                box.SelectedIndex = 0;
                Reach.Call(panel, "removeMediaButton_MouseClick", panel, null);
                Assert.Equal(new[] { "a", "c" }, names(box));
                Assert.Equal("a", Path.GetFileNameWithoutExtension(G.Playlist[G.PlaylistIndex]));
                Assert.True(G.Kernel.LoadDefault());
                Assert.True(G.Kernel.Next());
                Assert.Equal("c", Path.GetFileNameWithoutExtension(G.Playlist[G.PlaylistIndex]));
            }
        }

        [Fact]
        public void PlaylistFilesHoldOnePathPerLine()
        {
            string file = Path.Combine(Media.Folder, "list.txt");
            Playlist list = new Playlist();
            list.Add(new[] { "/music/one.wav", "/music/two.wav" });
            GeneralPlaylistFormatter formatter = new GeneralPlaylistFormatter();
            // Save writes one path per line with nothing else, as the plain line comparison below
            // requires.
            Assert.True(list.Save(file, formatter));
            Assert.Equal(new[] { "/music/one.wav", "/music/two.wav" }, File.ReadAllLines(file));
            // The test expects a second Save onto a file that already exists to return false.
            Assert.False(list.Save(file, formatter));
            Playlist loaded = new Playlist();
            Assert.True(loaded.Load(file, formatter));
            // Loading the saved file must give back the same strings in the same order and no
            // extra entries.
            Assert.Equal(new[] { list[0], list[1] }, new[] { loaded[0], loaded[1] });
            Assert.Equal(2, loaded.Count);
        }

        [Fact]
        public void UntickedFormatsLeaveTheFileListAndStaySo()
        {
            // The mp3 is an empty file, because only its name's place in the file list is checked.
            File.WriteAllText(Path.Combine(Media.Folder, "song.mp3"), "");
            Media.Wave("song", 100);
            using (UI ui = new UI())
            {
                ui.Show();
                SettingPanel settings = Reach.Get<SettingPanel>(ui, "settingPanel");
                PlaylistPanel playlist = Reach.Get<PlaylistPanel>(ui, "playlistPanel");
                FileListBox files = Reach.Get<FileListBox>(playlist, "filelist");
                G.Setting.Folder = Media.Folder;
                ui.Refresh();
                Assert.Equal(Media.Folder, files.Path);
                Assert.Contains("song.wav", files);
                // Unticking the box must clear the AllowPCM setting at once, before any refresh.
                Reach.Get<CheckBox>(settings, "pcmFilter").Checked = false;
                Assert.False(G.Setting.AllowPCM);
                ui.Refresh();
                // After a refresh the box must still be unticked, the wav must be filtered out and
                // the mp3 must still be shown.
                Assert.False(Reach.Get<CheckBox>(settings, "pcmFilter").Checked);
                Assert.DoesNotContain("song.wav", files);
                Assert.Contains("song.mp3", files);
                Reach.Get<CheckBox>(settings, "pcmFilter").Checked = true;
                ui.Refresh();
                Assert.Contains("song.wav", files);
            }
        }

        [Fact]
        public void TheFolderChosenInTheBrowserStaysThroughARefresh()
        {
            using (UI ui = new UI())
            {
                ui.Show();
                PlaylistPanel playlist = Reach.Get<PlaylistPanel>(ui, "playlistPanel");
                DirListBox folders = Reach.Get<DirListBox>(playlist, "dirList");
                string inner = Directory.CreateDirectory(Path.Combine(Media.Folder, "inner")).FullName;
                // With RememberFolder on, the folder picked in the browser must survive a refresh
                // instead of being reset to the configured folder.
                G.Setting.RememberFolder = true;
                G.Setting.Folder = Media.Folder;
                ui.Refresh();
                folders.SelectedItem = inner;
                // Calls the protected double-click handler directly, as a real double-click would,
                // to enter the selected folder.
                Reach.Call(folders, "OnDoubleClick", EventArgs.Empty);
                ui.Refresh();
                Assert.Equal(inner, folders.Path);
                // Entering a folder in the directory list must also move the file list to it.
                Assert.Equal(inner, Reach.Get<FileListBox>(playlist, "filelist").Path);
                folders.Path = Media.Folder;
                ui.Refresh();
                Assert.Equal(Media.Folder, folders.Path);
            }
        }

        [Fact]
        public void MinimizingToTheTrayHidesTheWindowUntilTheIconIsClicked()
        {
            using (UI ui = new UI())
            {
                ui.Show();
                NotifyIcon tray = Reach.Get<NotifyIcon>(ui, "trayIcon");
                G.Setting.MinimizeToTray = false;
                ui.WindowState = FormWindowState.Minimized;
                // Media.Until polls the condition and returns true once it holds, so a state
                // change that arrives late still passes.
                Assert.True(Media.Until(() => ui.WindowState == FormWindowState.Minimized));
                // With tray minimizing off, a minimized window stays visible and no tray icon is
                // shown.
                Assert.True(ui.Visible);
                Assert.False(tray.Visible);
                ui.WindowState = FormWindowState.Normal;
                Assert.True(Media.Until(() => ui.WindowState == FormWindowState.Normal));

                G.Setting.MinimizeToTray = true;
                ui.WindowState = FormWindowState.Minimized;
                // With tray minimizing on, minimizing hides the window and shows the tray icon,
                // which must have an icon set.
                Assert.True(Media.Until(() => !ui.Visible));
                Assert.True(tray.Visible);
                Assert.NotNull(tray.Icon);
                // Simulates a single left click on the tray icon, which must restore the window
                // and hide the icon again.
                Reach.Call(ui, "trayIcon_MouseClick", tray, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Assert.True(Media.Until(() => ui.WindowState == FormWindowState.Normal));
                Assert.True(ui.Visible);
                Assert.False(tray.Visible);
                // The setting is switched back off so that later tests start with tray minimizing
                // disabled.
                G.Setting.MinimizeToTray = false;
            }
        }
    }
}
