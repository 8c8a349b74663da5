using System;
using System.Threading;
using System.Windows;
using CaptureDotNet.ProgressWindow;
using Selection.UI;
using SnagitCommonDotNet.Redirect;
using WPFCommonControls.ExtensionMethods;
using WPFCommonViewModel.Command;
using SnagitCommonDotNetRes;

namespace CaptureDotNet.RecorderUI.HUD.Panoramic
{
    /// <summary>
    /// Drives a panoramic capture over the area the engine selected: the HUD with its preview,
    /// and a stitching progress window. Controller calls run on new threads so the UI thread is
    /// not blocked.
    /// </summary>
    public class PanoramicCaptureHUD : IPanoramicHUD
    {
        private readonly IPanoramicHUDController _controller;
        private readonly RecorderBoundaries _recorderBoundaries;

        private readonly PanoramicHUDVm _panoramicHudVm;
        private readonly PanoramicHUD _panoramicHudWindow;
        private readonly IProgressWindow _progressWindow;
        private bool _progressShown;


        public void UpdateScrollingPreview(IntPtr hbm, int bError)
        {
            // The integer status is cast straight to the enum, so its numeric values must stay in
            // step with the caller's codes.
            _panoramicHudVm.UpdatePreviewImage(hbm, (PreviewImageStatus)bError);
        }

        public PanoramicCaptureHUD(IPanoramicHUDController controller, IProgressWindow progressWindow)
        {
            _controller = controller;
            _progressWindow = progressWindow;

            // The HUD and the progress window share one RecorderBoundaries instance, so
            // SetRecordingArea reaches both.
            _recorderBoundaries = new RecorderBoundaries { RecordingArea = new Rect() };

            _panoramicHudVm = new PanoramicHUDVm(_recorderBoundaries);
            // Listeners are attached before the HUD window is created, so that no command can fire
            // without handlers.
            AttachListeners();

            _panoramicHudWindow = new PanoramicHUD(_panoramicHudVm);

            _panoramicHudVm.IsHudVisible = true;
        }

        public void UpdateScrollingPreview(nint hbm, int bError, bool scrollDetected)
        {
            UpdateScrollingPreview(hbm, bError);
        }

        /// <summary>
        /// Without a manual start the capture starts as soon as the HUD is shown.
        /// </summary>
        public void ShowPanoramicHUD(bool disableVisualEffects, bool manualStart)
        {
            _panoramicHudWindow.Show();
            if (!manualStart)
                _panoramicHudVm.PanoramicCommand.Execute(null);
        }

        private void AttachListeners()
        {
            _panoramicHudVm.PanoramicStartEvent += OnPanoramicStart;
            _panoramicHudVm.PanoramicStopEvent += OnPanoramicStop;
            _panoramicHudVm.PanoramicCancelEvent += OnPanoramicCancel;
            _progressWindow.Canceled += OnPanoramicCancel;
        }

        public void SetRecordingArea(Rect recordingArea)
        {
            _recorderBoundaries.RecordingArea = recordingArea;
        }

        public void ShowPanoramicHUD(bool disableVisualEffects)
        {
            ShowPanoramicHUD(disableVisualEffects, true);
        }

        public void ShowProgress(bool isIndeterminate, bool canCancel)
        {
            // The progress window is shown only once; later calls are ignored.
            if (_progressShown)
            {
                return;
            }
            _progressShown = true;

            // Modal: returns once ClosePanoramicHUD or cancel closes it.
            _progressWindow.ShowProgress(_recorderBoundaries.RecordingAreaScaled, Resources.IDS_PANORAMIC_PROGRESS_TEXT, isIndeterminate, canCancel);

        }

        public void UpdateProgress(int percentComplete)
        {
            // Ignored while the bar is indeterminate.
            _progressWindow.UpdateProgress(percentComplete);
        }

        public void ClosePanoramicHUD()
        {
            _panoramicHudWindow.Close();
            _progressWindow.CloseProgressWindow();
        }

        #region Event Handlers

        private void OnPanoramicStart(object sender, EventArgs args)
        {
            // With no controller, the UI still switches to recording mode, but no capture is
            // started.
            if (_controller == null) return;
            var captureThread = new Thread(() =>
            {
                if (_controller.Start(_recorderBoundaries.RecordingArea) == ScrollingCaptureResult.Failed)
                    _panoramicHudWindow.Dispatcher.BeginInvoke(new Action(ShowCaptureError));
            });
            captureThread.Start();
        }

        /// <summary>
        /// A failed capture is told in the scrolling capture error window; its link opens the help.
        /// </summary>
        private void ShowCaptureError()
        {
            var errorWindow = new ScrollingCaptureErrorWindow((sender, args) =>
                ObsaDex.DependencyInjection.Dependency.DependencyContainer.Resolve<IRedirect>().LaunchRedirect(Redirects.ScrollingCaptureHelp));
            errorWindow.SetScrollingErrorType(ScrollingCaptureError.ScrollingErrType.ERR_CAPTURE_FAILED);
            errorWindow.Show();
        }

        private void OnPanoramicStop(object sender, EventArgs args)
        {
            // Cancel is disabled before stitching, and cancellation is routed through the progress
            // window from then on.
            _panoramicHudVm.CancelEnabled = false;
            ClosePanoramicHUD();
            if (_controller != null)
            {
                var captureThread = new Thread(_controller.Stop);
                captureThread.Start();
            }
            ShowProgress(false, true);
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

        #endregion
    }
}
