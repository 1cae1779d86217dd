namespace Veltetec.Motor.Enums
{
    /// <summary>
    /// Autofocus commands that the AF clients pack.
    /// </summary>
    public enum AFCommandType
    {
        AFMode,
        AFWindow,
    }

    /// <summary>
    /// Autofocus mode; sent as a number over the serial port and as lower-case text over HTTP.
    /// MainForm also names it FocusMoveMode: in Manual the mouse wheel steps the focus, in Other
    /// (automatic) a click on the video sets the AF window.
    /// </summary>
    public enum AFMode
    {
        Manual = 0,
        Other = 1,
    }

    /// <summary>
    /// Position of a light zone.
    /// </summary>
    public enum LEDZone
    {
        Left,
        Top,
        Right,
        Bottom,
    }

    /// <summary>
    /// USB mode of the MCU, sent and received as one byte.
    /// </summary>
    public enum USBMode
    {
        External = 0,
    }

    /// <summary>
    /// Keys of MCUController's command templates.
    /// </summary>
    public enum MCUCommandType
    {
        GetDiffuseLightStatus,
        SetDiffuseLightSwitch,
        SetDiffuseLightBrightness,
        GetNearCoaxialLightStatus,
        SetNearCoaxialLightSwitch,
        SetNearCoaxialLightBrightness,
        GetLightingConfig,
        SetLightingConfig,
        DiffuseLightResponse,
        NearCoaxialLightResponse,
        LightingConfigResponse,
        GetUSBMode,
        SetUSBMode,
        USBModeResponse,
        Reboot,
    }
}
