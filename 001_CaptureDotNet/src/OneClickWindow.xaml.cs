using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using Microsoft.Win32;
using SnagitCommonDotNet.Utilities;
using Rectangle = System.Drawing.Rectangle;
using ObsaDex.Win32;
using ScaleUI = ObsaDex.Win32.ScaleUI;
using ObsaDex.WinForms;
using WPFCommonControls.AttachedBehaviors;
using WPFCommonControls.Utilities;

namespace CaptureDotNet
{
	[IgnoreWindowForParenting]
	internal partial class OneClickWindow : Window
	{
		private static readonly DependencyProperty LeftTopProperty =
			DependencyProperty.Register("LeftTop", typeof(Point), typeof(OneClickWindow),
				new FrameworkPropertyMetadata(new Point(), FrameworkPropertyMetadataOptions.AffectsRender, LeftTopPropertyChanged));

		public CaptureDotNet.OneClick.OneClickViewModel ViewModel { get; private set; }
		private nint _hwnd;
		private readonly bool _isVistaOrLater;

		private readonly ICaptureController _captureController;

		private Rectangle _desktopRectangle;
		
		private bool _isDockedBetweenScreens;

		private DispatcherTimer _collapseTimer;
		private DispatcherTimer _expandTimer;

		private DockSite _dockAt;

		private bool _enableAutoCollapse;

		private Point _relativePosition;
		private uint _relativeToScreenIndex;

		private Point _movingDragMouseDownPointClient;
		private bool _movingDragMouseDown;
		private Point _movingDragMouseMoveCurrentPoint;
		private bool _isMoving;

		private bool _loadedSettings;

		private bool _activatingManageProfiles = false;
		private bool _ignoreMouseWhileTouching;

		public bool CenterOneClickByDefault
		{
			// True centres the panel at 0.5 of the edge, and false places it at 0.1.
			set { OneClickDefaultXPosition = value ? 0.5 : 0.1; }
		}

		public double OneClickDefaultXPosition { get; private set; }

		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		public OneClickWindow(ICaptureController captureController, CaptureDotNet.OneClick.OneClickViewModel viewModel)
		{
			// Animations stay off until the first dock, so the initial state change is not
			// animated.
			VisualStateGlobalSettings.IsAnimationEnabled = false;

			_loadedSettings = false;

			_captureController = captureController;

			try
			{
				InitializeComponent();
			}
			catch (Exception ex)
			{
				// Just here to stop in the debugger when the WPF UI has issues.
				string innerMessage = ex.Message;
			}

			// Applying the template early makes the button's template parts exist before binding.
			btnCapture.ApplyTemplate();

			ViewModel = viewModel;
			DataContext = ViewModel;
			ViewModel.PropertyChanged += ViewModelOnPropertyChanged;
			
			OperatingSystem operatingSystem = Environment.OSVersion;
			// Major version 6 or later selects GetPhysicalCursorPos, which gives the position in
			// physical pixels.
			_isVistaOrLater = operatingSystem.Platform == PlatformID.Win32NT && operatingSystem.Version.Major >= 6;

			_enableAutoCollapse = true;
		}

		private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			if (propertyChangedEventArgs.PropertyName == "ProfilesExpanded")
			{
				//When the reg & lib groups are switched, if we are docked left or right, we need to rejust the top of the window as well. If we are docked at the top or bottom, we don't because the top of the profiles window is fixed.
				if (ViewModel.PreviewDockAt == DockSite.Left || ViewModel.PreviewDockAt == DockSite.Right)
				{
					// Use the current cursor location, adjusted with the mouse down point.
					// But then make sure that it stays on the screen where the mouse is.
					Point cursorPosition = GetCursorPosition();
					// The click offset is scaled to pixels because the cursor position is in
					// physical screen pixels.
					Point windowPositionClient = ScaleUI.ConvertPointsToPixels(_movingDragMouseDownPointClient); // client coordinates (pixels)
					Point dragPositionWindow = new Point(cursorPosition.X - windowPositionClient.X, cursorPosition.Y - windowPositionClient.Y);
					
					System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.FromPoint(new System.Drawing.Point((int) cursorPosition.X, (int) cursorPosition.Y));

					Rect dockPanelClientRect_Pixels = DockPanelClientRect; //gets the size of the CaptureUI, passes it through to the DockManager
					ScaleUI.ConvertPointsToPixels(ref dockPanelClientRect_Pixels);

					// The panel is kept on the cursor's screen even when its height changes around
					// the drag point.
					DockManager.EnsureWindowOnScreen(ref dragPositionWindow, dockPanelClientRect_Pixels, screen);
					LeftTop = dragPositionWindow;
				}
			}
		}

		private void ShiftPositionToAvoidJingIfNecessary()
		{
			// The left or above pass runs first. The right or below pass then checks the position
			// the first pass produced.
			ShiftPositionToAvoidJingIfNecessary(true);
			ShiftPositionToAvoidJingIfNecessary(false);
		}

