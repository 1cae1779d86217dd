using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Veltetec.tools;

namespace Veltetec.oDShow
{
    /// <summary>
    /// A USB camera opened through the driver layer (oDshowEx): its names, the preview the
    /// program asked for (window, region, format, resolution), its properties, the serial port of
    /// the same USB device, and snapshots.
    /// </summary>
    public class oUvc : IDisposable
    {
        private const int VideoProcAmp = 0;
        private const int CameraControl = 1;
        private string previewRes = "";

        public oUvc(IntPtr devPtr, string comReadDeviceName)
        {
            DevPtr = devPtr;
            ComReadDeviceName = comReadDeviceName ?? "";
            DeviceName = ComReadDeviceName;
            DevicePath = oDshowEx.GetVideoDevicePath(devPtr);
            DisplayName = str_displayName = "@device:pnp:" + DevicePath;
            comport = new SerialPort();
            Brightness = new Prop(devPtr, VideoProcAmp, 0);
            Contrast = new Prop(devPtr, VideoProcAmp, 1);
            Hue = new Prop(devPtr, VideoProcAmp, 2);
            Saturation = new Prop(devPtr, VideoProcAmp, 3);
            Sharpness = new Prop(devPtr, VideoProcAmp, 4);
            Gamma = new Prop(devPtr, VideoProcAmp, 5);
            WhiteBalance = new Prop(devPtr, VideoProcAmp, 7);
            BacklightCompensation = new Prop(devPtr, VideoProcAmp, 8);
            Gain = new Prop(devPtr, VideoProcAmp, 9);
            LedValue = new Prop(devPtr, VideoProcAmp, 10);
            Pan = new Prop(devPtr, CameraControl, 0);
            Tilt = new Prop(devPtr, CameraControl, 1);
            Roll = new Prop(devPtr, CameraControl, 2);
            Zoom = new Prop(devPtr, CameraControl, 3);
            Exposure = new Prop(devPtr, CameraControl, 4);
            Aperture = new Prop(devPtr, CameraControl, 5);
            Focus = new Prop(devPtr, CameraControl, 6);
            ResolutionFormatMapper = new Dictionary<string, HashSet<string>>();
            foreach (string mediaType in oDshowEx.EnumMediaTypes(devPtr))
            {
                string[] formatRes = mediaType.Split(':');
                if (!ResolutionFormatMapper.ContainsKey(formatRes[0]))
                    ResolutionFormatMapper[formatRes[0]] = new HashSet<string>();
                ResolutionFormatMapper[formatRes[0]].Add(formatRes[1]);
            }
            PreviewFormat = ResolutionFormatMapper.Keys.FirstOrDefault();
        }

        public IntPtr DevPtr { get; private set; }
        public string ComReadDeviceName { get; set; }
        public string DeviceName { get; set; }
        public string DevicePath { get; set; }
        public string DisplayName { get; set; }
        public string str_displayName;
        public string WifiKey { get; set; }
        public SerialPort comport;
        public oUac BindedAudio { get; set; }
        public Veltetec.oComponent.TrackEditBarEx.DVS_MACHINE_TYPE ExpType { get; set; }

        public Prop Brightness { get; private set; }
        public Prop Contrast { get; private set; }
        public Prop Hue { get; private set; }
        public Prop Saturation { get; private set; }
        public Prop Sharpness { get; private set; }
        public Prop Gamma { get; private set; }
        public Prop WhiteBalance { get; private set; }
        public Prop BacklightCompensation { get; private set; }
        public Prop Gain { get; private set; }
        public Prop LedValue { get; private set; }
        public Prop Pan { get; private set; }
        public Prop Tilt { get; private set; }
        public Prop Roll { get; private set; }
        public Prop Zoom { get; private set; }
        public Prop Exposure { get; private set; }
        public Prop Aperture { get; private set; }
        public Prop Focus { get; private set; }

        public bool IsBacklightCompensation { get; set; }
        public bool StopSyncDevice { get; set; }
        public bool MultiThreadPreview { get; set; }
        /// <summary>The device's open state; setting it opens or closes the device.</summary>
        public OpenStatus OpenStatus
        {
            get { return oDshowEx.IsVideoDeviceOpen(DevPtr) == 1 ? OpenStatus.Open : OpenStatus.Close; }
            set
            {
                if (value == OpenStatus.Open)
                    oDshowEx.OpenVideoDevice(DevPtr, DeviceName);
                else
                {
                    videoStatus = VideoStatus.Stoping;
                    oDshowEx.CloseVideoDevice(DevPtr);
                }
            }
        }

