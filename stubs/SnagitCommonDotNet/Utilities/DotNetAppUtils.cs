// Stand-in for SnagitCommonDotNet's DotNetAppUtils: the base of the program's application setup (its WPF application and type); tells it when the system theme changes.
using System.Windows;
using Microsoft.Win32;
using SnagitCommonDotNet.Registry;

namespace SnagitCommonDotNet.Utilities
{
	public abstract class DotNetAppUtils : IDotNetAppUtils
	{
		protected DotNetAppUtils(IRegistryConfig registry)
		{
			SystemEvents.UserPreferenceChanged += (s, e) =>
			{
				if (e.Category == UserPreferenceCategory.General)
					OnThemeChangedToMatchSystem();
			};
		}

		protected abstract Application CreateApplication();

		protected virtual void OnThemeChangedToMatchSystem() { }

		public abstract ApplicationType ApplicationType();
	}
}