		private void ShiftPositionToAvoidJingIfNecessary(bool shiftToJingLeft)
		{
			Rect jingRect = _captureController.GetJingPosition();
			Point screenAbsoluteTopLeft_DIPs = DockManager.RelativePositionToAbsolutePosition(_relativePosition, _relativeToScreenIndex);
			Point dockPanelTopLeft_DIPs = GetDockPanelTopLeftBasedOnRelativePosition();
			Rect dockPanelClientRect = DockPanelClientRect;
			dockPanelClientRect.Offset(dockPanelTopLeft_DIPs.X, dockPanelTopLeft_DIPs.Y);
			if (jingRect.IntersectsWith(dockPanelClientRect))
			{
				// The edge is found from the stored relative position itself, with a zero offset,
				// so it matches how the panel is placed.
				DockSite mouseDockSite = DockManager.GetDockPositionFromAbsolutePosition(screenAbsoluteTopLeft_DIPs, new Point()).Edge;
				bool docked = mouseDockSite == DockSite.Left || mouseDockSite == DockSite.Right;

				if (shiftToJingLeft)
				{
					// Left or right docking moves vertically past the Jing rectangle, and top or
					// bottom docking moves horizontally. The extra 1.0 leaves a one-unit gap so
					// the rectangles no longer intersect.
					if (docked)		// Move below Jing logo
						screenAbsoluteTopLeft_DIPs.Y += jingRect.Top + jingRect.Height - dockPanelClientRect.Top + 1.0;
					else			// Move to the left of the jing logo
						screenAbsoluteTopLeft_DIPs.X -= dockPanelClientRect.Left + dockPanelClientRect.Width - jingRect.Left + 1.0;
				}
				else
				{
					if (docked)		// Move above Jing logo
						screenAbsoluteTopLeft_DIPs.Y -= dockPanelClientRect.Top + dockPanelClientRect.Height - jingRect.Top + 1.0;
					else			// Move to the right of the jing logo
						screenAbsoluteTopLeft_DIPs.X += jingRect.Left + jingRect.Width - dockPanelClientRect.Left + 1.0;
				}

				// Only the relative position is written back. Callers must redock from it for the
				// shift to show.
				DockManager.AbsolutePositionToRelativePosition(screenAbsoluteTopLeft_DIPs, out _relativePosition, out _relativeToScreenIndex);
			}
		}

		private Rectangle DesktopRectangle
		{
			get
			{
				// The value is cached on first use and cleared when the display settings change. An
				// empty rectangle means it has not been computed yet.
				if(_desktopRectangle.IsEmpty)
				{
					_desktopRectangle = GetEntireDesktopRectangle();
				}

				return _desktopRectangle;
			}
		}

		private static Rectangle GetEntireDesktopRectangle()
		{
			int left = 0, top = 0, right = 0, bottom = 0;
			// The first working area seeds the bounds, and the others widen them.
			bool first = true;

			foreach (var screen in System.Windows.Forms.Screen.AllScreens)
			{
				Rectangle workingArea = screen.WorkingArea;

				if (first)
				{
					first = false;
					left = workingArea.X;
					right = workingArea.Right;
					top = workingArea.Y;
					bottom = workingArea.Bottom;
				}
				else
				{
					if (left > workingArea.X)
						left = workingArea.X;
					if (right < workingArea.Right)
						right = workingArea.Right;

					if (top > workingArea.Y)
						top = workingArea.Y;
					if (bottom < workingArea.Bottom)
						bottom = workingArea.Bottom;
				}
			}

			return new Rectangle(left, top, right - left, bottom - top);
		}

		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		private void CheckForDockingBetweenScreens(DockPosition position)
		{
			bool previous = _isDockedBetweenScreens;
			_isDockedBetweenScreens = false;

			if (position.Edge == DockSite.Top || position.Edge == DockSite.Bottom)
			{
				// This counts as between screens when the dock line lies strictly inside the
				// desktop bounds rather than on its outer edge. The 5 keeps a line within 5 units
				// of the far edge from counting as inside.
				if (position.AbsolutePosition.Y > DesktopRectangle.Y &&
					(position.AbsolutePosition.Y + 5) < DesktopRectangle.Bottom)
				{
					_isDockedBetweenScreens = true;
				}
			}

			if (position.Edge == DockSite.Left || position.Edge == DockSite.Right)
			{
				if (position.AbsolutePosition.X > DesktopRectangle.X &&
					(position.AbsolutePosition.X + 5) < DesktopRectangle.Right)
				{
					_isDockedBetweenScreens = true;
				}
			}

			// The timers read their intervals only when they are built. Dropping them makes the
			// next access rebuild them with the delays for the new state.
			if(previous != _isDockedBetweenScreens)
			{
				CollapseTimer.Stop();
				ExpandTimer.Stop();

				_collapseTimer = null;
				_expandTimer = null;
			}
		}
		
