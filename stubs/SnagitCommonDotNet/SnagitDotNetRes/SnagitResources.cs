// Stand-in for SnagitDotNetRes.SnagitResources: the recorder's string table, read from SnagitResources.resx beside this file.
using System.Resources;

namespace SnagitDotNetRes
{
	public static class SnagitResources
	{
		private static ResourceManager _manager;

		public static ResourceManager Manager =>
			_manager ?? (_manager = new ResourceManager("SnagitDotNetRes.SnagitResources", typeof(SnagitResources).Assembly));
	}
}
