/*
 * Demonstrates the SmartButton and SmartImage controls. Clicking any of the three switchable
 * controls flips its own Switch flag. One button toggles Enabled on all three, and another flips
 * all three Switch flags together. A separate SmartButton disables itself on click, and only the
 * Reset button enables it again, because a disabled control receives no clicks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BradaRex;

namespace GardeRio
{
    public class SmartButtonTest : Form
    {
        private IContainer components;
        private Button button1;
        private SmartButton smartButton1;
        private SmartImage imageButton1;
        private SmartImage smartImage1;
        private Button button2;
        private SmartButton smartButton2;
        private Button button3;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, fills each smart control's image slots and wires every Click to a
        /// handler below.
        /// </summary>
        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.smartImage1 = new System.Windows.Forms.SmartImage();
            this.imageButton1 = new System.Windows.Forms.SmartImage();
            this.smartButton1 = new System.Windows.Forms.SmartButton();
            this.smartButton2 = new System.Windows.Forms.SmartButton();
            this.button3 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.smartImage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageButton1)).BeginInit();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(24, 24);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(64, 64);
            this.button1.TabIndex = 1;
            this.button1.Text = "E / D";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(24, 112);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(64, 64);
            this.button2.TabIndex = 5;
            this.button2.Text = "Switch";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // smartImage1
            // 
            this.smartImage1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.smartImage1.DisabledImage = null;
            this.smartImage1.EnabledImage = SmartButtonRes.E64;
            this.smartImage1.HoveringImage = null;
            this.smartImage1.Image = SmartButtonRes.E64;
            this.smartImage1.Location = new System.Drawing.Point(112, 112);
            this.smartImage1.Name = "smartImage1";
            this.smartImage1.PressingImage = SmartButtonRes.P64;
            this.smartImage1.Size = new System.Drawing.Size(152, 64);
            this.smartImage1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.smartImage1.Switch = false;
            this.smartImage1.SwitchedDisabledImage = null;
            this.smartImage1.SwitchedEnabledImage = SmartButtonRes.SE64;
            this.smartImage1.SwitchedHoveringImage = null;
            this.smartImage1.SwitchedPressingImage = SmartButtonRes.SP64;
            this.smartImage1.TabIndex = 4;
            this.smartImage1.TabStop = false;
            this.smartImage1.Click += new System.EventHandler(this.smartImage1_Click);
            // 
            // imageButton1
            // 
            this.imageButton1.DisabledImage = SmartButtonRes.D64;
            this.imageButton1.EnabledImage = SmartButtonRes.E64;
            this.imageButton1.HoveringImage = SmartButtonRes.H64;
            this.imageButton1.Image = SmartButtonRes.E64;
            this.imageButton1.Location = new System.Drawing.Point(112, 24);
            this.imageButton1.Name = "imageButton1";
            this.imageButton1.PressingImage = SmartButtonRes.P64;
            this.imageButton1.Size = new System.Drawing.Size(64, 64);
            this.imageButton1.Switch = false;
            this.imageButton1.SwitchedDisabledImage = SmartButtonRes.SD64;
            this.imageButton1.SwitchedEnabledImage = SmartButtonRes.SE64;
            this.imageButton1.SwitchedHoveringImage = SmartButtonRes.SH64;
            this.imageButton1.SwitchedPressingImage = SmartButtonRes.SP64;
            this.imageButton1.TabIndex = 3;
            this.imageButton1.TabStop = false;
            this.imageButton1.Click += new System.EventHandler(this.imageButton1_Click);
            // 
            // smartButton1
            // 
            this.smartButton1.DisabledImage = SmartButtonRes.D64;
            this.smartButton1.EnabledImage = SmartButtonRes.E64;
            this.smartButton1.Font = new System.Drawing.Font("新細明體", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.smartButton1.HoveringImage = SmartButtonRes.H64;
            this.smartButton1.Image = SmartButtonRes.E64;
            this.smartButton1.Location = new System.Drawing.Point(200, 24);
            this.smartButton1.Name = "smartButton1";
            this.smartButton1.PressingImage = SmartButtonRes.P64;
            this.smartButton1.Size = new System.Drawing.Size(64, 64);
            this.smartButton1.Switch = false;
            this.smartButton1.SwitchedDisabledImage = SmartButtonRes.SD64;
            this.smartButton1.SwitchedEnabledImage = SmartButtonRes.SE64;
            this.smartButton1.SwitchedHoveringImage = SmartButtonRes.SH64;
            this.smartButton1.SwitchedPressingImage = SmartButtonRes.SP64;
            this.smartButton1.TabIndex = 2;
            this.smartButton1.Text = "click me";
            this.smartButton1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.smartButton1.UseVisualStyleBackColor = true;
            this.smartButton1.Click += new System.EventHandler(this.smartButton1_Click);
            // 
            // smartButton2
            // 
            this.smartButton2.DisabledImage = SmartButtonRes.D64;
            this.smartButton2.EnabledImage = SmartButtonRes.E64;
            this.smartButton2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.smartButton2.Font = new System.Drawing.Font("新細明體", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.smartButton2.HoveringImage = SmartButtonRes.H64;
            this.smartButton2.Image = SmartButtonRes.E64;
            this.smartButton2.Location = new System.Drawing.Point(24, 203);
            this.smartButton2.Name = "smartButton2";
            this.smartButton2.PressingImage = SmartButtonRes.P64;
            this.smartButton2.Size = new System.Drawing.Size(152, 64);
            this.smartButton2.Switch = false;
            this.smartButton2.SwitchedDisabledImage = SmartButtonRes.SD64;
            this.smartButton2.SwitchedEnabledImage = SmartButtonRes.SE64;
            this.smartButton2.SwitchedHoveringImage = SmartButtonRes.SH64;
            this.smartButton2.SwitchedPressingImage = SmartButtonRes.SP64;
            this.smartButton2.TabIndex = 6;
            this.smartButton2.Text = "Click will disable this";
            this.smartButton2.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.smartButton2.UseVisualStyleBackColor = true;
            this.smartButton2.Click += new System.EventHandler(this.smartButton2_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(200, 203);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(64, 64);
            this.button3.TabIndex = 7;
            this.button3.Text = "Reset";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // SmartButtonTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(289, 279);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.smartButton2);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.smartImage1);
            this.Controls.Add(this.imageButton1);
            this.Controls.Add(this.smartButton1);
            this.Controls.Add(this.button1);
            this.Name = "SmartButtonTest";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SmartButtonTest";
            ((System.ComponentModel.ISupportInitialize)(this.smartImage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageButton1)).EndInit();
            this.ResumeLayout(false);

        }

        public SmartButtonTest()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Toggles rather than sets, so a second click restores the previous state.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.imageButton1.Enabled = !this.imageButton1.Enabled;
            this.smartButton1.Enabled = !this.smartButton1.Enabled;
            this.smartImage1.Enabled = !this.smartImage1.Enabled;
        }

        private void imageButton1_Click(object sender, EventArgs e)
        {
            this.imageButton1.Switch = !this.imageButton1.Switch;
        }

        private void smartButton1_Click(object sender, EventArgs e)
        {
            this.smartButton1.Switch = !this.smartButton1.Switch;   
        }
                       
        private void smartImage1_Click(object sender, EventArgs e)
        {
            this.smartImage1.Switch = !this.smartImage1.Switch;
        }

        /// <summary>
        /// Has the same effect as clicking each of the three controls in turn.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            this.imageButton1.Switch = !this.imageButton1.Switch;
            this.smartButton1.Switch = !this.smartButton1.Switch;
            this.smartImage1.Switch = !this.smartImage1.Switch;
        }

        private void smartButton2_Click(object sender, EventArgs e)
        {
            this.smartButton2.Enabled = false;
        }

        /// <summary>
        /// This is the only way smartButton2 becomes enabled again.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            this.smartButton2.Enabled = true;
        }
    }
}
