/*
 * Checks the MCI player's open, play, seek, stop, error reporting and release after close. It also
 * checks that repeated sleep mode calls report success and that a hot key combination can be held
 * by only one instance at a time.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using BradaRex;
using BradaRex.Media;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The library's calls into Windows, served here by the stand-in in stubs/win32.
    /// </summary>
    public class Win32CallTests
    {
        [Fact]
        public void MciPlayerPlaysSeeksStopsAndReportsAFileThatIsNotAudio()
        {
            MCIPlayer player = new MCIPlayer();
            // Length is in milliseconds, and it matches the 3000 ms of the generated file.
            Assert.True(player.Open(Media.Wave("mci", 3000)));
            Assert.Equal(3000, player.Length);
            Assert.True(player.Play());
            Thread.Sleep(300);
            // After a 300 ms sleep the position must be inside a generous range that allows for
            // timing jitter.
            Assert.InRange(player.Position, 200, 1500);
            player.Position = 2000;
            // Seeking while playing keeps playback going from the new point.
            Assert.InRange(player.Position, 2000, 2500);
            Assert.True(player.Stop());
            // Stop also rewinds to position 0.
            Assert.Equal(0, player.Position);
            Assert.True(player.Close());

            MCIPlayer other = new MCIPlayer();
            int error = 0;
            // The handler keeps the latest error id, so a later failed command overwrites it.
            other.Error += (s, id, msg) => error = id;
            Assert.False(other.Open(Media.NotAudio("mci-bad.wav")));
            Assert.NotEqual(0, error);
            // A command on a media that did not open is error 263, which the player describes.
            Assert.Equal(-1, other.Position);
            Assert.Equal(263, error);
        }

        /// <summary>
        /// NoInlining keeps the player's only strong reference in this method's frame. Inlined, the
        /// reference could stay alive in the test and keep IsAlive true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static WeakReference openedAndClosed()
        {
            MCIPlayer player = new MCIPlayer();
            Assert.True(player.Open(Media.Wave("mci-closed", 500)));
            Assert.True(player.Close());
            return new WeakReference(player);
        }

        [Fact]
        public void AClosedMciPlayerIsNotKeptByTheApplication()
        {
            WeakReference player = openedAndClosed();
            // The second collection frees what became unreachable only after the finalizers ran.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            Assert.False(player.IsAlive);
        }

        [Fact]
        public void SleepModeReportsThatTheStateWasSet()
        {
            Assert.True(WindowsSleepManager.ChangeSleepMode(true, false));
            // Setting the same state again must still report success.
            Assert.True(WindowsSleepManager.ChangeSleepMode(true, false));
            Assert.True(WindowsSleepManager.ChangeSleepMode());
        }

        [Fact]
        public void AHotKeyHeldByOneInstanceIsNotAvailableToAnother()
        {
            Control window = new Control();
            GlobalHotKey first = new GlobalHotKey(Keys.F9, ctrl: true, shift: true);
            GlobalHotKey second = new GlobalHotKey(Keys.F9, ctrl: true, shift: true);
            // Before anyone registers, the combination counts as available.
            Assert.True(second.Available);
            Assert.True(first.Register(window));
            Assert.True(first.Registered);
            // While first holds Ctrl+Shift+F9, second's registration fails, and second also
            // reports the combination as unavailable.
            Assert.False(second.Register(window));
            Assert.False(second.Available);
            first.Unregister();
            Assert.False(first.Registered);
            Assert.True(second.Register(window));
            // Unregistering at the end frees the combination for later tests.
            second.Unregister();
        }
    }
}
