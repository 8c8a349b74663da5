using System.Windows;

namespace CaptureDotNet.RecorderUI.StepCaptureHUD
{
    public partial class StepCaptureHudWindow : Window, IStepCaptureHudWindow
    {
        public StepCaptureHudWindow()
        {
            InitializeComponent();
        }

        public Window GetWindow() => this;
    }
}
