/*
 * Inverts visibility in both directions, so the same converter can serve two-way bindings.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CaptureDotNet.Converters
{
  /// <summary>
  /// Turns Visible into Collapsed and any other visibility into Visible.
  /// </summary>
  public class NotVisibilityConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // The unboxing cast throws if value is null or not a Visibility.
      return SwitchVisibility((Visibility)value);
    }
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return SwitchVisibility((Visibility)value);
    }

    private Visibility SwitchVisibility(Visibility visibility)
    {
      switch (visibility)
      {
        case Visibility.Visible:
          return Visibility.Collapsed;

        // Hidden also maps to Visible, so a round trip does not restore it: Hidden gives Visible,
        // which converts back to Collapsed.
        default:
          return Visibility.Visible;
      }

    }
  }
}
