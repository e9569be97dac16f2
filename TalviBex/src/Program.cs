/*
 * Entry point: enables GDI+ compatible text rendering, then runs the UI form on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace TalviBex {
	static class Program {
		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main() {
			Application.SetCompatibleTextRenderingDefault(true);
			Application.Run(new UI());
		}
	}
}
