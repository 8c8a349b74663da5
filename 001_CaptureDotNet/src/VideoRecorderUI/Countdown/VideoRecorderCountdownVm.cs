/*
 * View model for the countdown shown before recording starts, exposing values that a view binds to
 * and raising a change notification whenever one is set. The constructor wires it to a shared
 * recording-boundaries object and to its own countdown timer. CountdownBegin makes the countdown
 * visible and starts the timer. Each timer tick is pushed into SecondsRemaining, and on completion
 * the model hides itself and stops the timer before raising CountdownCompleteEvent. Close only
 * raises CloseEvent, leaving the actual closing to whoever subscribed.
 */
using SnagitCommonDotNet.Utilities;

namespace CaptureDotNet.VideoRecorderUI.Countdown
{
    public class VideoRecorderCountdownVm : VmBase
    {
        #region Events

        public delegate void CloseEventHandler();

        public delegate void CountdownCompleteEventHandler();

        public event CountdownCompleteEventHandler CountdownCompleteEvent;

        public event CloseEventHandler CloseEvent;

        #endregion

        #region Fields

        private bool _muted;
        private bool _mutedSystemAudio;
        private bool _systemAudioVisible;
        private bool _visible;

        /// <summary>
        /// Value shown until the timer's first tick overwrites it.
        /// </summary>
        private int _secondsRemaining = 3;
        private string _stopHotkey = string.Empty;
        private string _toggleHotkey = string.Empty;

        #endregion

        #region Constructors

        public VideoRecorderCountdownVm(VideoRecorderBoundaries videoRecorderBoundaries)
        {
            RecordingBoundaries = videoRecorderBoundaries;
            // The boundaries object is shared, so a change there is re-announced as a change of
            // this model's RecordingBoundaries property; bindings to its nested values then
            // re-read.
            RecordingBoundaries.RecordingAreaChanged += OnRecordingAreaChanged;

            VideoRecorderCountdownTimer = new VideoRecorderCountdownTimer();
            VideoRecorderCountdownTimer.SecondsRemainingChangedEvent += CountdownTimerTick_Event;
            VideoRecorderCountdownTimer.CountdownCompleteEvent += OnCountdownComplete;
        }

        #endregion

        #region Properties

        public bool Muted
        {
            get { return _muted; }
            set
            {
                _muted = value;
                OnPropertyChanged(nameof(Muted));
            }
        }

        public bool MutedSystemAudio
        {
            get { return _mutedSystemAudio; }
            set
            {
                _mutedSystemAudio = value;
                OnPropertyChanged(nameof(MutedSystemAudio));
            }
        }

        public bool SystemAudioVisible
        {
            get { return _systemAudioVisible; }
            set
            {
                _systemAudioVisible = value;
                OnPropertyChanged(nameof(SystemAudioVisible));
            }
        }

        public int StopRecordingFontSize
        {
            get
            {
                int size;
                // A missing or non-numeric resource makes TryParse fail and the size falls back to
                // 30; a resource of "24" yields 24.
                if (!int.TryParse(SnagitDotNetRes.SnagitResources.Manager.GetString("IDS_STOP_RECORDING_FONT_SIZE"), out size))
                {
                    size = 30;
                }

                return size;
            }
        }

        public int SecondsRemaining
        {
            get { return _secondsRemaining; }
            set
            {
                _secondsRemaining = value;
                OnPropertyChanged(nameof(SecondsRemaining));
            }
        }

        public string StopHotkey
        {
            get { return _stopHotkey; }
            set
            {
                _stopHotkey = value;
                OnPropertyChanged(nameof(StopHotkey));
            }
        }

        public string ToggleHotkey
        {
            get { return _toggleHotkey; }
            set
            {
                _toggleHotkey = value;
                OnPropertyChanged(nameof(ToggleHotkey));
            }
        }

        public VideoRecorderBoundaries RecordingBoundaries { get; set; }

        private VideoRecorderCountdownTimer VideoRecorderCountdownTimer { get; set; }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                OnPropertyChanged(nameof(Visible));
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Raises CloseEvent and does nothing when no view has subscribed.
        /// </summary>
        public void Close()
        {
            CloseEvent?.Invoke();
        }

        #endregion

        #region Event Handlers

        private void CountdownTimerTick_Event(int secondsRemaining)
        {
            SecondsRemaining = secondsRemaining;
        }

        private void OnCountdownComplete()
        {
            // The countdown is hidden and the timer stopped before listeners are told, so the
            // overlay is gone before anything reacting to completion runs.
            CountdownEnd();
            CountdownCompleteEvent?.Invoke();
        }

        /// <summary>
        /// The property reference itself is unchanged; raising the notification only makes bindings
        /// re-read the boundaries.
        /// </summary>
        private void OnRecordingAreaChanged()
        {
            OnPropertyChanged(nameof(RecordingBoundaries));
        }

        #endregion

        #region Public Methods

        public void CountdownBegin()
        {
            // Visible is set first so the countdown is on screen before the first tick arrives.
            Visible = true;
            VideoRecorderCountdownTimer.StartTimer();
        }

        /// <summary>
        /// Also reached from OnCountdownComplete, so it runs both on cancellation and on normal
        /// completion.
        /// </summary>
        public void CountdownEnd()
        {
            Visible = false;
            VideoRecorderCountdownTimer.StopTimer();
        }
        #endregion
    }
}
