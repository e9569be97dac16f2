namespace GardeRio
{
    partial class ColorationTest
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.primary = new System.Windows.Forms.Label();
            this.colorPicker = new System.Windows.Forms.ColorDialog();
            this.convex = new System.Windows.Forms.PictureBox();
            this.metallic = new System.Windows.Forms.PictureBox();
            this.random = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.convex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.metallic)).BeginInit();
            this.SuspendLayout();
            // 
            // primary
            // 
            this.primary.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.primary.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.primary.Cursor = System.Windows.Forms.Cursors.Hand;
            this.primary.Font = new System.Drawing.Font("Tahoma", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.primary.Location = new System.Drawing.Point(12, 9);
            this.primary.Name = "primary";
            this.primary.Size = new System.Drawing.Size(96, 96);
            this.primary.TabIndex = 0;
            this.primary.Text = "Primary Color";
            this.primary.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.primary.Click += new System.EventHandler(this.primary_Click);
            // 
            // convex
            // 
            this.convex.BackColor = System.Drawing.Color.Transparent;
            this.convex.Location = new System.Drawing.Point(12, 160);
            this.convex.Name = "convex";
            this.convex.Size = new System.Drawing.Size(96, 96);
            this.convex.TabIndex = 1;
            this.convex.TabStop = false;
            this.convex.Paint += new System.Windows.Forms.PaintEventHandler(this.convex_Paint);
            // 
            // metallic
            // 
            this.metallic.BackColor = System.Drawing.Color.Transparent;
            this.metallic.Location = new System.Drawing.Point(12, 274);
            this.metallic.Name = "metallic";
            this.metallic.Size = new System.Drawing.Size(96, 96);
            this.metallic.TabIndex = 2;
            this.metallic.TabStop = false;
            this.metallic.Paint += new System.Windows.Forms.PaintEventHandler(this.metallic_Paint);
            // 
            // random
            // 
            this.random.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.random.Location = new System.Drawing.Point(12, 108);
            this.random.Name = "random";
            this.random.Size = new System.Drawing.Size(96, 28);
            this.random.TabIndex = 5;
            this.random.Text = "RANDOM";
            this.random.UseVisualStyleBackColor = true;
            this.random.Click += new System.EventHandler(this.random_Click);
            // 
            // ColorationTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1007, 521);
            this.Controls.Add(this.random);
            this.Controls.Add(this.metallic);
            this.Controls.Add(this.convex);
            this.Controls.Add(this.primary);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ColorationTest";
            this.Text = "ColorationTest";
            ((System.ComponentModel.ISupportInitialize)(this.convex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.metallic)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label primary;
        private System.Windows.Forms.ColorDialog colorPicker;
        private System.Windows.Forms.PictureBox convex;
        private System.Windows.Forms.PictureBox metallic;
        private System.Windows.Forms.Button random;
    }
}
