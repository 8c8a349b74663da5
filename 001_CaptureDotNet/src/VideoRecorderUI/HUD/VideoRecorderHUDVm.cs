/*
 * Backs a recording heads-up display with lazily created commands that raise parameterless events
 * for cancel, mute, system audio, redo, stop, pause and record, plus bindable flags, visibilities
 * and tooltips that raise change notifications. The state methods Initialized, Countdown,
 * Capturing, Paused and Stopped set the button states as a group, forward the state to the audio
 * controls and start or stop the duration timer. Change events from the timer and from the
 * recording boundaries become property notifications, so the elapsed time text and the boundaries
 * rebind. Some getters combine a stored flag with availability: Muted reads true when there are no
 * audio devices, and MuteSystemAudio reads true when system audio cannot be enabled.
 */
using System;
using CaptureDotNet.AudioDevices;
using CaptureDotNet.RecorderUI.AudioControls;
using SnagitCommonDotNet.Utilities;
using SnagitDotNetRes;
using SnagitDotNetRes.Properties;
using RelayCommand = WPFCommonViewModel.Command.RelayCommand<object>;

namespace CaptureDotNet.VideoRecorderUI.HUD
{
    public class VideoRecorderHUDVm : VmBase
    {
        /// <summary>
        /// Passes null for the audio devices, and the next constructor stores that null on the
        /// audio controls as it is.
        /// </summary>
        public VideoRecorderHUDVm(VideoRecorderBoundaries recordingBoundaries) : this(recordingBoundaries, null) {}

        /// <summary>
        /// Supplies a new duration timer, so each HUD has a timer of its own.
        /// </summary>
        public VideoRecorderHUDVm(VideoRecorderBoundaries recordingBoundaries, IAudioDevices audioDevices) : this(recordingBoundaries, audioDevices, new VideoRecorderDurationTimer()) {}

        /// <summary>
        /// Takes the timer as a parameter so a subclass can pass in its own; the handlers are
        /// attached to the boundaries and to this timer instance.
        /// </summary>
        protected VideoRecorderHUDVm(VideoRecorderBoundaries recorderBoundaries, IAudioDevices audioDevices, VideoRecorderDurationTimer durationTimer)
        {
            _videoRecordingBoundaries = recorderBoundaries;
            _videoRecordingBoundaries.RecordingAreaChanged += RecordingAreaChanged;

            _audioControls = new AudioControlsVm {AudioDevices = audioDevices};

            VideoDurationTimer = durationTimer;
            VideoDurationTimer.VideoDurationChanged += VideoDurationChanged;
            // The timer is stopped and its starting point reset to zero, so the HUD has a halted
            // timer at zero before any state method runs.
            VideoDurationTimer.Stop();
            VideoDurationTimer.StartingPoint = TimeSpan.FromMilliseconds(0);
        }

        /// <summary>
        /// Raised only by Close; the HUD events below are raised by the command handlers and have
        /// no arguments.
        /// </summary>
        public event CloseEventHandler CloseEvent;
        public event HUDEvent CancelEvent;
        public event HUDEvent MuteEvent;
        public event HUDEvent PauseEvent;
        public event HUDEvent RecordEvent;
        public event HUDEvent RedoEvent;
        public event HUDEvent StopEvent;
        public event HUDEvent UnmuteEvent;
        public event HUDEvent MuteSystemAudioEvent;
        public event HUDEvent UnmuteSystemAudioEvent;

