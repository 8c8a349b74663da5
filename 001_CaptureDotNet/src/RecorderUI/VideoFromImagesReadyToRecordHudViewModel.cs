/*
 * Extends the ready-to-record HUD state for making a video from a series of images. It adds
 * previous and next image commands, the current position and a colour-picker command. It also
 * exposes a background colour that is kept in the shared VideoFromImagesViewModel rather than in
 * this class.
 */
using System.Windows.Input;
using System.Windows.Media;
using SnagitCommonDotNet.VideoFromImages;
using System.Windows;
using CaptureDotNet.Capture_UI;
using RecorderUI;
using ObsaDex.DependencyInjection;

namespace CaptureDotNet.RecorderUI
{
	public class VideoFromImagesReadyToRecordHudViewModel : ReadyToRecordHudViewModel
	{
		private ICommand _prevImageCommand;
		private ICommand _nextImageCommand;
		private VideoFromImagesPosition _position;
		private ICommand _vfiColorPickerCommand;

		public VideoFromImagesReadyToRecordHudViewModel(ConfirmSelectionViewModel selectionViewModel, IHardwareDevices hardwareDevices)
			: base(selectionViewModel, hardwareDevices)
		{
		}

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

		/// <summary>
		/// A constant false exposed for binding; there is no setter.
		/// </summary>
		public bool EditableDimensions => false;

		public Color VfiBackgroundColor
		{
			get
			{
				// Resolves the shared view model on every read. If the container or the view model
				// is missing, the nullable stays empty and reading Value throws
				// InvalidOperationException, so the getter needs both to be available.
				Color? backgroundColor = Dependency.DependencyContainer?.Resolve<VideoFromImagesViewModel>()?.BackgroundColor;
				return backgroundColor.Value;
			}
			set
			{
				// The write is dropped when no view model resolves, and this class raises no
				// change notification for the colour.
				var viewModel = Dependency.DependencyContainer?.Resolve<VideoFromImagesViewModel>();
				if(viewModel != null)
				{
					viewModel.BackgroundColor = value;
				}
			}
		}

		public ICommand VfiColorPickerCommand
		{
			get => _vfiColorPickerCommand;
			set => SetProperty(ref _vfiColorPickerCommand, value);
		}
	}
}
