// Stand-in for the SnagitCommonDotNet.Registry item lists: the names of the settings values kept in the user's registry.
namespace SnagitCommonDotNet.Registry
{
	/// <summary>On/off settings.</summary>
	public enum BoolItem
	{
		RegCaptureWebcamOn,
		EnableAllPreviewRevertTemporarily,
		ScreenDrawOnboardingShown
	}

	/// <summary>Whole-number settings.</summary>
	public enum IntItem
	{
		lCaptureWindowX,
		lCaptureWindowY,
		ScreenDrawTool,
		ScreenDrawColorIndex
	}

	/// <summary>Whole-number settings of the recorder.</summary>
	public enum RegItems
	{
		SnagitRecorderPanoMessageIndex
	}

	/// <summary>Preference bit sets.</summary>
	public enum PreferenceIndex
	{
		App_Behaviors_HideObsaDexSnagitOnRecord
	}
}
