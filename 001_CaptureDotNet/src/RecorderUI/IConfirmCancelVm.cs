/*
 * Describes a cancel-confirmation view model: cancel flags, the CancelType reason, visibility, a
 * confirming call that takes restart and camera-error flags, and a Closed event.
 */
using System;

namespace CaptureDotNet.RecorderUI
{
    public interface IConfirmCancelVm
    {
        bool Cancel { get; set; }
        ConfirmCancel.CancelType CancelReason { get; set; }
        bool ShowCancel { get; set; }
        bool Visible { get; set; }

        bool ConfirmCancelRecording(bool bRestart, bool bCameraError);

        event EventHandler Closed;
    }
}
