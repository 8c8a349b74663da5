using System;
using System.Threading;
using System.Windows;
using CaptureDotNet.RecorderUI.Frame;
using CaptureDotNet.RecorderUI.HUD.AutoScroll;
using CaptureDotNet.RecorderUI.SelectionWindow;
using WPFCommonControls.ExtensionMethods;
using WPFCommonViewModel.Command;
using SnagitCommonDotNetRes;

namespace CaptureDotNet.RecorderUI.HUD.Panoramic
{
    /// <summary>
    /// Drives a panoramic capture: a selection overlay, a frame around the recording area, the HUD
    /// with its preview, and a stitching progress window. Controller calls run on new threads so
    /// the UI thread is not blocked.
    /// </summary>
    public class DotNetPanoramicHUD : IPanoramicHUD
    {
        private readonly IPanoramicHUDController _controller;
        private readonly RecorderBoundaries _recorderBoundaries;

        private readonly RecorderSelectionWindowVm _recorderSelectionWindowVm;
        private readonly RecorderSelectionWindow _recorderSelectionWindow;

        private readonly RecorderFrameVm _recorderFrameVm;
        private readonly RecorderFrame _recorderFrameWindow;

        private readonly PanoramicHUDVm _panoramicHudVm;
        private readonly PanoramicHUD _panoramicHudWindow;
        private ProgressWindowVm _progressWindowVm;
        private ProgressWindow _progressWindow;


        public void UpdateScrollingPreview(IntPtr hbm, int bError)
        {
            // The integer status is cast straight to the enum, so its numeric values must stay in
            // step with the caller's codes.
            _panoramicHudVm.UpdatePreviewImage(hbm, (PanoramicHUDVm.PreviewImageStatus)bError);
        }

        public DotNetPanoramicHUD(IPanoramicHUDController controller)
        {
            _controller = controller;

            // All view models share one RecorderBoundaries instance, so SetRecordingArea reaches
            // the frame, the selection window and the progress window together.
            _recorderBoundaries = new RecorderBoundaries { RecordingArea = new Rect() };
            _recorderFrameVm = new RecorderFrameVm(_recorderBoundaries);
            _recorderFrameWindow = new RecorderFrame(_recorderFrameVm);

            _panoramicHudVm = new PanoramicHUDVm(_recorderBoundaries);
            _recorderSelectionWindowVm = new RecorderSelectionWindowVm(_recorderBoundaries)
            {
                HUDVm = _panoramicHudVm
            };
            _recorderSelectionWindow = new RecorderSelectionWindow(_recorderSelectionWindowVm);
            // Listeners are attached before the HUD window is created, so that no command can fire
            // without handlers.
            AttachListeners();

            _panoramicHudWindow = new PanoramicHUD(_panoramicHudVm);


            _recorderSelectionWindow.SetAsOwnerWhenLoaded(_panoramicHudWindow);

            _recorderSelectionWindowVm.Visible = true;
            _recorderSelectionWindowVm.IsVideoMode = false;
            _recorderFrameVm.Visible = false;


            _panoramicHudVm.IsHudVisible = true;
        }

        private void AttachListeners()
        {
            _panoramicHudVm.PanoramicStartEvent += OnPanoramicStart;
            _panoramicHudVm.PanoramicStopEvent += OnPanoramicStop;
            _panoramicHudVm.PanoramicCancelEvent += OnPanoramicCancel;
        }

        public void SetRecordingArea(Rect recordingArea)
        {
            _recorderBoundaries.RecordingArea = recordingArea;
        }

        public void ShowPanoramicHUD(bool disableVisualEffects)
        {
            _recorderSelectionWindowVm.UpdateDesktopImage();
            _recorderSelectionWindowVm.DisableVisualEffects = disableVisualEffects;
            _recorderSelectionWindowVm.RestartSelection();
            _recorderSelectionWindow.Show();

            _panoramicHudWindow.Show();
        }

        public void ShowProgress(bool isIndeterminate, bool canCancel)
        {
            // Only one progress window is ever created; later calls are ignored until the view
            // model is cleared, which this class never does.
            if (_progressWindowVm != null)
            {
                return;
            }
  
            _progressWindowVm = new ProgressWindowVm(_recorderBoundaries, Resources.IDS_PANORAMIC_PROGRESS_TEXT, isIndeterminate, canCancel) { Visible = true, StitchingProgressPercent = 0 };
            _progressWindow = new ProgressWindow(_progressWindowVm);

            _progressWindowVm.StitchingCanceledEvent += OnPanoramicCancel;
            _progressWindowVm.MinimizeProgressEvent += OnProgressMinimize;
            _progressWindow.Show();

        }

        public void UpdateProgress(int percentComplete)
        {
            // Ignored before ShowProgress is called and while the bar is indeterminate.
            if (_progressWindowVm == null || _progressWindowVm.IsIndeterminate) return;
            _progressWindowVm.StitchingProgressPercent = percentComplete;
        }

        public void ClosePanoramicHUD()
        {
            _recorderSelectionWindow.Close();
            _recorderFrameWindow.Close();
            _panoramicHudWindow.Close();
            _progressWindow?.Close();
        }

        #region Event Handlers

        private void OnPanoramicStart(object sender, EventArgs args)
        {
            // Clearing the owner detaches the HUD from the selection window before that window is
            // closed, so the HUD stays open.
            _panoramicHudWindow.Owner = null;
            _recorderSelectionWindowVm.Visible = false;
            _recorderSelectionWindowVm.Close();
            _recorderFrameVm.Visible = true;
            _recorderFrameWindow.Show();
            // With no controller, the UI still switches to recording mode, but no capture is
            // started.
            if (_controller == null) return;
            var captureThread = new Thread(() =>
            {
                _controller.Start(_recorderBoundaries.RecordingArea);
            });
            captureThread.Start();
        }

        private void OnPanoramicStop(object sender, EventArgs args)
        {
            // Cancel is disabled before stitching, and cancellation is routed through the progress
            // window from then on.
            _panoramicHudVm.CancelEnabled = false;
            ClosePanoramicHUD();
            ShowProgress(false, true);
            if (_controller == null) return;
            var captureThread = new Thread(_controller.Stop);
            captureThread.Start();
        }
        /// <summary>
        /// The controller is cancelled on a background thread while the windows close right away on
        /// the UI thread.
        /// </summary>
        private void OnPanoramicCancel(object sender, EventArgs args)
        {
            if (_controller == null) return;
            var captureThread = new Thread(_controller.Cancel);
            captureThread.Start();
            ClosePanoramicHUD();
        }

        private void OnProgressMinimize(object sender, EventArgs args)
        {
            _progressWindow.WindowState = WindowState.Minimized;
        }

        #endregion
    }
}
