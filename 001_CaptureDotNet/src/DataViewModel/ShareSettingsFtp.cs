/*
 * Holds the options for sending a capture over FTP: server, port, target directory and file,
 * credentials, proxy use, transfer mode, a sequence limit, progress display and auto naming. The
 * plain Password is excluded from XML, and EncryptedPassword is the form that gets persisted. Each
 * of the two setters fills the other through the shared cryptographer. LimitSequence and
 * SequenceLimit keep each other consistent: a positive limit turns limiting on, and turning
 * limiting off resets the limit to 0.
 */
using System;
using CaptureDotNet.CaptureWindow;
using CaptureDotNet.Utils;
using CodeGeneration;
using System.Xml.Serialization;
using WPFCommonViewModel.ViewModel;
using SnagitCommonDotNet.Utilities;

namespace CaptureDotNet.DataViewModel
{
    [Serializable]
    [GenerateInteropDataObject]
    public class ShareSettingsFtp : ViewModelBase
    {
        private CaptureSettings _parentCaptureSettings;
        private string _server;
        private string _targetDirectory;
        private string _targetFile;
        private string _user;
        private string _password;
        /// <summary>
        /// Binary serialization skips this field. Any MemberwiseClone copy shares it, because the
        /// field holds a reference.
        /// </summary>
        [NonSerialized]
        private readonly SecurityFaultRecoveringCryptographer _securityFaultRecoveringCryptographer = new SecurityFaultRecoveringCryptographer(new CryptographyEngine());
        private string _encryptedPassword;
        /// <summary>
        /// 21 is the standard FTP control port.
        /// </summary>
        private int _port = 21;
        private string _proxyServer;
        private bool _authRequired;
        private bool _useRename;
        private bool _passive;
        private bool _useProxy;
        private bool _limitSequence;
        private int _sequenceLimit;
        private bool _showProgress;
        private bool _autoNaming;

        public ShareSettingsFtp Clone()
        {
            // The copy shares ParentCaptureSettings and the cryptographer with the original. All
            // other fields are value types or immutable strings.
            return (ShareSettingsFtp)MemberwiseClone();
        }

        [XmlIgnore]
        [CodeGenerationIgnore]
        public CaptureSettings ParentCaptureSettings
        {
            get { return _parentCaptureSettings; }
            set { SetProperty(ref _parentCaptureSettings, value); }
        }

        /// <summary>
        /// the server
        /// </summary>
        public string Server
        {
            get { return _server; }
            set { SetProperty(ref _server, value); }
        }

        /// <summary>
        /// target directory relative to FTP session
        /// </summary>
        public string TargetDirectory
        {
            get { return _targetDirectory; }
            set { SetProperty(ref _targetDirectory, value); }
        }

        /// <summary>
        /// the file to receive the FTP output
        /// </summary>
        public string TargetFile
        {
            get { return _targetFile; }
            set { SetProperty(ref _targetFile, value); }
        }

        /// <summary>
        /// the FTP user name
        /// </summary>
        public string User
        {
            get { return _user; }
            set { SetProperty(ref _user, value); }
        }

        /// <summary>
        /// the FTP password
        /// </summary>
        [XmlIgnore]
        public string Password
        {
            get { return _password; }
            set
            {
                SetProperty(ref _password, value);
                // Encryption runs on every set, even when SetProperty finds no change. The new
                // ciphertext raises no notification for EncryptedPassword.
                _encryptedPassword = _securityFaultRecoveringCryptographer.Encrypt(_password);
            }
        }

        public string EncryptedPassword
        {
            get { return _encryptedPassword; }
            set
            {
                // The decrypted text goes through Password, which encrypts it again. So
                // _encryptedPassword ends up holding fresh output of Encrypt, not the exact string
                // given here.
                Password = _securityFaultRecoveringCryptographer.Decrypt(value);
            }
        }

        /// <summary>
        /// the HTTP proxy server address
        /// </summary>
        public string ProxyServer
        {
            get { return _proxyServer; }
            set { SetProperty(ref _proxyServer, value); }
        }

        /// <summary>
        /// user credentials required
        /// </summary>
        public bool AuthRequired
        {
            get { return _authRequired; }
            set { SetProperty(ref _authRequired, value); }
        }

        /// <summary>
        /// create a unique file name
        /// </summary>
        public bool UseRename
        {
            get { return _useRename; }
            set { SetProperty(ref _useRename, value); }
        }

        /// <summary>
        /// use passive transfer mode
        /// </summary>
        public bool Passive
        {
            get { return _passive; }
            set { SetProperty(ref _passive, value); }
        }

        /// <summary>
        /// use HTTP proxy to connect to FTP server
        /// </summary>
        public bool UseProxy
        {
            get { return _useProxy; }
            set { SetProperty(ref _useProxy, value); }
        }

        /// <summary>
        /// the port to use
        /// </summary>
        public int Port
        {
            get { return _port; }
            set { SetProperty(ref _port, value); }
        }

        /// <summary>
        /// enable/disable share limit
        /// </summary>
        [XmlIgnore]
        public bool LimitSequence
        {
            get { return _limitSequence; }
            set
            {
                // Setting false clears SequenceLimit to 0. That call does not loop back here
                // because 0 is not positive, so the pair settles after one round.
                SetProperty(ref _limitSequence, value);
                if (!_limitSequence)
                    SequenceLimit = 0;
            }
        }

        /// <summary>
        /// the number of outputs to limit to
        /// </summary>
        public int SequenceLimit
        {
            get { return _sequenceLimit; }
            set
            {
                SetProperty(ref _sequenceLimit, value);
                // A positive limit switches LimitSequence on, and its setter does nothing further
                // when the value is true. Because LimitSequence is excluded from XML, this is how
                // it is restored on load: a stored limit of 3 sets it true, while a stored 0
                // leaves it false. Setting 0 or below directly leaves LimitSequence unchanged.
                if (_sequenceLimit > 0)
                    LimitSequence = true;
            }
        }

        /// <summary>
        /// display the send progress dialog
        /// </summary>
        public bool ShowProgress
        {
            get { return _showProgress; }
            set { SetProperty(ref _showProgress, value); }
        }

        /// <summary>
        /// automatic file naming
        /// </summary>
        public bool AutoNaming
        {
            get { return _autoNaming; }
            set { SetProperty(ref _autoNaming, value); }
        }
    }
}
