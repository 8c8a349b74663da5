/*
 * Code-behind for the panoramic HUD window. It keeps the view model as DataContext, binds Escape
 * to the cancel command and follows minimize and restore requests. It also lets the user drag the
 * window and copies each new preview bitmap into an image source on the UI thread.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using ObsaDex.Win32;

namespace CaptureDotNet.RecorderUI.HUD.Panoramic
{
    public partial class PanoramicHUD : Window
    {
        public PanoramicHUD(PanoramicHUDVm viewModel)
        {
            ViewModel = viewModel;
            viewModel.MinimizeEvent += MinimizeControls;
            viewModel.MaximizeEvent += MaximizeControls;
            // Escape goes through the view model's CancelCommand instead of being handled in the
            // window.
            InputBindings.Add(new KeyBinding(viewModel.CancelCommand, new KeyGesture(Key.Escape)));
            InitializeComponent();
            // Invoke waits until ShowPreview has copied the bitmap, so the PreviewImage setter
            // returns only after the copy exists.
            viewModel.PropertyChanged += (s, e) => { if (e.PropertyName == "PreviewImage") Dispatcher.Invoke(ShowPreview); };
        }

        /// <summary>
        /// The view model keeps the scrolling preview as a GDI+ image; the Image element shows a copy of it.
        /// </summary>
        private void ShowPreview()
        {
            if (!(ViewModel.PreviewImage is Bitmap preview))
            {
                PreviewImage.Source = null;
                return;
            }
            // GetHbitmap makes a new GDI handle on every call; the finally deletes it even if the
            // conversion throws, so handles do not pile up.
            var hBitmap = preview.GetHbitmap();
            try
            {
                PreviewImage.Source = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                GDI32.DeleteObject(hBitmap);
            }
        }

        public PanoramicHUDVm ViewModel {get { return (PanoramicHUDVm)DataContext; } private set { DataContext = value; } }

        protected void MinimizeControls(Object sender, EventArgs args)
        {
            WindowState = WindowState.Minimized;
        }

        protected void MaximizeControls(Object sender, EventArgs args)
        {
            // Restoring also clears IsMinimized so the view model matches the window state.
            WindowState = WindowState.Normal;
            ViewModel.IsMinimized = false;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // DragMove lets a left-button press anywhere on the window move it.
            this.DragMove();
        }
    }
}
