/*
 * Holds the bindable state of the heads-up display shown before recording starts: webcam choice,
 * picture-in-picture placement and clip shape, hotkey labels, countdown and multi-track options,
 * and commands that outside code assigns. Each settable property writes its own field through
 * SetProperty, which the base class supplies and which reports whether the value changed. Two
 * properties raise extra notifications. Changing the webcam list re-announces SelectedWebcam, and
 * changing the selected webcam re-announces its alias SelectedWebcamDevice. The view model builds
 * no commands itself, so each one stays null until it is set.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using CaptureDotNet.Capture_UI;
using CaptureDotNet.RecorderUI.AudioControls;
using CaptureDotNet.RecorderUI.HUD;
using RecorderUI;
using ObsaDex.DependencyInjection;

namespace CaptureDotNet.RecorderUI
{
	public class ReadyToRecordHudViewModel : ConfirmSelectionHudViewModel
	{
		#region Private
		/// <summary>
		/// Only the constructor reads this, to take the initial webcam list.
		/// </summary>
		private IHardwareDevices _hardwareDevices;
		private AudioControlsVm _audioViewModel;
		private ObservableCollection<HardwareDeviceInfo> _webcams;
		private ICommand _readyRecordDragMoveCompleted;
		private HardwareDeviceInfo _selectedWebcam;
		private bool _webcamEnabled;
		private bool _webcamActive;
		private PipPlacement _pipPlacement;
		/// <summary>
		/// A fixed set of five preview shapes, built for each instance; nothing in this class adds
		/// or removes entries.
		/// </summary>
		private ObservableCollection<PreviewClipShape> _supportedClipShapes = new ObservableCollection<PreviewClipShape>
		{
			PreviewClipShape.Circle,
			PreviewClipShape.Rectangle,
			PreviewClipShape.RoundedRectangle,
			PreviewClipShape.Square,
			PreviewClipShape.RoundedSquare,
		};
		private ICommand _startRecordingCommand;
		private ICommand _captureImageCommand;
		private ICommand _redoCommand;
		private ICommand _cancelCommand;
		private ICommand _webcamChangedCommand;
		private string _recordHotkeyText;
		private string _enterExitDrawHotkeyText;
		private int _screenDrawFadeDelay;
		private ICommand _toggleScreenDrawCommand;
		private PreviewClipShape _clipShape;
		private string _tooltipOverride;
		private bool _enableCountdown;
		private bool _enablePIPMasking;
		private MultiTrackMode _multiTrackMode;
		private OpenInLocation _openInLocation;
		#endregion Private

		/// <summary>
		/// One annotation view model per HUD, created with the instance. The private setter lets
		/// outside code read and bind to it but not replace it, and no change notification is
		/// raised for it.
		/// </summary>
		public RecordingAnnotationViewModel Annotation { get; private set; } = new RecordingAnnotationViewModel();

		#region Constructors

		/// <summary>
		/// Reads hardwareDevices.Webcams once to seed the list. The field is assigned directly, so
		/// no property-changed event fires during construction.
		/// </summary>
		public ReadyToRecordHudViewModel(ConfirmSelectionViewModel selectionViewModel, IHardwareDevices hardwareDevices)
			: base(selectionViewModel)
		{
			_hardwareDevices = hardwareDevices;
			_webcams = hardwareDevices.Webcams;
		}

		#endregion Constructors

		#region Public API

		public AudioControlsVm AudioViewModel
		{
			get => _audioViewModel;
			set => SetProperty(ref _audioViewModel, value);
		}

		public ObservableCollection<HardwareDeviceInfo> Webcams
		{
			get => _webcams;
			set
			{
				// SetProperty returns true only when the list actually changed. SelectedWebcam is
				// then re-announced so bindings re-check the selection against the new list, but
				// the stored selection itself is left as it was.
				if(SetProperty(ref _webcams, value))
				{
					OnPropertyChanged("SelectedWebcam");
				}
			}
		}

		public ICommand ReadyRecordDragMoveCompleted
		{
			get => _readyRecordDragMoveCompleted;
			set => SetProperty(ref _readyRecordDragMoveCompleted, value);
		}

		public HardwareDeviceInfo SelectedWebcam
		{
			get => _selectedWebcam;
			set
			{
				if(SetProperty(ref _selectedWebcam, value))
				{
					// SelectedWebcamDevice is an alias of this property, so its bindings must hear
					// about the same change.
					OnPropertyChanged("SelectedWebcamDevice");
				}
			}
		}

		/// <summary>
		/// A second name for SelectedWebcam; reads and writes go straight through, so both names
		/// always show the same device.
		/// </summary>
		public HardwareDeviceInfo SelectedWebcamDevice
		{
			get => SelectedWebcam;
			set => SelectedWebcam = value;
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

		/// <summary>
		/// Overrides the base property and keeps the placement in this class's own field through
		/// SetProperty.
		/// </summary>
		public override PipPlacement PipPlacement
		{
			get => _pipPlacement;
			set => SetProperty(ref _pipPlacement, value);
		}

		public ICommand StartRecordingCommand
		{
			get => _startRecordingCommand;
			set => SetProperty(ref _startRecordingCommand, value);
		}

		public ICommand CaptureImageCommand
		{
			get => _captureImageCommand;
			set => SetProperty(ref _captureImageCommand, value);
		}

		public ICommand RedoCommand
		{
			get => _redoCommand;
			set => SetProperty(ref _redoCommand, value);
		}

		public ICommand CancelCommand
		{
			get => _cancelCommand;
			set => SetProperty(ref _cancelCommand, value);
		}

		public ICommand WebcamChangedCommand
		{
			get => _webcamChangedCommand;
			set => SetProperty(ref _webcamChangedCommand, value);
		}

		public string RecordHotkeyText
		{
			get => _recordHotkeyText;
			set => SetProperty(ref _recordHotkeyText, value);
		}

		public string EnterExitDrawHotkeyText
		{
			get => _enterExitDrawHotkeyText;
			set => SetProperty(ref _enterExitDrawHotkeyText, value);
		}

		public int ScreenDrawFadeDelay
		{
			get => _screenDrawFadeDelay;
			set => SetProperty(ref _screenDrawFadeDelay, value);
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
		/// Returns the same collection object on every read; there is no setter.
		/// </summary>
		public ObservableCollection<PreviewClipShape> SupportedClipShapes => _supportedClipShapes;

		public string TooltipOverride
		{
			get => _tooltipOverride;
			set => SetProperty(ref _tooltipOverride, value);
		}

		public bool EnableCountdown
		{
			get => _enableCountdown;
			set => SetProperty(ref _enableCountdown, value);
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

		#endregion Public API
	}
}
