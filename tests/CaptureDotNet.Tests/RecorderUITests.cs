using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CaptureDotNet.AudioDevices;
using CaptureDotNet.RecorderUI;
using CaptureDotNet.RecorderUI.AudioControls;
using CaptureDotNet.VideoRecorderUI;
using CaptureEngine;
using ObsaDex.DependencyInjection;
using Xunit;

namespace CaptureDotNet.Tests
{
	/// <summary>
	/// The recording UI's parts that run without WPF: the recorder state events, from the engine's
	/// interop calls to the .NET listeners, and the recording frame's geometry.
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
			// One object fills both roles, so calls on the interop side raise events on the
			// listener side.
			Assert.Same(interop, listener);

			var heard = new List<string>();
			listener.RecorderCountdownBegin += (sender, e) => heard.Add("countdown");
			listener.RecorderCapture += (sender, e) => heard.Add("capture");
			listener.RecorderPaused += (sender, e) => heard.Add("paused");
			listener.RecorderReset += (sender, e) => heard.Add("reset");
			// Reselecting carries the bool passed to OnRecorderStopped.
			listener.RecorderStopped += (sender, e) => heard.Add("stopped " + e.Reselecting);

			interop.OnRecorderCountdownBegin();
			interop.OnRecorderCapture();
			interop.OnRecorderPaused();
			interop.OnRecorderCapture();
			interop.OnRecorderReset();
			interop.OnRecorderStopped(true);
			interop.OnRecorderStopped(false);

			// Each call is heard once and in call order, including the capture after the pause and
			// both stopped values.
			Assert.Equal(new[] { "countdown", "capture", "paused", "capture", "reset", "stopped True", "stopped False" }, heard);
		}

		[Fact]
		public void AudioControls_FirstChoiceByIndex_ThenANewDeviceSource()
		{
			var audio = new AudioControlsVm { AudioDevices = new Microphones("mic0", "mic1") };
			// Index 1 picks the second name.
			audio.SelectedAudioDeviceIndex = 1;
			Assert.Equal("mic1", audio.SelectedAudioDevice?.Name);

			// Replacing the source rebuilds the list, and the old choice is not in it, so the only
			// new device becomes selected.
			audio.AudioDevices = new Microphones("usb");
			Assert.Equal(new[] { "usb" }, audio.AudioDevicesList.Select(d => d.Name));
			Assert.Equal("usb", audio.SelectedAudioDevice?.Name);
		}

		[Fact]
		public void Boundaries_NewRecordingArea_NotifiesDerivedFramesAndLeftBandStartsTheFrame()
		{
			var boundaries = new RecorderBoundaries();
			var changed = new List<string>();
			boundaries.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
			// Setting the area also raises notifications for the properties computed from it.
			boundaries.RecordingArea = new Rect(100, 100, 200, 100);
			Assert.Contains("CompleteFrame", changed);
			Assert.Contains("AreaWithResizeMargin", changed);

			// 96 by 96 means no scaling, so the expected rectangle is in plain pixels.
			SnagitCommonDotNet.Utilities.ScaleUI.ScaleUISetup(96, 96);
			var video = new VideoRecorderBoundaries { RecordingArea = new Rect(100, 100, 200, 100) };
			// For a 200 by 100 area the left band is 20 wide and 108 tall, starting at the
			// complete frame's top-left corner.
			Assert.Equal(new Rect(0, 0, 20, 108), VideoRecorderBoundariesHelper.LeftBoundaryRelativetoCompleteFrame(video));
		}

		private sealed class Microphones : IAudioDevices
		{
			private readonly string[] _names;
			public Microphones(params string[] names) => _names = names;
			public List<AudioDeviceContainer> GetAvailableAudioDevices() =>
				_names.Select((name, id) => new AudioDeviceContainer { AudioId = id, Name = name }).ToList();
			public int GetAudioId(string audioDeviceId) => -1;
			public string GetAudioDeviceId(int audioId) => null;
		}
	}
}
