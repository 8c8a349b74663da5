/*
 * Runs the trigger's actions whenever the configured RoutedEvent reaches the associated element.
 * The handler is registered with handledEventsToo set, so events already marked handled still fire
 * it. RoutedEvent must be set before attachment, because changing it afterwards does not
 * re-register the handler.
 */
using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace CaptureDotNet.Behaviors
{
    internal class RoutedEventTrigger : TriggerBase<UIElement>
    {
        public RoutedEvent RoutedEvent
        {
            get { return (RoutedEvent)GetValue(RoutedEventProperty); }
            set { SetValue(RoutedEventProperty, value); }
        }

        public static readonly DependencyProperty RoutedEventProperty =
            DependencyProperty.Register(nameof(RoutedEvent), typeof(RoutedEvent), typeof(RoutedEventTrigger), new PropertyMetadata(null));

        protected override void OnAttached()
        {
            base.OnAttached();
            if (AssociatedObject == null || RoutedEvent == null)
            {
                return;
            }

            AssociatedObject.AddHandler(RoutedEvent, new RoutedEventHandler(OnRoutedEvent), true);
        }

        override protected void OnDetaching()
        {
            base.OnDetaching();
            if (AssociatedObject == null || RoutedEvent == null)
            {
                return;
            }

            // A new delegate still removes the original one, because delegates to the same method
            // on the same instance compare equal.
            AssociatedObject.RemoveHandler(RoutedEvent, new RoutedEventHandler(OnRoutedEvent));
        }

        void OnRoutedEvent(object sender, RoutedEventArgs e)
        {
            InvokeActions(null);
        }
    }
}
