using System;
using System.Windows.Forms;
using System.IO;

namespace TalviBex.Settings
{
    /// <summary>
    /// 双音量游戏声道
    /// </summary>
    public class DuoPlayChannel
    {
        /// <summary>
        /// 测量媒体长度时所使用的播放器
        /// </summary>
        private static BradaRex.Media.Player _player = new BradaRex.Media.WMPlayer();

        /// <summary>
        /// 没有文件
        /// </summary>
        private const string NO_FILE = "<NO FILE>";

        /// <summary>
        /// 媒体长度改变事件
        /// </summary>
        public event Action<int> LengthChanged;

        /// <summary>
        /// 回调 LengthChanged 事件
        /// </summary>
        private void OnLengthChanged()
        {
            if (this.LengthChanged != null)
            {
                this.LengthChanged(_length);
            }
        }

        #region Property varities

        /// <summary>
        /// 媒体文件
        /// </summary>
        private string _file;

        /// <summary>
        /// 显示的名称
        /// </summary>
        private string _name;

        /// <summary>
        /// 跳过的空白长度
        /// </summary>
        private int _skip;

        /// <summary>
        /// 媒体文件长度
        /// </summary>
        private int _length;

        #endregion

        #region Properties

        /// <summary>
        /// 获取或设置媒体文件
        /// </summary>
        public string File
        {
            get { return _file; }
            set
            {
                // The length is measured first. A result of 0 means the file could not be opened,
                // and the channel then becomes empty with the NO_FILE name.
                _length = this.measureMediaLength(value);
                if (_length == 0)
                {
                    _file = string.Empty;
                    _name = NO_FILE;
                }
                else
                {
                    _file = value;
                    _name = Path.GetFileNameWithoutExtension(_file);
                }
                // This is raised on every assignment, including ones that failed.
                this.OnLengthChanged();
            }
        }

        /// <summary>
        /// 获取显示的名称
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// 获取或设置跳过的空白长度
        /// </summary>
        public int Skip
        {
            get { return _skip; }
            set
            {
                // A negative skip is stored as 0.
                if (value < 0)
                {
                    value = 0;
                }
                _skip = value;
                // The pair's Maximum and Minimum lengths follow the skip.
                this.OnLengthChanged();
            }
        }

        /// <summary>
        /// 获取媒体文件长度
        /// </summary>
        public int Length
        {
            get { return _length; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="file">媒体文件路径</param>
        /// <param name="skip">跳过的空白长度</param>
        public DuoPlayChannel(string file, int skip = 0)
        {
            // Assigning File measures the media, so building a channel opens the file once.
            this.File = file;
            this.Skip = skip;
        }

        #endregion

        #region Private Method

        /// <summary>
        /// 测量媒体文件长度
        /// </summary>
        /// <param name="file">媒体文件路径</param>
        /// <returns>媒体文件长度，如果出现错误则返回0</returns>
        private int measureMediaLength(string file)
        {
            // The one static player is shared by all channels for measuring and is closed after
            // each successful open.
            if (_player.Open(file) == false)
            {
                return 0;
            }

            // The fractional part of the length is truncated.
            int length = _player.Length;
            _player.Close();

            return length;
        }

        #endregion
    }
}
