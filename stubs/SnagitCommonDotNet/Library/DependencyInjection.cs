// Stand-in for the Library's registrations: the file and serializer wrappers that the capture code resolves, registered in the shared container.
using ObsaDex.DependencyInjection;
using SnagitCommonDotNet.Utilities.Wrappers;

namespace Library
{
	public static class DependencyInjection
	{
		public static void RegisterLibraryDependencies()
		{
			var container = Dependency.DependencyContainer;
			container.RegisterSingleton<IFileAccessor, FileAccessor>();
			container.RegisterType(typeof(ISerializer<>), typeof(XmlFileSerializer<>));
			container.RegisterType(typeof(ISettingsSerializer<>), typeof(XmlSettingsSerializer<>));
		}
	}
}
