/*
 * Tracking calls for recording-session events: counts of webcam toggles and pauses, the start,
 * pause, restart and stop steps of video made from images, one-off feature use such as cursor,
 * microphone, background colour, webcam, fullscreen and picture-in-picture, and on/off flags for
 * screen drawing and the cursor options.
 */
namespace CaptureDotNet.RecorderUI
{
   public interface IRecordingTrackerHelper
    {
        void TrackRecordingWebcamToggles(int toggleCount);
        void TrackRecordingPauses(int pauseCount);
        void TrackVideoFromImagesStart();
        void TrackVideoFromImagesPause();
        void TrackVideoFromImagesRestart();
        void TrackVideoFromImagesStop();
        void TrackRecordingWithCursor();
        void TrackRecordingWithMic();
        void TrackChangeBackgroundColor();
        void TrackWebcamUsed();
        void TrackFullscreenUsed();
        void TrackPipMoved();
        void TrackPipResized();
        void TrackPipUsed();
        void TrackPipShapeUsed(PreviewClipShape shape);
        void TrackScreenDrawToggled(bool isOpen);
        void TrackScreenDrawFadeUsed(int delay);
        void TrackCursorHighlightToggle(bool enabled);
        void TrackCursorCaptureToggle(bool enabled);
        void TrackCursorAnimationToggle(bool enabled);
        /// <summary>
        /// Records picture-in-picture and fullscreen swaps with a count, the clip shape in use,
        /// whether fullscreen is active and the isVfi flag.
        /// </summary>
        void TrackWebcamPipFullscreenSwap(int count, PreviewClipShape shape, bool isFullscreen, bool isVfi);
   }
}
