using System;
using System.Drawing;
using System.ComponentModel;

namespace System.Windows.Forms
{
	/// <summary>
	/// Provide the ability that the form can do be operated by some control.
	/// </summary>
	public class BorderlessFormHelper : Component
	{
		#region Components

		private System.ComponentModel.IContainer components;
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion

		private Form _container;

		#region Constructors

		/// <summary>
		/// Construct an helper.
		/// </summary>
		/// <param name="container">Form that will be handle by the helper.</param>
		/// <exception cref="System.ArgumentNullException">If container is null.</exception>
		public BorderlessFormHelper(Form container)
		{
			if (container == null)
			{
				throw new ArgumentNullException();
			}
			InitializeComponent();
			_container = container;
		}

		/// <summary>
		/// Design-mode constructor.
		/// </summary>
		/// <param name="container"></param>
		public BorderlessFormHelper(IContainer container)
		{
			container.Add(this);
			InitializeComponent();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Get or set the form that will be handle by the helper.
		/// </summary>
		/// <remarks>Design-mode no.</remarks>
		/// <exception cref="System.ArgumentNullException">Setting null.</exception>
		/// <exception cref="System.InvalidOperationException">Settings isn't form.</exception>
		public ContainerControl ContainerControl
		{
			get
			{
				return _container;
			}

			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}

				if (value is Form)
				{
					_container = value as Form;
				}
				else
				{
					throw new InvalidOperationException("This helper works for System.Windows.Forms.Form only.");
				}

				return;
			}
		}

		/// <summary>
		/// Property for designer.
		/// </summary>
		/// <remarks>Design-mode yes.</remarks>
		public override ISite Site
		{
			get
			{
				return base.Site;
			}

			set
			{
				base.Site = value;

				if (base.Site == null)
				{
					return;
				}

				var service = base.Site.GetService(typeof(System.ComponentModel.Design.IDesignerHost))
					as System.ComponentModel.Design.IDesignerHost;

				// In the designer, the form being designed becomes the target, so nothing else has
				// to be set.
				if (service != null && service.RootComponent is Form)
				{
					_container = service.RootComponent as Form;
				}
			}
		}

		#endregion

		#region Titlebar

		private Control _titleBar;
		private bool _titleTextBinding = false;
		private Point _titleOffset;

		/// <summary>
		/// Get or set the title bar. Drag the title bar can move the form, and double-click it can maximize the form.
		/// </summary>
		[Description("Get or set the title bar. Drag the title bar can move the form, and double-click it can maximize the form.")]
		public Control TitleBar
		{
			get
			{
				return _titleBar;
			}

			set
			{
				if (_titleBar != null)
				{
					_titleBar.MouseDown -= _titleBar_MouseDown;
					_titleBar.MouseMove -= _titleBar_MouseMove;
					_titleBar.MouseDoubleClick -= _titleBar_MouseDoubleClick;
					_titleBar.TextChanged -= _titleBar_TextChanged;
					// The form is only unhooked when an earlier title bar existed, so each event
					// is added and removed in matching pairs.
					_container.TextChanged -= _container_TextChanged;
				}

				_titleBar = value;

				if (_titleBar != null)
				{
					_titleBar.MouseDown += _titleBar_MouseDown;
					_titleBar.MouseMove += _titleBar_MouseMove;
					_titleBar.MouseDoubleClick += _titleBar_MouseDoubleClick;
					_titleBar.TextChanged += _titleBar_TextChanged;
					_container.TextChanged += _container_TextChanged;
				}
			}
		}

		/// <summary>
		/// Get or set the binding between title bar text and window text.
		/// </summary>
		[Description("Get or set the binding between title bar text and window text.")]
		public bool TitleTextBinding
		{
			get
			{
				return _titleTextBinding;
			}

			set
			{
				_titleTextBinding = value;
			}
		}

