using System;
using System.Collections.Generic;
using System.IO;
using velvivio.ModelType;

namespace velvivio.GlobalState
{
    /// <summary>
    /// What the starting program hands over (App fills it), the calibrations, and the view
    /// model's close handler.
    /// </summary>
    public static class Global
    {
        public enum StartTypeEnum
        {
            INDEPENDENT_EXE = 0,
            CHILD_EXE
        }

        public enum DeviceTypeEnum
        {
            USB_TYPE = 0,
            RTSP_TYPE
        }

        public static StartTypeEnum StarType = StartTypeEnum.INDEPENDENT_EXE;

        public static DeviceTypeEnum DeviceType = DeviceTypeEnum.USB_TYPE;

        /// <summary>
        /// device.txt: the camera's DirectShow device path, or a network camera's address.
        /// </summary>
        public static string SelectedDevice { get; set; }

        /// <summary>
        /// deviceNane.txt: "WxH", or "WxH|channel" for a network camera.
        /// </summary>
        public static string SelectedResolution { get; set; }

        public static Action<Camera> CloseWindowAction { get; set; }

        /// <summary>
        /// One calibration a line, as Calibration.ToString writes it: name,width,height,length per pixel,unit.
        /// </summary>
        public static string CalibrationFile = @"C:\Users\Public\Documents\setting\app\calibration.txt";

        /// <summary>
        /// The calibrations in CalibrationFile; a missing file or a line that does not parse gives none.
        /// </summary>
        public static List<Calibration> GetCalibrations()
        {
            var list = new List<Calibration>();
            if (!File.Exists(CalibrationFile))
            {
                return list;
            }
            foreach (var line in File.ReadAllLines(CalibrationFile))
            {
                var calibration = Calibration.Parse(line);
                if (calibration != null)
                {
                    list.Add(calibration);
                }
            }
            return list;
        }
    }
}
