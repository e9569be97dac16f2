/*
 * Tests playback by driving the shared kernel directly against short generated wave files:
 * loading, automatic advance, pause, seek, next, previous, stop, and failure on a file that is not
 * audio. usePlaylist puts the kernel into a stopped, non-looping, normal-order state and fills the
 * playlist starting at index 0. Tests that subscribe to kernel events remove their handlers in
 * finally, so the handlers do not remain on the shared kernel and fire during later tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BradaRex.Media;
using TalviBex;
using TalviBex.Players;
using Xunit;

namespace Tests
{
    public class PlayerTests
    {
        private static readonly Global G = Global.Instance;

        private static void usePlaylist(params string[] files)
        {
            PlaybackKernel kernel = G.Kernel;
            kernel.DuoMode = false;
            kernel.Stop();
            kernel.Loop = LoopMode.NoLoop;
            kernel.Sequence = SequenceMode.Normal;
            G.Playlist.Clear();
            G.Playlist.Add(files);
            G.PlaylistIndex = 0;
        }

        [Fact]
        public void MainWindowOpensWithLabelledButtonsAndIcon()
        {
            using (UI ui = new UI())
            {
                ui.Show();
                Application.DoEvents();
                // The play button's label must read "P", and the window must have an icon.
                Assert.Equal("P", Reach.Get<Control>(ui, "playButton").Text);
                Assert.NotNull(ui.Icon);
                // The window's private font must use the first family in the dingbat generator's
                // private font collection.
                System.Drawing.Font font = Reach.Get<System.Drawing.Font>(ui, "_dingfont");
                var fonts = Reach.Get<System.Drawing.Text.PrivateFontCollection>(G.DingbatFontGenerator, "_fonts");
                Assert.Equal(fonts.Families[0].Name, font.Name);
            }
        }

        [Fact]
        public void PlaylistPlaysOnIntoTheNextTrackAndStopsAtTheEnd()
        {
            string a = Media.Wave("a", 300), b = Media.Wave("b", 200);
            usePlaylist(a, b);
            PlaybackKernel kernel = G.Kernel;
            var loaded = new List<string>();
            bool completed = false;
            MessageHandler onLoaded = (s, m) => loaded.Add(m);
            EventHandler onCompleted = (s, e) => completed = true;
            kernel.MediaLoaded += onLoaded;
            kernel.PlaybackCompleted += onCompleted;
            try
            {
                Assert.True(kernel.LoadDefault());
                // A 300 ms wave gives a Length of 0.3, compared to 2 decimal places.
                Assert.Equal(0.3f, kernel.Length, 2);
                Assert.True(kernel.Play());
                Assert.Equal(PlayerStatus.Playing, kernel.Status);
                Assert.True(Media.Until(() => completed));
                // Distinct removes repeated load reports for the same path, so only the order a,
                // then b, is checked.
                Assert.Equal(new[] { a, b }, loaded.Distinct());
                // After the last track ends, the index stays on it (1) and the kernel reports
                // Stopped.
                Assert.Equal(1, G.PlaylistIndex);
                Assert.Equal(PlayerStatus.Stopped, kernel.Status);
            }
            finally
            {
                kernel.MediaLoaded -= onLoaded;
                kernel.PlaybackCompleted -= onCompleted;
            }
        }

        [Fact]
        public void PauseStopNextPreviousAndSeek()
        {
            string a = Media.Wave("a", 4000), b = Media.Wave("b", 4000);
            usePlaylist(a, b);
            PlaybackKernel kernel = G.Kernel;
            Assert.True(kernel.LoadDefault());
            // A seek before anything has read the length still lands.
            kernel.Position = 1.5f;
            // A seek made right after loading must read back as 1.5 to within one decimal place.
            Assert.Equal(1.5f, kernel.Position, 1);
            Assert.True(kernel.Play());
            Assert.True(kernel.Pause());
            float paused = kernel.Position;
            // The condition is never true, so this simply waits out its limit of 100 while the
            // player stays paused.
            Media.Until(() => false, 100);
            Assert.Equal(paused, kernel.Position);
            Assert.True(kernel.Play());
            Assert.True(Media.Until(() => kernel.Position > paused + 0.05f));

            Assert.True(kernel.Next());
            Assert.Equal(1, G.PlaylistIndex);
            Assert.Equal(PlayerStatus.Playing, kernel.Status);
            // With no loop, Next on the last track fails, and Previous then goes back to index 0
            // and keeps playing.
            Assert.False(kernel.Next());
            Assert.True(kernel.Previous());
            Assert.Equal(0, G.PlaylistIndex);
            Assert.Equal(PlayerStatus.Playing, kernel.Status);

            Assert.True(kernel.Stop());
            Assert.Equal(PlayerStatus.Stopped, kernel.Status);
            // Stop returns the position to zero.
            Assert.Equal(0f, kernel.Position);
        }

        [Fact]
        public void AFileThatIsNotAudioIsReportedWithoutAHang()
        {
            usePlaylist(Media.NotAudio("bad.wav"));
            PlaybackKernel kernel = G.Kernel;
            string error = null;
            PlayerErrorHandler onError = (s, id, msg) => error = msg;
            kernel.Error += onError;
            try
            {
                var watch = System.Diagnostics.Stopwatch.StartNew();
                Assert.False(kernel.LoadAndPlay(G.Playlist[0]));
                // Loading must fail within 3 seconds, report a message through the Error event and
                // leave the kernel with no media.
                Assert.True(watch.ElapsedMilliseconds < 3000);
                Assert.NotNull(error);
                Assert.Equal(PlayerStatus.NoMedia, kernel.Status);
            }
            finally
            {
                kernel.Error -= onError;
            }
        }
    }
}
