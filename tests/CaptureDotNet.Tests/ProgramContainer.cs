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

		/// <summary>The capture window, which is WPF, as a window that is never shown.</summary>
		protected sealed class FakeWindow : CaptureWindow.ICaptureWindow
		{
			public object DataContext { get; set; }
			public bool IsVisible() => false;
			public System.Windows.Rect GetWindowRect() => System.Windows.Rect.Empty;
			public void Show(bool showActivated) { }
			public void Hide(bool exiting) { }
			public void SaveSettings() { }
		}

		public void Dispose()
		{
			if (Directory.Exists(_settingsDirectory))
				Directory.Delete(_settingsDirectory, true);
		}
	}
}
