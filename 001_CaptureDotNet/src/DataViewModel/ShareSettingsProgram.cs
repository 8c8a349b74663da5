/*
 * Holds the settings for sending a capture to a program or folder: whether to prompt for the
 * output file, whether to name it automatically, and the target folder. It also exposes two
 * commands for the view to bind to. The folder defaults to a Snagit folder in the user's
 * documents. The browse command lets the user replace it, and the auto-name command passes this
 * object's parent capture settings to the capture controller's naming dialog.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using CaptureDotNet.CaptureWindow;
using CodeGeneration;
using Microsoft.WindowsAPICodePack.Dialogs;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace CaptureDotNet.DataViewModel
{
    [Serializable]
    [GenerateInteropDataObject(StringType.String)]
    public class ShareSettingsProgram : ViewModelBase
    {
        /// <summary>
        /// Reference to the owning settings. Its property is excluded from XML and from code
        /// generation, and a Clone shares the same parent object.
        /// </summary>
        private CaptureSettings _parentCaptureSettings;
        private bool _fileOutputPrompt = true;
        private bool _fileOutputAutoName;
        private string _folderName;

        /// <summary>
        /// The commands are built lazily and kept out of binary serialization. Their lambdas
        /// capture the instance that created them.
        /// </summary>
        [NonSerialized]
        private RelayCommand _browseFolderCommand;
        [NonSerialized]
        private RelayCommand _showAutoNameDialogCommand;

        public ShareSettingsProgram()
        {
            // Personal resolves to the user's documents folder. The value goes through the
            // property setter, the same path as any later edit.
            FolderName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Snagit");
        }

        public ShareSettingsProgram Clone()
        {
            var result = (ShareSettingsProgram)MemberwiseClone();

            // The cached commands close over the original object, so a copy that reused them would
            // write FolderName on the original. Clearing them makes the copy build its own
            // commands on first access.
            result._showAutoNameDialogCommand = null;
            result._browseFolderCommand = null;

            return result;
        }

        [XmlIgnore]
        [CodeGenerationIgnore]
        public CaptureSettings ParentCaptureSettings
        {
            get => _parentCaptureSettings;
            set => SetProperty(ref _parentCaptureSettings, value);
        }
        public bool FileOutputPrompt
        {
            get => _fileOutputPrompt;
            set => SetProperty(ref _fileOutputPrompt, value);
        }
        public bool FileOutputAutoName
        {
            get => _fileOutputAutoName;
            set => SetProperty(ref _fileOutputAutoName, value);
        }
        public string FolderName
        {
            get => _folderName;
            set => SetProperty(ref _folderName, value);
        }

        [XmlIgnore]
        public RelayCommand BrowseFolderCommand
        {
            get
            {
                return _browseFolderCommand ?? (_browseFolderCommand = new RelayCommand(() =>
                {
                    using (var folderBrowser = new CommonOpenFileDialog())
                    {
                        folderBrowser.IsFolderPicker = true;
                        folderBrowser.Multiselect = false;
                        folderBrowser.InitialDirectory = FolderName;

                        // Only an OK result updates FolderName; cancelling leaves the previous
                        // folder unchanged.
                        if (folderBrowser.ShowDialog() == CommonFileDialogResult.Ok)
                        {
                            FolderName = folderBrowser.FileName;
                        }
                    }
                }));
            }
        }

        [XmlIgnore]
        public RelayCommand ShowAutoNameDialogCommand
        {
            get
            {
                return _showAutoNameDialogCommand ?? (_showAutoNameDialogCommand = new RelayCommand(() =>
                {
                    // ParentCaptureSettings must be assigned before this command runs, because its
                    // Id and ShareAutoNameSettings are read here.
                    CaptureViewModel.Instance().CaptureController.ShowAutoNamingDialog(ParentCaptureSettings.Id,
                        ParentCaptureSettings.ShareAutoNameSettings);

                }));
            }
        }
    }
}
