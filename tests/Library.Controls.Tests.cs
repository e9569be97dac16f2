using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BradaRex.Mathematical.SpaceModels;
using BradaRex.UserControl;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests of the analog controls' scales, snapping and drawing.
    /// </summary>
    public class AnalogControlTests
    {
        /// <summary>
        /// Showing the control on a form gives it a window handle and a layout before it is drawn
        /// or compared.
        /// </summary>
        private static T onForm<T>(T control) where T : Control
        {
            Form form = new Form();
            form.Controls.Add(control);
            form.Show();
            return control;
        }

        /// <summary>
        /// Captures the control at its current size. The caller owns the bitmap and disposes it.
        /// </summary>
        internal static Bitmap picture(Control control)
        {
            Bitmap bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
            return bitmap;
        }

        [Fact]
        public void DefaultScaleMatchesTheDefaultRange()
        {
            // Every kind of control is checked, since any of them could start with a scale whose
            // bounds differ from its own Minimum and Maximum.
            foreach (AnalogControl control in new AnalogControl[] { new AnalogMeter(), new AnalogThrottle(), new TickBar(), new ThrottleQuadrant() })
            {
                // The control's bounds are cast to double to compare with the model's.
                Assert.Equal((double)control.Minimum, control.ValueSpaceModel.Minimum);
                Assert.Equal((double)control.Maximum, control.ValueSpaceModel.Maximum);
            }
        }

        [Fact]
        public void ANewMeterDrawsAsOneWhoseSurfaceIsSet()
        {
            AnalogMeter fresh = onForm(new AnalogMeter());
            AnalogMeter set = onForm(new AnalogMeter());
            // A meter whose surface is set to Degree60 must draw pixel for pixel like a new one.
            set.SurfaceDegree = AnalogMeterSurfaceDegree.Degree60;
            // Both meters show the same value, so only the surface setting can make the pictures
            // differ.
            fresh.Value = set.Value = 4;
            using (Bitmap a = picture(fresh))
            using (Bitmap b = picture(set))
            {
                var differing = from x in Enumerable.Range(0, a.Width) from y in Enumerable.Range(0, a.Height) where a.GetPixel(x, y) != b.GetPixel(x, y) select x;
                Assert.Empty(differing);
            }
        }

        [Fact]
        public void SnappingRaisesValueChangedOncePerChange()
        {
            // ValueAlign 1 snaps to whole numbers, so 2.3 becomes 2.
            AnalogThrottle throttle = new AnalogThrottle { ValueAlign = 1 };
            TickBar tick = new TickBar { ValueAlign = 1 };
            ThrottleQuadrant quadrant = new ThrottleQuadrant { ValueAlign = 1 };
            foreach (AnalogControl control in new AnalogControl[] { throttle, tick, quadrant })
            {
                var raised = new List<decimal>();
                control.ValueChanged += v => raised.Add(v);
                control.Value = 2.3m;
                Assert.Equal(2m, control.Value);
                Assert.Equal(new[] { 2m }, raised);
                // 2.2 also snaps to 2, the current value, so no second event may be raised.
                control.Value = 2.2m;
                Assert.Equal(new[] { 2m }, raised);
            }
        }

        [Fact]
        public void ScaleBoundsCanBeSetInAnyRange()
        {
            // The model takes (minimum, maximum). Negative ranges are allowed, and a reversed pair
            // throws.
            Assert.Equal(10, new LinearSpaceModel(10d, 20d).Minimum);
            Assert.Equal(-50, new LinearSpaceModel(-100d, -50d).Maximum);
            Assert.Throws<ArgumentOutOfRangeException>(() => new LinearSpaceModel(20d, 10d));

            TickBar bar = new TickBar();
            bar.Minimum = -100;
            bar.Maximum = -50;
            // A model assigned after the bounds takes on the control's bounds rather than its own.
            bar.ValueSpaceModel = new LogarithmicSpaceModel();
            Assert.Equal(-100, bar.ValueSpaceModel.Minimum);
            Assert.Equal(-50, bar.ValueSpaceModel.Maximum);
            // Maximum is raised before Minimum, so Minimum 20 never exceeds the maximum at any
            // step (-50 goes to 30 first, then -100 to 20).
            bar.Maximum = 30;
            bar.Minimum = 20;
            // The model's own range of -100 to -50 gives way to the control's 20 to 30.
            bar.ValueSpaceModel = new LinearSpaceModel(-100d, -50d);
            Assert.Equal(20, bar.ValueSpaceModel.Minimum);
        }

        [Fact]
        public void ExponentialScaleIsTheInverseOfTheLogarithmicOne()
        {
            var exponential = new ExponentialSpaceModel(0d, 100d);
            var logarithmic = new LogarithmicSpaceModel(0d, 100d);
            // Over a span of 100, both ends map to themselves. The middle goes to 8–10 on the
            // exponential scale and 84–86 on the logarithmic one, and each undoes the other to 6
            // decimal places.
            Assert.Equal(0, exponential.GetValueInSpace(0, 100), 6);
            Assert.Equal(100, exponential.GetValueInSpace(100, 100), 6);
            Assert.InRange(exponential.GetValueInSpace(50, 100), 8, 10);
            Assert.InRange(logarithmic.GetValueInSpace(50, 100), 84, 86);
            Assert.Equal(50, exponential.GetValueInSpace(logarithmic.GetValueInSpace(50, 100), 100), 6);
            // AskValueBySpace must invert GetValueInSpace.
            Assert.Equal(7.5, exponential.AskValueBySpace(exponential.GetValueInSpace(7.5, 100), 100), 6);
        }
    }

    public class DisplayControlTests
    {
        [Fact]
        public void LedScreensRefuseCountsBelowOne()
        {
            DecimalLEDScreen digits = new DecimalLEDScreen();
            // Zero and negative counts throw, and a positive count is kept as given.
            Assert.Throws<ArgumentOutOfRangeException>(() => digits.CountOfDigits = 0);
            digits.CountOfDigits = 6;
            Assert.Equal(6, digits.CountOfDigits);
            CharacterLEDScreen characters = new CharacterLEDScreen();
            Assert.Throws<ArgumentOutOfRangeException>(() => characters.CountOfCharacters = -1);
        }

        [Fact]
        public void ProgressBarsRepaintOnIncrementAndStep()
        {
            Form form = new Form();
            CircleProgressBar circle = new CircleProgressBar();
            RingProgressBar ring = new RingProgressBar();
            form.Controls.Add(circle);
            form.Controls.Add(ring);
            form.Show();
            // Pending paints are handled before the counters are hooked, so the counts start from
            // the calls under test.
            Application.DoEvents();
            foreach (Control bar in new Control[] { circle, ring })
            {
                int painted = 0;
                bar.Paint += (s, e) => painted++;
                // The two bars are called through dynamic because Increment, PerformStep and Step
                // are shared only by name here.
                dynamic progress = bar;
                progress.Increment(5);
                // Each call must repaint at once. A deferred repaint would leave the count at
                // zero, because no messages are pumped between the call and the check.
                Assert.Equal(1, painted);
                progress.PerformStep();
                Assert.Equal(2, painted);
            }
            // The bar starts at 0, so after Increment(5) and one PerformStep the value is 5 +
            // Step.
            Assert.Equal(5 + circle.Step, circle.Value);
            form.Close();
        }

        [Fact]
        public void ADisposedMarqueeBarStopsItsTimer()
        {
            foreach (Control bar in new Control[] { new CircleProgressBar(), new RingProgressBar() })
            {
                ((dynamic)bar).Style = ProgressBarStyle.Marquee;
                // Reads the private timer. Marquee style must start it, and Dispose must stop it,
                // so it does not fire on a disposed control.
                System.Timers.Timer timer = Reach.Get<System.Timers.Timer>(bar, "_timer");
                Assert.True(timer.Enabled);
                bar.Dispose();
                Assert.False(timer.Enabled);
            }
        }

        [Fact]
        public void HotKeyNamesFollowFormatConnectorAndLength()
        {
            GlobalHotKey key = new GlobalHotKey(Keys.K, alt: true, ctrl: true);
            // With no format, the held modifiers are joined with " + " before the key.
            Assert.Equal("Alt + Ctrl + K", key.ToString());
            // The order of the letters in the format sets the order of the names. W and S are left
            // out because those modifiers are not held, and the last argument selects the long
            // names.
            Assert.Equal("Control-Alternate-K", key.ToString("WSCA", "-", true));
            Assert.Equal("Ctrl+Alt+K", key.ToString("csaw", "+"));
            // A two-letter format such as "AC" throws.
            Assert.Throws<FormatException>(() => key.ToString("AC", "+"));
        }

        [Fact]
        public void ExcludingAControlAfterTheBaseWindowStopsPaintingOnIt()
        {
            Form form = new Form();
            Panel panel = new Panel { Size = new Size(50, 50) };
            form.Controls.Add(panel);
            form.Show();
            DrawableSurface surface = new DrawableSurface();
            // Once a base window is set, the surface's Paint is raised with the painted child as
            // the sender.
            surface.BaseWindow = form;
            var painted = new List<object>();
            surface.Paint += (s, e) => painted.Add(s);
            panel.Refresh();
            Assert.Contains(panel, painted);
            // An excluded child no longer raises Paint, and including it again restores it.
            surface.SetExclude(panel, true);
            painted.Clear();
            panel.Refresh();
            Assert.DoesNotContain(panel, painted);
            surface.SetExclude(panel, false);
            panel.Refresh();
            Assert.Contains(panel, painted);
            form.Close();
        }

        [Fact]
        public void AControlUnderASurfaceDrawsItsOwnContentInPlace()
        {
            Form form = new Form();
            // The bar is 120 by 30 at value 100. Row 15 is its vertical middle and is sampled
            // every 10 pixels.
            ColorBar bar = new ColorBar { Location = new Point(40, 30), Size = new Size(120, 30), Value = 100 };
            form.Controls.Add(bar);
            form.Show();
            Bitmap alone = AnalogControlTests.picture(bar);
            DrawableSurface surface = new DrawableSurface();
            surface.BaseWindow = form;
            // The empty handler still subscribes, so the surface is active while the bar is drawn.
            surface.Paint += (s, e) => { };
            Bitmap underSurface = AnalogControlTests.picture(bar);
            for (int x = 0; x < bar.Width; x += 10)
                Assert.Equal(alone.GetPixel(x, 15), underSurface.GetPixel(x, 15));
            form.Close();
        }
    }

    public class FileBrowserTests
    {
        /// <summary>
        /// One uniquely named temporary folder is shared by all the tests in this class.
        /// </summary>
        private static readonly string Root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "browser-" + Guid.NewGuid().ToString("N"))).FullName;

        [Fact]
        public void DirListIndexesItsSubfoldersAndReportsTheNewPath()
        {
            string root = Directory.CreateDirectory(Path.Combine(Root, "dirs")).FullName;
            Directory.CreateDirectory(Path.Combine(root, "one"));
            Directory.CreateDirectory(Path.Combine(root, "two"));
            DirListBox dirs = new DirListBox();
            dirs.Path = root;
            Assert.Equal(2, dirs.DirListCount);
            // The order of the entries is not assumed, so the names are sorted before comparing.
            Assert.Equal(new[] { "one", "two" }, new[] { dirs[0], dirs[1] }.Select(Path.GetFileName).OrderBy(n => n));
            // An index out of range, above or below, gives an empty string, with or without a
            // selection.
            Assert.Equal("", dirs[5]);
            Assert.Equal("", dirs[-1]);
            dirs.SelectedIndex = 0;
            Assert.Equal("", dirs[5]);

            string seen = null;
            dirs.Change += (s, e) => seen = dirs.Path;
            dirs.Path = Path.Combine(root, "one");
            Assert.Equal(Path.Combine(root, "one"), seen);
            // After moving into "one", the list holds one entry per part of the root path plus the
            // new folder. For example, C:\Temp\browser-x\dirs splits into 4 parts, giving 5 items.
            Assert.Equal(root.Split(Path.DirectorySeparatorChar).Length + 1, ((ListBox)dirs).Items.Count);
        }

        [Fact]
        public void FileListMatchesNamesAndRaisesItsEvents()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Root, "files")).FullName;
            foreach (string name in new[] { "alpha.txt", "apple.log", "beta.txt" })
                File.WriteAllText(Path.Combine(folder, name), name);
            FileListBox files = new FileListBox();
            int paths = 0, patterns = 0;
            files.PathChange += (s, e) => paths++;
            files.PatternChange += (s, e) => patterns++;
            files.Path = folder;
            // Setting the path raises PathChange exactly once.
            Assert.Equal(1, paths);
            // The list enumerates bare file names, not full paths.
            Assert.Equal(new[] { "alpha.txt", "apple.log", "beta.txt" }, files.OrderBy(n => n));
            // "a*" matches names that begin with a. A semicolon separates several patterns, and
            // the result is their union.
            files.Pattern = "a*";
            Assert.Equal(1, patterns);
            Assert.Equal(new[] { "alpha.txt", "apple.log" }, files.OrderBy(n => n));
            files.Pattern = "*.txt;*.log";
            Assert.Equal(3, files.Count());
        }

        [Fact]
        public void DriveListChoosesTheDriveOfAPathAndKeepsItOnRefresh()
        {
            DriveComboBox drives = new DriveComboBox();
            string root = Path.GetPathRoot(Root);
            drives.Drive = Root;
            // A root such as "C:\" is reported without its trailing separator, and a one-character
            // root such as "/" is kept as is. Refresh must keep the chosen drive.
            Assert.Equal(root.Length > 1 ? root.TrimEnd(Path.DirectorySeparatorChar) : root, drives.Drive);
            drives.Refresh();
            Assert.Equal(root.Length > 1 ? root.TrimEnd(Path.DirectorySeparatorChar) : root, drives.Drive);
        }
    }
}
