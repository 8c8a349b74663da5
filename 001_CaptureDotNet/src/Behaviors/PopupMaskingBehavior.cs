/*
 * Each time the attached popup opens, finds the popup's native window from its child's
 * presentation source. If EnableMasking is true (the default), it sets that window's display
 * affinity to the exclude-from-capture mode. The result of the native call is discarded.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using Microsoft.Xaml.Behaviors;

using CaptureDotNet.Utils;

namespace CaptureDotNet.Behaviors
{
    public class PopupMaskingBehavior : Behavior<Popup>
    {
        public static readonly DependencyProperty EnableMaskingProperty =
            DependencyProperty.Register(
                nameof(EnableMasking), 
                typeof(bool), 
                typeof(PopupMaskingBehavior),
                new PropertyMetadata(true)
            );

        public bool EnableMasking
        {
            get => (bool)GetValue(EnableMaskingProperty);
            set => SetValue(EnableMaskingProperty, value);
        }

        protected override void OnAttached()
        {
            AssociatedObject.Opened += (object sender, System.EventArgs args) =>
            {
                _ = BeginMasking();
            };
        }

        private bool BeginMasking()
        {
            // The popup content lives in its own window, so the handle comes from the child's
            // source rather than from the Popup itself. The source is null when the child is not
            // connected to one.
            var hwndSource = (HwndSource)PresentationSource.FromVisual(AssociatedObject.Child);

            if (!EnableMasking || hwndSource == null)
            {
                return false;
            }

            return NativeMethods.SetWindowDisplayAffinity(hwndSource.Handle, NativeMethods.WDA_EXCLUDEFROMCAPTURE);
        }
    }
}
