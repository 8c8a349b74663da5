/*
 * Drives the on-screen UI of a screen video recorder: a HUD of controls, a selection window, a
 * recording frame, a countdown, a progress window and a cancel prompt, all built around one shared
 * VideoRecorderBoundaries instance. Lifecycle calls from the recording side are marshalled onto
 * the dispatcher captured at construction, where each runs a matching UI method. User actions flow
 * the other way: HUD, countdown and selection-window events are hooked in AttachListeners and
 * re-raised as this class's public events, mostly on new threads. RecorderInitialized has to run
 * first, because it attaches listeners and builds the views. ConfirmCancelRecording blocks its
 * caller on a semaphore until the prompt is closed.
 */
namespace CaptureDotNet.VideoRecorderUI
{
    using CaptureDotNet.AudioDevices;
    using SnagitCommonDotNet.Utilities;
    using CaptureDotNet.VideoRecorderUI.Countdown;
    using CaptureDotNet.VideoRecorderUI.Frame;
    using CaptureDotNet.VideoRecorderUI.HUD;
    using CaptureDotNet.VideoRecorderUI.SelectionWindow;
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Threading;
    using ObsaDex.Win32Interop;
    using ConfirmCancel = CaptureDotNet.RecorderUI.ConfirmCancel;

    /// <summary>
    /// The outgoing events pass two ints and, for resizes, a rectangle. Every raise shown here
    /// passes 0 as the second value, and MuteEvent uses the first to tell mute (1) from unmute (0).
    /// </summary>
    public class VideoRecorderManager
    {
        public delegate void RecordEventHandler(int a, int b);

        public delegate void ResizeEventHandler(System.Drawing.Rectangle newSize, int j);

        private readonly ConfirmCancel _confirmCancel;

        /// <summary>
        /// Starts with no permits and allows at most one. ConfirmCancelRecording waits on it, and
        /// it is released either directly when there is no prompt or by the prompt's Closed
        /// handler.
        /// </summary>
        private readonly Semaphore _decisionMade = new Semaphore(0, 1);

        private readonly VideoRecorderBoundaries _videoRecordingBoundaries;
        private readonly VideoRecorderHUDVm _videoControls;
        private readonly VideoRecorderFrameVm _videoRecordingFrame;
        private readonly VideoRecorderCountdownVm _videoCountdown;
        private readonly ProgressWindowVm _progressWindow;
        private readonly VideoRecorderSelectionWindowVm _selectionWindow;

        protected delegate void NeedConfirmation(bool bRestart);

        protected Semaphore DecisionMade
        {
            get { return _decisionMade; }
        }

        protected ConfirmCancel CancelWarning
        {
            get { return _confirmCancel; }
        }

        /// <summary>
        /// A field initializer runs before the constructor body, so this captures the dispatcher of
        /// the thread that constructs the manager. That thread is where every UI method is later
        /// marshalled, so the manager must be created on the thread that will own the windows.
        /// </summary>
        protected Dispatcher UIThreadDispatcher = Dispatcher.CurrentDispatcher;

        public VideoRecorderManager(string strLanguageCode, IAudioDevices audioDevices)
        {
            // The culture and DPI scale are set before any view model is created. The culture is
            // applied only to the constructing thread.
            SetUICulture(strLanguageCode);
            SetUpScaleUI();

            // This single boundaries object is handed to every view model, so the windows share
            // one recording area.
            _videoRecordingBoundaries = new VideoRecorderBoundaries();
            _videoControls = new VideoRecorderHUDVm(_videoRecordingBoundaries, audioDevices);
            _selectionWindow = new VideoRecorderSelectionWindowVm(_videoRecordingBoundaries);
            // The selection window and the frame both get the same HUD view model. This happens
            // after _selectionWindow is assigned, because the property reads that field.
            VideoRecorderSelectionWindow.HUDVm = VideoControls;
            _videoRecordingFrame = new VideoRecorderFrameVm(_videoRecordingBoundaries);
            VideoRecordingFrame.HUDVm = VideoControls;
            _videoCountdown = new Countdown.VideoRecorderCountdownVm(_videoRecordingBoundaries);
            _progressWindow = new ProgressWindowVm(_videoRecordingBoundaries);
            _confirmCancel = new ConfirmCancel(_videoRecordingBoundaries);
        }

