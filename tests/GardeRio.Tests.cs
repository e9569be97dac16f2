using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using BradaRex.Mathematical.SpaceModels;
using GardeRio;
using Xunit;

namespace Tests
{
    public class GardeRioTests
    {
        [Fact]
        public void MainUIOpensOneModalTestWindowPerClick()
        {
            using (MainUI main = new MainUI())
            {
                main.Show();
                // The buttons sit in the form's first child container, not on the form itself, and
                // exactly nine are expected there.
                Button[] buttons = main.Controls[0].Controls.OfType<Button>().ToArray();
                Assert.Equal(9, buttons.Length);
                Button pattern = buttons.Single(b => b.Text == "PatternTest");
                var opened = new System.Collections.Generic.List<Form>();
                var modal = new System.Collections.Generic.List<bool>();
                using (Timer timer = new Timer { Interval = 50 })
                {
                    // Runs inside the test window's modal loop: notes what is open and closes it.
                    timer.Tick += delegate
                    {
                        Form form = Application.OpenForms.OfType<PatternTest>().First();
                        // A count of one proves the window from the first click did not linger
                        // behind the second.
                        modal.Add(form.Modal && Application.OpenForms.OfType<PatternTest>().Count() == 1);
                        opened.Add(form);
                        form.Close();
                    };
                    timer.Start();
                    // PerformClick returns only after the tick has closed the dialog, so the
                    // second click starts with the first window already gone.
                    pattern.PerformClick();
                    pattern.PerformClick();
                }
                Assert.Equal(new[] { true, true }, modal);
                Assert.NotSame(opened[0], opened[1]);
                // Closing a form shown with ShowDialog does not dispose it, so this shows the
                // click handler disposes the window itself.
                Assert.True(opened[1].IsDisposed);
            }
        }

        [Fact]
        public void ColorBarFollowsTrackBarAndDirection()
        {
            using (ColorBarTest form = new ColorBarTest())
            {
                form.Show();
                Reach.Get<TrackBar>(form, "barValue").Value = 40;
                ComboBox style = Reach.Get<ComboBox>(form, "cmbStyle");
                ColorBar bar = Reach.Get<ColorBar>(form, "barColor");
                Assert.Equal(40, bar.Value);
                for (int i = 0; i < 4; i++)
                {
                    style.SelectedIndex = i;
                    Assert.Equal((Direction)i, bar.BarDirection);
                }
            }
        }

        [Fact]
        public void ColorationShadesChangeOnRandom()
        {
            using (ColorationTest form = new ColorationTest())
            {
                form.Show();
                BradaRex.Drawing.Coloration c = Reach.Get<BradaRex.Drawing.Coloration>(form, "coloration");
                Color before = c.ConvexShadow;
                // Up to five attempts, 20 ms apart, so one random repeat of the same shade does
                // not fail the test.
                for (int i = 0; i < 5 && c.ConvexShadow == before; i++)
                {
                    System.Threading.Thread.Sleep(20);
                    Reach.Call(form, "random_Click", form, EventArgs.Empty);
                }
                Assert.NotEqual(before, c.ConvexShadow);
                Assert.Equal(c.Primary, Reach.Get<Label>(form, "primary").BackColor);
            }
        }

        [Fact]
        public void DiceRollWithinOneToSix()
        {
            using (DiceTest form = new DiceTest())
            {
                form.Show();
                SixSidedDice dice = Reach.Get<SixSidedDice>(form, "dice1");
                var seen = new System.Collections.Generic.HashSet<int>();
                // With 200 rolls, the chance of missing some face is about 6 × (5/6)^200, roughly
                // 1e-15. Exact set equality also rejects anything outside 1 to 6.
                for (int i = 0; i < 200; i++)
                {
                    Reach.Call(form, "rollAll_Click", form, EventArgs.Empty);
                    seen.Add(dice.Value);
                }
                Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, seen.OrderBy(v => v));
            }
        }

