using System;
using System.Globalization;
using System.Windows.Data;

namespace CaptureDotNet.Converters
{
    /// <summary>
    /// Converts a value.
    /// </summary>
    public class PresetNameTextboxSizeConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="param">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object param, CultureInfo culture)
        {
            double textBoxSize = System.Convert.ToDouble(value);

            // 5px - correction for textbox length 
            if (Double.IsNaN(textBoxSize) || Double.IsInfinity(textBoxSize) || Double.IsNegativeInfinity(textBoxSize) || (textBoxSize <= 5))
            {
                return 0.0;
            }

            return textBoxSize - 5;
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only. This converter cannot compute a size back from the text box.
            throw new NotImplementedException();
        }
    }
}
