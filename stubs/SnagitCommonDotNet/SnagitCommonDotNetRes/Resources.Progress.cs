// Stand-in for SnagitCommonDotNetRes.Resources: the strings of the progress windows, the panoramic and auto-scroll HUDs the step-capture HUD, the capturing notice and the remote-masking warning.
namespace SnagitCommonDotNetRes
{
	public static partial class Resources
	{
		public static string IDS_PANORAMIC_PROGRESS_TITLE => Get(nameof(IDS_PANORAMIC_PROGRESS_TITLE));
		public static string IDS_PANORAMIC_PROGRESS_TEXT => Get(nameof(IDS_PANORAMIC_PROGRESS_TEXT));
		public static string ProgressCancel => Get(nameof(ProgressCancel));
		public static string NowCapturingStepsHeading => Get(nameof(NowCapturingStepsHeading));
		public static string NowCapturingStepsBody => Get(nameof(NowCapturingStepsBody));
		public static string StepCaptureStepCount => Get(nameof(StepCaptureStepCount));
		public static string StepCapturePause => Get(nameof(StepCapturePause));
		public static string StepCaptureRestart => Get(nameof(StepCaptureRestart));
		public static string StepCaptureDone => Get(nameof(StepCaptureDone));
		public static string RemoteMaskingWarningTitle => Get(nameof(RemoteMaskingWarningTitle));
		public static string RemoteMaskingWarningMessage => Get(nameof(RemoteMaskingWarningMessage));
	}
}
