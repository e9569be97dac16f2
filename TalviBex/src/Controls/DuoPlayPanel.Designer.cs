using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TalviBex.Controls
{
    public partial class DuoPlayPanel
    {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.layout = new System.Windows.Forms.TableLayoutPanel();
            this.enableDuoMode = new System.Windows.Forms.CheckBox();
            this.length = new System.Windows.Forms.NumericUpDown();
            this.rightSkip = new System.Windows.Forms.NumericUpDown();
            this.rightMedia = new System.Windows.Forms.TextBox();
            this.rightChannel = new System.Windows.Forms.Label();
            this.leftChannel = new System.Windows.Forms.Label();
            this.mediaLabel = new System.Windows.Forms.Label();
            this.lengthLabel = new System.Windows.Forms.Label();
            this.skippedLabel = new System.Windows.Forms.Label();
            this.modeLabel = new System.Windows.Forms.Label();
            this.leftMedia = new System.Windows.Forms.TextBox();
            this.leftLength = new System.Windows.Forms.Label();
            this.rightLength = new System.Windows.Forms.Label();
            this.leftSkip = new System.Windows.Forms.NumericUpDown();
            this.lengthMode = new System.Windows.Forms.ComboBox();
            this.mediaPicker = new System.Windows.Forms.OpenFileDialog();
            this.diagram = new TalviBex.Controls.DuoPlayDiagram();
            this.layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.length)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rightSkip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftSkip)).BeginInit();
            this.SuspendLayout();
            // 
            // layout
            // 
            this.layout.BackColor = System.Drawing.Color.Transparent;
            this.layout.ColumnCount = 3;
            this.layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 240F));
            this.layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layout.Controls.Add(this.enableDuoMode, 1, 0);
            this.layout.Controls.Add(this.length, 2, 4);
            this.layout.Controls.Add(this.rightSkip, 2, 3);
            this.layout.Controls.Add(this.rightMedia, 2, 1);
            this.layout.Controls.Add(this.rightChannel, 2, 0);
            this.layout.Controls.Add(this.leftChannel, 0, 0);
            this.layout.Controls.Add(this.diagram, 0, 5);
            this.layout.Controls.Add(this.mediaLabel, 1, 1);
            this.layout.Controls.Add(this.lengthLabel, 1, 2);
            this.layout.Controls.Add(this.skippedLabel, 1, 3);
            this.layout.Controls.Add(this.modeLabel, 1, 4);
            this.layout.Controls.Add(this.leftMedia, 0, 1);
            this.layout.Controls.Add(this.leftLength, 0, 2);
            this.layout.Controls.Add(this.rightLength, 2, 2);
            this.layout.Controls.Add(this.leftSkip, 0, 3);
            this.layout.Controls.Add(this.lengthMode, 0, 4);
            this.layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layout.Font = new System.Drawing.Font("Tahoma", 9F);
            this.layout.ForeColor = System.Drawing.Color.White;
            this.layout.Location = new System.Drawing.Point(0, 0);
            this.layout.Margin = new System.Windows.Forms.Padding(0);
            this.layout.Name = "layout";
            this.layout.RowCount = 6;
            this.layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layout.Size = new System.Drawing.Size(728, 360);
            this.layout.TabIndex = 0;
            // 
            // enableDuoMode
            // 
            this.enableDuoMode.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.enableDuoMode.AutoSize = true;
            this.enableDuoMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.enableDuoMode.Font = new System.Drawing.Font("Tahoma", 9F);
            this.enableDuoMode.ForeColor = System.Drawing.Color.White;
            this.enableDuoMode.Location = new System.Drawing.Point(330, 9);
            this.enableDuoMode.Margin = new System.Windows.Forms.Padding(0);
            this.enableDuoMode.Name = "enableDuoMode";
            this.enableDuoMode.Size = new System.Drawing.Size(68, 22);
            this.enableDuoMode.TabIndex = 16;
            this.enableDuoMode.Text = "Enable";
            this.enableDuoMode.UseVisualStyleBackColor = true;
            this.enableDuoMode.CheckedChanged += new System.EventHandler(this.enableDuoMode_CheckedChanged);
            // 
            // length
            // 
            this.length.BackColor = System.Drawing.Color.White;
            this.length.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.length.Dock = System.Windows.Forms.DockStyle.Fill;
            this.length.Font = new System.Drawing.Font("Tahoma", 9F);
            this.length.ForeColor = System.Drawing.Color.White;
            this.length.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            this.length.Location = new System.Drawing.Point(487, 163);
            this.length.Maximum = new decimal(new int[] { 0, 0, 0, 0 });
            this.length.Name = "length";
            this.length.Size = new System.Drawing.Size(238, 22);
            this.length.TabIndex = 15;
            this.length.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.length.ValueChanged += new System.EventHandler(this.length_ValueChanged);
            // 
            // rightSkip
            // 
            this.rightSkip.BackColor = System.Drawing.Color.White;
            this.rightSkip.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rightSkip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rightSkip.Font = new System.Drawing.Font("Tahoma", 9F);
            this.rightSkip.ForeColor = System.Drawing.Color.White;
            this.rightSkip.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            this.rightSkip.Location = new System.Drawing.Point(487, 123);
            this.rightSkip.Maximum = new decimal(new int[] { 0, 0, 0, 0 });
            this.rightSkip.Name = "rightSkip";
            this.rightSkip.Size = new System.Drawing.Size(238, 22);
            this.rightSkip.TabIndex = 13;
            this.rightSkip.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.rightSkip.ValueChanged += new System.EventHandler(this.rightSkip_ValueChanged);
            // 
            // rightMedia
            // 
            this.rightMedia.BackColor = System.Drawing.Color.White;
            this.rightMedia.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rightMedia.Cursor = System.Windows.Forms.Cursors.Default;
            this.rightMedia.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rightMedia.Font = new System.Drawing.Font("Tahoma", 9F);
            this.rightMedia.Location = new System.Drawing.Point(487, 43);
            this.rightMedia.Name = "rightMedia";
            this.rightMedia.ReadOnly = true;
            this.rightMedia.Size = new System.Drawing.Size(238, 19);
            this.rightMedia.TabIndex = 11;
            this.rightMedia.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.rightMedia.DoubleClick += new System.EventHandler(this.rightMedia_DoubleClick);
            // 
            // rightChannel
            // 
            this.rightChannel.AutoSize = true;
            this.rightChannel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rightChannel.Font = new System.Drawing.Font("Tahoma", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rightChannel.ForeColor = System.Drawing.Color.White;
            this.rightChannel.Location = new System.Drawing.Point(487, 0);
            this.rightChannel.Name = "rightChannel";
            this.rightChannel.Size = new System.Drawing.Size(238, 40);
            this.rightChannel.TabIndex = 5;
            this.rightChannel.Text = "Right";
            this.rightChannel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // leftChannel
            // 
            this.leftChannel.AutoSize = true;
            this.leftChannel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leftChannel.Font = new System.Drawing.Font("Tahoma", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.leftChannel.ForeColor = System.Drawing.Color.White;
            this.leftChannel.Location = new System.Drawing.Point(3, 0);
            this.leftChannel.Name = "leftChannel";
            this.leftChannel.Size = new System.Drawing.Size(238, 40);
            this.leftChannel.TabIndex = 4;
            this.leftChannel.Text = "Left";
            this.leftChannel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // mediaLabel
            // 
            this.mediaLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.mediaLabel.AutoSize = true;
            this.mediaLabel.BackColor = System.Drawing.Color.Transparent;
            this.mediaLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mediaLabel.ForeColor = System.Drawing.Color.White;
            this.mediaLabel.Location = new System.Drawing.Point(337, 51);
            this.mediaLabel.Name = "mediaLabel";
            this.mediaLabel.Size = new System.Drawing.Size(53, 18);
            this.mediaLabel.TabIndex = 8;
            this.mediaLabel.Text = "Media";
            // 
            // lengthLabel
            // 
            this.lengthLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lengthLabel.AutoSize = true;
            this.lengthLabel.BackColor = System.Drawing.Color.Transparent;
            this.lengthLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lengthLabel.ForeColor = System.Drawing.Color.White;
            this.lengthLabel.Location = new System.Drawing.Point(302, 91);
            this.lengthLabel.Name = "lengthLabel";
            this.lengthLabel.Size = new System.Drawing.Size(124, 18);
            this.lengthLabel.TabIndex = 9;
            this.lengthLabel.Text = "Original Length";
            // 
            // skippedLabel
            // 
            this.skippedLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.skippedLabel.AutoSize = true;
            this.skippedLabel.BackColor = System.Drawing.Color.Transparent;
            this.skippedLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.skippedLabel.ForeColor = System.Drawing.Color.White;
            this.skippedLabel.Location = new System.Drawing.Point(315, 131);
            this.skippedLabel.Name = "skippedLabel";
            this.skippedLabel.Size = new System.Drawing.Size(97, 18);
            this.skippedLabel.TabIndex = 9;
            this.skippedLabel.Text = "Skip (Start)";
            // 
            // modeLabel
            // 
            this.modeLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.modeLabel.AutoSize = true;
            this.modeLabel.BackColor = System.Drawing.Color.Transparent;
            this.modeLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.modeLabel.ForeColor = System.Drawing.Color.White;
            this.modeLabel.Location = new System.Drawing.Point(306, 171);
            this.modeLabel.Name = "modeLabel";
            this.modeLabel.Size = new System.Drawing.Size(116, 18);
            this.modeLabel.TabIndex = 9;
            this.modeLabel.Text = "Mode / Length";
            // 
            // leftMedia
            // 
            this.leftMedia.BackColor = System.Drawing.Color.White;
            this.leftMedia.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.leftMedia.Cursor = System.Windows.Forms.Cursors.Default;
            this.leftMedia.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leftMedia.Font = new System.Drawing.Font("Tahoma", 9F);
            this.leftMedia.Location = new System.Drawing.Point(3, 43);
            this.leftMedia.Name = "leftMedia";
            this.leftMedia.ReadOnly = true;
            this.leftMedia.Size = new System.Drawing.Size(238, 19);
            this.leftMedia.TabIndex = 10;
            this.leftMedia.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.leftMedia.DoubleClick += new System.EventHandler(this.leftMedia_DoubleClick);
            // 
            // leftLength
            // 
            this.leftLength.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.leftLength.AutoSize = true;
            this.leftLength.Font = new System.Drawing.Font("Tahoma", 9F);
            this.leftLength.ForeColor = System.Drawing.Color.White;
            this.leftLength.Location = new System.Drawing.Point(114, 91);
            this.leftLength.Name = "leftLength";
            this.leftLength.Size = new System.Drawing.Size(16, 18);
            this.leftLength.TabIndex = 9;
            this.leftLength.Text = "0";
            // 
            // rightLength
            // 
            this.rightLength.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.rightLength.AutoSize = true;
            this.rightLength.Font = new System.Drawing.Font("Tahoma", 9F);
            this.rightLength.ForeColor = System.Drawing.Color.White;
            this.rightLength.Location = new System.Drawing.Point(598, 91);
            this.rightLength.Name = "rightLength";
            this.rightLength.Size = new System.Drawing.Size(16, 18);
            this.rightLength.TabIndex = 9;
            this.rightLength.Text = "0";
            // 
            // leftSkip
            // 
            this.leftSkip.BackColor = System.Drawing.Color.White;
            this.leftSkip.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.leftSkip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leftSkip.Font = new System.Drawing.Font("Tahoma", 9F);
            this.leftSkip.ForeColor = System.Drawing.Color.White;
            this.leftSkip.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            this.leftSkip.Location = new System.Drawing.Point(3, 123);
            this.leftSkip.Maximum = new decimal(new int[] { 0, 0, 0, 0 });
            this.leftSkip.Name = "leftSkip";
            this.leftSkip.Size = new System.Drawing.Size(238, 22);
            this.leftSkip.TabIndex = 12;
            this.leftSkip.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.leftSkip.ValueChanged += new System.EventHandler(this.leftSkip_ValueChanged);
            // 
            // lengthMode
            // 
            this.lengthMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lengthMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lengthMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lengthMode.FormattingEnabled = true;
            this.lengthMode.Items.AddRange(new object[] {
            "Custom",
            "Maximize",
            "Minimize"});
            this.lengthMode.Location = new System.Drawing.Point(3, 163);
            this.lengthMode.Name = "lengthMode";
            this.lengthMode.Size = new System.Drawing.Size(238, 26);
            this.lengthMode.TabIndex = 14;
            this.lengthMode.SelectedIndexChanged += new System.EventHandler(this.lengthMode_SelectedIndexChanged);
            // 
            // mediaPicker
            // 
            this.mediaPicker.Filter = "Media|*.wav;*.pcm;*.mp2;*.mp3;*.mid;*.midi;*.wma;*.ogg;*.oga";
            this.mediaPicker.Title = "Select Media";
            // 
            // diagram
            // 
            this.diagram.BackColor = System.Drawing.Color.Transparent;
            this.layout.SetColumnSpan(this.diagram, 3);
            this.diagram.Config = null;
            this.diagram.Dock = System.Windows.Forms.DockStyle.Fill;
            this.diagram.ForeColor = System.Drawing.Color.White;
            this.diagram.LeftColor = System.Drawing.Color.Red;
            this.diagram.Location = new System.Drawing.Point(0, 200);
            this.diagram.Margin = new System.Windows.Forms.Padding(0);
            this.diagram.Name = "diagram";
            this.diagram.RightColor = System.Drawing.Color.Green;
            this.diagram.Size = new System.Drawing.Size(728, 160);
            this.diagram.TabIndex = 7;
            // 
            // DuoPlayPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layout);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "DuoPlayPanel";
            this.Size = new System.Drawing.Size(728, 360);
            this.layout.ResumeLayout(false);
            this.layout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.length)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rightSkip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftSkip)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private TableLayoutPanel layout;
        private Label rightChannel;
        private Label leftChannel;
        private DuoPlayDiagram diagram;
        private Label mediaLabel;
        private Label lengthLabel;
        private Label skippedLabel;
        private Label modeLabel;
        private TextBox leftMedia;
        private TextBox rightMedia;
        private Label leftLength;
        private Label rightLength;
        private NumericUpDown rightSkip;
        private NumericUpDown leftSkip;
        private ComboBox lengthMode;
        private NumericUpDown length;
        private CheckBox enableDuoMode;
        private OpenFileDialog mediaPicker;
    }
}
