using System;
using System.Windows.Forms;
using ProgressBar = System.Windows.Forms.ProgressBar;

namespace System.Windows.Forms
{
	/// <summary>
	/// A copy design as System.Windows.Forms.ProgressBar but implemented as a circle.
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.ComponentModel.DefaultBindingProperty("Value")]
	[global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
	[global::System.Drawing.ToolboxBitmap(typeof(CircleProgressBar), "CircleProgressBar.png")]
	public class CircleProgressBar : Control, IDisposable
	{
		/// <summary>
		/// Degrees of start of marquee progress bar.
		/// </summary>
		private int _marquee;
		
		/// <summary>
		/// Minimum value.
		/// </summary>
		private int _minimum = 0;	//as MS is.
		
		/// <summary>
		/// Maximum value.
		/// </summary>
		private int _maximum = 100;	//as MS is.
		
		/// <summary>
		/// Value.
		/// </summary>
		private int _value = 0;
		
		/// <summary>
		/// Step.
		/// </summary>
		private int _step = 1;		//as MS is.
		
		/// <summary>
		/// Style.
		/// </summary>
		private ProgressBarStyle _style = ProgressBarStyle.Blocks;
		
		/// <summary>
		/// Container.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Timer for marquee progress bar.
		/// </summary>
		private System.Timers.Timer _timer = new System.Timers.Timer();
		
		/// <summary>
		/// Check timer for marquee progress bar.
		/// </summary>
		private void checkTimer()
		{
			if (_style == ProgressBarStyle.Marquee && this.Visible && this.Enabled)
			{
				_timer.Enabled = true;
			}
			else
			{
				_timer.Enabled = false;
			}
		}


		/// <summary>
		/// Brush for painting background.
		/// </summary>
		protected System.Drawing.SolidBrush _backgroundCircleBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Silver);
		
		/// <summary>
		/// Brush for painting foreground.
		/// </summary>
		protected System.Drawing.SolidBrush _foregroundCircleBrush = new System.Drawing.SolidBrush(System.Drawing.Color.LawnGreen);

		/// <summary>
		/// Constructor.
		/// </summary>
		public CircleProgressBar()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			InitializeComponent();
			DoubleBuffered = true;
			this.EnabledChanged += new System.EventHandler(this.CircleProgressBar_Changed);
			this.VisibleChanged += new System.EventHandler(this.CircleProgressBar_Changed);
			_timer.Elapsed += _timer_Elapsed;
		}

		private void CircleProgressBar_Changed(object sender, EventArgs e)
		{
			checkTimer();
		}

		/// <summary>
		/// Get or set the background color of progress bar.
		/// </summary>
		[global::System.ComponentModel.Description("Get or set background color of progress bar.")]
		[global::System.ComponentModel.Category("Appearance")]
		public System.Drawing.Color CircleColor
		{
			get
			{
				return _backgroundCircleBrush.Color;
			}
			set
			{
				_backgroundCircleBrush.Color = value;
				this.Refresh();
			}
		}
		
		/// <summary>
		/// Get or set the foreground color of progress bar.
		/// </summary>
		[global::System.ComponentModel.Description("Get or set foreground color of progress bar.")]
		[global::System.ComponentModel.Category("Appearance")]
		public override System.Drawing.Color ForeColor
		{
			get
			{
				return _foregroundCircleBrush.Color;
			}
			set
			{
				base.ForeColor = value;
				_foregroundCircleBrush.Color = value;
				this.Refresh();
			}
		}
        
		/// <summary>
		/// Get or set the maximum value of the range of the control.
		/// </summary>
		[global::System.ComponentModel.Description("Get or set the maximum value of the range of the control.")]
		[global::System.ComponentModel.Category("Behavior")]
		public int Maximum
		{
			get
			{
				return _maximum;
			}
			set
			{
				if (value < 0)
				{
					throw new System.ArgumentException("Maximum must be non-negative");
				}
				_maximum = value;
				this.Refresh();
			}
		}
		
		/// <summary>
		/// Get or set the minimum value of the range of the control.
		/// </summary>
		[global::System.ComponentModel.Description("Get or set the minimum value of the range of the control.")]
		[global::System.ComponentModel.Category("Behavior")]
		public int Minimum
		{
			get
			{
				return _minimum;
			}
			set
			{
				if (value < 0)
				{
					throw new System.ArgumentException("Minimum must be non-negative");
				}
				_minimum = value;
				this.Refresh();
			}
		}
		
		/// <summary>
		/// Get or set the current position of the progress bar. 
		/// </summary>
		[global::System.ComponentModel.Description("Get or set the current position of the progress bar.")]
		[global::System.ComponentModel.Category("Behavior")]
		public int Value
		{
			get
			{
				return _value;
			}
			set
			{
				if (value > _maximum || value < _minimum)
				{
					throw new System.ArgumentException("Value must between Maximun and Minimum");
				}
				_value = value;
				this.Refresh();
			}
		}
		
		/// <summary>
		/// Get or set the time period, in milliseconds, that it takes the progress to roll a circle in the progress bar.
		/// </summary>
		[global::System.ComponentModel.Description("Get or set the time period, in milliseconds, that it takes the progress to roll a circle in the progress bar.")]
		[global::System.ComponentModel.Category("Behavior")]
		public int MarqueeAnimationSpeed
		{
			get
			{
				return (Int32)_timer.Interval;
			}
			set
			{
				if (value <= 0)
				{
					throw new System.ArgumentException("MarqueeAnimationSpeed must be non-negative");
				}
				_timer.Interval = value;
			}
		}
		
		/// <summary>
		/// Get or set the amount when call PerformStep method increases the current position of the progress bar.
		/// </summary>
		[global::System.ComponentModel.Description("Get or set the amount when call PerformStep method increases the current position of the progress bar.")]
		[global::System.ComponentModel.Category("Behavior")]
		public int Step {
			get {
				return this._step;
			}
			set {
				this._step = value;
			}
		}
		
		/// <summary>
		/// Get or set the manner in which progress should be indicated on the progress bar.
		/// </summary>
		[global::System.ComponentModel.Description("Get or set the manner in which progress should be indicated on the progress bar.")]
		[global::System.ComponentModel.Category("Behavior")]
		public ProgressBarStyle Style
		{
			get
			{
				return _style;
			}
			set
			{
				_style = value;
				checkTimer();
				Refresh();
			}
		}

		/// <summary>
		/// See parent.
		/// </summary>
		[global::System.ComponentModel.Browsable(false)]
		public override bool AllowDrop
		{
			get;set;
		}

		/// <summary>
		/// See parent.
		/// </summary>
		[global::System.ComponentModel.Browsable(false)]
		public bool CausesValidation
		{
			get;set;
		}

		/// <summary>
		/// See parent.
		/// </summary>
		protected override global::System.Drawing.Size DefaultSize
		{
			get
			{
				return new global::System.Drawing.Size(64, 64);
			}
		}

		/// <summary>
		/// See parent.
		/// </summary>
		[global::System.ComponentModel.Browsable(false)]
		public override global::System.Drawing.Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
			}
		}

		/// <summary>
		/// See parent.
		/// </summary>
		[global::System.ComponentModel.Browsable(false)]
		public ImeMode ImeMode
		{
			get;set;
		}

		/// <summary>
		/// See parent.
		/// </summary>
		[global::System.ComponentModel.Browsable(false)]
		public Padding Padding
		{
			get;set;
		}

		/// <summary>
		/// See parent.
		/// </summary>
		[global::System.ComponentModel.Browsable(false)]
		public bool TabStop
		{
			get;set;
		}

		/// <summary>
		/// See parent.
		/// </summary>
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.Bindable(false)]
		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; }
		}
		
		/// <summary>
		/// Increases the current position by the specified amount.
		/// </summary>
		public void Increment(int value)
		{
			if (_style == ProgressBarStyle.Marquee) {
				throw new InvalidOperationException("Style is ProgressBarStyle.Marquee");	//as MS is.
			}
			_value += value;
			if (_value > _maximum) {
				_value = _maximum;
			} else 	if (_value < _minimum) {
				_value = _minimum;
			}
			Refresh();
		}
		
		/// <summary>
		/// Advances the current position of the progress bar by the amount of the Step property.
		/// </summary>
		public void PerformStep()
		{
			Increment(_step);
		}
		
		private delegate void Updater(Control ctrl);
		private void Update(Control ctrl)
		{
			if (InvokeRequired) {
				try {
					Updater upd = new Updater(Update);
					this.Invoke(upd, new object[] {ctrl});
				} catch {
				}
			} else {
				ctrl.Refresh();
			}
		}



		/// <summary>
		/// Update the progress bar when is a marquee progress bar.
		/// </summary>
		/// <param name="sender">Not use.</param>
		/// <param name="e">Not use.</param>
		void _timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			if (DesignMode)
			{
				//disable changing when designing.
				return;
			}
			_marquee = (_marquee + 12) % 360;
			Update(this);
		}
		
		/// <summary>
		/// Paint.
		/// </summary>
		/// <param name="e">PaintEventArgs.</param>
		protected override void OnPaint(global::System.Windows.Forms.PaintEventArgs e)
		{
			global::System.Drawing.Drawing2D.Matrix orgTrans = e.Graphics.Transform;
			e.Graphics.TranslateTransform(0, this.Size.Height);	//map round.
			e.Graphics.RotateTransform(-90);					//map round.
			e.Graphics.SmoothingMode = global::System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			
			//use fixed 8 pieces of circle to paint smoothly as MS is.
			switch (this._style) {
				case ProgressBarStyle.Blocks:
				case ProgressBarStyle.Marquee:
					drawBlockedCircleProgressBar(e.Graphics);
					break;
				case ProgressBarStyle.Continuous:
					drawCircleProgressBar(e.Graphics);
					break;
			}
			e.Graphics.Transform = orgTrans;	//transform back.
			base.OnPaint(e);
		}
		
		/// <summary>
		/// Draw the block progress bar.
		/// </summary>
		/// <param name="g">Graphics to be used to draw.</param>
		private void drawBlockedCircleProgressBar(Drawing.Graphics g)
		{
			//8 offsets for x and y. 
			float[] pxs = new float[] {2.5f,  1, -1, -2.5f, -2.5f, -1, 1,  2.5f};	//2.5 = 8 * Sin(30)
			float[] pys = new float[] {1,  2.5f,  2.5f,  1,   -1, -2.5f, -2.5f, -1};
			System.Drawing.SizeF sz = (System.Drawing.SizeF)this.Size - new System.Drawing.SizeF(6, 6);	//6 = 8 * 2 * (1 - Cos(45))
			float value = calculateValue();
			
			for (int i=0; i<8; i++) {
				g.FillPie(_backgroundCircleBrush, pxs[i]+3, pys[i]+3, sz.Height, sz.Width, i*45, 45);	//paint cirlce.
				if (this._style == ProgressBarStyle.Blocks) {
					if (value > 45) {
						g.FillPie(_foregroundCircleBrush, pxs[i]+3, pys[i]+3, sz.Height, sz.Width, i*45, 45);	//paint progress.
						value -= 45;
					} else if (value != 0) {
						g.FillPie(_foregroundCircleBrush, pxs[i]+3, pys[i]+3, sz.Height, sz.Width, i*45, value);	//paint progress.
						value = 0;
					}
				} else {
					//Marquee
					if (_marquee >= i * 45 && _marquee <= (i+1) * 45) {
						g.FillPie(_foregroundCircleBrush, pxs[i]+3, pys[i]+3, sz.Height, sz.Width, _marquee, (i+1)*45 - _marquee);	//paint progress.
					} else if (_marquee >= (i-1)*45) {
						if (_marquee <= i*45 || (i==0 && _marquee >= 315)) {
							g.FillPie(_foregroundCircleBrush, pxs[i]+3, pys[i]+3, sz.Height, sz.Width, i*45, _marquee%45);	//paint progress.
						}
					}
				}
			}
		}

		/// <summary>
		/// Draw the block progress bar.
		/// </summary>
		/// <param name="g">Graphics to be used to draw.</param>
		private void drawCircleProgressBar(Drawing.Graphics g)
		{
			System.Drawing.Size sz = this.Size - new System.Drawing.Size(2, 2);
			System.Drawing.Rectangle r = new System.Drawing.Rectangle(0, 0, sz.Width, sz.Height);
			g.FillEllipse(_backgroundCircleBrush, r);				//paint circle.
			g.FillPie(_foregroundCircleBrush, r, 0, calculateValue());	//paint progress.
		}
		
		/// <summary>
		/// Calculate the value to progress degrees.
		/// </summary>
		/// <returns>Progress degrees.</returns>
		private float calculateValue()
		{
			int range = _maximum == _minimum ? 1 : _maximum - _minimum;
			return ((this._value - this._minimum) * 360f) / range;
		}

		/// <summary>
		/// See parent.
		/// </summary>
		/// <param name="disposing">Dispose resource.</param>
		protected override void Dispose(global::System.Boolean disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
			// After the base, which may still raise VisibleChanged, so the marquee timer stops
			// for good.
			if (disposing)
			{
				_timer.Dispose();
				_backgroundCircleBrush.Dispose();
				_foregroundCircleBrush.Dispose();
			}
		}

		/// <summary>
		/// Initialize.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
	}
}
