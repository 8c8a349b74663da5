using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace CaptureDotNet.CaptureWindow
{
    /// <summary>
    /// The capture window used while the new capture UI is switched off, in its plainest form: the
    /// presets of the capture view model, the selected one highlighted.
    /// </summary>
    public class CaptureWindow : Window
    {
        public CaptureWindow()
        {
            Title = "Capture";
            Width = 320;
            Height = 400;
            ResizeMode = ResizeMode.CanMinimize;
            var presets = new ListBox { DisplayMemberPath = nameof(CaptureSettings.DisplayName) };
            presets.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(CaptureViewModel.Presets)));
            presets.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, new Binding(nameof(CaptureViewModel.SelectedSettings)) { Mode = BindingMode.OneWay });
            Content = presets;
        }
    }
}
