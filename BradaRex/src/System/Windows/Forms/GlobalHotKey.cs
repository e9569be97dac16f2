/*
 * Registers one system-wide key combination against a control's window handle through the user32
 * RegisterHotKey function and turns the matching hot key message into a Pressed event. Each
 * instance adds itself as an application message filter when constructed. PreFilterMessage picks
 * out hot key messages whose ID equals the one assigned at Register, and the handler's Handled
 * flag decides whether the message is swallowed. Changing the key or a modifier while registered
 * unregisters and registers again on the same control. The class also formats the combination as
 * text in a chosen modifier order and compares instances by key and modifiers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;

namespace System.Windows.Forms
{
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    [DefaultEvent("Pressed")]
    [DefaultBindingProperty("Key")]
    public sealed class GlobalHotKey : Component, IMessageFilter, IDisposable
    {
        #region CONST
        /// <summary>
        /// Modifier flags passed to RegisterHotKey; buildModifier ORs together those whose property
        /// is true, so Ctrl with Shift gives 0x0006.
        /// </summary>
        private const uint F_ALT = 0x0001;

        private const uint F_CTRL = 0x0002;

        private const uint F_SHIFT = 0x0004;

        private const uint F_WIN = 0x0008;

        /// <summary>
        /// Window message sent for a registered hot key; its WParam carries the ID given at
        /// registration.
        /// </summary>
        private const uint WM_HK = 0x0312;

        /// <summary>
        /// Register treats this error code as the combination being taken and returns false; any
        /// other failure throws.
        /// </summary>
        private const uint ERR_HK_EXIST = 0x581;

        /// <summary>
        /// Upper end of the ID range produced by assignID.
        /// </summary>
        private const int MAX_ID = 0xbfff;

        /// <summary>
        /// Default formatting puts modifiers in Alt, Ctrl, Shift, Win order, each followed by " +
        /// ".
        /// </summary>
        private const string DEF_CONN = " + ";

        private const string DEF_FORMAT = "ACSW";
        #endregion CONST

        #region STATIC
        [DllImport("user32.dll", SetLastError = true)]
        private static extern int RegisterHotKey(IntPtr handle, int id, uint mod, Keys key);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern int UnregisterHotKey(IntPtr handle, int id);

        /// <summary>
        /// Counter shared by all instances, so each Register call anywhere in the program draws the
        /// next ID.
        /// </summary>
        private static int _sysID;

        /// <summary>
        /// Short modifier names, used unless ToString is called with full set, which switches to
        /// the long names in F_TABLE.
        /// </summary>
        private static Dictionary<string, string> S_TABLE;

        private static Dictionary<string, string> F_TABLE;
        #endregion STATIC

        #region Properties
        [Browsable(false)]
        public int ID { get { return _ID; } }

        [Category("Behavior"), Description("Get or set key code.")]
        public Keys Key
        {
            get { return _key; }
            set { _key = value; reregister(); }
        }

        [Category("Behavior"), Description("Get the hotkey combination is valid or not.")]
        public bool Valid { get { return !(_key == Keys.None); } }

        [Category("Behavior"), Description("Get or set alternate key.")]
        public bool Alt
        {
            get { return _alt; }
            set { _alt = value; reregister(); }
        }

        [Category("Behavior"), Description("Get or set control key.")]
        public bool Ctrl
        {
            get { return _ctrl; }
            set { _ctrl = value; reregister(); }
        }

        [Category("Behavior"), Description("Get or set shift key.")]
        public bool Shift
        {
            get { return _shift; }
            set { _shift = value; reregister(); }
        }

        [Category("Behavior"), Description("Get or set windows key.")]
        public bool Win
        {
            get { return _win; }
            set { _win = value; reregister(); }
        }

        [Browsable(false)]
        public bool Registered { get { return _registered; } }

        [Browsable(false)]
        public bool Available
        {
            get
            {
                // Returns false while this instance holds the combination, because Register
                // refuses a second registration.
                if (_registered) return false;
                // A throwaway control supplies a window handle; registering on it and
                // unregistering at once tests whether the combination is free, leaving a new value
                // in _ID.
                Control probe = new Control();
                try
                {
                    if (!Register(probe))
                        return false; // already registered from other application
                    else
                    {
                        Unregister();
                        return true;
                    }
                }
                catch (Win32Exception)
                {
                    return false; // not available
                }
                catch (NotSupportedException)
                {
                    return false; // not working (ex:remote desktop)
                }
                finally
                {
                    probe.Dispose();
                }
            }
        }
        #endregion Properties

        #region FIELD
        private int _ID = -1;

        private Control _system;

        private Keys _key;

        private bool _alt;

        private bool _ctrl;

        private bool _shift;

        private bool _win;

        private bool _registered;

        private readonly char[] TOKEN = { 'A', 'C', 'S', 'W' };

        private System.ComponentModel.IContainer components;
        #endregion FIELD

        static GlobalHotKey()
        {
            _sysID = 0;
            S_TABLE = new Dictionary<string, string>();
            F_TABLE = new Dictionary<string, string>();
            initModifierNameTable();
        }

        public GlobalHotKey() : this(Keys.None, false, false, false, false) { }

        public GlobalHotKey(Keys key, bool alt = false, bool ctrl = false, bool shift = false, bool win = false)
        {
            _key = key; _alt = alt; _ctrl = ctrl; _shift = shift; _win = win;
            InitializeComponent();
            // The instance stays a message filter from construction until Dispose, whether or not
            // it is registered.
            Application.AddMessageFilter(this);
        }

        /// <summary>
        /// Hides Component.Dispose: unregisters, removes this instance from the application's
        /// message filters, then disposes the component; the finalizer runs the same sequence.
        /// </summary>
        public new void Dispose()
        {
            Unregister();
            Application.RemoveMessageFilter(this);
            base.Dispose();
        }

        ~GlobalHotKey()
        {
            Dispose();
        }

        public bool Register(Control system)
        {
            // An invalid combination or a second registration returns false without calling the
            // API.
            if (_registered || !Valid)
                return false;
            _ID = assignID();
            // Reading system.Handle creates the control's window handle if it does not exist yet.
            int r = RegisterHotKey(system.Handle, _ID, buildModifier(), _key);
            if (r == 0)
            {
                int err = Marshal.GetLastWin32Error();
                if (err == ERR_HK_EXIST) return false;
                else throw new Win32Exception(err);
            }
            // The control is kept so Unregister and reregister use the same handle.
            _system = system;
            _registered = true;
            return true;
        }

        public void Unregister()
        {
            // Does nothing when no registration is held, so Dispose can call it unconditionally.
            if (!_registered || _system.IsDisposed) return;
            if (UnregisterHotKey(_system.Handle, _ID) == 0)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            _registered = false;
            _system = null;
        }

        private void reregister()
        {
            if (!_registered)
                return;
            // _system is copied first because Unregister clears it. If the new combination is
            // taken or Key is now None, Register returns false and the hot key is left
            // unregistered.
            Control tSystem = _system;
            Unregister();
            Register(tSystem);
        }

        private int assignID()
        {
            // Pre-increment, then wrap: when the counter is 0xBFFE the ID is 0xBFFF and the
            // counter resets to 0, so the next ID is 1; IDs run 1..0xBFFF and then repeat.
            int tID = ++_sysID;
            _sysID %= MAX_ID;
            return tID;
        }

        private uint buildModifier()
        {
            return (_alt ? F_ALT : 0) | (_ctrl ? F_CTRL : 0) | (_shift ? F_SHIFT : 0) | (_win ? F_WIN : 0);
        }

        [Category("Behavior"), Description("Raised when hotkey combination pressed.")]
        public event HandledEventHandler Pressed;

        public bool PreFilterMessage(ref Message m)
        {
            // Every instance sees every message, so the ID match selects the one whose combination
            // was pressed.
            if (m.Msg == WM_HK && _registered && m.WParam.ToInt32() == _ID)
                return doPressed();
            else
                return false;
        }

        private bool doPressed()
        {
            // Handled starts false, so with no subscriber, or one that leaves it false, the
            // message goes on to normal dispatch; true stops it here.
            HandledEventArgs e = new HandledEventArgs();
            if (Pressed != null) Pressed(this, e);
            return e.Handled;
        }

        private static void initModifierNameTable()
        {
            S_TABLE.Add("A", "Alt");
            S_TABLE.Add("C", "Ctrl");
            S_TABLE.Add("S", "Shift");
            S_TABLE.Add("W", "Win");
            F_TABLE.Add("A", "Alternate");
            F_TABLE.Add("C", "Control");
            F_TABLE.Add("S", "Shift");
            F_TABLE.Add("W", "Windows");
        }

        public override string ToString()
        {
            return ToString(DEF_FORMAT, DEF_CONN);
        }

        public string ToString(string format, string connector, bool full = false)
        {
            // Upper-casing lets "wsca" pass as "WSCA"; the format check runs before the Valid
            // test, so a bad format throws even for an empty combination.
            format = format.ToUpper();
            if (format != DEF_FORMAT && !checkFormat(format))
                throw new FormatException();
            if (!Valid) return string.Empty;
            String append = Enum.GetName(typeof(System.Windows.Forms.Keys), _key);
            // The enum names digit keys D0..D9; dropping the first letter shows Keys.D5 as "5", so
            // Ctrl+Shift+D5 with defaults reads "Ctrl + Shift + 5".
            if (_key >= Keys.D0 && _key <= Keys.D9) append = append.Substring(1); // remove 'D'
            return buildModifierString(format, connector, full) + append;
        }

        private string buildModifierString(string format, string connector, bool full)
        {
            StringBuilder bd = new StringBuilder();
            // Names come from the full or the short table, each followed by the connector.
            Dictionary<string, string> names = full ? F_TABLE : S_TABLE;
            // The letter order in format sets the name order, and each set modifier is followed by
            // the connector so the key name comes after the last one.
            foreach (var k in format)
            {
                switch (k)
                {
                    case 'B': continue;
                    case 'A': if (_alt) bd.Append(names["A"] + connector); continue;
                    case 'C': if (_ctrl) bd.Append(names["C"] + connector); continue;
                    case 'S': if (_shift) bd.Append(names["S"] + connector); continue;
                    case 'W': if (_win) bd.Append(names["W"] + connector); continue;
                    default: continue;
                }
            }
            return bd.ToString();
        }

        private bool checkFormat(string format)
        {
            // Accepts only four-letter strings containing each of A, C, S and W, which makes them
            // permutations of ACSW.
            if (format.Length != 4) return false;//ACSW
            foreach (var t in TOKEN)
                if (format.IndexOf(t) < 0)
                    return false;
            return true;
        }

        public override bool Equals(object o)
        {
            // A null or non-GlobalHotKey argument becomes null and compares unequal.
            return Equals(o as GlobalHotKey);
        }

        public bool Equals(GlobalHotKey o)
        {
            if (o == null) return false;
            // ID, handle and registration state are ignored, so two instances for the same
            // combination are equal.
            return _alt == o.Alt && _ctrl == o.Ctrl && _shift == o.Shift && _win == o.Win && _key == o.Key;
        }

        public override int GetHashCode()
        {
            // Uses the key alone, which stays consistent with Equals because equal instances share
            // a key.
            return (int)_key;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
