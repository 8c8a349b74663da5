using System;
using System.Windows;
using System.Windows.Interop;
using CaptureDotNet.Utils;

namespace CaptureDotNet.RecorderUI
{
	/// <summary>
	/// Borderless top-most window that hosts one HUD panel at a time, below the recording area
	/// when the screen has room and inside its bottom edge when not.
	/// </summary>
	internal class HudWindow : OverlayWindow, IHudWindow
	{
		private const double Gap = 8;

		public HudWindow(bool enableMasking)
		{
			SizeToContent = SizeToContent.WidthAndHeight;

			if (enableMasking)
			{
				SourceInitialized += (sender, e) =>
					NativeMethods.SetWindowDisplayAffinity(new WindowInteropHelper(this).Handle, NativeMethods.WDA_EXCLUDEFROMCAPTURE);
			}
		}

		public Window GetWindow() => this;

		public void ShowPanel(FrameworkElement panel, object viewModel, Rect area, Point? position)
		{
			panel.DataContext = viewModel;
			Content = panel;
			Show();
			UpdateLayout();

			if (position.HasValue)
			{
				Left = position.Value.X;
				Top = position.Value.Y;
				return;
			}

			Left = area.Left + (area.Width - ActualWidth) / 2;
			Top = area.Bottom + Gap + ActualHeight <= SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight
				? area.Bottom + Gap
				: Math.Max(area.Top, area.Bottom - Gap - ActualHeight);
		}
	}
}
