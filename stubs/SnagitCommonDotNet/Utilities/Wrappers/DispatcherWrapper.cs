// Stand-in for SnagitCommonDotNet's dispatcher and wait-handle wrappers: thin seams over Dispatcher and EventWaitHandle.
using System;
using System.Threading;
using System.Windows.Threading;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
	public interface IDispatcher
	{
		bool CheckAccess();
		void BeginInvoke(Action action, DispatcherPriority priority);
	}

	/// <summary>With no dispatcher (no WPF application) every thread counts as the UI thread.</summary>
	public class DispatcherWrapper : IDispatcher
	{
		private readonly Dispatcher _dispatcher;

		public DispatcherWrapper(Dispatcher dispatcher)
		{
			_dispatcher = dispatcher;
		}

		public bool CheckAccess() => _dispatcher?.CheckAccess() ?? true;

		public void BeginInvoke(Action action, DispatcherPriority priority)
		{
			if (_dispatcher == null)
				action();
			else
				_dispatcher.BeginInvoke(action, priority);
		}
	}

	public interface IEventWaitHandle
	{
		bool Reset();
		bool Set();
		bool WaitOne();
	}

	public class MockableEventWaitHandle : IEventWaitHandle
	{
		private readonly EventWaitHandle _handle;

		public MockableEventWaitHandle(bool initialState, EventResetMode mode)
		{
			_handle = new EventWaitHandle(initialState, mode);
		}

		public bool Reset() => _handle.Reset();

		public bool Set() => _handle.Set();

		public bool WaitOne() => _handle.WaitOne();
	}
}
