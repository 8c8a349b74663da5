using System.Windows;
using System.Windows.Controls;

namespace CaptureDotNet
{
    /// <summary>
    /// A radio button whose IsChecked can be bound: clicking toggles it through the binding, and
    /// checking it does not uncheck the other buttons of its group (which would overwrite their
    /// bindings).
    /// </summary>
    public class DataBoundRadioButton : RadioButton
    {
        protected override void OnToggle()
        {
            SetCurrentValue(IsCheckedProperty, IsChecked != true);
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
            RaiseEvent(e);
        }
    }
}
