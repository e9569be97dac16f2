// Stand-in for WPF's System.Windows.Media.MediaPlayer (PresentationCore), which Mono lacks; it
// stands for the sound device, which this machine has not either. It does the player's work but
// the sound: it reads the length of a WAV file from its header, reports a file it cannot read as
// audio through MediaFailed, moves the position on by the clock times SpeedRatio while playing and
// raises MediaEnded at the end. Its events arrive on the thread that made it (the UI thread),
// through a WinForms timer. Only the members that BradaRex.Media.WMPlayer calls are here.
using System.IO;
using System.Text;

namespace System.Windows
{
    public struct Duration
    {
        private readonly TimeSpan? _timeSpan;

        public Duration(TimeSpan timeSpan)
        {
            _timeSpan = timeSpan;
        }

        public bool HasTimeSpan
        {
            get { return _timeSpan.HasValue; }
        }

        /// <summary>
        /// Throws while the length is not known, as WPF's Duration.Automatic does.
        /// </summary>
        public TimeSpan TimeSpan
        {
            get
            {
                if (!_timeSpan.HasValue)
                    throw new InvalidOperationException("The duration is not known.");
                return _timeSpan.Value;
            }
        }
    }
}

namespace System.Windows.Media
{
    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(Exception errorException)
        {
            ErrorException = errorException;
        }

        public Exception ErrorException { get; private set; }
    }

    public class MediaPlayer
    {
        private System.Windows.Forms.Timer _clock;
        private readonly Diagnostics.Stopwatch _watch = new Diagnostics.Stopwatch();
        private Uri _source;
        private bool _opening;
        private Duration _duration;
        private TimeSpan _position;
        private double _speedRatio = 1;

        public event EventHandler MediaOpened;
        public event EventHandler MediaEnded;
        public event EventHandler<ExceptionEventArgs> MediaFailed;

        public Uri Source
        {
            get { return _source; }
        }

        public bool CanPause
        {
            get { return _source != null && !_opening; }
        }

        public Duration NaturalDuration
        {
            get { return _duration; }
        }

        public TimeSpan Position
        {
            get
            {
                return _position + TimeSpan.FromTicks((long)(_watch.Elapsed.Ticks * _speedRatio));
            }
            set
            {
                _position = value < TimeSpan.Zero ? TimeSpan.Zero : value;
                if (_duration.HasTimeSpan && _position > _duration.TimeSpan)
                    _position = _duration.TimeSpan;
                if (_watch.IsRunning)
                    _watch.Restart();
                else
                    _watch.Reset();
            }
        }

        public double SpeedRatio
        {
            get { return _speedRatio; }
            set
            {
                // The time played so far keeps the old ratio.
                Position = Position;
                _speedRatio = value;
            }
        }

        public double Volume { get; set; }

        public double Balance { get; set; }

        public void Open(Uri source)
        {
            Close();
            _source = source;
            _opening = true;
            // A new timer for each file: a WinForms timer does not tick again while its own Tick
            // runs, and a file is often opened from the MediaEnded of the one before.
            _clock = new System.Windows.Forms.Timer();
            _clock.Interval = 15;
            _clock.Tick += tick;
            _clock.Start();
        }

        public void Close()
        {
            if (_clock != null)
                _clock.Dispose();
            _clock = null;
            _watch.Reset();
            _source = null;
            _opening = false;
            _duration = new Duration();
            _position = TimeSpan.Zero;
        }

        public void Play()
        {
            if (_source != null)
                _watch.Start();
        }

        public void Pause()
        {
            Position = Position;
            _watch.Reset();
        }

        public void Stop()
        {
            _watch.Reset();
            _position = TimeSpan.Zero;
        }

        private void tick(object sender, EventArgs e)
        {
            if (_opening)
            {
                _opening = false;
                try
                {
                    _duration = new Duration(readWaveLength(_source.LocalPath));
                }
                catch (Exception ex)
                {
                    if (MediaFailed != null)
                        MediaFailed(this, new ExceptionEventArgs(ex));
                    return;
                }
                if (MediaOpened != null)
                    MediaOpened(this, EventArgs.Empty);
            }
            else if (_watch.IsRunning && Position >= _duration.TimeSpan)
            {
                _watch.Reset();
                _position = _duration.TimeSpan;
                if (MediaEnded != null)
                    MediaEnded(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The length of a RIFF WAVE file: the size of its data chunk over the byte rate of its
        /// fmt chunk.
        /// </summary>
        private static TimeSpan readWaveLength(string path)
        {
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path), Encoding.ASCII))
            {
                if (new string(reader.ReadChars(4)) != "RIFF")
                    throw new InvalidDataException(path + " is not a RIFF file.");
                reader.ReadInt32();
                if (new string(reader.ReadChars(4)) != "WAVE")
                    throw new InvalidDataException(path + " is not a WAVE file.");
                int byteRate = 0;
                while (reader.BaseStream.Position + 8 <= reader.BaseStream.Length)
                {
                    string chunk = new string(reader.ReadChars(4));
                    int size = reader.ReadInt32();
                    if (chunk == "fmt ")
                    {
                        reader.ReadBytes(8);
                        byteRate = reader.ReadInt32();
                        reader.ReadBytes(size - 12 + (size & 1));
                    }
                    else if (chunk == "data" && byteRate > 0)
                    {
                        return TimeSpan.FromTicks((long)((double)size / byteRate * TimeSpan.TicksPerSecond));
                    }
                    else
                    {
                        reader.BaseStream.Seek(size + (size & 1), SeekOrigin.Current);
                    }
                }
                throw new InvalidDataException(path + " has no audio data.");
            }
        }
    }
}
