/*
 * A test form with three dice controls. Each die has its own roll button, and one wide button
 * rolls all three. Every click handler draws from the shared field r and writes the result to a
 * die's Value. The constructor runs the designer setup first and then changes the style of dice3.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace GardeRio
{
    /// <summary>
    /// Dice Test
    /// </summary>
    public class DiceTest : System.Windows.Forms.Form
    {
        /// <summary>
        /// It is not assigned in the code shown, so Dispose skips it while it stays null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SixSidedDice dice1;
        private System.Windows.Forms.SixSidedDice dice2;
        private System.Windows.Forms.SixSidedDice dice3;
        private System.Windows.Forms.Button roll1;
        private System.Windows.Forms.Button roll2;
        private System.Windows.Forms.Button roll3;
        private System.Windows.Forms.Button rollAll;

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when disposing is true. base.Dispose runs in
            // either case so the form's own handles are freed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Windows フォーム デザイナで生成されたコード
        /// </summary>
        private void InitializeComponent()
        {
            this.roll1 = new System.Windows.Forms.Button();
            this.roll2 = new System.Windows.Forms.Button();
            this.roll3 = new System.Windows.Forms.Button();
            this.rollAll = new System.Windows.Forms.Button();
            this.dice3 = new System.Windows.Forms.SixSidedDice();
            this.dice2 = new System.Windows.Forms.SixSidedDice();
            this.dice1 = new System.Windows.Forms.SixSidedDice();
            this.SuspendLayout();
            // 
            // roll1
            // 
            this.roll1.Location = new System.Drawing.Point(12, 94);
            this.roll1.Name = "roll1";
            this.roll1.Size = new System.Drawing.Size(76, 23);
            this.roll1.TabIndex = 1;
            this.roll1.Text = "roll";
            this.roll1.UseVisualStyleBackColor = true;
            this.roll1.Click += new System.EventHandler(this.roll1_Click);
            // 
            // roll2
            // 
            this.roll2.Location = new System.Drawing.Point(94, 94);
            this.roll2.Name = "roll2";
            this.roll2.Size = new System.Drawing.Size(76, 23);
            this.roll2.TabIndex = 4;
            this.roll2.Text = "roll";
            this.roll2.UseVisualStyleBackColor = true;
            this.roll2.Click += new System.EventHandler(this.roll2_Click);
            // 
            // roll3
            // 
            this.roll3.Location = new System.Drawing.Point(176, 94);
            this.roll3.Name = "roll3";
            this.roll3.Size = new System.Drawing.Size(76, 23);
            this.roll3.TabIndex = 5;
            this.roll3.Text = "roll";
            this.roll3.UseVisualStyleBackColor = true;
            this.roll3.Click += new System.EventHandler(this.roll3_Click);
            // 
            // rollAll
            // 
            this.rollAll.Location = new System.Drawing.Point(12, 123);
            this.rollAll.Name = "rollAll";
            this.rollAll.Size = new System.Drawing.Size(240, 23);
            this.rollAll.TabIndex = 6;
            this.rollAll.Text = "roll";
            this.rollAll.UseVisualStyleBackColor = true;
            this.rollAll.Click += new System.EventHandler(this.rollAll_Click);
            // 
            // dice3
            // 
            this.dice3.AlternativeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.dice3.BackColor = System.Drawing.Color.Transparent;
            this.dice3.CausesValidation = false;
            this.dice3.FaceColor = System.Drawing.Color.White;
            this.dice3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.dice3.KeepSquare = true;
            this.dice3.Location = new System.Drawing.Point(176, 12);
            this.dice3.Name = "dice3";
            this.dice3.RoundAngle = 0.6F;
            this.dice3.Size = new System.Drawing.Size(76, 76);
            this.dice3.Style = System.Windows.Forms.SixSidedDiceStyle.None;
            this.dice3.TabIndex = 3;
            this.dice3.TabStop = false;
            this.dice3.Text = null;
            this.dice3.Value = 1;
            // 
            // dice2
            // 
            this.dice2.AlternativeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.dice2.BackColor = System.Drawing.Color.Transparent;
            this.dice2.CausesValidation = false;
            this.dice2.FaceColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.dice2.ForeColor = System.Drawing.Color.White;
            this.dice2.KeepSquare = true;
            this.dice2.Location = new System.Drawing.Point(94, 12);
            this.dice2.Name = "dice2";
            this.dice2.RoundAngle = 0.3F;
            this.dice2.Size = new System.Drawing.Size(76, 76);
            this.dice2.Style = System.Windows.Forms.SixSidedDiceStyle.Alternative3;
            this.dice2.TabIndex = 2;
            this.dice2.TabStop = false;
            this.dice2.Text = null;
            this.dice2.Value = 1;
            // 
            // dice1
            // 
            this.dice1.AlternativeColor = System.Drawing.Color.Red;
            this.dice1.BackColor = System.Drawing.Color.Transparent;
            this.dice1.CausesValidation = false;
            this.dice1.FaceColor = System.Drawing.Color.White;
            this.dice1.ForeColor = System.Drawing.Color.Black;
            this.dice1.KeepSquare = true;
            this.dice1.Location = new System.Drawing.Point(12, 12);
            this.dice1.Name = "dice1";
            this.dice1.RoundAngle = 0.5F;
            this.dice1.Size = new System.Drawing.Size(76, 76);
            this.dice1.Style = System.Windows.Forms.SixSidedDiceStyle.Alternative1 | System.Windows.Forms.SixSidedDiceStyle.BiggerDot1;
            this.dice1.TabIndex = 0;
            this.dice1.TabStop = false;
            this.dice1.Text = null;
            this.dice1.Value = 1;
            // 
            // DiceTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(282, 255);
            this.Controls.Add(this.rollAll);
            this.Controls.Add(this.roll3);
            this.Controls.Add(this.roll2);
            this.Controls.Add(this.dice3);
            this.Controls.Add(this.dice2);
            this.Controls.Add(this.roll1);
            this.Controls.Add(this.dice1);
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = "DiceTest";
            this.Text = "DiceTest";
            this.ResumeLayout(false);

        }

        /// <summary>
        /// One generator for the form; Random instances created in quick succession can share a
        /// time-based seed and repeat rolls.
        /// </summary>
        private Random r = new Random();

        /// <summary>
        /// Constructor
        /// </summary>
        public DiceTest()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();
            // Runs after InitializeComponent, so this style replaces the designer's None
            // for dice3.
            dice3.Style = SixSidedDiceStyle.Alternative3 | SixSidedDiceStyle.CompactDots;
        }

        /// <summary>
        /// Each single-roll handler changes only its own die, so the other dice keep their faces.
        /// </summary>
        private void roll1_Click(object sender, EventArgs e)
        {
            // The upper bound is exclusive, so values run 1 to 6.
            dice1.Value = r.Next(1, 7);
        }

        private void roll2_Click(object sender, EventArgs e)
        {
            dice2.Value = r.Next(1, 7);
        }

        private void roll3_Click(object sender, EventArgs e)
        {
            dice3.Value = r.Next(1, 7);
        }

        /// <summary>
        /// Three separate draws from the one generator, so the dice are independent and may show
        /// the same value.
        /// </summary>
        private void rollAll_Click(object sender, EventArgs e)
        {
            dice1.Value = r.Next(1, 7);
            dice2.Value = r.Next(1, 7);
            dice3.Value = r.Next(1, 7);
        }
    }
}
