using System;
using System.Windows;
using CaptureDotNet.Utils;
using CaptureEngine;
using static ObsaDex.DependencyInjection.Dependency;

namespace CaptureDotNet.Start
{
	/// <summary>
	/// The program's start: the WPF application, the container with the engine's stand-ins, then the
	/// hotkeys, the one-click panel and the capture window, until the user exits.
	/// </summary>
	public static class Program
	{
		[STAThread]
		public static void Main()
		{
			CaptureApplication.EnsureCreated();
			DependencyInjection.Initialize();
			// Nothing registers the product here: the engine is told it is not registered.
			EngineStandIns.Register(DependencyContainer, isRegistered: false);

			var capture = DependencyContainer.Resolve<ICaptureInterface>();
			capture.RegisterHotkeys();
			capture.ShowOneClick(true);
			capture.ShowCaptureWindow(true);

			Application.Current.Run();
		}
	}
}
