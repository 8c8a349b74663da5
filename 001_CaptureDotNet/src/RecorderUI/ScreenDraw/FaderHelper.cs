using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace CaptureDotNet.RecorderUI.ScreenDraw
{
    /// <summary>
    /// Drives opacity fades on the dispatcher thread; each fade runs its own timer and stops only
    /// on cancellation or once the fade completes.
    /// </summary>
    public class FaderHelper : IFaderHelper
    {
        readonly TimeSpan FadeTickInterval = TimeSpan.FromMilliseconds(30); // Samples per second of the animation
        readonly TimeSpan ToolFadeDuration = TimeSpan.FromMilliseconds(1000); // How long the transition takes once it starts

        // Public properties to allow tests
        public int ToolFadeDelaySeconds { get; set; } = 3;

        DateTime _forceFadeStart; // Time that a potential ForceFade call was made so that we don't need to wait the entire
                                  // pre-fade timer to process a quick settings change

        public void FadeObjectsImmediately() => _forceFadeStart = DateTime.Now; // Will force an animation, including the appropriate pre-fade timer, to run from its start time.

        // No delay and don't remove, used for things like window fade out so we can reuse the window immediately
        public CancellationTokenSource StartFadeWithoutDelay(UIElement element) => StartFade(element, TimeSpan.Zero, false);

        // Toolbar is delayed before starting and is removed from its parent panel at the end because it
        //  stops intercepting mouse clicks and if it sits around too long, it causes issues when we need it again while it is
        //  still visible but non-functional.
        public CancellationTokenSource StartFadeWithDelayAndClose(UIElement element) => StartFade(element, TimeSpan.FromSeconds(ToolFadeDelaySeconds), true);

        /// <summary>
        /// Opacity stays untouched until the delay passes, then drops linearly over
        /// ToolFadeDuration. Example: with a 3 s delay, at 3.5 s elapsed the opacity is 0.5.
        /// </summary>
        CancellationTokenSource StartFade(UIElement element, TimeSpan delay, bool removeElement)
        {
            var startTime = DateTime.Now;
            // Send priority keeps ticks ahead of other queued dispatcher work so the animation
            // stays smooth.
            var timer = new DispatcherTimer(DispatcherPriority.Send);
            var tokenSource = new CancellationTokenSource();
            var cancellationToken = tokenSource.Token;

            timer.Interval = FadeTickInterval;

            timer.Tick += (_, _) =>
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    timer.Stop();
                    return;
                }

                // If there was a fadeObjectsImmediately call later than we started
                if (startTime < _forceFadeStart && startTime + delay > _forceFadeStart)
                    startTime = _forceFadeStart - delay; // Then rewrite startTime so the fade is still within the animation, but we'll start shortly after _forceFadeStart

                // Opacity can go slightly below zero on the last tick before the stop check; WPF
                // clamps it when rendering.
                var elapsed = DateTime.Now - startTime;
                if (elapsed < delay)
                    return;

                element.Opacity = 1 - ((elapsed - delay).TotalMilliseconds / ToolFadeDuration.TotalMilliseconds);

                // The element is removed only after the full fade, so a cancelled fade leaves it
                // in its parent.
                if (elapsed > delay + ToolFadeDuration)
                {
                    timer.Stop();
                    if (removeElement)
                    {
                        (VisualTreeHelper.GetParent(element) as Panel)?.Children?.Remove(element);
                    }
                }
            };
            timer.Start();
            // Callers cancel through this source to stop the fade before reusing the element;
            // cancellation takes effect on the next tick.
            return tokenSource;
        }
    }
}
