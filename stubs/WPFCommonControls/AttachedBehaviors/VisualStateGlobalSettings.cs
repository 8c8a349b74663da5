// Stand-in for WPFCommonControls.AttachedBehaviors.VisualStateGlobalSettings: the switch that says whether visual state changes animate.
namespace WPFCommonControls.AttachedBehaviors
{
	public static class VisualStateGlobalSettings
	{
		public static bool IsAnimationEnabled { get; set; } = true;
	}
}
