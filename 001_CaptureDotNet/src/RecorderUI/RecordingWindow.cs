using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace CaptureDotNet.RecorderUI
{
	/// <summary>
	/// A click-through dashed frame just outside the recording area.
	/// </summary>
	internal class RecordingWindow : OverlayWindow, IRecordingWindow
	{
		private const double Border = 2;

		public RecordingWindow()
		{
			IsHitTestVisible = false;
			Content = new Rectangle { Stroke = Brushes.Red, StrokeThickness = Border, StrokeDashArray = new DoubleCollection { 4, 2 } };
		}

		public void ShowAround(Rect area)
		{
			Left = area.Left - Border;
			Top = area.Top - Border;
			Width = area.Width + 2 * Border;
			Height = area.Height + 2 * Border;
			Show();
		}
	}
}
