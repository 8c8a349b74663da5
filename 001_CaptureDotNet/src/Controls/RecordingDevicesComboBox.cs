/*
 * Adds two string dependency properties to a ComboBox, SelectedText and SelectedToolTipText. Both
 * default to null and can be set, bound or styled from XAML. Nothing in this class sets them or
 * reacts to their changes.
 */
using System.Windows;
using System.Windows.Controls;

namespace CaptureDotNet.Controls
{
  public class RecordingDevicesComboBox : ComboBox
  {
    public static readonly DependencyProperty SelectedTextProperty =
        DependencyProperty.Register("SelectedText", typeof(string), typeof(RecordingDevicesComboBox), new PropertyMetadata(null));

    /// <summary>
    /// This is a CLR wrapper only: bindings and styles read and write the dependency property
    /// directly, so logic added to these accessors would be skipped.
    /// </summary>
    public string SelectedText
    {
      get { return (string)this.GetValue(SelectedTextProperty); }
      set { this.SetValue(SelectedTextProperty, value); }
    }

    public static readonly DependencyProperty SelectedToolTipTextProperty =
       DependencyProperty.Register("SelectedToolTipText", typeof(string), typeof(RecordingDevicesComboBox), new PropertyMetadata(null));

    public string SelectedToolTipText
    {
      get { return (string)this.GetValue(SelectedToolTipTextProperty); }
      set { this.SetValue(SelectedToolTipTextProperty, value); }
    }
  }
}
