using RecorderUI.Hud;
using System;
using System.Windows;
using System.Windows.Input;
using Point = System.Windows.Point;

namespace CaptureDotNet.RecorderUI.ScreenDraw
{
    /// <summary>
    /// Interaction logic for ScreenDrawHudWindow.xaml
    /// </summary>
    public partial class ScreenDrawHudWindow : Window
    {
        public static readonly DependencyProperty EnableMaskingProperty = DependencyProperty.Register(
            nameof(EnableMasking), typeof(bool), typeof(ScreenDrawHudWindow), new PropertyMetadata(false));

        /// <summary>
        /// Backing field for CustomPosition; null means the default position applies.
        /// </summary>
        private Point? _customPositon;

        private IHudPositioningContext _hudPositioningContext;

        private const double Gap = 8;

        public ScreenDrawHudWindow(IHudPositioningContext positionContext) : base()
        {
            _hudPositioningContext = positionContext;
            InitializeComponent();
        }

        /// <summary>
        /// Indicates if we have a custom position from the user to use instead of our default position
        /// </summary>
        public Point? CustomPosition
        {
            get => _customPositon;
            set
            {
                // The event fires only on a real change, so setting the same point again does
                // nothing.
                if (_customPositon != value)
                {
                    _customPositon = value;
                    CustomPositionChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler CustomPositionChanged;

        /// <summary>
        /// Positioning context given at construction and exposed for the HUD layout logic.
        /// </summary>
        public IHudPositioningContext Positioner => _hudPositioningContext;

        public bool EnableMasking
        {
            get { return (bool)GetValue(EnableMaskingProperty); }
            set { SetValue(EnableMaskingProperty, value); }
        }

        /// <summary>
        /// Shows the bar at the user's position, or centred under the anchor (over it when flipped,
        /// or when the screen has no room below).
        /// </summary>
        public void ShowBeside(Rect anchor, bool flipped)
        {
            Show();
            UpdateLayout();
            var below = anchor.Bottom + Gap + ActualHeight <= SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight;
            var position = CustomPosition ?? new Point(anchor.Left + (anchor.Width - ActualWidth) / 2,
                flipped || !below ? anchor.Top - Gap - ActualHeight : anchor.Bottom + Gap);
            Left = position.X;
            Top = position.Y;
        }

        /// <summary>
        /// Dragging the bar by its background moves it; where it is dropped becomes its custom position.
        /// </summary>
        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
            CustomPosition = new Point(Left, Top);
        }
    }
}
