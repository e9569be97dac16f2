namespace GardeRio
{
    partial class PatternTest
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.input = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.pattern = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.output = new System.Windows.Forms.ListBox();
            this.check = new System.Windows.Forms.Button();
            this.jit = new System.Windows.Forms.CheckBox();
            this.time = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Text";
            // 
            // input
            // 
            this.input.Location = new System.Drawing.Point(12, 27);
            this.input.Multiline = true;
            this.input.Name = "input";
            this.input.Size = new System.Drawing.Size(239, 184);
            this.input.TabIndex = 1;
            this.input.Text = "File.txt\r\nFile.exe\r\nFFile.txt\r\nFFile.exe\r\nFile.txtt\r\nFile.exee\r\nFILE.TXT\r\nFILE.EXE" +
    "";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 230);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 15);
            this.label2.TabIndex = 2;
            this.label2.Text = "Pattern";
            // 
            // pattern
            // 
            this.pattern.Location = new System.Drawing.Point(12, 248);
            this.pattern.Name = "pattern";
            this.pattern.Size = new System.Drawing.Size(239, 25);
            this.pattern.TabIndex = 3;
            this.pattern.Text = "*.*";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(254, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(46, 15);
            this.label3.TabIndex = 4;
            this.label3.Text = "Output";
            // 
            // output
            // 
            this.output.FormattingEnabled = true;
            this.output.ItemHeight = 15;
            this.output.Location = new System.Drawing.Point(257, 27);
            this.output.Name = "output";
            this.output.Size = new System.Drawing.Size(239, 184);
            this.output.TabIndex = 5;
            // 
            // check
            // 
            this.check.Location = new System.Drawing.Point(257, 248);
            this.check.Name = "check";
            this.check.Size = new System.Drawing.Size(239, 25);
            this.check.TabIndex = 6;
            this.check.Text = "Check Text with Pattern";
            this.check.UseVisualStyleBackColor = true;
            this.check.Click += new System.EventHandler(this.check_Click);
            // 
            // jit
            // 
            this.jit.AutoSize = true;
            this.jit.Checked = true;
            this.jit.CheckState = System.Windows.Forms.CheckState.Checked;
            this.jit.Location = new System.Drawing.Point(203, 226);
            this.jit.Name = "jit";
            this.jit.Size = new System.Drawing.Size(48, 19);
            this.jit.TabIndex = 7;
            this.jit.Text = "JIT";
            this.jit.UseVisualStyleBackColor = true;
            // 
            // time
            // 
            this.time.AutoSize = true;
            this.time.Location = new System.Drawing.Point(257, 227);
            this.time.Name = "time";
            this.time.Size = new System.Drawing.Size(0, 15);
            this.time.TabIndex = 8;
            // 
            // PatternTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(511, 283);
            this.Controls.Add(this.time);
            this.Controls.Add(this.jit);
            this.Controls.Add(this.check);
            this.Controls.Add(this.output);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.pattern);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.input);
            this.Controls.Add(this.label1);
            this.Name = "PatternTest";
            this.Text = "PatternTest";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox input;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox pattern;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ListBox output;
        private System.Windows.Forms.Button check;
        private System.Windows.Forms.CheckBox jit;
        private System.Windows.Forms.Label time;
    }
}
