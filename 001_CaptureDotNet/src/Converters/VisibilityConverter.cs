using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CaptureDotNet.Converters
{
    /// <summary>
    /// Converts a value.
    /// </summary>
    public class VisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisibilityConverter"/> class.
        /// </summary>
        public VisibilityConverter()
        {
            Debug = false;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [debug].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [debug]; otherwise, <c>false</c>.
        /// </value>
        public bool Debug { get; set; }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="currentValueAsObject">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="invertBoolAsString">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object currentValueAsObject, Type targetType, object invertBoolAsString, CultureInfo culture)
        {
            // Only a string that parses as true (any letter case, such as "True") inverts the
            // result. Null or any other text leaves invert false, because TryParse yields false on
            // failure. A parameter that is not a string makes the cast throw.
            bool invert = false;
            if (invertBoolAsString != null)
            {
                Boolean.TryParse((string)invertBoolAsString, out invert);
            }

            if (!invert)
            {
                // Collapsed, not Hidden, so a hidden element takes no layout space. The bound
                // value must be a bool, and a null value throws.
                return ((bool)currentValueAsObject) ? Visibility.Visible : Visibility.Collapsed;
            }
            // Inverted mapping: true hides the element and false shows it.
            return ((bool)currentValueAsObject) ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Converts back.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">Not Used.</param>
        /// <param name="parameter">Not Used.</param>
        /// <param name="culture">Not Used.</param>
        /// <returns>Nothing right now.</returns>
        /// <exception cref="System.NotSupportedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
