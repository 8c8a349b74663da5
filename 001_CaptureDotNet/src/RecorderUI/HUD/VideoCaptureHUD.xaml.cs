using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using CaptureDotNet.Properties;
using System.Text.RegularExpressions;

namespace CaptureDotNet.RecorderUI.HUD
{
	/// <summary>
	/// Interaction logic for VideoCaptureHUD.xaml
	/// </summary>
	public partial class VideoCaptureHUD : UserControl
	{
		public VideoCaptureHUD()
		{
			InitializeComponent();
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			// Give default focus to the Record (R key) button, but only when it's visible and keyboard navigable
			if (BtnRecordRec.IsVisible && BtnRecordRec.Focusable)
			{
				// Both calls are needed: Keyboard.Focus gives the button keyboard focus, and
				// SetFocusedElement records it as the logical focus within this control's scope.
				Keyboard.Focus(BtnRecordRec);
				FocusManager.SetFocusedElement(this, BtnRecordRec);
			}
		}

		/// <summary>
		/// Returns this DataContext as a RecorderHUDVm type
		/// </summary>
		private RecorderHUDVm RecorderHudVm
		{
			get { return DataContext as RecorderHUDVm; }
		}

		private void VideoDimensionsText_OnLostFocus(object sender, RoutedEventArgs e)
		{
			UpdateVideoDimensions();
		}

		private void VideoDimensionsText_OnKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Enter)
			{
				UpdateVideoDimensions();
				
				// Enter in the width box moves focus to the height box, so both values can be
				// typed in turn.
				if (sender.Equals(WidthTextBox))
				{
					HeightTextBox.Focus();
				}

				if (sender.Equals(BtnRecordRec))
				{
					WidthTextBox.Focus();
				}
			}
		}

		/// <summary>
		/// Updates the viewmodel's SelectRegion dimensions with the values
		/// from Width and Height text boxes.
		/// If parsing fails, do nothing.
		/// </summary>
		private void UpdateVideoDimensions()
		{
			// Non-digit characters are stripped before parsing, so "1,280 px" becomes 1280. An
			// empty result or a value past int range fails the parse, and nothing changes.
			if (!int.TryParse(Regex.Replace(WidthTextBox.Text, "[^0-9]", ""), out var width)
				|| (!int.TryParse(Regex.Replace(HeightTextBox.Text, "[^0-9]", ""), out var height)))
			{
				return;
			}

			RecorderHudVm.ResizeSelection(width, height);
		}

		private void OnComboAudioSelectionSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// A selection change with only removed items means the combo lost its selection, so
			// the view model's device is put back rather than leaving the combo empty.
			if (e.AddedItems.Count == 0 && e.RemovedItems.Count > 0)
			{
				ComboAudioSelection.SelectedValue = RecorderHudVm?.AudioControls.SelectedAudioDevice;
			}
		}
	}
}
