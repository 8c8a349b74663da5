/*
 * Shows a notice of the given CapturingNoticeType and returns a bool result.
 */
using CodeGeneration;

namespace CaptureDotNet.Tutorial
{
    [GenerateInteropInterface]
    public interface ICapturingNotice
    {
        bool ShowNotice(CapturingNoticeType type);
    }
}
