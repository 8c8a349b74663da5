using System;
using System.Threading;
using System.Windows;
using SnagitCommonDotNetRes;

namespace CaptureDotNet.RecorderUI.HUD.AutoScroll
{
    /// <summary>
    /// Shows the stitching progress window for an auto-scroll capture. SetController must be called
    /// before cancel requests can reach anything.
    /// </summary>
    class DotNetAutoScrollHUD : IAutoScrollHUD
    {
        private IAutoScrollHUDController _controller;
        private readonly RecorderBoundaries _recorderBoundaries;

        private readonly AutoScrollWindowVm _autoScrollHudVm;

        private ProgressWindowVm _progressWindowVm;
        private ProgressWindow _progressWindow;

        public DotNetAutoScrollHUD()
        {
            _recorderBoundaries = new RecorderBoundaries { RecordingArea = new Rect() };
            _autoScrollHudVm = new AutoScrollWindowVm();
            AttachListeners();
        }

        private void AttachListeners()
        {
            _autoScrollHudVm.StitchingCancelEvent += OnStitchingCancel;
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
            if(_progressWindowVm != null)
            {
                return;
            }
            _progressWindowVm = new ProgressWindowVm(_recorderBoundaries, Resources.IDS_PANORAMIC_PROGRESS_TEXT, isIndeterminate, canCancel) { Visible = true, StitchingProgressPercent = 0};
            if(_progressWindow == null)
            {
                _progressWindow = new ProgressWindow(_progressWindowVm);
            }

            _progressWindowVm.StitchingCanceledEvent += OnStitchingCancel;
            _progressWindowVm.MinimizeProgressEvent += OnProgressMinimize;
            // ShowDialog blocks the caller until the window closes.
            _progressWindow.ShowDialog();
        }

        public void UpdateProgress(int percentComplete)
        {
            if (_progressWindowVm == null || _progressWindowVm.IsIndeterminate)
                return;

            _progressWindowVm.StitchingProgressPercent = percentComplete;
        }

        public void CloseAutoScrollHUD()
        {
            if (_progressWindow != null) _progressWindow.Close();
        }

        private void OnStitchingCancel(object sender, EventArgs args)
        {
            if (_controller == null) return;
            var captureThread = new Thread(_controller.Cancel);
            captureThread.Start();
            // The close happens right after the cancel thread starts, without waiting for it to
            // finish.
            CloseAutoScrollHUD();
        }

        private void OnProgressMinimize(object sender, EventArgs args)
        {
            _progressWindow.WindowState = WindowState.Minimized;
        }
    }


}
