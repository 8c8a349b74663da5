/*
 * Keeps a WPF window centered over a target rectangle. The behavior recenters the window whenever
 * TargetRect changes or the window's size changes. Both paths go through UpdatePosition, which
 * moves the window so its midpoint matches the rectangle's midpoint.
 */
using System.Windows;
using System.Windows.Interactivity;

namespace CaptureDotNet.Behaviors
{
    class CenterWindowBehavior : Behavior<Window>
    {
        public static readonly DependencyProperty TargetRectProperty =
            DependencyProperty.Register("TargetRect", typeof(Rect), typeof(CenterWindowBehavior), new PropertyMetadata(Rect.Empty, new PropertyChangedCallback(OnRectChanged)));

        /// <summary>
        /// Static callback required by the dependency property; the cast yields null for any other
        /// sender, so nothing runs then.
        /// </summary>
        private static void OnRectChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            (sender as CenterWindowBehavior)?.UpdatePosition();
        }

        public Rect TargetRect
        {
            get { return (Rect)GetValue(TargetRectProperty); }
            set { SetValue(TargetRectProperty, value); }
        }

        protected override void OnAttached()
        {
            if (AssociatedObject == null)
            {
                return;
            }
            // Recentering on SizeChanged keeps the window centered after it is resized.
            AssociatedObject.SizeChanged += AssociatedObject_SizeChanged;
        }

        protected override void OnDetaching()
        {
            if (AssociatedObject == null)
            {
                return;
            }
            AssociatedObject.SizeChanged -= AssociatedObject_SizeChanged;
        }

        private void AssociatedObject_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdatePosition();
        }

        private void UpdatePosition()
        {
            // An empty TargetRect (the default value) means there is no target, so the window
            // stays where it is.
            if (AssociatedObject == null ||
                double.IsNaN(AssociatedObject.ActualWidth) ||
                double.IsNaN(AssociatedObject.ActualWidth) ||
                TargetRect.IsEmpty)
            {
                return;
            }
            // Example: a rectangle with Left 100 and Width 400 and a 200-wide window give Left =
            // 100 + 200 - 100 = 200.
            AssociatedObject.Left = TargetRect.Left + (TargetRect.Width / 2.0) -(AssociatedObject.ActualWidth / 2.0);
            AssociatedObject.Top = TargetRect.Top + (TargetRect.Height / 2.0) - (AssociatedObject.ActualHeight / 2.0);
        }
    }
}
