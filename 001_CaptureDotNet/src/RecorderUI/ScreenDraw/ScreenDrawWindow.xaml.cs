/*
 * Window where screen drawing takes place. A left-button press on the canvas picks an operation
 * for the view model's current tool and colour, and moves are forwarded to it. Release finishes
 * the operation and adds the drag to the annotation history as an annotation. _operation and
 * _annotation hold the drag in progress between press and release. The explicit IScreenDrawWindow
 * members forward to the Window's own members.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SnagitCommonDotNet;
using WPFCommonControls.ViewModels;
using static ObsaDex.DependencyInjection.Dependency;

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

        public Window GetWindow() { return this; }

        private IScreenDrawOperation _operation;
        private ScreenDrawAnnotationInfo _annotation;

        /// <summary>
        /// Each drag draws one annotation with the chosen tool and colour; the step tool takes the
        /// next step number. The annotation is kept in the history for the engine.
        /// </summary>
        private void Canvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Without a RecordingAnnotationViewModel no new drag starts and _operation is left as
            // it is.
            if (!(DataContext is RecordingAnnotationViewModel vm)) return;
            var canvas = (Canvas)sender;
            // Each drag gets a new fader that reads the current fade delay from the view model. A
            // delay changed mid-session therefore applies from the next shape.
            var fader = new FaderHelper { ToolFadeDelaySeconds = vm.ScreenDrawFadeDelay };
            var color = vm.ScreenDrawColor;
            switch (vm.ScreenDrawTool)
            {
                case ScreenDrawTool.Arrow: _operation = new ArrowOperation(canvas, color, fader); break;
                case ScreenDrawTool.Rectangle: _operation = new RectangleOperation(canvas, color, fader); break;
                // Any tool other than Arrow or Rectangle draws a step. The post-increment passes
                // the current number and advances the counter: a value of 3 labels this step "3"
                // and leaves 4.
                default: _operation = new StepOperation(canvas, color, (vm.NextScreenDrawStepValue++).ToString(), fader); break;
            }
            var position = e.GetPosition(canvas);
            // Only R, G and B are copied, and Background is left unset.
            _annotation = new ScreenDrawAnnotationInfo
            {
                Tool = vm.ScreenDrawTool, X1 = position.X, Y1 = position.Y,
                Foreground = new InteropColor { Red = color.R, Green = color.G, Blue = color.B }
            };
            _operation.OnMouseDown(position);
        }

        private void Canvas_MouseMove(object sender, MouseEventArgs e)
        {
            _operation?.OnMouseMove(e.GetPosition((IInputElement)sender));
        }

        private void Canvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A release with no press that started a drag is ignored.
            if (_operation == null) return;
            var position = e.GetPosition((IInputElement)sender);
            _operation.OnMouseUp(position);
            _annotation.X2 = position.X;
            _annotation.Y2 = position.Y;
            // The entry is added whether or not the history has been committed. The commit flag
            // only affects LastCaptureHasAnnotations.
            DependencyContainer.Resolve<IScreenDrawAnnotationHistory>().LastCaptureAnnotations.Annotations.Add(_annotation);
            // Clearing the operation ends the drag, so later moves are not forwarded until the
            // next press.
            _operation = null;
        }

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
