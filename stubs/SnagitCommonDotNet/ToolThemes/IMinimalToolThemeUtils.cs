// Stand-in for SnagitCommonDotNet's IMinimalToolThemeUtils: the colours of the selected tool theme.
using System.Collections.Generic;
using System.Windows.Media;

namespace SnagitCommonDotNet.ToolThemes
{
	public interface IMinimalToolThemeUtils
	{
		List<Color> GetSelectedThemeColors();
	}
}
