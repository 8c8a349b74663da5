/*
 * While IsEnabled is true (default false) and the window is loaded, clips the webcam swap window
 * to a rounded rectangle and sets its affinity to exclude it from capture. Both are reapplied on
 * Loaded and on every DPI change. Visibility changes only switch the affinity: exclude while
 * visible, none while hidden. Results of the native calls are discarded.
 */
using System.Windows;
using System.Windows.Interop;
using Microsoft.Xaml.Behaviors;

using CaptureDotNet.Utils;
using CaptureDotNet.RecorderUI.HUD;

namespace CaptureDotNet.Behaviors
{
    #pragma warning disable CA1001
    internal class WebcamSwapWindowMaskingBehavior : Behavior<WebcamSwapWindow>
    #pragma warning restore CA1001
    {
        /// <summary>
        /// The corner radius is in device-independent units and is scaled to pixels in
        /// UpdateRegionMask.
        /// </summary>
        private const int _radius = 15;
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.Register(
                nameof(IsEnabled),
                typeof(bool),
                typeof(WebcamSwapWindowMaskingBehavior),
                new PropertyMetadata(false));

        public bool IsEnabled
        {
            get => (bool)GetValue(IsEnabledProperty);
            set => SetValue(IsEnabledProperty, value);
        }

        protected override void OnAttached()
        {
            AssociatedObject.Loaded += (object sender, RoutedEventArgs args) =>
            {
                _ = BeginMasking();
            };

            AssociatedObject.DpiChanged += (object sender, DpiChangedEventArgs args) =>
            {
                _ = BeginMasking();
            };

            AssociatedObject.IsVisibleChanged += (object sender, DependencyPropertyChangedEventArgs arg) =>
            {
                OnVisibilityChange();
            };
        }

        private void OnVisibilityChange()
        {
            if (!IsEnabled || AssociatedObject == null || !AssociatedObject.IsLoaded)
            {
                return;
            }

            var hwnd = new WindowInteropHelper(AssociatedObject).Handle;
            var mode = AssociatedObject.Visibility == Visibility.Visible ? NativeMethods.WDA_EXCLUDEFROMCAPTURE : NativeMethods.WDA_NONE;
            _ = NativeMethods.SetWindowDisplayAffinity(hwnd, mode);
        }

        private bool BeginMasking()
        {
            if (!IsEnabled || AssociatedObject == null || !AssociatedObject.IsLoaded)
            {
                return false;
            }

            // EnsureHandle creates the native window if it does not exist yet, so the region and
            // affinity always have a handle to apply to.
            var hwnd = new WindowInteropHelper(AssociatedObject).EnsureHandle();
            UpdateRegionMask(hwnd);

            return NativeMethods.SetWindowDisplayAffinity(hwnd, NativeMethods.WDA_EXCLUDEFROMCAPTURE);
        }

        public void UpdateRegionMask(nint hwnd)
        {
            // M11 is the horizontal device scale, falling back to 1 when no presentation source
            // exists. At 150% a 200 by 100 window becomes a 300 by 150 region, and the radius of
            // 15 becomes 22.5.
            var scale = PresentationSource.FromVisual(AssociatedObject)?.CompositionTarget?.TransformToDevice.M11 ?? 1;

            var radius = _radius * scale;
            var actualWidth = AssociatedObject.ActualWidth * scale;
            var actualHeight = AssociatedObject.ActualHeight * scale;
            var region = NativeMethods.CreateRoundRectRgn(0, 0, actualWidth, actualHeight, radius, radius);

            // Passing true asks for the window to be redrawn with the new region.
            NativeMethods.SetWindowRgn(hwnd, region, true);
        }
    }
}
