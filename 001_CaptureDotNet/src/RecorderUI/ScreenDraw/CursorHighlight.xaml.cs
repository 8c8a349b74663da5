/*
 * A click-through window kept as a single shared instance. GetCursorHighlight creates the window
 * on first use and returns that same window until it closes; the next call then builds a fresh
 * one. HighlightColor, yellow by default, and RecordingArea are dependency properties.
 * CursorHighlightBehavior targets this window type and reads RecordingArea to decide whether the
 * highlight is visible. On Loaded, the window gains WS_EX_TRANSPARENT so clicks reach the windows
 * under it.
 */
using System.Windows;
using System.Windows.Interop;

using CaptureDotNet.Utils;

using WPFCommonControls.ViewModels;

using System.Windows.Media;

namespace CaptureDotNet.RecorderUI.ScreenDraw
{
    public partial class CursorHighlight : Window
    {
        /// <summary>
        /// Holds the live instance and is set back to null when that window closes, so a closed
        /// window is never returned.
        /// </summary>
        static CursorHighlight _activeHighlight = null;

        public static readonly DependencyProperty HighlightColorProperty =
            DependencyProperty.Register("HighlightColor", typeof(System.Windows.Media.Color), typeof(CursorHighlight), 
            new FrameworkPropertyMetadata(System.Windows.Media.Colors.Yellow));
        /// <summary>
        /// Null by default; while it is null the behavior skips its visibility check.
        /// </summary>
        public static readonly DependencyProperty RecordingAreaProperty =
            DependencyProperty.Register("RecordingArea", typeof(RectangleViewModel), typeof(CursorHighlight), 
            new FrameworkPropertyMetadata(null));

        public System.Windows.Media.Color HighlightColor
        {
            get { return (System.Windows.Media.Color)GetValue(HighlightColorProperty); }
            set { SetValue(HighlightColorProperty, value); }
        }
        public RectangleViewModel RecordingArea
        {
            get { return (RectangleViewModel)GetValue(RecordingAreaProperty); }
            set { SetValue(RecordingAreaProperty, value); }
        }

        /// <summary>
        /// Static accessor to return current active instance of cursor highlight or new instance
        /// </summary>
        public static CursorHighlight GetCursorHighlight()
        {
            if (_activeHighlight == null)
            {
                _activeHighlight = new CursorHighlight();
                // Clearing the field on Closed matters because a closed WPF window cannot be shown
                // again, so the next caller needs a new instance.
                _activeHighlight.Closed += (sender, args) =>
                {
                    _activeHighlight = null;
                };
            }
            
            return _activeHighlight;
        }

        /// <summary>
        /// Private, so instances come only from GetCursorHighlight.
        /// </summary>
        private CursorHighlight()
        {
            InitializeComponent();
            Loaded += CursorHighlight_Loaded;
        }

        /// <summary>
        /// Set window to be transparent to mouse clicks
        /// </summary>
        private void CursorHighlight_Loaded(object sender, RoutedEventArgs e)
        {
            var hwnd = new WindowInteropHelper(this).Handle;
            var extendedStyle = NativeMethods.GetWindowLong(hwnd, NativeMethods.GWL_EXSTYLE);
            NativeMethods.SetWindowLong(hwnd, NativeMethods.GWL_EXSTYLE, extendedStyle | NativeMethods.WS_EX_TRANSPARENT);
        }
    }
}
