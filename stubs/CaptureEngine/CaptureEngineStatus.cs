// Stand-in for the capture engine's ICaptureEngineStatus: busy while the program says a capture runs.
using System;
using CaptureDotNet;

namespace CaptureEngine
{
	public class CaptureEngineStatus : ICaptureEngineStatus
	{
		private bool _busy;

		public event EventHandler IsBusyChanged;

		public bool IsBusy() => _busy;

		public void SetBusy(bool busy)
		{
			if (_busy == busy)
				return;
			_busy = busy;
			IsBusyChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
