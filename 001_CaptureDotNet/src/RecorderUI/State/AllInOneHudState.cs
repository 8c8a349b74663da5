using WPFCommonViewModel.Command;

namespace CaptureDotNet.RecorderUI.State
{
	/// <summary>
	/// A selection is made: the user captures an image, a video or a panoramic capture of it,
	/// redoes it or cancels.
	/// </summary>
	public class AllInOneHudState : HudState
	{
		public AllInOneHudState(IRecordingUIContext context) : base(context)
		{
		}

		public override void EnterState()
		{
			var settings = Context.Settings;
			var viewModel = new AllInOneHudViewModel(new global::RecorderUI.ConfirmSelectionViewModel())
			{
				ImageCaptureCommand = new RelayCommand(Context.Controller.OnCaptureImage),
				VideoCaptureCommand = new RelayCommand(() => Context.ChangeState(new ReadyToRecordHudState(Context)),
					() => settings.VideoFeatureAvailable && !settings.VideoDisabledInRegistry),
				PanoramicCaptureCommand = new RelayCommand(Context.Controller.OnPanoramicCapture, () => settings.PanoramicCaptureAvailable),
				RedoCommand = new RelayCommand(Context.Controller.OnRedoSelection),
				CancelCommand = new RelayCommand(Context.Controller.OnCancel),
				EnterExitDrawHotkeyText = settings.EnterExitDrawHotkey,
			};

			ShowPanel(new AllInOneHud(), viewModel);
		}
	}
}
