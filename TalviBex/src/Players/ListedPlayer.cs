/*
 * Plays the tracks of the shared global playlist one at a time through a single WMPlayer,
 * converting its millisecond length and position to seconds and re-raising its error, status and
 * completion events. The current track is the index kept in Global.Instance, so LoadDefault, Next
 * and Previous read and move that shared index. pickNext and pickPrevious choose the new index by
 * the sequence and loop modes, and changeMedia then loads it, resuming only if playback was
 * running. When a track ends, the completion handler replays it, advances, or stops and reports
 * completion, while a 33 ms timer reports the position only during playback.
 */
using System;
using BradaRex.Media;
using TalviBex.Playlists;
using System.Windows.Forms;

namespace TalviBex.Players
{
    public class ListedPlayer : IPlayer
    {
        /// <summary>
        /// Divisor between the wrapped player's milliseconds and the seconds exposed here: a Length
        /// of 2500 ms reads as 2.5.
        /// </summary>
        private const float MS_TO_SEC = 1000.0f;

        ///////////////////////////////////////////////////////////////////////////

        #region 事件

        /// <summary>
        /// 错误事件
        /// </summary>
        public event PlayerErrorHandler Error;
        /// <summary>
        /// Each On method raises its event only when a handler is attached, so raising with no
        /// subscribers does nothing.
        /// </summary>
        protected void OnError(int ID, string msg)
        {
            if (Error != null)
            {
                Error(this, ID, msg);
            }
        }

        //播放完成事件
        public event EventHandler PlaybackCompleted;
        protected void OnPlaybackCompleted()
        {
            if (PlaybackCompleted != null)
            {
                PlaybackCompleted(this, null);
            }
        }

        //播放器状态改变事件
        public event PlayerStatusHandler StatusChanged;
        protected void OnStatusChanged(PlayerStatus status, PlayerStatus last)
        {
            if (StatusChanged != null)
            {
                StatusChanged(this, status, last);
            }
        }

        //改变播放进度事件
        public event ValueHandler PlaybackProgressChanged;
        protected void OnPlaybackProgressChanged(float value)
        {
            if (PlaybackProgressChanged != null)
            {
                PlaybackProgressChanged(this, value);
            }
        }

        //媒体加载事件
        public event MessageHandler MediaLoaded;
        protected void OnMediaLoaded(string media)
        {
            if (MediaLoaded != null)
            {
                MediaLoaded(this, media);
            }
        }

        #endregion//事件

        ///////////////////////////////////////////////////////////////////////////

        //播放器
        private Player _player = new WMPlayer();
        //播放列表
        private Playlist _playlist = Global.Instance.Playlist;
        //随机数
        private Random _random = new Random();
        //程序全局
        private Global _g = Global.Instance;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ListedPlayer()
        {
            // Subscribes to the wrapped player's events, then creates the progress timer, which
            // stays stopped until a Playing status arrives.
            initEventHandler();
            initProgressTimer();
        }

        /// <summary>
        /// 添加事件句柄
        /// </summary>
        private void initEventHandler()
        {
            // Errors are passed straight on; completion and status changes get handling of their
            // own below.
            _player.Error += _player_Error;
            _player.PlaybackCompleted += _player_PlaybackCompleted;
            _player.StatusChanged += _player_StatusChanged;
        }

        /// <summary>
        /// 获取播放列表
        /// </summary>
        public Playlist Playlist
        {
            get { return _playlist; }
        }
        //播放状态
        public PlayerStatus Status
        {
            get { return _player.Status; }
        }
        //以秒为单位的 音频文件长度
        public float Length
        {
            get { return _player.Length / MS_TO_SEC; }
        }
        //左右平衡
        public float Balance
        {
            get { return _player.Balance; }
            set { _player.Balance = value; }
        }
        //音量
        public float Volume
        {
            get { return _player.Volume; }
            set { _player.Volume = value; }
        }
        //速度
        public float Speed
        {
            get { return _player.Speed; }
            set { _player.Speed = value; }
        }
        //指针位置 以秒为单位
        public float Position
        {
            get { return _player.Position / MS_TO_SEC; }
            // Seconds are scaled to milliseconds and truncated by the int cast: 1.2345 s becomes
            // 1234 ms.
            set { _player.Position = (int)(value * MS_TO_SEC); }
        }
        //定时进度
        private Timer _progress;
        //随机序列播放列表
        private Playlist _shuffleList;
        //当前曲目在随机序列中的位置
        private int _shuffleIndex;
        //播放模式
        private SequenceMode _sequence;
        /// <summary>
        /// Read by pickNext and pickPrevious; setting it moves nothing until the next track change.
        /// </summary>
        public SequenceMode Sequence
        {
            get { return _sequence; }
            set { _sequence = value; }
        }
        //循环模式
        private LoopMode _loop;
        public LoopMode Loop
        {
            get { return _loop; }
            set { _loop = value; }
        }