		private void _titleBar_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// This stores the form's position relative to the cursor, using screen coordinates
				// so the offset is unaffected by the title bar's own movement. For example, with
				// the form at (100, 50) and the cursor at (130, 60), the offset is (-30, -10).
				_titleOffset = new Point(-Control.MousePosition.X + _container.Location.X, -Control.MousePosition.Y + _container.Location.Y);
			}
		}

		private void _titleBar_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// A maximised or minimised form is not dragged, because moving it would leave its
				// window state unchanged.
				if (_container.WindowState != FormWindowState.Normal)
				{
					return;
				}
				Point location = Control.MousePosition;
				location.Offset(_titleOffset);
				_container.Location = location;
			}
		}

		private void _titleBar_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				switch (_container.WindowState)
				{
					case FormWindowState.Maximized:
						_container.WindowState = FormWindowState.Normal;
						break;
					case FormWindowState.Normal:
						_container.WindowState = FormWindowState.Maximized;
						break;
				}
			}
		}

		private void _titleBar_TextChanged(object sender, EventArgs e)
		{
			if (TitleTextBinding)
			{
				// The two text handlers feed each other, but the loop ends because setting Text to
				// an equal value does not raise TextChanged again.
				_container.Text = _titleBar.Text;
			}
		}

		private void _container_TextChanged(object sender, EventArgs e)
		{
			if (TitleTextBinding)
			{
				_titleBar.Text = _container.Text;
			}
		}

		#endregion

		#region State change button

		private Control _minimizeButton;

		/// <summary>
		/// Get or set the minimize button. Click this control will minimize the form.
		/// </summary>
		[Description("Get or set the minimize button. Click this control will minimize the form.")]
		public Control MinimizeButton
		{
			get
			{
				return _minimizeButton;
			}

			set
			{
				if (_minimizeButton != null)
				{
					_minimizeButton.MouseClick -= _minimizeButton_MouseClick;
				}
				_minimizeButton = value;
				if (_minimizeButton != null)
				{
					_minimizeButton.MouseClick += _minimizeButton_MouseClick;
				}
			}
		}

		private void _minimizeButton_MouseClick(object sender, MouseEventArgs e)
		{
			// Any mouse button minimises the form, while the maximise button reacts only to the
			// left button.
			_container.WindowState = FormWindowState.Minimized;
		}

		private Control _maximizeButton;

		/// <summary>
		/// Get or set the maximize button. Click this control will maximize the form, or return normal form when it was maximized.
		/// </summary>
		[Description("Get or set the maximize button. Click this control will maximize the form, or return normal form when it was maximized.")]
		public Control MaximizeButton
		{
			get
			{
				return _maximizeButton;
			}

			set
			{
				if (_maximizeButton != null)
				{
					_maximizeButton.MouseClick -= _maximizeButton_MouseClick;
				}
				_maximizeButton = value;
				if (_maximizeButton != null)
				{
					_maximizeButton.MouseClick += _maximizeButton_MouseClick;
				}
			}
		}

		private void _maximizeButton_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				switch (_container.WindowState)
				{
					case FormWindowState.Maximized:
						_container.WindowState = FormWindowState.Normal;
						break;
					case FormWindowState.Normal:
						_container.WindowState = FormWindowState.Maximized;
						break;
				}
			}
		}

		private Control _closeButton;

		/// <summary>
		/// Get or set the close button. Click this control will close the form.
		/// </summary>
		[Description("Get or set the close button. Click this control will close the form.")]
		public Control CloseButton
		{
			get
			{
				return _closeButton;
			}

			set
			{
				if (_closeButton != null)
				{
					_closeButton.MouseClick -= _closeButton_MouseClick;
				}
				_closeButton = value;
				if (_closeButton != null)
				{
					_closeButton.MouseClick += _closeButton_MouseClick;
				}
			}
		}

		private void _closeButton_MouseClick(object sender, MouseEventArgs e)
		{
			_container.Close();
		}

		#endregion

		private Control _resizeArea;
		private Point _resizeOffset;
		private Size _originalSize;

		/// <summary>
		/// Get or set the resize area. Drag the resize area can resize the form.
		/// </summary>
		[Description("Get or set the resize area. Drag the resize area can resize the form.")]
		public Control ResizeArea
		{
			get
			{
				return _resizeArea;
			}

			set
			{
				if (_resizeArea != null)
				{
					_resizeArea.MouseDown -= _resizeArea_MouseDown;
					_resizeArea.MouseMove -= _resizeArea_MouseMove;
				}

				_resizeArea = value;

				if (_resizeArea != null)
				{
					_resizeArea.MouseDown += _resizeArea_MouseDown;
					_resizeArea.MouseMove += _resizeArea_MouseMove;
				}
			}
		}

		private void _resizeArea_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// This saves the negated start point of the cursor and the form's size. Later
				// moves add the distance dragged, so a drag of (+20, -10) from a 300x200 form
				// gives 320x190.
				_resizeOffset = new Point(-Control.MousePosition.X, -Control.MousePosition.Y);
				_originalSize = _container.Size;
			}
		}

		private void _resizeArea_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				Point offset = Control.MousePosition;
				offset.Offset(_resizeOffset);
				_container.Width = _originalSize.Width + offset.X;
				_container.Height = _originalSize.Height + offset.Y;
			}
		}
	}
}
