/*
 * Turns each recorder UI event into one usage-tracker event named after the method that reports
 * it, with its argument, if any, sent as text. Every public method goes through Track, which turns
 * the value into a string and does nothing when no tracker was given. The only state is the
 * tracker handed to the constructor.
 */
using SnagitCommonDotNet.Trackerbird;

namespace CaptureDotNet.RecorderUI
{
	/// <summary>
	/// Reports each recorder UI event to the usage tracker under the method's name.
	/// </summary>
	public class RecordingTrackerHelper : IRecordingTrackerHelper
	{
		/// <summary>
		/// May be null; Track then drops every event.
		/// </summary>
		private readonly ITrackerbirdController _tracker;

		public RecordingTrackerHelper(ITrackerbirdController tracker)
		{
			_tracker = tracker;
		}

		/// <summary>
		/// A null value is sent as a null string rather than an empty one, so events with no
		/// argument carry no value text.
		/// </summary>
		private void Track(string name, object value = null) => _tracker?.TrackEvent(name, value?.ToString());

		public void TrackRecordingWebcamToggles(int toggleCount) => Track(nameof(TrackRecordingWebcamToggles), toggleCount);
		public void TrackRecordingPauses(int pauseCount) => Track(nameof(TrackRecordingPauses), pauseCount);
		public void TrackVideoFromImagesStart() => Track(nameof(TrackVideoFromImagesStart));
		public void TrackVideoFromImagesPause() => Track(nameof(TrackVideoFromImagesPause));
		public void TrackVideoFromImagesRestart() => Track(nameof(TrackVideoFromImagesRestart));
		public void TrackVideoFromImagesStop() => Track(nameof(TrackVideoFromImagesStop));
		public void TrackRecordingWithCursor() => Track(nameof(TrackRecordingWithCursor));
		public void TrackRecordingWithMic() => Track(nameof(TrackRecordingWithMic));
		public void TrackChangeBackgroundColor() => Track(nameof(TrackChangeBackgroundColor));
		public void TrackWebcamUsed() => Track(nameof(TrackWebcamUsed));
		public void TrackFullscreenUsed() => Track(nameof(TrackFullscreenUsed));
		public void TrackPipMoved() => Track(nameof(TrackPipMoved));
		public void TrackPipResized() => Track(nameof(TrackPipResized));
		public void TrackPipUsed() => Track(nameof(TrackPipUsed));
		/// <summary>
		/// The shape is sent as the enum member's name, as ToString gives it.
		/// </summary>
		public void TrackPipShapeUsed(PreviewClipShape shape) => Track(nameof(TrackPipShapeUsed), shape);
		/// <summary>
		/// Booleans arrive at the tracker as "True" or "False".
		/// </summary>
		public void TrackScreenDrawToggled(bool isOpen) => Track(nameof(TrackScreenDrawToggled), isOpen);
		public void TrackScreenDrawFadeUsed(int delay) => Track(nameof(TrackScreenDrawFadeUsed), delay);
		public void TrackCursorHighlightToggle(bool enabled) => Track(nameof(TrackCursorHighlightToggle), enabled);
		public void TrackCursorCaptureToggle(bool enabled) => Track(nameof(TrackCursorCaptureToggle), enabled);
		public void TrackCursorAnimationToggle(bool enabled) => Track(nameof(TrackCursorAnimationToggle), enabled);
		/// <summary>
		/// The four values go as one space-separated string, for example a count of 3 shown full
		/// screen outside a video from images gives "3 &lt;shape name&gt; True False".
		/// </summary>
		public void TrackWebcamPipFullscreenSwap(int count, PreviewClipShape shape, bool isFullscreen, bool isVfi)
			=> Track(nameof(TrackWebcamPipFullscreenSwap), $"{count} {shape} {isFullscreen} {isVfi}");
	}
}
