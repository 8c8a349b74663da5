// Stand-in for SnagitCommonDotNet.Utilities.MenuItemVm: one item of a capture-settings menu, its text and the command it runs.
using System.Windows.Input;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.Utilities
{
	public class MenuItemVm : ViewModelBase
	{
		private string _text;
		private ICommand _command;

		public string Text
		{
			get => _text;
			set => SetProperty(ref _text, value);
		}

		public ICommand Command
		{
			get => _command;
			set => SetProperty(ref _command, value);
		}
	}
}
