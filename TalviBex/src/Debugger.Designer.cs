namespace TalviBex {
	partial class Debugger {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent() {
			this.colorProperty = new System.Windows.Forms.PropertyGrid();
			this.label1 = new System.Windows.Forms.Label();
			this.refreshUI = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// colorProperty
			// 
			this.colorProperty.HelpVisible = false;
			this.colorProperty.Location = new System.Drawing.Point(12, 30);
			this.colorProperty.Name = "colorProperty";
			this.colorProperty.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
			this.colorProperty.Size = new System.Drawing.Size(277, 506);
			this.colorProperty.TabIndex = 0;
			this.colorProperty.ToolbarVisible = false;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(71, 18);
			this.label1.TabIndex = 1;
			this.label1.Text = "Coloration";
			// 
			// refreshUI
			// 
			this.refreshUI.Location = new System.Drawing.Point(12, 542);
			this.refreshUI.Name = "refreshUI";
			this.refreshUI.Size = new System.Drawing.Size(277, 39);
			this.refreshUI.TabIndex = 2;
			this.refreshUI.Text = "Refresh";
			this.refreshUI.UseVisualStyleBackColor = true;
			this.refreshUI.Click += new System.EventHandler(this.refreshUI_Click);
			// 
			// Debugger
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(552, 593);
			this.Controls.Add(this.refreshUI);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.colorProperty);
			this.Font = new System.Drawing.Font("Tahoma", 9F);
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.Name = "Debugger";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Debugger";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private System.Windows.Forms.PropertyGrid colorProperty;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button refreshUI;
	}
}
