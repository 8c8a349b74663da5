using CodeGeneration;

namespace CaptureDotNet
{
    /// <summary>How a video recording keeps its tracks.</summary>
    [GenerateInteropDataObject]
    public enum MultiTrackMode
    {
        None,
        TREC,
        MultipleFiles
    }

    /// <summary>
    /// Where a finished capture opens. Default means not chosen yet; 1 is the capture's own
    /// editor (the old PreviewInEditor flag).
    /// </summary>
    [GenerateInteropDataObject]
    public enum OpenInLocation
    {
        Default = 0,
        Editor = 1,
        CamtasiaEditor = 2,
        CamtasiaOnline = 3
    }

    /// <summary>Shape of the webcam picture-in-picture.</summary>
    [GenerateInteropDataObject]
    public enum PreviewClipShape
    {
        Rectangle,
        Square,
        Circle,
        RoundedRectangle,
        RoundedSquare
    }

    /// <summary>Where the webcam sits over the recording; Fullscreen fills it.</summary>
    [GenerateInteropDataObject]
    public enum WebcamPlacement
    {
        Fullscreen,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
