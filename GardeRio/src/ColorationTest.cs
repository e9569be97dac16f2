/*
 * Shows a test window where the user picks or randomises a primary colour, stores it in the shared
 * coloration field, then pushes it back to the controls. Every change goes through updateUI, which
 * recolours the label and forces both picture boxes to repaint, and their Paint handlers read the
 * coloration's other colour properties to draw a ringed disc with lit and shadowed arcs.
 */
using BradaRex.Drawing;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GardeRio
{
    public partial class ColorationTest : Form
    {
        private Coloration coloration = new Coloration();

        public ColorationTest()
        {
            InitializeComponent();
            // Must run after InitializeComponent, since it seeds Primary from the label's designer
            // colour (255, 255, 192).
            coloration.Primary = primary.BackColor;
        }

        private void updateUI()
        {
            primary.BackColor = coloration.Primary;
            primary.ForeColor = coloration.BinaryText;
            // Refresh repaints at once, so convex_Paint and metallic_Paint re-read the coloration
            // with the new primary.
            convex.Refresh();
            metallic.Refresh();
        }

        private void primary_Click(object sender, EventArgs e)
        {
            // The dialog opens on the current colour; on Cancel nothing changes.
            colorPicker.Color = coloration.Primary;
            if (colorPicker.ShowDialog() == DialogResult.OK)
            {
                coloration.Primary = colorPicker.Color;
                updateUI();
            }
        }

        private void convex_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            Rectangle r = new Rectangle(0, 0, convex.Width, convex.Height);
            g.FillEllipse(new SolidBrush(coloration.ConvexSide), r);
            // Angles run clockwise from the positive x axis, so this 120-degree pie spans 140 to
            // 260 degrees on the left, and the shadow pie spans -40 to 80 degrees on the right.
            g.FillPie(new SolidBrush(coloration.ConvexLuster), r, 140, 120);
            g.FillPie(new SolidBrush(coloration.ConvexShadow), r, -40, 120);
            int padding = 8;
            r.X += padding;
            r.Y += padding;
            r.Width -= padding * 2;
            r.Height -= padding * 2;
            // With padding 8 on a 96-pixel box the disc is 80 pixels wide, leaving an 8-pixel rim
            // of side, luster and shadow.
            g.FillEllipse(new SolidBrush(coloration.Primary), r);
            string text = "Convex";
            SizeF size = g.MeasureString(text, this.Font);
            g.DrawString(text, this.Font, new SolidBrush(coloration.BinaryText), (convex.Width - size.Width) / 2, (convex.Height - size.Height) / 2);
        }

        private void metallic_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            Rectangle r = new Rectangle(0, 0, convex.Width, convex.Height);
            g.FillEllipse(new SolidBrush(coloration.MetallicSide), r);
            g.FillPie(new SolidBrush(coloration.MetallicLuster), r, 140, 120);
            g.FillPie(new SolidBrush(coloration.MetallicShadow), r, -40, 120);
            int padding = 8;
            r.X += padding;
            r.Y += padding;
            r.Width -= padding * 2;
            r.Height -= padding * 2;
            g.FillEllipse(new SolidBrush(coloration.Metallic), r);
            string text = "Metallic";
            SizeF size = g.MeasureString(text, this.Font);
            g.DrawString(text, this.Font, new SolidBrush(coloration.BinaryText), (metallic.Width - size.Width) / 2, (metallic.Height - size.Height) / 2);
        }

        private void random_Click(object sender, EventArgs e)
        {
            Random r = new Random();
            // Next(256) yields 0 to 255 per channel, and the three-argument FromArgb makes the
            // colour opaque.
            coloration.Primary = Color.FromArgb(r.Next(256), r.Next(256), r.Next(256));
            updateUI();
        }
    }
}
