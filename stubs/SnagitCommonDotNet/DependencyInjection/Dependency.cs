// Stand-in for ObsaDex.DependencyInjection: the shared container, handing its work on to the Unity container.
using Unity;
using Unity.Lifetime;

namespace ObsaDex.DependencyInjection
{
	public static class Dependency
	{
		/// <summary>The process-wide container; null until one is created.</summary>
		public static DependencyContainer DependencyContainer { get; set; }
	}

	public class DependencyContainer
	{
		private readonly IUnityContainer _container = new UnityContainer();

		/// <summary>One instance of T, created on first resolve.</summary>
		public void RegisterSingleton<T>() => _container.RegisterSingleton<T>();

		public void RegisterSingleton<TI, TC>() where TC : TI => _container.RegisterSingleton<TI, TC>();

		public void RegisterInstance<T>(T instance) => _container.RegisterInstance(instance);

		/// <summary>TI resolves to TC's own registration, so a singleton TC stays one instance.</summary>
		public void RegisterMapping<TI, TC>() where TC : TI => _container.RegisterFactory<TI>(c => c.Resolve<TC>());

		/// <summary>A new TC for every resolve of TI.</summary>
		public void RegisterType<TI, TC>() where TC : TI => _container.RegisterType<TI, TC>(new TransientLifetimeManager());

		/// <summary>A new <paramref name="to"/> for every resolve of <paramref name="from"/>; open generic types map each closed form.</summary>
		public void RegisterType(System.Type from, System.Type to) => _container.RegisterType(from, to, new TransientLifetimeManager());

		/// <summary>An interface or abstract type that nothing registered resolves to null.</summary>
		public T Resolve<T>() => typeof(T).IsAbstract && !IsRegistered(typeof(T)) ? default : _container.Resolve<T>();

		private bool IsRegistered(System.Type type) => _container.IsRegistered(type) || type.IsGenericType && _container.IsRegistered(type.GetGenericTypeDefinition());

		public bool IsRegistered<T>() => _container.IsRegistered<T>();
	}
}
