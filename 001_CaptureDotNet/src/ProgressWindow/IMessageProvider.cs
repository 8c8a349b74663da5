namespace CaptureDotNet.ProgressWindow
{
    /// <summary>
    /// Supplies a progress message and the emoji drawn beside it; either may be null.
    /// </summary>
    public interface IMessageProvider
    {
        void GetMessageAndEmoji(out string message, out string emoji);
    }
}
