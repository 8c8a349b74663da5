namespace CaptureDotNet.Converters
{
    using System;
    using System.Windows.Data;

    /// <summary>
    /// Convert bool param to logical inverse
    /// </summary>
    public class NotBoolConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Convert property value
        /// </summary>
        /// <param name="value">Value to convert</param>
        /// <param name="targetType">Control property type</param>
        /// <param name="parameter">not used</param>
        /// <param name="culture">not used</param>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A non-bool or null value throws from the cast.
            return !((bool)value);
        }

        /// <summary>
        /// Convert property back in its original value
        /// </summary>
        /// <param name="value">Value to convert</param>
        /// <param name="targetType">Control property type</param>
        /// <param name="parameter">not used</param>
        /// <param name="culture">not used</param>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The inverse is its own inverse, so TwoWay bindings work.
            return !((bool)value);
        }
        #endregion
    }
}
