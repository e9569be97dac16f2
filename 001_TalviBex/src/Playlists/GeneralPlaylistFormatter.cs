using System;
using System.Collections.Generic;

namespace TalviBex.Playlists {
	/// <summary>
	/// Neither operation is implemented; both throw NotSupportedException.
	/// </summary>
	public class GeneralPlaylistFormatter : IPlaylistFormatter {
		public IEnumerable<string> Import(string file) {
			throw new NotSupportedException();
		}

		public bool Export(string file, IEnumerable<string> list, bool overwrite = false) {
			throw new NotSupportedException();
		}
	}
}
