/*
 * Plays two media files as one IPlayer, one player panned fully left and one fully right, driven
 * by the shared DuoPlayConfig. Load and Play open the configured files. On a start from position
 * zero, Play seeks each player to its channel's Skip. Volume and Balance are clamped and then
 * split across the two players by calcVolume. Events from both players pass through handlers that
 * forward status only when the two agree. Those handlers also run the 33 ms progress timer only
 * while playing, and they finish the pair either by restarting it (Loop) or by raising
 * PlaybackCompleted. Config lengths and positions are in milliseconds, and the public Length and
 * Position are in seconds.
 */
using TalviBex.Settings;

using System;
using System.Linq;
using System.Windows.Forms;
using BradaRex.Media;

namespace TalviBex.Players
{
    /// <summary>
    /// 双音频处理器
    /// </summary>
    public class DuoPlayer : IPlayer
    {
        /// <summary>
        /// 毫秒转换为秒时使用的除数
        /// </summary>
        private const float MS_TO_SEC = 1000f;

        #region Public Event

        /// <summary>
        /// 错误信息事件
        /// </summary>
        public event PlayerErrorHandler Error;

        /// <summary>
        /// 回调错误信息事件
        /// </summary>
        /// <param name="ID">错误的ID</param>
        /// <param name="msg">信息</param>
        protected void OnError(int ID, string msg)
        {
            if (this.Error != null)
            {
                this.Error(this, ID, msg);
            }
        }

        /// <summary>
        /// 媒体播放结束事件
        /// </summary>
        public event EventHandler PlaybackCompleted;

        /// <summary>
        /// 回调 PlaybackCompleted 事件
        /// </summary>
        protected void OnPlaybackCompleted()
        {
            if (this.PlaybackCompleted != null)
            {
                // Handlers receive null instead of an EventArgs instance.
                this.PlaybackCompleted(this, null);
            }
        }
        
        /// <summary>
        /// 状态发生改变时触发的事件
        /// </summary>
        public event PlayerStatusHandler StatusChanged;
        
        /// <summary>
        /// 回调 StatusChanged 事件
        /// </summary>
        /// <param name="status">改变后的状态</param>
        /// <param name="last">改变前的状态</param>
        protected void OnStatusChanged(PlayerStatus status, PlayerStatus last)
        {
            if (this.StatusChanged != null)
            {
                this.StatusChanged(this, status, last);
            }
        }

        /// <summary>
        /// 播放进度改变事件
        /// </summary>
        public event ValueHandler PlaybackProgressChanged;
        
        /// <summary>
        /// 回调 PlaybackProgressChanged 事件
        /// </summary>
        /// <param name="value">新的进度值</param>
        protected void OnPlaybackProgressChanged(float value)
        {
            if (this.PlaybackProgressChanged != null)
            {
                this.PlaybackProgressChanged(this, value);
            }
        }

        /// <summary>
        /// 媒体加载事件
        /// </summary>
        public event MessageHandler MediaLoaded;

