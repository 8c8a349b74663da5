/*
 * A one-way WPF value converter that turns a Color into a contrasting color by calling
 * ContrastColor.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

using SnagitCommonDotNet.Utilities;

namespace CaptureDotNet.RecorderUI.ScreenDraw
{
    public class ContrastingColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Color)
            {
                var inputColor = (Color)value;
                return ContrastColor.GetContrastingColor(inputColor);
            }
            // Input that is not a Color yields UnsetValue, so the binding uses its fallback or
            // default value instead of failing.
            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Throws because the conversion has no reverse.
            throw new NotSupportedException();
        }
    }
}
