/*
 * Drives the player through the shared Global.Instance. It checks that loop and sequence choices
 * survive a refresh and that shuffle order works forwards and backwards. It also checks duo play's
 * length and settings and that settings are written when the window closes. The kernel, playlist
 * and settings are shared by all tests, so each test resets them first (playlist) or puts them
 * back in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TalviBex;
using TalviBex.Controls;
using TalviBex.Players;
using TalviBex.Settings;
using Xunit;

namespace Tests
{
    public class PlayerModeTests
    {
        private static readonly Global G = Global.Instance;

        /// <summary>
        /// Leaves duo mode, stops playback, replaces the playlist with count silent tracks and
        /// selects the first one.
        /// </summary>
        private static string[] playlist(int count, int milliseconds)
        {
            PlaybackKernel kernel = G.Kernel;
            kernel.DuoMode = false;
            kernel.Stop();
            G.Playlist.Clear();
            string[] files = Enumerable.Range(0, count).Select(i => Media.Wave("track" + i, milliseconds)).ToArray();
            G.Playlist.Add(files);
            G.PlaylistIndex = 0;
            return files;
        }

        [Fact]
        public void LoopAndSequenceChoicesSurviveARefresh()
        {
            using (UI ui = new UI())
            {
                ui.Show();
                LoopMode loop = G.Kernel.Loop;
                SequenceMode sequence = G.Kernel.Sequence;
                // The private click handlers are called by name with null event arguments to
                // switch to the next loop and sequence mode.
                Reach.Call(ui, "loopSwitch_MouseClick", ui, null);
                Reach.Call(ui, "sequenceSwitch_MouseClick", ui, null);
                Assert.NotEqual(loop, G.Kernel.Loop);
                Assert.NotEqual(sequence, G.Kernel.Sequence);
                loop = G.Kernel.Loop;
                sequence = G.Kernel.Sequence;
                // After the refresh the kernel must keep the new modes, and the settings must
                // mirror them.
                ui.Refresh();
                Assert.Equal(loop, G.Kernel.Loop);
                Assert.Equal(sequence, G.Kernel.Sequence);
                Assert.Equal(loop, G.Setting.Loop);
                Assert.Equal(sequence, G.Setting.Sequence);
            }
        }

        [Fact]
        public void ShufflePlaysEachTrackOncePerRoundAndPreviousWalksBack()
        {
            string[] files = playlist(4, 3000);
            PlaybackKernel kernel = G.Kernel;
            kernel.Sequence = SequenceMode.Shuffle;
            kernel.Loop = LoopMode.NoLoop;
            Assert.True(kernel.LoadDefault());
            // Track 2 is selected after the load, so the shuffle round starts from it.
            G.PlaylistIndex = 2;
            var round = new List<int> { 2 };
            // With NoLoop, Next returns false once every track of the round has played. The round
            // therefore holds each index once, for example 2, 0, 3, 1.
            while (kernel.Next())
                round.Add(G.PlaylistIndex);
            Assert.Equal(new[] { 0, 1, 2, 3 }, round.OrderBy(i => i));
            Assert.Equal(files[round[3]], G.Playlist[G.PlaylistIndex]);

            // Previous walks back through the played history, so the reversed walk must repeat the
            // round.
            var back = new List<int> { G.PlaylistIndex };
            while (kernel.Previous())
                back.Add(G.PlaylistIndex);
            back.Reverse();
            Assert.Equal(round, back);

            kernel.Loop = LoopMode.Loop;
            // With Loop on, Previous from the round's first track wraps to the round's last track.
            // Four calls to Next must then give a fresh ordering of all four tracks.
            Assert.True(kernel.Previous());
            Assert.Equal(round[3], G.PlaylistIndex);
            var next = new List<int>();
            for (int i = 0; i < 4; i++)
            {
                Assert.True(kernel.Next());
                next.Add(G.PlaylistIndex);
            }
            Assert.Equal(new[] { 0, 1, 2, 3 }, next.OrderBy(i => i));
            // Puts the modes back for the other tests.
            kernel.Sequence = SequenceMode.Normal;
            kernel.Loop = LoopMode.NoLoop;
        }

        private static DuoPlayPanel duoPanel(string left, string right)
        {
            DuoPlayPanel panel = new DuoPlayPanel();
            G.DuoPlayConfig.Left.File = left;
            G.DuoPlayConfig.Right.File = right;
            G.DuoPlayConfig.Left.Skip = 0;
            G.DuoPlayConfig.Right.Skip = 0;
            // LoadSetting makes the panel read the files and the zero skips just written to the
            // shared duo configuration.
            panel.LoadSetting();
            return panel;
        }

        [Fact]
        public void DuoPlayTakesOnTheSettingsAndStopsAtThePairsLength()
        {
            playlist(1, 1000);
            PlaybackKernel kernel = G.Kernel;
            kernel.Volume = 0.6f;
            kernel.Balance = 0.2f;
            kernel.Speed = 1.5f;
            kernel.Loop = LoopMode.NoLoop;
            using (DuoPlayPanel panel = duoPanel(Media.Wave("left", 1200), Media.Wave("right", 2000)))
            {
                // Minimum takes the shorter track: min(1200, 2000) = 1200. A left skip of 400 then
                // gives 1200 - 400 = 800, which also shows in the length control.
                Reach.Get<ComboBox>(panel, "lengthMode").SelectedIndex = (int)DuoPlayLengthMode.Minimum;
                Assert.Equal(1200, G.DuoPlayConfig.Length);
                Reach.Get<NumericUpDown>(panel, "leftSkip").Value = 400;
                Assert.Equal(800, G.DuoPlayConfig.Length);
                Assert.Equal(800, Reach.Get<NumericUpDown>(panel, "length").Value);

                // Turning duo mode on must keep the volume, balance and speed.
                kernel.DuoMode = true;
                Assert.Equal(0.6f, kernel.Volume);
                Assert.Equal(0.2f, kernel.Balance);
                Assert.Equal(1.5f, kernel.Speed);

                bool completed = false;
                EventHandler onCompleted = (s, e) => completed = true;
                kernel.PlaybackCompleted += onCompleted;
                try
                {
                    Assert.True(kernel.LoadDefault());
                    var watch = System.Diagnostics.Stopwatch.StartNew();
                    Assert.True(kernel.Play());
                    // Until pumps window messages while waiting, so completion can be signalled
                    // through the message loop.
                    Assert.True(Media.Until(() => completed));
                    // 800 ms of the pair at 1.5 times the speed, well before the right track's end.
                    Assert.InRange(watch.ElapsedMilliseconds, 400, 1000);

                    // Custom length 300 at 1.5 times the speed is about 200 ms, inside the range
                    // below.
                    Reach.Get<ComboBox>(panel, "lengthMode").SelectedIndex = (int)DuoPlayLengthMode.Custom;
                    Reach.Get<NumericUpDown>(panel, "length").Value = 300;
                    Assert.Equal(300, G.DuoPlayConfig.Length);
                    completed = false;
                    watch.Restart();
                    Assert.True(kernel.Play());
                    Assert.True(Media.Until(() => completed));
                    Assert.InRange(watch.ElapsedMilliseconds, 100, 500);
                }
                finally
                {
                    // The handler is removed and duo mode turned off in finally, so a failure does
                    // not leak into later tests.
                    kernel.PlaybackCompleted -= onCompleted;
                    kernel.DuoMode = false;
                }
                Assert.Equal(0.6f, kernel.Volume);
                Assert.Equal(1.5f, kernel.Speed);
            }
        }

        [Fact]
        public void SettingsAreStoredWhenTheMainWindowCloses()
        {
            string old = Environment.CurrentDirectory;
            // Runs with the current directory on a fresh folder and the portable option ticked.
            // Closing the window must then write settings that Setting.LoadFromFile reads back.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Media.Folder, "portable")).FullName;
            try
            {
                using (UI ui = new UI())
                {
                    ui.Show();
                    Reach.Get<CheckBox>(Reach.Get<SettingPanel>(ui, "settingPanel"), "portableSetting").Checked = true;
                    G.Kernel.Volume = 0.25f;
                    Reach.Call(ui, "loopSwitch_MouseClick", ui, null);
                    ui.Close();
                }
                Setting stored = Setting.LoadFromFile();
                Assert.NotNull(stored);
                // The stored volume is read through the Volumn property.
                Assert.Equal(0.25f, stored.Volumn);
                Assert.Equal(G.Kernel.Loop, stored.Loop);
            }
            finally
            {
                // Turns off portable mode and restores the directory for the other tests.
                G.Setting.Portable = false;
                Environment.CurrentDirectory = old;
            }
        }
    }
}
