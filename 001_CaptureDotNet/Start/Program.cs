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
			// Nothing registers the product here: the engine's stand-in answers that it is not registered.
			EngineStandIns.Register(DependencyContainer);
			EngineStandIns.Start(DependencyContainer);

			var capture = DependencyContainer.Resolve<ICaptureInterface>();
			capture.RegisterHotkeys();
			capture.ShowOneClick(true);
			capture.ShowCaptureWindow(true);

			// The user exits from the panel (its Exit button, or Alt+F4, which the panel turns into
			// Exit): the application shuts down and closes its windows in the order they were made. The
			// first one, the capture window (made with the capture view model), is closing while all
			// are still open, so the presets and the windows' places are saved then. The user's own
			// close of that window only hides it; saving then does no harm.
			Application.Current.Windows[0].Closing += (sender, e) =>
			{
				capture.SavePresets();
				capture.SaveCaptureUISettings();
			};

			Application.Current.Run();
		}
	}
}
