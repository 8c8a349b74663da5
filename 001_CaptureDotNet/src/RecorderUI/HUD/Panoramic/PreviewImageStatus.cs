/*
 * Preview image status codes: success is explicitly 0, and the remaining members follow as 1, 2
 * and 3 in order.
 */
namespace CaptureDotNet.RecorderUI.HUD.Panoramic
{
    public enum PreviewImageStatus
    {
        PEC_SUCCESS = 0,
        PEC_WARNING_ZERO_TRANSLATION,
        PEC_ERROR_NO_OVERLAP,
        PEC_FAIL_INSUFFICIENT_MEMORY
    }
}
