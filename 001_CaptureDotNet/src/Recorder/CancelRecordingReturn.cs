namespace CaptureDotNet.Recorder
{
	/// <summary>
	/// The recording UI's answer when the engine asks to cancel a recording.
	/// </summary>
	public enum CancelRecordingReturn
	{
		Success_Cancel,
		Success_Restart,
		Cancel_Declined,
	}
}
