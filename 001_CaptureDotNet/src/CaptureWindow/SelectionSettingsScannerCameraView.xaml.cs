/*
 * Code-behind for a user control whose content is declared in its XAML markup. The class adds no
 * behavior of its own: the constructor only builds the element tree that the markup describes.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;
using System.Windows.Shell;
using CaptureDotNet.DataViewModel;
using ObsaDex.Utilities;
using CaptureDotNet.DataViewModel.Model;
using ObsaDex.SnagitEditor.Service.ScannerCamera.Twain;

namespace CaptureDotNet.CaptureWindow
{
  /// <summary>
  /// Interaction logic for SelectionSettingsScannerCameraView.xaml
  /// </summary>
  public partial class SelectionSettingsScannerCameraView : UserControl
  {
    public SelectionSettingsScannerCameraView()
    {
      // InitializeComponent is generated from the XAML and creates and connects the named
      // elements, so code that touches them must run after this call.
      InitializeComponent();
    }
  }
}
