// Stand-in for the capture engine's IPanoramicHUDController: no frames are grabbed; a started capture runs until it is stopped or cancelled and ends as that call says.
using System.Threading;
using System.Windows;
using CaptureDotNet.RecorderUI.HUD.Panoramic;
using Selection.UI;

namespace CaptureEngine
{
	public class PanoramicHUDController : IPanoramicHUDController
	{
		private readonly object _lock = new object();
		private ScrollingCaptureResult? _end;

		public Rect RecordingArea { get; private set; }

		public int Restarts { get; private set; }

		public ScrollingCaptureResult Start(Rect recordingArea)
		{
			lock (_lock)
			{
				RecordingArea = recordingArea;
				if (recordingArea.IsEmpty || recordingArea.Width <= 0 || recordingArea.Height <= 0)
					return ScrollingCaptureResult.Failed;
				_end = null;
				while (_end == null)
					Monitor.Wait(_lock);
				return _end.Value;
			}
		}

		public void Stop() => End(ScrollingCaptureResult.Completed);

		public void Cancel() => End(ScrollingCaptureResult.Cancelled);

		public void RedoSelection() => End(ScrollingCaptureResult.Cancelled);

		public void Restart()
		{
			lock (_lock)
				Restarts++;
		}

		private void End(ScrollingCaptureResult result)
		{
			lock (_lock)
			{
				_end = result;
				Monitor.PulseAll(_lock);
			}
		}
	}
}
