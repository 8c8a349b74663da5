/*
 * The callback set handed to the auto-scroll HUD, whose only request is Cancel.
 */
using CodeGeneration;

namespace CaptureDotNet.RecorderUI.HUD.AutoScroll
{
    [GenerateInteropController]
    public interface IAutoScrollHUDController
    {
        void Cancel();
    }
}
