/*
 * Turns a CaptureSettings binding value into a command. The command stores a new key and modifier
 * pair in those settings and commits it through the IHotkey service from the dependency container.
 * It returns null when the value isn't CaptureSettings or no service resolves.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using CaptureDotNet.CaptureWindow;
using static ObsaDex.DependencyInjection.Dependency;
using WPFCommonViewModel.Command;

namespace CaptureDotNet
{
    public class UpdateHotKeysCommandConverter : IValueConverter
    {
        #region Public Methods and Operators

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The service is resolved again on each conversion and captured by the command below.
            var hotkey = DependencyContainer.Resolve<IHotkey>();
            var settings = value as CaptureSettings;

            if (settings == null || hotkey == null)
            {
                return null;
            }

            return new RelayCommand<Tuple<System.Windows.Input.Key, System.Windows.Input.ModifierKeys>>(
                newKeys =>
                {
                    // The pair is written to the settings before CommitHotkey, so the service sees
                    // the new keys.
                    settings.HotKey = newKeys.Item1;
                    settings.HotKeyModifiers = newKeys.Item2;

                    hotkey.CommitHotkey(settings);
                });
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
