/*
 * When triggered, scrolls the targeted ScrollViewer to the bottom of its content.
 */
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace CaptureDotNet.Behaviors
{
    internal class ScrollToEndAction : TargetedTriggerAction<ScrollViewer>
    {
        protected override void Invoke(object parameter)
        {
            Target.ScrollToBottom();
        }
    }
}
