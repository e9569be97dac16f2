/*
 * A test form where a track bar drives a ColorBar's value and a drop-down list picks its fill
 * direction. InitializeComponent builds and wires the controls, and the two event handlers copy
 * each user change onto barColor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GardeRio
{
    public class ColorBarTest : Form
    {
        private IContainer components;
        private ColorBar barColor;
        private TrackBar barValue;
        private ComboBox cmbStyle;

        public ColorBarTest()
        {
            this.InitializeComponent();
        }

        private void barValue_ValueChanged(object sender, EventArgs e)
        {
            // Both controls span -100..100, so the value passes through unchanged.
            this.barColor.Value = this.barValue.Value;
        }

        private void cmbStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo items must stay in the same order as the Direction values the index is
            // cast to.
            this.barColor.BarDirection = (Direction)this.cmbStyle.SelectedIndex;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// cmbStyle starts with no selected item, so barColor keeps the Rightward direction set
        /// here until the user picks an arrow.
        /// </summary>
        private void InitializeComponent()
        {
            this.barValue = new System.Windows.Forms.TrackBar();
            this.cmbStyle = new System.Windows.Forms.ComboBox();
            this.barColor = new System.Windows.Forms.ColorBar();
            ((System.ComponentModel.ISupportInitialize)(this.barValue)).BeginInit();
            this.SuspendLayout();
            // 
            // barValue
            // 
            this.barValue.LargeChange = 10;
            this.barValue.Location = new System.Drawing.Point(12, 85);
            this.barValue.Maximum = 100;
            this.barValue.Minimum = -100;
            this.barValue.Name = "barValue";
            this.barValue.Size = new System.Drawing.Size(258, 56);
            this.barValue.TabIndex = 1;
            this.barValue.TickFrequency = 10;
            this.barValue.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.barValue.ValueChanged += new System.EventHandler(this.barValue_ValueChanged);
            // 
            // cmbStyle
            // 
            this.cmbStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStyle.FormattingEnabled = true;
            this.cmbStyle.Items.AddRange(new object[] {
            "→",
            "↓",
            "←",
            "↑"});
            this.cmbStyle.Location = new System.Drawing.Point(149, 12);
            this.cmbStyle.Name = "cmbStyle";
            this.cmbStyle.Size = new System.Drawing.Size(121, 23);
            this.cmbStyle.TabIndex = 2;
            this.cmbStyle.SelectedIndexChanged += new System.EventHandler(this.cmbStyle_SelectedIndexChanged);
            // 
            // barColor
            // 
            this.barColor.BackColor = System.Drawing.Color.Maroon;
            this.barColor.BarDirection = System.Windows.Forms.Direction.Rightward;
            this.barColor.CausesValidation = false;
            this.barColor.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.barColor.Location = new System.Drawing.Point(12, 50);
            this.barColor.Maximum = 100;
            this.barColor.Minimum = -100;
            this.barColor.Name = "barColor";
            this.barColor.Size = new System.Drawing.Size(258, 29);
            this.barColor.TabIndex = 0;
            this.barColor.TabStop = false;
            this.barColor.Text = null;
            this.barColor.Value = 0;
            // 
            // ColorBarTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(282, 255);
            this.Controls.Add(this.cmbStyle);
            this.Controls.Add(this.barValue);
            this.Controls.Add(this.barColor);
            this.Name = "ColorBarTest";
            this.Text = "ColorBar";
            ((System.ComponentModel.ISupportInitialize)(this.barValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
