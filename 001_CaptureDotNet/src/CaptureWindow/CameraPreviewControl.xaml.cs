/*
 * Shows a live camera feed inside a native child window and turns it on or off as the control's
 * properties, visibility, load state and the capture engine's busy flag change. Every trigger
 * leads to StartPreview or StopPreview. These compute a desired state and pass it to RequestState.
 * A single background worker then applies the newest desired state, calling the preview service's
 * Stop and Start, until it matches the state it last applied. The lock-guarded desired, applied
 * and running fields are shared between the UI thread and that worker.
 */
using CaptureDotNet.Utils;
using RecorderUI;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.Versioning;
using System.Security;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
namespace CaptureDotNet.CaptureWindow
{
	public class CameraPreviewControl : ContentControl
	{
		/// <summary>
		/// Hosts the native window whose handle is passed to the preview service; the handle stays
		/// zero until that window is built.
		/// </summary>
		private StreamPreviewHwndHost _host;
		/// <summary>
		/// Resolved lazily on the first StartPreview; if it stays null, the worker's Stop and Start
		/// calls are skipped.
		/// </summary>
		private ICaptureWindowCameraPreview _preview;
		/// <summary>
		/// Resolved once; the IsBusyChanged handler is attached only when this field is first set,
		/// so it is never added twice.
		/// </summary>
		private ICaptureEngineStatus _engineStatus;
		/// <summary>
		/// Both registered properties share OnPreviewInfoChanged, so setting either one
		/// re-evaluates the preview.
		/// </summary>
		public static readonly DependencyProperty IsPreviewingProperty = DependencyProperty.Register("IsPreviewing", typeof(bool), typeof(CameraPreviewControl), new PropertyMetadata(false, OnPreviewInfoChanged));
		public bool IsPreviewing
		{
			get
			{
				return (bool)GetValue(IsPreviewingProperty);
			}
			set
			{
				SetValue(IsPreviewingProperty, value);
			}
		}
		public static readonly DependencyProperty CameraInfoProperty = DependencyProperty.Register("CameraInfo", typeof(HardwareDeviceInfo), typeof(CameraPreviewControl), new PropertyMetadata(null, OnPreviewInfoChanged));
		public HardwareDeviceInfo CameraInfo
		{
			get
			{
				return (HardwareDeviceInfo)GetValue(CameraInfoProperty);
			}
			set
			{
				SetValue(CameraInfoProperty, value);
			}
		}
		private static void OnPreviewInfoChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as CameraPreviewControl)?.StartPreview();
		}
		/// <summary>
		/// Snapshot of everything the worker needs; value equality, with the device path compared
		/// ordinally, lets the worker tell whether the newest request is already applied.
		/// </summary>
		private readonly struct CameraPreviewState : IEquatable<CameraPreviewState>
		{
			public bool ShouldPreview { get; }

			public IntPtr Hwnd { get; }

			public string DevicePath { get; }

			public CameraPreviewState(bool shouldPreview, IntPtr hwnd, string devicePath)
			{
				ShouldPreview = shouldPreview;
				Hwnd = hwnd;
				DevicePath = devicePath;
			}

			public bool Equals(CameraPreviewState other)
			{
				return ShouldPreview == other.ShouldPreview && Hwnd == other.Hwnd && string.Equals(DevicePath, other.DevicePath, StringComparison.Ordinal);
			}

			public override bool Equals(object obj)
			{
				if (obj is CameraPreviewState cameraPreviewState)
				{
					return Equals(cameraPreviewState);
				}
				return false;
			}

			public override int GetHashCode()
			{
				return HashCode.Combine(ShouldPreview, Hwnd, DevicePath);
			}
		}

		/// <summary>
		/// Guards _desiredState, _appliedState and _workerRunning, which both the UI thread and the
		/// worker read and write.
		/// </summary>
		private readonly object _stateLock = new object();

		/// <summary>
		/// Newest request; each request overwrites it, so requests that arrive while the worker is
		/// busy are coalesced into the last one.
		/// </summary>
		private CameraPreviewState _desiredState;

		/// <summary>
		/// Default has a null device path while every request carries a non-null one, so the first
		/// request always makes the worker run once.
		/// </summary>
		private CameraPreviewState _appliedState;

		/// <summary>
		/// True while a worker loop exists; keeps the number of running workers at one or zero.
		/// </summary>
		private bool _workerRunning;
		public CameraPreviewControl()
		{
			_host = new StreamPreviewHwndHost(0, 0);
			// Once the native window is built its handle is non-zero, so the mask is set and the
			// preview re-evaluated here.
			_host.PostBuildWindowCoreEvent += delegate
			{
				UpdateRegionMask(_host.PreviewHwnd);
				StartPreview();
			};
			base.Content = _host;
			base.IsVisibleChanged += delegate
			{
				StartPreview();
			};
			base.Loaded += CameraPreviewControl_Loaded;
			base.Unloaded += CameraPreviewControl_Unloaded;
		}

		private void CameraPreviewControl_Unloaded(object sender, RoutedEventArgs e)
		{
			StopPreview();
		}

		/// <summary>
		/// Acts only if the native window already exists; otherwise the post-build handler starts
		/// the preview.
		/// </summary>
		private async void CameraPreviewControl_Loaded(object sender, RoutedEventArgs e)
		{
			if (_host.PreviewHwnd != IntPtr.Zero)
			{
				StartPreview();
			}
		}

		private void StartPreview()
		{
			if (_preview == null)
			{
				_preview = ObsaDex.DependencyInjection.Dependency.DependencyContainer?.Resolve<ICaptureWindowCameraPreview>();
			}
			if (_engineStatus == null && ObsaDex.DependencyInjection.Dependency.DependencyContainer?.Resolve<ICaptureEngineStatus>() is ICaptureEngineStatus engineStatus)
			{
				_engineStatus = engineStatus;
				_engineStatus.IsBusyChanged += delegate
				{
					StartPreview();
				};
			}
			// A zero handle, no camera, hidden control or busy engine all yield a stopped preview;
			// without an engine status the engine counts as idle.
			bool shouldPreview = _host.PreviewHwnd != IntPtr.Zero && CameraInfo != null && IsPreviewing && base.IsVisible && _engineStatus?.IsBusy() != true;
			CameraPreviewState desired = new CameraPreviewState(shouldPreview, _host.PreviewHwnd, CameraInfo?.DevicePath ?? string.Empty);
			RequestState(desired);
			// Collapsing the control changes IsVisible, which calls StartPreview again; that
			// repeated request matches the stored one and adds no new work.
			base.Visibility = (IsPreviewing ? Visibility.Visible : Visibility.Collapsed);
		}

		private void StopPreview()
		{
			CameraPreviewState desired = new CameraPreviewState(shouldPreview: false, _host.PreviewHwnd, string.Empty);
			RequestState(desired);
			base.Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// Example: Start, Stop, Start requested while the worker is applying something; only the
		/// final Start is stored, and the worker applies it on its next pass. The task is launched
		/// outside the lock, and the flag set inside it ensures only one launch.
		/// </summary>
		private void RequestState(CameraPreviewState desired)
		{
			lock (_stateLock)
			{
				_desiredState = desired;
				if (_workerRunning)
				{
					return;
				}
				_workerRunning = true;
			}
			Task.Run(ApplyStateChangesAsync);
		}

		private async Task ApplyStateChangesAsync()
		{
			while (true)
			{
				CameraPreviewState desired;
				lock (_stateLock)
				{
					// Testing equality and clearing _workerRunning under the same lock as
					// RequestState means a late request is either seen here or starts a new
					// worker, never lost.
					if (_desiredState.Equals(_appliedState))
					{
						_workerRunning = false;
						return;
					}
					desired = _desiredState;
				}
				try
				{
					if (desired.ShouldPreview)
					{
						// Stopping first lets a change of window or device restart the stream with
						// the new values.
						_preview?.Stop();
						_preview?.Start(desired.Hwnd, desired.DevicePath);
						// The worker runs on the thread pool, so the region update is marshalled
						// to the control's dispatcher and awaited before the next state is taken.
						await base.Dispatcher.BeginInvoke((Action)delegate
						{
							UpdateRegionMask(desired.Hwnd);
						}, Array.Empty<object>());
					}
					else
					{
						_preview?.Stop();
					}
				}
				catch (Exception ex)
				{
					// A camera that fails to start or stop (unplugged or busy) shows no preview; the
					// state still counts as applied, so the worker goes on and later requests are
					// served.
					VideoRecorderUI.UtilityMethods.DisplayExceptionToDebugOutput(ex);
				}
				lock (_stateLock)
				{
					_appliedState = desired;
				}
			}
		}

		/// <summary>
		/// Example: at 150% scaling M11 is 1.5, so a 200-wide control gives a 300-pixel-wide region
		/// with 22.5-pixel corner ellipses. A zero width clips the window to nothing. The extra 50
		/// pixels push the lower rounded corners below the window's edge.
		/// </summary>
		public void UpdateRegionMask(IntPtr hwnd)
		{
			double scale = 1.0;
			PresentationSource source = PresentationSource.FromVisual(this);
			if (source != null)
			{
				scale = source.CompositionTarget?.TransformToDevice.M11 ?? 1.0;
			}
			double cornerSize = 15.0 * scale;
			double width = ActualWidth * scale;
			double height = ActualHeight * scale;
			if (!IsPreviewing || !IsVisible)
			{
				width = 0.0;
			}
			IntPtr hRgn = NativeMethods.CreateRoundRectRgn(0.0, 0.0, width, height + 50.0, cornerSize, cornerSize);
			NativeMethods.SetWindowRgn(hwnd, hRgn, true);
		}
	}
}
