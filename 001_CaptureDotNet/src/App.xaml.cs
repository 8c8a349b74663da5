/*
 * Application class whose constructor loads its XAML and whose startup just runs the base
 * behaviour.
 */
using System.Windows;

namespace CaptureDotNet
{
    public partial class CaptureApp : Application
    {
        public CaptureApp() => InitializeComponent();

        protected override void OnStartup(StartupEventArgs e) => base.OnStartup(e);
    }
}
