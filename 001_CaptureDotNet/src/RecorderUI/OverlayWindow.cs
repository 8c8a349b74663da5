using System.Windows;
using System.Windows.Media;

namespace CaptureDotNet.RecorderUI
{
	/// <summary>
	/// The borderless, transparent, top-most window that the recording UI's overlays are made of.
	/// </summary>
	internal abstract class OverlayWindow : Window
	{
		protected OverlayWindow()
		{
			WindowStyle = WindowStyle.None;
			AllowsTransparency = true;
			Background = Brushes.Transparent;
			ResizeMode = ResizeMode.NoResize;
			ShowInTaskbar = false;
			Topmost = true;
		}
	}
}
