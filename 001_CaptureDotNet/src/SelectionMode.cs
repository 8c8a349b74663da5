using CodeGeneration;

namespace CaptureDotNet
{
    /// <summary>
    /// How the capture area is chosen. Kept in the presets file by name.
    /// </summary>
    [GenerateInteropDataObject]
    public enum SelectionMode
    {
        SelectionModeRegion,
        SelectionModeWindow,
        SelectionModeFullscreen,
        SelectionModeScrollingWindow,
        SelectionModeMenu,
        SelectionModeFreehand,
        SelectionModeClipboard,
        SelectionModeFile,
        SelectionModeMultipleArea,
        SelectionModeObject,
        SelectionModePanoramic,
        SelectionModeOcr,
        SelectionModeStepCapture
    }
}
