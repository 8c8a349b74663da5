using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using CaptureDotNet.Utils;
using SnagitCommonDotNet;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using ObsaDex.Win32;
using WPFCommonControls.ExtensionMethods;
using User32 = ObsaDex.Win32.User32;

namespace CaptureDotNet.CaptureWindow
{
	public class CaptureWindowWrapper : ICaptureWindow
	{
		private readonly Window _window;
		private readonly IParentWindowWrapperInterop _parentWindowWrapperInterop;
		private int _leftPixels;
		private int _topPixels;

		/// <summary>
		/// Initializes a new instance of the <see cref="CaptureWindowWrapper"/> class.
		/// </summary>
		/// <param name="parentWindowWrapperInterop">The parent window wrapper.</param>
		/// <param name="featureSwitch"></param>
		public CaptureWindowWrapper(IParentWindowWrapperInterop parentWindowWrapperInterop, IFeatureSwitch featureSwitch)
		{
			_parentWindowWrapperInterop = parentWindowWrapperInterop;
			if (!featureSwitch.IsFeatureEnabled(SwitchedFeature.Existing_Capture_UI_New_Code))
			{
				_window = new CaptureWindow();
			}
			else
			{
				_window = new UniversalCaptureWindow();
			}
			_window.ShowInTaskbar = false;
			// Closing is cancelled and the window hidden instead, so this one instance lives for
			// the wrapper's whole lifetime and can be shown again.
			_window.Closing += (sender, args) =>
					{
						args.Cancel = true;
						_window.Hide();
					};
			_window.ContentRendered += OnWindowContentRendered;
			LoadSettingsFromRegistry();
		}

		/// <summary>
		/// Gets a value indicating whether this window has rendered.
		/// </summary>
		/// <value>
		///   <c>true</c> if window has rendered; otherwise, <c>false</c>.
		/// </value>
		public bool WindowHasRendered { get; private set; }

		/// <summary>
		/// Gets the window.
		/// </summary>
		/// <value>
		/// The window.
		/// </value>
		public Window CaptureWindow
		{
			get { return _window; }
		}

		#region ICaptureWindow Members

		/// <summary>
		/// Makes our owned window to this window.
		/// </summary>
		/// <param name="child">The child.</param>
		public void MakeOwner(Window child)
		{
			child.Owner = _window;
		}

		/// <summary>
		/// Determines whether [is visible].
		/// </summary>
		/// <returns><c>true</c> if [is visible]; otherwise, <c>false</c>.</returns>
		public bool IsVisible()
		{
			return (_window.Visibility == Visibility.Visible);
		}

		/// <summary>
		/// Gets the window rect.
		/// </summary>
		/// <returns></returns>
		public Rect GetWindowRect()
		{
			return new Rect(_window.Left, _window.Top, _window.ActualWidth, _window.ActualHeight);
		}

		/// <summary>
		/// Gets or sets the data context.
		/// </summary>
		/// <value>
		/// The data context.
		/// </value>
		public object DataContext
		{
			get { return _window.DataContext; }
			set { _window.DataContext = value; }
		}

		/// <summary>
		/// Shows this instance.
		/// </summary>
		/// <param name="showActivated"></param>
		public void Show(bool showActivated)
		{
			if (_window.IsVisible)
			{
				if (!_window.IsActive)
					Foreground();
			}
			else
			{
				_window.ShowInTaskbar = true;
				CenterWindowIfFirstTimeOrOffScreen();

				// Hide the window (at 0% opacity) and wait until ContentRendered to show it
				// If we wait for ContentRendered, the window shows blinky corners
				if (!WindowHasRendered && _window.WindowStartupLocation == WindowStartupLocation.Manual)
					_window.Opacity = 0;
				_window.Show();

				if (showActivated)
					Foreground();

				_parentWindowWrapperInterop.SetRootHandle((new WindowInteropHelper(_window)).Handle);
				// This runs on every show from hidden, so the handler is removed before it is added
				// and stays attached once.
				_window.Activated -= OnWindowActivated;
				_window.Activated += OnWindowActivated;
			}
		}

		private void OnWindowActivated(object sender, EventArgs e)
		{
			_parentWindowWrapperInterop.NotifyWindowActivated(_window.IsActive);
		}

