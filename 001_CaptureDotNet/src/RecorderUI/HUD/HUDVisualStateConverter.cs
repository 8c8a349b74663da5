/*
 * Maps a RecorderHUDState to one of three visual-state names for one-way WPF binding. Ready,
 * paused and countdown share the "ReadyToRecord" name. Any input that is not a RecorderHUDState,
 * and any state without a case, falls back to "Selection".
 */
using System;
using System.Globalization;
using System.Windows.Data;
using CaptureDotNet.RecorderUI;

namespace CaptureDotNet.RecorderUI.HUD
{
    public class HUDVisualStateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is RecorderHUDState state)
            {
                switch (state)
                {
                    case RecorderHUDState.Selection:
                        return "Selection";
                    case RecorderHUDState.Recording:
                        return "Recording";
                    case RecorderHUDState.ReadyToRecord:
                    // Paused and Countdown fall through to the same result as ReadyToRecord, so
                    // those three states look alike in the HUD.
                    case RecorderHUDState.Paused:
                    case RecorderHUDState.Countdown:
                        return "ReadyToRecord";
                }
            }

            return "Selection"; // Default to selection
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only source-to-target conversion is supported; converting back throws.
            throw new NotImplementedException();
        }
    }
}
