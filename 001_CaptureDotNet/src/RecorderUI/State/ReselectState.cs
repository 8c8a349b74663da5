using CaptureDotNet.VideoRecorderUI;
using CaptureDotNet.VideoRecorderUI.HUD;
using CaptureDotNet.VideoRecorderUI.SelectionWindow;

namespace CaptureDotNet.RecorderUI.State
{
	/// <summary>
	/// After a redo the user moves or resizes the last area in the selection window; its record
	/// button hands the area back to the engine, which initializes the recorder again.
	/// </summary>
	public class ReselectState : IdleState
	{
		private VideoRecorderSelectionWindowVm _selection;

		public ReselectState(IRecordingUIContext context) : base(context)
		{
		}

		public override void EnterState()
		{
			var settings = Context.Settings;
			var boundaries = new VideoRecorderBoundaries { RecordingAreaScaled = settings.RegionRect };
			var hud = new VideoRecorderHUDVm(boundaries)
			{
				StopHotKeyDescription = settings.StopHotkey ?? string.Empty,
				ToggleHotKeyDescription = settings.PauseHotkey ?? string.Empty,
			};
			hud.RecordEvent += OnAreaSelected;
			hud.CancelEvent += Context.Controller.OnCancel;
			_selection = new VideoRecorderSelectionWindowVm(boundaries) { HUDVm = hud };
			new VideoRecorderSelectionWindow(_selection);
			hud.Initialized();
			_selection.RestartSelection();
			_selection.Visible = true;
		}

		public override void LeaveState()
		{
			_selection.Close();
		}

		private void OnAreaSelected()
		{
			var area = _selection.VideoRecorderBoundaries.RecordingAreaScaled;
			Context.ChangeState(new IdleState(Context));
			Context.Controller.OnRecordingAreaSelected(area);
		}
	}
}
