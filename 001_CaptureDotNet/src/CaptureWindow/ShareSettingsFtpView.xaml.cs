/*
 * Keeps the PasswordBox and the ShareSettingsFtp data context in step by hand, since WPF's
 * PasswordBox.Password cannot be data-bound. Edits flow into the settings, and loading copies the
 * stored password back.
 */
using System.Windows;
using System.Windows.Controls;
using CaptureDotNet.DataViewModel;

namespace CaptureDotNet.CaptureWindow
{
    /// <summary>
    /// Interaction logic for ShareSettingsFtpView.xaml
    /// </summary>
    public partial class ShareSettingsFtpView : UserControl
    {
        public ShareSettingsFtpView()
        {
            InitializeComponent();
        }

        private void PasswordBox_PasswordChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            if (DataContext != null)
                ((ShareSettingsFtp)DataContext).Password = ((PasswordBox)sender).Password;
        }

        /// <summary>
        /// Fills the box from the settings when the view loads. Both handlers assume a non-null
        /// DataContext is a ShareSettingsFtp; any other type throws on the cast.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (DataContext != null)
                PasswordControl.Password = ((ShareSettingsFtp)DataContext).Password;
        }
    }
}
