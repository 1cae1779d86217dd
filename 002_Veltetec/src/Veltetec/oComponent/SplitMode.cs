namespace Veltetec.oComponent
{
    /// <summary>
    /// How the preview area is split between cameras. The first three follow the order of the
    /// split buttons (SplitVideoScreen.SelectedIndex is cast to this).
    /// </summary>
    public enum SplitMode
    {
        Single,
        Two,
        TwoAdd,
        OneWindow,
        OneScreen,
        Capture
    }
}