        /// <summary>
        /// Each command is created on first read and cached, so every binding gets the same
        /// instance; the parameter is ignored.
        /// </summary>
        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(unusedParam => OnCancel())); }
        }

        public RelayCommand MuteToggleCommand
        {
            // The command parameter must be a boxed bool giving the new muted state; a null
            // parameter or any other type throws on the cast when the command runs.
            get { return _muteToggleCommand ?? (_muteToggleCommand = new RelayCommand(isMuted => OnMute((bool) isMuted))); }
        }

        public RelayCommand SystemAudioToggleCommand
        {
            // OnSystemAudio raises an event based on the current MuteSystemAudio value, and this
            // command does not change that value itself.
            get { return _systemAudioToggleCommand ?? (_systemAudioToggleCommand = new RelayCommand(unUsedParam => OnSystemAudio())); }
        }

        public RelayCommand RedoCommand
        {
            get { return _redoCommand ?? (_redoCommand = new RelayCommand(unusedParam => OnRedo())); }
        }

        public RelayCommand StopCommand
        {
            get { return _StopCommand ?? (_StopCommand = new RelayCommand(unusedParam => OnStop())); }
        }

        public RelayCommand ToggleResumePauseCommand
        {
            // Raises pause or record depending on ToggleWillPause, while RecordCommand below
            // always raises RecordEvent.
            get { return _toggleResumePauseCommand ?? (_toggleResumePauseCommand = new RelayCommand(x => ToggleResumePause())); }
        }

        public RelayCommand RecordCommand
        {
            get { return _recordPauseCommand ?? (_recordPauseCommand = new RelayCommand(x => Record())); }
        }

        public delegate void CloseEventHandler();

        public delegate void HUDEvent();

        private RelayCommand _cancelCommand;
        private RelayCommand _muteToggleCommand;
        private RelayCommand _systemAudioToggleCommand;
        private RelayCommand _redoCommand;
        private RelayCommand _StopCommand;
        private RelayCommand _toggleResumePauseCommand;
        private readonly AudioControlsVm _audioControls;

        private readonly VideoRecorderBoundaries _videoRecordingBoundaries;

        /// <summary>
        /// Backs RecordCommand.
        /// </summary>
        private RelayCommand _recordPauseCommand;
        private bool _canEnableSystemAudio;
        private bool _cancelEnabled = true;
        private bool _confirmationDialogVisible;
        /// <summary>
        /// Both visibility fields start at the enum's zero value, Visible, until Initialized or
        /// Countdown assigns them.
        /// </summary>
        private System.Windows.Visibility _durationVisibility;
        private bool _muted;
        private bool _muteSystemAudio;
        private bool _muteToggleEnabled = true;

        private System.Windows.Visibility _recordButtonVisibility;
        /// <summary>
        /// Starts as the reselect text; Initialized keeps that text, while Countdown, Capturing and
        /// Paused switch it to the restart text.
        /// </summary>
        private string _redoButtonToolTip = Resources.IDS_RECORDER_UI_RESELECT_TIP;
        private bool _redoEnabled = true;
        private bool _stopEnabled;
        /// <summary>
        /// Both hotkey descriptions start as null, and the tooltip getters read their Length, so
        /// they must be set (an empty string is allowed) before those tooltips are read.
        /// </summary>
        private string _stopHotKeyDescription;
        private bool _systemAudioToggleEnabled = true;
        private bool _systemAudioVisible = true;
        private bool _toggleEnabled = true;
        private string _toggleHotKeyDescription;
        private bool _toggleWillPause;

        public AudioControlsVm AudioControls
        {
            get { return _audioControls; }
        }

        public VideoRecorderBoundaries VideoRecorderBoundaries
        {
            get { return _videoRecordingBoundaries; }
        }

        /// <summary>
        /// The constructor subscribes to the instance it is given, so a timer assigned through this
        /// setter later gets no VideoDurationChanged handler.
        /// </summary>
        protected VideoRecorderDurationTimer VideoDurationTimer { get; set; }

        public bool Muted
        {
            // Reads true when the stored flag is set or the device list is empty; for example,
            // with no devices and _muted false it still reads true. The setter also pushes the
            // value to the audio controls.
            get { return _muted || (AudioControls.AudioDevicesList.Count == 0); }
            set
            {
                _muted = value;
                AudioControls.Muted = value;
                OnPropertyChanged("Muted");
            }
        }

        public bool MuteToggleEnabled
        {
            get { return _muteToggleEnabled; }
            set
            {
                _muteToggleEnabled = value;
                OnPropertyChanged("MuteToggleEnabled");
            }
        }

        public bool MuteSystemAudio
        {
            // Reads true whenever system audio cannot be enabled, whatever the stored flag holds.
            get { return _muteSystemAudio || (!CanEnableSystemAudio); }
            set
            {
                _muteSystemAudio = value;
                OnPropertyChanged("MuteSystemAudio");
            }
        }

        public bool CanEnableSystemAudio
        {
            // Both MuteSystemAudio and SystemAudioToggleEnabled are derived from this flag, so the
            // setter notifies those two names rather than its own.
            private get { return _canEnableSystemAudio; }
            set
            {
                _canEnableSystemAudio = value;
                OnPropertyChanged("MuteSystemAudio");
                OnPropertyChanged("SystemAudioToggleEnabled");
            }
        }

        public bool SystemAudioToggleEnabled
        {
            // Both conditions must hold; for example, Capturing sets the stored flag to true, but
            // the toggle stays disabled while CanEnableSystemAudio is false.
            get { return CanEnableSystemAudio && _systemAudioToggleEnabled; }
            set
            {
                _systemAudioToggleEnabled = value;
                OnPropertyChanged("SystemAudioToggleEnabled");
            }
        }

        public bool SystemAudioVisible
        {
            get { return _systemAudioVisible; }
            set
            {
                _systemAudioVisible = value;
                OnPropertyChanged("SystemAudioVisible");
            }
        }

        public bool RedoEnabled
        {
            get { return _redoEnabled; }
            set
            {
                _redoEnabled = value;
                OnPropertyChanged("RedoEnabled");
            }
        }

        public bool StopEnabled
        {
            get { return _stopEnabled; }
            set
            {
                _stopEnabled = value;
                OnPropertyChanged("StopEnabled");
            }
        }

        public bool ToggleEnabled
        {
            get { return _toggleEnabled; }
            set
            {
                _toggleEnabled = value;
                OnPropertyChanged("ToggleEnabled");
            }
        }

        public bool ToggleWillPause
        {
            get { return _toggleWillPause; }
            set
            {
                _toggleWillPause = value;
                OnPropertyChanged("ToggleWillPause");
                // ToggleButtonToolTip is built from ToggleWillPause, so it is notified here as
                // well.
                OnPropertyChanged("ToggleButtonToolTip");
            }
        }

        public bool CancelEnabled
        {
            get { return _cancelEnabled; }
            set
            {
                _cancelEnabled = value;
                OnPropertyChanged("CancelEnabled");
            }
        }

        public System.Windows.Visibility RecordButtonVisibility
        {
            get { return _recordButtonVisibility; }
            set
            {
                _recordButtonVisibility = value;
                OnPropertyChanged("RecordButtonVisibility");
            }
        }

        public System.Windows.Visibility DurationVisibility
        {
            get { return _durationVisibility; }
            set
            {
                _durationVisibility = value;
                OnPropertyChanged("DurationVisibility");
            }
        }

        public string StopHotKeyDescription
        {
            get { return _stopHotKeyDescription; }
            set
            {
                _stopHotKeyDescription = value;
                OnPropertyChanged("StopHotKeyDescription");
            }
        }

        public string ToggleHotKeyDescription
        {
            get { return _toggleHotKeyDescription; }
            set
            {
                _toggleHotKeyDescription = value;
                OnPropertyChanged("ToggleHotKeyDescription");
            }
        }

        public TimeSpan VideoDuration
        {
            // Reading returns the timer's running total, while writing sets the timer's starting
            // point.
            get { return VideoDurationTimer.CurrentTotal; }
            set { VideoDurationTimer.StartingPoint = value; }
        }

        public bool ConfirmationDialogVisible
        {
            // Write-only; only Paused reads the field, and it clears it afterwards.
            set { _confirmationDialogVisible = value; }
        }

        public string VideoDurationText
        {
            get
            {
                TimeSpan duration = VideoDuration;
                // Uses the TimeSpan components rather than totals, so the hour field runs from 0
                // to 23. For example, 5 minutes 7 seconds gives "5:07", and 1 hour 2 minutes 3
                // seconds gives "1:02:03".
                return duration.Hours == 0 ? String.Format("{0:}:{1:00}", duration.Minutes, duration.Seconds) : String.Format("{0}:{1:00}:{2:00}", duration.Hours, duration.Minutes, duration.Seconds);
            }
        }

        public string CancelButtonToolTip
        {
            get { return SnagitResources.Manager.GetString("IDS_RECORDER_UI_CANCEL"); }
        }

        public string SystemAudioButtonToolTip
        {
            get
            {
                // The text follows the current state: when system audio is not muted, the "on"
                // text is returned.
                if (!MuteSystemAudio)
                {
                    return SnagitResources.Manager.GetString("IDS_RECORDER_UI_SYSTEM_AUDIO_ON_TIP");
                }

                return SnagitResources.Manager.GetString("IDS_RECORDER_UI_SYSTEM_AUDIO_OFF_TIP");
            }
        }

        public string MuteButtonToolTip
        {
            get
            {
                // Uses the derived Muted, so with no audio devices the unmute text is shown.
                if (!Muted)
                {
                    return SnagitResources.Manager.GetString("IDS_RECORDER_UI_MUTE_TIP");
                }

                return SnagitResources.Manager.GetString("IDS_RECORDER_UI_UNMUTE_TIP");
            }
        }

        public string RedoButtonToolTip
        {
            get { return _redoButtonToolTip; }
            private set
            {
                _redoButtonToolTip = value;
                OnPropertyChanged("RedoButtonToolTip");
            }
        }

        public string ToggleButtonToolTip
        {
            get
            {
                // When a hotkey description is present it is appended in parentheses, giving the
                // pause or record text followed by " (" + hotkey + ")".
                string toggleString = ToggleWillPause ? SnagitResources.Manager.GetString("IDS_RECORDER_UI_PAUSE_TIP") : SnagitResources.Manager.GetString("IDS_RECORDER_UI_RECORD_TIP");
                string hotKeyDescription = ToggleHotKeyDescription;

                if (hotKeyDescription.Length > 0)
                {
                    toggleString = toggleString + " (" + ToggleHotKeyDescription + ")";
                }

                return toggleString;
            }
        }

        public string RestartButtonToolTip
        {
            get { return SnagitResources.Manager.GetString("IDS_RECORDER_UI_RESTART"); }
        }

        public string ReselectButtonToolTip
        {
            get { return SnagitResources.Manager.GetString("IDS_RECORDER_UI_RESELECT_TIP"); }
        }

        public string StopButtonToolTip
        {
            get
            {
                string toolTip = SnagitResources.Manager.GetString("IDS_RECORDER_UI_STOP_TIP");
                string hotKeyDescription = StopHotKeyDescription;

                if (hotKeyDescription.Length > 0)
                {
                    toolTip = toolTip + " (" + StopHotKeyDescription + ")";
                }

                return toolTip;
            }
        }

        private void OnCancel()
        {
            if (CancelEvent != null)
            {
                CancelEvent();
            }
        }

        private void OnMute(bool isMuted)
        {
            // Muted is set first, so the audio controls and bindings already hold the new state
            // when the mute or unmute listeners run; the tooltip is notified last because the
            // Muted setter does not notify it.
            Muted = isMuted;

            if (isMuted)
            {
                if (MuteEvent != null)
                {
                    MuteEvent();
                }
            }
            else
            {
                if (UnmuteEvent != null)
                {
                    UnmuteEvent();
                }
            }

            OnPropertyChanged("MuteButtonToolTip");
        }
        private void OnSystemAudio()
        {
            if (MuteSystemAudio)
            {
                if (MuteSystemAudioEvent != null)
                {
                    MuteSystemAudioEvent();
                }
            }
            else
            {
                if (UnmuteSystemAudioEvent != null)
                {
                    UnmuteSystemAudioEvent();
                }
            }

            // The tooltip text comes from MuteSystemAudio, so it is re-notified after each toggle.
            OnPropertyChanged("SystemAudioButtonToolTip");
        }

        private void OnRedo()
        {
            if (RedoEvent != null)
            {
                RedoEvent();
            }
        }

        private void OnStop()
        {
            if (StopEvent != null)
            {
                StopEvent();
            }
        }

        protected void ToggleResumePause()
        {
            // While recording, the toggle means pause; in every other state it means record or
            // resume.
            if (ToggleWillPause)
            {
                if (PauseEvent != null)
                {
                    PauseEvent();
                }
            }
            else
            {
                if (RecordEvent != null)
                {
                    RecordEvent();
                }
            }
        }

        protected void Record()
        {
            if (RecordEvent != null)
            {
                RecordEvent();
            }
        }

        /// <summary>
        /// Enables every control, makes the toggle mean pause, shows the restart tooltip and starts
        /// the timer; the visibilities are left as Countdown set them.
        /// </summary>
        public void Capturing()
        {
            ToggleEnabled = true;
            ToggleWillPause = true;
            RedoEnabled = true;
            StopEnabled = true;
            CancelEnabled = true;
            MuteToggleEnabled = true;
            SystemAudioToggleEnabled = true;
            RedoButtonToolTip = RestartButtonToolTip;
            AudioControls.Capturing();
            VideoDurationTimer.Start();
        }

        public void Close()
        {
            if (CloseEvent != null)
            {
                CloseEvent();
            }
        }

        /// <summary>
        /// The toggle and stop buttons are disabled while the countdown runs, the record button is
        /// collapsed, the duration is shown, and the timer is reset to zero and halted.
        /// </summary>
        public void Countdown()
        {
            ToggleEnabled = false;
            ToggleWillPause = true;
            RedoEnabled = true;
            StopEnabled = false;
            RecordButtonVisibility = System.Windows.Visibility.Collapsed;
            DurationVisibility = System.Windows.Visibility.Visible;
            RedoButtonToolTip = RestartButtonToolTip;
            VideoDuration = TimeSpan.FromMilliseconds(0);
            AudioControls.Countdown();
            VideoDurationTimer.Stop();
        }

        /// <summary>
        /// Returns the HUD to its pre-recording layout: record button visible, duration collapsed,
        /// reselect tooltip, and the timer reset to zero and halted.
        /// </summary>
        public void Initialized()
        {
            ToggleEnabled = true;
            ToggleWillPause = false;
            RedoEnabled = true;
            StopEnabled = false;
            RecordButtonVisibility = System.Windows.Visibility.Visible;
            DurationVisibility = System.Windows.Visibility.Collapsed;
            RedoButtonToolTip = ReselectButtonToolTip;
            AudioControls.Initialized();
            VideoDuration = TimeSpan.FromMilliseconds(0);
            VideoDurationTimer.Stop();
        }

        /// <summary>
        /// When a confirmation dialog is marked visible, the button states are left as they are;
        /// clearing the flag afterwards limits that skip to this one call.
        /// </summary>
        public void Paused()
        {
            if (!_confirmationDialogVisible)
            {
                ToggleEnabled = true;
                ToggleWillPause = false;
                RedoEnabled = true;
                StopEnabled = true;
                CancelEnabled = true;
            }

            _confirmationDialogVisible = false;
            RedoButtonToolTip = RestartButtonToolTip;
            AudioControls.Paused();
            VideoDurationTimer.Stop();
        }

        /// <summary>
        /// Only halts the timer; the button states and visibilities are left unchanged.
        /// </summary>
        public void Stopped()
        {
            VideoDurationTimer.Stop();
        }

        /// <summary>
        /// Re-notifies the whole boundaries property so bindings re-read the changed recording
        /// area.
        /// </summary>
        private void RecordingAreaChanged()
        {
            OnPropertyChanged("VideoRecorderBoundaries");
        }

        /// <summary>
        /// The argument is ignored, because VideoDurationText reads the timer's total again when it
        /// is re-read.
        /// </summary>
        private void VideoDurationChanged(TimeSpan duration)
        {
            OnPropertyChanged("VideoDurationText");
        }
    }
}
