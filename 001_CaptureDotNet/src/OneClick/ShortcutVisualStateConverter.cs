using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Input;
using SnagitCommonDotNet.Utilities;

namespace CaptureDotNet.OneClick
{
    /// <summary>
    /// The shortcut visual state converter.
    /// </summary>
    [SuppressMessage("StyleCopPlus.StyleCopPlusRules", "SP0100:AdvancedNamingRules", Justification = "ViewModel is fine")]
    public class ShortcutVisualStateConverter : IMultiValueConverter
    {
        /// <summary>
        /// The convert.
        /// </summary>
        /// <param name="values">
        /// The values.
        /// </param>
        /// <param name="targetType">
        /// The target type.
        /// </param>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        /// <param name="culture">
        /// The culture.
        /// </param>
        /// <returns>
        /// The convert result.
        /// </returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Expects the hotkey state first and the key second. Fewer values yield an empty state
            // name.
            if (values.Length < 2)
            {
                return string.Empty;
            }

            // A value of any other type, such as an unset binding value, falls back to Dormant or
            // Key.None.
            var state = values[0] is HotKeyStateEnum ? (HotKeyStateEnum)values[0] : default(HotKeyStateEnum);
            var key = values[1] is Key ? (Key)values[1] : default(Key);
            var result = string.Empty;

            switch (state)
            {
                case HotKeyStateEnum.Dormant:
                case HotKeyStateEnum.Waiting:
                case HotKeyStateEnum.Assigning:
                case HotKeyStateEnum.Canceling:
                case HotKeyStateEnum.Deleting:
                    // The results are visual state names. In these states the name only reflects
                    // whether a key is assigned.
                    result = key == default(Key) ? "HotKeyNotDefined" : "HotKeyDefined";
                    break;
                case HotKeyStateEnum.Pending:
                    result = "HotKeyPending";
                    break;
                case HotKeyStateEnum.WaitAnother:
                    result = "HotKeyRedefine";
                    break;
            }

            return result;
        }

        /// <summary>
        /// The convert back.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="targetTypes">
        /// The target types.
        /// </param>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        /// <param name="culture">
        /// The culture.
        /// </param>
        /// <returns>
        /// The convert back result.
        /// </returns>
        /// <exception cref="NotSupportedException">
        /// </exception>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // The conversion is one-way only.
            throw new NotSupportedException();
        }
    }
}
