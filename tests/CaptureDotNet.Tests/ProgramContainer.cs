using System;
using System.IO;
using CaptureEngine;
using ObsaDex.DependencyInjection;
using SnagitCommonDotNet.Utilities;

namespace CaptureDotNet.Tests
{
	/// <summary>
	/// The program's container as the start builds it (composition root plus the engine's stand-ins),
	/// with the settings files in a folder of the test's own that is deleted afterwards.
	/// </summary>
	public abstract class ProgramContainer : IDisposable
	{
		protected readonly string _settingsDirectory = Path.Combine(Path.GetTempPath(), "CaptureTests-" + Guid.NewGuid().ToString("N"));

		protected DependencyContainer Start()
		{
			Utils.DependencyInjection.Initialize();
			var container = Dependency.DependencyContainer;
			EngineStandIns.Register(container);
			container.RegisterInstance<ISnagitPaths>(new SnagitPaths(_settingsDirectory));
			return container;
		}

		public void Dispose()
		{
			if (Directory.Exists(_settingsDirectory))
				Directory.Delete(_settingsDirectory, true);
		}
	}
}
