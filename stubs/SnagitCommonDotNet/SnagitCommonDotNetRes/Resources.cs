// Stand-in for SnagitCommonDotNetRes.Resources: the shared UI strings, read from Resources.resx beside this file (each area adds its properties in Resources.<Area>.cs).
using System.Globalization;
using System.Resources;

namespace SnagitCommonDotNetRes
{
	public static partial class Resources
	{
		private static ResourceManager _resourceManager;

		public static ResourceManager ResourceManager =>
			_resourceManager ?? (_resourceManager = new ResourceManager("SnagitCommonDotNetRes.Resources", typeof(Resources).Assembly));

		public static CultureInfo Culture { get; set; }

		private static string Get(string name) => ResourceManager.GetString(name, Culture);
	}
}
