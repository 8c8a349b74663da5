namespace CaptureDotNet.Converters
{
    using System;
    using System.Linq;
    using System.Windows.Data;

    /// <summary>
    /// Converter used to apply an "and" boolean expression from 1-n bound values 
    /// </summary>
    public class BoolAndConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        /// <summary>
        /// Convert 2-n 'and' bound boolean values to a single boolean values
        /// </summary>
        /// <param name="values">Incoming boolean values</param>
        /// <param name="targetType">not used</param>
        /// <param name="parameter">not used</param>
        /// <param name="culture">not used</param>
        /// <returns></returns>
        /// <exception cref="System.InvalidOperationException">Thrown if value passed in is not a boolean</exception>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Empty input gives true, which is the identity for AND.
            bool result = true;
            // Every value is checked rather than stopping at the first false, so a non-bool
            // anywhere throws.
            foreach(object value in values)
            {
                bool valueAsBool;

                // DependencyProperty.UnsetValue is not a bool, so it throws while a binding is
                // still unresolved.
                if(value is bool)
                    valueAsBool = (bool)value;
                else
                    throw new InvalidOperationException("The value must be a boolean");

                result &= valueAsBool;
            }

            return result;
        }

        /// <summary>
        /// Multivalue Conversion
        /// </summary>
        /// <param name="value">not used</param>
        /// <param name="targetTypes">not used</param>
        /// <param name="parameter">not used</param>
        /// <param name="culture">not used</param>
        /// <exception cref="System.NotImplementedException"></exception>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // The message is there because TwoWay bindings call ConvertBack.
            throw new NotImplementedException("Check to see if your bindings are defaulting to TwoWay");
        }
        #endregion
    }
}
