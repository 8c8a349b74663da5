using System.Windows;
using System.Windows.Controls;
using CaptureDotNet.Capture_UI;
using static ObsaDex.DependencyInjection.Dependency;

namespace CaptureDotNet
{
    /// <summary>
    /// The one-click panel's round capture button: a click asks the engine to capture with the
    /// one-click settings.
    /// </summary>
    public class CaptureButton : Button
    {
        protected override void OnClick()
        {
            base.OnClick();
            if (Window.GetWindow(this) is OneClickWindow panel)
            {
                panel.GetCaptureController().Capture(DependencyContainer.Resolve<ICaptureSettingsProvider>().OneClickCaptureSettings);
            }
        }
    }
}
