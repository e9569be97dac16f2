/*
 * Draws one typed character as text art in two tabs: filled and blank dots, and 16 shading
 * characters built from byte levels. INIT BOOK builds both converters from the chosen font and the
 * spinner sizes. Generate reads each converter's cells for the character and writes them row by
 * row. A newly picked font is used only after INIT BOOK is pressed again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BradaRex.Text;

namespace GardeRio
{
    public class DotMatrixTest : Form
    {
        DotMatrixConverter dmc;
        ByteMatrixConverter bmc;
        private IContainer components;
        private NumericUpDown w;
        private NumericUpDown h;
        private Label label1;
        private Button init;
        private TextBox c;
        private Button generate;
        private TextBox outputDot;
        private TableLayoutPanel tableLayoutPanel1;
        private TabControl tab;
        private TabPage dotTab;
        private TabPage byteTab;
        private Panel panel1;
        private TextBox outputByte;
        private LinkLabel selectFont;
        private FontDialog fontDlg;

        Font font = new Font("Times New Roman", 20);
        public DotMatrixTest()
        {
            this.InitializeComponent();
        }

        void init_Click(object sender, EventArgs e)
        {
            // Font size is the mean of width and height, e.g. 16 and 24 give 20, so the size
            // chosen in the font dialog is never used.
            dmc = new DotMatrixConverter(new Font(font.Name, (float)(w.Value + h.Value) / 2, font.Style), (int)w.Value, (int)h.Value);
            bmc = new ByteMatrixConverter(new Font(font.Name, (float)(w.Value + h.Value) / 2, font.Style), (int)w.Value, (int)h.Value);
        }

        void generate_Click(object sender, EventArgs e)
        {
            // Does nothing until INIT BOOK has run once and the box holds exactly one character.
            if (dmc == null || bmc == null || c.TextLength!=1)
                return;            

            bool[] matrix = dmc.GetMatrix(c.Text[0]);
            long i = 0;
            // Capacity guess: each row's cells plus room for its line break.
            StringBuilder sb = new StringBuilder((int)((this.w.Value + 2) * this.h.Value));            
            foreach (bool b in matrix)
            {
                sb.Append(b ? '●' : '　');
                // The pre-increment breaks the line after every Width-th cell, so Width 20 gives
                // 20 cells per line.
                if (++i % dmc.Width == 0)
                    sb.AppendLine();
            }
            this.outputDot.Text = sb.ToString();

            byte[] matrix2 = bmc.GetMatrix(c.Text[0]);
            i = 0;
            char[] byteChars = { ' ', '.', '-', ':', '+', '=', 'c', 'o', 'T', 'Y', 'F', 'N', 'E', 'M', '#', '@' };
            sb.Clear();
            foreach (byte b in matrix2)
            {             
                // The top four bits of the byte pick the character, e.g. 200 >> 4 = 12 gives 'E'.
                sb.Append(byteChars[b >> 4]);
                if (++i % dmc.Width == 0)
                    sb.AppendLine();
            }
            this.outputByte.Text = sb.ToString();

            // Moving focus back raises c_Enter, which selects the text so the next key replaces
            // it.
            c.Focus();
        }

        void c_Enter(object sender, EventArgs e)
        {
            c.SelectAll();
        }

        void selectFont_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (fontDlg.ShowDialog() != DialogResult.OK)
                return;

            font = fontDlg.Font;
            selectFont.Text = font.Name + " ," + font.Style;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.w = new System.Windows.Forms.NumericUpDown();
            this.h = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.init = new System.Windows.Forms.Button();
            this.c = new System.Windows.Forms.TextBox();
            this.generate = new System.Windows.Forms.Button();
            this.outputDot = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tab = new System.Windows.Forms.TabControl();
            this.dotTab = new System.Windows.Forms.TabPage();
            this.byteTab = new System.Windows.Forms.TabPage();
            this.outputByte = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.selectFont = new System.Windows.Forms.LinkLabel();
            this.fontDlg = new System.Windows.Forms.FontDialog();
            ((System.ComponentModel.ISupportInitialize)(this.w)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.h)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.tab.SuspendLayout();
            this.dotTab.SuspendLayout();
            this.byteTab.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // w
            // 
            this.w.Location = new System.Drawing.Point(7, 9);
            this.w.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.w.Name = "w";
            this.w.Size = new System.Drawing.Size(46, 25);
            this.w.TabIndex = 0;
            this.w.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.w.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // h
            // 
            this.h.Location = new System.Drawing.Point(82, 9);
            this.h.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.h.Name = "h";
            this.h.Size = new System.Drawing.Size(46, 25);
            this.h.TabIndex = 1;
            this.h.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.h.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(59, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 15);
            this.label1.TabIndex = 2;
            this.label1.Text = "X";
            // 
            // init
            // 
            this.init.Location = new System.Drawing.Point(586, 7);
            this.init.Name = "init";
            this.init.Size = new System.Drawing.Size(101, 23);
            this.init.TabIndex = 3;
            this.init.Text = "INIT BOOK";
            this.init.UseVisualStyleBackColor = true;
            this.init.Click += new System.EventHandler(this.init_Click);
            // 
            // c
            // 
            this.c.Location = new System.Drawing.Point(693, 8);
            this.c.MaxLength = 1;
            this.c.Name = "c";
            this.c.Size = new System.Drawing.Size(29, 25);
            this.c.TabIndex = 4;
            this.c.Text = "@";
            this.c.Enter += new System.EventHandler(this.c_Enter);
            // 
            // generate
            // 
            this.generate.Location = new System.Drawing.Point(728, 7);
            this.generate.Name = "generate";
            this.generate.Size = new System.Drawing.Size(75, 23);
            this.generate.TabIndex = 5;
            this.generate.Text = "Generate";
            this.generate.UseVisualStyleBackColor = true;
            this.generate.Click += new System.EventHandler(this.generate_Click);
            // 
            // outputDot
            // 
            this.outputDot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outputDot.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.outputDot.Location = new System.Drawing.Point(3, 3);
            this.outputDot.MaxLength = 2000000000;
            this.outputDot.Multiline = true;
            this.outputDot.Name = "outputDot";
            this.outputDot.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.outputDot.Size = new System.Drawing.Size(798, 647);
            this.outputDot.TabIndex = 6;
            this.outputDot.WordWrap = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.tab, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(818, 736);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // tab
            // 
            this.tab.Controls.Add(this.dotTab);
            this.tab.Controls.Add(this.byteTab);
            this.tab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab.Location = new System.Drawing.Point(3, 51);
            this.tab.Name = "tab";
            this.tab.SelectedIndex = 0;
            this.tab.Size = new System.Drawing.Size(812, 682);
            this.tab.TabIndex = 0;
            // 
            // dotTab
            // 
            this.dotTab.Controls.Add(this.outputDot);
            this.dotTab.Location = new System.Drawing.Point(4, 25);
            this.dotTab.Name = "dotTab";
            this.dotTab.Padding = new System.Windows.Forms.Padding(3);
            this.dotTab.Size = new System.Drawing.Size(804, 653);
            this.dotTab.TabIndex = 0;
            this.dotTab.Text = "Dot Matrix";
            this.dotTab.UseVisualStyleBackColor = true;
            // 
            // byteTab
            // 
            this.byteTab.Controls.Add(this.outputByte);
            this.byteTab.Location = new System.Drawing.Point(4, 25);
            this.byteTab.Name = "byteTab";
            this.byteTab.Padding = new System.Windows.Forms.Padding(3);
            this.byteTab.Size = new System.Drawing.Size(804, 653);
            this.byteTab.TabIndex = 1;
            this.byteTab.Text = "Byte Matrix";
            this.byteTab.UseVisualStyleBackColor = true;
            // 
            // outputByte
            // 
            this.outputByte.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outputByte.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.outputByte.Location = new System.Drawing.Point(3, 3);
            this.outputByte.MaxLength = 2000000000;
            this.outputByte.Multiline = true;
            this.outputByte.Name = "outputByte";
            this.outputByte.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.outputByte.Size = new System.Drawing.Size(798, 647);
            this.outputByte.TabIndex = 8;
            this.outputByte.WordWrap = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.selectFont);
            this.panel1.Controls.Add(this.w);
            this.panel1.Controls.Add(this.generate);
            this.panel1.Controls.Add(this.h);
            this.panel1.Controls.Add(this.c);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.init);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(812, 42);
            this.panel1.TabIndex = 1;
            // 
            // selectFont
            // 
            this.selectFont.AutoSize = true;
            this.selectFont.Location = new System.Drawing.Point(134, 11);
            this.selectFont.Name = "selectFont";
            this.selectFont.Size = new System.Drawing.Size(168, 15);
            this.selectFont.TabIndex = 6;
            this.selectFont.TabStop = true;
            this.selectFont.Text = "Times New Roman, Regular";
            this.selectFont.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.selectFont_LinkClicked);
            // 
            // fontDlg
            // 
            this.fontDlg.Font = new System.Drawing.Font("Times New Roman", 19.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fontDlg.ShowColor = true;
            // 
            // DotMatrixTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(818, 736);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "DotMatrixTest";
            this.Text = "DotMatrixTest";
            ((System.ComponentModel.ISupportInitialize)(this.w)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.h)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tab.ResumeLayout(false);
            this.dotTab.ResumeLayout(false);
            this.dotTab.PerformLayout();
            this.byteTab.ResumeLayout(false);
            this.byteTab.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
