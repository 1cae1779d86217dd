using System;
using edof.ModelType;

namespace oEdof.GlobalState
{
    /// <summary>
    /// What 001 hands over at start (App fills it) and the view model's close handler.
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// device.txt: the camera's DirectShow device path, or a network camera's address.
        /// </summary>
        public static string SelectedDevice { get; set; }

        /// <summary>
        /// deviceNane.txt: "WxH", or "WxH|channel" for a network camera.
        /// </summary>
        public static string SelectedResolution { get; set; }

        /// <summary>
        /// Called when the main window closes; false keeps it open.
        /// </summary>
        public static Func<Camera, bool> CloseWindowAction { get; set; }
    }
}
