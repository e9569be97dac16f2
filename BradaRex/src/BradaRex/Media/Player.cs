/*
 * Wraps a media backend in a status-checked API: each public command such as Open, Play or Pause
 * first checks the current PlayerStatus, then calls the matching protected abstract operation, and
 * moves the status only when that operation returns true. Speed, volume and balance are clamped
 * and cached here, and the cache is sent to the backend again after every successful play. Status
 * moves go through changeStatus, which records the previous status and raises StatusChanged.
 * Subclasses report end of playback and errors through OnPlaybackCompleted and OnError. Times are
 * integer milliseconds throughout.
 */
using System;
using System.Windows.Threading;

namespace BradaRex.Media
{
    /// <summary>
    /// Status machine: NoMedia -&gt; Open -&gt; Stopped &lt;-&gt; Playing &lt;-&gt; Paused, and
    /// Close returns to NoMedia only from Stopped. Subclasses supply the lowercase backend
    /// operations, each reporting success as a bool.
    /// </summary>
    public abstract class Player : DispatcherObject
    {
        /// <summary>
        /// Sets the status directly rather than through changeStatus, so no StatusChanged event is
        /// raised for the initial NoMedia.
        /// </summary>
        public Player()
        {
            _status = PlayerStatus.NoMedia;
        }


        /// <summary>
        /// The finalizer steps down through Stop and Close; a Paused player is not closed here.
        /// </summary>
        ~Player()
        {
            if (_status == PlayerStatus.Playing)
            {
                Stop();
            }

            if (_status == PlayerStatus.Stopped)
            {
                Close();
            }
        }


        public event PlayerStatusHandler StatusChanged;

        public event EventHandler PlaybackCompleted;

        public event PlayerErrorHandler Error;

        /// <summary>
        /// Set only by a successful Open; Close leaves it holding the last opened path.
        /// </summary>
        private string _path;

        public string Path
        {
            get
            {
                return _path;
            }
        }

        private float _speed = 1;

        public float Speed
        {
            get { return _speed; }
            set
            {
                _speed = value;

                // Speed is clamped to the range 0.1 to 2.0 and stored even if the backend rejects
                // it.
                if (_speed > 2.0f)
                {
                    _speed = 2.0f;
                }
                else if (_speed < 0.1f)
                {
                    _speed = 0.1f;
                }

                // The backend's result is ignored here; Play sends the cached value again when
                // playback starts.
                setSpeed(_speed);
            }
        }


        private int _length;

        public int Length
        {
            get
            {
                // A length of 0 or less means it is not yet known, so it is queried lazily and
                // cached until Close resets it.
                if (_length <= 0)
                {
                    _length = getLength();
                }

                return _length;
            }
        }


        public string LengthString
        {
            get
            {
                // Shares the lazy query and cache with Length.
                if (_length <= 0)
                {
                    _length = getLength();
                }

                return timeToString(_length);
            }
        }

        public int Position
        {
            get { return getPosition(); }
            set
            {
                // Out-of-range seeks are clamped, e.g. with Length 60000 a value of 90000 seeks to
                // 60000 and -5 seeks to 0; reading Length may query the backend first.
                if (value < 0)
                {
                    value = 0;
                }
                else if (value > Length)
                {
                    value = Length;
                }


                // A seek never changes Status, and a failed seek does nothing further.
                if (setPosition(value))
                {
                    if (_status == PlayerStatus.Playing)
                    {
                        // Resumes playback after seeking while playing.
                        play();
                    }
                }
            }
        }

        public string PositionString
        {
            get
            {
                // Reads the backend on every call rather than a cache, so it follows playback.
                return timeToString(getPosition());
            }
        }

        private float _volume = 1.0f;

        public float Volume
        {
            get { return _volume; }
            set
            {
                // Clamps to 0.0 to 1.0, so 1.5 is sent as 1.0.
                if (value > 1.0f) value = 1.0f;
                if (value < 0.0f) value = 0.0f;

                // Volume and balance are stored only when the backend accepts them, so the getters
                // reflect what was applied.
                if (setVolume(value))
                {
                    _volume = value;
                }
            }
        }

        private float _balance;

        public float Balance
        {
            get { return _balance; }
            set
            {
                // Balance ranges from -1.0 to 1.0.
                if (value > 1.0f)
                {
                    value = 1.0f;
                }
                else if (value < -1.0f)
                {
                    value = -1.0f;
                }

                if (setBalance(value))
                {
                    _balance = value;
                }
            }
        }


        /// <summary>
        /// Holds the status before the most recent change; until the first change it is the enum's
        /// default value.
        /// </summary>
        private PlayerStatus _lastStatus;

