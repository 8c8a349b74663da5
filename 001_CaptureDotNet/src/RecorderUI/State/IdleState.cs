using System.Linq;
using CaptureDotNet.AudioDevices;
using ObsaDex.DependencyInjection;
using SnagitCommonDotNet.VideoFromImages;

namespace CaptureDotNet.RecorderUI.State
{
	/// <summary>
	/// Nothing selected or recorded: the recorder's initialisation opens the HUD for the selection.
	/// </summary>
	public class IdleState : RecordingUIState
	{
		public IdleState(IRecordingUIContext context) : base(context)
		{
		}

		/// <summary>
		/// A video from images goes to its own ready panel; a video-only selection straight to the
		/// ready panel; any other selection first offers image, video or panoramic capture.
		/// </summary>
		public override void RecorderInitialized(RecorderUISettings settings)
		{
			Context.Settings = settings;

			if (settings.ShowSpaceMessage && !SpaceAllowsRecording(settings))
			{
				Context.Controller.OnCancel();
				return;
			}

			var audio = Context.AudioViewModel;
			if (audio.AudioDevices == null)
			{
				audio.AudioDevices = Context.HardwareDevices as IAudioDevices;
			}

			var devices = audio.AudioDevicesList;
			if (devices != null && devices.Count > 0)
			{
				var audioId = audio.AudioDevices.GetAudioId(settings.AudioDeviceId);
				audio.SelectedAudioDevice = devices.FirstOrDefault(d => d.AudioId == audioId) ?? devices[0];
			}

			audio.Mute(settings.MuteMic);
			audio.Initialized();
			Context.CameraPreviewHelper.SelectedWebcamPlacement = settings.SelectedWebcamPlacement;
			Context.CameraPreviewHelper.EnableMasking = settings.EnablePIPMasking;

			if (Dependency.DependencyContainer.IsRegistered<VideoFromImagesViewModel>())
			{
				Context.ChangeState(new VideoFromImagesReadyToRecordHudState(Context));
			}
			else if (settings.VideoOnly)
			{
				Context.ChangeState(new ReadyToRecordHudState(Context));
			}
			else
			{
				Context.ChangeState(new AllInOneHudState(Context));
			}
		}

		/// <summary>
		/// The engine's warning that the disk is low on space: the user may go on only where the
		/// engine lets the warning be ignored.
		/// </summary>
		private static bool SpaceAllowsRecording(RecorderUISettings settings)
		{
			var dialog = Dependency.DependencyContainer.Resolve<IVideoSpaceWarningDialog>();
			if (settings.SpaceIgnorable)
			{
				return dialog.ShowAndPromptToContinue(settings.SpaceMessage, settings.SpaceCaption);
			}

			dialog.ShowWithoutContinuePrompt(settings.SpaceMessage, settings.SpaceCaption);
			return false;
		}
	}
}
