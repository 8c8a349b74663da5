/*
 * A window that plays a click animation and closes itself when the animation's storyboard
 * completes. Once loaded, it adds a native extended style so mouse clicks pass through it to the
 * windows beneath. EffectColor is a dependency property with a red default that the markup can
 * bind to.
 */
using System;
using System.Windows;
using System.Windows.Interop;

using CaptureDotNet.Utils;


namespace CaptureDotNet.RecorderUI.ScreenDraw
{
    public partial class ClickEffect : Window
    {
        /// <summary>
        /// Red applies until a caller or binding sets EffectColor.
        /// </summary>
        public static readonly DependencyProperty EffectColorProperty =
            DependencyProperty.Register("EffectColor", typeof(System.Windows.Media.Color), typeof(ClickEffect), 
            new PropertyMetadata(System.Windows.Media.Colors.Red));

        public System.Windows.Media.Color EffectColor
        {
            get
            {
                return (System.Windows.Media.Color)GetValue(EffectColorProperty);
            }
            set
            {
                SetValue(EffectColorProperty, value);
            }
        }

        public ClickEffect()
        {
            InitializeComponent();
            // The native window handle exists only after the window has been created, so the style
            // change waits for Loaded.
            Loaded += ClickEffect_Loaded;
        }

        /// <summary>
        /// Close window when the click animation is completed
        /// </summary>
        private void Storyboard_Completed(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Set window to be transparent to mouse clicks
        /// </summary>
        private void ClickEffect_Loaded(object sender, RoutedEventArgs e)
        {
            var hwnd = new WindowInteropHelper(this).Handle;
            // Reads the current extended style so OR-ing in WS_EX_TRANSPARENT keeps every existing
            // flag instead of replacing them.
            var extendedStyle = NativeMethods.GetWindowLong(hwnd, NativeMethods.GWL_EXSTYLE);
            NativeMethods.SetWindowLong(hwnd, NativeMethods.GWL_EXSTYLE, extendedStyle | NativeMethods.WS_EX_TRANSPARENT);
        }
    }
}
