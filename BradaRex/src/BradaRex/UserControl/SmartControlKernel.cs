/*
 * Drives a control's image property through reflection so that it shows different images for the
 * disabled, enabled, hovering and pressing states, each in a normal and a switched set. The
 * constructor looks up the property and subscribes to the control's handle, enabled and mouse
 * events. The handlers pick the image for the current state and pass it to changeImage, which
 * skips nulls and the image already shown. Changing Switch instead maps whatever image is shown to
 * its counterpart in the other set. Image slots can be assigned at any time and take effect on the
 * next event or RefreshImage call.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace BradaRex.UserControl
{
	using Image = System.Drawing.Image;

	public sealed class SmartControlKernel : ISmartControl
	{
		private readonly Control _binder;
		/// <summary>
		/// Property on the bound control that receives images, resolved once by name in the
		/// constructor.
		/// </summary>
		private PropertyInfo _image;

		/// <summary>
		/// Selects which of the two image sets the handlers use.
		/// </summary>
		private bool _switch;
		private Image _disabled;
		private Image _enabled;
		private Image _hovering;
		private Image _pressing;
		private Image _switchedDisabled;
		private Image _switchedEnabled;
		private Image _switchedHovering;
		private Image _switchedPressing;

		public bool Switch
		{
			get
			{
				return _switch;
			}

			set
			{
				_switch = value;
				switchChanged();
			}
		}

		public Image DisabledImage
		{
			get
			{
				return _disabled;
			}

			set
			{
				_disabled = value;
			}
		}

		public Image EnabledImage
		{
			get
			{
				return _enabled;
			}

			set
			{
				_enabled = value;
			}
		}

		public Image HoveringImage
		{
			get
			{
				return _hovering;
			}

			set
			{
				_hovering = value;
			}
		}

		public Image PressingImage
		{
			get
			{
				return _pressing;
			}

			set
			{
				_pressing = value;
			}
		}

		public Image SwitchedDisabledImage
		{
			get
			{
				return _switchedDisabled;
			}

			set
			{
				_switchedDisabled = value;
			}
		}

		public Image SwitchedEnabledImage
		{
			get
			{
				return _switchedEnabled;
			}

			set
			{
				_switchedEnabled = value;
			}
		}

		public Image SwitchedHoveringImage
		{
			get
			{
				return _switchedHovering;
			}

			set
			{
				_switchedHovering = value;
			}
		}

		public Image SwitchedPressingImage
		{
			get
			{
				return _switchedPressing;
			}

			set
			{
				_switchedPressing = value;
			}
		}

		/// <summary>
		/// Construcor.
		/// </summary>
		/// <param name="binder">This object will bind by object constracted after.
		/// </param>
		/// <param name="property">Change this property while image need to change.
		/// The property need has setter, and datatype must is Image or Image class.
		/// </param>
		/// <remarks>
		/// It is using "Image" in default.
		/// </remarks>
		/// <exception cref="System.ArgumentException">If binder doesn't have this property.</exception>
		public SmartControlKernel(Control binder, string property = "Image")
		{
			_binder = binder;
			_image = binder.GetType().GetProperty(property);
			if (_image == null)
			{
				throw new System.ArgumentException("Property: " + property + " not valid in" + binder.GetType().ToString());
			}

			initializeVariable();
			initializeEventHandler();
		}

		private void initializeVariable()
		{
			_switch = false;
		}

		private void initializeEventHandler()
		{
			// HandleCreated makes the first image appear through RefreshImage once the control has
			// a window handle, picking up slots assigned before then.
			_binder.HandleCreated += HandleCreated;
			_binder.EnabledChanged += EnabledChanged;
			_binder.MouseMove += MouseMove;
			_binder.MouseLeave += MouseLeave;
			_binder.MouseDown += MouseDown;
			_binder.MouseUp += MouseUp;
		}

		private object _imageLock = new object();
		private void changeImage(Image image)
		{
			// The lock holds the comparison and the assignment together, so two callers cannot
			// both pass the check before either one writes.
			lock (_imageLock)
			{
				if (image == null || binderImageEqualTo(image))
				{
					return;
				}
				setBinderImage(image);
			}
		}

		private bool binderImageEqualTo(Image image)
		{
			// GetValue returns object, so this compares references: an equal but distinct Image
			// instance does not count as shown.
			return _image.GetValue(_binder, null) == image;
		}

		private void setBinderImage(Image image)
		{
			try
			{
				// TargetInvocationException wraps an exception thrown by the property's setter; it
				// is swallowed and the call returns quietly.
				_image.SetValue(_binder, image, null);
			}
			catch (TargetInvocationException)
			{
				// ignore this exception
			}
		}

		/// <summary>
		/// Slots are tested in a fixed order (enabled, pressing, hovering, disabled), so if two
		/// slots share one Image instance the first one wins. If the shown image matches none of
		/// them, Enabled decides. This method calls setBinderImage directly, so a null counterpart
		/// is written as well.
		/// </summary>
		private void switchChanged()
		{
			if (_switch)
			{
				if (binderImageEqualTo(_enabled))
				{
					setBinderImage(_switchedEnabled);
				}
				else if (binderImageEqualTo(_pressing))
				{
					setBinderImage(_switchedPressing);
				}
				else if (binderImageEqualTo(_hovering))
				{
					setBinderImage(_switchedHovering);
				}
				else if (binderImageEqualTo(_disabled))
				{
					setBinderImage(_switchedDisabled);
				}
				else if (_binder.Enabled)
				{
					setBinderImage(_switchedEnabled);
				}
				else
				{
					setBinderImage(_switchedDisabled);
				}
			}
			else
			{
				if (binderImageEqualTo(_switchedEnabled))
				{
					setBinderImage(_enabled);
				}
				else if (binderImageEqualTo(_switchedPressing))
				{
					setBinderImage(_pressing);
				}
				else if (binderImageEqualTo(_switchedHovering))
				{
					setBinderImage(_hovering);
				}
				else if (binderImageEqualTo(_switchedDisabled))
				{
					setBinderImage(_disabled);
				}
				else if (_binder.Enabled)
				{
					setBinderImage(_enabled);
				}
				else
				{
					setBinderImage(_disabled);
				}
			}
		}

		/// <summary>
		/// Change image on binder if it need to change.
		/// </summary>
		public void RefreshImage()
		{
			if (_binder.Enabled)
			{
				if (_switch)
				{
					changeImage(_switchedEnabled);
				}
				else
				{
					changeImage(_enabled);
				}
			}
			else
			{
				if (_switch)
				{
					changeImage(_switchedDisabled);
				}
				else
				{
					changeImage(_disabled);
				}
			}
		}

		private void HandleCreated(object sender, System.EventArgs e)
		{
			RefreshImage();
		}

		private void EnabledChanged(object sender, System.EventArgs e)
		{
			RefreshImage();
		}

		private void MouseMove(object sender, MouseEventArgs e)
		{
			if (_switch)
			{
				// The pressing check keeps a held button's pressed look while the pointer moves
				// over the control.
				if (!binderImageEqualTo(_switchedPressing) && !binderImageEqualTo(_switchedHovering))
				{
					changeImage(_switchedHovering);
				}
			}
			else
			{
				if (!binderImageEqualTo(_pressing) && !binderImageEqualTo(_hovering))
				{
					changeImage(_hovering);
				}
			}
		}

		private void MouseLeave(object sender, System.EventArgs e)
		{
			// A disabled control keeps its disabled image when the pointer leaves.
			if (!_binder.Enabled)
			{
				return;
			}
			if (_switch)
			{
				changeImage(_switchedEnabled);
			}
			else
			{
				changeImage(_enabled);
			}
		}

		private void MouseDown(object sender, MouseEventArgs e)
		{
			if (_switch)
			{
				changeImage(_switchedPressing);
			}
			else
			{
				changeImage(_pressing);
			}
		}

		private void MouseUp(object sender, MouseEventArgs e)
		{
			// Release goes back to the enabled or disabled image rather than hovering, even with
			// the pointer still over the control; the next MouseMove restores hovering.
			if (_binder.Enabled)
			{
				if (_switch)
				{
					changeImage(_switchedEnabled);
				}
				else
				{
					changeImage(_enabled);
				}
			}
			else
			{
				if (_switch)
				{
					changeImage(_switchedDisabled);
				}
				else
				{
					changeImage(_disabled);
				}
			}
		}
	}
}
