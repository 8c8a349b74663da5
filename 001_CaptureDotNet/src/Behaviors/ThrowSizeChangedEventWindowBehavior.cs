/*
 * Copies the attached window's new size into CurrentWidth and CurrentHeight on every SizeChanged,
 * so bindings can follow the window's size. Until the first resize both keep their default of 0.
 * The handler is added on attach and removed on detach.
 */
using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace CaptureDotNet.Behaviors
{
    public class ThrowSizeChangedEventWindowBehavior : Behavior<Window>
    {
        public static readonly DependencyProperty CurrentWidthProperty = DependencyProperty.Register("CurrentWidth", typeof(double), typeof(ThrowSizeChangedEventWindowBehavior));
        public static readonly DependencyProperty CurrentHeightProperty = DependencyProperty.Register("CurrentHeight", typeof(double), typeof(ThrowSizeChangedEventWindowBehavior));

        public double CurrentWidth
        {
            get => (double)GetValue(CurrentWidthProperty);
            set => SetValue(CurrentWidthProperty, value);
        }

        public double CurrentHeight
        {
            get => (double)GetValue(CurrentHeightProperty);
            set => SetValue(CurrentHeightProperty, value);
        }

        protected override void OnAttached()
        {
            AssociatedObject.SizeChanged += OnSizeChanged;
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            AssociatedObject.SizeChanged -= OnSizeChanged;
            base.OnDetaching();
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs eventArgs)
        {
            // Width is assigned before height, so anything reacting to the width change still sees
            // the old height.
            CurrentWidth = eventArgs.NewSize.Width;
            CurrentHeight = eventArgs.NewSize.Height;
        }
    }
}