        public event RecordEventHandler AbortEvent;

        public event RecordEventHandler CaptureEvent;

        public event RecordEventHandler CountdownCompleteEvent;

        public event RecordEventHandler PauseEvent;

        public event RecordEventHandler StopEvent;

        public event RecordEventHandler MuteEvent;

        public event RecordEventHandler RedoEvent;

        public event ResizeEventHandler ResizeEvent;

        public System.Windows.Rect RecordingArea
        {
            protected get { return _videoRecordingBoundaries.RecordingArea; }
            set
            {
                // Clamps both sides to at least 16. For example, a value at (5,5) sized 10x300 is
                // stored as 16x300, and ResizeEvent reports (5,5,16,300). The double-to-int casts
                // truncate fractions. An area that is already large enough is stored without
                // raising the event.
                Rect safeBoundsRect = value;
                bool bResized = false;
                if (safeBoundsRect.Height < 16)
                {
                    safeBoundsRect.Height = 16;
                    bResized = true;
                }
                if (safeBoundsRect.Width < 16)
                {
                    safeBoundsRect.Width = 16;
                    bResized = true;
                }
                _videoRecordingBoundaries.RecordingArea = safeBoundsRect;
                if (bResized && ResizeEvent != null)
                {
                    var newArea = new System.Drawing.Rectangle(
                        (int) safeBoundsRect.Left,
                        (int) safeBoundsRect.Top,
                        (int) safeBoundsRect.Width,
                        (int) safeBoundsRect.Height);
                    ResizeEvent(newArea, 0);
                }
            }
        }

        public int SelectedAudioDeviceId
        {
            // Reads straight through to the HUD's audio controls, so it reflects whatever device
            // is currently selected there.
            get { return VideoControls.AudioControls.SelectedAudioDeviceId; }
        }

        public string SelectedAudioDeviceName
        {
            get
            {
                // Returns an empty string, not null, when no device is selected.
                if (VideoControls.AudioControls.SelectedAudioDevice == null)
                {
                    return string.Empty;
                }
                return VideoControls.AudioControls.SelectedAudioDevice.Name;
            }
            set
            {
                // Picks the first device whose Name equals the value exactly. If there is no
                // match, it falls back to the first device in the list. The mute toggle is enabled
                // only if some device ends up selected. With a non-empty list, the countdown is
                // unmuted even when the name was not found. An empty list leaves the selection
                // unchanged but disables muting.
                if (VideoControls.AudioControls.AudioDevicesList != null)
                {
                    bool deviceFound = false;
                    foreach (var audioDevice in VideoControls.AudioControls.AudioDevicesList.Where(deviceContainer => deviceContainer.Name == value))
                    {
                        VideoControls.AudioControls.SelectedAudioDevice = audioDevice;
                        deviceFound = true;
                        break;
                    }
                    if (!deviceFound)
                    {
                        if (VideoControls.AudioControls.AudioDevicesList.Count > 0)
                        {
                            deviceFound = true;
                            VideoControls.AudioControls.SelectedAudioDevice =
                                VideoControls.AudioControls.AudioDevicesList[0];
                        }
                    }
                    VideoControls.MuteToggleEnabled = deviceFound;
                    if (_videoCountdown != null)
                    {
                        _videoCountdown.Muted = !deviceFound;
                    }
                }
                else
                {
                    // A null list clears the selection and forces the UI into a muted state.
                    VideoControls.AudioControls.SelectedAudioDevice = null;
                    VideoControls.MuteToggleEnabled = false;
                    if (_videoCountdown != null)
                    {
                        _videoCountdown.Muted = true;
                    }
                }
            }
        }

