/*
 * Holds the state a capture toolbar binds to: command objects for image, video and panoramic
 * capture, redo, cancel and resize, plus an onboarding flag and a hotkey label. No commands are
 * created here. The owner of the view model assigns them, and each setter passes the change
 * through the base class's SetProperty. The selection view model is fixed at construction, while
 * the pip placement and the annotation model are plain properties.
 */
using System.Threading;
using System.Windows.Input;
using CaptureDotNet.RecorderUI.HUD;
using WPFCommonViewModel.ViewModel;

namespace CaptureDotNet.RecorderUI
{
	public class AllInOneHudViewModel : ViewModelBase
	{
		private ICommand _imageCaptureCommand;
		private ICommand _videoCaptureCommand;
		private ICommand _panoramicCaptureCommand;
		private ICommand _redoCommand;
		private ICommand _cancelCommand;
		private bool _panoramicOnboardingIsOpen;
		private ICommand _resizedCommand;
		private string _enterExitDrawHotkeyText;

		public AllInOneHudViewModel(global::RecorderUI.ConfirmSelectionViewModel selectionViewModel)
		{	
			SelectionViewModel = selectionViewModel;
		}

		public global::RecorderUI.ConfirmSelectionViewModel SelectionViewModel { get; }

		public global::RecorderUI.PipPlacement PipPlacement { get; set; }

		public ICommand ImageCaptureCommand
		{
			get => _imageCaptureCommand;
			set => SetProperty(ref _imageCaptureCommand, value, nameof(ImageCaptureCommand));
		}

		public ICommand VideoCaptureCommand
		{
			get => _videoCaptureCommand;
			set => SetProperty(ref _videoCaptureCommand, value, nameof(VideoCaptureCommand));
		}

		public ICommand PanoramicCaptureCommand
		{
			get => _panoramicCaptureCommand;
			set => SetProperty(ref _panoramicCaptureCommand, value, nameof(PanoramicCaptureCommand));
		}

		public ICommand RedoCommand
		{
			get => _redoCommand;
			set => SetProperty(ref _redoCommand, value, nameof(RedoCommand));
		}

		public ICommand CancelCommand
		{
			get => _cancelCommand;
			set => SetProperty(ref _cancelCommand, value, nameof(CancelCommand));
		}

		/// <summary>
		/// Builds a relative path from the current thread's UI culture name and a fixed file name,
		/// so under en-US it yields "en-US\scrolling-small.mp4". The value is recomputed on every
		/// read.
		/// </summary>
		public string GetPanoOnboardingVideoFilePath => Thread.CurrentThread.CurrentUICulture.Name + "\\scrolling-small.mp4";

		public bool PanoramicOnboardingIsOpen
		{
			get => _panoramicOnboardingIsOpen;
			set => SetProperty(ref _panoramicOnboardingIsOpen, value, nameof(PanoramicOnboardingIsOpen));
		}

		public ICommand ResizedCommand
		{
			get => _resizedCommand;
			set => SetProperty(ref _resizedCommand, value, nameof(ResizedCommand));
		}

		public string EnterExitDrawHotkeyText
		{
			get => _enterExitDrawHotkeyText;
			set => SetProperty(ref _enterExitDrawHotkeyText, value, nameof(EnterExitDrawHotkeyText));
		}

		/// <summary>
		/// Created together with the view model and replaceable only from inside this class.
		/// </summary>
		public RecordingAnnotationViewModel Annotation { get; private set; } = new RecordingAnnotationViewModel();
	}
}
