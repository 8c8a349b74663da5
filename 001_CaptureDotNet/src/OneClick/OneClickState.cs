namespace CaptureDotNet.OneClick
{
    /// <summary>
    /// How far the one-click panel is open.
    /// </summary>
    public enum OneClickState
    {
        Collapsed,
        Expanded,
        ExpandedPlusOptions,
        ExpandedMoving
    }
}
