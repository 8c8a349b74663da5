/*
 * Holds the last capture's ScreenDrawAnnotations with a check for whether any exist, plus
 * parameterless CommitAnnotations and Reset.
 */
using CodeGeneration;

namespace CaptureDotNet.RecorderUI.ScreenDraw
{
    [GenerateInteropAttribute(GenerateWrappers.CSharp)]
    public interface IScreenDrawAnnotationHistory
    {
        ScreenDrawAnnotations LastCaptureAnnotations { get; }
        bool LastCaptureHasAnnotations();

        void CommitAnnotations();
        void Reset();
    }
}
