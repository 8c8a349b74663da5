using CaptureDotNet.RecorderUI.HUD;
using SnagitCommonDotNet;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.ToolThemes;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Linq;
using System.Threading;
using WPFCommonControls.ViewModels;
using WPFCommonViewModel.Command;

namespace CaptureDotNet.RecorderUI.ScreenDraw
{
    /// <summary>
    /// Handles user interactions related to screen drawing tools (shape, freehand drawing)
    /// and general screen drawing interactions (enables/disables screen drawing)
    /// </summary>
    class ScreenDrawHelper
    {
        /// <summary>
        /// Commands on this view model are replaced in the constructor, so construct this helper
        /// once per view model.
        /// </summary>
        private RecordingAnnotationViewModel
            _viewModel; // Recording HUD data model, holds all screen drawing properies (which tool is the active one, current selected color, etc.)

        private readonly IUIFactory _uiFactory; // For creating the screen drawing window to the screen 

        private readonly FaderHelper
            _faderHelper; // Fades elements down to opacity 0 so they can be removed or reused (depending on the fade)

        private IScreenDrawWindow _screenDrawWindow; // The canvas element where tools actually draw.
        private ScreenDrawHudWindow _screenDrawHud; // The tool, colour and cursor effect buttons shown while drawing
        private IRecordingTrackerHelper _tracker; // For telemetry
        private RecorderUISettings _settings; // For saved screen draw settings from user
        private IClickEffects _clickEffects; // The click effects overlay that shows borders on mouse clicks while recording
        private IMinimalToolThemeUtils _theme;
        private IScreenDrawAnnotationHistory _history;

        public event EventHandler WindowVisibilityChanged; // Notify that we've been toggled (so we can reorder the window stack as needed)

        /// <summary>
        /// Holds the cancellation for the window fade started when hiding, so showing again can
        /// stop it.
        /// </summary>
        CancellationTokenSource _screenDrawWindowCTS; // Used to stop the fade animation if the ScreenDrawWindow gets reused

        public ScreenDrawHelper(RecordingAnnotationViewModel viewModel, IUIFactory uiFactory, IRecordingTrackerHelper tracker,
            IClickEffects clickEffects, IMinimalToolThemeUtils theme, RecorderUISettings settings, IScreenDrawAnnotationHistory history )
        {
            _viewModel = viewModel;
            _uiFactory = uiFactory;
            _tracker = tracker;
            _clickEffects = clickEffects;
            _theme = theme;
            _settings = settings;
            _history = history;

            _faderHelper = new FaderHelper();

            // Set up command handlers
            _viewModel.ChangeToolCommand = new RelayCommand<ScreenDrawTool>(ChangeTool);
            _viewModel.ChangeToolHotkeyCommand = new RelayCommand<ScreenDrawTool>(ChangeToolHotkey);
            _viewModel.SetScreenDrawColorCommand = new RelayCommand<Color>(SetScreenDrawColor);
            _viewModel.ToggleScreenDrawCommand = new RelayCommand(() => ToggleScreenDraw());
            _viewModel.ToggleHighlightCursorCommand = new RelayCommand(ToggleHighlightCursor);
            _viewModel.ToggleAnimateClicksCommand = new RelayCommand(ToggleAnimateClicks);
        }


        public Window ScreenDrawWindow => _screenDrawWindow?.GetWindow();

        public Window ScreenDrawHud => _screenDrawHud;

        /// <summary>
        /// Must run before ToggleScreenDraw, which relies on RecordingAreaPoints and the saved tool
        /// and colour.
        /// </summary>
        public void Init(RectangleViewModel recordingAreaPoints)
        {
            _viewModel.RecordingAreaPoints = recordingAreaPoints;
            _viewModel.IncludeCursor = _settings.IncludeCursor;
            _viewModel.ScreenDrawTool = (ScreenDrawTool)RegistryConfig.GetValue(IntItem.ScreenDrawTool);
            _viewModel.ScreenDrawFadeDelay = _settings.ScreenDrawFadeDelay;
            _viewModel.HighlightCursor = _settings.CursorHighlightEnabled;
            _viewModel.AnimateClicks = _settings.ClickAnimationEnabled;
            _viewModel.ScreenDrawAvailableColors = _theme.GetSelectedThemeColors();
            SetScreenDrawColorIndex(RegistryConfig.GetValue(IntItem.ScreenDrawColorIndex));
        }

