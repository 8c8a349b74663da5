using System.Windows;

namespace CaptureDotNet.CaptureWindow
{
    /// <summary>
    /// The capture window as DotNetCapture and the capture view model drive it (CaptureWindowWrapper).
    /// </summary>
    public interface ICaptureWindow
    {
        object DataContext { get; set; }

        void MakeOwner(Window child);

        bool IsVisible();

        Rect GetWindowRect();

        void Show(bool showActivated);

        void Hide(bool exiting);

        void SaveSettings();
    }
}
