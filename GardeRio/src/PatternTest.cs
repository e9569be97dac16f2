/*
 * Tests each non-empty line of the text box against a pattern and lists the lines that match. The
 * time shown covers building the pattern, when that happens, as well as matching.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using BradaRex.Text;

namespace GardeRio
{
    public partial class PatternTest : Form
    {
        Pattern p;
        Stopwatch sw = new Stopwatch();
        public PatternTest()
        {
            InitializeComponent();
        }

        private void check_Click(object sender, EventArgs e)
        {
            output.Items.Clear();

            sw.Restart();

            // The compiled pattern is cached and is rebuilt only when the pattern text or the JIT
            // checkbox has changed since the last check.
            if (p == null || p.Text != pattern.Text || p.JIT != jit.Checked)
                p = new Pattern(pattern.Text, false, jit.Checked);
            // Splitting on both CR and LF and dropping empty entries turns each CRLF into one
            // break and skips blank lines.
            foreach (string s in input.Text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (p.IsMatch(s, 0))
                    output.Items.Add(s);
            }

            sw.Stop();
            time.Text = "Execution Time: " + sw.Elapsed.TotalMilliseconds.ToString() + " ms.";
        }
    }
}
