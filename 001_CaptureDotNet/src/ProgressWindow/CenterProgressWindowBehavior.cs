/*
 * Centers the attached window over a target rectangle whenever that rectangle or the window's size
 * changes. The TargetRect change callback and the window's SizeChanged handler both lead to
 * UpdatePosition. UpdatePosition converts the rectangle to pixels, scales the window's size by the
 * DPI found for that rectangle, and moves the window so the two centers meet. Attaching subscribes
 * to SizeChanged and detaching unsubscribes.
 */
using System.Windows;
using WPFCommonControls.ExtensionMethods;
using Microsoft.Xaml.Behaviors;
using ObsaDex.Win32;

namespace CaptureDotNet.ProgressWindow
{
    internal sealed class CenterProgressWindowBehavior : Behavior<Window>
    {
        public Rect TargetRect
        {
            get => (Rect) GetValue(TargetRectProperty);
            set => SetValue(TargetRectProperty, value);
        }

        /// <summary>
        /// Runs on every TargetRect change, so setting a new rectangle repositions the window at
        /// once.
        /// </summary>
        private static void OnRectChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            (sender as CenterProgressWindowBehavior)?.UpdatePosition();
        }

        protected override void OnAttached()
        {
            if (AssociatedObject == null)
            {
                return;
            }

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
            // An empty rectangle, which is the property's default, leaves the window where it is.
            if (AssociatedObject == null || double.IsNaN(AssociatedObject.ActualWidth) || double.IsNaN(AssociatedObject.ActualWidth) || TargetRect.IsEmpty)
            {
                return;
            }

            // Rect is a struct, so the pixel conversion works on this local copy and leaves
            // TargetRect in points.
            Rect selectionRectangle = TargetRect;
            ScaleUI.ConvertPointsToPixels(ref selectionRectangle);

            var dpi = MonitorAware.Models.DpiChecker.GetDpiFromRect(selectionRectangle);

            // ActualWidth and ActualHeight are in device-independent units, so they are scaled to
            // pixels. For example, a DPI twice the standard gives a scale of 2, and a 200-wide
            // window then counts as 400 pixels.
            double scale = dpi.X / SnagitCommonDotNet.Utilities.StandardValues.StandardDpiX;
            Size windowSize = new Size(AssociatedObject.ActualWidth *scale, AssociatedObject.ActualHeight *scale);

            // Rectangle center minus half the window size. For example, left 100, width 800 and a
            // 400-pixel window give 100 + 400 - 200 = 300.
            double left = selectionRectangle.Left + selectionRectangle.Width / 2 - windowSize.Width / 2;
            double top = selectionRectangle.Top + selectionRectangle.Height / 2 - windowSize.Height / 2;

            AssociatedObject.MoveWindow(left, top);
        }

        public static readonly DependencyProperty TargetRectProperty = DependencyProperty.Register("TargetRect", typeof (Rect), typeof (CenterProgressWindowBehavior), new PropertyMetadata(Rect.Empty, OnRectChanged));
    }
}
