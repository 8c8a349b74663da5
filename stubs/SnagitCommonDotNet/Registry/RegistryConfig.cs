// Stand-in for SnagitCommonDotNet.Registry.RegistryConfig/IRegistryConfig: reads and writes the settings values under the current user's registry key.
using Microsoft.Win32;

namespace SnagitCommonDotNet.Registry
{
	public interface IRegistryConfig
	{
		bool GetValue(BoolItem item);
	}

	public class RegistryConfig : IRegistryConfig
	{
		/// <summary>Key under HKEY_CURRENT_USER that holds the values, each named after its item.</summary>
		public const string SettingsKeyPath = @"Software\ObsaDex\Capture";

		/// <summary>Bit of App_Behaviors_HideObsaDexSnagitOnRecord: hide while capturing.</summary>
		public const int PREF_HIDEONCAPTURE = 0x1;

		bool IRegistryConfig.GetValue(BoolItem item) => Read(item.ToString(), 0) != 0;

		public static void SetValue(BoolItem item, bool value) => Write(item.ToString(), value ? 1 : 0);

		public static int GetValue(IntItem item) => Read(item.ToString(), 0);

		public static void SetValue(IntItem item, int value) => Write(item.ToString(), value);

		public static int GetValue(RegItems item) => Read(item.ToString(), 0);

		public static void SetValue(RegItems item, int value) => Write(item.ToString(), value);

		public static int GetValue(PreferenceIndex item) => Read(item.ToString(), 0);

		/// <summary>A missing or non-numeric value reads as the default.</summary>
		private static int Read(string name, int defaultValue)
		{
			using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(SettingsKeyPath))
			{
				return key?.GetValue(name) is int value ? value : defaultValue;
			}
		}

		private static void Write(string name, int value)
		{
			using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(SettingsKeyPath))
			{
				key.SetValue(name, value, RegistryValueKind.DWord);
			}
		}
	}
}
