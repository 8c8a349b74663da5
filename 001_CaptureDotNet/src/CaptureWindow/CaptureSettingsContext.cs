/*
 * Defines an attached WPF property, read and written through the static Get/Set pair, whose value
 * flows from an element down to its descendants by property inheritance, with each change routed
 * to a callback.
 */
using System.Windows;

namespace CaptureDotNet.CaptureWindow
{
    public sealed class CaptureSettingsContext
    {
        /// <summary>
        /// Any value may be attached because the type is object and the default is null; the
        /// Inherits flag makes descendants without their own value report the nearest ancestor's.
        /// </summary>
        public static readonly DependencyProperty CaptureSettingsContextProperty =
            DependencyProperty.RegisterAttached(
                "CaptureSettingsContext",
                typeof(object),
                typeof(CaptureSettingsContext),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits, OnCaptureSettingsContextChanged));

        public static object GetCaptureSettingsContext(DependencyObject target)
        {
            return target.GetValue(CaptureSettingsContextProperty);
        }

        public static void SetCaptureSettingsContext(DependencyObject target, object value)
        {
            target.SetValue(CaptureSettingsContextProperty, value);
        }

        /// <summary>
        /// Unpacks the event args into the old and new values and forwards them to the overload
        /// below.
        /// </summary>
        private static void OnCaptureSettingsContextChanged(DependencyObject dObj, DependencyPropertyChangedEventArgs e)
        {
            OnCaptureSettingsContextChanged(dObj, e.OldValue, e.NewValue);
        }

        private static void OnCaptureSettingsContextChanged(DependencyObject dObj, object oldValue, object newValue)
        {
        }
    }
}
