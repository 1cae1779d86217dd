namespace Veltetec
{
    /// <summary>
    /// Kind of Wi-Fi camera: its own access point, or a client of the router.
    /// </summary>
    public enum DeviceType
    {
        Wireless,
        WirelessAp,
        WirelessApc,
    }

    public enum WifiStatus
    {
        UnConnected,
        Connected,
        NotInRegion,
    }

    /// <summary>
    /// The button that shows a Wi-Fi camera in the list.
    /// </summary>
    public class ButtonAttribute
    {
    }
}
