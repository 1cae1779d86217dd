using System;

namespace Veltetec
{
    /// <summary>Main function of the window; the value is the tab index (TabBarSelectedIndex).</summary>
    public enum AppMode { Preview, Doc, Picture, Video, Booth }

    /// <summary>How the program was started.</summary>
    public enum StartMode { Desktop, Booth, QuickShots, RecordScreen, Scan }

    public enum ScreenMode { Normal }

    public enum RecordScreenMode { FullScreen, Screen1024, Screen800, Screen640 }

    public enum VideoStatus { Stoping, Previewing, Pausing, Dispalying }

    public enum SnapShotRegion { Full, SingleClip, IdentityCard, DCamFull_LeftRight, DCamFull_TopBottom }

    /// <summary>How a preview fills its window.</summary>
    public enum ZoomMode { FitSize, FitSizeScale, Actual, FitWidthScale, FitSizeFill }

    public enum OpenStatus { Close, Open }

    /// <summary>The preview graph built for a camera.</summary>
    public enum PreGraphType { Test, Clip, DynamicEditClip, DynamicEditClip_F1, FrameDynamicEditClip, RotateClip }

    public enum RecordGraphType { Avi }

    [Flags]
    public enum HardwareFunction
    {
        HardwareFunction_NULL = 0,
        None = 0,
        EquipmentMark = 1,
        WindowZoom = 2,
        CaptureSound = 4,
        Focus = 8,
        WhiteBalance = 16,
    }

    public enum ExternalPipeFunction { ExternalPipeFunction_NULL = 0, None = 0 }

    public enum EdgeCheckStatus { Auto }

    public enum CursorFunction { Arrow, Hand }

    /// <summary>Tool panel shown under the video; the value is VideoTool.SelectedIndex.</summary>
    public enum VideoToolType { VideoTool }
}
