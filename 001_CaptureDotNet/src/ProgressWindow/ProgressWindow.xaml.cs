/*
 * Code-behind that loads the plain progress window's markup and binds it to the view model passed
 * in.
 */
using System.Windows;

namespace CaptureDotNet.ProgressWindow
{
    /// <summary>
    /// Interaction logic for ProgressWindow.xaml
    /// </summary>
    public partial class ProgressWindow
    {
        public ProgressWindow(ProgressWindowVm progressWindowViewModel)
        {
            InitializeComponent();
            DataContext = progressWindowViewModel;
        }
    }
}
