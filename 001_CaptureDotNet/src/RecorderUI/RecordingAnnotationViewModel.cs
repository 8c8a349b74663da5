/*
 * Holds screen-drawing and cursor-effect settings as bindable properties, each setter going
 * through SetProperty. The commands are settable properties too, so the helper that owns the
 * drawing logic can assign them after construction and bindings pick them up.
 */
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using CaptureDotNet.RecorderUI.ScreenDraw;
using WPFCommonControls.ViewModels;
using WPFCommonViewModel.ViewModel;

namespace CaptureDotNet.RecorderUI
{
	/// <summary>
	/// Screen drawing and cursor effect state shared by a recording HUD and its ScreenDrawHelper,
	/// which sets the commands.
	/// </summary>
	public class RecordingAnnotationViewModel : ViewModelBase
	{
		/// <summary>
		/// Each field backs one property below and is changed only through that property's setter.
		/// </summary>
		private RectangleViewModel _recordingAreaPoints;
		private bool _includeCursor;
		private ScreenDrawTool _screenDrawTool;
		private int _screenDrawFadeDelay;
		private bool _highlightCursor;
		private bool _animateClicks;
		private IList<Color> _screenDrawAvailableColors;
		private Color _screenDrawColor;
		private bool _isScreenDrawActive;
		private bool _screenDrawHelpNewVisible;
		private bool _screenDrawHelpPopupVisible;
		/// <summary>
		/// The step counter starts at 1, not at the int default of 0.
		/// </summary>
		private int _nextScreenDrawStepValue = 1;
		private ICommand _changeToolCommand;
		private ICommand _changeToolHotkeyCommand;
		private ICommand _setScreenDrawColorCommand;
		private ICommand _toggleScreenDrawCommand;
		private ICommand _toggleHighlightCursorCommand;
		private ICommand _toggleAnimateClicksCommand;

		public RectangleViewModel RecordingAreaPoints { get => _recordingAreaPoints; set => SetProperty(ref _recordingAreaPoints, value); }
		/// <summary>
		/// Like every bool here, IncludeCursor starts false until it is set.
		/// </summary>
		public bool IncludeCursor { get => _includeCursor; set => SetProperty(ref _includeCursor, value); }
		/// <summary>
		/// ScreenDrawTool holds the enum's zero value until it is assigned.
		/// </summary>
		public ScreenDrawTool ScreenDrawTool { get => _screenDrawTool; set => SetProperty(ref _screenDrawTool, value); }
		public int ScreenDrawFadeDelay { get => _screenDrawFadeDelay; set => SetProperty(ref _screenDrawFadeDelay, value); }
		public bool HighlightCursor { get => _highlightCursor; set => SetProperty(ref _highlightCursor, value); }
		public bool AnimateClicks { get => _animateClicks; set => SetProperty(ref _animateClicks, value); }
		/// <summary>
		/// Only replacing the whole list goes through this setter; editing the list in place does
		/// not.
		/// </summary>
		public IList<Color> ScreenDrawAvailableColors { get => _screenDrawAvailableColors; set => SetProperty(ref _screenDrawAvailableColors, value); }
		/// <summary>
		/// Until it is assigned, ScreenDrawColor is Color's default value, with every channel,
		/// alpha included, at zero.
		/// </summary>
		public Color ScreenDrawColor { get => _screenDrawColor; set => SetProperty(ref _screenDrawColor, value); }
		public bool IsScreenDrawActive { get => _isScreenDrawActive; set => SetProperty(ref _isScreenDrawActive, value); }
		public bool ScreenDrawHelpNewVisible { get => _screenDrawHelpNewVisible; set => SetProperty(ref _screenDrawHelpNewVisible, value); }
		public bool ScreenDrawHelpPopupVisible { get => _screenDrawHelpPopupVisible; set => SetProperty(ref _screenDrawHelpPopupVisible, value); }
		public int NextScreenDrawStepValue { get => _nextScreenDrawStepValue; set => SetProperty(ref _nextScreenDrawStepValue, value); }
		/// <summary>
		/// The commands start null until the helper sets them, so bound controls have no command
		/// until then.
		/// </summary>
		public ICommand ChangeToolCommand { get => _changeToolCommand; set => SetProperty(ref _changeToolCommand, value); }
		public ICommand ChangeToolHotkeyCommand { get => _changeToolHotkeyCommand; set => SetProperty(ref _changeToolHotkeyCommand, value); }
		public ICommand SetScreenDrawColorCommand { get => _setScreenDrawColorCommand; set => SetProperty(ref _setScreenDrawColorCommand, value); }
		public ICommand ToggleScreenDrawCommand { get => _toggleScreenDrawCommand; set => SetProperty(ref _toggleScreenDrawCommand, value); }
		public ICommand ToggleHighlightCursorCommand { get => _toggleHighlightCursorCommand; set => SetProperty(ref _toggleHighlightCursorCommand, value); }
		public ICommand ToggleAnimateClicksCommand { get => _toggleAnimateClicksCommand; set => SetProperty(ref _toggleAnimateClicksCommand, value); }
	}
}
