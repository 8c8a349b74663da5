/*
 * Controller for a panoramic scrolling capture: Start takes the recording Rect and returns a
 * ScrollingCaptureResult, while Stop, Cancel, RedoSelection and Restart take no arguments.
 */
using CodeGeneration;
using Selection.UI;
using System.Windows;

namespace CaptureDotNet.RecorderUI.HUD.Panoramic
{
    [GenerateInteropController]
    public interface IPanoramicHUDController
    {
        ScrollingCaptureResult Start(Rect recordingArea);

        void Stop();

        void Cancel();

        void RedoSelection();

        void Restart();
    }
}
