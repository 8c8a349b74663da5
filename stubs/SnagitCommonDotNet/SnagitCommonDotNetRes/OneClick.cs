// Stand-in for SnagitCommonDotNetRes.OneClick: the scrolling-capture error strings, read from OneClick.resx beside this file.
using System.Resources;

namespace SnagitCommonDotNetRes
{
	public static class OneClick
	{
		private static ResourceManager _resourceManager;

		private static ResourceManager ResourceManager =>
			_resourceManager ?? (_resourceManager = new ResourceManager("SnagitCommonDotNetRes.OneClick", typeof(OneClick).Assembly));

		public static string ScrollErrorMsg => ResourceManager.GetString(nameof(ScrollErrorMsg));
		public static string ScrollErrorLinkText => ResourceManager.GetString(nameof(ScrollErrorLinkText));
		public static string ScrollMemErrorMsg => ResourceManager.GetString(nameof(ScrollMemErrorMsg));
	}
}