		/// <summary>
		/// Shows the window at the dock location which was last persisted.
		/// </summary>
		public void ShowWindow(OneClickShowOptions showOptions)
		{
			//Re-enable tooltip fading, which is turned off while hidden.
			ToolTipServiceEx.IsFadeOutEnabled = true;
			//Re-enable the popup animation, which is turned off while hidden.
			optionsPopup.PopupAnimation = PopupAnimation.Fade;

			if (!_loadedSettings)
			{
				LoadSettings();
			}

			if (_captureController != null)
			{
				ShiftPositionToAvoidJingIfNecessary();
			}

			if (showOptions == OneClickShowOptions.Startup && _captureController != null)
			{
				Point absolutePosition = DockManager.RelativePositionToAbsolutePosition(_relativePosition,
					_relativeToScreenIndex);
				DockAtLocation(DockManager.GetDockPositionFromAbsolutePosition(absolutePosition, new Point(0, 0)), showOptions);
			}
			else
			{
				UpdateDockPositionFromRelativePosition(showOptions);
			}
		}

		/// <summary>
		/// Uses the current relative position to calculate where the dock panel
		/// should be put in order to be positioned at the dock node location.
		/// </summary>
		/// <returns>Top left absolute position of the dock panel</returns>
		private Point GetDockPanelTopLeftBasedOnRelativePosition(Rect? clientRect = null)
		{
			Point topLeft = new Point();
			Rect client = clientRect ?? DockPanelClientRect;
			DockPosition position =
				DockManager.GetDockPositionFromAbsolutePosition(
					DockManager.RelativePositionToAbsolutePosition(_relativePosition, _relativeToScreenIndex),
					new Point(0, 0));

			ScaleUI.ConvertPointsToPixels(ref client);

			switch(position.Edge)
			{
				case DockSite.Left:
					// Left docking puts the panel's left edge on the dock point and centres it
					// vertically. For a 157-pixel height the top sits 78.5 above the point.
					topLeft.X = position.AbsolutePosition.X - client.Left;
					topLeft.Y = position.AbsolutePosition.Y - (client.Top + client.Height / 2);
					break;
				case DockSite.Right:
					// The +1 places the panel's last pixel column on the dock point itself.
					topLeft.X = position.AbsolutePosition.X + 1 - client.Left - client.Width;
					topLeft.Y = position.AbsolutePosition.Y - (client.Top + client.Height / 2);
					break;
				case DockSite.Top:
					topLeft.X = position.AbsolutePosition.X - (client.Left + client.Width / 2);
					topLeft.Y = position.AbsolutePosition.Y - client.Top;
					break;
				case DockSite.Bottom:
					topLeft.X = position.AbsolutePosition.X - (client.Left + client.Width / 2);
					topLeft.Y = position.AbsolutePosition.Y + 1 - client.Top - client.Height;
					break;
			}

			System.Windows.Forms.Screen screen;

			try
			{
				// The stored index can go stale after monitors are removed. The catch falls back
				// to the primary screen and corrects the index.
				screen = System.Windows.Forms.Screen.AllScreens[_relativeToScreenIndex];
			}
			catch (IndexOutOfRangeException)
			{
				screen = System.Windows.Forms.Screen.PrimaryScreen;
				_relativeToScreenIndex = ScreenHelper.GetScreenIndexFromScreen(screen);
			}

			// The final position is clamped so that no part of the panel falls off the chosen
			// screen.
			DockManager.EnsureWindowOnScreen(ref topLeft, client, screen);
			return topLeft;
		}

		/// <summary>
		/// Hides the window.
		/// </summary>
		public void HideWindow()
		{
			if (ViewModel.State != CaptureDotNet.OneClick.OneClickState.Collapsed)
			{
				ToolTipServiceEx.IsFadeOutEnabled = false;
				VisualStateGlobalSettings.IsAnimationEnabled = false;
				optionsPopup.PopupAnimation = PopupAnimation.None;

				ViewModel.State = CaptureDotNet.OneClick.OneClickState.Collapsed;
				Opacity = 0;

				// We dont have a choice but to re-enable visual state manager animations
				// because if we enable it before the Window.Hide then the window will
				// just display not-animated for a little bit. On the flipside we cant
				// have it disabled after the window.hide or we'll see the animations on
				// the next shown.
				// To solve this we let the UI get into the collapsed visual state then
				// we enable the animations and re-show the window which will display
				// a collapsed OneClickWindow without being animated.
				UIMessageProcessor.DoEvents();
				// Hiding and showing with opacity 0 lets the collapsed state render before the
				// final hide.
				Hide(); 
				Show();
				UIMessageProcessor.ProcessUIMessages(200);
			}

			// This hide always runs, including when the panel was already collapsed.
			Hide();
		}
		
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// The tool-window style keeps the window out of Alt+Tab, and owner topmost keeps it
			// above others.
			ExtendedWindowStylesHelper.SetToolWindow(this, true);
			ExtendedWindowStylesHelper.SetOwnerTopMost(this);

			// Hook up the display settings changed handler.
			SystemEvents.DisplaySettingsChanged += OnScreenDimensionsChanged;

			SystemEvents.UserPreferenceChanged += OnUserPreferencesChanged;
			// ConsoleDisconnect happens in the following scenarios:
			// 1) Go to the lock screen,
			// 2) send a remote control (terminal session active)
			// We want to hear about those.
			SystemEvents.SessionSwitch += OnSessionSwitch;

			// Get the hwnd and add our little window process.
			_hwnd = new WindowInteropHelper(this).Handle;

