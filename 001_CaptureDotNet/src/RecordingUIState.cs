/*
 * Base for the recording UI's states: each recorder event arrives as a virtual method, and the
 * defaults mostly do nothing. Subclasses override only the events they care about. A few defaults
 * act on their own: stopping returns to idle, cancelling reports success, errors answer Cancel,
 * and camera availability is forwarded to the preview helper.
 */
using CaptureDotNet.Recorder;
using System.Windows.Forms;

namespace CaptureDotNet . RecorderUI . State
{
    public  abstract class RecordingUIState
    {
        /// <summary>
        /// Context is set once by the constructor and is read-only afterwards; states use it to
        /// switch state and to reach the camera preview helper.
        /// </summary>
        protected IRecordingUIContext Context
        {
            get;
        }

        protected RecordingUIState ( IRecordingUIContext context )
        {
            Context = context;
        }

        public  virtual void EnterState ( )
        {
        }

        public  virtual void LeaveState ( )
        {
        }

        public  virtual void RecorderInitialized ( 
            RecorderUISettings settings )
        {
        }

        public  virtual void RecorderStopped ( bool reselecting )
        {
            // Unless a subclass overrides this, any stop moves to a fresh IdleState, whatever the
            // reselecting flag says.
            Context . ChangeState ( 
                new IdleState ( Context ) );
        }
        
        public  virtual void RecorderPaused ( )
        {
        }

        public  virtual void RecorderCapture ( )
        {
        }

        public  virtual void RecorderCountdownBegin ( )
        {
        }

        public  virtual void RecorderCountdownRestart ( )
        {
        }

        public  virtual void RecorderReset ( )
        {
        }

        public  virtual CancelRecordingReturn CancelRecording (
            bool bShowRestartButton , 
            bool bCameraError )
        {
            // By default a cancel is reported as successful without doing anything, and both flags
            // are ignored.
            return CancelRecordingReturn . Success_Cancel;
        }

        public  virtual int DecideResponseToRecorderError ( 
            int recordingError , 
            string title , 
            string message , 
            int dwAllowableResponses )
        {
            // The default answer is DialogResult.Cancel cast to int, and the allowed-responses
            // mask is ignored.
            return ( int )DialogResult . Cancel;
        }

        public  virtual int HandleRecorderErrorWithoutDecision ( 
            int recordingError , 
            string title , 
            string message )
        {
            return ( int )DialogResult . Cancel;
        }

        public  virtual void SetAllExpectedStreamsReceivingSamples ( )
        {
        }

        public  virtual void ShowFinalizeMessage ( )
        {
        }

        public  virtual void SetCameraAvailable ( bool available )
        {
            // Every state passes the flag on to the preview helper unless it overrides this
            // method.
            Context . CameraPreviewHelper . CameraAvailable = available;
        }

        public  virtual void ToggleScreenDraw ( bool sendTelemetry = true )
        {
        }
    }
}
