using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace CaptureDotNet.Converters
{
    /// <summary>
    /// Converts a value.
    /// </summary>
    internal class SeparatorColorConverter : IValueConverter
    {
        /// <summary>
        /// Gets or sets the true brush.
        /// </summary>
        /// <value>
        /// The true brush.
        /// </value>
        public Brush TrueBrush { get; set; }

        /// <summary>
        /// Gets or sets the false brush.
        /// </summary>
        /// <value>
        /// The false brush.
        /// </value>
        public Brush FalseBrush { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SeparatorColorConverter"/> class.
        /// </summary>
        public SeparatorColorConverter()
        {
            // These are the default colours. Brushes set from XAML replace them, because property
            // setters run after the constructor.
            TrueBrush = (Brush)new BrushConverter().ConvertFrom("#436B00");
            FalseBrush = (Brush)new BrushConverter().ConvertFrom("#4a555e");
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
            // The bound value must be a bool. A null or a value of any other type makes the cast
            // throw. The converter parameter is ignored.
            bool showSeparator = (bool)currentValueAsObject;

            if (showSeparator)
            {
                // True selects TrueBrush and false selects FalseBrush, with no third state for
                // unset values.
                return TrueBrush;
            }

            return FalseBrush;
        }

        /// <summary>
        /// Converts back.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">Not Used.</param>
        /// <param name="parameter">Not Used.</param>
        /// <param name="culture">Not Used.</param>
        /// <returns>Nothing right now.</returns>
        /// <exception cref="NotSupportedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only. A brush cannot be mapped back to a flag.
            throw new NotSupportedException();
        }
    }
}
