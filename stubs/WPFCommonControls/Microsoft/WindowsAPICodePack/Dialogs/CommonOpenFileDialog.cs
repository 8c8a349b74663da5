// Stand-in for Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog (not served): a folder or file picker over the Windows Forms dialogs.
using System;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
	public enum CommonFileDialogResult
	{
		None,
		Ok,
		Cancel
	}

	public class CommonOpenFileDialog : IDisposable
	{
		public bool IsFolderPicker { get; set; }
		public bool Multiselect { get; set; }
		public string InitialDirectory { get; set; }
		public string FileName { get; private set; }

		public CommonFileDialogResult ShowDialog()
		{
			if (IsFolderPicker)
			{
				using (var dialog = new FolderBrowserDialog { SelectedPath = InitialDirectory ?? string.Empty })
				{
					if (dialog.ShowDialog() != DialogResult.OK)
						return CommonFileDialogResult.Cancel;
					FileName = dialog.SelectedPath;
				}
			}
			else
			{
				using (var dialog = new OpenFileDialog { InitialDirectory = InitialDirectory ?? string.Empty, Multiselect = Multiselect })
				{
					if (dialog.ShowDialog() != DialogResult.OK)
						return CommonFileDialogResult.Cancel;
					// With Multiselect only the first chosen file is kept here, while the real
					// dialog also lists every choice in FileNames.
					FileName = dialog.FileName;
				}
			}
			return CommonFileDialogResult.Ok;
		}

		public void Dispose()
		{
		}
	}
}
