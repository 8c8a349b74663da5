/*
 * Webcam preview contract: Setup receives the webcam device path, audio device id and an
 * ICameraPreviewInterop, after which the preview is shown, reshaped or repositioned against a
 * Rect. Picture-in-picture scale, placement, camera availability and masking are kept as
 * properties, and events report activation, dragging, resizing, display completion, fullscreen
 * toggles and pointer enter or exit on the webcam swap control.
 */
using System;
using System.Windows;
using RecorderUI;

namespace CaptureDotNet.RecorderUI.PreviewWindow
{
    public interface ICameraPreviewHelper
    {
        void Setup(string webcamDevicePath, string audioDeviceId, ICameraPreviewInterop cameraPreviewInterop);
        void Cleanup();
        void InitializeRecordingControllingSettings();

        /// <summary>
        /// parentWindow and childWindow default to null, so a caller may pass only the rectangle.
        /// </summary>
        void ShowPreview(Rect previewRect, Window parentWindow = null, Window childWindow = null);

        void MakeChild(Window childWindow);

        void ShutDownPreview();

        void HidePreview();

        Window GetWindow();

        Window GetWebcamSwapWindow();

        void SetClipShape(PreviewClipShape shape, Rect previewRect);

        bool Previewing { get; }

        bool CameraAvailable { get; set; }
        double PipScale { get; set; }

        void SetCameraIsLive(bool cameraIsLive);

        void UpdateWebcamPlacement(WebcamPlacement selectedWebcamPlacement, Rect previewRect);

        WebcamPlacement SelectedWebcamPlacement { get; set; }
        WebcamPlacement LastPipPlacement { get; set; }
        bool IsPipCameraEnabled { get; set; }
        string WebcamSwapTooltip { get; }

        bool EnableMasking { get; set; }

        event EventHandler PreviewWindowActivated;
        event EventHandler PipWindowDragged;
        event EventHandler PipWindowDisplayCompleted;
        event EventHandler PipPreviewWindowResized;
        event EventHandler FullScreenToggled;
        event EventHandler MouseEnterExitWebcamSwap;
    }
}
