using System;
using System.Globalization;
using System.Windows.Data;

namespace CaptureDotNet.Converters
{
  /// <summary>
  /// Rounds a double to an integer for display.
  /// </summary>
  public class TruncateDoubleConverter : IValueConverter
  {
    //truncated value for UI display 
    public object Convert(object currentValueAsObject, Type targetType, object maxValueAsObject, CultureInfo culture)
    {
      // Null converts to 0. Text that is not numeric throws here.
      double currentValue = System.Convert.ToDouble(currentValueAsObject);
      // Non-finite values are rejected, because Convert.ToInt32 cannot represent them.
      if (Double.IsNaN(currentValue) || Double.IsInfinity(currentValue) || Double.IsNegativeInfinity(currentValue))
      {
        throw new NotFiniteNumberException();
      }
      // Halves round to even: 2.5 gives 2 and 3.5 gives 4. Values outside the Int32 range throw
      // OverflowException.
      return System.Convert.ToInt32(currentValue);
    }

    //parses the value back to a double, NaN when it is not a number.
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      double returnValue;
      // Parsed with the current culture, not with the culture argument. Failure yields NaN instead
      // of throwing.
      if(Double.TryParse(System.Convert.ToString(value), out returnValue))
      {
        return returnValue;
      }
      return Double.NaN;
    }
  }
}
