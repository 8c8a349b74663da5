/*
 * Builds a CameraPreviewWindow from a picture-in-picture scale, an aspect ratio, and flags for
 * transparency and masking outside recordings.
 */
using RecorderUI;
using System.Windows;

namespace CaptureDotNet.RecorderUI.PreviewWindow
{
    public interface IPreviewWindowHelper
    {
        CameraPreviewWindow CreatePreviewWindow(double pipScale, System.Windows.Size aspectRatio, bool allowTransparency, bool maskWindowOutOfRecordings);
    }
}
