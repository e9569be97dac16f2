/*
 * Draws a finite state machine as a grid of rounded boxes, one for each state named in the layout
 * array, and fills the current state's box with the active color. A click on a box forces the
 * machine into that state. The constructor subscribes to the machine's StateChanged event and
 * builds the map from state name to cell. OnSizeChanged derives the cell sizes that both drawState
 * and getStateByPosition use, so drawing and hit-testing agree. A state change triggers Refresh,
 * which repaints with the new active box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BradaRex.ExtensionMethod.Graphics;

namespace BradaRex.FiniteStateMachine {
    /// <summary>
    /// Display the Finite State Machine.
    /// </summary>
    /// <typeparam name="T">
    /// Type of State Token.
    /// </typeparam>
    public class StateChart<T> : System.Windows.Forms.UserControl {
        private bool _useRemark = true;
        private int _xAxis = 3;
        private int _yAxis = 3;
        private Pen _forePen = new Pen(SystemColors.WindowText, 0.1f);
        private SolidBrush _foreBrush = new SolidBrush(SystemColors.WindowText);
        private SolidBrush _activeBrush = new SolidBrush(SystemColors.ActiveCaption);
        /// <summary>
        /// Centers the text both ways inside each box; it is set after InitializeComponent in the
        /// constructor.
        /// </summary>
        private readonly StringFormat SF;
        private FiniteStateMachine<T> _fsm;
        /// <summary>
        /// Maps a state name to its grid cell (column, row), taken from the name's position in the
        /// layout array.
        /// </summary>
        private Dictionary<string, Point> _map;
        /// <summary>
        /// Maps a state name to the state's ToString text, which is shown instead of the name while
        /// UseRemark is true.
        /// </summary>
        private Dictionary<string, string> _remark;

        /// <summary>
        /// Holds the cell width, the box inset (20 percent of the cell) and the box width (60
        /// percent); these are recomputed only in OnSizeChanged.
        /// </summary>
        private float _xUnit, _xOffset, _xSize;
        private float _yUnit, _yOffset, _ySize;

        private IContainer components;

        /// <summary>
        /// Initialization.
        /// </summary>
        /// <param name="fsm">
        /// Target Finite State Machine.
        /// </param>
        /// <param name="x">
        /// Grid count on the X axis.
        /// </param>
        /// <param name="y">
        /// Grid count on the Y axis.
        /// </param>
        /// <param name="map">
        /// Visualization map. Please refer the example.
        /// </param>
        public StateChart(FiniteStateMachine<T> fsm, int x, int y, string[] map) {
            // With double buffering and all painting done in OnPaint, the Refresh that runs on
            // each state change repaints without flicker.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            if (x < 1 || y < 1) {
                throw new ArgumentOutOfRangeException("X and Y should larger than 0.");
            }
            if (fsm == null || map == null) {
                throw new ArgumentNullException("Finite State Machine and Visualization map could not be null.");
            }
            _xAxis = x; _yAxis = y;
            _fsm = fsm;
            _fsm.StateChanged += new StateChangeHandler<T>(_fsm_StateChanged);
            buildMap(map);

            InitializeComponent();

            SF = new StringFormat();
            SF.LineAlignment = StringAlignment.Center;
            SF.Alignment = StringAlignment.Center;
        }

        /// <summary>
        /// Display with name or remark.
        /// </summary>
        public bool UseRemark {
            get { return _useRemark; }
            set { _useRemark = value; }
        }

        public int XAxis {
            get { return _xAxis; }
        }
        public int YAxis {
            get { return _yAxis; }
        }

        /// <summary>
        /// Set or get the color of the lines and texts. Set color will cause the change of other dependent color automatically.
        /// </summary>
        public override Color ForeColor {
            get { return base.ForeColor; }
            set {
                base.ForeColor = value;
                _forePen.Color = value;
                _foreBrush.Color = value;
            }
        }
        /// <summary>
        /// Set or get the color of the active field.
        /// </summary>
        public Color ActiveColor {
            get { return _activeBrush.Color; }
            set { _activeBrush.Color = value; }
        }

        private void buildMap(string[] map) {
            _map = new Dictionary<string, Point>();
            _remark = new Dictionary<string, string>();

            int index;
            foreach (string name in _fsm._states.Keys) {
                // The layout array is read row by row with x cells per row: with x = 3, index 4
                // becomes column 1, row 1. States missing from the array are neither drawn nor
                // clickable, and for a repeated name the first index wins.
                index = Array.FindIndex(map, (n) => n == name);
                if (index >= 0) {
                    _map.Add(name, new Point(index % _xAxis, index / _xAxis));
                    _remark.Add(name, _fsm._states[name].ToString());
                }
            }
        }

        #region Drawing
        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);
            // Example: a 300 by 150 control with a 3 by 3 grid gives 100 by 50 cells, a 20 by 10
            // inset and 60 by 30 boxes.
            _xUnit = (float)Width / _xAxis;
            _yUnit = (float)Height / _yAxis;
            _xOffset = _xUnit * 0.2f; _yOffset = _yUnit * 0.2f;
            _xSize = _xUnit * 0.6f; _ySize = _yUnit * 0.6f;
        }
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            Graphics g = e.Graphics;

            drawState(g);
        }
        private void drawState(Graphics g) {
            RectangleF r;
            foreach (KeyValuePair<string, Point> item in _map) {
                r = new RectangleF(item.Value.X * _xUnit + _xOffset, item.Value.Y * _yUnit + _yOffset, _xSize, _ySize);
                // The active box is filled before its outline and text are drawn, so both stay
                // visible on top of the fill.
                if (_fsm.CurrentState.Name == item.Key) {
                    g.FillRectangle(_activeBrush, r);
                }
                DrawRoundedRect.DrawRectangle(g, _forePen, r);
                g.DrawString(_useRemark ? _remark[item.Key] : item.Key, Font, _foreBrush, r, SF);
            }
        }
        #endregion Drawing

        /// <summary>
        /// Apply the change.
        /// </summary>
        void _fsm_StateChanged(State<T> last, State<T> current, T token) {
            // Refresh repaints at once, so the chart shows the new current state as soon as the
            // machine reports it.
            Refresh();
        }

        /// <summary>
        /// Force set state when click on a area.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseClick(MouseEventArgs e) {
            base.OnMouseClick(e);
            string state = getStateByPosition(e.X, e.Y);
            if (state != null) {
                // ForceSetState receives the state name read from the map.
                _fsm.ForceSetState(state);
            }
        }

        private string getStateByPosition(int x, int y) {
            // The click is first mapped to a cell, then accepted only inside that cell's box. With
            // 100-pixel cells and a 20-pixel inset, x = 130 falls in column 1 and hits, while x =
            // 110 also falls in column 1 but lands in the margin and yields null.
            int tarX = (int)(x / _xUnit);
            int tarY = (int)(y / _yUnit);
            // When no state occupies the cell, FirstOrDefault yields a default pair whose Key is
            // null.
            string key = _map.FirstOrDefault(item =>
                item.Value.X == tarX && item.Value.Y == tarY).Key;
            if (key != string.Empty) {
                float pxStart = tarX * _xUnit + _xOffset;
                float pyStart = tarY * _yUnit + _yOffset;
                if (x >= pxStart && x <= pxStart + _xSize && y >= pyStart && y <= pyStart + _ySize) {
                    return key;
                }
                return null;
            }
            return null;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
