/*
 * Code-behind for a microphone control that exposes two dependency properties, an audio view model
 * and a toggle command, so its host can hand them in through bindings; the constructor only loads
 * the XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CaptureDotNet.RecorderUI.AudioControls;

namespace CaptureDotNet.RecorderUI
{
    /// <summary>
    /// Interaction logic for MicrophoneControls.xaml
    /// </summary>
    public partial class MicrophoneControls : UserControl
    {
        /// <summary>
        /// Registered without metadata, so the value is null until a host sets it; the getter casts
        /// the stored object back.
        /// </summary>
        public static readonly DependencyProperty AudioViewModelProperty = DependencyProperty.Register(
            nameof(AudioViewModel),
            typeof(AudioControlsVm),
            typeof(MicrophoneControls));

        /// <summary>
        /// Same pattern: null by default, and any ICommand can be assigned.
        /// </summary>
        public static readonly DependencyProperty ToggleMicrophoneCommandProperty = DependencyProperty.Register(
            nameof(ToggleMicrophoneCommand),
            typeof(ICommand),
            typeof(MicrophoneControls));

        public AudioControlsVm AudioViewModel
        {
            get => (AudioControlsVm) GetValue(AudioViewModelProperty);
            set => SetValue(AudioViewModelProperty, value);
        }

        public ICommand ToggleMicrophoneCommand
        {
            get => (ICommand) GetValue(ToggleMicrophoneCommandProperty);
            set => SetValue(ToggleMicrophoneCommandProperty, value);
        }

        public MicrophoneControls()
        {
            InitializeComponent();
        }
    }
}
