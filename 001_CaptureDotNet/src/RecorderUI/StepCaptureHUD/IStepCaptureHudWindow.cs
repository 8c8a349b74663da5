/*
 * Window abstraction for the step-capture HUD, exposing show, modal ShowDialog, Close,
 * transparency, DataContext and the Loaded event.
 */
using System.Windows;

namespace CaptureDotNet.RecorderUI.StepCaptureHUD
{
    public interface IStepCaptureHudWindow
    {
        Window GetWindow();
        void Show();
        bool? ShowDialog();
        void Close();
        bool AllowsTransparency { get; set; }
        object DataContext { get; set; }
        event RoutedEventHandler Loaded;
    }
}
