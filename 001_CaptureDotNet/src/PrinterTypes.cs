using CodeGeneration;

namespace CaptureDotNet
{
    /// <summary>How a printed image is scaled.</summary>
    [GenerateInteropDataObject]
    public enum SnagitScale
    {
        SCALE_AUTOSIZE,
        SCALE_FIT_TO_PAGE
    }

    /// <summary>Where a printed image stands on the page.</summary>
    [GenerateInteropDataObject]
    public enum SnagitPrintPos
    {
        PRINTPOS_CENTER,
        PRINTPOS_TOPLEFT
    }
}
