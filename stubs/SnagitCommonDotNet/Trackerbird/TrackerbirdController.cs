// Stand-in for SnagitCommonDotNet's usage-tracking service (not rebuilt): each tracked event is written to the trace output.
using System.Diagnostics;

namespace SnagitCommonDotNet.Trackerbird
{
	public interface ITrackerbirdController
	{
		void TrackEvent(string name, string value);
	}

	public class TrackerbirdController : ITrackerbirdController
	{
		public void TrackEvent(string name, string value) => Trace.WriteLine($"{name}: {value}", "Tracking");
	}
}
