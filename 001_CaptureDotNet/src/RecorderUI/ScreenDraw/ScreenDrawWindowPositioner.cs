using MonitorAware.Models;
using System.Windows;
using Microsoft.Xaml.Behaviors;
using ObsaDex.Win32;
using WPFCommonControls.ExtensionMethods;
using StandardValues = SnagitCommonDotNet.Utilities.StandardValues;

namespace CaptureDotNet.RecorderUI.ScreenDraw
{
    /// <summary>
    /// When the RecordingArea changes, this behavior ensures that the screen draw window
    /// remains covering the entire recording area even after DPI scaling is applied.
    /// </summary>
    class ScreenDrawWindowPositioner : Behavior<Window>
    {
        public static readonly DependencyProperty RecordingAreaProperty = DependencyProperty.Register(
            nameof(RecordingArea), typeof(Rect), typeof(ScreenDrawWindowPositioner), new PropertyMetadata(default(Rect), OnRecordingAreaChanged));

        public Rect RecordingArea
        {
            get { return (Rect)GetValue(RecordingAreaProperty); }
            set { SetValue(RecordingAreaProperty, value); }
        }

        /// <summary>
        /// Each change of the recording area moves and resizes the window straight away.
        /// </summary>
        private static void OnRecordingAreaChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is ScreenDrawWindowPositioner self)
                self.Refresh();
        }

        protected override void OnAttached()
        {
            // Refreshing again on Loaded uses the window's real DPI once it is on a monitor.
            AssociatedObject.Loaded += (_, __) => Refresh();
            base.OnAttached();
            Refresh();
        }

        private void Refresh()
        {
            // An empty or default Rect is skipped, leaving the window where it is.
            if (RecordingArea.Width <= 0 || RecordingArea.Height <= 0)
                return;

            // Need to scale the recording area (which we just got from RecorderUISettings, which only has the recording area in native pixels
            // and not in the current primary DPI) to the current primary monitor's DPI.
            var pixelsRect = RecordingArea;
            ScaleUI.ConvertPointsToPixels(ref pixelsRect);
            // Example: a 144 DPI monitor gives setDpiScale 1.5.
            var setDpiScale = DpiChecker.GetDpiFromRect(pixelsRect).X / StandardValues.StandardDpiX;

            // Now we know how many native pixels the recording area has on its primary monitor, but that area may be on a different
            // monitor than this window is on (WPF will translates the size of the recording area to this window's DPI when we
            // set the size/pos values below), so we need to move/resize this window to cover the recording area later.
            var clientDpiScale = DpiChecker.GetDpiFromVisual(AssociatedObject).X / StandardValues.StandardDpiX / setDpiScale;

            AssociatedObject.MoveWindow(pixelsRect.Left, pixelsRect.Top,
                pixelsRect.Width * clientDpiScale, pixelsRect.Height * clientDpiScale);
        }
    }
}
