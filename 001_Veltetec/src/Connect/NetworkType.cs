namespace Veltetec.Connect
{
    /// <summary>
    /// Whether a network card's address is on the local network or the wide one.
    /// </summary>
    public enum NetworkType
    {
        Lan,
        Wan,
    }

    /// <summary>
    /// Where a network card's address lies, compared by value with NetworkType: in the local
    /// network is Lan.
    /// </summary>
    public enum NetworkInfo
    {
        InNetwork = (int)NetworkType.Lan,
    }
}
