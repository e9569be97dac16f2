/*
 * Contract for reading playlist files into entries and writing them back, optionally refusing to
 * overwrite.
 */
using System.Collections.Generic;

namespace TalviBex.Playlists {
	public delegate void PlaylistItemChanged(object sender, int[] index, string[] media);

	public interface IPlaylistFormatter {

		IEnumerable<string> Import(string file);

		bool Export(string file, IEnumerable<string> list, bool overwrite = false);

	}
}
