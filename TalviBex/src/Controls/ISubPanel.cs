/*
 * Contract for panels that reapply colours and load or save their settings.
 */
namespace TalviBex.Controls {
	public interface ISubPanel {
		void ApplyColor();

		void LoadSetting();

		void SaveSetting();
	}
}
