/*
 * Holds the options the recorder interface is built from as settable auto-properties: capture
 * region, hotkeys, audio and camera choices, HUD positions, messages, cursor effects and track
 * modes. The two color properties also have string forms that parse through WPF's ColorConverter,
 * so colors can be passed as text.
 */
using System;
using System.Windows;
using System.Windows.Media;

using CodeGeneration;

namespace CaptureDotNet.RecorderUI
{
/// <summary>
/// Comes from the CodeGeneration namespace. This class is the settings type that
/// RecorderStateListener hands to RecorderInitialized handlers.
/// </summary>
[GenerateInteropDataObject]
public class RecorderUISettings
    {
    public Rect RegionRect { get; set; }
    public string StopHotkey { get; set; }
    public string PauseHotkey { get; set; }
    public string EnterExitDrawHotkey { get; set; }

    public bool MuteMic { get; set; }
    public bool BackgroundNoiseRemovalEnabled { get; set; }
    public bool MuteSystemAudio { get; set; }
    public bool ShowSystemAudio { get; set; }
    public bool EnableSystemAudio { get; set; }
    public bool EnableDeviceAudio { get; set; }

    public bool SaveRecordingSettings { get; set; }
    public bool VideoOnly { get; set; }
    public bool DisableVisualEffects { get; set; }

    public bool DefaultToCameraOn { get; set; }

    public bool EnableCamera { get; set; }
    public string AudioDeviceId { get; set; }
    public string AudioDeviceName { get; set; }
    public string CameraDevicePath { get; set; }

    public bool IncludeCursor { get; set; }

    public bool VideoFeatureAvailable { get; set; }
    public bool VideoDisabledInRegistry { get; set; }
    public bool PanoramicCaptureAvailable { get; set; }

    /// <summary>
    /// Nullable, so a HUD position can be absent rather than defaulting to a point.
    /// </summary>
    public Point? HudPosition { get; set; }
    public Point? ScreenDrawHudPosition { get; set; }
    public bool IsScreenDrawHudFlipped { get; set; }

    public bool AutoStartRecording { get; set; }

    public WebcamPlacement SelectedWebcamPlacement { get; set; }

    public string SpaceCaption { get; set; }
    public string SpaceMessage { get; set; }
    public bool SpaceIgnorable { get; set; }
    public bool ShowSpaceMessage { get; set; }
    public bool ShowCountdown { get; set; }
    public bool ShowReadyToRecord { get; set; }
    public bool ShowFullScreenControls { get; set; }

    public PreviewClipShape PipShape { get; set; }

    public int RoundDimensionsTo { get; set; }
    public bool EnableMicMutedAlert { get; set; }

    public bool ScreenDrawActive { get; set; }
    public int ScreenDrawFadeDelay { get; set; }

    public Color CursorHighlightColor { get; set; }
    public bool CursorHighlightEnabled { get; set; }
    public string CursorHighlightColorString
        {
        // Returns the current color in WPF's #AARRGGBB text form. A color set from a name such as
        // Yellow therefore reads back as its hex form.
        get { return CursorHighlightColor.ToString(); }
        set
            {
            try
                {
                // A string ColorConverter cannot parse throws FormatException, which is swallowed
                // so the previous color stays. A null conversion result falls back to yellow.
                var color = ColorConverter.ConvertFromString( value ) as Color?;
                CursorHighlightColor = color ?? Colors.Yellow;
                }
            catch ( FormatException )
                {
                }
            }
        }

    public Color ClickAnimationColor { get; set; }
    public bool ClickAnimationEnabled { get; set; }
    public string ClickAnimationColorString
        {
        get { return ClickAnimationColor.ToString(); }
        set
            {
            try
                {
                // Parses the same way as the cursor highlight color, but a null result falls back
                // to red.
                var color = ColorConverter.ConvertFromString( value ) as Color?;
                ClickAnimationColor = color ?? Colors.Red;
                }
            catch ( FormatException )
                {
                }
            }
        }

    public bool EnablePIPMasking { get; set; }

    public MultiTrackMode MultiTrackMode { get; set; }

    public OpenInLocation OpenInLocation { get; set; }
    }
}
