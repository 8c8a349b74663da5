using SnagitCommonDotNet.Outputs;

namespace CaptureDotNet.Sharing
{
    /// <summary>
    /// The capture side of the outputs interop that the engine resolves; IOutputterInterop asks for
    /// no members of it.
    /// </summary>
    public class CaptureOutputter : IOutputterInterop
    {
    }
}