        private VideoStatus videoStatus = VideoStatus.Stoping;

        /// <summary>
        /// Previewing runs the preview of the open device into HwndParent at PreRegion; Stoping
        /// and Pausing stop it (a pause keeps the last frame on screen).
        /// </summary>
        public VideoStatus VideoStatus
        {
            get { return videoStatus; }
            set
            {
                videoStatus = value;
                if (value == VideoStatus.Previewing)
                    oDshowEx.StartPreview(DevPtr, PreviewResolution.Width, PreviewResolution.Height);
                else if (value != VideoStatus.Dispalying)
                    oDshowEx.StopPreview(DevPtr);
            }
        }

        private IntPtr hwndParent;
        private Rectangle preRegion;

        public IntPtr HwndParent
        {
            get { return hwndParent; }
            set { hwndParent = value; oDshowEx.SetPreviewWindow(DevPtr, hwndParent, preRegion); }
        }

        public IntPtr HwndUserMsg { get; set; }

        public Rectangle PreRegion
        {
            get { return preRegion; }
            set { preRegion = value; oDshowEx.SetPreviewWindow(DevPtr, hwndParent, preRegion); }
        }
        public ZoomMode WndMode { get; set; }
        public PreGraphType PreGraphType { get; set; }
        public RecordGraphType RecordGraphType { get; set; }
        public HardwareFunction HardwareFunction { get; set; }
        public ExternalPipeFunction ExternalPipeFunction { get; set; }
        public SnapShotRegion SnapShotRegion { get; set; }
        public FullScreenForm FullScreenForm { get; set; }

        /// <summary>Preview media type, e.g. "MJPG" or "H264".</summary>
        public string PreviewFormat { get; set; }

        /// <summary>
        /// Preview size as "W×H", optionally followed by "P" and the frame rate ("1920×1200P60").
        /// </summary>
        public string PreviewRes
        {
            get { return previewRes; }
            set { previewRes = value ?? ""; }
        }

        public Size PreviewResolution
        {
            get
            {
                int w = 0, h = 0;
                ResToInt(previewRes, ref w, ref h);
                return new Size(w, h);
            }
        }

        public int Get_pFps { get; set; }
        public string SnapRes { get; set; }
        public string SnapDir { get; set; }
        /// <summary>Extension of snapshot files, with the dot (".jpg", ".bmp", ".png", ".pdf").</summary>
        public string SnapFileType { get; set; } = ".jpg";
        public string RecordFileDir { get; set; }
        /// <summary>The file the device records to (StartRecord).</summary>
        public string RecordFilePath
        {
            get { var path = new System.Text.StringBuilder(260); oDshowEx.GetRecordFilePath(DevPtr, path, ""); return path.ToString(); }
            set { oDshowEx.SetRecordFilePath(DevPtr, value); }
        }

        /// <summary>Media format to the resolutions ("W×H") the device offers in it.</summary>
        public Dictionary<string, HashSet<string>> ResolutionFormatMapper { get; private set; }

