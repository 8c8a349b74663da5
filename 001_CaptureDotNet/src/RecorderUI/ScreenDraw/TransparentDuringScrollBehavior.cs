using Microsoft.Xaml.Behaviors;
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace CaptureDotNet.RecorderUI.ScreenDraw
{
    /// <summary>
    /// This is a performance stopgap between regular text annotations that didn't fade as long as there was at
    /// least 1 mouse move anywhere (MouseMove events were the only thing causing the fade timer to be tiggered) and
    /// text annotations that completely disappeared while the mouse sat still but also cleared when the mouse moved.
    /// This spawns a timer on mouse wheel events then really does seem to work nicely.
    /// </summary>
    internal class TransparentDuringScrollBehavior : Behavior<Canvas>
    {
        protected override void OnAttached()
        {
            AssociatedObject.PreviewMouseWheel += OnMouseWheel;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewMouseWheel -= OnMouseWheel;
        }

        /// <summary>
        /// Letting wheel events fall through for 500 ms allows scrolling the content underneath
        /// without leaving drawing mode.
        /// </summary>
        private void OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // An already transparent background means a pause is running or drawing is off;
            // leaving it stops the saved brush being overwritten with Transparent.
            if (AssociatedObject.Background == Brushes.Transparent)
                return;

            Brush oldBrush = AssociatedObject.Background;
            AssociatedObject.Background = Brushes.Transparent;
            AssociatedObject.IsHitTestVisible = false;
            // A new one-shot timer is made per wheel event; it restores the previous brush and hit
            // testing.
            var timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(500);
            timer.Tick += (s, a) =>
            {
                AssociatedObject.Background = oldBrush;
                AssociatedObject.IsHitTestVisible = true;
                timer.Stop();
            };
            timer.Start();
        }
    }
}