        [Fact]
        public void DotMatrixDrawsAGridAfterInit()
        {
            using (DotMatrixTest form = new DotMatrixTest())
            {
                form.Show();
                Reach.Get<NumericUpDown>(form, "w").Value = 12;
                Reach.Get<NumericUpDown>(form, "h").Value = 16;
                Reach.Get<TextBox>(form, "c").Text = "H";
                // Generating before init must leave the output empty.
                Reach.Call(form, "generate_Click", form, EventArgs.Empty);
                Assert.Equal("", Reach.Get<TextBox>(form, "outputDot").Text);

                Reach.Call(form, "init_Click", form, EventArgs.Empty);
                Reach.Call(form, "generate_Click", form, EventArgs.Empty);
                // Blank lines are ignored; 12 × 16 means 16 rows of 12 cells, each cell a full dot
                // or a full-width space.
                string[] dots = Reach.Get<TextBox>(form, "outputDot").Lines.Where(l => l.Length > 0).ToArray();
                Assert.Equal(16, dots.Length);
                Assert.All(dots, l => Assert.Equal(12, l.Length));
                Assert.Contains(dots, l => l.Contains('●'));
                Assert.Contains(dots, l => l.Contains('　'));
                string[] shades = Reach.Get<TextBox>(form, "outputByte").Lines.Where(l => l.Length > 0).ToArray();
                Assert.Equal(16, shades.Length);
                Assert.Contains(shades, l => l.Trim().Length > 0);
            }
        }

        [Fact]
        public void PatternListsOnlyMatchingLines()
        {
            using (PatternTest form = new PatternTest())
            {
                form.Show();
                Reach.Get<TextBox>(form, "pattern").Text = "*.txt";
                // Both JIT settings must give the same three names in the same order, including
                // the upper-case one.
                foreach (bool jit in new[] { true, false })
                {
                    Reach.Get<CheckBox>(form, "jit").Checked = jit;
                    Reach.Call(form, "check_Click", form, EventArgs.Empty);
                    Assert.Equal(new[] { "File.txt", "FFile.txt", "FILE.TXT" }, Reach.Get<ListBox>(form, "output").Items.Cast<string>());
                }
            }
        }

        [Fact]
        public void PropertiesRoundTripInEachFormatPlainAndEncrypted()
        {
            string old = Environment.CurrentDirectory;
            // Saves go to relative file names, so each run gets a fresh directory; the finally
            // block restores the old one for other tests.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            try
            {
                using (PropertyTest form = new PropertyTest())
                {
                    form.Show();
                    TextBox doc = Reach.Get<TextBox>(form, "Doc");
                    NumericUpDown number = Reach.Get<NumericUpDown>(form, "Number");
                    CheckBox flag = Reach.Get<CheckBox>(form, "Flag");

                    // Loading before any save leaves the fields as they are.
                    doc.Text = "kept";
                    Reach.Call(form, "btnLoad_Click", form, EventArgs.Empty);
                    Reach.Call(form, "btnDecLoad_Click", form, EventArgs.Empty);
                    Assert.Equal("kept", doc.Text);

                    foreach (int format in new[] { 0, 2, 3 })
                    {
                        Reach.Get<ComboBox>(form, "cmbProperty").SelectedIndex = format;
                        foreach (string[] handlers in new[] { new[] { "btnSave_Click", "btnLoad_Click" }, new[] { "btnEncSave_Click", "btnDecLoad_Click" } })
                        {
                            // The text carries the format and handler name, so a file left from an
                            // earlier round cannot satisfy the load.
                            doc.Text = "text " + format + handlers[0];
                            // The fractional part must survive, e.g. format 3 stores 15.5.
                            number.Value = 12.5m + format;
                            flag.Checked = true;
                            Reach.Call(form, handlers[0], form, EventArgs.Empty);
                            // Clearing the fields first means only the load can bring the values
                            // back.
                            doc.Text = "";
                            number.Value = 0;
                            flag.Checked = false;
                            Reach.Call(form, handlers[1], form, EventArgs.Empty);
                            Assert.Equal("text " + format + handlers[0], doc.Text);
                            Assert.Equal(12.5m + format, number.Value);
                            Assert.True(flag.Checked);
                        }
                    }
                    // Only the last encrypted file is checked: it must not hold the plain text.
                    Assert.DoesNotContain("text", File.ReadAllText("TEST_OUTPUT.JSON.AES"));
                }
            }
            finally
            {
                Environment.CurrentDirectory = old;
            }
        }

