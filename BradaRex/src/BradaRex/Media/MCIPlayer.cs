using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BradaRex.Media
{
    public class MCIPlayer : Player, IMessageFilter
    {
        protected const int MAX_BUFFER_SIZE = 1024;
        protected const int MCI_SUCCESS = 0;
        protected const int MAX_PATH_LEN = 256;

        private const int MCI_NOTIFY = 0x3B9;
        private const int MCI_NOTIFY_SUCCESS = 1;

        [DllImport("winmm.dll", EntryPoint = "mciSendString")]
        static extern int mciSendString(string command, System.Text.StringBuilder buffer, int bufferSize, IntPtr hwndCallback);

        [DllImport("winmm.dll", EntryPoint = "mciGetDeviceID")]
        static extern int mciGetDeviceID(string device);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern int GetShortPathName(
            [MarshalAs(UnmanagedType.LPTStr)]
            string longPath,
            [MarshalAs(UnmanagedType.LPTStr)]
            StringBuilder shortPath,
            int size);

        /// <summary>
        /// Send MCI command with return feedback.
        /// </summary>
        /// <param name="command">The command to be processed.</param>
        /// <returns>true - Command processed successfully</returns>
        protected bool sendMCI(string command)
        {
            int error = mciSendString(command, null, 0, IntPtr.Zero);
            if (error == MCI_SUCCESS)
                return true;

            raiseError(error);
            return false;
        }

        /// <summary>
        /// Send MCI command with return string value (if presist).
        /// </summary>
        /// <param name="command">The command to be processed.</param>
        /// <param name="result">The result (if any) of the command from MCI device.</param>
        /// <returns>true - Command processed successfully</returns>
        protected bool sendMCI(string command, out string result)
        {
            System.Text.StringBuilder builder = new StringBuilder(MAX_BUFFER_SIZE);
            int error = mciSendString(command, builder, MAX_BUFFER_SIZE, IntPtr.Zero);
            result = builder.ToString();

            if (error == MCI_SUCCESS)
                return true;

            raiseError(error);
            return false;
        }

        /// <summary>
        /// Send MCI notify command with specified handle.
        /// </summary>
        /// <param name="command">The command to be processed.</param>
        /// <param name="handle">The handle callback from PreFilterMessage.</param>
        /// <returns>true - Command processed successfully</returns>
        protected bool sendMCI(string command, IntPtr handle)
        {
            int error = mciSendString(command, null, 0, handle);
            if (error == MCI_SUCCESS)
                return true;

            raiseError(error);
            return false;
        }

        private string _alias;

        /// <summary>
        /// Internal unique alias for device notification and multi-instances.
        /// </summary>
        protected string Alias
        {
            get
            {
                return _alias;
            }
        }

        /// <summary>
        /// Generate a random alias string.
        /// </summary>
        /// <returns>Generated alias.</returns>
        protected string genRandomAlias()
        {
            // A new GUID each time, so players made within one clock tick differ too.
            return "BradaRex" + Guid.NewGuid().ToString("N");
        }

        private string _shortPath;

        protected string ShortPath
        {
            get
            {
                return _shortPath;
            }
        }

        protected string getShortPath(string path)
        {
            if (!System.IO.File.Exists(path))
                throw new System.IO.FileNotFoundException();

            StringBuilder builder = new StringBuilder(MAX_PATH_LEN);
            GetShortPathName(path, builder, MAX_PATH_LEN);
            return builder.ToString();
        }

        public MCIPlayer()
        {
            _alias = genRandomAlias();
        }

        /// <summary>
        /// The player filters messages only while a media is open, so a closed player is not kept
        /// alive by the application.
        /// </summary>
        protected override bool open(string path)
        {
            _shortPath = getShortPath(path);
            bool opened = sendMCI(String.Format("open \"{0}\" alias {1}", _shortPath.Replace("\"", ""), _alias));
            if (opened)
                Application.AddMessageFilter(this);
            return opened;
        }

        protected override bool close()
        {
            bool closed = sendMCI(String.Format("close {0}", _alias));
            if (closed)
                Application.RemoveMessageFilter(this);
            return closed;
        }

        protected override bool play()
        {
            return sendMCI(String.Format("play {0} notify", _alias), System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle);
        }

        protected override bool stop()
        {
            return sendMCI(String.Format("stop {0}", _alias)) && sendMCI(String.Format("seek {0} to start", _alias));
        }

        protected override bool pause()
        {
            return sendMCI(String.Format("pause {0}", _alias));
        }

        protected override bool setSpeed(float speed)
        {
            return sendMCI(String.Format("set {0} speed {1}", _alias, (int)(speed * 1000)));
        }

        protected override int getLength()
        {
            string result;
            if (!sendMCI(String.Format("status {0} length", _alias), out result))
                return 0;
            return int.Parse(result);
        }

        protected override int getPosition()
        {
            string result;
            if (!sendMCI(String.Format("status {0} position", _alias), out result))
                return -1;
            return int.Parse(result);
        }

        protected override bool setPosition(int pos)
        {
            return sendMCI(String.Format("seek {0} to {1}", _alias, pos));
        }

        protected override bool setVolume(float vol)
        {
            return setVolumeArBalance(vol, Balance);
        }

        protected override bool setBalance(float balance)
        {
            return setVolumeArBalance(Volume, balance);
        }

        /// <summary>
        /// Set volume level combine with balance.
        /// </summary>
        /// <param name="v">Volume level.</param>
        /// <param name="b">Balance level.</param>
        protected virtual bool setVolumeArBalance(float v, float b)
        {
            float lv = v, rv = v;

            if (b > 0)
                lv *= 1 - b;
            else if (b < 0)
                rv *= 1 + b;

            bool flag = sendMCI(String.Format("setaudio {0} left volume to {1}", _alias, (int)(lv * 1000)));
            if (sendMCI(String.Format("setaudio {0} right volume to {1}", _alias, (int)(rv * 1000))))
                return flag;

            return false;
        }

        /// <summary>
        /// Generate MCI ErrorException depend on id given.
        /// </summary>
        protected void raiseError(int id)
        {
            string description;
            switch (id)
            {
                case 263:
                    description = "Invalid media, you should open a media before other operation.";
                    break;
                case 277:
                    description = "Initialize error. If you are opening a mp3 file, the ID3v2 of it is too long to open.";
                    break;
                default:
                    description = "No description for this ID. Please refer to MSDN MCI error code and contact to the author of BradaRex 2010.";
                    break;
            }

            OnError(id, description);
        }

        #region IMessageFilter Members

        public bool PreFilterMessage(ref Message m)
        {
            // The notify names its device in LParam; another player's device is not this one's.
            if(m.Msg == MCI_NOTIFY && m.LParam.ToInt32() == mciGetDeviceID(_alias))
            {
                if(m.WParam.ToInt32() == MCI_NOTIFY_SUCCESS)
                {
                    // Play completed
                    Stop();
                    OnPlaybackCompleted();
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
