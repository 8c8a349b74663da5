using System.Windows;

namespace CaptureDotNet.CaptureWindow
{
    /// <summary>
    /// The capture window as DotNetCapture and the capture view model drive it (CaptureWindowWrapper);
    /// the wrapper's MakeOwner is called by nothing and stays off the interface.
    /// </summary>
    public interface ICaptureWindow
    {
        object DataContext { get; set; }

        bool IsVisible();

        Rect GetWindowRect();

        void Show(bool showActivated);

        void Hide(bool exiting);

        void SaveSettings();
    }
}
