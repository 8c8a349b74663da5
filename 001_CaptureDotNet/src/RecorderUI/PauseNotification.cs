/*
 * Shows a semi-transparent 64-pixel square with two white bars, centered on the recording area,
 * while a recording is paused.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace CaptureDotNet.RecorderUI
{
	/// <summary>
	/// A pause sign in the middle of the recording area.
	/// </summary>
	internal class PauseNotification : OverlayWindow, IPauseNotification
	{
		private const double Size = 64;

		public PauseNotification()
		{
			Background = new SolidColorBrush(Color.FromArgb(0x99, 0, 0, 0));
			// Hit testing is off, so the sign does not react to the mouse.
			IsHitTestVisible = false;
			Width = Height = Size;
			var bars = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
			bars.Children.Add(new Rectangle { Width = 10, Height = 32, Fill = Brushes.White, Margin = new Thickness(4) });
			bars.Children.Add(new Rectangle { Width = 10, Height = 32, Fill = Brushes.White, Margin = new Thickness(4) });
			Content = bars;
		}

		public void ShowOver(Rect area)
		{
			// Centers by adding half the leftover space: an area 800 wide at left 100 gives 100 +
			// (800 - 64) / 2 = 468.
			Left = area.Left + (area.Width - Size) / 2;
			Top = area.Top + (area.Height - Size) / 2;
			Show();
		}
	}
}
