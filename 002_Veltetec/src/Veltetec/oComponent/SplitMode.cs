namespace Veltetec.oComponent
{
    public enum SplitMode
    {
        Single, Two, TwoAdd, OneWindow, OneScreen, Capture
    }
}
