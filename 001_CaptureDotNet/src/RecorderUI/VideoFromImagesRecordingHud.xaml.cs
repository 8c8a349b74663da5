/*
 * Code-behind for the image-video recording HUD; it loads its XAML and swallows arrow keys.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace CaptureDotNet.RecorderUI
{
	public partial class VideoFromImagesRecordingHud : UserControl
	{
		public VideoFromImagesRecordingHud()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Handling Left and Right in the preview pass keeps those key presses from reaching the
		/// controls inside.
		/// </summary>
		private void Hotkeys_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if(e.IsDown == true)
			{
				if(e.Key == Key.Left || e.Key == Key.Right)
				{
					e.Handled = true;
				}
			}
		}
	}
}
