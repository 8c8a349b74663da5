/*
 * Makes a CursorHighlight window follow the mouse pointer. On attach it hides the window and
 * starts a 20 ms timer at Send priority. Each tick centres the window on the pointer with
 * SetWindowPos, then shows the window if the pointer is inside RecordingArea and hides it
 * otherwise. The timer stops when the window unloads or the behavior detaches.
 */
using System.Windows;
using Microsoft.Xaml.Behaviors;
using System.Windows.Threading;
using System;
using System.Windows.Interop;
using ObsaDex.Win32;
using System.Windows.Media;
using System.Windows.Forms;
using CaptureDotNet.Utils;

namespace CaptureDotNet.RecorderUI.ScreenDraw
{
    class CursorHighlightBehavior : Behavior<CursorHighlight>
    {
        private PresentationSource _source;
        private DispatcherTimer _timer;

        protected override void OnAttached()
        {
            // Starts invisible; this behavior raises opacity only when a tick finds the pointer
            // inside RecordingArea.
            AssociatedObject.Opacity = 0;
            // Unloaded also runs OnDetaching, so the timer stops even when the behavior is never
            // detached explicitly.
            AssociatedObject.Unloaded += (s, a) => OnDetaching();

            //Update Highlight window position
            _timer = new DispatcherTimer(DispatcherPriority.Send)
            {
                Interval = TimeSpan.FromMilliseconds(20)
            };
            _timer.Tick += TimerTick;
            _timer.Start();
        }

        protected override void OnDetaching()
        {
            _timer.Tick -= TimerTick;
            _timer.Stop();
        }

        private void TimerTick(object sender, EventArgs e)
        {
            var scaleFactor = 1.0;
            // The source is cached once found; before the window is shown it can be null, and the
            // scale then stays at 1.0.
            _source = _source ?? PresentationSource.FromVisual(AssociatedObject);
            // M11 is the horizontal DPI scale, for example 1.5 at 144 DPI. It converts ActualWidth
            // and ActualHeight from device-independent units to the pixel units of
            // Control.MousePosition.
            if (_source != null)
                scaleFactor = _source?.CompositionTarget?.TransformToDevice.M11 ?? 1.0;

            var pointerPosition = Control.MousePosition;

            // Example: with the pointer at (900, 600), a 100x100 window and a scale of 1.5, the
            // top-left corner is (900-75, 600-75) = (825, 525). NOSIZE ignores the zero width and
            // height, and NOACTIVATE keeps focus where it was.
            User32.SetWindowPos(new WindowInteropHelper(AssociatedObject).Handle,
                             SetWindowPosInsertAfter.HwndTop,
                             Convert.ToInt32(pointerPosition.X - (scaleFactor * AssociatedObject.ActualWidth / 2)),
                             Convert.ToInt32(pointerPosition.Y - (scaleFactor * AssociatedObject.ActualHeight / 2)),
                             0, 0, SetWindowPosFlags.NOSIZE | SetWindowPosFlags.NOACTIVATE);

            // Hide cursor highlight if the pointer is outside the recording area
            if (AssociatedObject.RecordingArea == null) return;

            var recordingRect = AssociatedObject.RecordingArea.Rect;
            // Converted to pixels so the rectangle is in the same units as the pointer position it
            // is tested against.
            ScaleUI.ConvertPointsToPixels(ref recordingRect);
            AssociatedObject.Opacity = recordingRect.Contains(pointerPosition.X, pointerPosition.Y) ? 1 : 0;
        }
    }
}