        public string PauseRecordHotkeyDescription
        {
            get { return VideoControls.ToggleHotKeyDescription; }
            set
            {
                // The pause/record hotkey text goes to the HUD, the selection window and the
                // countdown. The getter reads it back from the HUD only.
                VideoControls.ToggleHotKeyDescription = value;
                VideoRecorderSelectionWindow.ToggleHotKeyDescription = value;
                VideoCountdown.ToggleHotkey = value;
            }
        }

        public string StopHotkeyDescription
        {
            get { return VideoControls.StopHotKeyDescription; }
            set
            {
                // The stop hotkey text goes to the HUD and the countdown only, not the selection
                // window.
                VideoControls.StopHotKeyDescription = value;
                VideoCountdown.StopHotkey = value;
            }
        }

        public int VideoDuration
        {
            // Expressed in whole milliseconds. The cast truncates, so a duration of 1500.7 ms
            // reads as 1500.
            get { return (int)VideoControls.VideoDuration.TotalMilliseconds; }
            set { VideoControls.VideoDuration = TimeSpan.FromMilliseconds(value); }
        }

        protected VideoRecorderHUDVm VideoControls
        {
            get { return _videoControls; }
        }

        protected VideoRecorderFrameVm VideoRecordingFrame
        {
            get { return _videoRecordingFrame; }
        }

        protected VideoRecorderCountdownVm VideoCountdown
        {
            get { return _videoCountdown; }
        }

        protected ProgressWindowVm ProgressWinVm
        {
            get { return _progressWindow; }
        }

        protected VideoRecorderSelectionWindowVm VideoRecorderSelectionWindow
        {
            get { return _selectionWindow; }
        }

        public void SetAudioVolume(int normalizedVolumeSample)
        {
            // Requires a selected device. With none, this dereferences null and throws
            // NullReferenceException.
            VideoControls.AudioControls.SelectedAudioDevice.VolumeLevel = normalizedVolumeSample;
        }

        /// <summary>
        /// Must not be called on the UI thread. The prompt is only queued by BeginInvoke, so
        /// waiting here on that thread would block the dispatcher before the prompt could run.
        /// Release depends on the Closed handler added in AttachListeners, so RecorderInitialized
        /// must have run first. Returns true when there is no prompt; otherwise it returns the
        /// prompt's Cancel value.
        /// </summary>
        public bool ConfirmCancelRecording(bool bRestart)
        {
            UIThreadDispatcher.BeginInvoke(
                DispatcherPriority.Normal,
                new NeedConfirmation(ConfirmCancelRecordingUI), bRestart);
            DecisionMade.WaitOne();
            return (CancelWarning == null) || CancelWarning.Cancel;
        }

        protected void ConfirmCancelRecordingUI(bool bRestart)
        {
            if (_confirmCancel == null)
            {
                DecisionMade.Release();
            }
            else
            {
                // For a restart the cancel option is hidden. The semaphore is released later, when
                // the prompt closes.
                CancelWarning.ShowCancel = !bRestart;
                CancelWarning.Visible = true;
            }
        }

        public void ShowFinalizeMessage()
        {
            // This call does not wait: the progress window and disabled controls appear after the
            // caller returns.
            UIThreadDispatcher.BeginInvoke(
                DispatcherPriority.Normal, new DispatcherOperationCallback(
                    a =>
                    {
                        ShowFinalizeMessageUI();
                        return null;
                    }), null);
        }

        public void ShowFinalizeMessageUI()
        {
            // Shows progress, puts the frame and HUD into the stopped state, then disables all
            // five HUD actions so nothing can be triggered while finalizing.
            if (ProgressWinVm != null)
            {
                ProgressWinVm.ShowProgressWindow();
            }
            _videoRecordingFrame.Stopped();
            _videoControls.Stopped();
            _videoControls.MuteToggleEnabled = false;
            _videoControls.RedoEnabled = false;
            _videoControls.StopEnabled = false;
            _videoControls.ToggleEnabled = false;
            _videoControls.CancelEnabled = false;
        }

