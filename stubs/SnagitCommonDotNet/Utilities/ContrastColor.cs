// Stand-in for SnagitCommonDotNet.Utilities.ContrastColor: black or white, whichever reads better on a colour.
using System.Windows.Media;

namespace SnagitCommonDotNet.Utilities
{
	public static class ContrastColor
	{
		/// <summary>Black on light colours, white on dark ones, by perceived brightness (ITU-R BT.601 weights).</summary>
		public static Color GetContrastingColor(Color color)
		{
			var brightness = 0.299 * color.R + 0.587 * color.G + 0.114 * color.B;
			return brightness > 127.5 ? Colors.Black : Colors.White;
		}
	}
}
