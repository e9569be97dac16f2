/*
 * Meter surface spans whose values equal their degrees: 60, 90, 120.
 */
using BradaRex.ExtensionMethod;
using System.Drawing.Drawing2D;

namespace System.Windows.Forms {
    public enum AnalogMeterSurfaceDegree { Degree60 = 60, Degree90 = 90, Degree120 = 120 }
}
