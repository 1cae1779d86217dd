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
}