        public void RecorderCapture()
        {
            var t = UIThreadDispatcher.BeginInvoke(
                DispatcherPriority.Normal,
                new DispatcherOperationCallback(a =>
                {
                    RecorderCaptureUI();
                    return null;
                }), null);
            // Blocks the caller until the HUD and frame have switched to capturing. This differs
            // from most callers here, which only queue their work.
            t.Wait();
        }

        protected void RecorderCaptureUI()
        {
            VideoControls.Capturing();
            VideoRecordingFrame.Capturing();
        }

        public void RecorderCountdownBegin()
        {
            UIThreadDispatcher.BeginInvoke(
                DispatcherPriority.Normal,
                new DispatcherOperationCallback(a =>
                {
                    RecorderCountdownBeginUI();
                    return null;
                }), null);
        }

        protected void RecorderCountdownBeginUI()
        {
            // Hiding the selection window and showing the frame runs on a separate thread,
            // concurrently with the countdown setup that follows on the UI thread.
            var t = new Thread(this.SwitchFromSelectionToRecording);
            t.Start();
            VideoControls.Countdown();
            VideoRecordingFrame.Countdown();
            VideoCountdown.CountdownBegin();
        }

        public void RecorderInitialized()
        {
            UIThreadDispatcher.BeginInvoke(
                DispatcherPriority.Normal,
                new DispatcherOperationCallback(a =>
                {
                    RecorderInitializedUI();
                    return null;
                }), null);
        }

        protected void RecorderInitializedUI()
        {
            // Listeners are attached before the views are built. The created views are not stored
            // here; each is constructed from the view model it is given.
            AttachListeners();
            new ProgressWindow(ProgressWinVm);
            new VideoRecorderCountdown(VideoCountdown);
            new VideoRecorderFrame(VideoRecordingFrame);
            new VideoRecorderSelectionWindow(VideoRecorderSelectionWindow);
            VideoControls.Initialized();
            // The selection window is restarted and made visible last, after the HUD is
            // initialized, so recording begins from a fresh selection.
            VideoRecorderSelectionWindow.RestartSelection();
            VideoRecorderSelectionWindow.Visible = true;
        }

        public void RecorderPaused()
        {
            UIThreadDispatcher.BeginInvoke(
                DispatcherPriority.Normal,
                new DispatcherOperationCallback(a =>
                {
                    RecorderPausedUI();
                    return null;
                }), null);
        }

        protected void RecorderPausedUI()
        {
            VideoControls.Paused();
            VideoRecordingFrame.Paused();
        }

        public void RecorderReset()
        {
            UIThreadDispatcher.BeginInvoke(
                DispatcherPriority.Normal,
                new DispatcherOperationCallback(a =>
                {
                    RecorderResetUI();
                    return null;
                }), null);
        }

        protected void RecorderResetUI()
        {
            // Tears down the countdown and frame, then queues RecorderReinitialize as a separate
            // dispatcher item. That item runs after this one returns, behind any normal-priority
            // work already queued. Listeners stay attached across a reset.
            EndCountdown();
            VideoControls.Stopped();
            VideoRecordingFrame.Stopped();
            VideoRecordingFrame.Visible = false;
            VideoRecordingFrame.Close();
            UIThreadDispatcher.BeginInvoke(
                DispatcherPriority.Normal,
                new DispatcherOperationCallback(a =>
                {
                    RecorderReinitialize();
                    return null;
                }), null);
        }

        public void RecorderStopped()
        {
            // Invoke is synchronous, so the caller returns only after the UI has been torn down.
            UIThreadDispatcher.Invoke(
                DispatcherPriority.Normal,
                new DispatcherOperationCallback(a =>
                {
                    RecorderStoppedUI();
                    return null;
                }), null);
        }

