// Stand-in for the sibling RecorderUI library's view models of the selection and recording HUDs.
using System.Windows.Input;
using WPFCommonViewModel.ViewModel;

namespace RecorderUI
{
	/// <summary>The selection a HUD confirms.</summary>
	public class ConfirmSelectionViewModel : ViewModelBase
	{
	}

	/// <summary>Base of the HUDs shown over a confirmed selection.</summary>
	public class ConfirmSelectionHudViewModel : ViewModelBase
	{
		private PipPlacement _pipPlacement;

		public ConfirmSelectionHudViewModel(ConfirmSelectionViewModel selectionViewModel)
		{
		}

		public virtual PipPlacement PipPlacement
		{
			get => _pipPlacement;
			set => SetProperty(ref _pipPlacement, value);
		}
	}

	/// <summary>Base of the HUDs shown while recording.</summary>
	public class RecordingHudViewModel : ViewModelBase
	{
		private ICommand _cancelRecordingCommand;
		private ICommand _pauseRecordingCommand;
		private ICommand _stopRecordingCommand;

		public ICommand CancelRecordingCommand
		{
			get => _cancelRecordingCommand;
			set => SetProperty(ref _cancelRecordingCommand, value);
		}

		public ICommand PauseRecordingCommand
		{
			get => _pauseRecordingCommand;
			set => SetProperty(ref _pauseRecordingCommand, value);
		}

		public ICommand StopRecordingCommand
		{
			get => _stopRecordingCommand;
			set => SetProperty(ref _stopRecordingCommand, value);
		}
	}
}
