/*
 * One-way converter that hides the target when a bound number is below 21 and otherwise shows it.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CaptureDotNet.Controls
{
  public class ScrollBarWidthHeightToVisibilityConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      Visibility returnValue = Visibility.Visible;

      double scrollbarPosition;
      // Null input, or input whose string form does not parse as a double, stays Visible. For
      // example, 20.5 gives Hidden and 21 gives Visible. Hidden still reserves layout space.
      if (value != null && double.TryParse(value.ToString(), out scrollbarPosition))
      {
        if (scrollbarPosition < 21)
        {
          returnValue = Visibility.Hidden;
        }
      }

      return returnValue;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
