using CodeGeneration;

namespace CaptureDotNet
{
    /// <summary>Whether a window capture asks for the window or takes the active one.</summary>
    [GenerateInteropDataObject]
    public enum WindowSelectionType
    {
        WindowSelectionPrompt,
        WindowSelectionActive
    }

    /// <summary>How the size of a captured window is chosen.</summary>
    [GenerateInteropDataObject]
    public enum WindowSizeSelectionType
    {
        WindowSizeSelectionActual,
        WindowSizeSelectionFixed
    }

    /// <summary>None: the region is drawn at capture time; Fixed: a saved region is used.</summary>
    [GenerateInteropDataObject]
    public enum RegionSelectionType
    {
        None,
        Fixed
    }
}