			// This gets us some Windows messages which may need to be handled.
			HwndSource source = HwndSource.FromHwnd(_hwnd);
			// The hook lets WndProc intercept system commands.
			source.AddHook(WndProc);

			InvalidateMeasure();
		}

		private void OnSessionSwitch(object sender, SessionSwitchEventArgs e)
		{
			if (e.Reason == SessionSwitchReason.ConsoleDisconnect)
			{
				_isConsoleConnected = false;
			}
			else if (e.Reason == SessionSwitchReason.ConsoleConnect)
			{
				_isConsoleConnected = true;
			}
		}

		private bool _isConsoleConnected = true;	// if the computer locks, this will be false, True after sessionswitch.consoleconnect
		private void OnUserPreferencesChanged(object sender, UserPreferenceChangedEventArgs e)
		{
			if (e.Category == UserPreferenceCategory.Desktop)
			{
				// Desktop changes while the console is disconnected, such as at the lock screen,
				// are ignored.
				if (_isConsoleConnected)
				{
					System.Windows.Forms.Screen primaryScreen = System.Windows.Forms.Screen.PrimaryScreen;

					// According to UserPreferenceChanged documentation, if you get this event and you're running on
					// a Windows 9x platform, the screen might not be ready to get dimensions information.
					if(primaryScreen == null || primaryScreen.Bounds.Width <= 0 || primaryScreen.Bounds.Height <= 0 || 
						 primaryScreen.WorkingArea.Width <= 0 || primaryScreen.WorkingArea.Height <= 0)
						return;

					OnScreenDimensionsChanged(sender, e);
				}
			}
		}

		/// <summary>
		/// Delay a bit and call UpdateDockPositionFromRelativePosition.
		/// </summary>
		/// <param name="sender">The event sender</param>
		/// <param name="e">The event arguments</param>
		void OnScreenDimensionsChanged(object sender, EventArgs e)
		{
			// Monitors may have been added, removed or moved, so the desktop bounds are read again.
			_desktopRectangle = Rectangle.Empty;

			//only reposition while the window is visible
			if (Visibility != Visibility.Visible)
				return;

			// The idea here is to wait a short while and then send the window back to its
			// dock position.
			DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(.25) };