        /// <summary>
        /// Toggles screen drawing - hides or shows the screen draw window.
        /// </summary>
        public void ToggleScreenDraw(bool sendTelemetry = true)
        {
            // Showing the window on a toggle also marks onboarding as shown and hides help popups.
            _viewModel.IsScreenDrawActive = !_viewModel.IsScreenDrawActive;
            RegistryConfig.SetValue(BoolItem.ScreenDrawOnboardingShown, true);

            _viewModel.ScreenDrawHelpNewVisible = false;
            _viewModel.ScreenDrawHelpPopupVisible = false;

            if (sendTelemetry)
            {
                _tracker.TrackScreenDrawToggled(_viewModel.IsScreenDrawActive);
            }

            if (!_viewModel.IsScreenDrawActive)
            {
                // Clearing history when drawing turns off means annotations from this session are
                // not kept for the capture.
                _history.Reset();
                HideScreenDrawWindow();

                // Cursor effects come back only if the cursor is included in the recording.
                if (_viewModel.IncludeCursor)
                {
                    if (_viewModel.HighlightCursor)
                    {
                        ShowCursorHighlight();
                    }

                    if (_viewModel.AnimateClicks)
                    {
                        _clickEffects.Start();
                    }
                }
            }
            else
            {
                // Each drawing session restarts step numbering at 1.
                _viewModel.NextScreenDrawStepValue = 1;
                ShowScreenDrawWindow();
            }

            WindowVisibilityChanged?.Invoke(this, EventArgs.Empty);
        }

        private void ShowScreenDrawWindow()
        {
            // Click effects and cursor highlight are turned off while screen drawing
            _clickEffects.Stop();
            CursorHighlight.GetCursorHighlight()?.Close();

            // The window is created once and reused for every session; later shows only reset it.
            if (_screenDrawWindow == null)
            {
                _screenDrawWindow = _uiFactory.CreateScreenDrawWindow();
                _screenDrawWindow.DataContext = _viewModel;
                _screenDrawWindow.RecordingArea = _viewModel.RecordingAreaPoints;
                _screenDrawWindow.Show();
            }

            var window = _screenDrawWindow.GetWindow();

            var canvas = (Canvas)window.Content;

            // Cancel before resetting opacity, otherwise the running fade would keep lowering it.
            _screenDrawWindowCTS?.Cancel(); // There's still a fade going, stop it before resetting and reusing

            // Reset canvas and window so it's ready to receive input
            canvas.Background = (Brush)new BrushConverter().ConvertFromString("#01FFFFFF"); // use #01 so it's not completely transparent - the window won't receive mouse input
            canvas.Children.Clear(); // Remove any old drawings
            window.IsHitTestVisible = true; // Start intercepting mouse/keyboard events
            window.Opacity = 1.0;

            ShowScreenDrawHud();
        }

        /// <summary>
        /// Shows the drawing tools beside the HUD window (or the recording area when there is none), at
        /// the position kept in the settings once the user has moved them.
        /// </summary>
        private void ShowScreenDrawHud()
        {
            if (_screenDrawHud == null)
            {
                _screenDrawHud = new ScreenDrawHudWindow(null) { DataContext = _viewModel, CustomPosition = _settings.ScreenDrawHudPosition };
                _screenDrawHud.CustomPositionChanged += (sender, e) => _settings.ScreenDrawHudPosition = _screenDrawHud.CustomPosition;
            }

            var hud = _uiFactory.GetHudWindow()?.GetWindow();
            var anchor = hud?.IsVisible == true ? new Rect(hud.Left, hud.Top, hud.ActualWidth, hud.ActualHeight) : _viewModel.RecordingAreaPoints.Rect;
            _screenDrawHud.ShowBeside(anchor, _settings.IsScreenDrawHudFlipped);
        }

