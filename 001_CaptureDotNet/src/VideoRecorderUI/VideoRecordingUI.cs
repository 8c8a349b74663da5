/*
 * Coordinates the on-screen parts of a video recorder around one shared VideoRecorderBoundaries
 * object that every view model receives: the control HUD, selection window, recording frame,
 * countdown, progress window and cancel confirmation. Recorder-side code calls the public
 * Recorder* methods from any thread, and each one marshals onto the dispatcher captured at
 * construction, where the matching *UI method runs. User actions from the HUD, countdown and
 * selection window come back through handlers that raise this class's events, most of them on a
 * new thread. The expected order is construction, then RecorderInitialized (which builds the
 * windows and attaches listeners), then countdown, capture, pause or reset, and finally
 * RecorderStopped, which detaches the listeners.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using CaptureDotNet.VideoRecorderUI.Countdown;
using CaptureDotNet.VideoRecorderUI.Frame;
using CaptureDotNet.VideoRecorderUI.HUD;
using CaptureDotNet.VideoRecorderUI.SelectionWindow;
using SnagitCommonDotNet.Utilities;
using System.Threading;
using System.Drawing;
using CaptureDotNet.AudioDevices;
using System.Linq;
using ConfirmCancel = CaptureDotNet.RecorderUI.ConfirmCancel;

namespace CaptureDotNet.VideoRecorderUI
{
  public class VideoRecordingUI
  {
    /// <summary>
    /// Starts at 0 with a maximum of 1, so WaitOne in ConfirmCancelRecording blocks until either
    /// ConfirmCancelRecordingUI or the dialog's Closed handler releases it. A second Release before
    /// a wait would exceed the maximum and throw SemaphoreFullException.
    /// </summary>
    private readonly Semaphore _decisionMade = new Semaphore(0, 1);
    private readonly ConfirmCancel _confirmCancel;
    private readonly VideoRecorderBoundaries _videoRecordingBoundaries;
    private readonly VideoRecorderHUDVm _videoControls;
    private readonly VideoRecorderFrameVm _videoRecordingFrame;
    private readonly VideoRecorderCountdownVm _videoCountdown;
    private readonly ProgressWindowVm _progressWindow;
    private readonly VideoRecorderSelectionWindowVm _selectionWindow;

    /// <summary>
    /// Captured when the object is built, so construction must happen on the UI thread that will
    /// host the windows; every *UI method is queued onto this dispatcher.
    /// </summary>
    protected Dispatcher UIThreadDispatcher = Dispatcher.CurrentDispatcher;
    /// <summary>
    /// Handlers in this class pass 1 as the first argument for mute and 0 for unmute; other events
    /// pass 0, 0.
    /// </summary>
    public delegate void RecordEventHandler(int a, int b);

    public event RecordEventHandler AbortEvent;
    public event RecordEventHandler CaptureEvent;
    public event RecordEventHandler CountdownCompleteEvent;
    public event RecordEventHandler PauseEvent;
    public event RecordEventHandler StopEvent;
    public event RecordEventHandler MuteEvent;

    public event RecordEventHandler RedoEvent;

    public event RecordEventHandler MuteSystemAudioEvent;

    public delegate void ResizeEventHandler(Rectangle newSize, int j);
    public event ResizeEventHandler ResizeEvent;

    protected Semaphore DecisionMade
    {
      get { return _decisionMade; }
    }

    protected ConfirmCancel CancelWarning
    {
      get { return _confirmCancel; }
    }

    /// <summary>
    /// Culture and DPI scaling are set before any view model exists, so the views created later
    /// pick them up. Every view model receives the same boundaries instance, so they all see one
    /// recording area. The HUD view model is then handed to the selection window and the frame.
    /// </summary>
    public VideoRecordingUI(string strLanguageCode, IAudioDevices audioDevices)
    {
      SetUICulture(strLanguageCode);
      SetUpScaleUI();
      _videoRecordingBoundaries = new VideoRecorderBoundaries();
      _videoControls = new VideoRecorderHUDVm(_videoRecordingBoundaries, audioDevices);
      _selectionWindow = new VideoRecorderSelectionWindowVm(_videoRecordingBoundaries);
      VideoRecorderSelectionWindow.HUDVm = VideoControls;
      _videoRecordingFrame = new VideoRecorderFrameVm(_videoRecordingBoundaries);
      VideoRecordingFrame.HUDVm = VideoControls;
      _videoCountdown = new VideoRecorderCountdownVm(_videoRecordingBoundaries);
      _progressWindow = new ProgressWindowVm(_videoRecordingBoundaries);
      _confirmCancel = new ConfirmCancel(_videoRecordingBoundaries);
    }

    public System.Windows.Rect RecordingArea
    {
      protected get { return _videoRecordingBoundaries.RecordingArea; }
      // Clamps each dimension to at least 16 units. For example, setting 10×200 at (5,5) stores
      // 16×200 and raises ResizeEvent with Rectangle(5,5,16,200), so the listener learns the
      // adjusted size. Values that need no clamping raise no event here.
      set
      {
        var newRectangle = value;
        bool resized = false;
        // Ensure that the size of the recording area is no smaller than the minimum recording area size.
        const double kMinSize = 16;
        if (newRectangle.Height < kMinSize)
        {
          newRectangle.Height = kMinSize;
          resized = true;
        }
        if (newRectangle.Width < kMinSize)
        {
          newRectangle.Width = kMinSize;
          resized = true;
        }

        _videoRecordingBoundaries.RecordingArea = newRectangle;

        if (resized && ResizeEvent != null)
        {
          // The int casts truncate toward zero; for example, a Left of 5.7 becomes 5.
          var newSize = new Rectangle((int)newRectangle.Left, (int)newRectangle.Top, (int)newRectangle.Width, (int)newRectangle.Height);
          ResizeEvent(newSize, 0);
        }

      }
    }

    public int SelectedAudioDeviceId
    {
      get
      {
        return VideoControls.AudioControls.SelectedAudioDeviceId;
      }
      // Selects the first device with a matching id; if none matches but the list has entries, it
      // falls back to the first device. The mute toggle is enabled and the countdown unmuted only
      // when a device was selected. Example: ids [3, 7] with value 9 selects device 3. An empty
      // list leaves the selection untouched, disables the toggle and mutes the countdown.
      set
      {
        if (VideoControls.AudioControls.AudioDevicesList != null)
        {
          var bSuccess = false;
          // The break after the first hit makes only the first matching device count, even if
          // several share the id.
          foreach (var deviceContainer in from deviceContainer in VideoControls.AudioControls.AudioDevicesList where deviceContainer.AudioId == value select deviceContainer)
          {
            VideoControls.AudioControls.SelectedAudioDevice = deviceContainer;
            bSuccess = true;
            break;
          }
          if (!bSuccess && VideoControls.AudioControls.AudioDevicesList.Count > 0)
          {
            bSuccess = true;
            VideoControls.AudioControls.SelectedAudioDevice = VideoControls.AudioControls.AudioDevicesList[0];
          }

          VideoControls.MuteToggleEnabled = bSuccess;
          if (_videoCountdown != null)
          {
            _videoCountdown.Muted = !bSuccess;
          }
        }
        else
        {
          // With no device list at all, the selection is cleared and audio is shown as muted.
          VideoControls.AudioControls.SelectedAudioDevice = null;
          VideoControls.MuteToggleEnabled = false;
          if (_videoCountdown != null)
          {
            _videoCountdown.Muted = true;
          }
        }
      }
    }

    public string SelectedAudioDeviceName
    {
      get
      {
        if (VideoControls.AudioControls.SelectedAudioDevice == null)
        {
          return String.Empty;
        }
        return VideoControls.AudioControls.SelectedAudioDevice.Name;
      }
      // Follows the same rules as the id setter but matches on Name, using ordinal, case-sensitive
      // string equality. An unmatched name falls back to the first device.
      set
      {
        if (VideoControls.AudioControls.AudioDevicesList != null)
        {
          var bSuccess = false;
          foreach (var deviceContainer in from deviceContainer in VideoControls.AudioControls.AudioDevicesList where deviceContainer.Name == value select deviceContainer)
          {
            VideoControls.AudioControls.SelectedAudioDevice = deviceContainer;
            bSuccess = true;
            break;
          }
          if (!bSuccess && VideoControls.AudioControls.AudioDevicesList.Count > 0)
          {
            bSuccess = true;
            VideoControls.AudioControls.SelectedAudioDevice = VideoControls.AudioControls.AudioDevicesList[0];
          }

          VideoControls.MuteToggleEnabled = bSuccess;
          if (_videoCountdown != null)
          {
            _videoCountdown.Muted = !bSuccess;
          }
        }
        else
        {
          VideoControls.AudioControls.SelectedAudioDevice = null;
          VideoControls.MuteToggleEnabled = false;
          if (_videoCountdown != null)
          {
            _videoCountdown.Muted = true;
          }
        }
      }
    }

    public bool Muted
    {
      get { return VideoControls.Muted; }
      // Writes to both the HUD and the countdown, so the two displays show the same mute state.
      set
      {
        VideoControls.Muted = value;
        if (VideoCountdown != null)
        {
          VideoCountdown.Muted = value;
        }
      }
    }

    public bool CanEnableSystemAudio
    {
      set
      {
        if (this.VideoControls != null)
        {
          this.VideoControls.CanEnableSystemAudio = value;
        }
      }
    }

    public bool MuteSystemAudio
    {
      get { return VideoControls.MuteSystemAudio; }
      // Keeps the HUD and the countdown in step for system audio, as Muted does for the
      // microphone.
      set
      {
        VideoControls.MuteSystemAudio = value;
        if (VideoCountdown != null)
        {
          VideoCountdown.MutedSystemAudio = value;
        }
      }
    }

    public bool ShowSystemAudio
    {
      set
      {
        if (this.VideoControls != null)
        {
          this.VideoControls.SystemAudioVisible = value;
        }
        if (this.VideoCountdown != null)
        {
          this.VideoCountdown.SystemAudioVisible = value;
        }
      }
    }

    public string PauseRecordHotkeyDescription
    {
      get { return VideoControls.ToggleHotKeyDescription; }
      // Pushes the description to the HUD, the selection window and the countdown; the getter
      // reads only the HUD's copy.
      set
      {
        VideoControls.ToggleHotKeyDescription = value;
        VideoRecorderSelectionWindow.ToggleHotKeyDescription = value;
        VideoCountdown.ToggleHotkey = value;
      }
    }

    public string StopHotkeyDescription
    {
      get { return VideoControls.StopHotKeyDescription; }
      // Pushed to the HUD and the countdown; the selection window shows only the pause/record
      // hotkey.
      set
      {
        VideoControls.StopHotKeyDescription = value;
        VideoCountdown.StopHotkey = value;
      }
    }

    public int VideoDuration
    {
      // Stored as a TimeSpan in the HUD and exposed as whole milliseconds. The cast truncates, so
      // 1500.9 ms reads back as 1500.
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

    /// <summary>
    /// Writes to whichever device is currently selected, so a device must already be selected
    /// through one of the setters above.
    /// </summary>
    public void SetAudioVolume(int normalizedVolumeSample)
    {
      VideoControls.AudioControls.SelectedAudioDevice.VolumeLevel = normalizedVolumeSample;
    }

    protected delegate void NeedConfirmation(bool bRestart);

    /// <summary>
    /// Queues the dialog on the UI thread, then blocks the calling thread until DecisionMade is
    /// released. This must not be called on the UI thread, because the queued work could not run
    /// while that thread waits. With no dialog the result is true; otherwise it is the dialog's
    /// Cancel value.
    /// </summary>
    public bool ConfirmCancelRecording(bool bRestart)
    {
      UIThreadDispatcher.BeginInvoke(DispatcherPriority.Normal, new NeedConfirmation(ConfirmCancelRecordingUI), bRestart);
      DecisionMade.WaitOne();
      if (CancelWarning == null)
        return true;
      else
        return CancelWarning.Cancel;
    }

    protected void ConfirmCancelRecordingUI(bool bRestart)
    {
      // Releasing here keeps the waiting caller from blocking forever when no dialog exists.
      if (_confirmCancel == null)
      {
        DecisionMade.Release();
        return;
      }

      // A restart hides the cancel option, so the dialog only offers the restart decision.
      CancelWarning.ShowCancel = !bRestart;
      CancelWarning.Visible = true;
    }

    /// <summary>
    /// Returns as soon as the work is queued, before any window changes.
    /// </summary>
    public void ShowFinalizeMessage()
    {
      UIThreadDispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback(delegate
        {
          ShowFinalizeMessageUI();
          return null;
        }), null);
    }

    /// <summary>
    /// Runs on the calling thread without marshalling. It shows the progress window and then
    /// disables every HUD button, so no further user action reaches the recorder while the
    /// recording is finalized.
    /// </summary>
    public void ShowFinalizeMessageUI()
    {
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
      _videoControls.SystemAudioToggleEnabled = false;
    }

    public void RecorderCapture()
    {
      // Unlike most Recorder* methods, this waits on the operation, so the caller resumes only
      // after the HUD and frame are in the capturing state.
      var op = UIThreadDispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback(delegate
        {
          RecorderCaptureUI();
          return null;
        }), null);

      op.Wait();
    }

    protected void RecorderCaptureUI()
    {
      // If capture starts while the cancel dialog is open, the dialog is hidden and its answer is
      // reset to not-cancel.
      if (CancelWarning.Visible)
      {
        CancelWarning.Visible = false;
        CancelWarning.Cancel = false;
      }

      VideoControls.Capturing();
      VideoRecordingFrame.Capturing();
    }

    public void RecorderCountdownBegin()
    {
      UIThreadDispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback(delegate
        {
          RecorderCountdownBeginUI();
          return null;
        }), null);

    }

    protected void RecorderCountdownBeginUI()
    {
      // SwitchFromSelectionToRecording runs on its own thread, and the HUD, frame and countdown
      // switch to countdown state without waiting for it.
      var dt = new Thread(SwitchFromSelectionToRecording);
      dt.Start();
      VideoControls.Countdown();
      VideoRecordingFrame.Countdown();
      VideoCountdown.CountdownBegin();
    }

    public void RecorderInitialized()
    {
      UIThreadDispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback(delegate
        {
          RecorderInitializedUI();
          return null;
        }), null);
    }

    /// <summary>
    /// Listeners are attached before the windows are created. The window objects are built around
    /// their view models and not stored; they are reached only through those view models. Finally
    /// the HUD is initialized and the selection window is reset and shown.
    /// </summary>
    protected void RecorderInitializedUI()
    {

      AttachListeners();
      new ProgressWindow(ProgressWinVm);
      new Countdown.VideoRecorderCountdown(VideoCountdown);
      new Frame.VideoRecorderFrame(VideoRecordingFrame);
      new SelectionWindow.VideoRecorderSelectionWindow(VideoRecorderSelectionWindow);
      VideoControls.Initialized();
      VideoRecorderSelectionWindow.RestartSelection();
      VideoRecorderSelectionWindow.Visible = true;
    }

    public void RecorderPaused()
    {
      UIThreadDispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback(delegate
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
      UIThreadDispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback(delegate
        {
          RecorderResetUI();
          return null;
        }), null);
    }

    protected void RecorderResetUI()
    {
      // Listeners stay attached across a reset. The system audio toggle is re-enabled only when
      // that control is visible.
      EndCountdown();
      if (_videoControls.SystemAudioVisible)
      {
        _videoControls.SystemAudioToggleEnabled = true;
      }
      VideoControls.Stopped();
      VideoRecordingFrame.Stopped();
      VideoControls.CancelEnabled = true;
      VideoRecordingFrame.Visible = false;
      VideoRecordingFrame.Close();
      // Queued as a separate dispatcher item, so RecorderReinitialize runs after the current
      // teardown has finished rather than inside it.
      UIThreadDispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback(delegate
        {
          RecorderReinitialize();
          return null;
        }), null);
    }

    /// <summary>
    /// Runs on the calling thread. It leaves only the record/pause toggle enabled, and with
    /// ToggleWillPause false that toggle no longer acts as pause.
    /// </summary>
    public void DisableButtonsCancelRestartDialog()
    {
      VideoControls.ConfirmationDialogVisible = true;
      VideoControls.ToggleWillPause = false;

      VideoControls.MuteToggleEnabled = false;
      VideoControls.CancelEnabled = false;
      VideoControls.RedoEnabled = false;
      VideoControls.ToggleEnabled = true;
      VideoControls.StopEnabled = false;
      VideoControls.SystemAudioToggleEnabled = false;
    }

    public void RecorderStopped()
    {
      // Uses the synchronous Invoke, so the caller blocks until teardown on the UI thread is
      // complete.
      UIThreadDispatcher.Invoke(DispatcherPriority.Normal, new DispatcherOperationCallback(delegate
        {
          RecorderStoppedUI();
          return null;
        }), null);
    }

    protected void RecorderStoppedUI()
    {
      // Listeners come off first, so HUD, countdown or selection events raised during the teardown
      // below no longer reach this class's handlers.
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

    /// <summary>
    /// Closes the countdown, then raises CountdownCompleteEvent synchronously on the thread that
    /// raised the countdown's event.
    /// </summary>
    protected void CountdownCompleteEventHandler()
    {
      EndCountdown();
      CountdownCompleteEvent(0, 0);
    }

    /// <summary>
    /// Raising on a new thread lets the UI thread return at once; subscribers therefore run off the
    /// UI thread.
    /// </summary>
    protected void HUDCancelEventHandler()
    {
      new Thread(delegate()
                     {
                       AbortEvent(0, 0);
                     }).Start();
    }

    /// <summary>
    /// The countdown is updated on the UI thread before the event goes out; the first argument 1
    /// signals muted.
    /// </summary>
    protected void HUDMuteEventHandler()
    {
      if (_videoCountdown != null)
      {
        _videoCountdown.Muted = true;
      }

      new Thread(delegate()
                     {
                       MuteEvent(1, 0);
                     }).Start();
    }

    protected void HUDPauseEventHandler()
    {
      new Thread(delegate()
                     {
                       PauseEvent(0, 0);
                     }).Start();
    }

    protected void HUDRecordEventHandler()
    {
      new Thread(delegate()
                     {
                       CaptureEvent(0, 0);
                     }).Start();
    }

    protected void HUDRedoEventHandler()
    {
      new Thread(delegate()
                     {
                       RedoEvent(0, 0);
                     }).Start();
    }

    protected void HUDStopEventHandler()
    {
      new Thread(delegate()
                     {
                       StopEvent(0, 0);
                     }).Start();
    }

    /// <summary>
    /// Mirrors the mute handler, with 0 signalling unmuted.
    /// </summary>
    protected void HUDUnmuteEventHandler()
    {
      if (_videoCountdown != null)
      {
        _videoCountdown.Muted = false;
      }

      new Thread(delegate()
                     {
                       MuteEvent(0, 0);
                     }).Start();
    }

    /// <summary>
    /// Uses the same 1/0 convention as MuteEvent, for system audio.
    /// </summary>
    protected void HUDMuteSystemAudioEventHandler()
    {
      if (VideoCountdown != null)
      {
        VideoCountdown.MutedSystemAudio = true;
      }

      new Thread(delegate()
        {
          MuteSystemAudioEvent(1, 0);
        }).Start();
    }

    protected void HUDUnmuteSystemAudioEventHandler()
    {
      if (VideoCountdown != null)
      {
        VideoCountdown.MutedSystemAudio = false;
      }

      new Thread(delegate()
        {
          MuteSystemAudioEvent(0, 0);
        }).Start();
    }

    /// <summary>
    /// Fires when the selection frame is released and reports the current area truncated to ints.
    /// Unlike the RecordingArea setter, it raises every time, not only after clamping.
    /// </summary>
    protected void RecordingBoundariesResizedEventHandler()
    {
      var newSize = new Rectangle((int)RecordingArea.Left, (int)RecordingArea.Top, (int)RecordingArea.Width, (int)RecordingArea.Height);
      if (ResizeEvent != null)
      {
        ResizeEvent(newSize, 0);
      }

    }

    /// <summary>
    /// The dialog's Closed handler releases the semaphore that ConfirmCancelRecording waits on.
    /// Being anonymous, it is not removed by DetachListeners.
    /// </summary>
    protected void AttachListeners()
    {
      AttachHUDListeners();
      AttachSelectionWindowListeners();
      AttachCountdownListeners();

      CancelWarning.Closed += delegate
                                {
                                  DecisionMade.Release();
                                };
    }

    void AttachCountdownListeners()
    {
      VideoCountdown.CountdownCompleteEvent += CountdownCompleteEventHandler;
    }

    void AttachHUDListeners()
    {
      VideoControls.CancelEvent += HUDCancelEventHandler;
      VideoControls.MuteEvent += HUDMuteEventHandler;
      VideoControls.PauseEvent += HUDPauseEventHandler;
      VideoControls.RecordEvent += HUDRecordEventHandler;
      VideoControls.RedoEvent += HUDRedoEventHandler;
      VideoControls.StopEvent += HUDStopEventHandler;
      VideoControls.UnmuteEvent += HUDUnmuteEventHandler;
      VideoControls.MuteSystemAudioEvent += HUDMuteSystemAudioEventHandler;
      VideoControls.UnmuteSystemAudioEvent += HUDUnmuteSystemAudioEventHandler;
    }

    void AttachSelectionWindowListeners()
    {
      VideoRecorderSelectionWindow.FrameReleaseEvent += RecordingBoundariesResizedEventHandler;
    }

    /// <summary>
    /// Stops the selected device's pre-recording volume indicator before the listeners are removed.
    /// </summary>
    protected void DetachListeners()
    {
      if (VideoControls.AudioControls.SelectedAudioDevice != null)
      {
        VideoControls.AudioControls.SelectedAudioDevice.StopPreRecordingVolumeIndicator();
      }
      DetachCountdownListeners();
      DetachHUDListeners();
      DetachSelectionWindowListeners();
    }

    void DetachCountdownListeners()
    {
      VideoCountdown.CountdownCompleteEvent -= CountdownCompleteEventHandler;
    }

    void DetachHUDListeners()
    {
      VideoControls.CancelEvent -= HUDCancelEventHandler;
      VideoControls.MuteEvent -= HUDMuteEventHandler;
      VideoControls.PauseEvent -= HUDPauseEventHandler;
      VideoControls.RecordEvent -= HUDRecordEventHandler;
      VideoControls.RedoEvent -= HUDRedoEventHandler;
      VideoControls.StopEvent -= HUDStopEventHandler;
      VideoControls.UnmuteEvent -= HUDUnmuteEventHandler;
      VideoControls.MuteSystemAudioEvent -= HUDMuteSystemAudioEventHandler;
      VideoControls.UnmuteSystemAudioEvent -= HUDUnmuteSystemAudioEventHandler;
    }

    void DetachSelectionWindowListeners()
    {
      VideoRecorderSelectionWindow.FrameReleaseEvent -= RecordingBoundariesResizedEventHandler;
    }

    /// <summary>
    /// Shared by countdown completion, reset and stop; it ends the countdown and then closes its
    /// window.
    /// </summary>
    protected void EndCountdown()
    {
      VideoCountdown.CountdownEnd();
      VideoCountdown.Close();
    }

    /// <summary>
    /// Recreates only the countdown and frame windows, which a reset closes; the progress and
    /// selection windows are reused. The selection window is restarted and shown again.
    /// </summary>
    protected void RecorderReinitialize()
    {
      VideoControls.Initialized();
      VideoRecorderSelectionWindow.RestartSelection();
      VideoRecorderSelectionWindow.Visible = true;

      new VideoRecorderCountdown(VideoCountdown);
      new VideoRecorderFrame(VideoRecordingFrame);
    }

    protected void SetUICulture(string strLanguageCode)
    {
      LangHelper.SetUiCulture(strLanguageCode);
    }

    /// <summary>
    /// Reads the vertical logical DPI of the desktop device context and passes it for both axes.
    /// The 96 default is overwritten by GetDeviceCaps before it is used.
    /// </summary>
    private static void SetUpScaleUI()
    {
      const int kBaseDPI = 96;
      int dpi = kBaseDPI;
      IntPtr hwndDesktop = ObsaDex.Win32Interop.User32.GetDesktopWindow();
      // The device context obtained here is released once the DPI is read.
      IntPtr hdc = ObsaDex.Win32Interop.User32.GetDC(hwndDesktop);
      dpi = ObsaDex.Win32Interop.GDI32.GetDeviceCaps(hdc, ObsaDex.Win32Interop.GDI32.DeviceCap.LOGPIXELSY);
      ObsaDex.Win32Interop.User32.ReleaseDC(hwndDesktop, hdc);
      ScaleUI.ScaleUISetup(dpi, dpi);
    }

    /// <summary>
    /// Hides the selection window and shows the recording frame. RecorderCountdownBeginUI calls
    /// this on a worker thread, so it sets the view model properties off the UI thread.
    /// </summary>
    public void SwitchFromSelectionToRecording()
    {
      VideoRecorderSelectionWindow.Visible = false;
      VideoRecordingFrame.Visible = true;
    }
  }
}
