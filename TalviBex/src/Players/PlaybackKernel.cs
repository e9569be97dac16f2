/*
 * Fronts two interchangeable players, a ListedPlayer and a DuoPlayer, and forwards every control
 * call and property to whichever one is active. The active player's events are re-raised with the
 * kernel as sender, so subscribers never need to know which player is in use. Switching DuoMode
 * stops playback, moves the event subscriptions to the other player, copies volume, balance and
 * speed across and pushes the cached sequence and loop modes. Sequence and Loop are kept in fields
 * here so a switch can carry them over.
 */
using System;
using BradaRex.Media;

namespace TalviBex.Players
{
    //播放器内核
    public class PlaybackKernel : IPlayer
    {
        ////////////////////////////////////////////////////////////////

        #region 事件

        /// <summary>
        /// 错误事件
        /// </summary>
        public event PlayerErrorHandler Error;
        protected void OnError(int ID, string msg)
        {
            if (Error != null)
            {
                Error(this, ID, msg);
            }
        }

        //媒体改变事件
        public event MessageHandler MediaLoaded;
        protected void OnMediaChanged(string media)
        {
            if (MediaLoaded != null)
            {
                MediaLoaded(this, media);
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

        //播放器状态改变事件
        public event PlayerStatusHandler StatusChanged;
        protected void OnStatusChanged(PlayerStatus current, PlayerStatus last)
        {
            if (StatusChanged != null)
            {
                StatusChanged(this, current, last);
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

        //改变播放模式事件
        public event EventHandler PlayModeChanged;
        /// <summary>
        /// Raised by every changePlayer call; the call in the constructor runs before anyone can
        /// subscribe, so only DuoMode switches reach handlers.
        /// </summary>
        protected void OnPlayModeChanged()
        {
            if (PlayModeChanged != null)
            {
                PlayModeChanged(this, null);
            }
        }

        #endregion//事件

        ////////////////////////////////////////////////////////////////

        private IPlayer _listedPlayer = new ListedPlayer();
        /// <summary>
        /// Both players are created up front and kept, so switching back reuses the same instance.
        /// </summary>
        private IPlayer _duoPlayer = new DuoPlayer();
        private IPlayer _player;
        private bool _duoMode;
        public bool DuoMode
        {
            get { return _duoMode; }
            set
            {
                // Setting the same value does nothing; a real change stops the current player
                // first, so it isn't left playing after its events are unhooked.
                if (_duoMode != value)
                {
                    _duoMode = value;
                    Stop();
                    // The outgoing player is kept to read its settings after the swap.
                    IPlayer last = _player;
                    changePlayer(_duoMode ? _duoPlayer : _listedPlayer);
                    // The player switched to takes on what was set on the other one.
                    _player.Volume = last.Volume;
                    _player.Balance = last.Balance;
                    _player.Speed = last.Speed;
                    // Loop and Sequence come from the kernel's fields rather than the old player,
                    // so the values last set through the kernel reach the new one.
                    _player.Loop = _loop;
                    _player.Sequence = _sequence;
                }
            }
        }

        public PlaybackKernel()
        {
            // In this first changePlayer _player is still null, so detachPlayerEvent skips and
            // only attaching happens.
            changePlayer(_listedPlayer);
        }

        private void changePlayer(IPlayer player)
        {
            // Detach before the swap so events from the player being left no longer reach the
            // kernel's subscribers.
            detachPlayerEvent();
            _player = player;
            attachPlayerEvent();
            OnPlayModeChanged();
        }

        private void attachPlayerEvent()
        {
            if (_player != null)
            {
                _player.Error += _player_Error;
                _player.PlaybackCompleted += _player_PlaybackCompleted;
                _player.StatusChanged += _player_StatusChanged;
                _player.PlaybackProgressChanged += _player_PlaybackProgressChanged;
                _player.MediaLoaded += _player_MediaLoaded;
            }
        }

        private void detachPlayerEvent()
        {
            if (_player != null)
            {
                _player.Error -= _player_Error;
                _player.PlaybackCompleted -= _player_PlaybackCompleted;
                _player.StatusChanged -= _player_StatusChanged;
                _player.PlaybackProgressChanged -= _player_PlaybackProgressChanged;
                _player.MediaLoaded -= _player_MediaLoaded;
            }
        }

        /// <summary>
        /// Each handler re-raises through an On method, which passes the kernel, not the inner
        /// player, as sender.
        /// </summary>
        private void _player_MediaLoaded(object sender, string data)
        {
            OnMediaChanged(data);
        }

        private void _player_PlaybackProgressChanged(object sender, float value)
        {
            OnPlaybackProgressChanged(value);
        }

        private void _player_PlaybackCompleted(object sender, EventArgs e)
        {
            OnPlaybackCompleted();
        }

        private void _player_Error(object sender, int ID, string msg)
        {
            OnError(ID, msg);
        }

        private void _player_StatusChanged(object sender, PlayerStatus status, PlayerStatus last)
        {
            OnStatusChanged(status, last);
        }

        private SequenceMode _sequence;
        public SequenceMode Sequence
        {
            get { return _sequence; }
            set
            {
                _sequence = value;
                // Sequence and Loop are cached here and pushed to the current player; a DuoMode
                // switch hands them on to the other player.
                _player.Sequence = value;
            }
        }

        private LoopMode _loop;
        public LoopMode Loop
        {
            get { return _loop; }
            set
            {
                _loop = value;
                _player.Loop = value;
            }
        }

        //播放状态
        public PlayerStatus Status
        {
            get { return _player.Status; }
        }
        //以秒为单位的 音频文件长度
        public float Length
        {
            // Passed on unscaled; ListedPlayer already reports seconds.
            get { return _player.Length; }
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
            get { return _player.Position; }
            set
            {
                // Clamped into 0..Length before passing on: with a Length of 180, 200 becomes 180
                // and -5 becomes 0.
                if (value < 0)
                    value = 0;
                else if (value > _player.Length)
                    value = _player.Length;

                _player.Position = value;
            }
        }

        //停止当前加载播放新的媒体
        public bool LoadAndPlay(string file)
        {
            this.Stop();
            // With &&, Play runs only when Load succeeded; the result of Stop is ignored.
            return this.Load(file) && this.Play();
        }
        //加载默认
        public bool LoadDefault()
        {
            return _player.LoadDefault();
        }
        //加载媒体
        public bool Load(string file)
        {
            return _player.Load(file);
        }
        //播放
        public bool Play()
        {
            return _player.Play();
        }
        //暂停
        public bool Pause()
        {
            return _player.Pause();
        }
        //停止
        public bool Stop()
        {
            return _player.Stop();
        }
        //下一个
        public bool Next()
        {
            return _player.Next();
        }
        //上一个
        public bool Previous()
        {
            return _player.Previous();
        }
    }
}
