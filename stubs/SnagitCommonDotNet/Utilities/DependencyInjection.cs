// Stand-in for SnagitCommonDotNet's common registrations: creates the shared container and registers the common services that the capture code resolves.
using System;
using ObsaDex.DependencyInjection;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.Redirect;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities.MessageBoxes;

namespace SnagitCommonDotNet.Utilities
{
	public static class DependencyInjection
	{
		/// <summary>Setting that points the help redirects at a server; this machine when unset.</summary>
		private const string RedirectBaseAddressVariable = "REDIRECT_BASE_ADDRESS";

		/// <summary>A new container becomes Dependency.DependencyContainer.</summary>
		public static DependencyContainer CreateContainer() => Dependency.DependencyContainer = new DependencyContainer();

		public static void RegisterCommon(DependencyContainer container)
		{
			container.RegisterSingleton<ISnagitPaths, SnagitPaths>();
			container.RegisterInstance<IRedirect>(new WebRedirect(Environment.GetEnvironmentVariable(RedirectBaseAddressVariable) ?? "http://localhost/"));
			container.RegisterSingleton<ParentWindowWrapper>();
			container.RegisterMapping<IParentWindowWrapper, ParentWindowWrapper>();
			container.RegisterMapping<IParentWindowWrapperInterop, ParentWindowWrapper>();
			container.RegisterSingleton<IFeatureSwitch, FeatureSwitch.FeatureSwitch>();
			container.RegisterSingleton<IRegistryConfig, RegistryConfig>();
			container.RegisterSingleton<MessageBoxFactory>();
			container.RegisterMapping<IMessageBoxFactory, MessageBoxFactory>();
			container.RegisterMapping<IMessageBoxFactoryInterop, MessageBoxFactory>();
			container.RegisterSingleton<Trackerbird.ITrackerbirdController, Trackerbird.TrackerbirdController>();
		}
	}
}
