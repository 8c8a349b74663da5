using System;
using System.Globalization;
using System.Windows.Data;

namespace CaptureDotNet.Converters
{
    /// <summary>
    /// A value converter that maps a webcam placement to the string used when
    /// describing it in the accessibility information.
    /// </summary>
    internal sealed class WebcamPlacementToStringConverter : IValueConverter
    {
        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static WebcamPlacementToStringConverter Instance { get; } = new WebcamPlacementToStringConverter();

        /// <summary>
        /// Initializes a new instance of the <see cref="WebcamPlacementToStringConverter" /> class.
        /// </summary>
        private WebcamPlacementToStringConverter()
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
        /// <returns>The name. If not a recognized type, we'll return null.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Accepts a WebcamPlacement or a RecorderUI.PipPlacement. Null or any other type
            // returns null before the cast below is reached.
            if ((!(value is WebcamPlacement)) && (!(value is global::RecorderUI.PipPlacement)))
            {
                return null;
            }

            WebcamPlacement placement = (WebcamPlacement)value;
            switch (placement)
            {
                case WebcamPlacement.Fullscreen:
                    return SnagitCommonDotNetRes.Resources.Fullscreen;

                case WebcamPlacement.BottomLeft:
                    return SnagitCommonDotNetRes.Resources.BottomLeft;

                case WebcamPlacement.BottomRight:
                    return SnagitCommonDotNetRes.Resources.BottomRight;

                case WebcamPlacement.TopLeft:
                    return SnagitCommonDotNetRes.Resources.TopLeft;

                case WebcamPlacement.TopRight:
                    return SnagitCommonDotNetRes.Resources.TopRight;

                // Placements without a label give null, so no accessibility text is set for them.
                default:
                    return null;
            }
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
            // One-way only. A two-way binding here would throw.
            throw new NotImplementedException();
        }

        #endregion
    }
}
