/*
 * Scrolling-capture failure kinds, implicitly numbered 0 and 1.
 */
namespace ScrollingCaptureError
{
    public enum ScrollingErrType
    {
        ERR_CAPTURE_FAILED,
        ERR_STITCHING_MEMORY_ERROR
    }
}
