namespace oEdof.Views
{
    /// <summary>
    /// Where the motor goes when the window closes (CloseConfirmDialog).
    /// </summary>
    public enum CloseOption
    {
        CurrentPos = 0,
        OriginalPos,
        OpenPos
    }
}
