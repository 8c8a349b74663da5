using System.Windows;

namespace CaptureDotNet.RecorderUI
{
	/// <summary>
	/// Warns that the disk is low on space for the recording.
	/// </summary>
	public class VideoSpaceWarningDialog : IVideoSpaceWarningDialog
	{
		public bool ShowAndPromptToContinue(string message, string caption)
			=> MessageBox.Show(message, caption, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes;

		public void ShowWithoutContinuePrompt(string message, string caption)
			=> MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Warning);
	}
}
