/*
 * Turns a hotkey's display text into tooltip text for WPF bindings. A null or empty string gives
 * the empty-hotkey resource; otherwise the text is inserted into the hotkey tooltip format.
 * Converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Res = SnagitCommonDotNetRes.Resources;

namespace CaptureDotNet
{
    public class HotkeyToToolTipTextConverter : IValueConverter
    {
        #region Methods

        public object Convert(object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            // A non-string value makes this cast throw, while null passes through to the empty
            // check.
            var hotkeyText = (string)value;
            if (string.IsNullOrEmpty(hotkeyText))
            {
                return Res.HotkeyToolTipEmpty;
            }

            return string.Format(Res.HotkeyToolTip, hotkeyText);
        }

        public object ConvertBack(object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
