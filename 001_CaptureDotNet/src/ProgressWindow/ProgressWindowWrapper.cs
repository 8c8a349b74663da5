/*
 * Drives a modal progress window for outside callers. It owns one view model whose cancel command
 * calls back into Cancel, refills that view model on each show, and picks the plain or image
 * window by whether a bitmap is set. Every ShowProgress overload ends in the three-argument one,
 * which blocks in ShowDialog until CloseProgressWindow or Cancel closes the window.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using CaptureDotNet.Utils;
using SnagitCommonDotNet.Registry;
using static ObsaDex.DependencyInjection.Dependency;
using ObsaDex.Win32;
using WPFCommonViewModel.Command;
using Resources = SnagitCommonDotNetRes.Resources;

namespace CaptureDotNet.ProgressWindow
{
    internal class ProgressWindowWrapper : IInteropProgressWindow, IProgressWindow
    {
        private readonly ProgressWindowVm _progressWindowVm;
        private readonly IProgressWindowController _progressWindowController;

        private IProgressWindowCancelController _cancelController;

        private Window _progressWindow;

        public event EventHandler Canceled;

        public ProgressWindowWrapper()
        {
            _progressWindowVm = new ProgressWindowVm
            {
                CancelCommand = new RelayCommand(Cancel)
            };

            _progressWindowController = DependencyContainer.Resolve<IProgressWindowController>();
        }

        public void SetCancelController(IProgressWindowCancelController controller)
        {
            _cancelController = controller;
        }

        /// <summary>
        /// Only this setter converts from pixels; the other overloads store the rectangle they get
        /// unchanged.
        /// </summary>
        public void SetPositioningRectPixels(Rect recordingArea)
        {
            _progressWindowVm.PositioningRect = recordingArea.PixelsToPoints();
        }

        public void ShowStitchingProgress()
        {
            var messageProvider = new StitchingMessageProvider();
            ShowProgress(Resources.IDS_PANORAMIC_PROGRESS_TITLE, false, true, messageProvider);
        }

        public void ShowStitchingProgress(Rect position)
        {
            _progressWindowVm.PositioningRect = position;
            ShowStitchingProgress();
        }

        public void ShowProgress(Rect position, string progressText, bool isIndeterminate, bool canCancel)
        {
            _progressWindowVm.PositioningRect = position;
            ShowProgress(progressText, isIndeterminate, canCancel);
        }

        public void ShowProgress(string title, bool isIndeterminate, bool canCancel, IMessageProvider messageProvider)
        {
            messageProvider.GetMessageAndEmoji(out string message, out string emoji);
            // With no message or no emoji, the title itself becomes the progress text and no image
            // is loaded.
            if (string.IsNullOrEmpty(message) || string.IsNullOrEmpty(emoji))
            {
                ShowProgress(title, isIndeterminate, canCancel);
                return;
            }

            _progressWindowVm.Title = title;
            var hBitmap = _progressWindowController.GetEmoji(30, emoji);

            // A zero handle means no emoji; the bitmap stays as it was and the plain window is
            // chosen if none is set.
            if (hBitmap != IntPtr.Zero)
            {
                var bitmap = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                // The BitmapSource keeps its own copy of the pixels, so the GDI handle can be
                // deleted right after. Freezing also lets the image be used from any thread.
                bitmap.Freeze();
                GDI32.DeleteObject(hBitmap);
                _progressWindowVm.Bitmap = bitmap;
            }

            // The provider's message becomes the progress text, while the title goes to the Title
            // property.
            ShowProgress(message, isIndeterminate, canCancel);
        }

        public void ShowProgress(string progressText, bool isIndeterminate, bool canCancel)
        {
            _progressWindowVm.ProgressText = progressText;
            _progressWindowVm.IsIndeterminate = isIndeterminate;
            _progressWindowVm.CanCancel = canCancel;
            _progressWindowVm.Visible = true;
            // Percent restarts at zero on every show.
            _progressWindowVm.ProgressPercent = 0;

            // The window type is chosen only when no window exists. A bitmap set while a window is
            // still open does not switch types until CloseProgressWindow clears the field.
            _progressWindow ??= _progressWindowVm.Bitmap == null ? (Window) new ProgressWindow(_progressWindowVm) : new ProgressWindowWithImage(_progressWindowVm);

            // ShowDialog blocks the caller until the window is closed.
            _progressWindow?.ShowDialog();
        }

        public void UpdateProgress(int percentComplete)
        {
            // In indeterminate mode the percent is dropped, not stored for later.
            if (_progressWindowVm.IsIndeterminate)
            {
                return;
            }

            _progressWindowVm.ProgressPercent = percentComplete;
        }

        public void CloseProgressWindow()
        {
            _progressWindow?.Close();
            _progressWindow = null;
            // The picture belongs to the closed show, so the next show picks its window afresh.
            _progressWindowVm.Bitmap = null;
        }

        /// <summary>
        /// Runs from the window's cancel command. Closing first ends the modal ShowDialog.
        /// </summary>
        private void Cancel()
        {
            CloseProgressWindow();

            if (_cancelController != null)
            {
                // The controller's Cancel runs on a new thread so this thread does not wait for
                // it.
                var cancelThread = new Thread(_cancelController.Cancel);
                cancelThread.Start();
            }

            // Raised right after the thread starts, without waiting for the cancel work to finish.
            Canceled?.Invoke(this, EventArgs.Empty);
        }
    }
}
