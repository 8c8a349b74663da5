using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Input;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNetRes;

namespace CaptureDotNet.Converters
{
    /// <summary>
    /// Converter for the keyboard shortcut tooltip
    /// </summary>
    internal sealed class HotkeyAccessibilityTextConverter : IMultiValueConverter
    {
        /// <summary>
        /// Converts two values into a single value. In this case generates the keyboard shortcut string used on the accessibility label.
        /// </summary>
        /// <param name="values">Two values, the first is a Key and the second is a KeyModifier.</param>
        /// <param name="targetType">Not used.</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">Not used.</param>
        /// <returns>The most current keyboard shortcut.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            Key key;
            ModifierKeys modifier;

            // The binding must supply exactly two values, the Key first and the ModifierKeys
            // second. Any other count, order or type gives an empty string, including unset values
            // while the binding is still being resolved.
            if (values != null && values.Length == 2)
            {
                object tempValue = values[0];

                if (tempValue is Key)
                {
                    key = (Key)tempValue;
                    tempValue = values[1];

                    if (tempValue is ModifierKeys)
                    {
                        modifier = (ModifierKeys)tempValue;
                    }
                    else
                    {
                        return String.Empty;
                    }
                }
                else
                {
                    return String.Empty;
                }
            }
            else
            {
                return String.Empty;
            }

            // Key.None means no shortcut is assigned, so the modifier is ignored and the "empty"
            // tooltip text is used.
            if (key == Key.None)
            {
                return Resources.HotkeyToolTipEmpty;
            }
            string keyboardString = ShortcutHelper.KeystrokeToString(key, modifier);
            // The formatted keystroke fills the resource's placeholder. For example, Ctrl with P
            // is passed in as a single keystroke string.
            return String.Format(Resources.HotkeyToolTip, keyboardString);
        }

        /// <summary>
        /// Converts a string back into two values, one Key and one KeyModifier.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetTypes">Target types.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The Key and the KeyModifier.</returns>
        /// <exception cref="System.NotImplementedException">Not implemented.</exception>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // One-way only. A two-way binding here would throw.
            throw new NotImplementedException();
        }
    }
}
