// Stand-in for SnagitCommonDotNet's MinimalToolThemeUtils: reads the selected theme's colours from the theme data.
using System.Collections.Generic;
using System.Windows.Media;

namespace SnagitCommonDotNet.ToolThemes
{
	public class MinimalToolThemeUtils : IMinimalToolThemeUtils
	{
		private readonly IMinimalToolThemeData _data;

		public MinimalToolThemeUtils(IMinimalToolThemeData data) => _data = data;

		public List<Color> GetSelectedThemeColors() =>
			_data.Themes.TryGetValue(_data.SelectedTheme ?? string.Empty, out var colors) ? new List<Color>(colors) : new List<Color>();
	}
}
