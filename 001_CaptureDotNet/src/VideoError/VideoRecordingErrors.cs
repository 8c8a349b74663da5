namespace VideoError
{
    /// <summary>
    /// Response values are single bits, so they can be combined.
    /// </summary>
    public enum ErrorResponse
    {
        ERR_RESTART = 0x00000001,
        ERR_ABORT = 0x00000002,
        ERR_CONTINUE = 0x00000004,
        ERR_STOP_SAVE = 0x00000008,
        ERR_STOP_NOSAVE = 0x00000010,
        /// <summary>
        /// 0x11 is the same as ERR_STOP_NOSAVE | ERR_RESTART, so a flag test for either bit also
        /// matches this value.
        /// </summary>
        ERR_CONT_NO_AUDIO = (0x00000010 | 0x00000001)
    }

    /// <summary>
    /// Codes are compared by number, so values must not shift when members are added.
    /// </summary>
    public enum VideoRecordingError
    {
        /// <summary>
        /// Implicit values run from 0 through 18 here.
        /// </summary>
        errNone,
        errInitRecorderFailed,
        errInitEncoderFailed,
        errRecorderThrownCode,
        errEncoderThrownCode,
        errStarting,
        errPausing,
        errResuming,
        errStopping,
        errDiskSpaceLow,
        errInvalidRecordingRect,
        errSystemAudioNotAvailable,
        errSystemAudioSetupFailed,
        errNoWebcamSamples,
        errNoScreenSamples,
        errNoAudioSamples,
        errAudioDeviceFailed,
        errAudioFileOpenFailed,
        errAudioWriteFailed,
        /// <summary>
        /// Jumps to 32, so errMFAudioWriteFailed is 33 and the next members are 34 through 36.
        /// </summary>
        errAudioDeviceAccessDenied = 32,
        errMFAudioWriteFailed = 33, //Corrupt Movie File: The media foundation encoder DLL did not return any bytes to write to the screen capture. Any movie data recorded before this error will be saved but the rest will be lost.
        errDeviceInUse,
        errWebcamRemovedError,
        errCameraThrownCode,
        /// <summary>
        /// Fixed at 98 and 99, apart from the implicit run before them.
        /// </summary>
        errWebcamRemovedAndNoOthers = 98, //specifically webcam can't be added or changed.
        errUnknown = 99,
    }
}
