// Stand-in for SnagitCommonDotNet.FeatureSwitch: features that are switched per user, each a registry value (0 = off) under the settings key's Features subkey; a feature with no value is on.
namespace SnagitCommonDotNet.FeatureSwitch
{
	public enum SwitchedFeature
	{
		Existing_Capture_UI_New_Code,
		MultiTrackVideoOutput
	}

	public interface IFeatureSwitch
	{
		bool IsFeatureEnabled(SwitchedFeature feature);
	}

	public class FeatureSwitch : IFeatureSwitch
	{
		private const string FeaturesKeyPath = Registry.RegistryConfig.SettingsKeyPath + @"\Features";

		/// <summary>A feature with no value is on.</summary>
		public bool IsFeatureEnabled(SwitchedFeature feature)
		{
			using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(FeaturesKeyPath))
			{
				return !(key?.GetValue(feature.ToString()) is int value) || value != 0;
			}
		}
	}
}
