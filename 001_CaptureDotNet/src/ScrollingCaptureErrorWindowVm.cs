using System;
using System.Windows.Input;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace CaptureDotNet
{
    /// <summary>
    /// View model of ScrollingCaptureErrorWindow: the error text, the help link text (null when
    /// there is no link) and the help link's command, which raises HelpClicked.
    /// </summary>
    public class ScrollingCaptureErrorWindowVm : ViewModelBase
    {
        private string _mainMessageText;
        private string _hyperlinkText;

        public event EventHandler HelpClicked;

        public string MainMessageText
        {
            get => _mainMessageText;
            set => SetProperty(ref _mainMessageText, value);
        }

        public string HyperlinkText
        {
            get => _hyperlinkText;
            set => SetProperty(ref _hyperlinkText, value);
        }

        public ICommand HelpCommand => new RelayCommand(() => HelpClicked?.Invoke(this, EventArgs.Empty));
    }
}