        [Fact]
        public void RadarChartSwitchesAmongTheFourScaleModels()
        {
            using (RadarChartTest form = new RadarChartTest())
            {
                form.Show();
                ComboBox models = Reach.Get<ComboBox>(form, "comboBox2");
                RadarChart chart = Reach.Get<RadarChart>(form, "radarChart1");
                var expected = new[] { typeof(LinearSpaceModel), typeof(ExponentialSpaceModel), typeof(LogarithmicSpaceModel), typeof(SquareRootSpaceModel) };
                foreach (Type type in expected)
                {
                    // Text is the type name without "SpaceModel", e.g. "Logarithmic".
                    models.Text = type.Name.Replace("SpaceModel", "");
                    // The handler is called directly, so the check does not depend on whether
                    // setting Text raised the event.
                    Reach.Call(form, "comboBox2_SelectedIndexChanged", form, EventArgs.Empty);
                    Assert.IsType(type, chart.ValueSpaceModel);
                }
            }
        }

        [Fact]
        public void SmartButtonChangesImageOnHoverPressSwitchAndDisable()
        {
            using (SmartButtonTest form = new SmartButtonTest())
            {
                form.Show();
                SmartButton button = Reach.Get<SmartButton>(form, "smartButton1");
                Assert.Same(button.EnabledImage, button.Image);
                // The protected mouse handlers are invoked directly to stand in for real input.
                Reach.Call(button, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 5, 5, 0));
                Assert.Same(button.HoveringImage, button.Image);
                Reach.Call(button, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Assert.Same(button.PressingImage, button.Image);
                Reach.Call(button, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Reach.Call(button, "OnMouseLeave", EventArgs.Empty);
                Assert.Same(button.EnabledImage, button.Image);

                Reach.Call(form, "button2_Click", form, EventArgs.Empty);
                Assert.Same(button.SwitchedEnabledImage, button.Image);
                Reach.Call(form, "button1_Click", form, EventArgs.Empty);
                Assert.False(button.Enabled);
                Assert.Same(button.SwitchedDisabledImage, button.Image);
                // The switched set supplies its own disabled image, distinct from the normal one.
                Assert.NotSame(button.DisabledImage, button.SwitchedDisabledImage);
            }
        }

        [Fact]
        public void WebConfiguratorAsksForLoginAndItsCommandsChangeTheList()
        {
            // Not in a using block: closing a shown form disposes it, and the shutdown of the
            // listener after closing is what the end of the test checks.
            WebConfiguratorTest form = new WebConfiguratorTest();
            form.Show();
            var list = Reach.Get<System.Collections.Generic.List<int>>(form, "_list");
            Assert.Equal(100, list.Count);

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:59414/List%20Sample");
            request.Timeout = 5000;
            // Without credentials the server answers 401, which arrives as a WebException carrying
            // the response.
            WebException refused = Assert.Throws<WebException>(() => request.GetResponse().Close());
            Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)refused.Response).StatusCode);

            // The third slot receives the reply; passing the array itself lets a result written
            // back into it be read afterwards.
            object[] args = { "Add Item into List", new[] { "7" }, null };
            Reach.Call(form, "_cfg_CommandRequest", args);
            Assert.Equal("OK", args[2]);
            // The list started with 100 items, so the new one lands at index 100.
            Assert.Equal(7, list[100]);
            args = new object[] { "Remove Item from List", new[] { "500" }, null };
            Reach.Call(form, "_cfg_CommandRequest", args);
            // A failing command answers with an error text instead of throwing.
            Assert.StartsWith("Error: ", (string)args[2]);
            args = new object[] { "Clear List", new string[0], null };
            Reach.Call(form, "_cfg_CommandRequest", args);
            Assert.Empty(list);

            form.Close();
            request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:59414/");
            request.Timeout = 5000;
            WebException closed = Assert.Throws<WebException>(() => request.GetResponse().Close());
            // Once the form is closed nothing answers on the port, so there is no HTTP response at
            // all.
            Assert.Null(closed.Response);
        }
    }
}
