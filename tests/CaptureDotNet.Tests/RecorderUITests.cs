using System.Collections.Generic;
using System.Windows.Forms;
using CaptureDotNet.Recorder;
using CaptureDotNet.RecorderUI;
using CaptureDotNet.RecorderUI.State;
using CaptureEngine;
using ObsaDex.DependencyInjection;
using Xunit;

namespace CaptureDotNet.Tests
{
	/// <summary>
	/// The recording UI's parts that run without WPF: the recorder state events, from the engine's
	/// interop calls to the .NET listeners, and the answers given while nothing is recorded.
	/// </summary>
	public class RecorderUITests
	{
		[Fact]
		public void StateListener_EngineCallsThroughTheRegisteredInterop_ReachTheListenersInOrder()
		{
			Utils.DependencyInjection.Initialize();
			EngineStandIns.Register(Dependency.DependencyContainer);
			var interop = Dependency.DependencyContainer.Resolve<IRecorderStateListenerInterop>();
			var listener = Dependency.DependencyContainer.Resolve<IRecorderStateListener>();
			Assert.Same(interop, listener);

			var heard = new List<string>();
			listener.RecorderCountdownBegin += (sender, e) => heard.Add("countdown");
			listener.RecorderCapture += (sender, e) => heard.Add("capture");
			listener.RecorderPaused += (sender, e) => heard.Add("paused");
			listener.RecorderReset += (sender, e) => heard.Add("reset");
			listener.RecorderStopped += (sender, e) => heard.Add("stopped " + e.Reselecting);

			interop.OnRecorderCountdownBegin();
			interop.OnRecorderCapture();
			interop.OnRecorderPaused();
			interop.OnRecorderCapture();
			interop.OnRecorderReset();
			interop.OnRecorderStopped(true);
			interop.OnRecorderStopped(false);

			Assert.Equal(new[] { "countdown", "capture", "paused", "capture", "reset", "stopped True", "stopped False" }, heard);
		}

		[Fact]
		public void IdleState_ErrorsAndCancelWhileNothingIsRecorded_AnsweredCancelWithoutAsking()
		{
			var idle = new IdleState(null);
			var continueOrRestart = (int)(VideoError.ErrorResponse.ERR_CONTINUE | VideoError.ErrorResponse.ERR_RESTART);

			Assert.Equal((int)DialogResult.Cancel, idle.DecideResponseToRecorderError((int)RECORDING_ERROR.RE_AUDIO_WRITING_FAILED, "title", "message", continueOrRestart));
			Assert.Equal((int)DialogResult.Cancel, idle.HandleRecorderErrorWithoutDecision((int)RECORDING_ERROR.RE_CREATE_SINKWRITER_FAILED, "title", "message"));
			Assert.Equal(CancelRecordingReturn.Success_Cancel, idle.CancelRecording(true, false));
		}
	}
}
