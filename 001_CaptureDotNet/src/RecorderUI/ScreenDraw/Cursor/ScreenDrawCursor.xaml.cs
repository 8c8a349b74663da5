/*
 * A user control that exposes a step label and the active tool as dependency properties. The
 * constructor makes the control its own DataContext before loading XAML, so bindings without an
 * explicit source read these two properties.
 */
using System.Windows;
using System.Windows.Controls;

namespace CaptureDotNet.RecorderUI.ScreenDraw.Cursor
{
    /// <summary>
    /// Interaction logic for ScreenDrawCursor.xaml
    /// </summary>
    public partial class ScreenDrawCursor : UserControl
    {
        /// <summary>
        /// Defaults to "1", the label of the first step.
        /// </summary>
        public static readonly DependencyProperty StepValueProperty = DependencyProperty.Register(
            nameof(StepValue), typeof(string), typeof(ScreenDrawCursor), new PropertyMetadata("1"));

        /// <summary>
        /// Defaults to the Step tool, so a new cursor shows the step style until ActiveTool is set.
        /// </summary>
        public static readonly DependencyProperty ActiveToolProperty = DependencyProperty.Register(
            nameof(ActiveTool), typeof(ScreenDrawTool), typeof(ScreenDrawCursor), new PropertyMetadata(ScreenDrawTool.Step));

        public ScreenDrawCursor()
        {
            // Set before InitializeComponent so bindings created while loading the XAML already
            // resolve against this control.
            DataContext = this;
            InitializeComponent();
        }

        public string StepValue
        {
            get => (string)GetValue(StepValueProperty);
            set => SetValue(StepValueProperty, value);
        }

        public ScreenDrawTool ActiveTool
        {
            get => (ScreenDrawTool)GetValue(ActiveToolProperty);
            set => SetValue(ActiveToolProperty, value);
        }
    }
}
