/*
 * Shows in a property grid the Coloration object read by reflection from a UI instance's private
 * _color field; Refresh only repaints the grid from that same object's current values.
 */
using System;
using System.Windows.Forms;
using TalviBex.Colors;
using System.Reflection;

namespace TalviBex {
	public partial class Debugger : Form {
		public Debugger(UI ui) {
			_ui = ui;
			InitializeComponent();
			bindColoration();
		}

		#region --- Coloration ---
		private Coloration _color;
		private UI _ui;

		private void bindColoration() {
			FieldInfo fi = typeof(UI).GetField("_color", BindingFlags.NonPublic | BindingFlags.Instance);
			_color = fi.GetValue(_ui) as Coloration;
			colorProperty.SelectedObject = _color;
		}

		private void refreshUI_Click(object sender, EventArgs e) {
			colorProperty.Refresh();
		}
		#endregion
	}
}
