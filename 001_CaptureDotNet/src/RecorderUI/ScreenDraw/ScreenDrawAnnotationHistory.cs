/*
 * Holds the annotations from the last capture and a commit flag. LastCaptureHasAnnotations is true
 * only after CommitAnnotations and with at least one entry; Reset clears both.
 */
using Debug = System.Diagnostics.Debug;

namespace CaptureDotNet.RecorderUI.ScreenDraw
{
    public class ScreenDrawAnnotationHistory : IScreenDrawAnnotationHistory
    {
        public ScreenDrawAnnotations LastCaptureAnnotations { get; } = new ScreenDrawAnnotations();
        bool _commit = false;

        public bool LastCaptureHasAnnotations()
        {
            return _commit && LastCaptureAnnotations.Annotations.Count > 0;
        }

        public void CommitAnnotations()
        {
            _commit = true;
        }

        public void Reset()
        {
            _commit = false;
            LastCaptureAnnotations.Annotations.Clear();
        }
    }
}