        /// <summary>
        /// Assumes ShowScreenDrawWindow has run at least once, since the window is created there.
        /// </summary>
        private void HideScreenDrawWindow()
        {
            var window = _screenDrawWindow.GetWindow(); // Get the window itself

            ((Canvas)window.Content).Background = Brushes.Transparent; // Makes the window ignores mouse input at the start of the fade
            window.IsHitTestVisible = false; // Stops intercepting mouse/keyboard inputs

            _screenDrawWindowCTS = _faderHelper.StartFadeWithoutDelay(window); // Fade it off the screen and don't remove it since we'll be reusing it for the next session
            _screenDrawHud?.Hide();
        }

        public void ShowCursorHighlight()
        {
            var cursorHighlight = CursorHighlight.GetCursorHighlight();
            cursorHighlight.HighlightColor =
                _settings.CursorHighlightColor;
            cursorHighlight.RecordingArea = _viewModel.RecordingAreaPoints;
            cursorHighlight.Show();
        }

        public void ChangeTool(ScreenDrawTool screenDrawTool)
        {
            RegistryConfig.SetValue(IntItem.ScreenDrawTool, (int)screenDrawTool);
            _viewModel.ScreenDrawTool = screenDrawTool;
        }

        /// <summary>
        /// Choosing the step tool by hotkey restarts the numbering; picking it from the UI keeps
        /// the current number.
        /// </summary>
        public void ChangeToolHotkey(ScreenDrawTool screenDrawTool)
        {
            if (screenDrawTool == ScreenDrawTool.Step)
            {
                _viewModel.NextScreenDrawStepValue = 1;
            }

            ChangeTool(screenDrawTool);
        }

        public void SetScreenDrawColor(Color screenDrawColor)
        {
            int idx = _viewModel.ScreenDrawAvailableColors.IndexOf(screenDrawColor);

            // Unknown colours are stored as index Count, one past the end; on load
            // SetScreenDrawColorIndex maps that to the last colour.
            if (idx < 0)
            {
                idx = _viewModel.ScreenDrawAvailableColors.Count();
            }

            RegistryConfig.SetValue(IntItem.ScreenDrawColorIndex, idx);
            _viewModel.ScreenDrawColor = screenDrawColor;
        }

        public void ToggleHighlightCursor()
        {
            _viewModel.HighlightCursor = !_viewModel.HighlightCursor;
            // Turning highlighting on forces the cursor into the recording; turning it off never
            // clears IncludeCursor.
            _viewModel.IncludeCursor = _viewModel.IncludeCursor || _viewModel.HighlightCursor;
            _tracker.TrackCursorHighlightToggle(_viewModel.HighlightCursor);

            // Highlighting is suppressed while drawing is active because ShowScreenDrawWindow
            // closes it.
            if (_viewModel.HighlightCursor && !_viewModel.IsScreenDrawActive)
            {
                ShowCursorHighlight();
            }
            else
            {
                CursorHighlight.GetCursorHighlight()?.Close();
            }
        }

        public void ToggleAnimateClicks()
        {
            _viewModel.AnimateClicks = !_viewModel.AnimateClicks;
            // As with highlighting, enabling click animation also includes the cursor, and
            // disabling leaves it on.
            _viewModel.IncludeCursor = _viewModel.IncludeCursor || _viewModel.AnimateClicks;
            _tracker.TrackCursorAnimationToggle(_viewModel.AnimateClicks);

            if (_viewModel.AnimateClicks && !_viewModel.IsScreenDrawActive)
            {
                _clickEffects.Start();
            }
            else
            {
                _clickEffects.Stop();
            }
        }

        private void SetScreenDrawColorIndex(int idx)
        {
            // Red is used only when no theme colours exist; out-of-range saved indexes fall back
            // to the last colour.
            var color = Colors.Red; // Default

            if (_viewModel.ScreenDrawAvailableColors?.Any() == true)
            {
                if (idx >= 0 && idx < _viewModel.ScreenDrawAvailableColors.Count())
                {
                    color = _viewModel.ScreenDrawAvailableColors[idx];
                }
                else
                {
                    color = _viewModel.ScreenDrawAvailableColors.LastOrDefault();
                }
            }

            _viewModel.ScreenDrawColor = color;
        }
    }
}
