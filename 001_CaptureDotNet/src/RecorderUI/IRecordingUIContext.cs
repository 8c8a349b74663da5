/*
 * Gathers in one object the services recording UI code depends on, so a consumer reaches the
 * controller, view models, factories, device access, theming and feature switches through a single
 * reference.
 */
using CaptureDotNet.Capture_UI;
using CaptureDotNet.RecorderUI.AudioControls;
using CaptureDotNet.RecorderUI.PreviewWindow;
using CaptureDotNet.RecorderUI.ScreenDraw;
using CaptureDotNet.RecorderUI.State;
using Newtonsoft.Json;
using RecorderUI;
using SnagitCommonDotNet.Redirect;
using SnagitCommonDotNet.Trackerbird;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using ObsaDex.Win32;
using System.Windows.Interop;
using System.Drawing.Imaging;
using SnagitCommonDotNet.Utilities;
using CaptureDotNet.RecorderUI.HUD;
using SnagitCommonDotNet.ToolThemes;
using SnagitCommonDotNet.FeatureSwitch;

namespace CaptureDotNet.RecorderUI
{
    public interface IRecordingUIContext
    {
        IRecorderUIController Controller { get; }
        AudioControlsVm AudioViewModel { get; }
        /// <summary>
        /// Settings and UIFactory are the only members given setters here, so they can be swapped
        /// on the context while the rest are read-only through this interface.
        /// </summary>
        RecorderUISettings Settings { get; set; }
        ICameraPreviewHelper CameraPreviewHelper { get; }
        IHardwareDevices HardwareDevices { get; }
        ITrackerbirdController Trackerbird { get; }
        IRedirect Redirect { get; }
        IMessageBoxFactory MessageBoxFactory { get; }
        IUIFactory UIFactory { get; set; }
        IMinimalToolThemeUtils ThemeUtils { get; }
        IClickEffects ClickEffects { get; }
        IFeatureSwitch Features { get; }
        IScreenDrawAnnotationHistory ScreenDrawHistory { get; }

        /// <summary>
        /// A plain EventHandler with no payload, so handlers learn only that the event happened.
        /// </summary>
        event EventHandler MutedMicActivityDetected;

        void ChangeState(RecordingUIState state);
        /// <summary>
        /// Device choices come back as strings, an audio device id and a video device path,
        /// matching the string parameters of ICameraPreviewHelper.Setup.
        /// </summary>
        string GetSelectedAudioDeviceId();
        string GetSelectedVideoDevicePath();
        BitmapSource DesktopBitmapSource { get; }
    }
}
