/*
 * Adds previous and next image commands and the current image position to the recording HUD state
 * for image-based videos. Each value is stored through SetProperty so bindings are notified.
 */
using RecorderUI;
using System.Windows.Controls;
using System.Windows.Input;
using SnagitCommonDotNet.VideoFromImages;

namespace CaptureDotNet.RecorderUI
{
	public class VideoFromImagesRecordingHudViewModel : SnagitRecordingHudViewModel
	{
		private ICommand _prevImageCommand;
		private ICommand _nextImageCommand;
		private VideoFromImagesPosition _position;

		public ICommand PrevImageCommand
		{
			get => _prevImageCommand;
			set => SetProperty(ref _prevImageCommand, value);
		}

		public ICommand NextImageCommand
		{
			get => _nextImageCommand;
			set => SetProperty(ref _nextImageCommand, value);
		}

		public VideoFromImagesPosition Position
		{
			get => _position;
			set => SetProperty(ref _position, value);
		}
	}
}
