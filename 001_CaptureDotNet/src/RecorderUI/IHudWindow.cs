using System.Windows;

namespace CaptureDotNet.RecorderUI
{
	/// <summary>
	/// The window that hosts the recording HUD panels beside the recording area.
	/// </summary>
	public interface IHudWindow
	{
		Window GetWindow();

		/// <summary>
		/// Shows the panel, bound to its view model, next to the area (or at position when one is given).
		/// </summary>
		void ShowPanel(FrameworkElement panel, object viewModel, Rect area, Point? position);

		void Hide();
	}

	/// <summary>
	/// The frame drawn around the area while it is recorded.
	/// </summary>
	public interface IRecordingWindow
	{
		void ShowAround(Rect area);
		void Close();
	}

	/// <summary>
	/// The notice shown over the recording area while a recording is paused.
	/// </summary>
	public interface IPauseNotification
	{
		void ShowOver(Rect area);
		void Close();
	}
}
