/*
 * Pairs two channels with a length mode and derives the playback length from them. In Custom mode
 * Length returns the stored value; in Maximum or Minimum mode it returns a figure recalculated
 * whenever the mode or either channel's length changes.
 */
using System;

using BradaRex.Media;

namespace TalviBex.Settings {
	public enum DuoPlayLengthMode {
		Custom,
		Maximum,
		Minimum,
	}
	public class DuoPlayConfig {
		DuoPlayChannel _left = new DuoPlayChannel(String.Empty, 0);
		DuoPlayChannel _right = new DuoPlayChannel(String.Empty, 0);
		DuoPlayLengthMode _mode;
		int _length;
		int _calcLength;

		public DuoPlayConfig() {
			_left.LengthChanged += new Action<int>(_channel_LengthChanged);
			_right.LengthChanged += new Action<int>(_channel_LengthChanged);
		}

		void _channel_LengthChanged(int obj) {
			calcLength();
		}

		public bool Valid {
			get {
				if (_left == null || _right == null) return false;
				if (_left.File == String.Empty || _right.File == String.Empty) return false;
				if (_left.Length <= 0 || _right.Length <= 0 || Length < 0) return false;
				if (!System.IO.File.Exists(_left.File) || !System.IO.File.Exists(_right.File)) return false;
				return true;
			}
		}
		public DuoPlayChannel Left {
			get {
				return _left;
			}
		}
		public DuoPlayChannel Right {
			get {
				return _right;
			}
		}
		public DuoPlayLengthMode Mode {
			get {
				return _mode;
			}
			set {
				_mode = value;
				calcLength();
			}
		}
		public int Length {
			get {
				if (_mode == DuoPlayLengthMode.Custom) {
					return _length;
				} else {
					return _calcLength;
				}
			}
			set {
				_length = value;
			}
		}
		/// <summary>
		/// Needs no recalculation, as Max and Min are symmetric and both channels carry the same
		/// handler.
		/// </summary>
		public void Swap() {
			var tmp = _left;
			_left = _right;
			_right = tmp;
		}

		/// <summary>
		/// Skipped while the configuration is invalid, so the previous figure stays. Each channel
		/// counts Length minus Skip: left 300 with Skip 10 and right 250 with Skip 0 give 290 for
		/// Maximum and 250 for Minimum, while Custom leaves _calcLength untouched.
		/// </summary>
		private void calcLength() {
			if (!Valid) return; // エラーなので何もしない
			switch (_mode) {
				case DuoPlayLengthMode.Maximum:
					_calcLength = Math.Max(_left.Length - _left.Skip, _right.Length - _right.Skip);
					break;
				case DuoPlayLengthMode.Minimum:
					_calcLength = Math.Min(_left.Length - _left.Skip, _right.Length - _right.Skip);
					break;
			}
		}
	}
}
