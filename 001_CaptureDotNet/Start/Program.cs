using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using CaptureDotNet.OneClick;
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

			// The user exits with the panel's Exit button. Its click comes before its command shuts
			// the application down, so the presets and the windows' places are saved while the
			// windows are still open.
			var exit = Application.Current.Windows.OfType<Window>().Select(w => w.DataContext).OfType<OneClickViewModel>().First().ExitCommand;
			EventManager.RegisterClassHandler(typeof(ButtonBase), ButtonBase.ClickEvent, new RoutedEventHandler((sender, e) =>
			{
				if (((ButtonBase)sender).Command == exit)
				{
					capture.SavePresets();
					capture.SaveCaptureUISettings();
				}
			}));

			Application.Current.Run();
		}
	}
}