        protected void RecorderStoppedUI()
        {
            // Listeners are detached first, so HUD and countdown events stop reaching the public
            // events while the windows close.
            DetachListeners();
            EndCountdown();
            if (ProgressWinVm != null)
            {
                ProgressWinVm.Close();
            }
            VideoControls.Stopped();
            VideoRecordingFrame.Stopped();
            VideoRecordingFrame.Close();
            VideoRecorderSelectionWindow.Close();
        }

        /*
		 * Event Handling.
		 */

        protected void CountdownCompleteEventHandler()
        {
            // Runs on whatever thread the countdown raises its event on. It closes the countdown
            // before raising CountdownCompleteEvent synchronously.
            EndCountdown();
            CountdownCompleteEvent(0, 0);
        }

        protected void HUDCancelEventHandler()
        {
            // Each HUD action is re-raised on a new thread, so subscribers never run on the UI
            // thread and the HUD does not wait for them.
            var t = new Thread(() => AbortEvent(0, 0));
            t.Start();
        }

        protected void HUDMuteEventHandler()
        {
            // The countdown's mute state is updated here on the raising thread, before the mute
            // notification goes out.
            if (_videoCountdown != null)
            {
                _videoCountdown.Muted = true;
            }
            var t = new Thread(() => MuteEvent(1, 0));
            t.Start();
        }

        protected void HUDPauseEventHandler()
        {
            var t = new Thread(() => PauseEvent(0, 0));
            t.Start();
        }

        protected void HUDRecordEventHandler()
        {
            var t = new Thread(() => CaptureEvent(0, 0));
            t.Start();
        }

        protected void HUDRedoEventHandler()
        {
            var t = new Thread(() => RedoEvent(0, 0));
            t.Start();
        }

        protected void HUDStopEventHandler()
        {
            var t = new Thread(() => StopEvent(0, 0));
            t.Start();
        }

        protected void HUDUnmuteEventHandler()
        {
            // Mirrors the mute handler, but passes 0 as the first argument so subscribers can tell
            // unmute from mute.
            if (_videoCountdown != null)
            {
                _videoCountdown.Muted = false;
            }
            var t = new Thread(() => MuteEvent(0, 0));
            t.Start();
        }

        protected void RecordingBoundariesResizedEventHandler()
        {
            System.Drawing.Rectangle newSize;
            // Reads the area that the selection window left in the shared boundaries and truncates
            // it to ints before reporting it. Unlike the setter, this reports the size without any
            // 16-pixel clamp.
            Rect r = RecordingArea;

            newSize = new System.Drawing.Rectangle(
                (int)r.Left,
                (int)RecordingArea.Top,
                (int)RecordingArea.Width,
                (int)RecordingArea.Height);

            if (ResizeEvent != null)
            {
                ResizeEvent(newSize, 0);
            }
        }

        /*
		 * AttachOrDetach.
		 */

        protected void AttachListeners()
        {
            AttachHUDListeners();
            AttachSelectionWindowListeners();
            AttachCountdownListeners();
            // This Closed handler is what lets ConfirmCancelRecording return when a prompt exists.
            // DetachListeners does not remove it.
            CancelWarning.Closed += (obj, e) => DecisionMade.Release();
        }

        private void AttachCountdownListeners()
        {
            VideoCountdown.CountdownCompleteEvent += CountdownCompleteEventHandler;
        }

        private void AttachHUDListeners()
        {
            VideoControls.CancelEvent += HUDCancelEventHandler;
            VideoControls.MuteEvent += HUDMuteEventHandler;
            VideoControls.PauseEvent += HUDPauseEventHandler;
            VideoControls.RecordEvent += HUDRecordEventHandler;
            VideoControls.RedoEvent += HUDRedoEventHandler;
            VideoControls.StopEvent += HUDStopEventHandler;
            VideoControls.UnmuteEvent += HUDUnmuteEventHandler;
        }