        protected PlayerStatus LastStatus
        {
            get { return _lastStatus; }
        }

        private PlayerStatus _status;

        public PlayerStatus Status
        {
            get { return _status; }
        }


        protected void changeStatus(PlayerStatus status)
        {
            // Unchanged status raises no event and keeps LastStatus as it was.
            if (status == _status)
            {
                return;
            }

            // The old status is saved before it is overwritten, so handlers receive both the new
            // and the previous value.
            _lastStatus = _status;
            _status = status;
            OnStatusChanged();
        }

        protected void OnStatusChanged()
        {
            if (StatusChanged != null)
            {
                StatusChanged(this, _status, _lastStatus);
            }
        }

        protected void OnPlaybackCompleted()
        {
            // Status becomes Stopped before PlaybackCompleted fires, so StatusChanged handlers run
            // first and completion handlers already see Stopped; a player that is already Stopped
            // raises only PlaybackCompleted.
            changeStatus(PlayerStatus.Stopped);

            if (PlaybackCompleted != null)
            {
                PlaybackCompleted(this, new EventArgs());
            }
        }

        /// <summary>
        /// Forwards a backend error to Error handlers without touching the status.
        /// </summary>
        protected void OnError(int ID, string msg)
        {
            if (Error != null)
            {
                Error(this, ID, msg);
            }
        }


        public bool Open(string filepath)
        {
            if (_status != PlayerStatus.NoMedia)
            {
                return false;
            }

            // Only the empty string is rejected here; any other path, null included, is passed to
            // the backend.
            if (filepath == String.Empty)
            {
                return false;
            }


            if (open(filepath))
            {
                // The path is recorded and the status moves to Stopped only after the backend
                // accepts the file; on failure the status stays NoMedia.
                _path = filepath;

                changeStatus(PlayerStatus.Stopped);

                return true;
            }

            return false;
        }

        public bool Close()
        {
            if (_status != PlayerStatus.Stopped)
            {
                return false;
            }


            if (close())
            {
                // Clearing the cached length makes Length query the backend again for the next
                // file.
                _length = 0;
                changeStatus(PlayerStatus.NoMedia);
                return true;
            }

            return false;
        }

        public bool Play()
        {
            // Play starts from Stopped or resumes from Paused; from Playing or NoMedia it returns
            // false.
            if (_status != PlayerStatus.Stopped
                && _status != PlayerStatus.Paused)
            {
                return false;
            }


            if (play())
            {
                // Re-applies the cached settings after play, because the backend may reset them
                // when playback starts.
                setSpeed(_speed);
                setBalance(_balance);
                setVolume(_volume);

                changeStatus(PlayerStatus.Playing);

                return true;
            }

            return false;
        }

        public bool Stop()
        {
            // Stop also works from Paused, which gives a paused player a way to reach Stopped and
            // then Close.
            if (_status != PlayerStatus.Playing
                && _status != PlayerStatus.Paused)
            {
                return false;
            }


            if (stop())
            {
                changeStatus(PlayerStatus.Stopped);

                return true;
            }

            return false;
        }

        public bool Pause()
        {
            // Pausing is allowed only while playing, and a backend that refuses leaves the status
            // at Playing.
            if (_status != PlayerStatus.Playing)
            {
                return false;
            }


            if (pause())
            {
                changeStatus(PlayerStatus.Paused);

                return true;
            }

            return false;
        }


        /// <summary>
        /// Backend contract: each operation returns true on success, and the base class changes
        /// status only when it does.
        /// </summary>
        protected abstract bool open(string path);
        protected abstract bool close();
        protected abstract bool play();
        protected abstract bool stop();
        protected abstract bool pause();

        protected abstract bool setSpeed(float speed);
        /// <summary>
        /// getLength and getPosition return milliseconds; a length of 0 or less is treated as
        /// unknown and requested again on the next read.
        /// </summary>
        protected abstract int getLength();
        protected abstract int getPosition();
        protected abstract bool setPosition(int pos);
        protected abstract bool setVolume(float vol);
        protected abstract bool setBalance(float balance);

        protected string timeToString(int time)
        {
            // Time is in milliseconds, so 3723004 is formatted as 1:02:03.004.
            int hor = time / 3600000;
            // Hours are not wrapped, so 90000000 ms shows as 25:00:00.000.
            int min = time / 60000 % 60;
            int sec = time / 1000 % 60;
            int mSec = time % 1000;

            return String.Format("{0:0}:{1:00}:{2:00}.{3:000}", hor, min, sec, mSec);
        }
    }
}
