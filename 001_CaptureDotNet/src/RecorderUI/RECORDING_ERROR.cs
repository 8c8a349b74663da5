namespace CaptureDotNet.RecorderUI
{
	/// <summary>
	/// Recording errors the engine asks the recording UI to decide a response to.
	/// </summary>
	public enum RECORDING_ERROR
	{
		RE_SYSTEMAUDIO_PROBLEM,
		RE_NO_SAMPLES_RECEIVED,
		RE_AUDIO_CAPTURE_DENIED,
		RE_AUDIO_WRITING_FAILED,
		RE_CANT_INIT_MF_AUDIO_READER,
		RE_CANT_INIT_MF_AUDIO_WRITER,
		RE_CANT_INIT_SYSTEMAUDIO,
		RE_CREATE_SINKWRITER_FAILED,
	}
}
