/*
 * Notice kinds for ICapturingNotice; StepCapture is the only member, value 0.
 */
using CodeGeneration;

namespace CaptureDotNet.Tutorial
{
    [GenerateInteropDataObject]
    public enum CapturingNoticeType
    {
        StepCapture
    }
}
