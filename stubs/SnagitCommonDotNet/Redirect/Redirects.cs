// Stand-in for SnagitCommonDotNet's Redirects: the names of the help redirects that IRedirect.LaunchRedirect opens.
namespace SnagitCommonDotNet.Redirect
{
	public static class Redirects
	{
		public const string NoWebcamSamplesReceived = "NoWebcamSamplesReceived";
		public const string AudioDeviceAccessDenied = "AudioDeviceAccessDenied";
		public const string MFAudioWriteFailed = "MFAudioWriteFailed";
		public const string UnableToInitializeAudio = "UnableToInitializeAudio";
		public const string VideoRecordingFailed = "VideoRecordingFailed";
		public const string OneClickHelp = "OneClickHelp";
		public const string ScrollingCaptureHelp = "ScrollingCaptureHelp";
	}
}
