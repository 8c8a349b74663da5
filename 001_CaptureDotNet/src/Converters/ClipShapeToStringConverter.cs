using System;
using System.Globalization;
using System.Windows.Data;

namespace CaptureDotNet.Converters
{
    /// <summary>
    /// A value converter that does clip shape to a string.  Used for accessibility information.
    /// </summary>
    internal sealed class ClipShapeToStringConverter : IValueConverter
    {
        /// <summary>
        /// The singleton instance.
        /// </summary>
        public static ClipShapeToStringConverter Instance = new ClipShapeToStringConverter();

        /// <summary>
        /// Initializes a new instance of the <see cref="ClipShapeToStringConverter" /> class.
        /// </summary>
        private ClipShapeToStringConverter()
        {
        }

        #region IValueConverter Members

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The shape.  Returns null if it can not map.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value becomes an empty nullable, and the method returns null. A boxed value
            // of any type other than PreviewClipShape makes the cast throw.
            PreviewClipShape? clipShape = (PreviewClipShape?)value;

            if (clipShape.HasValue)
            {
                switch (clipShape.Value)
                {
                    case PreviewClipShape.Square:
                        return SnagitCommonDotNetRes.Resources.PipShapeSquare;

                    case PreviewClipShape.Circle:
                        return SnagitCommonDotNetRes.Resources.PipShapeCircle;

                    case PreviewClipShape.Rectangle:
                        return SnagitCommonDotNetRes.Resources.PipShapeRectangle;

                    case PreviewClipShape.RoundedRectangle:
                        return SnagitCommonDotNetRes.Resources.PipShapeRoundedRectangle;

                    case PreviewClipShape.RoundedSquare:
                        return SnagitCommonDotNetRes.Resources.PipShapeRoundedSquare;

                    // Shape values with no label fall through to null, so the accessibility text
                    // is left unset rather than wrong.
                    default:
                        return null;
                }
            }

            return null;
        }

        /// <summary>
        /// Converts back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The conversion.</returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only. Any binding that writes back through this converter throws.
            throw new NotImplementedException();
        }

        #endregion
    }
}
