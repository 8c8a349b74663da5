/*
 * Holds the state a progress window binds to: text, title, percent, mode, cancel availability and
 * command, visibility, an optional image and the positioning rectangle. Every setter goes through
 * SetProperty so bindings are told about changes. IsDeterminate has no field of its own and is
 * kept as the inverse of IsIndeterminate.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using WPFCommonViewModel.ViewModel;

namespace CaptureDotNet.ProgressWindow
{
    public class ProgressWindowVm : ViewModelBase
    {
        private Rect _positioningRect;
        /// <summary>
        /// Shown until a caller sets its own text.
        /// </summary>
        private string _progressText = "Capture Processing";
        /// <summary>
        /// Starts indeterminate, so percent updates are ignored by the wrapper until a caller asks
        /// for determinate mode.
        /// </summary>
        private bool _isIndeterminate = true;
        private bool _canCancel;
        private int _progressPercent;
        private bool _visible;
        private ICommand _cancelCommand;
        private string _title;
        private BitmapSource _bitmap;

        public Rect PositioningRect
        {
            get => _positioningRect;
            set => SetProperty(ref _positioningRect, value);
        }

        public string ProgressText
        {
            get => _progressText;
            set => SetProperty(ref _progressText, value);
        }

        public bool IsIndeterminate
        {
            get => _isIndeterminate;
            set
            {
                // IsDeterminate is derived from this field, so its change notice is raised only
                // when this value really changes.
                if (SetProperty(ref _isIndeterminate, value))
                {
                    OnPropertyChanged("IsDeterminate");
                }
            }
        }

        public bool IsDeterminate
        {
            get => !IsIndeterminate;
            // Setting IsDeterminate to true sets IsIndeterminate to false.
            set => IsIndeterminate = !value;
        }

        public bool CanCancel
        {
            get => _canCancel;
            set => SetProperty(ref _canCancel, value);
        }

        public int ProgressPercent
        {
            get => _progressPercent;
            set => SetProperty(ref _progressPercent, value);
        }

        public bool Visible
        {
            get => _visible;
            set => SetProperty(ref _visible, value);
        }

        public ICommand CancelCommand
        {
            get => _cancelCommand;
            set => SetProperty(ref _cancelCommand, value);
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        /// <summary>
        /// A non-null bitmap makes the wrapper open the image variant of the window instead of the
        /// plain one.
        /// </summary>
        public BitmapSource Bitmap
        {
            get => _bitmap;
            set => SetProperty(ref _bitmap, value);
        }
    }
}
