// Stand-in for the capture engine's IPanoramicHUDController: shows the panoramic HUD over the area; grabs no frames: a capture runs until it is stopped or cancelled (over an empty area it fails), then a completed one fills the HUD's stitching progress and closes the HUD.
using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using CaptureDotNet.RecorderUI.HUD.Panoramic;
using Selection.UI;
using SnagitCommonDotNet.Utilities;
using static ObsaDex.DependencyInjection.Dependency;

namespace CaptureEngine
{
	public class PanoramicHUDController : IPanoramicHUDController
	{
		private readonly object _lock = new object();
		private ScrollingCaptureResult? _end;
		private IPanoramicHUD _hud;

		/// <summary>
		/// Shows the HUD over the area (in pixels); the user starts the capture from it.
		/// </summary>
		internal void ShowHud(Rect area)
		{
			_hud = DependencyContainer.Resolve<IPanoramicHUD>();
			_hud.SetRecordingArea(area);
			_hud.ShowPanoramicHUD(false, true);
		}

		public ScrollingCaptureResult Start(Rect recordingArea)
		{
			ScrollingCaptureResult result;
			lock (_lock)
			{
				_end = recordingArea.IsEmpty || recordingArea.Width <= 0 || recordingArea.Height <= 0 ? ScrollingCaptureResult.Failed : (ScrollingCaptureResult?)null;
				while (_end == null)
					Monitor.Wait(_lock);
				result = _end.Value;
			}

			var hud = _hud;
			if (result == ScrollingCaptureResult.Completed)
				UtilityMethods.CallOnUIThread(() => Stitch(hud), true);
			else if (result == ScrollingCaptureResult.Failed)
				UtilityMethods.CallOnUIThread(() => hud?.ClosePanoramicHUD(), true);
			return result;
		}

		public void Stop() => End(ScrollingCaptureResult.Completed);

		public void Cancel() => End(ScrollingCaptureResult.Cancelled);

		public void RedoSelection() => End(ScrollingCaptureResult.Cancelled);

		/// <summary>No frames were grabbed, so there is nothing to throw away.</summary>
		public void Restart() { }

		private void End(ScrollingCaptureResult result)
		{
			lock (_lock)
			{
				_end = result;
				Monitor.PulseAll(_lock);
			}
		}

		/// <summary>
		/// Nothing is stitched: the HUD's stitching progress (shown by its Stop) is full, and closes with
		/// the HUD once it has been shown.
		/// </summary>
		private static void Stitch(IPanoramicHUD hud)
		{
			hud?.UpdateProgress(100);
			Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => hud?.ClosePanoramicHUD()));
		}
	}
}
