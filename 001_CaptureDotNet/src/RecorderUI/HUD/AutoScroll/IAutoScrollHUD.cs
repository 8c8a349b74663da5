/*
 * Defines an auto-scroll progress display that receives a controller, a recording area, percentage
 * updates and a close call.
 */
using System.Windows;
using CodeGeneration;

namespace CaptureDotNet.RecorderUI.HUD.AutoScroll
{
    [GenerateInteropInterface]
    public interface IAutoScrollHUD
    {
        void SetController( IAutoScrollHUDController controller );
        void ShowProgress( bool isIndeterminate, bool canCancel );
        void SetRecordingArea( Rect recordingArea );
        void UpdateProgress( int percentComplete );
        void CloseAutoScrollHUD();
    }
}