        /// <summary>Reads "W×H" (also "WxH", "W*H", with an optional "P&lt;fps&gt;" or " fps" after it).</summary>
        public void ResToInt(string res, ref int width, ref int height)
        {
            if (string.IsNullOrEmpty(res))
                return;
            string[] parts = res.Split(new[] { '×', 'x', 'X', '*', 'P', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length >= 2 && int.TryParse(parts[0], out int w) && int.TryParse(parts[1], out int h))
            {
                width = w;
                height = h;
            }
        }

        public bool IsSupportRes(string res)
        {
            return ResolutionFormatMapper.Values.Any(set => set.Contains(res));
        }

        public bool IsSupportH264()
        {
            return ResolutionFormatMapper.ContainsKey("H264");
        }

        /// <summary>Fills the format box and the resolutions of the selected format.</summary>
        public void EnumPreviewMediaTypeToComBox(ComboBox cbFormat, ComboBox cbRes)
        {
            FillMediaTypes(cbFormat, cbRes, PreviewFormat, previewRes);
        }

        public void EnumSnapMediaTypeToComBox(ComboBox cbFormat, ComboBox cbRes)
        {
            FillMediaTypes(cbFormat, cbRes, PreviewFormat, SnapRes);
        }

        private void FillMediaTypes(ComboBox cbFormat, ComboBox cbRes, string format, string res)
        {
            cbFormat.Items.Clear();
            cbFormat.Items.AddRange(ResolutionFormatMapper.Keys.ToArray());
            cbFormat.SelectedItem = format;
            cbRes.Items.Clear();
            if (format != null && ResolutionFormatMapper.TryGetValue(format, out HashSet<string> set))
                cbRes.Items.AddRange(set.ToArray());
            SortResComboBox(cbRes);
            cbRes.SelectedItem = res;
        }

        /// <summary>Orders the resolutions by width, then height.</summary>
        public void SortResComboBox(ComboBox cbRes)
        {
            object selected = cbRes.SelectedItem;
            var items = cbRes.Items.Cast<object>().OrderBy(o => { int w = 0, h = 0; ResToInt(o.ToString(), ref w, ref h); return w * 100000L + h; }).ToArray();
            cbRes.Items.Clear();
            cbRes.Items.AddRange(items);
            cbRes.SelectedItem = selected;
        }

        /// <summary>Stops the preview graph of the device.</summary>
        public void TearDownGraph()
        {
            VideoStatus = VideoStatus.Stoping;
        }

        /// <summary>
        /// The picture parameters in a fixed order: brightness, contrast, hue, saturation,
        /// sharpness, gamma, white balance, backlight, gain, pan, tilt, roll, zoom, exposure,
        /// aperture, focus.
        /// </summary>
        public List<int> GetCameraParameter()
        {
            return Params().Select(p => p.Val).ToList();
        }

        /// <summary>
        /// Writes the parameters back in GetCameraParameter's order; with withAuto the white
        /// balance and exposure go back to automatic.
        /// </summary>
        public void SetCameraParameter(List<int> values, bool withAuto)
        {
            if (values == null)
                return;
            Prop[] props = Params();
            for (int i = 0; i < props.Length && i < values.Count; i++)
                props[i].Val = values[i];
            if (withAuto)
                WhiteBalance.Flag = Exposure.Flag = 1;
        }

        private Prop[] Params()
        {
            return new[] { Brightness, Contrast, Hue, Saturation, Sharpness, Gamma, WhiteBalance, BacklightCompensation, Gain, Pan, Tilt, Roll, Zoom, Exposure, Aperture, Focus };
        }

        /// <summary>A property's value ("val") or default ("defaultval").</summary>
        public int GetComData(int group, int property, string kind)
        {
            int value = 0, flags = 0, min = 0, max = 0, def = 0;
            if (kind == "defaultval")
            {
                oDshowEx.GetDeviceStandardDefaultPropty(DevPtr, group, property, ref min, ref max, ref def, ref flags, "");
                return def;
            }
            oDshowEx.GetDeviceProperty(DevPtr, group, property, ref value, ref flags, "");
            return value;
        }

        public void SetComData(int group, int property, int value, string kind)
        {
            oDshowEx.SetDeviceProperty(DevPtr, group, property, value, 2, "");
        }

        /// <summary>Whether the device's name or path holds both texts (e.g. a USB vid and pid).</summary>
        public bool IsDevice(string key1, string key2)
        {
            string name = (DisplayName + " " + DevicePath).ToLower();
            return name.Contains(key1.ToLower()) && name.Contains(key2.ToLower());
        }

        public bool IsDevice(string displayName)
        {
            return DisplayName == displayName;
        }

        public bool IsDevice(oUvc other)
        {
            return other != null && other.DevPtr == DevPtr;
        }

        public bool IsDevice(DeviceType type, CamType camType)
        {
            return type == DeviceType.Wireless && IsDevice("wireless", camType.ToString());
        }

        /// <summary>
        /// Saves the current frame to SnapDir as SnapFileType, named by the time.
        /// </summary>
        public bool SnapShot()
        {
            IntPtr hbitmap = oDshowEx.GrabberImageToHbitmap(DevPtr, "");
            if (hbitmap == IntPtr.Zero || string.IsNullOrEmpty(SnapDir))
                return false;
            Directory.CreateDirectory(SnapDir);
            using (Image frame = Image.FromHbitmap(hbitmap))
                frame.SaveFormatAsFileExt(Path.Combine(SnapDir, DateTime.Now.ToString("yyyyMMddHHmmssfff") + SnapFileType));
            return true;
        }

        public virtual void Dispose()
        {
            if (comport != null && comport.IsOpen)
                comport.Close();
            OpenStatus = OpenStatus.Close;
        }
    }

    /// <summary>Kind of device named in a wireless camera's name.</summary>
    public enum CamType { CAM }
}
