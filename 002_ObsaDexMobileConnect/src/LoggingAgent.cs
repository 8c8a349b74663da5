namespace ObsaDex.MobileConnect
{
	/// <summary>
	/// Hands what is logged between Start and Stop to an IRequestLogWriter, one call at a time.
	/// </summary>
	public class LoggingAgent : ILoggingAgent
	{
		private readonly IRequestLogWriter _writer;
		private bool _started;

		public LoggingAgent(IRequestLogWriter writer)
		{
			_writer = writer;
		}

		public void Start()
		{
			_started = true;
		}

		public void Stop()
		{
			_started = false;
		}

		public void Log(string data)
		{
			if (!_started) return;
			lock (_writer) _writer.Write(data);
		}

		public void Dispose()
		{
			Stop();
		}
	}
}
