/*
 * Shows a stitching progress window over the recording area during auto-scroll capture. It routes
 * cancellation, whether it comes from the view model or the progress window, to the controller.
 * Call SetController and SetRecordingArea before ShowProgress: the window is placed from the
 * scaled recording area, and a cancel does nothing while no controller is set.
 */
using System;
using System.Threading;
using System.Windows;
using CaptureDotNet.ProgressWindow;
using SnagitCommonDotNetRes;

namespace CaptureDotNet.RecorderUI.HUD.AutoScroll
{
    class DotNetAutoScrollHUD : IAutoScrollHUD
    {
        private IAutoScrollHUDController _controller;
        private readonly RecorderBoundaries _recorderBoundaries;

        private readonly AutoScrollWindowVm _autoScrollHudVm;

        private readonly IProgressWindow _progressWindow = new ProgressWindowWrapper();
        /// <summary>
        /// Never reset, so each instance shows the progress window at most once.
        /// </summary>
        private bool _progressShown;

        public DotNetAutoScrollHUD()
        {
            _recorderBoundaries = new RecorderBoundaries { RecordingArea = new Rect() };
            _autoScrollHudVm = new AutoScrollWindowVm();
            AttachListeners();
        }

        private void AttachListeners()
        {
            _autoScrollHudVm.StitchingCancelEvent += OnStitchingCancel;
            _progressWindow.Canceled += OnStitchingCancel;
        }

        public void SetController(IAutoScrollHUDController controller)
        {
            _controller = controller;
        }

        public void SetRecordingArea(Rect recordingArea)
        {
            _recorderBoundaries.RecordingArea = recordingArea;
        }

        public void ShowProgress(bool isIndeterminate, bool canCancel)
        {
            if(_progressShown)
            {
                return;
            }
            _progressShown = true;

            // Blocks the caller until the window closes.
            _progressWindow.ShowProgress(_recorderBoundaries.RecordingAreaScaled, Resources.IDS_PANORAMIC_PROGRESS_TEXT, isIndeterminate, canCancel);
        }

        public void UpdateProgress(int percentComplete)
        {
            _progressWindow.UpdateProgress(percentComplete);
        }

        public void CloseAutoScrollHUD()
        {
            _progressWindow.CloseProgressWindow();
        }

        private void OnStitchingCancel(object sender, EventArgs args)
        {
            if (_controller == null) return;
            // Cancel runs on a new thread, so this handler returns at once and closes the window
            // without waiting for the controller.
            var captureThread = new Thread(_controller.Cancel);
            captureThread.Start();
            CloseAutoScrollHUD();
        }
    }


}