        /// <summary>
        /// 回调 MediaLoaded 事件
        /// </summary>
        /// <param name="media">加载的文件路径</param>
        protected void OnMediaLoaded(string media)
        {
            if (this.MediaLoaded != null)
            {
                this.MediaLoaded(this, media);
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// 获取或设置队列顺序模式（该属性无效）
        /// </summary>
        public SequenceMode Sequence
        {
            // Always Normal, and the setter does nothing: there is one fixed pair and no queue.
            get { return SequenceMode.Normal; }
            set { ; }
        }

        /// <summary>
        /// 获取或设置循环模式
        /// </summary>
        public LoopMode Loop
        {
            get { return _loop; }
            set { _loop = value; }
        }

        /// <summary>
        /// 获取播放状态（由左声道决定）
        /// </summary>
        public PlayerStatus Status
        {
            // Read from the left player only; the right player's status is not consulted.
            get { return _left.Status; }
        }

        /// <summary>
        /// 获取双音量游戏的总时长
        /// </summary>
        public float Length
        {
            get
            {
                if (_config == null)
                {
                    return 0;
                }
                else
                {
                    // Milliseconds to seconds, e.g. 90000 becomes 90.
                    return _config.Length / MS_TO_SEC;
                }
            }
        }

        /// <summary>
        /// 获取或设置双音量游戏的平衡值，将直接导致左右声道的音量
        /// </summary>
        public float Balance
        {
            get { return _balance; }
            set
            {
                // Clamped to -1..1 before the per-player volumes are recomputed.
                _balance = value;
                if (_balance < -1.0f)
                {
                    _balance = -1.0f;
                }
                else if (_balance > 1.0f)
                {
                    _balance = 1.0f;
                }
                this.calcVolume();
            }
        }

        /// <summary>
        /// 获取或设置双音量游戏的整体音量，将直接导致左右声道的音量（该属性相当正常的音量）
        /// </summary>
        public float Volume
        {
            get { return _volume; }
            set
            {
                // Clamped to 0..1 before the per-player volumes are recomputed.
                _volume = value;
                if (_volume < 0.0f)
                {
                    _volume = 0.0f;
                }
                else if (_volume > 1.0f)
                {
                    _volume = 1.0f;
                }
                this.calcVolume();
            }
        }

        /// <summary>
        /// 获取或设置双音量游戏的播放速度
        /// </summary>
        public float Speed
        {
            get { return _left.Speed; }
            set
            {
                // Both players get the same speed so the two tracks keep their offset.
                _left.Speed = value;
                _right.Speed = value;
            }
        }
        
        /// <summary>
        /// 获取双音量游戏的当前播放位置（设置无效）
        /// </summary>
        public float Position
        {
            get
            {
                // Measured on the left player relative to its skip: position 13000 with Skip 3000
                // gives 10 s. Assigning a value does nothing.
                return (_left.Position - _config.Left.Skip) / MS_TO_SEC;
            }
            set { ; }
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// 双音量游戏配置
        /// </summary>
        private DuoPlayConfig _config = Global.Instance.DuoPlayConfig;

        /// <summary>
        /// 用于播放左声道的播放器
        /// </summary>
        private BradaRex.Media.Player _left = new WMPlayer();

        /// <summary>
        /// 用于播放右声道的播放器
        /// </summary>
        private BradaRex.Media.Player _right = new WMPlayer();

        /// <summary>
        /// 进度定时器
        /// </summary>
        private Timer _progress;

        /// <summary>
        /// 双音量游戏的循环模式
        /// </summary>
        private LoopMode _loop;

        /// <summary>
        /// 双音量游戏的平衡音量
        /// </summary>
        private float _balance;

        /// <summary>
        /// 双音量游戏的音量大小
        /// </summary>
        private float _volume;

        #endregion

        #region Constructor

        /// <summary>
        /// 构造函数
        /// </summary>
        public DuoPlayer()
        {
            // Pans each player fully to one side so each file is heard from one side only.
            _left.Balance = -1;
            _right.Balance = 1;

            this.initEventHandler();
            this.initProgressTimer();
        }

        /// <summary>
        /// 初始化播放器相关事件的回调
        /// </summary>
        private void initEventHandler()
        {
            _left.Error += new PlayerErrorHandler(this._player_Error);
            _left.PlaybackCompleted += new EventHandler(this._player_PlaybackCompleted);
            _left.StatusChanged += new PlayerStatusHandler(this._player_StatusChanged);

            _right.Error += new PlayerErrorHandler(this._player_Error);
            _right.PlaybackCompleted += new EventHandler(this._player_PlaybackCompleted);
            _right.StatusChanged += new PlayerStatusHandler(this._player_StatusChanged);
        }

        /// <summary>
        /// 当播放状态发生改变时的回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="status"></param>
        /// <param name="last"></param>
        void _player_StatusChanged(object sender, PlayerStatus status, PlayerStatus last)
        {
            // Ignores the step where only one player has changed yet, so a shared change is
            // forwarded once, after the second player matches. The forwarded values are those of
            // the player that changed last.
            if (_left.Status != _right.Status)
            {
                return;
            }

            if (status == PlayerStatus.Playing)
            {
                _progress.Start();
            }
            else
            {
                _progress.Stop();
            }

            this.OnStatusChanged(status, last);
        }
        
        /// <summary>
        /// 当播放完成时的回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _player_PlaybackCompleted(object sender, EventArgs e)
        {
            // The first player to finish does nothing; only when both report Stopped does the pair
            // loop or end. When looping, Stop resets both positions to 0, so Play then seeks to
            // the skips again.
            if ((_left.Status == PlayerStatus.Stopped)&&
                (_right.Status == PlayerStatus.Stopped))
            {
                if (_loop != LoopMode.NoLoop)
                {
                    this.Stop();
                    this.Play();
                }
                else
                {
                    this.Stop();
                    this.OnPlaybackCompleted();
                }
            }
        }

        /// <summary>
        /// 当发生错误时的回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ID"></param>
        /// <param name="msg"></param>
        void _player_Error(object sender, int ID, string msg)
        {
            this.OnError(ID, msg);
        }
        
        /// <summary>
        /// 初始化进度条计时器
        /// </summary>
        private void initProgressTimer()
        {
            _progress = new Timer();
            // About 30 ticks per second.
            _progress.Interval = 33;
            _progress.Tick += new EventHandler(this._progress_Tick);
        }

        /// <summary>
        /// 进度条计时器的回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _progress_Tick(object sender, EventArgs e)
        {
            // The pair ends at its length as a finished track does, also when the track that
            // measures the position has ended before.
            float played = Math.Max(_left.Position - _config.Left.Skip, _right.Position - _config.Right.Skip) / MS_TO_SEC;
            // The larger played part counts. With Length 60000 ms, a left position of 63500 and
            // Skip 3000 give 60.5 s, which ends the pair. The Length > 0 guard keeps a zero-length
            // config from ending on the first tick.
            if (this.Length > 0 && played >= this.Length)
            {
                _left.Stop();
                _right.Stop();
                // Resetting to 0 makes the next Play treat this as a fresh start and reapply the
                // skips.
                _left.Position = _right.Position = 0;
                // The completion handler then loops or raises PlaybackCompleted, but only if both
                // players now report Stopped.
                this._player_PlaybackCompleted(this, EventArgs.Empty);
                return;
            }
            // Reports the left-based Position, not the larger played value checked above.
            this.OnPlaybackProgressChanged(this.Position);
        }

        #endregion

        #region Public Method
        
        /// <summary>
        /// 加载默认媒体
        /// </summary>
        /// <returns></returns>
        public bool LoadDefault()
        {
            // An empty File is what DuoPlayChannel stores when the media length could not be
            // measured.
            if ((_config.Left.File == null) || 
                (_config.Right.File == null) ||
                (_config.Left.File.Length <= 0) ||
                (_config.Right.File.Length <= 0))
            {
                return false;
            }

            // The && short-circuits, so the right file is opened only after the left one opens.
            if (_left.Open(_config.Left.File) &&
                _right.Open(_config.Right.File))
            {
                this.OnMediaLoaded("L: " + _config.Left.File + "R: " + _config.Right.File);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 加载媒体，该参数无效，始终加载默认媒体（参数可以为空）
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public bool Load(string file)
        {
            // The argument is ignored.
            return this.LoadDefault();
        }
        
        /// <summary>
        /// 开始播放
        /// </summary>
        /// <returns></returns>
        public bool Play()
        {
            // Reopens a player only when the configured file differs from the path it has open.
            if (_config.Left.File != _left.Path)
            {
                _left.Close();
                _left.Open(_config.Left.File);
            }
            if (_config.Right.File != _right.Path)
            {
                _right.Close();
                _right.Open(_config.Right.File);
            }

            // Read before Play, so resuming from a pause keeps its place; only a start with both
            // players at 0 seeks to the skips, once both have started.
            bool needSkip = (_left.Position == 0) &&
                            (_right.Position == 0);

            if (_left.Play() && _right.Play())
            {
                if (needSkip)
                {
                    _left.Position = _config.Left.Skip;
                    Console.WriteLine(_left.Position);
                    _right.Position = _config.Right.Skip;
                    Console.WriteLine(_right.Position);
                }
                return true;
            }
            else
            {
                // A pair that cannot start together does not play on one side alone.
                _left.Stop();
                return false;
            }
        }

        /// <summary>
        /// 暂停播放
        /// </summary>
        /// <returns></returns>
        public bool Pause()
        {
            // Short-circuits: the right player is paused only if pausing the left one succeeds.
            return _left.Pause() && _right.Pause();
        }

        /// <summary>
        /// 停止播放
        /// </summary>
        /// <returns></returns>
        public bool Stop()
        {
            // Positions and the reported progress are reset only when both players stop.
            if (_left.Stop() && _right.Stop())
            {
                _left.Position = _right.Position = 0;
                this.OnPlaybackProgressChanged(0);
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region Un-Support Method

        /// <summary>
        /// 下一首（无效）
        /// </summary>
        /// <returns></returns>
        public bool Next()
        {
            // There is no playlist, so this always returns false.
            return false;
        }

        /// <summary>
        /// 上一首（无效）
        /// </summary>
        /// <returns></returns>
        public bool Previous()
        {
            return false;
        }

        #endregion
        
        #region Private Methods
        
        /// <summary>
        /// 计算双音量游戏的实际音量
        /// </summary>
        private void calcVolume()
        {
            // Balance attenuates the opposite side: volume 0.8 with balance 0.25 gives left 0.6
            // and right 0.8; balance -0.5 gives left 0.8 and right 0.4. At ±1 one side is silent.
            if (_balance == 0)
            {
                _left.Volume = _volume;
                _right.Volume = _volume;
            }
            else if (_balance > 0)
            {
                _left.Volume = _volume * (1 - _balance);
                _right.Volume = _volume;
            }
            else
            {
                _left.Volume = _volume;
                _right.Volume = _volume * (1 - Math.Abs(_balance));
            }
        }

        #endregion
    }
}
