/*
 * Turns a CancelType value into Visible when it equals the CancelType named by the converter
 * parameter, and into Collapsed otherwise, so each element can show for one cancel reason only.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using ConfirmCancel = CaptureDotNet.RecorderUI.ConfirmCancel;

namespace CaptureDotNet.Converters 
{
    public class CancelTypeToVisiblityConverter : IValueConverter 
    {
        public object Convert(object currentValueAsObject, Type targetType, object targetValueAsString, CultureInfo culture) {
            // A null or unrecognized parameter keeps Cancel as the target, so such elements show
            // only for Cancel.
            var cancelType = ConfirmCancel.CancelType.Cancel;
            if (targetValueAsString != null) {
                switch (targetValueAsString as string) {
                    case "Retry":
                        cancelType = ConfirmCancel.CancelType.Retry;
                        break;
                    case "Cancel":
                        cancelType = ConfirmCancel.CancelType.Cancel;
                        break;
                    case "CameraError":
                        cancelType = ConfirmCancel.CancelType.CameraError;
                        break;
                }
            }
            // The bound value must be a CancelType. Example: the value Retry with parameter
            // "Retry" gives Visible, and with parameter "Cancel" gives Collapsed.
            return ((ConfirmCancel.CancelType)currentValueAsObject) == cancelType ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            // One-way only: converting back always throws.
            throw new NotSupportedException();
        }
    }
}
