/*
 * Holds a capture window's project title, scene title and visibility as bindable properties that
 * raise change notifications. It also exposes a command that passes the capture request on to an
 * injected controller. The constructor splits the incoming title text into the two titles. The
 * window later reads ProjectTitle, may shorten it, and switches Visibility.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace CaptureDotNet.ProtocolCapture
{
    public class ProtocolCaptureViewModel : ViewModelBase
    {
        private readonly IProtocolCaptureController _captureController;

        private string _projectTitle;
        public string ProjectTitle
        {
            get
            {
                return _projectTitle;
            }
            set
            {
                _projectTitle = value;
                OnPropertyChanged("ProjectTitle");
            }
        }

        private string _sceneTitle;
        public string SceneTitle
        {
            get
            {
                return _sceneTitle;
            }
            set
            {
                _sceneTitle = value;
                OnPropertyChanged("SceneTitle");
            }
        }

        private Visibility _visibility;
        public Visibility Visibility
        {
            get
            {
                return _visibility;
            }
            set
            {
                _visibility = value;
                OnPropertyChanged("Visibility");
            }
        }

        /// <summary>
        /// projectTitle is split on newlines, and only text with exactly one newline sets both
        /// titles: "Proj\nScene" gives "Proj" and "Scene". Any other count leaves both titles null,
        /// and a null projectTitle throws. strLanguageCode is not read here.
        /// </summary>
        public ProtocolCaptureViewModel(IProtocolCaptureController captureController, string strLanguageCode, string projectTitle)
        {
            var titleComps = projectTitle.Split('\n');
            if (titleComps.Length == 2)
            {
                ProjectTitle = titleComps[0];
                SceneTitle = titleComps[1];
            }
            _captureController = captureController;
        }

        private RelayCommand _doCapture;
        public ICommand DoCaptureCommand
        {
            get
            {
                if (_doCapture == null)
                {
                    // The command is created on first read and then reused, so every binding gets
                    // the same instance, and it can always execute.
                    _doCapture = new RelayCommand(() => DoCapture(), () => true);
                }

                return _doCapture;
            }
        }

        public void DoCapture()
        {
            // With no controller, the command does nothing instead of throwing.
            if (_captureController != null)
            {
                _captureController.DoProtocolCapture();
            }
        }
    }
}
