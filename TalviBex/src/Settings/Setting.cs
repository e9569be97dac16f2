/*
 * Holds user preferences as public fields with their defaults and persists the whole object as
 * XML. The XML goes either into a file resolved against the current working directory or into a
 * string value under a current-user registry key. Portable mode is signalled only by that file's
 * existence. Every load and save method swallows exceptions and returns null or false instead.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing;
using TalviBex.Players;
using System.IO;
using Microsoft.Win32;

namespace TalviBex.Settings {
	[Serializable]
	public class Setting {
		#region --- Properties ---
		public static bool CheckPortable() {
			return File.Exists(Setting.CONFIG_FILE);
		}

		public String Folder = String.Empty;
		public Point Position = new Point(0, 0);
		public Size Size = new Size(800, 480);
		public FormWindowState WindowState;
		public Single Volumn = 100;
		public Single Balance;
		public LoopMode Loop;
		public SequenceMode Sequence;
		public Boolean Portable;
		public Boolean MinimizeToTray;
		public Boolean RememberFolder = true;
		public Boolean RememberLayout = true;
		public Int32 PrimaryColor = -4281102;
		public Int32 SecondaryColor = -11848303;
		public Int32 Calibration = 3;
		public Decimal Speed = 1.0m;

		public Boolean AllowPCM = true;
		public Boolean AllowMPEG = true;
		public Boolean AllowOGG = true;
		public Boolean AllowWM = true;
		public Boolean AllowMIDI = true;
		#endregion

		#region --- Registry ---
		const String KEY_PATH = @"SOFTWARE\Sample Works\TalviBex";
		const String CONFIG_NAME = "XSConfig";
		/// <summary>
		/// Returns null when the key or the value is missing or the XML cannot be read.
		/// </summary>
		public static Setting LoadFromRegistry() {
			Setting setting = null;
			try {
				RegistryKey key = Registry.CurrentUser;
				key = key.OpenSubKey(KEY_PATH);
				if (key == null) return null;
				Object o = key.GetValue(CONFIG_NAME);
				key.Close();
				// A missing or non-string value yields null, so the caller falls back to defaults.
				if (o == null || !(o is String)) return null;
				XmlSerializer xml = new XmlSerializer(typeof(Setting));
				StringReader sr = new StringReader(o as String);
				setting = xml.Deserialize(sr) as Setting;
			}
			catch {
				return null;
			}
			return setting;
		}
		/// <summary>
		/// Returns false only if writing the registry fails; the file deletion afterwards cannot
		/// change the result.
		/// </summary>
		public static Boolean SaveToRegistry(Setting setting) {
			try {
				RegistryKey key = Registry.CurrentUser;
				RegistryKey subKey = key.CreateSubKey(KEY_PATH);
				XmlSerializer xml = new XmlSerializer(setting.GetType());
				StringWriter sw = new StringWriter();
				xml.Serialize(sw, setting);
				subKey.SetValue(CONFIG_NAME, sw.ToString());
				subKey.Close();
			}
			catch {
				return false;
			}
			// After a successful registry save the portable file is deleted, so CheckPortable
			// reports false on the next start; a failed delete is ignored.
			try {
				File.Delete(CONFIG_FILE);
			}
			catch { }
			return true;
		}
		#endregion

		#region --- File ---
		const String CONFIG_FILE = "TalviBex.cfg";
		public static Setting LoadFromFile() {
			if (!File.Exists(CONFIG_FILE)) return null;
			Setting setting = null;
			try {
				using (StreamReader sr = new StreamReader(CONFIG_FILE)) {
					XmlSerializer xml = new XmlSerializer(typeof(Setting));
					setting = xml.Deserialize(sr) as Setting;
				}
			}
			catch {
				return null;
			}
			return setting;
		}
		public static Boolean SaveToFile(Setting setting) {
			try {
				// StreamWriter overwrites any existing file, and creating the file is what makes
				// CheckPortable true later.
				using (StreamWriter sw = new StreamWriter(CONFIG_FILE)) {
					XmlSerializer xml = new XmlSerializer(setting.GetType());
					xml.Serialize(sw, setting);
				}
			}
			catch {
				return false;
			}
			return true;
		}
		#endregion
	}
}
