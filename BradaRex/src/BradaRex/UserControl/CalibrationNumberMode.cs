/*
 * Enumerates three calibration number modes, None, Major and All, valued 0 to 2.
 */
namespace BradaRex.UserControl {
    public enum CalibrationNumberMode { None, Major, All }
}
