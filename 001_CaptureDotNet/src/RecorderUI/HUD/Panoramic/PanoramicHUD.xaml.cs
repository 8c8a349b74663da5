using System;
using System.Windows;
using System.Windows.Input;

namespace CaptureDotNet.RecorderUI.HUD.Panoramic
{
    public partial class PanoramicHUD : Window
    {
        public PanoramicHUD(PanoramicHUDVm viewModel)
        {
            ViewModel = viewModel;
            viewModel.MinimizeEvent += MinimizeControls;
            viewModel.MaximizeEvent += MaximizeControls;
            // Escape runs the same cancel command as the X buttons.
            InputBindings.Add(new KeyBinding(viewModel.CancelCommand, new KeyGesture(Key.Escape)));
            InitializeComponent();
        }

        public PanoramicHUDVm ViewModel {get { return (PanoramicHUDVm)DataContext; } private set { DataContext = value; } }

        protected void MinimizeControls(Object sender, EventArgs args)
        {
            WindowState = WindowState.Minimized;
        }

        protected void MaximizeControls(Object sender, EventArgs args)
        {
            WindowState = WindowState.Normal;
            ViewModel.IsMinimized = false;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // DragMove is what lets the borderless window be moved by dragging anywhere on it.
            this.DragMove();
        }
    }
}
