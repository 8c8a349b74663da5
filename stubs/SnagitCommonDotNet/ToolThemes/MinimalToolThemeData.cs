// Stand-in for SnagitCommonDotNet's MinimalToolThemeData: one basic colour theme, selected.
using System.Collections.Generic;
using System.Windows.Media;

namespace SnagitCommonDotNet.ToolThemes
{
	public class MinimalToolThemeData : IMinimalToolThemeData
	{
		public IDictionary<string, List<Color>> Themes { get; } = new Dictionary<string, List<Color>>
		{
			["Basic"] = new List<Color> { Colors.Red, Colors.Orange, Colors.Yellow, Colors.Green, Colors.Blue, Colors.Black, Colors.White }
		};

		public string SelectedTheme { get; set; } = "Basic";
	}
}
