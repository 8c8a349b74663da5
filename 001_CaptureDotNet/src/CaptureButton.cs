using System.Windows.Controls;

namespace CaptureDotNet
{
    /// <summary>
    /// The one-click panel's round capture button.
    /// </summary>
    public class CaptureButton : Button
    {
    }
}