        /// <summary>
        /// 初始化进度定时器
        /// </summary>
        private void initProgressTimer()
        {
            _progress = new Timer();
            // 33 ms gives about 30 progress reports per second.
            _progress.Interval = 33;
            _progress.Tick += _progress_Tick;
        }

        /// <summary>
        /// 进度定时器定时调用
        /// </summary>
        private void _progress_Tick(object sender, EventArgs e)
        {
            // Reports the position in seconds, read through the Position property.
            OnPlaybackProgressChanged(this.Position);
        }

        /// <summary>
        /// 播放停止切换事件句柄
        /// </summary>
        private void _player_StatusChanged(object sender, PlayerStatus status, PlayerStatus last)
        {
            // The timer runs only while Playing, so pausing or stopping freezes progress reports;
            // Stop sends its own 0 report.
            if (status == PlayerStatus.Playing)
            {
                _progress.Start();
            }
            else
            {
                _progress.Stop();
            }
            // The status is forwarded after the timer has been started or stopped.
            OnStatusChanged(status, last);
        }

        /// <summary>
        /// 播放完成事件句柄
        /// </summary>
        private void _player_PlaybackCompleted(object sender, EventArgs e)
        {
            // LoopOne restarts the same track: Stop rewinds to 0 before Play.
            if (_loop == LoopMode.LoopOne)
            {
                this.Stop();
                this.Play();
                return;
            }

            // Otherwise advance by the sequence rules; Next fails at the list end without Loop, or
            // when the chosen file won't load.
            if (this.Next())
            {
                this.Play();
                return;
            }

            // No next track: rewind and report completion to subscribers.
            this.Stop();
            OnPlaybackCompleted();
        }

        /// <summary>
        /// 错误事件句柄
        /// </summary>
        private void _player_Error(object sender, int ID, string msg)
        {
            OnError(ID, msg);
        }

        /// <summary>
        /// 加载默认
        /// </summary>
        public bool LoadDefault()
        {
            // Any current media is stopped and closed before opening, as in Load.
            _player.Stop();
            _player.Close();

            if (_playlist.Count > 0)
            {
                // The shared index is clamped into range first: with 3 tracks, -1 becomes 0 and 5
                // becomes 2. The clamped index stays in Global even if opening fails.
                if (_g.PlaylistIndex < 0)
                {
                    _g.PlaylistIndex = 0;
                }
                else if (_g.PlaylistIndex >= _playlist.Count)
                {
                    _g.PlaylistIndex = _playlist.Count - 1;
                }

                if (_player.Open(_playlist[_g.PlaylistIndex]))
                {
                    OnMediaLoaded(_playlist[_g.PlaylistIndex]);
                    return true;
                }
            }
            // An empty playlist or a file that won't open gives false and no MediaLoaded.
            return false;
        }