		/// <summary>
		/// Hides the window.
		/// </summary>
		public void Hide(bool exiting)
		{
			_window.ShowInTaskbar = false;
			// With a tooltip open, the hide, show and hide at zero opacity pumps messages so the
			// tooltip is dismissed without fading; fade-out is turned back on afterwards.
			if (WPFCommonControls.Utilities.ToolTipServiceEx.IsToolTipOpen && !exiting)
			{
				WPFCommonControls.Utilities.ToolTipServiceEx.IsFadeOutEnabled = false;
				_window.Opacity = 0;
				UIMessageProcessor.DoEvents();
				_window.Hide();
				_window.Show();
				UIMessageProcessor.ProcessUIMessages(200);
				_window.Hide();
				UIMessageProcessor.ProcessUIMessages(200);
				// Opacity is a 0 to 1 range in WPF, so 100 shows fully opaque, the same as 1.
				_window.Opacity = 100;
				WPFCommonControls.Utilities.ToolTipServiceEx.IsFadeOutEnabled = true;
			}
			else
			{
				_window.Hide();
				Thread.Sleep(200);
			}
		}

		/// <summary>
		/// Saves the settings.
		/// </summary>
		public void SaveSettings()
		{
			if (_window is null)
				return;

			// The Win32 rect is in device pixels, so the saved X and Y are pixels, matching the
			// _leftPixels and _topPixels read back at start.
			RECT rect;
			User32.GetWindowRect((new WindowInteropHelper(_window)).Handle, out rect);
			RegistryConfig.SetValue(IntItem.lCaptureWindowX, rect.Left);
			RegistryConfig.SetValue(IntItem.lCaptureWindowY, rect.Top);
		}

		#endregion

		/// <summary>
		/// Loads the last settings for the window.
		/// </summary>
		private void LoadSettingsFromRegistry()
		{
			_leftPixels = RegistryConfig.GetValue(IntItem.lCaptureWindowX);
			_topPixels = RegistryConfig.GetValue(IntItem.lCaptureWindowY);
		}

		/// <summary>
		/// Puts the window in the foreground.
		/// </summary>
		private void Foreground()
		{
			var interopHelper = new WindowInteropHelper(_window);
			uint dwThisTid;
			UInt32 hwndTID = User32.GetWindowThreadProcessId(interopHelper.Handle, out dwThisTid);
			UInt32 otherTID = User32.GetWindowThreadProcessId(User32.GetForegroundWindow(), out dwThisTid);

			// Input is attached to the foreground window's thread only around SetWindowPos, so the
			// z-order change takes effect, and is detached right after.
			NativeMethods.AttachThreadInput(otherTID, hwndTID, true);
			User32.SetWindowPos(interopHelper.Handle, SetWindowPosInsertAfter.Top, 0, 0, 0, 0,
				SetWindowPosFlags.NoSize | SetWindowPosFlags.NoMove | SetWindowPosFlags.ShowWindow);
			NativeMethods.AttachThreadInput(otherTID, hwndTID, false);

			_window.RestoreAndActivate();
		}

		/// <summary>
		/// Called when [window's ContentRendered].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void OnWindowContentRendered(Object sender, EventArgs args)
		{
			// If our window is CenterOwner then someone else should position us
			if (_window.WindowStartupLocation == WindowStartupLocation.Manual)
			{
				// Runs once, when the first content render happens; later shows keep wherever the
				// window was last placed.
				_window.MoveWindow(_leftPixels, _topPixels);
				_window.Opacity = 1;
			}

			WindowHasRendered = true;

			// Remove ourselves as we only need to handle this once
			_window.ContentRendered -= OnWindowContentRendered;
		}

		/// <summary>
		/// Center on window on primary screen if it is the first time, or off screen
		/// (such as the window was snapped to a screen on multiple screen displays).
		/// </summary>
		private void CenterWindowIfFirstTimeOrOffScreen()
		{
			// A stored position of exactly 0,0 is read as never saved, so a window really left at
			// the top-left corner is centred again.
			bool isFirstTime = _leftPixels == 0 && _topPixels == 0;
			// The saved top-left point must fall inside some screen's working area; a point on a
			// monitor that has since gone, such as X=3000 after a second screen is removed, leads
			// to centring.
			bool isWindowOnAScreen = System.Windows.Forms.Screen.AllScreens.Any(screen =>
				screen.WorkingArea.Contains(_leftPixels, _topPixels)
			);

			if (isFirstTime || !isWindowOnAScreen)
				_window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
			else
				_window.WindowStartupLocation = WindowStartupLocation.Manual;
		}
	}
}
