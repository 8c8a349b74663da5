/*
 * Holds the options for sharing a capture by email: whether to prompt for the details, plus the
 * recipient name, address, subject and message text. PromptForSettings starts true, and the text
 * fields stay null until set. Each setter raises a change notification through SetProperty.
 */
using System;
using CodeGeneration;
using WPFCommonViewModel.ViewModel;

namespace CaptureDotNet.DataViewModel
{
    [Serializable]
    [GenerateInteropDataObject]
    public class ShareSettingsEmail : ViewModelBase
    {
        private bool _promptForSettings = true;
        private string _recipientName;
        private string _address;
        private string _subject;
        private string _messageText;

        public ShareSettingsEmail Clone()
        {
            // A shallow copy is enough because the fields are a bool and immutable strings.
            return (ShareSettingsEmail)MemberwiseClone();
        }

        public bool PromptForSettings
        {
            get { return _promptForSettings; }
            set { SetProperty(ref _promptForSettings, value); }
        }

        public string RecipientName
        {
            get { return _recipientName; }
            set { SetProperty(ref _recipientName, value); }
        }

        public string Address
        {
            get { return _address; }
            set { SetProperty(ref _address, value); }
        }

        public string Subject
        {
            get { return _subject; }
            set { SetProperty(ref _subject, value); }
        }

        public string MessageText
        {
            get { return _messageText; }
            set { SetProperty(ref _messageText, value); }
        }
    }
}
