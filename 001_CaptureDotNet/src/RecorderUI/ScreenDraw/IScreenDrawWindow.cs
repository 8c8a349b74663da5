using System.Windows;
using WPFCommonControls.ViewModels;

namespace CaptureDotNet.RecorderUI.ScreenDraw
{
    /// <summary>
    /// The overlay window that screen drawing happens on, as ScreenDrawHelper drives it.
    /// </summary>
    public interface IScreenDrawWindow
    {
        Window GetWindow();
        object DataContext { get; set; }
        RectangleViewModel RecordingArea { get; set; }
        void Show();
        void Close();
        double Left { get; set; }
        double Top { get; set; }
        Window Owner { get; set; }
    }
}
