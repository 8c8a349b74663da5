using System.Windows;
using WPFCommonControls.ViewModels;

namespace CaptureDotNet.RecorderUI.ScreenDraw
{
    public partial class ScreenDrawWindow : Window, IScreenDrawWindow
    {
        public static readonly DependencyProperty RecordingAreaProperty = DependencyProperty.Register(
            nameof(RecordingArea), typeof(RectangleViewModel), typeof(ScreenDrawWindow), new PropertyMetadata(null));

        public RectangleViewModel RecordingArea
        {
            get { return (RectangleViewModel)GetValue(RecordingAreaProperty); }
            set { SetValue(RecordingAreaProperty, value); }
        }

        public ScreenDrawWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns this instance so callers can reach the underlying WPF Window through the
        /// interface.
        /// </summary>
        public Window GetWindow() { return this; }

        /// <summary>
        /// Explicit members let the helper drive the window through IScreenDrawWindow, so tests can
        /// substitute a fake.
        /// </summary>
        object IScreenDrawWindow.DataContext
        {
            get => DataContext;
            set => DataContext = value;
        }

        void IScreenDrawWindow.Show() { Show(); }

        void IScreenDrawWindow.Close() { Close(); }

        double IScreenDrawWindow.Left
        {
            get => Left;
            set => Left = value;
        }

        double IScreenDrawWindow.Top
        {
            get => Top;
            set => Top = value;
        }

        Window IScreenDrawWindow.Owner
        {
            get => Owner;
            set => Owner = value;
        }
    }
}
