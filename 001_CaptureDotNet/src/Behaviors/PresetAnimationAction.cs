/*
 * When triggered, snapshots a control into a borderless, transparent, topmost, click-through
 * window placed over the associated element. It then slides that window toward AnimationTarget
 * while fading it out. A timer closes the window after the duration plus 500 ms. _draggingWindow
 * is the shared state: while it exists further triggers are ignored, so only one flight runs at a
 * time. CreateFloatingVisual must run before StartAnimation, which does nothing without the
 * window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using System.Windows.Threading;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.ExtensionMethods;
using CaptureDotNet.Utils;
using SnagitCommonDotNet;
using SnagitCommonDotNet.Utilities;

namespace CaptureDotNet.Behaviors
{
    internal sealed class PresetAnimationAction : TriggerAction<FrameworkElement>
    {
        public static readonly DependencyProperty AnimationTargetProperty =
            DependencyProperty.Register(nameof(AnimationTarget), typeof(FrameworkElement),
                typeof(PresetAnimationAction), new PropertyMetadata(null));

        public static readonly DependencyProperty AnimatingControlProperty =
            DependencyProperty.Register(nameof(AnimatingControl), typeof(FrameworkElement),
                typeof(PresetAnimationAction), new PropertyMetadata(null));

        public static readonly DependencyProperty AnimationDurationProperty =
            DependencyProperty.Register(
                nameof(AnimationDuration),
                typeof(TimeSpan), typeof(PresetAnimationAction),
                new PropertyMetadata(TimeSpan.FromMilliseconds(400)));

        /// <summary>
        /// Non-null from creation until the close timer fires, and used as the busy flag for
        /// Invoke.
        /// </summary>
        private Window _draggingWindow;

        public FrameworkElement AnimationTarget
        {
            get => (FrameworkElement)base.GetValue(AnimationTargetProperty);
            set => base.SetValue(AnimationTargetProperty, value);
        }

        public FrameworkElement AnimatingControl
        {
            get => (FrameworkElement)base.GetValue(AnimatingControlProperty);
            set => base.SetValue(AnimatingControlProperty, value);
        }

        public TimeSpan AnimationDuration
        {
            get => (TimeSpan)base.GetValue(AnimationDurationProperty);
            set => base.SetValue(AnimationDurationProperty, value);
        }

        protected override void Invoke(object parameter)
        {
            if (AnimationTarget == null || _draggingWindow != null)
            {
                return;
            }

            CreateFloatingVisual();
            StartAnimation();
        }

        private void CreateFloatingVisual()
        {
            // AnimatingControl only chooses what is pictured. The start position always comes from
            // AssociatedObject.
            var animatingControl = AnimatingControl ?? AssociatedObject;
            UtilityMethods.DpiValues dpiValues = animatingControl.GetDpiOfVisual();

            // The bitmap is rendered at the control's own DPI so the snapshot matches its pixels
            // on screen.
            var imageBrush = new ImageBrush(animatingControl.RenderVisualAsBitmap(dpiValues.DpiX, dpiValues.DpiY));

            // The 10-unit margin on every side leaves room for the drop shadow. This is why the
            // window is 20 larger in each dimension and is later offset by 10.
            var rectangle = new Rectangle
            {
                IsHitTestVisible = false,
                Fill = imageBrush,
                Margin = new Thickness(10),
                Effect = new DropShadowEffect()
                {
                    Direction = 270,
                    ShadowDepth = 2,
                    BlurRadius = 10,
                    Opacity = 0.5,
                }
            };

            // The window starts fully transparent so it does not flash at its default position
            // between Show and the move.
            _draggingWindow = new Window
            {
                Width = animatingControl.ActualWidth + 20,
                Height = animatingControl.ActualHeight + 20,
                Content = rectangle,
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                AllowsTransparency = true,
                ShowInTaskbar = false,
                Topmost = true,
                Background = Brushes.Transparent,
                IsHitTestVisible = false,
                Opacity = 0.0,
            };

            _draggingWindow.Show();
            var screenPoint = AssociatedObject.PointToScreen(new Point(0, 0));
            _draggingWindow.MoveWindow(
                    screenPoint.X,
                    screenPoint.Y);
            _draggingWindow.Opacity = 1;

            // The native handle only exists once the window has been shown.
            var windowHandle = new WindowInteropHelper(_draggingWindow).Handle;
            var extendedStyle = NativeMethods.GetWindowLong(windowHandle, NativeMethods.GWL_EXSTYLE);
            // Adding WS_EX_TRANSPARENT to the existing extended style lets mouse input fall
            // through to windows underneath.
            NativeMethods.SetWindowLong(windowHandle, NativeMethods.GWL_EXSTYLE,
                extendedStyle | NativeMethods.WS_EX_TRANSPARENT);
        }

        private void StartAnimation()
        {
            if (_draggingWindow == null)
            {
                return;
            }

            var animatingControl = AnimatingControl ?? AssociatedObject;

            Point fromPoint = AssociatedObject.PointToScreen(new Point(0, 0));
            Point toPoint = AnimationTarget.PointToScreen(new Point(0, 0));

            //for high DPI systems, WPF operates in device-independent units (1/96" = 1), not actual pixels
            var rootWindowDpi = _draggingWindow.GetDpiOfVisual();
            // PointToScreen returns device pixels, but Window.Left and Top use device-independent
            // units. For example, a 144 DPI window against a 96 standard gives a factor of 1.5, so
            // screen point (300, 150) becomes (200, 100). Only the X DPI is used, for both axes.
            var zoomFactor = rootWindowDpi.DpiX / StandardValues.StandardDpiX;

            fromPoint.X /= zoomFactor;
            fromPoint.Y /= zoomFactor;

            toPoint.X /= zoomFactor;
            toPoint.Y /= zoomFactor;

            // Subtracting the margin places the snapshot image exactly over the source element.
            _draggingWindow.Left = fromPoint.X - 10;
            _draggingWindow.Top = fromPoint.Y - 10;

            // An ease-in exponent of 3 starts slowly and accelerates into the target.
            var growAnimation = new DoubleAnimation(toPoint.X - 10, AnimationDuration)
            {
                EasingFunction = new ExponentialEase { Exponent = 3, EasingMode = EasingMode.EaseIn }
            };

            _draggingWindow.BeginAnimation(Window.LeftProperty, growAnimation);
            // Centres the snapshot vertically on the target. For example, a target at Y 500 with
            // height 40 and a control of height 24 gives 500 + 8 - 10 = 498.
            growAnimation = new DoubleAnimation(
                toPoint.Y + (AnimationTarget.ActualHeight - animatingControl.ActualHeight) / 2 - 10,
                AnimationDuration)
            {
                EasingFunction = new ExponentialEase { Exponent = 3, EasingMode = EasingMode.EaseIn }
            };

            _draggingWindow.BeginAnimation(Window.TopProperty, growAnimation);

            // Fades linearly from the current opacity of 1 to 0 over the same duration as the
            // move.
            growAnimation = new DoubleAnimation(0, AnimationDuration);
            _draggingWindow.BeginAnimation(Window.OpacityProperty, growAnimation);

            // The extra 500 ms lets the animations finish before closing, so the default 400 ms
            // duration closes the window after 900 ms.
            var closeTimer =
                new DispatcherTimer { Interval = AnimationDuration.Add(TimeSpan.FromMilliseconds(500)) };

            closeTimer.Tick += (object sender, EventArgs args) =>
            {
                // Closing and nulling the window here is what allows the next Invoke to run.
                // Stopping the timer makes it fire only once.
                if (_draggingWindow != null)
                {
                    _draggingWindow.Close();
                    _draggingWindow = null;
                }

                closeTimer.Stop();
            };

            closeTimer.Start();
        }
    }
}
