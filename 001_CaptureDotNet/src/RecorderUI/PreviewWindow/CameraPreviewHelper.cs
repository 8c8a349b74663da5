namespace CaptureDotNet.RecorderUI.PreviewWindow
{
    using System;
    using System.ComponentModel;
    using System.Threading;
    using System.Windows;
    using System.Windows.Media;
    using CaptureDotNet.RecorderUI.HUD;
    using CaptureDotNet.Utils;
    using MonitorAware.Models;
    using SnagitCommonDotNet.Registry;
    using WPFCommonControls.ExtensionMethods;
    using WPFCommonViewModel.Command;
    using SnagitCommonDotNet.Utilities;

    using PreviewWindow = global::RecorderUI.CameraPreviewWindow;

    /// <summary>
    /// Helper to manage a camera preview.
    /// </summary>
    public class CameraPreviewHelper : ICameraPreviewHelper, IDisposable
    {
        private PreviewWindow _previewWindow;
        private WebcamSwapWindow _webcamSwapWindow;
        private WebcamSwapWindowViewModel _webcamSwapWindowViewModel;
        private string _cameraDevicePath;
        private string _audioDeviceId;

        private Size _pipSize;
        private Rect _selectionPoints;
        private double _scale = 0.25;
        private bool _updatingClipShape;

        private readonly IRecorderUIController _controller;
        private ICameraPreviewInterop _camPreviewInterop;

        /// <summary>
        /// Gets or sets a value indicating whether this preview should be masked during capture. This feature is only available on
        /// Windows 11 24H2 and later.
        /// </summary>
        public bool EnableMasking { get; set; } = true;

        private IPreviewWindowHelper _previewWindowHelper;
        /// <summary>
        /// Initializes a new instance of the <see cref="CameraPreviewHelper"/> class.
        /// </summary>
        /// <param name="controller">The recorder user interface controller.</param>
        /// <param name="previewWindowHelper">The preview window helper.</param>
        public CameraPreviewHelper(IRecorderUIController controller, IPreviewWindowHelper previewWindowHelper)
        {
            _controller = controller;
            Previewing = false;
            IsPipCameraEnabled = false;
            _previewWindowHelper = previewWindowHelper;
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="CameraPreviewHelper"/> class.
        /// </summary>
        ~CameraPreviewHelper()
        {
            Dispose(false);
        }

        /// <summary>
        /// Setup the camera
        /// </summary>
        /// <param name="webcamDevicePath">The camera device path</param>
        /// <param name="audioDeviceId">The audio device id.</param>
        /// <param name="camPreviewInterop">Interop for camera</param>
        public void Setup(string webcamDevicePath, string audioDeviceId, ICameraPreviewInterop camPreviewInterop)
        {
            // The controller is told about a device change only when a path was set before and it
            // differs, so the first Setup call never raises it.
            if (_cameraDevicePath != null && _cameraDevicePath != webcamDevicePath)
            {
                _controller.OnCameraDeviceChanged(webcamDevicePath);
            }

            _cameraDevicePath = webcamDevicePath;
            _audioDeviceId    = audioDeviceId;
            _camPreviewInterop = camPreviewInterop;
        }

        /// <summary>
        /// Cleanup preview helper
        /// </summary>
        public void Cleanup()
        {
            ShutDownPreview();
            _previewWindow?.Close();
        }

        /// <summary>
        /// Initialize recording controlling settings
        /// </summary>
        public void InitializeRecordingControllingSettings()
        {
            // CameraAvailable is cleared before the settings thread starts. The thread is a
            // foreground thread, so it keeps running even if the UI goes away first.
            CameraAvailable = false;
            var initSettings = new Thread(
                () =>
                {
                    _controller.OnInitializeRecordingSettings(false, _cameraDevicePath, _audioDeviceId);
                });

            initSettings.Start();
        }

        /// <summary>
        /// Set the clip shape
        /// </summary>
        /// <param name="shape">The shape type</param>
        /// <param name="previewRect">The preview area</param>
        public void SetClipShape(PreviewClipShape shape, Rect previewRect)
        {
            if (!Previewing || SelectedWebcamPlacement == WebcamPlacement.Fullscreen)
            {
                return;
            }

            // While this flag is set, LocationChanged events caused by the update below do not
            // move the swap window.
            _updatingClipShape = true;

            if (shape == PreviewClipShape.Circle)
            {
                // Corner radius is a fraction: 1.0 makes a circle, 0.25 rounds the corners and 0
                // leaves square corners.
                _camPreviewInterop.SetCornerRadius(1.0);
            }
            else if (shape == PreviewClipShape.RoundedSquare || shape == PreviewClipShape.RoundedRectangle)
            {
                _camPreviewInterop.SetCornerRadius(0.25);
            }
            else
            {
                _camPreviewInterop.SetCornerRadius(0);
            }
            // The rectangle shapes keep 16:9 and the others are square, so a 320-wide rectangle is
            // 180 high and a 320-wide circle is 320 high.
            _previewWindow.AspectRatio = (shape == PreviewClipShape.Rectangle || shape == PreviewClipShape.RoundedRectangle)
                ? new Size(16, 9)
                : new Size(1, 1);
            _previewWindow.Update(previewRect, SelectedWebcamPlacement);
            _updatingClipShape = false;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the selected camera is enabled, if a camera is available.
        /// </summary>
        public bool CameraAvailable { get; set; }

        /// <summary>
        /// Gets a value indicating a preview is available.
        /// </summary>
        public bool Previewing { get; private set; }

        /// <summary>
        /// Gets or sets the current camera overlay placement, which is either full screen or one of the corners.
        /// </summary>
        public WebcamPlacement SelectedWebcamPlacement { get; set; }

        /// <summary>
        /// Last PiP placement
        /// </summary>
        public WebcamPlacement LastPipPlacement { get; set; }

        /// <summary>
        /// If a PiP camera is enabled. Doesn't imply fullscreen or PiP, simply
        /// that the camera is enabled.
        /// </summary>
        public bool IsPipCameraEnabled { get; set; }

        /// <summary>
        /// The PiP scale, synced with the preview window (if any) and used as default when creating preview windows
        /// </summary>
        public double PipScale
        {
            get
            {
                // While a window exists its live scale wins, and the setter only changes the
                // default for the next window; it does not resize the current one.
                return _previewWindow?.PipScale ?? _scale;
            }

            set
            {
                _scale = value;
            }
        }

        /// <summary>
        /// Gets the tooltip which should be displayed on the webcam swap button.
        /// </summary>
        public string WebcamSwapTooltip
        {
            get
            {
                // The tooltip is empty unless the mouse is over the swap window. In PiP it offers
                // to maximize, and in full screen it offers to minimize.
                var r = "";

                if (_webcamSwapWindow?.IsMouseOver ?? false)
                {
                    r = SelectedWebcamPlacement != WebcamPlacement.Fullscreen
                        ? SnagitCommonDotNetRes.Resources.WebcamSwapMaximizeTooltip
                        : SnagitCommonDotNetRes.Resources.WebcamSwapMinimizeTooltip;
                }

                return r;
            }
        }

        /// <summary>
        /// Gets the Preview Window
        /// </summary>
        /// <returns>The preview window</returns>
        public Window GetWindow()
        {
            return _previewWindow;
        }

        /// <summary>
        /// Gets the Webcam Swap Window
        /// </summary>
        /// <returns>The webcam swap window</returns>
        public Window GetWebcamSwapWindow()
        {
            return _webcamSwapWindow;
        }

        /// <summary>
        /// Raised after a user unclicks from a resize operation on the PiP camera preview window.
        /// </summary>
        /// <param name="sender">Object which raised this event.</param>
        /// <param name="e">Event args for this event.</param>
        private void OnWindowResizeCompleted(object sender, EventArgs e)
        {
            // prevents a cancelled resize from firing the PipPreviewWindowResized event
            if (_pipSize.Height != _previewWindow.Height && _pipSize.Width != _previewWindow.Width &&
                _pipSize.Height != 0 && _pipSize.Width != 0)
            {
                // The event fires only when both dimensions changed and an earlier PiP size was
                // recorded. A zero size (full screen, or not shown yet) suppresses it.
                this.PipPreviewWindowResized?.Invoke(this, EventArgs.Empty);
            }

            // The recorded size is refreshed even when no event fired, so the next resize is
            // compared against the current window.
            _pipSize.Width = _previewWindow.Width;
            _pipSize.Height = _previewWindow.Height;
            PipWindowDisplayCompleted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Event handler to catch window placement changed events
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The event args</param>
        private void WindowPlacementChanged(object sender, EventArgs e)
        {
            SelectedWebcamPlacement = (WebcamPlacement)_previewWindow.Placement;
            if (this.PipWindowDragged == null)
            {
                return;
            }

            this.PipWindowDragged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Event handler to catch preview window closed events
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The event args</param>
        private void OnPreviewWindowClosed(object sender, EventArgs e)
        {
            _previewWindow.Closed -= OnPreviewWindowClosed;
            _previewWindow.PlacementChanged -= WindowPlacementChanged;
            _previewWindow.ResizeCompleted -= OnWindowResizeCompleted;
            _previewWindow.LocationChanged -= OnPreviewWindowLocationChanged;
            _previewWindow.Loaded -= OnPreviewWindowLoaded;

            if (_webcamSwapWindow != null)
            {
                _webcamSwapWindow.MouseEnter -= OnMouseEnterExitWebcamSwap;
                _webcamSwapWindow.MouseLeave -= OnMouseEnterExitWebcamSwap;
                // The swap window has no owner, so it is not closed along with the preview.
                _webcamSwapWindow.Close();
            }

            DisconnectFromParentWindow();

            _previewWindow.Dispose();
            _previewWindow = null;
            _webcamSwapWindow = null;
        }

        /// <summary>
        /// Show the camera preview.
        /// </summary>
        /// <param name="previewRect">The input preview area.</param>
        /// <param name="parentWindow">The parent window.</param>
        /// <param name="childWindow">The child window.</param>
        public void ShowPreview(Rect previewRect, Window parentWindow = null, Window childWindow = null)
        {
            Previewing = true;
            ShowCameraPreviewWithPiP(previewRect, parentWindow, childWindow);
        }

        /// <summary>
        /// Show the camera preview with picture-in-picture.
        /// </summary>
        /// <param name="previewRect">The input preview area.</param>
        /// <param name="parentWindow">The parent window</param>
        /// <param name="childWindow">The child window</param>
        private void ShowCameraPreviewWithPiP(Rect previewRect, Window parentWindow = null, Window childWindow = null)
        {
            if (_previewWindow == null)
            {
                // With masking on, the window may be transparent only where Windows can still
                // exclude transparent windows from capture. With masking off, transparency follows
                // corner-radius support.
                var enableWindowMasking = (!EnableMasking && _camPreviewInterop.CornerRadiusSupported()) ||
                                          (EnableMasking && WindowsAllowsMaskingTransparentWPFWindows());

                _previewWindow = _previewWindowHelper.CreatePreviewWindow(PipScale, new Size(16, 9), enableWindowMasking, EnableMasking);
                _previewWindow.Closed += OnPreviewWindowClosed;
                _previewWindow.PlacementChanged += WindowPlacementChanged;
                _previewWindow.ResizeCompleted += OnWindowResizeCompleted;
                _previewWindow.LocationChanged += OnPreviewWindowLocationChanged;
                _previewWindow.Loaded += OnPreviewWindowLoaded;
            }

            if (_webcamSwapWindowViewModel == null)
            {
                _webcamSwapWindowViewModel = new WebcamSwapWindowViewModel
                {
                    FullScreenToggled        = SelectedWebcamPlacement == WebcamPlacement.Fullscreen,
                    ToggleFullScreenCommand  = new RelayCommand(ToggleFullScreenCommand),
                    EnableMasking            = HideSnagitOnCapture(),
                };
            }

            // The swap button window is created only when masking is off.
            if (!EnableMasking && _webcamSwapWindow == null)
            {
                _webcamSwapWindow = new WebcamSwapWindow
                {
                    AllowsTransparency          = !_webcamSwapWindowViewModel.EnableMasking,
                    DataContext                 = _webcamSwapWindowViewModel,
                    Topmost                     = true,
                };
                _webcamSwapWindow.MouseEnter    += OnMouseEnterExitWebcamSwap;
                _webcamSwapWindow.MouseLeave    += OnMouseEnterExitWebcamSwap;
            }

            if (SelectedWebcamPlacement != WebcamPlacement.Fullscreen)
            {
                // The last corner is remembered so that leaving full screen, and placing the swap
                // button while in full screen, can go back to it.
                LastPipPlacement = SelectedWebcamPlacement;
            }

            // Have previewWindow follow parent window. No-op if parent is unchanged.
            if (_previewWindow.Owner != parentWindow)
            {
                // The Closing handler on the old owner must be removed before the owner is
                // replaced, or the old parent would still detach the new one.
                DisconnectFromParentWindow();

                _previewWindow.Owner = parentWindow;

                // Update Preview that Animator or ScreenDraw has just been closed so child window needs to close, too.
                if (_previewWindow?.Owner != null)
                {
                    _previewWindow.Owner.Closing += ParentWindowOnClosing;
                }
            }

            if (childWindow != null)
            {
                this.MakeChild(childWindow);
            }

            // Makes sure we are the right size and position.
            var pixelLocation = previewRect.PointsToPixels();
            _previewWindow.MoveWindow(pixelLocation.X, pixelLocation.Y, pixelLocation.Width, pixelLocation.Height);

            // will use window location to change to hardware dpi scalar, as it depends on the location of the recording window
            var hwDpi = PresentationSource.FromVisual(_previewWindow)?.CompositionTarget?.TransformToDevice.M11 ?? 1;
            // This converts between system DPI and the DPI of the monitor the window is on. For
            // example, with system 144 DPI (1.5) and monitor scale 1.5 it is 1.0, and with monitor
            // scale 1.0 it is 1.5.
            var dpi = DpiChecker.GetSystemDpi().X / StandardValues.StandardDpiX / hwDpi;
            _previewWindow.Height = previewRect.Height * dpi;
            // Width always follows a 16:9 ratio from the height, so a height of 540 gives a width
            // of 960.
            _previewWindow.Width = _previewWindow.Height * (16d / 9d);
            _previewWindow.PipScale = PipScale;
            // The window stays invisible until the first camera sample arrives. OnSampleReceived
            // then sets opacity to 1.
            _previewWindow.Opacity = 0;

            // Preview window must not be transparent otherwise camera stream resources are never released because
            // GPU will never redraw the window.
            _previewWindow.Show();

            // Removing the handler before adding it prevents a second subscription when the
            // preview is shown again.
            _camPreviewInterop.SampleReceivedEvent -= OnSampleReceived;
            _camPreviewInterop.SampleReceivedEvent += OnSampleReceived;
            IsPipCameraEnabled = _camPreviewInterop.StartWebcam(_previewWindow.Handle);

            _previewWindow.Update(previewRect, SelectedWebcamPlacement);

            _previewWindow.Background = SelectedWebcamPlacement == WebcamPlacement.Fullscreen
                ? Brushes.Black
                : new SolidColorBrush(Color.FromArgb(1, 0, 0, 0));
            _camPreviewInterop.SetLetterboxed(SelectedWebcamPlacement == WebcamPlacement.Fullscreen);

            // The selection rectangle is stored so the swap button can decide which corner the
            // preview is in.
            _selectionPoints = previewRect;
        }

        /// <summary>
        /// Handler for a received sample. Shows the preview once the first sample has arrived.
        /// </summary>
        /// <param name="obj">The sender of the event</param>
        /// <param name="e">The event args</param>
        public void OnSampleReceived(object obj, EventArgs e)
        {
            // The handler removes itself, so only the first sample after StartWebcam reveals the
            // window.
            _camPreviewInterop.SampleReceivedEvent -= OnSampleReceived;

            UtilityMethods.CallOnUIThread(() =>
            {
                // The preview may have been shut down between the sample arriving and this
                // callback running on the UI thread.
                if (_previewWindow == null)
                {
                    return;
                }

                _previewWindow.Opacity = 1;
                _previewWindow.Show();
                _webcamSwapWindow?.Show();
                UpdateWebcamSwapPlacement();

                if (SelectedWebcamPlacement != WebcamPlacement.Fullscreen)
                {
                    _pipSize.Width = _previewWindow.Width;
                    _pipSize.Height = _previewWindow.Height;
                }
                else
                {
                    // In full screen the PiP size is reset to zero so that the next resize does
                    // not raise PipPreviewWindowResized.
                    _pipSize = new Size();
                }

                PreviewWindowActivated?.Invoke(this, EventArgs.Empty);
            }, false);
        }

        /// <summary>
        /// Copied from ScreenCaptureHelper, because the animator and screendraw windows can't cast to a window without referencing RecorderUI.
        /// We don't need the other child windows at the moment, so to keep from partial implementing IRecorderChildWindow for the animator,
        /// it is copied in.
        /// </summary>
        /// <param name="childWindow">The child window.</param>
        public void MakeChild(Window childWindow)
        {
            MakeChild(childWindow, _previewWindow);
        }

        /// <summary>
        /// Makes a window a child of some other window.
        /// </summary>
        /// <param name="childWindow">The child window.</param>
        /// <param name="previewWindow">The preview window.</param>
        private static void MakeChild(Window childWindow, Window previewWindow)
        {
            // Copied from ScreenCaptureHelper, because the animator and screendraw windows can't cast to a window
            // without referencing RecorderUI. We don't need the other child windows at the moment, so to keep from
            // partial implementing IRecorderChildWindow for the animator, it is copied in.
            if (previewWindow != null && childWindow != null )
            {
                // If the preview is currently owned by the child, making the child owned by the
                // preview would create an ownership cycle, so that link is broken first.
                if (previewWindow.Owner == childWindow)
                {
                    previewWindow.Owner = null;
                }

                childWindow.Owner = previewWindow;

                if (childWindow.ShowInTaskbar)
                {
                    childWindow.ShowInTaskbar = false;
                    childWindow.ShowInTaskbar = true;
                }
            }
        }

        /// <summary>
        /// Occurs when parent window is closing
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="cancelEventArgs">Cancel Event args</param>
        private void ParentWindowOnClosing(object sender, CancelEventArgs cancelEventArgs)
        {
            DisconnectFromParentWindow();
        }

        /// <summary>
        /// Disconnects us from the parent window.
        /// </summary>
        private void DisconnectFromParentWindow()
        {
            if (_previewWindow?.Owner != null)
            {
                _previewWindow.Owner.Closing -= ParentWindowOnClosing;
                _previewWindow.Owner = null;
            }
        }

        /// <summary>
        /// Shutdown the preview
        /// </summary>
        public void ShutDownPreview()
        {
            // A hidden preview (HidePreview) still has its window and a running camera to stop.
            if (!Previewing && _previewWindow == null)
            {
                return;
            }

            Previewing = false;

            if (_previewWindow == null)
            {
                return;
            }

            // The live scale is saved before the window is closed, so the next preview window
            // opens at the same size.
            PipScale = _previewWindow.PipScale;
            _webcamSwapWindow?.Hide();
            HidePreviewWindow(_previewWindow);
            _camPreviewInterop.Stop();
            IsPipCameraEnabled = false;
            _previewWindow?.Close();
            _previewWindow = null;
            _camPreviewInterop.SampleReceivedEvent -= OnSampleReceived;
        }

        /// <summary>
        /// Hides the preview
        /// </summary>
        public void HidePreview()
        {
            if (!Previewing)
            {
                return;
            }

            Previewing = false;

            if (_previewWindow == null)
            {
                return;
            }

            _webcamSwapWindow?.Hide();
            HidePreviewWindow(_previewWindow);
        }

        /// <summary>
        /// Hides a preview window
        /// </summary>
        /// <param name="previewWindow">The preview window</param>
        private static void HidePreviewWindow(Window previewWindow)
        {
            foreach (System.Windows.Window window in previewWindow.OwnedWindows)
            {
                if (window != null)
                {
                    // Owned windows are handed to the preview's owner. When the preview is later
                    // closed in ShutDownPreview, WPF would otherwise close them along with it.
                    window.Owner = previewWindow.Owner;
                }
            }

            previewWindow.Hide();
        }

        /// <summary>
        /// Set if the camera is live
        /// </summary>
        /// <param name="cameraIsLive">Bool if camera is live</param>
        public void SetCameraIsLive(bool cameraIsLive)
        {
            SetCameraIsLive(cameraIsLive, _previewWindow);
        }

        /// <summary>
        /// Set camera is live
        /// </summary>
        /// <param name="cameraIsLive">Bool if camera is live</param>
        /// <param name="previewWindow">The preview window</param>
        private static void SetCameraIsLive(bool cameraIsLive, Window previewWindow)
        {
            if (previewWindow != null)
            {
                previewWindow.Visibility = cameraIsLive ?
                    Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Event raised after pip preview is shown
        /// </summary>
        public event EventHandler PreviewWindowActivated;

        /// <summary>
        /// Event raised after pip preview is moved.
        /// </summary>
        public event EventHandler PipWindowDragged;

        /// <summary>
        /// Event raised after pip preview has finished being drawn.
        /// </summary>
        public event EventHandler PipWindowDisplayCompleted;

        /// <summary>
        /// Event raised after the PiP camera preview window is resized by a user.
        /// </summary>
        public event EventHandler PipPreviewWindowResized;

        /// <summary>
        /// Event raised after the user selects the full screen camera view.
        /// </summary>
        public event EventHandler FullScreenToggled;

        /// <summary>
        /// Event raised when the cursor enters or leaves the webcam swap window.
        /// </summary>
        public event EventHandler MouseEnterExitWebcamSwap;

        /// <summary>
        /// Dispose of the camera preview helper
        /// </summary>
        /// <param name="disposing">True if disposing</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_previewWindow != null)
                {
                    DisconnectFromParentWindow();
                    _previewWindow.Dispose();
                    _previewWindow = null;
                }

                // The interop is only stopped when disposing. The finalizer path touches nothing.
                _camPreviewInterop.SampleReceivedEvent -= OnSampleReceived;
                _camPreviewInterop.Stop();
            }
        }

        /// <summary>
        /// Dispose of the preview window
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Change the webcam location
        /// </summary>
        /// <param name="selectedWebcamPlacement">The selected location for the webcam</param>
        /// <param name="previewRect">The preview area</param>
        public void UpdateWebcamPlacement(WebcamPlacement selectedWebcamPlacement, Rect previewRect)
        {
            SelectedWebcamPlacement = selectedWebcamPlacement;
            
            if (selectedWebcamPlacement != WebcamPlacement.Fullscreen)
            {
                LastPipPlacement = selectedWebcamPlacement;
            }
            
            if (_previewWindow == null)
            {
                return;
            }

            // If we set the background to Black (or anything opaque), it will not be too visible because the PiP preview window
            // is always displayed over the camera preview window, so it is okay to set the background to black when it is changed
            // to FullScreen webcam
            var visible = _previewWindow.IsVisible;
            
            _previewWindow.Update(previewRect, selectedWebcamPlacement);

            if (visible)
            {
                switch (SelectedWebcamPlacement)
                {
                    case WebcamPlacement.Fullscreen:
                        _camPreviewInterop.SetCornerRadius(0);
                        _camPreviewInterop.SetLetterboxed(true);
                        _previewWindow.Background = Brushes.Black;
                        _webcamSwapWindowViewModel.FullScreenToggled = true;
                        break;
                    default:
                        _camPreviewInterop.SetLetterboxed(false);
                        _previewWindow.Background = new SolidColorBrush(Color.FromArgb(1, 0, 0, 0));
                        _webcamSwapWindowViewModel.FullScreenToggled = false;
                        break;
                }

                UpdateWebcamSwapPlacement();
                PipWindowDisplayCompleted?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handles the full screen toggle event.
        /// </summary>
        private void ToggleFullScreenCommand()
        {
            this.FullScreenToggled?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Handles the camera preview window's location changed event.
        /// </summary>
        /// <param name="sender">Object which raised this event.</param>
        /// <param name="e">Event args for this event.</param>
        private void OnPreviewWindowLocationChanged(object sender, EventArgs e)
        {
            // Moves made during a resize or a clip-shape update are skipped, so the swap button is
            // not repositioned on every intermediate step.
            if (_previewWindow.IsVisible && !_previewWindow.IsResizing && !_updatingClipShape)
            {
                UpdateWebcamSwapPlacement();
            }
        }

        /// <summary>
        /// Handles the camera preview window's loaded event.
        /// </summary>
        /// <param name="sender">Object which raised this event.</param>
        /// <param name="e">Event args for this event.</param>
        private void OnPreviewWindowLoaded(object sender, RoutedEventArgs e)
        {
            if (_webcamSwapWindow != null)
            {
                UpdateWebcamSwapPlacement();
            }
        }

        /// <summary>
        /// Handles the mouse entering or leaving the webcam swap window.
        /// </summary>
        /// <param name="sender">Object which raised this event.</param>
        /// <param name="e">Event args for this event.</param>
        private void OnMouseEnterExitWebcamSwap(object sender, EventArgs e)
        {
            this.MouseEnterExitWebcamSwap?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Handles updating the webcam swap window's position relative to the preview window's selected webcam placement.
        /// </summary>
        private void UpdateWebcamSwapPlacement()
        {
            if (_webcamSwapWindow == null)
            {
                return;
            }

            var hwDpi = PresentationSource.FromVisual(_previewWindow)?.CompositionTarget?.TransformToDevice.M11 ?? 1;
            double checkerDpi = DpiChecker.GetSystemDpi().X / StandardValues.StandardDpiX;
            // This factor is the inverse of the one in ShowCameraPreviewWithPiP. It converts the
            // window's position back into the coordinate space of the selection rectangle.
            double dpi = hwDpi / checkerDpi;

            var placement = WebcamPlacement.Fullscreen;

            if (_previewWindow.Placement != global::RecorderUI.PipPlacement.None)
            {
                var selectionMidpoint = new System.Windows.Point(
                    _selectionPoints.Left + (_selectionPoints.Width / 2),
                    _selectionPoints.Top + (_selectionPoints.Height / 2));
                var previewMidpoint = new System.Windows.Point(
                    _previewWindow.Left + (_previewWindow.Width / 2),
                    _previewWindow.Top + (_previewWindow.Height / 2));
                previewMidpoint = new System.Windows.Point(
                    previewMidpoint.X * dpi,
                    previewMidpoint.Y * dpi);

                // The corner is chosen by comparing midpoints. A preview centre at or above and at
                // or left of the selection centre gives TopLeft.
                var verticalPlacementString = previewMidpoint.Y <= selectionMidpoint.Y ? "Top" : "Bottom";
                var horizontalPlacementString = previewMidpoint.X <= selectionMidpoint.X ? "Left" : "Right";

                // The two strings must combine to a WebcamPlacement member name, such as TopLeft
                // or BottomRight.
                placement = (WebcamPlacement)Enum.Parse(typeof(WebcamPlacement), verticalPlacementString + horizontalPlacementString);
            }

            Rect previewRect;
            if (placement == WebcamPlacement.Fullscreen)
            {
                // In full screen the button is placed 12 units inside the edges, at the corner of
                // the last PiP placement.
                const int paddingSize = 12;
                previewRect = new Rect(_previewWindow.Left + paddingSize, _previewWindow.Top + paddingSize, _previewWindow.Width - 2 * paddingSize, _previewWindow.Height - 2 * paddingSize);
                placement = LastPipPlacement;
            }
            else
            {
                previewRect = new Rect(_previewWindow.Left, _previewWindow.Top, _previewWindow.Width, _previewWindow.Height);
            }

            var left = previewRect.Left;
            var top = previewRect.Top;

            if (placement == WebcamPlacement.TopRight || placement == WebcamPlacement.BottomRight)
            {
                // On the right-hand corners the button's right edge lines up with the preview's
                // right edge.
                left += previewRect.Width - _webcamSwapWindow.Width;
            }
            if (placement == WebcamPlacement.BottomLeft || placement == WebcamPlacement.BottomRight)
            {
                top += previewRect.Height - _webcamSwapWindow.Height;
            }

            _webcamSwapWindow.Left = left;
            _webcamSwapWindow.Top = top;
        }

        /// <summary>
        /// Gets a value indicating whether the user's registry preference for hiding the application on recording starts (capture) is true
        /// </summary>
        /// <returns>true if registry says hide recorder from captures; otherwise, false.</returns>
        private bool HideSnagitOnCapture()
        {
            // This is a bit test on the stored preference, so other flags in the same value do not
            // matter.
            return ((RegistryConfig.GetValue(PreferenceIndex.App_Behaviors_HideObsaDexSnagitOnRecord) & RegistryConfig.PREF_HIDEONCAPTURE) != 0);
        }

        /// <summary>
        /// Version checking for the masking feature on transparent windows
        /// </summary>
        /// <returns>If the window allows transparency</returns>
        private bool WindowsAllowsMaskingTransparentWPFWindows()
        {
            // Windows 11, 24H2 was the first version enabling functionality to set WPF transparent windows
            // to still be exclusively hidden from capture
            if (IsWin11_24H2_OrLater())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Detect if current version of Windows is Windows 11 24H2 or later
        /// </summary>
        /// <returns>True if Windows 11 24H2 or later</returns>
        private bool IsWin11_24H2_OrLater()
        {
            // For example, 10.0.22631 returns false and 10.0.26100 returns true.
            var v = System.Environment.OSVersion.Version;

            // Check that this is Windows 11 24H2 (build 26100) or later.
            return (v.Major > 10) || ((v.Major == 10) && (v.Build >= 26100));
        }
    }
}
