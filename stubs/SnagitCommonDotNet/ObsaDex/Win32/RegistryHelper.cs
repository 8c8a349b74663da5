// Stand-in for ObsaDex.Win32.RegistryHelper: typed reads and writes of values under an open registry key.
using System;
using System.Globalization;
using Microsoft.Win32;

namespace ObsaDex.Win32
{
	public static class RegistryHelper
	{
		/// <summary>The DWORD value, or the default when the key or value is missing or not a number.</summary>
		public static int GetIntValue(RegistryKey key, string name, int defaultValue)
		{
			object value = key?.GetValue(name);
			return value is int i ? i : int.TryParse(value as string, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultValue;
		}

		public static void SetIntValue(RegistryKey key, string name, int value)
		{
			key?.SetValue(name, value, RegistryValueKind.DWord);
		}

		/// <summary>Doubles are kept as invariant-culture strings, so they round-trip exactly.</summary>
		public static double GetDoubleValue(RegistryKey key, string name, double defaultValue)
		{
			return double.TryParse(key?.GetValue(name) as string, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : defaultValue;
		}

		public static void SetDoubleValue(RegistryKey key, string name, double value)
		{
			key?.SetValue(name, value.ToString("R", CultureInfo.InvariantCulture), RegistryValueKind.String);
		}
	}
}
