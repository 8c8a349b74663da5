/*
 * Code-behind for the capture window: it loads the window's markup, keeps the template's close
 * button from acting as the cancel button, hands capture clicks to the view model's controller,
 * and defines an inheritable attached flag for marking a window and its contents.
 */
using Library;
using Microsoft.WindowsAPICodePack.Dialogs;
using SnagitCommonDotNet;
using SnagitCommonDotNet.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace CaptureDotNet.CaptureWindow
{
    /// <summary>
    /// Interaction logic for UniversalCaptureWindow.xaml
    /// </summary>
    public partial class UniversalCaptureWindow : CommonWindow
    {
        /// <summary>
        /// Attached and inheritable with a false default, so setting IsUCEWindow on one element
        /// makes its descendants read true unless they set their own value.
        /// </summary>
        public static readonly DependencyProperty IsUCEWindowProperty = DependencyProperty.RegisterAttached(
            "IsUCEWindow", typeof(bool), typeof(UniversalCaptureWindow), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));

        public UniversalCaptureWindow()
        {
            InitializeComponent();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // With IsCancel off, pressing Escape no longer presses the close button; if the
            // template has no PART_Close Button, nothing changes.
            if (GetTemplateChild("PART_Close") is Button button)
            {
                button.IsCancel = false;
            }
        }

        /// <summary>
        /// The capture button asks the engine to capture with the selected settings.
        /// </summary>
        private void CaptureButton_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens when DataContext is not a CaptureViewModel, for example while it is
            // still null.
            if (DataContext is CaptureViewModel viewModel)
            {
                viewModel.CaptureController.Capture(viewModel.SelectedSettings);
            }
        }

        public static bool GetIsUCEWindow(UIElement target)
        {
            return (bool)target.GetValue(IsUCEWindowProperty);
        }

        public static void SetIsUCEWindow(UIElement target, bool value)
        {
            target.SetValue(IsUCEWindowProperty, value);
        }
    }
}
