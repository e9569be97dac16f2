/*
 * Contract for a media player: volume, balance, speed and position as floats, sequence and loop
 * modes, transport commands that return bool, and events for errors, completion, status, progress
 * and loaded media, with two delegate types carrying float and string payloads.
 */
using System;
using BradaRex.Media;

namespace TalviBex.Players {
	public delegate void ValueHandler(object sender, float value);
	public delegate void MessageHandler(object sender, string data);
	public enum SequenceMode { Normal, Shuffle, Random }
	public enum LoopMode { NoLoop, LoopOne, Loop }
	public interface IPlayer {
		SequenceMode Sequence { get; set; }
		LoopMode Loop { get; set; }
		PlayerStatus Status { get; }
		float Length { get; }
		float Balance { get; set; }
		float Volume { get; set; }
		float Speed { get; set; }
		float Position { get; set; }

		event PlayerErrorHandler Error;

		event EventHandler PlaybackCompleted;

		event PlayerStatusHandler StatusChanged;

		event ValueHandler PlaybackProgressChanged;

		event MessageHandler MediaLoaded;

		bool LoadDefault();

		bool Load(string file);

		bool Play();

		bool Pause();

		bool Stop();

		bool Next();

		bool Previous();
	}
}