        /// <summary>
        /// 加载
        /// </summary>
        public bool Load(string file)
        {
            _player.Stop();
            _player.Close();

            if (_player.Open(file))
            {
                OnMediaLoaded(file);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 播放
        /// </summary>
        public bool Play()
        {
            return _player.Play();
        }

        /// <summary>
        /// 暂停
        /// </summary>
        public bool Pause()
        {
            return _player.Pause();
        }

        /// <summary>
        /// 停止
        /// </summary>
        public bool Stop()
        {
            // Already stopped counts as success without calling Stop again; either way the
            // position is rewound and 0 progress is reported, since the timer isn't running to do
            // it.
            if (_player.Status == PlayerStatus.Stopped || _player.Stop())
            {
                _player.Position = 0;
                OnPlaybackProgressChanged(0.0f);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 下一个
        /// </summary>
        public bool Next()
        {
            // Picking moves the shared index before loading, so if changeMedia fails the index
            // still points at the chosen track.
            if (!this.pickNext())
            {
                return false;
            }
            return this.changeMedia(_g.PlaylistIndex);
        }

        /// <summary>
        /// 拾取一个元素
        /// </summary>
        protected bool pickNext()
        {
            // Empty list: nothing to pick, and the index is left alone.
            if (_playlist.Count == 0)
            {
                return false;
            }

            //随机播放
            if (_sequence == SequenceMode.Random)
            {
                // Draws again while it hits the current track, so a random step always changes
                // track; with one track the Count > 1 test ends the loop at once.
                int random;
                do
                {
                    random = _random.Next(_playlist.Count);
                }
                while (random == _g.PlaylistIndex && _playlist.Count > 1);
                _g.PlaylistIndex = random;
                return true;
            }

            //顺序播放
            if (_sequence == SequenceMode.Normal)
            {
                //是最后一个,可能循环，不能循环

                if (_g.PlaylistIndex == _playlist.Count - 1)
                {
                    // At the last track only Loop wraps to the first; LoopOne or no loop returns
                    // false here.
                    if (_loop == LoopMode.Loop)
                    {
                        _g.PlaylistIndex = 0;
                        return true;
                    }
                    return false;
                }

                // Not at the end, so a plain step forward: index 2 of 5 becomes 3.
                _g.PlaylistIndex++;
            }
            //乱序播放: the shuffled copy is walked forward, a new round only in Loop mode.
            if (_sequence == SequenceMode.Shuffle)
            {
                syncShuffle();
                // At the copy's end, Loop reshuffles the whole copy and sets -1 so the increment
                // below lands on 0: with 4 tracks, position 3 goes to 0 of a new order.
                if (_shuffleIndex == _shuffleList.Count - 1)
                {
                    if (_loop != LoopMode.Loop)
                    {
                        return false;
                    }
                    _shuffleList.Shuffle();
                    _shuffleIndex = -1;
                }
                _shuffleIndex++;
                pickShuffled();
            }
            return true;
        }

        /// <summary>
        /// Keeps the shuffled copy of the playlist in step with the current track: a new copy
        /// starts at the current track.
        /// </summary>
        private void syncShuffle()
        {
            string current = _playlist[_g.PlaylistIndex];
            // The copy is rebuilt when missing, when the playlist size changed, or when its
            // current position no longer holds the current track, as after a pick in another mode;
            // the || chain stops at the null test, so _shuffleIndex is read only once a copy
            // exists.
            if (_shuffleList == null || _shuffleList.Count != _playlist.Count || _shuffleList[_shuffleIndex] != current)
            {
                _shuffleList = _playlist.Clone();
                _shuffleList.Shuffle(current);
                _shuffleIndex = 0;
            }
        }

        /// <summary>
        /// Points the playlist index at the track of the shuffled copy's current position.
        /// </summary>
        private void pickShuffled()
        {
            // Matches by string equality and takes the first hit, so a track listed twice maps to
            // its earliest index; with no match the index stays as it was.
            for (int i = 0; i < _playlist.Count; i++)
            {
                if (_playlist[i] == _shuffleList[_shuffleIndex])
                {
                    _g.PlaylistIndex = i;
                    return;
                }
            }
        }

        /// <summary>
        /// 上一个
        /// </summary>
        public bool Previous()
        {
            if (!this.pickPrevious())
            {
                return false;
            }
            return this.changeMedia(_g.PlaylistIndex);
        }

        /// <summary>
        /// 拾取上一个元素
        /// </summary>
        protected bool pickPrevious()
        {
            if (_playlist.Count == 0)
            {
                return false;
            }

            //随机播放
            if (_sequence == SequenceMode.Random)
            {
                // Going back in Random mode is another random draw, not a return to the track
                // played before.
                int random;
                do
                {
                    random = _random.Next(_playlist.Count);
                }
                while (random == _g.PlaylistIndex && _playlist.Count > 1);
                _g.PlaylistIndex = random;
                return true;
            }

            //顺序播放
            if (_sequence == SequenceMode.Normal)
            {
                //是第一个,可能循环，不能循环

                if (_g.PlaylistIndex == 0)
                {
                    // At the first track only Loop wraps to the last: with 5 tracks, 0 becomes 4.
                    if (_loop == LoopMode.Loop)
                    {
                        _g.PlaylistIndex = _playlist.Count - 1;
                        return true;
                    }
                    return false;
                }

                //减少索引
                _g.PlaylistIndex--;
            }

            //乱序播放: the shuffled copy is walked back, wrapping only in Loop mode.
            if (_sequence == SequenceMode.Shuffle)
            {
                syncShuffle();
                // Backwards wraps to the end of the same order without reshuffling: setting Count,
                // then the decrement, gives the last position.
                if (_shuffleIndex == 0)
                {
                    if (_loop != LoopMode.Loop)
                    {
                        return false;
                    }
                    _shuffleIndex = _shuffleList.Count;
                }
                _shuffleIndex--;
                pickShuffled();
            }
            return true;
        }

        /// <summary>
        /// 替换媒体
        /// 停止上一个获取状态，释放资源，加载新的文件，播放新文件
        /// </summary>
        private bool changeMedia(int index)
        {
            // The status is read before stopping, so the new track plays only if the old one was
            // playing; paused or stopped leaves the new track loaded but idle.
            PlayerStatus status = _player.Status;

            if (status == PlayerStatus.Playing || status == PlayerStatus.Paused)
            {
                Stop();
            }

            // Load stops and closes again before opening the file; a failed open returns false
            // with the index already moved.
            if (!this.Load(_playlist[index]))
            {
                return false;
            }

            OnMediaLoaded(_playlist[index]);

            return (status == PlayerStatus.Playing) ? this.Play() : true;
        }
    }
}
