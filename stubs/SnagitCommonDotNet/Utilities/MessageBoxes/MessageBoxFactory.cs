// Stand-in for SnagitCommonDotNet.Utilities.MessageBoxes: message boxes with caller-given buttons, and the boxes the engine asks for by kind; shown with the standard WPF message box.
using System.Collections.Generic;
using System.Windows;
using SnagitCommonDotNetRes;

namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
	/// <summary>A button of a message box and the id returned when it is pressed.</summary>
	public class ButtonInfo
	{
		public ButtonInfo(string text, uint id, bool isCancel, bool isDefault)
		{
			Id = id;
		}

		public uint Id { get; }
	}

	public enum ContextualMessageBoxType
	{
		PresetImportError
	}

	public interface IMessageBoxFactory
	{
		/// <summary>Returns the id of the pressed button; doNotShowAgain tells whether the user ticked "don't show again" (when offered).</summary>
		uint ShowMessageBox(string message, string title, List<ButtonInfo> buttons, bool showDoNotShowAgain, out bool doNotShowAgain);
	}

	public interface IMessageBoxFactoryInterop
	{
		void ShowContextualMessageBox(ContextualMessageBoxType type, string details);
	}

	public class MessageBoxFactory : IMessageBoxFactory, IMessageBoxFactoryInterop
	{
		/// <summary>
		/// One button shows OK, two show OK/Cancel, more show Yes/No/Cancel, in the order given.
		/// The standard box has no "don't show again" box, so doNotShowAgain is always false.
		/// </summary>
		public uint ShowMessageBox(string message, string title, List<ButtonInfo> buttons, bool showDoNotShowAgain, out bool doNotShowAgain)
		{
			doNotShowAgain = false;
			var kind = buttons.Count <= 1 ? MessageBoxButton.OK : buttons.Count == 2 ? MessageBoxButton.OKCancel : MessageBoxButton.YesNoCancel;
			var result = MessageBox.Show(message, title, kind);
			var index = result == MessageBoxResult.Cancel ? buttons.Count - 1 : result == MessageBoxResult.No ? 1 : 0;
			return buttons.Count == 0 ? 0U : buttons[index].Id;
		}

		public void ShowContextualMessageBox(ContextualMessageBoxType type, string details)
		{
			switch (type)
			{
				case ContextualMessageBoxType.PresetImportError:
					MessageBox.Show($"{Resources.PresetImportErrorMessage}\n\n{details}", Resources.PresetImportErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
					break;
			}
		}
	}
}