#pragma warning disable CA1030
			timer.Tick += (timerSender, timerArgs) =>
			{
				// Stop timer, we only want it called once.
				timer.Stop();

				// Hide the window so that it doesn't take a few seconds for the history control to update.
				Hide();
#pragma warning restore CA1030

				UpdateDockPositionFromRelativePosition(OneClickShowOptions.None);
			};

			// Start the timer, which will re-position the window in a short while.
			timer.Start();
		}

		/// <summary>
		/// This proc handles special messages from Windows.  It is used to intercept the
		/// SC_CLOSE message and convert it to ExitCommand.
		/// </summary>
		private nint WndProc(nint hwnd, Int32 msg, IntPtr wParam, nint lParam, ref bool handled)
		{
			const Int32 WM_SYSCOMMAND = 0x0112;
			const Int32 SC_CLOSE = 0xF060;

			switch (msg)
			{
				case WM_SYSCOMMAND:
					// Every WM_SYSCOMMAND is marked handled, so moving, sizing and minimizing from
					// the system menu do nothing. Only SC_CLOSE does anything, and it runs
					// ExitCommand.
					handled = true;

					//alt+f4 will close the app
					if (wParam.ToInt64() == SC_CLOSE)
						ViewModel.ExitCommand.Execute(null);

					break;
			}

			return IntPtr.Zero;
		}

		/// <summary>
		/// Update the dock panel client location from the relative position.
		/// </summary>
		public void UpdateDockPositionFromRelativePosition(OneClickShowOptions showOptions)
		{
			Point absolutePosition = DockManager.RelativePositionToAbsolutePosition(_relativePosition,
				_relativeToScreenIndex);

			// If the preview dock site is Left we need to use the correct absolutePosition
			// based on the one used to initially dock.
			if(ViewModel.PreviewDockAt == DockSite.Left)
				absolutePosition.X = absolutePosition.X + 1;

			DockAtLocation(DockManager.GetDockPositionFromAbsolutePosition(absolutePosition, new Point(0, 0)), showOptions);
		}
		
		private void Window_Deactivated(object sender, EventArgs e)
		{
			// this appears to be called when clicking on the minimize button of the capture app quite reliably, in addition to when switching apps
			if(!IsEnabled)
				return;

			// When we hit 'manage profiles', the window is deactiviated. Don't want to collapse the one click thingy when this happens.
			if (_activatingManageProfiles)
				return;

			if(EnableAutoCollapse)
			{
				ViewModel.State = CaptureDotNet.OneClick.OneClickState.Collapsed;
			}

			if(_isMoving)
			{
				// Clearing the pressed flag first keeps a later mouse move from restarting the
				// drag after the window loses focus.
				_movingDragMouseDown = false;
				ExitMovingState(_movingDragMouseMoveCurrentPoint);
			}
		}

		private DispatcherTimer CollapseTimer
		{
			get
			{
				if(_collapseTimer == null)
				{
					// Between screens the cursor can cross onto the other monitor, so collapsing
					// waits 750 ms instead of 250 ms.
					_collapseTimer = new DispatcherTimer {Interval = _isDockedBetweenScreens ? TimeSpan.FromMilliseconds(750) : TimeSpan.FromMilliseconds(250)};

					_collapseTimer.Tick += (sender, args) =>
					{
						_collapseTimer.Stop();
						ViewModel.State = CaptureDotNet.OneClick.OneClickState.Collapsed;
					};
				}

				return _collapseTimer;
			}
		}

		private DispatcherTimer ExpandTimer
		{
			get
			{
				if(_expandTimer == null)
				{
					// Between screens expansion fires after 10 ms instead of 300 ms.
					_expandTimer = new DispatcherTimer {Interval = _isDockedBetweenScreens ? TimeSpan.FromMilliseconds(10) : TimeSpan.FromMilliseconds(300)};

					_expandTimer.Tick += (sender, args) =>
					{
						_expandTimer.Stop();

						//Foregrounding the windows deactivates this one, which must not collapse it.
						_activatingManageProfiles = true;
						_captureController.ForegroundWindows();
						_activatingManageProfiles = false;

						// The hover is checked again because the mouse may have left during the
						// delay.
						if(mainGrid.IsMouseOver &&
							ViewModel.State == CaptureDotNet.OneClick.OneClickState.Collapsed && IsEnabled)
						{
							ViewModel.State = CaptureDotNet.OneClick.OneClickState.Expanded;
						}
					};
				}

				return _expandTimer;
			}
		}

		private void Window_MouseLeave(object sender, MouseEventArgs e)
		{
			ExpandTimer.Stop();

			if(ViewModel.State == CaptureDotNet.OneClick.OneClickState.Expanded ||
				ViewModel.State == CaptureDotNet.OneClick.OneClickState.ExpandedPlusOptions)
			{
				if(EnableAutoCollapse)
				{
					CollapseTimer.Start();
				}
			}
		}

		#region Properties


		private DockSite DockAt
		{
			get { return _dockAt; }
		}

		public Rect DockPanelClientRect
		{
			get
			{
				const int withoutProfiles = 157;
				const int profiles = 319;
				const int clientWidth = 194;

				// The size is fixed by state rather than measured, so it stays valid before layout
				// and while hidden.
				int clientHeight = ViewModel.ProfilesExpanded ? profiles : withoutProfiles; 
				
				// Docked at the bottom, the rect is pushed down so its lower edge stays at the
				// full profiles height. Collapsed, that is (0, 319 - 157 = 162, 194, 157), which
				// keeps the bottom fixed while the top moves.
				if (ViewModel.PreviewDockAt == DockSite.Bottom)
					return new Rect(0, profiles - clientHeight, clientWidth, clientHeight);

				return new Rect(0, 0, clientWidth, clientHeight);
			}
		}

		public bool EnableAutoCollapse
		{
			get { return _enableAutoCollapse; }
			set
			{
				if(_enableAutoCollapse != value)
				{
					_enableAutoCollapse = value;

					if(_enableAutoCollapse)
					{
						if(ViewModel.State == CaptureDotNet.OneClick.OneClickState.Expanded && !IsMouseOver)
						{
							ViewModel.State = CaptureDotNet.OneClick.OneClickState.Collapsed;
						}
					}
				}
			}
		}

		private static void LeftTopPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var owner = (OneClickWindow)d;
			var value = (Point)e.NewValue;

			owner.SetWindowPos(value);
		}

		public Point LeftTop
		{
			get { return new Point(Left, Top); }
			set
			{
				// The property changed callback may not fire for the default value, so position the window directly.
				if(NearlyEqual(value.X, 0, 1E-5) && NearlyEqual(value.Y, 0, 1E-5))
					SetWindowPos(value);

				SetValue(LeftTopProperty, value);
			}
		}

		private void SetWindowPos(Point pos)
		{
			// Rounding up keeps fractional positions from landing one pixel short of an edge.
			int x = (int)Math.Ceiling(pos.X);
			int y = (int)Math.Ceiling(pos.Y);
			SetWindowPosFlags flags = SetWindowPosFlags.NoSize;
			SetWindowPosInsertAfter zOrder = SetWindowPosInsertAfter.HwndTop;
			// NoSize keeps the current size, so the zero width and height are ignored. HwndTop
			// raises the window at the same time.
			User32.SetWindowPos(_hwnd, zOrder, x, y, 0, 0, flags);
		}

		public static bool NearlyEqual(double a, double b, double epsilon)
		{
			double absA = Math.Abs(a);
			double absB = Math.Abs(b);
			double diff = Math.Abs(a - b);

			// Exact matches, including two equal infinities, return early before any division.
			if(a.CompareTo(b) == 0)
				return true;

			// Near zero a relative error means nothing, so an absolute test is used. This is also
			// what keeps the final division away from a zero sum.
			if(a.CompareTo(0) == 0 || b.CompareTo(0) == 0 || diff < Double.Epsilon)
			{
				return diff < epsilon;
			}

			// Relative difference: 100 and 100.0005 give 0.0005 / 200.0005, about 2.5E-6, which is
			// below 1E-5.
			return diff / (absA + absB) < epsilon;
		}

		#endregion

		#region Animation and positioning

		private void DockAtLocation(DockPosition dockPosition, OneClickShowOptions showOptions)
		{
			// The window is shown fully transparent, so the jump to the new position is never
			// seen.
			Opacity = 0;
			
			Show();

			VisualStateGlobalSettings.IsAnimationEnabled = false;

			_dockAt = dockPosition.Edge;
			ViewModel.PreviewDockAt = _dockAt;

			// The position is stored relative to its screen before the top-left is computed,
			// because GetDockPanelTopLeftBasedOnRelativePosition reads the stored values.
			DockManager.AbsolutePositionToRelativePosition(dockPosition.AbsolutePosition, out _relativePosition, out _relativeToScreenIndex);


			Point windowPos = GetDockPanelTopLeftBasedOnRelativePosition();

			AnimateDockLocation(showOptions, windowPos);

			// This runs last, after the timers may be rebuilt for the new edge.
			CheckForDockingBetweenScreens(dockPosition);
		}

		private void AnimateDockLocation(OneClickShowOptions showOptions, Point windowPos)
		{
			VisualStateGlobalSettings.IsAnimationEnabled = true;
			
			//animate to the new location from the hotkey movement. Typically from a different dock site.
			if((showOptions & OneClickShowOptions.AnimateTo) == OneClickShowOptions.AnimateTo)
			{
				Opacity = 1;
				Storyboard storyboard = new Storyboard();
				PointAnimation animation = new PointAnimation();

				// Stop the animation when the window location has been updated.
				storyboard.FillBehavior = FillBehavior.Stop;
#pragma warning disable CA1030
				storyboard.Completed += (obj, args) =>
				{
					ViewModel.State = CaptureDotNet.OneClick.OneClickState.Collapsed;
					LeftTop = windowPos;
				};
#pragma warning restore CA1030

				storyboard.Duration = new Duration(TimeSpan.FromSeconds(.25));

				animation.EasingFunction = new ExponentialEase();
				animation.Duration = storyboard.Duration;
				animation.To = windowPos;

				storyboard.Children.Add(animation);

				Storyboard.SetTarget(animation, this);
				Storyboard.SetTargetProperty(animation, new PropertyPath(LeftTopProperty));

				storyboard.Begin();
			}
			else
			{
				ViewModel.State = CaptureDotNet.OneClick.OneClickState.Collapsed;

				// Used for the ActionMonitorDialog display
				_captureController.OneClickAnimationCompleted();

				LeftTop = windowPos;
				
				Show();

				EnableAutoCollapse = true;

				Opacity = 1;
			}

			// At startup the panel is expanded after docking, so it is visible at first.
			if ((showOptions & OneClickShowOptions.Startup) == OneClickShowOptions.Startup)
			{
				ViewModel.State = CaptureDotNet.OneClick.OneClickState.Expanded;
			}
		}

		/// <summary>
		/// Returns the mouse position in screen coordinates.
		/// </summary>
		private Point GetCursorPosition()
		{
			POINT cursorPosition = new POINT();

			//Gets the exact mouse position.
			if (_isVistaOrLater)
				User32.GetPhysicalCursorPos(ref cursorPosition);
			else
				User32.GetCursorPos(ref cursorPosition);

			return new Point(cursorPosition.x, cursorPosition.y);
		}


		private bool isInsidePopup(FrameworkElement parent)
		{
			while (parent != null)
			{
				parent = parent.Parent as FrameworkElement;
				if (parent is Popup)
				{
					return true;
				}
			}

			return false;
		}

		#endregion

		#region Touch

		private void Window_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (_ignoreMouseWhileTouching)
			{
				e.Handled = true;
				return;
			}
			
			// A click outside the options popup and its toggle closes the options but keeps the
			// panel expanded.
			if(!optionsPopup.IsMouseOver && !btnToggleOptions.IsMouseOver)
			{
				if(ViewModel.State == CaptureDotNet.OneClick.OneClickState.ExpandedPlusOptions)
				{
					ViewModel.State = CaptureDotNet.OneClick.OneClickState.Expanded;
				}
			}

			_movingDragMouseDownPointClient = PointFromScreen(GetCursorPosition());

            // A drag can start only inside the panel rect, outside the options popup, and off the
            // profile list, so that list keeps its own clicks and scrolling.
            _movingDragMouseDown = DockPanelClientRect.Contains(_movingDragMouseDownPointClient) &&
				!isInsidePopup(e.Source as FrameworkElement) && 
				!lstProfileItems.IsMouseOver;

			ToolTipServiceEx.IsFadeOutEnabled = false;
		}

		private void Window_PreviewMouseMove(object sender, MouseEventArgs e)
		{
			CollapseTimer.Stop();

			// While the expand delay is pending, moves are ignored, so the panel never expands
			// early.
			if (ExpandTimer.IsEnabled)
				return;

			if (_isMoving)
			{
				Cursor = Cursors.SizeAll;
			}
			else
			{
				Cursor = null;
			}

			if(mainGrid.IsMouseOver &&
				ViewModel.State == CaptureDotNet.OneClick.OneClickState.Collapsed && IsEnabled)
			{
				ViewModel.State = CaptureDotNet.OneClick.OneClickState.Expanded;
			}

			// Always track the current mouse point.
			_movingDragMouseMoveCurrentPoint = GetCursorPosition();

			Point currentPointClient = PointFromScreen(_movingDragMouseMoveCurrentPoint);

            if (e.LeftButton == MouseButtonState.Pressed && _movingDragMouseDown)
			{
				if(!_isMoving)
				{
					// A drag begins only past the system drag distance, so an ordinary click on a
					// button is not taken as a move.
					var movementThresholdCrossed = (Math.Abs(_movingDragMouseDownPointClient.X - currentPointClient.X) > SystemParameters.MinimumHorizontalDragDistance) ||
						(Math.Abs(_movingDragMouseDownPointClient.Y - currentPointClient.Y) > SystemParameters.MinimumVerticalDragDistance);
					if(movementThresholdCrossed)
						EnterMovingState();
				}
				else
					UpdateMovingState(_movingDragMouseMoveCurrentPoint);

				// Handling the move keeps child controls from reacting while a drag is pressed.
				e.Handled = true;
			}
		}

		private void Window_PreviewMouseUp(object sender, MouseButtonEventArgs e)
		{
			ToolTipServiceEx.IsFadeOutEnabled = true;

			_movingDragMouseDown = false;

			if (_isMoving)
			{
				ExitMovingState(GetCursorPosition());
			}
		}

		private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Super simple, for the entire One Click dialog mode... do not handle tab.
			if (e.Key == Key.Tab)
			{
				e.Handled = true;
				return;
			}

			// Only accept the F1 press when not collapsed
			if (!(e.OriginalSource is System.Windows.Controls.TextBox) && !ViewModel.StateIsCollapsed && e.Key == Key.F1)
			{
				ViewModel.HelpCommand.Execute(null);
			}
		}

		/// <summary>
		/// Changes the capture window visual state, and captures the mouse.
		/// </summary>
		private void EnterMovingState()
		{
			ViewModel.State = CaptureDotNet.OneClick.OneClickState.ExpandedMoving;

			_isMoving = true;

			// Capturing the mouse keeps move and up events coming when the cursor leaves the
			// window mid-drag.
			CaptureMouse();
		}

		/// <summary>
		/// Finds the mouse hover dock site and changes the visual state if necessary.
		/// </summary>
		private void UpdateMovingState(Point currentPointScreen)
		{
			ViewModel.State = CaptureDotNet.OneClick.OneClickState.ExpandedMoving; 

			DockPosition position = DockManager.GetDockPositionFromAbsolutePosition(currentPointScreen, new Point(0, 0));

			// Use the current cursor location, adjusted with the mouse down point.
			// But then make sure that it stays on the screen where the mouse is.
			Point windowPositionClient = ScaleUI.ConvertPointsToPixels(_movingDragMouseDownPointClient); // client coordinates (pixels)
			Point dragPositionWindow = new Point(currentPointScreen.X - windowPositionClient.X, currentPointScreen.Y - windowPositionClient.Y);

			System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.FromPoint(new System.Drawing.Point((int) currentPointScreen.X, (int) currentPointScreen.Y));
			
			Rect dockPanelClientRect_Pixels = DockPanelClientRect;//gets the size of the CaptureUI, passes it through to the DockManager
			ScaleUI.ConvertPointsToPixels(ref dockPanelClientRect_Pixels);

			// Bottom is left unclamped, so dragging toward the bottom centre does not snap the
			// panel up to the top.
			if(ViewModel.PreviewDockAt != DockSite.Bottom) //we never want it to snap into a dock location on bottom, because we've disabled that, but want to avoid it snapping to top when user is trying to get to the bottom middle for jing.
				DockManager.EnsureWindowOnScreen(ref dragPositionWindow, dockPanelClientRect_Pixels, screen);

			LeftTop = dragPositionWindow;

			// The preview edge is set after positioning, because DockPanelClientRect above depends
			// on the previous preview edge.
			ViewModel.PreviewDockAt = position.Edge;
		}

		/// <summary>
		/// Changes the window visual state to the appropriate docked state.
		/// </summary>
		private void ExitMovingState(Point currentPointScreen)
		{
			_isMoving = false;

			ReleaseMouseCapture();

			Rect dockRect = DockPanelClientRect;
			// Moving X and Y to the panel's centre means the drop is judged from the middle of the
			// panel, not its corner. For a 194 x 157 panel the point is (97, 78.5).
			dockRect.X = dockRect.X + dockRect.Width/2;
			dockRect.Y = dockRect.Y + dockRect.Height/2;

			// This is the offset from the grab point to the panel centre. Grabbing at (20, 10) in
			// the 194 x 157 case gives (77, 68.5). It is handed to the dock lookup so the panel
			// centre, not the cursor, decides the edge.
			Point windowPointMouse = new Point(dockRect.X - _movingDragMouseDownPointClient.X, dockRect.Y - _movingDragMouseDownPointClient.Y);
			// The mouse-down point is in device-independent units, but the dock lookup works in
			// screen pixels, so the offset is scaled first.
			windowPointMouse = ScaleUI.ConvertPointsToPixels(windowPointMouse);
			
			DockPosition dockPosition = DockManager.GetDockPositionFromAbsolutePosition(currentPointScreen, windowPointMouse);
			DockAtLocation(dockPosition, OneClickShowOptions.AnimateTo);
		}


		#endregion

		/// <summary>
		/// Loads the One Click settings from the registry.
		/// </summary>
		public void LoadSettings()
		{
			using (RegistryKey subKey = Registry.CurrentUser.CreateSubKey(_captureController.GetSettingsRegistryPath()))
			{
				// -1 means no index was saved, so the primary screen's index is used instead.
				int screenIndex = RegistryHelper.GetIntValue(subKey, "OneClickRelativeToScreenIndex", -1);

				if(screenIndex == -1)
				{
					for(int i = 0; i < System.Windows.Forms.Screen.AllScreens.Length; ++i)
					{
						if(System.Windows.Forms.Screen.AllScreens[i].Equals(System.Windows.Forms.Screen.PrimaryScreen))
						{
							_relativeToScreenIndex = (uint)i;
							break;
						}
					}
				}
				else
				{
					_relativeToScreenIndex = (uint)screenIndex;
				}

				// With no saved X, the default is 0.1, or 0.5 once CenterOneClickByDefault is set.
				// This must be set before the settings load.
				_relativePosition = new Point(RegistryHelper.GetDoubleValue(subKey, "OneClickRelativePositionX", OneClickDefaultXPosition),
					RegistryHelper.GetDoubleValue(subKey, "OneClickRelativePositionY", 0));
			}

			ViewModel.LoadSettings();
			
			// This is set last, so a failure while loading lets ShowWindow try again.
			_loadedSettings = true;
		}

		/// <summary>
		/// Save the One Click settings to the registry.
		/// </summary>
		public void SaveSettings()
		{
			using (RegistryKey subKey = Registry.CurrentUser.CreateSubKey(_captureController.GetSettingsRegistryPath()))
			{
				if (subKey != null)
				{
					RegistryHelper.SetIntValue(subKey, "OneClickRelativeToScreenIndex", (int)_relativeToScreenIndex);
					RegistryHelper.SetDoubleValue(subKey, "OneClickRelativePositionX", _relativePosition.X);
					RegistryHelper.SetDoubleValue(subKey, "OneClickRelativePositionY", _relativePosition.Y);
				}
			}

			ViewModel.SaveSettings();
		}

		private void profileGroups_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var lb = (ListBox) sender;
			if (lb == null)
				return;

			lb.ScrollIntoView(lb.SelectedItem);
		}

		/// <summary>
		/// A click on a preset asks the engine to capture with it.
		/// </summary>
		private void lstProfileItems_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			if ((e.OriginalSource as FrameworkElement)?.DataContext is CaptureDotNet.CaptureWindow.CaptureSettings preset)
			{
				_captureController.Capture(preset);
			}
		}

		private void Window_PreviewTouchDown(object sender, System.Windows.Input.TouchEventArgs e)
		{
			if (ViewModel.State == CaptureDotNet.OneClick.OneClickState.Collapsed)
			{
				// A touch on the collapsed panel suppresses the promoted mouse events, so the
				// touch only expands it on release instead of starting a drag.
				_ignoreMouseWhileTouching = true;
				e.Handled = true;
			}
		}

		private void Window_PreviewTouchUp(object sender, System.Windows.Input.TouchEventArgs e)
		{
			if (ViewModel.State == CaptureDotNet.OneClick.OneClickState.Collapsed)
			{
				ViewModel.State = CaptureDotNet.OneClick.OneClickState.Expanded;
				e.Handled = true;
			}

			// This is cleared on every touch release, whatever the state.
			_ignoreMouseWhileTouching = false;
		}

		public ICaptureController GetCaptureController()
		{
			return _captureController;
		}

		/// <summary>
		/// This happens when the UI has changed a bit since the last time the OneClickWindow was visible (likely). We need to adjust the position if any part was off the right or bottom side.
		/// </summary>
		private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// The panel is repositioned on resize only when the controller allows it.
			if (!_captureController.CanRepositionCaptureWindow())
			{
				return;
			}

			//this happens when changing settings (i.e. image format) too fast. Don't want to reposition the window then.
			if (ViewModel.State == CaptureDotNet.OneClick.OneClickState.ExpandedMoving)
			{
				return;
			}

			// The new size replaces the fixed panel rect, so any growth is clamped back onto the
			// screen.
			LeftTop = GetDockPanelTopLeftBasedOnRelativePosition(new Rect(0, 0, e.NewSize.Width, e.NewSize.Height));
		}

		private void Window_MouseEnter(object sender, MouseEventArgs e)
		{
			CollapseTimer.Stop();
			// Entering only starts the expand delay. The timer's tick expands the panel if the
			// mouse is still there.
			ExpandTimer.Start();
		}
	}
}
