// Stand-in for CaptureDotNetRes.OneClick: the one-click panel's hotkey strings, read from OneClick.resx beside this file.
using System.Resources;

namespace CaptureDotNetRes
{
	public static class OneClick
	{
		private static ResourceManager _resourceManager;

		private static ResourceManager ResourceManager =>
			_resourceManager ?? (_resourceManager = new ResourceManager("CaptureDotNetRes.OneClick", typeof(OneClick).Assembly));

		public static string HotkeyInUse => ResourceManager.GetString("HotkeyInUse");
		public static string AddHotkeyHint => ResourceManager.GetString("AddHotkeyHint");
		public static string UnsupportedHotKey => ResourceManager.GetString("UnsupportedHotKey");
	}
}
