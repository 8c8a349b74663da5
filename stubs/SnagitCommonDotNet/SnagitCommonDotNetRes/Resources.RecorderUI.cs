// Stand-in for SnagitCommonDotNetRes.Resources: the strings of the recording UI (webcam swap button, cancel confirmation, recording error dialog).
namespace SnagitCommonDotNetRes
{
	public static partial class Resources
	{
		public static string WebcamSwapMaximizeTooltip => Get(nameof(WebcamSwapMaximizeTooltip));
		public static string WebcamSwapMinimizeTooltip => Get(nameof(WebcamSwapMinimizeTooltip));
		public static string ConfirmCancelRecording => Get(nameof(ConfirmCancelRecording));
		public static string ConfirmRestartRecording => Get(nameof(ConfirmRestartRecording));
		public static string ConfirmCancelRecordingCameraError => Get(nameof(ConfirmCancelRecordingCameraError));
		public static string RecordingErrorRestart => Get(nameof(RecordingErrorRestart));
		public static string RecordingErrorAbort => Get(nameof(RecordingErrorAbort));
		public static string RecordingErrorContinue => Get(nameof(RecordingErrorContinue));
		public static string RecordingErrorStopSave => Get(nameof(RecordingErrorStopSave));
		public static string RecordingErrorStopNoSave => Get(nameof(RecordingErrorStopNoSave));
		public static string RecordingErrorHelp => Get(nameof(RecordingErrorHelp));
	}
}