        private void AttachSelectionWindowListeners()
        {
            VideoRecorderSelectionWindow.FrameReleaseEvent += RecordingBoundariesResizedEventHandler;
        }

        protected void DetachListeners()
        {
            // Stops the pre-recording volume indicator of the selected device, if any, before the
            // handlers are removed.
            if (VideoControls.AudioControls.SelectedAudioDevice != null)
            {
                VideoControls.AudioControls.SelectedAudioDevice.StopPreRecordingVolumeIndicator();
            }
            DetachCountdownListeners();
            DetachHUDListeners();
            DetachSelectionWindowListeners();
        }

        private void DetachCountdownListeners()
        {
            VideoCountdown.CountdownCompleteEvent -= CountdownCompleteEventHandler;
        }

        private void DetachHUDListeners()
        {
            VideoControls.CancelEvent -= HUDCancelEventHandler;
            VideoControls.MuteEvent -= HUDMuteEventHandler;
            VideoControls.PauseEvent -= HUDPauseEventHandler;
            VideoControls.RecordEvent -= HUDRecordEventHandler;
            VideoControls.RedoEvent -= HUDRedoEventHandler;
            VideoControls.StopEvent -= HUDStopEventHandler;
            VideoControls.UnmuteEvent -= HUDUnmuteEventHandler;
        }

        private void DetachSelectionWindowListeners()
        {
            VideoRecorderSelectionWindow.FrameReleaseEvent -= RecordingBoundariesResizedEventHandler;
        }

        protected void EndCountdown()
        {
            // Ends the countdown before closing it. Both resets and stops, as well as countdown
            // completion, come through here.
            VideoCountdown.CountdownEnd();
            VideoCountdown.Close();
        }

        protected void RecorderReinitialize()
        {
            // Repeats the second half of RecorderInitializedUI without re-attaching listeners. It
            // rebuilds only the countdown and frame views, not the progress or selection windows.
            VideoControls.Initialized();
            VideoRecorderSelectionWindow.RestartSelection();
            VideoRecorderSelectionWindow.Visible = true;
            new VideoRecorderCountdown(VideoCountdown);
            new VideoRecorderFrame(VideoRecordingFrame);
        }

        protected void SetUICulture(string strLanguageCode)
        {
            // Matches lowercase three-letter codes, case-insensitively; any other code falls back
            // to neutral English. A null code throws here.
            switch (strLanguageCode.ToLower())
            {
                case "deu":
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
                    break;
                case "fra":
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
                    break;
                case "jpn":
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("ja-JP");
                    break;
                case "kor":
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("ko-KR");
                    break;
                default:
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
                    break;
            }
            // The formatting culture is made to match the UI culture on the same thread.
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture;
        }

        private static void SetUpScaleUI()
        {
            var nLogPixelsY = 96;
            var hWndDesktop = User32.GetDesktopWindow();
            var hDCDesktop = User32.GetDC(hWndDesktop);
            // Takes vertical DPI as the scale for both axes; the starting 96 is always
            // overwritten. The DC from GetDC is released once read.
            nLogPixelsY = GDI32.GetDeviceCaps(hDCDesktop, GDI32.DeviceCap.LOGPIXELSY);
            User32.ReleaseDC(hWndDesktop, hDCDesktop);

            // The same vertical DPI value is passed for both axes.
            ScaleUI.ScaleUISetup(nLogPixelsY, nLogPixelsY); // X and Y same
        }

        /// <summary>
        /// Runs on the thread started in RecorderCountdownBeginUI, not through the dispatcher.
        /// </summary>
        public void SwitchFromSelectionToRecording()
        {
            VideoRecorderSelectionWindow.Visible = false;
            VideoRecordingFrame.Visible = true;
        }
    }
}
