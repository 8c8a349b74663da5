using System;
using System.Globalization;
using System.Windows.Data;

namespace CaptureDotNet.Converters
{
    /// <summary>
    /// Converts a value.
    /// </summary>
    internal sealed class VolumeLevelPercentInvertConverter : IValueConverter
    {
        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static VolumeLevelPercentInvertConverter Instance { get; } = new VolumeLevelPercentInvertConverter();

        /// <summary>
        /// Initializes a new instance of the <see cref="VolumeLevelPercentInvertConverter" /> class.
        /// </summary>
        private VolumeLevelPercentInvertConverter()
        {
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="currentValueAsObject">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="maxValueAsObject">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object currentValueAsObject, Type targetType, object maxValueAsObject, CultureInfo culture)
        {
            // Null converts to 0 and gives 100. The parameter is ignored.
            double currentValue = System.Convert.ToDouble(currentValueAsObject);
            // Mirrors a 0–100 level, so 30 gives 70 and 100 gives 0. Values outside that range are
            // not clamped: 120 gives -20.
            return 100 - currentValue;
        }

        /// <summary>
        /// Converts back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>Nothing.</returns>
        /// <exception cref="System.NotSupportedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only. A two-way binding here would throw.
            throw new NotSupportedException();
        }
    }
}
