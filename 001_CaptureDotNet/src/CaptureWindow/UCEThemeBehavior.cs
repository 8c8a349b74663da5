/*
 * Keeps a window's merged resource dictionaries on a single theme dictionary, chosen as light or
 * dark from ThemeHelper. On each theme change, the chosen dictionary is inserted first. Every
 * other merged dictionary whose source matches one of the available themes is then removed.
 */
using Microsoft.Xaml.Behaviors;
using PluginCommon;
using SnagitCommonDotNet.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using WPFCommonControls.Themes;
namespace CaptureDotNet.CaptureWindow
{
	/// <summary>
	/// Custom behavior for setting the theme resources on the associated window
	/// when the theme changes.
	/// </summary>
	internal class UCEThemeBehavior : Behavior<Window>
	{
		/// <summary>
		/// Indexed by the integer value of UIColorTheme, so its order must follow that enum.
		/// </summary>
		private ObservableCollection<ThemeDictionary> _availableThemes;

		/// <summary>
		/// Unsubscribes from the application-wide switcher, so it no longer holds this behavior or
		/// updates a detached window.
		/// </summary>
		protected override void OnDetaching()
		{
			base.OnDetaching();
			ApplicationThemeSwitcher.Instance.CurrentThemeChanged -= this.CurrentThemeChanged;
		}

		private void CurrentThemeChanged(object sender, EventArgs e)
		{
			this.UpdateThemeDictionaries();
		}

		private void UpdateThemeDictionaries()
		{
			UIColorTheme uicolorTheme = ThemeHelper.IsLightTheme ? UIColorTheme.Light : UIColorTheme.Dark;
			ThemeDictionary themeDictionary = this._availableThemes[(int)uicolorTheme];
			// Inserting before removing means the window is never left without theme resources in
			// between.
			base.AssociatedObject.Resources.MergedDictionaries.Insert(0, themeDictionary.ResourceDictionary);
			this.RemoveAllDictionariesBut(base.AssociatedObject.Resources, themeDictionary);
		}

		private void RemoveAllDictionariesBut(ResourceDictionary resources, ThemeDictionary dictionaryToKeep)
		{
			bool kept = false;
			// The matches are copied to a list first because removing from MergedDictionaries
			// while enumerating it would invalidate the enumeration.
			foreach (ResourceDictionary resourceDictionary in (from x in resources.MergedDictionaries
				where (from y in this._availableThemes
					select y.ResourceDictionary.Source).Contains(x.Source)
				select x).ToList<ResourceDictionary>())
			{
				// Example: with new Dark, old Light and old Dark merged, the new Dark at index 0
				// is met first and kept, while old Light and the older Dark copy are removed.
				if (!kept && dictionaryToKeep.ResourceDictionary.Source == resourceDictionary.Source)
				{
					kept = true;
				}
				else
				{
					resources.MergedDictionaries.Remove(resourceDictionary);
				}
			}
		}
	}
}
