/*
 * Click effects configured through an owner Window, a RectangleViewModel recording area and a
 * Color, and switched by Start and Stop; Enabled is read-only.
 */
using System.Windows;
using System.Windows.Media;
using WPFCommonControls.ViewModels;

namespace CaptureDotNet.RecorderUI.ScreenDraw
{
    public interface IClickEffects
    {
        bool Enabled { get; }
        Window EffectOwner { get; set; }
        RectangleViewModel RecordingArea { get; set; }
        Color EffectColor { get; set; }

        void Start();
        void Stop();
    }
}
