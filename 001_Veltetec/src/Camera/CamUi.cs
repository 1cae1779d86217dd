using System;
using System.Windows.Forms;
using AxKoDrawLib;

namespace Veltetec
{
    /// <summary>
    /// A camera as the main window shows it: the USB camera (oUvc) with its drawing canvas, the
    /// name shown in the camera list, its cursor and screen mode, and its Wi-Fi identity.
    /// </summary>
    public class CamUi : oUvc
    {
        public CamUi(IntPtr devPtr)
            : base(devPtr, oDshowEx.GetVideoDeviceName(devPtr))
        {
        }

        /// <summary>The index-th device of the driver layer (handles count from 1).</summary>
        public CamUi(int index)
            : this(new IntPtr(index + 1))
        {
        }

        private AxKoDraw koWnd;

        /// <summary>
        /// The canvas drawn over the preview: the one set, else the canvas the preview is shown in.
        /// </summary>
        public AxKoDraw KoWnd
        {
            get { return koWnd ?? Control.FromHandle(HwndParent) as AxKoDraw; }
            set { koWnd = value; }
        }

        /// <summary>The window the preview is drawn in.</summary>
        public IntPtr HwndVideo { get { return HwndParent; } }

        public string SpecifiedName { get { return string.IsNullOrEmpty(DisplayUserName) ? DisplayName : DisplayUserName; } }
        public string DisplayUserName { get; set; }
        public bool IsDriverSupported { get { return true; } }

        public CursorFunction CursorFunction { get; set; }
        public ScreenMode ScreenMode { get; set; }
        public EdgeCheckStatus EdgeCheckStatus { get; set; }

        public string WifiSSID { get; set; }
        public string WifiIP { get; set; }

        /// <summary>
        /// The zoom, in percent, at which the preview shows the frame: 100 at actual size, else
        /// the preview region's width over the frame's.
        /// </summary>
        public int GetZoomRateToKodraw
        {
            get
            {
                int width = PreviewResolution.Width;
                if (WndMode == ZoomMode.Actual || width <= 0)
                    return 100;
                return PreRegion.Width * 100 / width;
            }
        }

        public override void Dispose()
        {
            KoWnd = null;
            base.Dispose();
        }
    }

    /// <summary>
    /// The controls that list the cameras.
    /// </summary>
    public class CamUiCtl
    {
        public ComboBox cbUvcEnum = new ComboBox();
    }
}
