/*
 * Code-behind for a user control whose content is declared entirely in its XAML markup. No logic
 * lives here: the constructor loads that markup, and anything the control shows comes from the
 * markup alone.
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
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;
using System.Windows.Shell;

namespace CaptureDotNet.XAMLResources
{
  /// <summary>
  /// Interaction logic for AnimatedSpinner.xaml
  /// </summary>
  public partial class AnimatedSpinner : UserControl
  {
    public AnimatedSpinner()
    {
      // InitializeComponent is generated from the XAML and must run first for the markup's
      // elements to exist.
      InitializeComponent();
    }
  }
}
