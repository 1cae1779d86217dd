namespace Veltetec.oComponent
{
    /// <summary>
    /// Drawing state of a custom-drawn button part.
    /// </summary>
    public enum ButtonStatus
    {
        Default,
        Normal,
        Over,
        Selected_Down,
        Dsiable
    }
}
