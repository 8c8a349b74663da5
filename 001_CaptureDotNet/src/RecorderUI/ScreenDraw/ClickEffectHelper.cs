using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Threading;
using ObsaDex.Win32;
using WPFCommonControls.ViewModels;

namespace CaptureDotNet.RecorderUI.ScreenDraw
{
    /// <summary>
    /// While started, shows a ClickEffect ring wherever a mouse button goes down inside the
    /// recording area. The buttons are polled, as CursorHighlightBehavior polls the pointer.
    /// </summary>
    public class ClickEffectHelper : IClickEffects
    {
        private readonly DispatcherTimer _timer = new DispatcherTimer(DispatcherPriority.Send) { Interval = TimeSpan.FromMilliseconds(20) };
        private MouseButtons _lastButtons;

        public ClickEffectHelper()
        {
            _timer.Tick += TimerTick;
        }

        public bool Enabled => _timer.IsEnabled;
        public Window EffectOwner { get; set; }
        public RectangleViewModel RecordingArea { get; set; }
        public Color EffectColor { get; set; } = Colors.Red;

        public void Start()
        {
            _lastButtons = Control.MouseButtons;
            _timer.Start();
        }

        public void Stop() => _timer.Stop();

        private void TimerTick(object sender, EventArgs e)
        {
            var buttons = Control.MouseButtons;
            // Only buttons that were up on the last tick count as a new click.
            var pressed = buttons & ~_lastButtons;
            _lastButtons = buttons;
            if (pressed == MouseButtons.None)
                return;

            // The pointer is in pixels; the area and the window position are in points.
            var position = ScaleUI.ConvertPixelsToPoints(new Rect(Control.MousePosition.X, Control.MousePosition.Y, 0, 0)).TopLeft;
            if (RecordingArea != null && !RecordingArea.Rect.Contains(position))
                return;

            var effect = new ClickEffect { EffectColor = EffectColor, Owner = EffectOwner };
            effect.Left = position.X - effect.Width / 2;
            effect.Top = position.Y - effect.Height / 2;
            effect.Show();
        }
    }
}
