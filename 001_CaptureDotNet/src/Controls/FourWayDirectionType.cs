namespace CaptureDotNet.Controls
{
    /// <summary>
    /// The way a DirectionalRepeatButton points.
    /// </summary>
    public enum FourWayDirectionType
    {
        Up,
        Down,
        Left,
        Right
    }
}
