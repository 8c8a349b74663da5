// Stand-in for SnagitCommonDotNet's IMinimalToolThemeData: the colour themes of the drawing tools and which one is selected.
using System.Collections.Generic;
using System.Windows.Media;

namespace SnagitCommonDotNet.ToolThemes
{
	public interface IMinimalToolThemeData
	{
		IDictionary<string, List<Color>> Themes { get; }
		string SelectedTheme { get; set; }
	}
}
