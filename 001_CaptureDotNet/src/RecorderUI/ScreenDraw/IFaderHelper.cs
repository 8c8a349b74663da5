/*
 * Fades WPF elements; both start methods hand back a CancellationTokenSource, giving the caller a
 * handle for cancelling.
 */
using System.Threading;
using System.Windows;

namespace CaptureDotNet.RecorderUI.ScreenDraw
{
    public interface IFaderHelper
    {
        CancellationTokenSource StartFadeWithoutDelay(UIElement element);
        CancellationTokenSource StartFadeWithDelayAndClose(UIElement element);
        void FadeObjectsImmediately();
    }
}
