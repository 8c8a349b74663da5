/*
 * Holds the bindable state of the heads-up display shown while a recording runs. It extends
 * RecordingHudViewModel with webcam flags, pause and stop hotkey labels, picture-in-picture shape
 * and placement, masking and mic-muted alert flags, and commands assigned from outside. Each
 * settable property writes its own field through SetProperty so bindings are notified. Cancelling
 * has no separate command here, because CancelCommand forwards to the inherited
 * CancelRecordingCommand.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using CaptureDotNet.RecorderUI.AudioControls;
using CaptureDotNet.RecorderUI.HUD;
using RecorderUI;
using ObsaDex.DependencyInjection;

namespace CaptureDotNet.RecorderUI
{
	public class SnagitRecordingHudViewModel : RecordingHudViewModel
	{
		private AudioControlsVm _audioViewModel;
		private bool _webcamEnabled;
		private bool _webcamActive;
		private ICommand _minimizeCommand;
		private string _pauseToggleHotkeyText;
		private string _stopHotkeyText;
		private ICommand _toggleIncludeCursorCommand;
		private string _enterExitDrawHotkeyText;
		private ICommand _toggleScreenDrawCommand;
		private PreviewClipShape _clipShape;
		private PipPlacement _pipPlacement;
		private bool _enableMasking;
		private bool _displayMicMutedAlert;
		/// <summary>
		/// The same five preview shapes as the ready-to-record HUD, built again for each instance;
		/// nothing here changes the list.
		/// </summary>
		private ObservableCollection<PreviewClipShape> _supportedClipShapes = new ObservableCollection<PreviewClipShape>
		{
			PreviewClipShape.Circle,
			PreviewClipShape.Rectangle,
			PreviewClipShape.RoundedRectangle,
			PreviewClipShape.Square,
			PreviewClipShape.RoundedSquare,
		};
		private string _tooltipOverride;
		private bool _enablePIPMasking;
		private MultiTrackMode _multiTrackMode;
		private OpenInLocation _openInLocation;

		public AudioControlsVm AudioViewModel
		{
			get => _audioViewModel;
			set => SetProperty(ref _audioViewModel, value);
		}

		public bool WebcamEnabled
		{
			get => _webcamEnabled;
			set => SetProperty(ref _webcamEnabled, value);
		}

		public bool WebcamActive
		{
			get => _webcamActive;
			set => SetProperty(ref _webcamActive, value);
		}

		public ICommand MinimizeCommand
		{
			get => _minimizeCommand;
			set => SetProperty(ref _minimizeCommand, value);
		}

		public string PauseToggleHotkeyText
		{
			get => _pauseToggleHotkeyText;
			set => SetProperty(ref _pauseToggleHotkeyText, value);
		}

		public string StopHotkeyText
		{
			get => _stopHotkeyText;
			set => SetProperty(ref _stopHotkeyText, value);
		}

		public ICommand ToggleIncludeCursorCommand
		{
			get => _toggleIncludeCursorCommand;
			set => SetProperty(ref _toggleIncludeCursorCommand, value);
		}

		public string EnterExitDrawHotkeyText
		{
			get => _enterExitDrawHotkeyText;
			set => SetProperty(ref _enterExitDrawHotkeyText, value);
		}

		public ICommand ToggleScreenDrawCommand
		{
			get => _toggleScreenDrawCommand;
			set => SetProperty(ref _toggleScreenDrawCommand, value);
		}

		public PreviewClipShape ClipShape
		{
			get => _clipShape;
			set => SetProperty(ref _clipShape, value);
		}

		/// <summary>
		/// Keeps the placement in this class's own field; the declaration has no override modifier.
		/// </summary>
		public PipPlacement PipPlacement
		{
			get => _pipPlacement;
			set => SetProperty(ref _pipPlacement, value);
		}

		/// <summary>
		/// Created with the instance and not replaceable from outside; no change notification is
		/// raised for it.
		/// </summary>
		public RecordingAnnotationViewModel Annotation { get; private set; } = new RecordingAnnotationViewModel();

		/// <summary>
		/// Kept apart from EnablePIPMasking below; the two flags are stored and notified
		/// independently.
		/// </summary>
		public bool EnableMasking
		{
			get => _enableMasking;
			set => SetProperty(ref _enableMasking, value);
		}

		public bool DisplayMicMutedAlert
		{
			get => _displayMicMutedAlert;
			set => SetProperty(ref _displayMicMutedAlert, value);
		}

		public ObservableCollection<PreviewClipShape> SupportedClipShapes => _supportedClipShapes;

		public string TooltipOverride
		{
			get => _tooltipOverride;
			set => SetProperty(ref _tooltipOverride, value);
		}

		public bool EnablePIPMasking
		{
			get => _enablePIPMasking;
			set => SetProperty(ref _enablePIPMasking, value);
		}

		public MultiTrackMode MultiTrackMode
		{
			get => _multiTrackMode;
			set => SetProperty(ref _multiTrackMode, value);
		}

		public OpenInLocation OpenInLocation
		{
			get => _openInLocation;
			set => SetProperty(ref _openInLocation, value);
		}

		/// <summary>
		/// A read-only pass-through that returns whatever the inherited CancelRecordingCommand
		/// holds at the moment it is read. The view can therefore bind to the same CancelCommand
		/// name the ready-to-record HUD exposes.
		/// </summary>
		public ICommand CancelCommand => CancelRecordingCommand;
	}
}
