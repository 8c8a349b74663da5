// Stand-in for the sibling RecorderUI library's CameraPreviewWindow: the borderless window the native webcam preview draws into,
// placed in a corner of the recording area (or filling it), moved by dragging and scaled with the mouse wheel.
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

namespace RecorderUI
{
	public class CameraPreviewWindow : Window, IDisposable
	{
		private Rect _area;

		public CameraPreviewWindow()
		{
			WindowStyle = WindowStyle.None;
			ResizeMode = ResizeMode.NoResize;
			ShowInTaskbar = false;
			Topmost = true;
			MouseLeftButtonDown += OnMouseLeftButtonDown;
			MouseWheel += OnMouseWheel;
		}

		/// <summary>Width to height of the preview; a corner preview keeps it.</summary>
		public Size AspectRatio { get; set; } = new Size(16, 9);

		/// <summary>Width of a corner preview as a share of the recording area's width.</summary>
		public double PipScale { get; set; } = 0.25;

		public PipPlacement Placement { get; private set; }

		public bool IsResizing { get; private set; }

		public IntPtr Handle => new WindowInteropHelper(this).EnsureHandle();

		public event EventHandler PlacementChanged;
		public event EventHandler ResizeCompleted;

		/// <summary>Lays the window out over the area: placement is a WebcamPlacement-like enum whose first member fills the area and whose others are the corners.</summary>
		public void Update(Rect area, Enum placement)
		{
			_area = area;
			Placement = (PipPlacement)Convert.ToInt32(placement);
			Layout();
		}

		private void Layout()
		{
			if (Placement == PipPlacement.None)
			{
				Left = _area.Left; Top = _area.Top; Width = _area.Width; Height = _area.Height;
				return;
			}

			Width = _area.Width * PipScale;
			Height = Width * AspectRatio.Height / AspectRatio.Width;
			Left = Placement == PipPlacement.TopLeft || Placement == PipPlacement.BottomLeft ? _area.Left : _area.Right - Width;
			Top = Placement == PipPlacement.TopLeft || Placement == PipPlacement.TopRight ? _area.Top : _area.Bottom - Height;
		}

		/// <summary>After a drag the preview snaps to the corner nearest its centre.</summary>
		private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (Placement == PipPlacement.None)
				return;

			DragMove();
			var top = Top + Height / 2 <= _area.Top + _area.Height / 2;
			var left = Left + Width / 2 <= _area.Left + _area.Width / 2;
			Placement = top ? (left ? PipPlacement.TopLeft : PipPlacement.TopRight) : (left ? PipPlacement.BottomLeft : PipPlacement.BottomRight);
			Layout();
			PlacementChanged?.Invoke(this, EventArgs.Empty);
		}

		private void OnMouseWheel(object sender, MouseWheelEventArgs e)
		{
			if (Placement == PipPlacement.None)
				return;

			IsResizing = true;
			PipScale = Math.Max(0.1, Math.Min(0.5, PipScale + (e.Delta > 0 ? 0.05 : -0.05)));
			Layout();
			IsResizing = false;
			ResizeCompleted?.Invoke(this, EventArgs.Empty);
		}

		public void Dispose()
		{
			MouseLeftButtonDown -= OnMouseLeftButtonDown;
			MouseWheel -= OnMouseWheel;
		}
	}
}
