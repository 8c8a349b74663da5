/*
 * Code-behind for a WPF user control with no logic of its own; its constructor only builds the
 * visuals declared in its XAML.
 */
using System.Windows.Controls;

namespace CaptureDotNet.Capture_UI.UniversalCapture
{
  /// <summary>
  /// Interaction logic for TriStateCaptureButtonContent.xaml
  /// </summary>
  public partial class TriStateCaptureButtonContent : UserControl
  {
    public TriStateCaptureButtonContent()
    {
      InitializeComponent();
    }
  }
}
