// Stand-in for the IP-camera SDK's declarations (csPublish.HHSDK): the structs, flags and command codes that the
// program passes to and reads from the camera library. It holds no device logic.
using System;
using System.Runtime.InteropServices;

namespace csPublish
{
    public static class HHSDK
    {
        // Command code that reads the camera's video standard.
        public const uint MSG_GET_VIDEO_STANDARD = 0x0101;

        public enum HHERR_CODE { }
        public enum NET_PROTOCOL_TYPE { }
        public enum HH_SDK_RX_TX_CMD_IDX_E : uint { RCO_VIDEO_IN_REGISTERR_PARAM = 0x0201, WCO_VIDEO_IN_REGISTERR_PARAM = 0x0202 }

        [StructLayout(LayoutKind.Sequential)]
        public struct HH_CHANNEL_INFO_SIMPLE { }

        [StructLayout(LayoutKind.Sequential)]
        public struct HHAV_INFO { public int nVideoWidth, nVideoHeight; }

        // Which fields of VIDEO_IN_SENSOR_S a write applies to.
        [Flags]
        public enum VIDEO_IN_SENSOR_E : uint
        {
            VCT_BRIGHTNESS = 1 << 0, VCT_CONTRAST = 1 << 1, VCT_SATURATION = 1 << 2, VCT_HUE = 1 << 3, VCT_SHARPNESS = 1 << 4,
            VCT_GAMMA = 1 << 5, VCT_BLCLEVEL = 1 << 6, VCT_AUTOAGC = 1 << 7, VCT_AGCLEVEL = 1 << 8,
            SENSOR_ENABLE_BYTE_AWB = 1 << 9, SENSOR_ENABLE_BYTE_RED = 1 << 10, SENSOR_ENABLE_BYTE_GREEN = 1 << 11, SENSOR_ENABLE_BYTE_BLUE = 1 << 12,
            SENSOR_ENABLE_BYTE_AUTO_SHUTTER = 1 << 13, SENSOR_ENABLE_WORD_SHUTTER_SPEED = 1 << 14,
            VIDEO_IN_SENSOR_AUTO_EXPOSURE_MASK = 1 << 15, VIDEO_IN_SENSOR_EXPOSURE_MASK = 1 << 16,
            VIDEO_IN_SENSOR_EXP_MODE = 1 << 17, VIDEO_IN_SENSOR_EXP_LIMIT = 1 << 18,
            VD_MANUAL_BRIGHTNESS_SETTING = VCT_BRIGHTNESS, VD_MANUAL_CONTRAST_SETTING = VCT_CONTRAST, VD_MANUAL_SATURATION_SETTING = VCT_SATURATION,
            VD_MANUAL_HUE_SETTING = VCT_HUE, VD_MANUAL_SHARPNESS_SETTING = VCT_SHARPNESS, VD_MANUAL_GAMMA_SETTING = VCT_GAMMA,
            VD_BLCLEVEL_SETTING = VCT_BLCLEVEL, VD_AUTOWB_SETTING = SENSOR_ENABLE_BYTE_AWB,
            VD_MANUAL_WB_SETTING = SENSOR_ENABLE_BYTE_RED | SENSOR_ENABLE_BYTE_GREEN | SENSOR_ENABLE_BYTE_BLUE,
            VD_EXPOSURE_SETTING = VIDEO_IN_SENSOR_AUTO_EXPOSURE_MASK, VD_EXPOSURETIME_SETTING = VIDEO_IN_SENSOR_EXPOSURE_MASK,
            VD_ANTIFOG_SETTING = 1 << 19
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct VIDEO_IN_SENSOR_S
        {
            public VIDEO_IN_SENSOR_E eValidSetting;
            public byte byBrightness, byContrast, bySaturation, byHue, bySharpness, byGamma, byBlcLevel, byAntiFog;
            public byte byBrightnessDefault, byContrastDefault, bySaturationDefault, byHueDefault, bySharpnessDefault, byGammaDefault, byBlcLevelDefault;
            public byte byAutoAgc, byAgcLevel, byAutoAwb, byAutoShutter, byAutoExposureEx;
            public ushort byAwbRed, byAwbGreen, byAwBblue;
            public ushort wShutterSpeed;
            public uint wExpTimeMax;
        }
    }
}
