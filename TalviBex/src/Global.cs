/*
 * Holds the process-wide shared state in one Global instance, created by a static initializer. At
 * construction it loads settings from the portable file when that file exists, otherwise from the
 * registry, and falls back to defaults. It exposes those settings with the colour scheme, dingbat
 * font, playlist, current playlist index and a playback kernel created on first use. storeSetting
 * writes settings back to the store that the Portable flag selects.
 */
using System;
using TalviBex.Colors;
using TalviBex.Players;
using TalviBex.Settings;

namespace TalviBex {
	public class Global {
		PlaybackKernel _kernel;

		#region --- Singleton ---
		static Global _instance = new Global();
		public static Global Instance {
			get { return _instance; }
		}

		private Global() {
			initSetting();
			initDuoPlayConfig();
		}

		/// <summary>
		/// Settings are stored when the main window closes, and again when the finalizer runs.
		/// </summary>
		~Global() {
			storeSetting();
		}
		#endregion

		#region --- Properties ---
		public PlaybackKernel Kernel {
			get {
				// The lock ensures concurrent first calls create only one PlaybackKernel; every
				// later read still takes the lock.
				lock (this) {
					if (_kernel == null) {
						_kernel = new PlaybackKernel();
					}
				}
				return _kernel;
			}
		}
		public Setting Setting {
			get { return _setting; }
		}
		public Coloration Coloration {
			get { return _coloration; }
		}
		public DingbatFont DingbatFontGenerator {
			get { return _dingbatFont; }
		}
		public TalviBex.Playlists.Playlist Playlist {
			get { return _playlist; }
		}
		public int PlaylistIndex {
			get { return _playlistIndex; }
			set {
				// Clamps the index: -1 becomes 0 when the playlist has items, and values past the
				// end become Count - 1. With 3 items, 5 becomes 2; with an empty list, any value
				// from 0 up becomes -1. Other negative values pass through unchanged.
				if (value == -1 && _playlist.Count > 0) {
					value = 0;
				}
				else if(value >= _playlist.Count) {
					value = _playlist.Count - 1;
				}
				_playlistIndex = value;
			}
		}
		public DuoPlayConfig DuoPlayConfig {
			get { return _config; }
		}
		#endregion

		private Setting _setting;
		private DuoPlayConfig _config;
		private Coloration _coloration = new Coloration();
		private DingbatFont _dingbatFont = new DingbatFont();
		private TalviBex.Playlists.Playlist _playlist = new TalviBex.Playlists.Playlist();
		private Int32 _playlistIndex = -1;

		#region --- Setting ---
		private void initSetting() {
			_setting = Setting.CheckPortable() ? Setting.LoadFromFile() : Setting.LoadFromRegistry();
			// Both loaders return null on any failure, so defaults are used instead.
			if (_setting == null) {
				_setting = new Setting();
			}
		}

		private void initDuoPlayConfig() {
			_config = new DuoPlayConfig();
		}

		internal void storeSetting() {
			if (_setting.Portable) {
				Setting.SaveToFile(_setting);
			}
			else {
				Setting.SaveToRegistry(_setting);
			}
		}
		#endregion
	}
}
