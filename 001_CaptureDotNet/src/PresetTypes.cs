using CodeGeneration;

namespace CaptureDotNet
{
    public static class Constants
    {
        /// <summary>
        /// Version number written with presets XML.
        /// </summary>
        public const int PresetsXmlVersion = 9;
        public const string PresetsXmlFileName = "Presets9.xml";
        public const string PresetsFileExtension = "snagpresets";
    } 

    /// <summary>
    /// Mode for the capture
    /// </summary>
    [GenerateInteropDataObject]
    public enum CaptureMode
    {
        /// <summary>
        /// Member order sets the numeric values used by generated interop; reordering changes them.
        /// </summary>
        CaptureModeAllInOne,
        CaptureModeImage,
        CaptureModeVideo
    };

    /// <summary>
    /// Availability state of the engines
    /// </summary>
    [GenerateInteropDataObject]
    public enum AvailabilityStatus
    {
        /// <summary>
        /// Engine is available
        /// </summary>
        Available,

        /// <summary>
        /// Engine is not available
        /// </summary>
        Unavailable,

        /// <summary>
        /// Uncertain whether the engine is available or not
        /// </summary>
        Uncertain
    }

    /// <summary>
    /// Edge of the screen or container where a panel docks.
    /// </summary>
    public enum DockSite
    {
        Top,
        Bottom,
        Left,
        Right
    }
}
