/*
 * Holds the auto-naming options for saved files: a format string with placeholders for the prefix
 * and a running number, the prefix, the digit count, the start number, and whether existing files
 * are overwritten. The defaults are four digits starting at 0, with overwrite off. Each setter
 * raises a change notification.
 */
using CodeGeneration;
using WPFCommonViewModel.ViewModel;

namespace CaptureDotNet.DataViewModel
{
    [GenerateInteropDataObject]
    public class ShareAutoNameSettings : ViewModelBase
    {
        private string _fileFormat = "<Prefix><AutoNum>";
        private string _prefix = "SNAG-";
        /// <summary>
        /// Digits and StartNumber are stored as given. No range is enforced here, so zero or
        /// negative values pass through.
        /// </summary>
        private int _digits = 4;
        private int _startNumber;
        private bool _overwrite;

        public ShareAutoNameSettings Clone()
        {
            // MemberwiseClone gives a fully independent copy, since every field is either a value
            // type or an immutable string.
            return (ShareAutoNameSettings) MemberwiseClone();
        }


        /// <summary>
        /// The auto name format string
        /// </summary>
        public string FileFormat
        {
            get { return _fileFormat; }
            set { SetProperty(ref _fileFormat, value); }
        }

        /// <summary>
        /// the auto name prefix string
        /// </summary>
        public string Prefix
        {
            get { return _prefix; }
            set { SetProperty(ref _prefix, value); }
        }

        /// <summary>
        /// the auto name digits
        /// </summary>
        public int Digits
        {
            get { return _digits; }
            set { SetProperty(ref _digits, value); }
        }

        /// <summary>
        /// start with this number
        /// </summary>
        public int StartNumber
        {
            get { return _startNumber; }
            set { SetProperty(ref _startNumber, value); }
        }

        /// <summary>
        /// overwrite
        /// </summary>
        public bool Overwrite
        {
            get { return _overwrite; }
            set { SetProperty(ref _overwrite, value); }
        }
    }
}
