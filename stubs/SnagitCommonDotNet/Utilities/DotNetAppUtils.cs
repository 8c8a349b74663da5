// Stand-in for SnagitCommonDotNet's DotNetAppUtils: creates the program's WPF application when none exists and tells it when the system theme changes.
using System.Windows;
using Microsoft.Win32;
using SnagitCommonDotNet.Registry;

namespace SnagitCommonDotNet.Utilities
{
	public abstract class DotNetAppUtils : IDotNetAppUtils
	{
		protected readonly IRegistryConfig Registry;

		protected DotNetAppUtils(IRegistryConfig registry)
		{
			Registry = registry;
			SystemEvents.UserPreferenceChanged += (s, e) =>
			{
				if (e.Category == UserPreferenceCategory.General)
					OnThemeChangedToMatchSystem();
			};
		}

		public void EnsureApplication()
		{
			if (Application.Current == null)
				CreateApplication();
		}

		protected abstract Application CreateApplication();

		protected virtual void OnThemeChangedToMatchSystem() { }

		public abstract ApplicationType ApplicationType();
	}
}
