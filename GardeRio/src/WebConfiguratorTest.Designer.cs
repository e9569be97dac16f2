namespace GardeRio
{
    partial class WebConfiguratorTest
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebConfiguratorTest));
            this.openConfigurator = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.objList = new System.Windows.Forms.RadioButton();
            this.clearList = new System.Windows.Forms.Button();
            this.listAddRandom10 = new System.Windows.Forms.Button();
            this.objConfigurator = new System.Windows.Forms.RadioButton();
            this.objStruct = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // openConfigurator
            // 
            this.openConfigurator.AutoSize = true;
            this.openConfigurator.LinkArea = new System.Windows.Forms.LinkArea(21, 999);
            this.openConfigurator.Location = new System.Drawing.Point(12, 9);
            this.openConfigurator.Name = "openConfigurator";
            this.openConfigurator.Size = new System.Drawing.Size(222, 23);
            this.openConfigurator.TabIndex = 0;
            this.openConfigurator.TabStop = true;
            this.openConfigurator.Tag = "http://localhost:";
            this.openConfigurator.Text = "Open configurator at http://localhost:";
            this.openConfigurator.UseCompatibleTextRendering = true;
            this.openConfigurator.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.openConfigurator_LinkClicked);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(177, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "Default ID/Password is \"user\"";
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Right;
            this.propertyGrid1.Location = new System.Drawing.Point(498, 0);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(386, 579);
            this.propertyGrid1.TabIndex = 2;
            // 
            // objList
            // 
            this.objList.AutoSize = true;
            this.objList.Checked = true;
            this.objList.Location = new System.Drawing.Point(12, 115);
            this.objList.Name = "objList";
            this.objList.Size = new System.Drawing.Size(161, 19);
            this.objList.TabIndex = 3;
            this.objList.TabStop = true;
            this.objList.Text = "List<int> with 1 to 100";
            this.objList.UseVisualStyleBackColor = true;
            this.objList.CheckedChanged += new System.EventHandler(this.objList_CheckedChanged);
            // 
            // clearList
            // 
            this.clearList.Location = new System.Drawing.Point(30, 140);
            this.clearList.Name = "clearList";
            this.clearList.Size = new System.Drawing.Size(100, 40);
            this.clearList.TabIndex = 4;
            this.clearList.Text = "Clear";
            this.clearList.UseVisualStyleBackColor = true;
            this.clearList.Click += new System.EventHandler(this.clearList_Click);
            // 
            // listAddRandom10
            // 
            this.listAddRandom10.Location = new System.Drawing.Point(136, 140);
            this.listAddRandom10.Name = "listAddRandom10";
            this.listAddRandom10.Size = new System.Drawing.Size(100, 40);
            this.listAddRandom10.TabIndex = 5;
            this.listAddRandom10.Text = "Add Rand 10";
            this.listAddRandom10.UseVisualStyleBackColor = true;
            this.listAddRandom10.Click += new System.EventHandler(this.listAddRandom10_Click);
            // 
            // objConfigurator
            // 
            this.objConfigurator.AutoSize = true;
            this.objConfigurator.Location = new System.Drawing.Point(12, 90);
            this.objConfigurator.Name = "objConfigurator";
            this.objConfigurator.Size = new System.Drawing.Size(163, 19);
            this.objConfigurator.TabIndex = 6;
            this.objConfigurator.TabStop = true;
            this.objConfigurator.Text = "Web Configurator itself";
            this.objConfigurator.UseVisualStyleBackColor = true;
            this.objConfigurator.CheckedChanged += new System.EventHandler(this.objConfigurator_CheckedChanged);
            // 
            // objStruct
            // 
            this.objStruct.AutoSize = true;
            this.objStruct.Location = new System.Drawing.Point(12, 186);
            this.objStruct.Name = "objStruct";
            this.objStruct.Size = new System.Drawing.Size(124, 19);
            this.objStruct.TabIndex = 7;
            this.objStruct.TabStop = true;
            this.objStruct.Text = "Custom structure";
            this.objStruct.UseVisualStyleBackColor = true;
            this.objStruct.CheckedChanged += new System.EventHandler(this.objStruct_CheckedChanged);
            // 
            // WebConfiguratorTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 579);
            this.Controls.Add(this.objStruct);
            this.Controls.Add(this.objConfigurator);
            this.Controls.Add(this.listAddRandom10);
            this.Controls.Add(this.clearList);
            this.Controls.Add(this.objList);
            this.Controls.Add(this.propertyGrid1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.openConfigurator);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WebConfiguratorTest";
            this.Text = "WebConfiguratorTest";
            this.Load += new System.EventHandler(this.WebConfiguratorTest_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.LinkLabel openConfigurator;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PropertyGrid propertyGrid1;
        private System.Windows.Forms.RadioButton objList;
        private System.Windows.Forms.Button clearList;
        private System.Windows.Forms.Button listAddRandom10;
        private System.Windows.Forms.RadioButton objConfigurator;
        private System.Windows.Forms.RadioButton objStruct;
    }
}
