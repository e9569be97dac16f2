/*
 * Renders one seven-segment digit: the Digit enum value, also exposed to the base class as an
 * integer Value, indexes MAP to get a 7-bit mask, and each bit decides whether one of seven fixed
 * hexagonal strokes is filled with the lit brush or the unlit brush. The stroke polygons are built
 * once, by the static constructor, in a 12 by 20 unit space, and paintDigit scales them to the
 * control's current size. Setting either Digit or Value repaints the control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace System.Windows.Forms {
    [ToolboxBitmap(typeof(SevenSegmentDisplay), "SevenSegmentDisplay.png")]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [DefaultBindingProperty("Value")]
    [ComVisible(true)]
    public class SevenSegmentDisplay : BradaRex.UserControl.LEDDigitDisplay {
        private SevenSegmentDisplayDigit _digit;
        /// <summary>
        /// The setter calls Refresh, so the control redraws as soon as the digit changes.
        /// </summary>
        [Category("Behavior")]
        [Description("Get or set digit.")]
        public SevenSegmentDisplayDigit Digit {
            get {
                return _digit;
            }
            set {
                _digit = value;
                Refresh();
            }
        }

        public override int Value {
            get {
                return (int)Digit;
            }
            set {
                // The upper bound is the number of values declared in the digit enum, which is
                // read through reflection on the current field's type. The check also keeps the
                // later MAP lookup within the accepted range.
                if (value < 0 || value >= Enum.GetValues(_digit.GetType()).Length) {
                    throw new InvalidCastException();
                }
                Digit = (SevenSegmentDisplayDigit)value;
            }
        }

        public SevenSegmentDisplay() {
            InitializeComponent();
        }

        /// <summary>
        /// Holds one polygon per segment. The index of each polygon must match its bit in MASK,
        /// because paintDigit pairs stroke[i] with MASK[i].
        /// </summary>
        static readonly List<Point[]> stroke = new List<Point[]>(7);
        static readonly int[] MAP = { 0x7E, 0x30, 0x6D, 0x79, 0x33, 0x5B, 0x5F, 0x70, 0x7F, 0x7B, 0x77, 0x1F, 0x4E, 0x3D, 0x4F, 0x47 };
        /// <summary>
        /// MASK[i] selects the mask bit for stroke i, from bit 6 for stroke 0 down to bit 0 for
        /// stroke 6.
        /// </summary>
        static readonly int[] MASK = { 64, 32, 16, 8, 4, 2, 1 };

        /// <summary>
        /// Builds a flat hexagon that is 8 units long and 2 units thick. When vertical is true it
        /// runs along X from 0 to 8 and spans Y from -1 to 1; otherwise it runs along Y. It is then
        /// shifted by offset.
        /// </summary>
        static private Point[] strokeBuilder(bool vertical, Point offset) {
            Point[] p = 
                vertical ?
                new Point[]{ new Point(0, 0), new Point(1, -1), new Point(7, -1), new Point(8, 0), new Point(7, 1), new Point(1, 1) } :
                new Point[]{ new Point(0, 0), new Point(-1, 1), new Point(-1, 7), new Point(0, 8), new Point(1, 7), new Point(1, 1) };
            // Point is a struct, so indexing the array element changes the stored point in place;
            // going through a foreach copy would not.
            for (int i = 0; i < p.Length; i++) {
                p[i].X += offset.X;
                p[i].Y += offset.Y;
            }
            return p;
        }

        /// <summary>
        /// The strokes are added in this order: top (y 2), right upper, right lower, bottom (y 18),
        /// left lower, left upper and middle (y 10). All of them fall inside the 12 by 20 design
        /// box.
        /// </summary>
        static SevenSegmentDisplay() {
            stroke.Add( strokeBuilder(true, new Point(2, 2)) );
            stroke.Add( strokeBuilder(false, new Point(10, 2)) );
            stroke.Add( strokeBuilder(false, new Point(10, 10)) );
            stroke.Add( strokeBuilder(true, new Point(2, 18)) );
            stroke.Add( strokeBuilder(false, new Point(2, 10)) );
            stroke.Add( strokeBuilder(false, new Point(2, 2)) );
            stroke.Add( strokeBuilder(true, new Point(2, 10)) );
        }

        protected internal override void paintDigit(Graphics g) {
            int mask = MAP[this.Value];
            // Maps the 12 by 20 design box onto the whole control. For example, a 60 by 100
            // control scales by 5 in both directions, so each 8-unit stroke is drawn 40 pixels
            // long.
            g.ScaleTransform((float)this.Size.Width / 12, (float)this.Size.Height / 20);
            for (int i = 0; i < MASK.Length; i++) {
                // Unlit segments are still filled, with the off brush, so the full digit outline
                // stays visible.
                if ((mask & MASK[i]) == MASK[i]) {
                    g.FillPolygon(_foreBrush, stroke[i]);
                } else {
                    g.FillPolygon(_offBrush, stroke[i]);
                }
            }
            // Clears the scale so later drawing on this Graphics is back in pixel units.
            g.ResetTransform();
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // Disposes the designer container only on an explicit Dispose and not during
            // finalization, then lets the base class release its own resources.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
