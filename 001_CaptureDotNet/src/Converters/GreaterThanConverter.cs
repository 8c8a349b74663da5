namespace CaptureDotNet.Converters
{
    using System;
    using System.Windows.Data;

    /// <summary>
    /// Converts two numbers into a Boolean value indicating the first is greater than the second.
    /// </summary>
    public class GreaterThanConverter : IValueConverter
    {
        /// <summary>
        /// Convert property value
        /// </summary>
        /// <param name="currentValueAsObject">Number whose value is to be converted.</param>
        /// <param name="targetType">Control property type</param>
        /// <param name="maxValueAsObject">Maximum value (optional)</param>
        /// <param name="culture">not used</param>
        /// <returns>true if the currentValueAsObject is greater than maxValue.</returns>
        public object Convert(object currentValueAsObject, Type targetType, object maxValueAsObject, System.Globalization.CultureInfo culture)
        {
            // A failed parse leaves 0, so null or text that is not a number compares as 0.
            double currentValue;
            double.TryParse(System.Convert.ToString(currentValueAsObject), out currentValue);

            double maxValue;
            // With no parameter the maximum is 0, so the result is whether the value is positive.
            double.TryParse(System.Convert.ToString(maxValueAsObject), out maxValue);

            // Parsing uses the current culture, so a string like "1,5" depends on the locale.
            return currentValue > maxValue;
        }

        /// <summary>
        /// Convert property back - Not supported
        /// </summary>
        /// <param name="value">Value to convert</param>
        /// <param name="targetType">Control property type</param>
        /// <param name="parameter">not used</param>
        /// <param name="culture">not used</param>
        /// <returns>Nothing</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
