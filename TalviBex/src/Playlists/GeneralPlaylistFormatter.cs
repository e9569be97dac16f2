using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TalviBex.Playlists {
	/// <summary>
	/// A playlist as its file paths, one per line.
	/// </summary>
	public class GeneralPlaylistFormatter : IPlaylistFormatter {
		public IEnumerable<string> Import(string file) {
			return File.ReadAllLines(file).Where(line => line.Length > 0).ToArray();
		}

		public bool Export(string file, IEnumerable<string> list, bool overwrite = false) {
			if (!overwrite && File.Exists(file)) {
				return false;
			}
			File.WriteAllLines(file, list);
			return true;
		}
	}
}
