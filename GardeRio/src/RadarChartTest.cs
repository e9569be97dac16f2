/*
 * A test form with a radar chart and a combo box that sets the chart's value space model. The
 * designer fills the chart with sixteen values and a linear model with Minimum 0 and Maximum 100.
 * The constructor then replaces the fill colour. Picking a combo item passes the item's text to
 * str2SM, which builds a new model, and the result is assigned to the chart.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BradaRex.Mathematical.SpaceModels;

namespace GardeRio
{
    /// <summary>
    /// Radar Chart Test
    /// </summary>
    public class RadarChartTest : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// It is created and configured only in InitializeComponent, so the constructor must call
        /// that method before touching the chart.
        /// </summary>
        private System.Windows.Forms.RadarChart radarChart1;
        private System.Windows.Forms.ComboBox comboBox2;

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
            BradaRex.Mathematical.SpaceModels.LinearSpaceModel linearSpaceModel1 = new BradaRex.Mathematical.SpaceModels.LinearSpaceModel();
            this.radarChart1 = new System.Windows.Forms.RadarChart();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // radarChart1
            // 
            this.radarChart1.BackColor = System.Drawing.Color.Transparent;
            this.radarChart1.CalibrationColor = System.Drawing.Color.DarkGray;
            this.radarChart1.CalibrationFont = new System.Drawing.Font("Arial", 10F);
            this.radarChart1.CalibrationNumber = BradaRex.UserControl.CalibrationNumberMode.Major;
            this.radarChart1.CalibrationNumberColor = System.Drawing.Color.DimGray;
            this.radarChart1.CalibrationRatio = 0.1D;
            this.radarChart1.CalibrationWidth = 2F;
            this.radarChart1.CausesValidation = false;
            this.radarChart1.FillColor = System.Drawing.Color.Transparent;
            this.radarChart1.Location = new System.Drawing.Point(12, 41);
            this.radarChart1.MajorCalibration = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.radarChart1.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.radarChart1.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            65536});
            this.radarChart1.MinorCalibration = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.radarChart1.Name = "radarChart1";
            this.radarChart1.NeedleColor = System.Drawing.Color.Red;
            this.radarChart1.NeedleWidth = 2F;
            this.radarChart1.NumberColor = System.Drawing.Color.Blue;
            this.radarChart1.NumberFont = new System.Drawing.Font("Arial", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radarChart1.NumberPosition = System.Windows.Forms.RadarChartNumberPosition.OnBorder;
            this.radarChart1.Size = new System.Drawing.Size(356, 356);
            this.radarChart1.Spoke = 7;
            this.radarChart1.SpokeColor = System.Drawing.Color.Black;
            this.radarChart1.SpokeWidth = 2F;
            this.radarChart1.TabIndex = 0;
            this.radarChart1.TabStop = false;
            this.radarChart1.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.radarChart1.Values = new decimal[] {
        25.0M,
        84.3M,
        66.6666M,
        11M,
        15.0M,
        42M,
        100M,
        100M,
        0.0M,
        0.0M,
        0.0M,
        0.0M,
        0.0M,
        0.0M,
        0.0M,
        0.0M};
            linearSpaceModel1.Maximum = 100D;
            linearSpaceModel1.Minimum = 0D;
            this.radarChart1.ValueSpaceModel = linearSpaceModel1;
            // 
            // comboBox2
            // 
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Items.AddRange(new object[] {
            "Linear",
            "Exponential",
            "Logarithmic",
            "SquareRoot"});
            this.comboBox2.Location = new System.Drawing.Point(12, 12);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(152, 23);
            this.comboBox2.TabIndex = 6;
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            // 
            // RadarChartTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(666, 519);
            this.Controls.Add(this.radarChart1);
            this.Controls.Add(this.comboBox2);
            this.Name = "RadarChartTest";
            this.Text = "s";
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Constructor
        /// </summary>
        public RadarChartTest()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();
            // Replaces the designer's Transparent fill; alpha 128 of 255 makes the violet about
            // half transparent.
            radarChart1.FillColor = System.Drawing.Color.FromArgb(128, System.Drawing.Color.Violet);
        }

        /// <summary>
        /// A null str throws at ToUpper, because the string is upper-cased before it is compared.
        /// </summary>
        private SpaceModel str2SM ( string str )
        {
            // Compared upper-cased, so item text matches in any case; any other text yields null.
            switch( str.ToUpper())
            {
                case "LINEAR":
                    // Every model here is built with (0, 22), unlike the designer's linear model
                    // with Minimum 0 and Maximum 100.
                    return new LinearSpaceModel(0d,22d);
                case "EXPONENTIAL":
                    return new ExponentialSpaceModel(0d,22d);
                case "LOGARITHMIC":
                    return new LogarithmicSpaceModel(0d,22d);
                case "SQUAREROOT":
                    return new SquareRootSpaceModel(0d,22d);
                default:
                    // All four combo items match a case above, so this default is reached only
                    // with other text.
                    return null;
            }
        }

        /// <summary>
        /// With DropDownList, Text equals the selected item, so picking "SquareRoot" upper-cases to
        /// "SQUAREROOT" and yields a SquareRootSpaceModel over (0, 22).
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Matches on item text, not index, so renaming a combo item needs the same name in
            // str2SM.
            radarChart1.ValueSpaceModel = this.str2SM(this.comboBox2.Text);
        }
    }
}
