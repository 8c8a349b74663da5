/*
 * Code-behind for the image-video ready HUD control; it loads its XAML and swallows arrow keys.
 */
using System.Windows.Controls;
using System.Windows.Input;
using RecorderUI;
using ObsaDex.DependencyInjection;

namespace CaptureDotNet.RecorderUI
{
	public partial class VideoFromImagesReadyToRecordHud : UserControl
	{
		public VideoFromImagesReadyToRecordHud()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Marks Left and Right presses as handled during the tunnelling preview, so the controls
		/// inside never receive them.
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
