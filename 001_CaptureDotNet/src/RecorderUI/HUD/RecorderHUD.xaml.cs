using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace CaptureDotNet.RecorderUI.HUD
{
    /// <summary>
    /// Interaction logic for RecorderHud.xaml
    /// </summary>
    public partial class RecorderHUD
    {
        /// <summary>
        /// Event handlers and the Escape binding are set up before InitializeComponent; all are
        /// detached in HudClose except the key binding.
        /// </summary>
        public RecorderHUD(RecorderHUDVm recorderHudVm)
        {
            this.DataContext = recorderHudVm;

            recorderHudVm.CloseEvent += HudClose;
            recorderHudVm.MinimizeEvent += MinimizeControls;
            recorderHudVm.MaximizeEvent += MaximizeControls;

            StateChanged += OnWindowStateChanged;
            InputBindings.Add(new KeyBinding(recorderHudVm.CancelCommand, new KeyGesture(Key.Escape)));

            InitializeComponent();
        }

        RecorderHUDVm RecorderHudVm
        {
            get { return this.DataContext as RecorderHUDVm; }
        }

        /// <summary>
        /// The view model's close: handlers are detached and DataContext cleared first, so
        /// OnClosing lets this close through instead of cancelling it.
        /// </summary>
        void HudClose()
        {
            RecorderHudVm.CloseEvent -= HudClose;
            RecorderHudVm.MinimizeEvent -= MinimizeControls;
            RecorderHudVm.MaximizeEvent -= MaximizeControls;

            StateChanged -= OnWindowStateChanged;
            DataContext = null;

            Close();
        }

        private void MinimizeControls(object sender, EventArgs args)
        {
            WindowState = WindowState.Minimized;
        }

        private void MaximizeControls(object sender, EventArgs args)
        {
            WindowState = WindowState.Normal;
            RecorderHudVm.IsMinimized = false;
        }

        private void OnWindowStateChanged(object sender, EventArgs e)
        {
            // Minimising is only allowed during countdown or recording; at other times the window
            // is restored at once.
            if (WindowState == WindowState.Minimized &&
                RecorderHudVm.State != RecorderHUDState.Countdown &&
                RecorderHudVm.State != RecorderHUDState.Recording)
            {
                MaximizeControls(sender, e);
            }
        }


        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            DragMove();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // A close by the user is cancelled and routed to CancelCommand, so the view model
            // decides whether the HUD closes; its own close (HudClose) has let go of it already.
            if (RecorderHudVm != null)
            {
                e.Cancel = true;
                RecorderHudVm.CancelCommand.Execute(null);
            }
            base.OnClosing(e);
        }
    }
}
