namespace os.enm
{
    /// <summary>
    /// Device module kinds of the native enumerator (marshalled as int).
    /// </summary>
    public enum Module
    {
    }

    /// <summary>
    /// Device interface kinds of the native enumerator (marshalled as int).
    /// </summary>
    public enum Interface
    {
        Unkown = 0,
    }
}
