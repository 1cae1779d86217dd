/*
 * Sets up a camera on the main form and keeps its controls in step with the chosen camera. For
 * preview, it fills the format and resolution combo boxes, picks the preview resolution from the
 * app ini file or the largest one listed, and sets the machine/exposure type from either a serial
 * port probe or aperture/pan readbacks. Other steps find and probe the camera's serial port, set
 * the snap resolution, and bind an audio device for recording. Opening a camera picks a candidate
 * from `frame.listCams`, swaps it into `frame.openCams`, sets the UI language font on first use,
 * and starts preview in that camera's rectangle. Throughout, combo box handlers are detached
 * before code changes a selection and reattached afterwards, so that change does not run the user
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Veltetec.oTool;
using Veltetec.tools;
using Veltetec.videoParam;
using log4net.Core;
namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Window message ids passed to `oDshowEx.AddFilterMsg` for the preview device in
        /// `InitDeivcePreview`, together with `HwndUserMsg` set to this form's handle.
        /// </summary>
        private const int WM_RBUTTONUP = 0x0205;
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_RBUTTONDOWN = 0x0204;
        /// <summary>
        /// Used in `IMX174_1_cbPreRes_void` as a frame rate limit: a rate of 31 or less gives one
        /// `Exptype`, a higher rate gives another.
        /// </summary>
        public const int CR_INVALID_DATA = 31;  // device driver returned invalid data
        private const int WM_CLOSE = 0x0010;   //关闭预览/视频窗体
        /// <summary>
        /// Indexed by `wnds.SelectedWindowIndex` in `SetCbSelsetDiaoDinItems` when no camera is
        /// selected; `nwidth`/`nheight` are matched against each calibration record's size.
        /// </summary>
        private hw[] hw_Players;               //包含图像宽高座标
        private const int WM_MOUSEWHEEL = 0x020a;
        private const int WM_LBUTTONUP = 0x0202;
        /// <summary>
        /// Used in `IMX174_1_cbPreRes_void` as the `Exptype` value when the frame rate is above 31.
        /// </summary>
        private const int LOGPIXELSX = 88;
        public Veltetec.oTool.measure Docmeasure;
        public Veltetec.oTool.TheLowerToolbar theLowerToolbar;
        public Veltetec.oComponent.ComboBoxEx cbPreRes;
        public Veltetec.oComponent.ComboBoxEx cbPreFormat;
        public Veltetec.oComponent.TipButton btautoqiaozhinsheng;
        public Veltetec.oComponent.TipButton btpinjin;
        public Veltetec.oComponent.TipButton btpinjinAuto;
        private Label lbPreFormat;
        private bool IsG3_FW = false;
        private bool is_wx32 = false;
        /// <summary>
        /// Filled by `EnumAudioDevice` with the devices whose names pass its filter;
        /// `InitDeviceRecord` binds entry 0.
        /// </summary>
        private List<oUac> listAudios;
        private System.IO.Ports.SerialPort comport;
        public string selectWifiMac;
        private oUac curAudio;
        /// <summary>
        /// When 0, the non-1200 branch of `InitDeivcePreview` removes two low resolutions from the
        /// list.
        /// </summary>
        private int hudong_mode = 0;
        /// <summary>
        /// Set by parsing the chosen preview resolution; a width of 5184 or more disables the
        /// format combo box.
        /// </summary>
        private int ddMainWidth = 0;
        private int ddMainHeight = 0;
        /// <summary>
        /// Passed as the decoder type to `SetGpuDecoderContext`, but only for cameras that support
        /// H264.
        /// </summary>
        private int mH264DecoderType = 0x0200;
        /// <summary>
        /// Cleared and refilled with every system port name each time a probe runs.
        /// </summary>
        private List<string> cmbPortName;
        /// <summary>
        /// Returns true at once if the camera's port is already open. Returns false at once once
        /// `hasShownSerialIsInvalid` is set. Otherwise it finds the COM port that shares a device
        /// with the camera, opens it at 8 data bits, one stop bit and no parity, and probes it. A
        /// probe result of -1, a missing match or any exception all give false, close the port and
        /// set the flag.
        /// </summary>
        private bool is_OpenSerialPort(oUvc cam1)
        {    
            bool isValid = false;
            // The flag only goes from false to true here, so after one failed probe this method
            // returns false for every camera without trying again.
            if (hasShownSerialIsInvalid) return false;
            else if(cam1.comport !=null && cam1.comport.IsOpen)
                return true;
            cmbPortName.Clear();
            cmbPortName.AddRange(System.IO.Ports.SerialPort.GetPortNames());   //获取所有的COM端口

            try
            {
                // Each PnP id of a port entry has backslashes turned into '#' and is lower-cased,
                // then looked for in the camera's DisplayName; for example "ABC\DEF" is looked for
                // as "abc#def". If nothing matches, `FirstOrDefault` gives a default pair whose
                // Key is null, so the method returns false.
                var allSiblings = SetupApiHelper.GetAllSerialPortSiblings();
                var uvcDevicePath = allSiblings.FirstOrDefault(x =>
                {
                    var pnpIds = x.Value;
                    return pnpIds?.Any(s => cam1.DisplayName.Contains(s.Replace('\\', '#').ToLower())) ?? false;
                }).Key;

                if (string.IsNullOrEmpty(uvcDevicePath))
                {
                    LogHelper.Info("No matching serial port found for device path: " + cam1.DisplayName);
                    return false;
                }
                string[] portNames = System.IO.Ports.SerialPort.GetPortNames();    //获取所有的COM端口
                // The negative lookahead stops a port name matching a longer one, so "COM1" does
                // not match a path that holds "COM12". If no port matches, `serialPortNum` is
                // null, and setting `PortName` to null throws; the catch handles it.
                var serialPortNum = portNames.FirstOrDefault(x => Regex.IsMatch(uvcDevicePath, x + "(?!\\d)"));
                cam1.comport.BaudRate = 115000;    //设置波特率
                cam1.comport.DataBits = 8;
                cam1.comport.StopBits = System.IO.Ports.StopBits.One;
                cam1.comport.Parity = System.IO.Ports.Parity.None;
                cam1.comport.PortName = serialPortNum;//设置串口号，整通道规格设置指定关联通道
                // Open throws if the port is busy or missing; the catch closes and logs, and
                // `isValid` stays false.
                cam1.comport.Open();//操作可能会引发异常
                //检测M2硬件串口设置功能是否正常
                var val = GetIrisToPanTiltVal(cam1.comport, 463360, "pan"); 
                if (val != -1) isValid = true;
            }
            catch (Exception ex)
            {
                if (cam1.comport != null && cam1.comport.IsOpen)
                    cam1.comport.Close();
                LogHelper.Error(ex.ToString());
            }
            if (!isValid)
            {
                cam1.comport.Close();
                if (!hasShownSerialIsInvalid)
                {
                    hasShownSerialIsInvalid = true;
                }
                
            }
            return isValid;
        }
        /// <summary>
        /// The handler is detached while the format and resolution lists are filled, and
        /// `StopSyncDevice` is held true meanwhile. The largest listed width is then recorded, the
        /// machine type is found, and a preview resolution is chosen. The resolution list is
        /// rebuilt for the chosen format, and camera-specific resolution labels are applied. Last,
        /// the camera is pointed at this form's handle, its region and the full-screen form.
        /// </summary>
        private void InitDeivcePreview(oUvc cam, Rectangle videoRegion, string wifiKey)
        {
            cam.StopSyncDevice = true;
            this.cbPreFormat.SelectedIndexChanged -= new System.EventHandler(this.cbPreFormat_SelectedIndexChanged);
            cam.EnumPreviewMediaTypeToComBox(this.cbPreFormat, this.cbPreRes);
            this.cbPreFormat.SelectedIndexChanged += new System.EventHandler(this.cbPreFormat_SelectedIndexChanged);
            cam.StopSyncDevice = false;
            this.btautoqiaozhinsheng.Visible = true;
            this.btpinjinAuto.Visible = true;
            this.btpinjin.Visible = false;
            bool isH264Support = cam.IsSupportH264();
            this.cbPreFormat.SelectedIndexChanged -= new System.EventHandler(this.cbPreFormat_SelectedIndexChanged);
            this.cbPreFormat.SelectedIndexChanged += new System.EventHandler(this.cbPreFormat_SelectedIndexChanged);
            IsG3_FW = true;
            is_wx32 = false;
            is_1200USBCamera = false;
            //查找预览最大分辨率
            for (int i = 0; i < this.cbPreRes.Items.Count; i++)
            {
                // The global maximum only grows. For example, items "1920×1080" and "2400×1800"
                // leave 2400 and 1800 stored, unless a wider value was already there.
                if (this.cbPreRes.Items[i] != null)
                {
                    int width = 0; int height = 0;
                    ReadResToInt(this.cbPreRes.Items[i].ToString(), ref width, ref height);
                    if (width > AppSetZentatoId.Variables.UsbMax_PreviewRes_Width)
                    {
                        AppSetZentatoId.Variables.UsbMax_PreviewRes_Width = width;
                        AppSetZentatoId.Variables.UsbMax_PreviewRes_Height = height;
                    }
                }
            }
            is_1200USBCamera = true;
            if (is_1200USBCamera)
            {
                //检测是否支持逆光对比属性
                LogHelper.Info("200百万相机，是否支持逆光对比属性: " + this.selectedCam.BacklightCompensation.Support);
                // Backlight compensation support is what enables type detection. If the serial
                // probe opened the port, the queried value is used as the machine type. Otherwise
                // two aperture values are written and Pan is read after each one.
                if (this.selectedCam.BacklightCompensation.Support == 1)
                {
                    this.selectedCam.IsBacklightCompensation = true;
                    System.Console.WriteLine("test111=-正常打开1");
                    this.is_OpenSerialPort(this.selectedCam);
                    if (this.selectedCam.comport != null && this.selectedCam.comport.IsOpen) {
                        this.Delay(10);
                        int value = GetIrisToPanTiltVal(this.selectedCam.comport, 463360, "pan"); //需要根据光圈发送
                        this.selectedCam.ExpType = (DVS_MACHINE_TYPE)value;
                        Veltetec.videoParam.VideoDataType.campType = (Veltetec.videoParam.CamParams.DVS_MACHINE_TYPE_TOTAL)value;
                    } else {
                        this.selectedCam.Aperture.Val = 453170;  //主摄和OwnFw
                        int a = this.selectedCam.Pan.Val;
                        this.selectedCam.Aperture.Val = 463360; //副机和OwnFw
                        int b = this.selectedCam.Pan.Val;
                        // Pan readings of 5 and 5, or a second reading of 0, give
                        // `USBCamer1200Network`. Readings of 5 and 7 give the type from a third
                        // Pan read, which would normally be 7.
                        if (a == b || b == 0)        //屏蔽升级F3999设备的IMX369_50 之类的设备两次光圈设置值相同
                        {
                            this.selectedCam.ExpType = DVS_MACHINE_TYPE.USBCamer1200Network;
                        }
                        else
                        {
                            this.selectedCam.ExpType = (DVS_MACHINE_TYPE)this.selectedCam.Pan.Val;
                        }
                    }
                    // The exposure panel type follows `ExpType` only when backlight compensation
                    // is supported; otherwise it is left as it was.
                    videoParam.TeExposure.Exptype=(int)this.selectedCam.ExpType;
                }
                else this.selectedCam.IsBacklightCompensation = false;
                if (isH264Support)
                {
                    lbPreFormat.Visible = this.cbPreFormat.Visible = true;
                }
                if (AppSetZentatoId.Variables.UsbMax_PreviewRes_Width == 2400)  //1200万相机
                {
                    this.selectedCam.PreviewRes = "2400×1800";
                }
                videoParam.TeExposure.ShowIs_numBox_DislayTableValue = true;
            }
            else //不使用暗场、快门值查询，造成视频卡顿
            {
                videoParam.TeExposure.ShowIs_numBox_DislayTableValue = false;
                if (hudong_mode == 0)
                {
                    this.cbPreRes.Items.Remove("1024×768");
                    this.cbPreRes.Items.Remove("640×480");
                }
            }
            // Width and height come from `[DefaultCam]` in `setting\app\<product>.ini` and are
            // joined with the '×' sign used by the combo items. "1920" and "1080" give
            // "1920×1080", which is used only if the camera reports it as supported. Otherwise the
            // recorded maximum, such as "2400×1800", is used.
            string desH = oLang.oReadStringFromIni("DefaultCam", "DefaultCamPreviewResH", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            string desW = oLang.oReadStringFromIni("DefaultCam", "DefaultCamPreviewResW", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            bool flagDes = this.selectedCam.IsSupportRes(desW + "×" + desH);
            string sss_Pre = "";
            if (flagDes)
            {
                sss_Pre = desW + "×" + desH;
            }
            else
            {
                sss_Pre = AppSetZentatoId.Variables.UsbMax_PreviewRes_Width.ToString() + "×" + AppSetZentatoId.Variables.UsbMax_PreviewRes_Height.ToString();
            }
            if (isH264Support)
            {
                oDshowEx.SetGpuDecoderContext(cam.DevPtr, 0, 0, mH264DecoderType);
            }
            // Both handlers stay detached until the format, list and selection below are all set,
            // so the user handlers do not fire on an incomplete state.
            this.cbPreRes.SelectedIndexChanged -= new System.EventHandler(this.CbPreviewRes_SelectedIndexChanged);
            this.cbPreFormat.SelectedIndexChanged -= new System.EventHandler(this.cbPreFormat_SelectedIndexChanged);
            string PreviewFormatUsb = oLang.oReadStringFromIni("USBCamera", "PreviewFormat", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            // An empty `[USBCamera] PreviewFormat` falls back to "MJPG". The value must be one of
            // the combo items and a key of `ResolutionFormatMapper`, because the next lookup uses
            // the combo box's selected item.
            cam.PreviewFormat = string.IsNullOrEmpty(PreviewFormatUsb) ? "MJPG" : PreviewFormatUsb;
            this.cbPreFormat.SelectedItem = cam.PreviewFormat;
            this.cbPreRes.Items.Clear();
            HashSet<string> set = cam.ResolutionFormatMapper[this.cbPreFormat.SelectedItem.ToString()];
            this.cbPreRes.Items.AddRange(set.ToArray());
            this.selectedCam.SortResComboBox(this.cbPreRes);
            cam.PreviewRes = sss_Pre;
            cam.SnapRes = sss_Pre;
            // Picks the first entry that contains the preview text, so "1920×1080" also selects an
            // entry with a suffix such as "1920×1080 30". `First` throws if no entry contains it.
            this.cbPreRes.SelectedItem = set.First(x => x.Contains(cam.PreviewRes));
            this.cbPreFormat.SelectedIndexChanged += new System.EventHandler(this.cbPreFormat_SelectedIndexChanged);
            this.cbPreRes.SelectedIndexChanged += new System.EventHandler(this.CbPreviewRes_SelectedIndexChanged);
            // The main width and height are parsed from the final preview resolution; large
            // formats lock the format combo box.
            ReadResToInt(cam.PreviewRes, ref this.ddMainWidth, ref this.ddMainHeight);
            if (ddMainWidth >= 5184) this.cbPreFormat.Enabled = false;
            // When the widest listed preview is 2400, the resolution list is replaced by two
            // aspect labels: "4:3" when the preview is 2400×1800, otherwise "16:9".
            if (AppSetZentatoId.Variables.UsbMax_PreviewRes_Width == 2400)  //1200万相机
            {
                this.cbPreRes.SelectedIndexChanged -= new System.EventHandler(this.CbPreviewRes_SelectedIndexChanged);
                this.cbPreRes.Items.Clear();
                this.cbPreRes.Items.Add("4:3");
                this.cbPreRes.Items.Add("16:9");
                if (this.selectedCam.PreviewRes == "2400×1800")
                    this.cbPreRes.SelectedItem = "4:3";
                else
                    this.cbPreRes.SelectedItem = "16:9";
                this.cbPreRes.SelectedIndexChanged += new System.EventHandler(this.CbPreviewRes_SelectedIndexChanged);
            }
            // For this type the preview text gets the frame rate appended after "P", so a 60 fps
            // preview of 1920×1200 becomes "1920×1200P60".
            if (this.selectedCam.ExpType == DVS_MACHINE_TYPE.IMX174_1)
            {
                this.selectedCam.PreviewRes = sss_Pre + "P" + this.selectedCam.Get_pFps;
                if (this.selectedCam.ExpType == DVS_MACHINE_TYPE.IMX174_1 && this.selectedCam.Get_pFps == 0) this.selectedCam.PreviewRes += "P30";
                this.IMX174_1_cbPreRes_void();//将分辨率的帧率显示到视频菜单栏                                        
            }
            // Device messages go to this form's handle, and each mouse message id is registered
            // for this device.
            cam.HwndUserMsg = Handle;
            cam.PreRegion = videoRegion;
            cam.WndMode = ZoomMode.FitSizeFill;
            oDshowEx.AddFilterMsg(cam.DevPtr, WM_MOUSEWHEEL, "");
            oDshowEx.AddFilterMsg(cam.DevPtr, WM_LBUTTONDOWN, "");
            oDshowEx.AddFilterMsg(cam.DevPtr, WM_LBUTTONUP, "");
            oDshowEx.AddFilterMsg(cam.DevPtr, WM_RBUTTONDOWN, "");
            oDshowEx.AddFilterMsg(cam.DevPtr, WM_RBUTTONUP, "");
            // A full-screen form is created only when there is none yet or the old one is
            // disposed.
            if (cam.FullScreenForm == null || cam.FullScreenForm.IsDisposed)
            {
                cam.FullScreenForm = new FullScreenForm();
            }
            cam.PreGraphType = PreGraphType.Test;
            cam.ExternalPipeFunction = ExternalPipeFunction.None;//没有加载其他动态链接库
            cam.HardwareFunction = HardwareFunction.None;
        }
        /// <summary>
        /// Runs only while the selected resolution has no space and no 'P', so the suffixes are
        /// applied once. Every resolution of every format gets " 60" when its height is 1200 and "
        /// 30" otherwise, so "1920×1200" becomes "1920×1200 60" and "1280×720" becomes "1280×720
        /// 30". After that, the selected item has a space and later calls do nothing. The list is
        /// then reloaded for the current format, and `Exptype` is set from the frame rate captured
        /// before the rewrite.
        /// </summary>
        private void IMX174_1_cbPreRes_void() //1200万相机
        {
            if (!this.cbPreRes.SelectedItem.ToString().Contains(' ') && !this.cbPreRes.SelectedItem.ToString().Contains('P'))
            {
                string sss_pre = this.selectedCam.PreviewRes;
                string sss_pre_Format = this.selectedCam.PreviewFormat;
                int sss_pre_fps= (int)this.selectedCam.Get_pFps;
                int sWith = 0, sHight = 0;
                this.selectedCam.ResToInt(sss_pre,ref sWith,ref sHight);
                
                this.cbPreRes.SelectedIndexChanged -= new System.EventHandler(this.CbPreviewRes_SelectedIndexChanged);
                // Each set is copied to a list, the list is edited, and the set is refilled. This
                // changes values, not dictionary keys, so enumerating the dictionary stays valid.
                foreach (KeyValuePair<string, HashSet<string>> kvp in this.selectedCam.ResolutionFormatMapper)
                {
                    List<string> value = kvp.Value.ToList();

                    for (int i = 0; i < value.Count; i++)
                    {
                        int with = 0, hight = 0; this.selectedCam.ResToInt(value[i], ref with, ref hight);
                        value[i] = hight == 1200 ? value[i] + " 60" : value[i] + " 30";
                    }
                    kvp.Value.Clear();
                    foreach (string item in value)
                    {
                        kvp.Value.Add(item);
                    }
                }
                this.cbPreRes.Items.Clear();
                HashSet<string> set = this.selectedCam.ResolutionFormatMapper[sss_pre_Format];
                this.cbPreRes.Items.AddRange(set.ToArray());
                // Requires an entry that contains the current preview text; otherwise `First`
                // throws.
                this.cbPreRes.SelectedItem = set.First(x => x.Contains(sss_pre));
                this.cbPreRes.SelectedIndexChanged += new System.EventHandler(this.CbPreviewRes_SelectedIndexChanged);

                if (this.selectedCam.ExpType == DVS_MACHINE_TYPE.IMX174_1)
                {
                    // A captured rate of 30 is at or below 31 and gives 0x2000; a rate of 60 gives
                    // `LOGPIXELSX`.
                    if (sss_pre_fps <= CR_INVALID_DATA) this.videoParam.TeExposure.Exptype = 0x2000;
                    else this.videoParam.TeExposure.Exptype = LOGPIXELSX;
                }    
            }
        }
        /// <summary>
        /// For wired cameras, two listed device ids get a fixed snap size written with spaces
        /// around '×'. Others get `DefaultCamSnapResW`/`H` from the product ini. Wireless cameras
        /// snap at their preview resolution. The lower toolbar then hides its zoom controls and
        /// shows `SelneZoVideoTeZoom`.
        /// </summary>
        private void InitDeviceSnap(FrameClass frame,CamUi camUi)
        {
            if (!camUi.IsDevice("wireless", "cam"))
            {
                try
                {
                    
                    if (camUi.IsDevice("04f2", "a003") || camUi.IsDevice("04f2", "a002")) //F1300/F1200
                    {
                        camUi.SnapRes = "2592 × 1944";
                    }
                    else
                    {
                        string resH = oLang.oReadStringFromIni("DefaultCam", "DefaultCamSnapResH", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string resW = oLang.oReadStringFromIni("DefaultCam", "DefaultCamSnapResW", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        camUi.SnapRes = resW + "×" + resH;
                    }
                }
                catch (Exception)
                {
                    // On any exception, the snap resolution keeps the value it already had.
                    camUi.SnapRes = camUi.SnapRes;
                }
            }
            else
            {
                camUi.SnapRes = camUi.PreviewRes;
            }
            theLowerToolbar.ZoomControl.Visible = theLowerToolbar.Tezoom.Visible = false;
            theLowerToolbar.SelneZoVideoTeZoom.Visible = true;
        }
        /// <summary>
        /// Sets AVI recording on `cam`, but the audio device is bound to `selectedCam`. Nothing is
        /// bound when no audio device passes the filter.
        /// </summary>
        private void InitDeviceRecord(oUvc cam)
        {
            cam.RecordGraphType = RecordGraphType.Avi;
            int nAudioDevs = EnumAudioDevice();
            if (nAudioDevs < 1) return;
            curAudio = listAudios[0];
            if (curAudio != null)
            {
                selectedCam.BindedAudio = curAudio;
            }
        }
        /// <summary>
        /// Returns the `EnumAudios` count as-is when it is below 1. Otherwise it returns the count
        /// of devices whose names pass the filter, starting from the total and subtracting one for
        /// each name that fails. For example, three devices with one match return 1 and add one
        /// `oUac` to `listAudios`.
        /// </summary>
        private int EnumAudioDevice()
        {
            int nAudios = oDshowEx.EnumAudios();
            if (nAudios < 1)
                return nAudios;

            int nAudioDevs = nAudios;
            for (int nDev = 0; nDev < nAudios; nDev++)
            {
                oUac uac = new oUac(nDev);
                oDshowEx.AddDebugInfo(uac.DeviceName);
                string szDevName = uac.DeviceName;
                // `Contains` is case-sensitive, so only names with lowercase "high" and "audio"
                // match; a name written "High ... Audio" is disposed and not counted.
                if ((szDevName.Contains("high")) && (szDevName.Contains("audio")))
                {
                    listAudios.Add(new oUac(nDev));
                }
                else
                {
                    uac.Dispose();
                    nAudioDevs--;
                }
            }
            return nAudioDevs;
        }
        /// <summary>
        /// Does nothing while the form is hidden. Wireless cameras preview on one thread at actual
        /// size; others use multithreaded preview. The camera must already be in `openCams`,
        /// because its index there selects its rectangle from `Rectangles`.
        /// </summary>
        public void StartPreview(CamUi camUi)
        {
            if (!this.Visible) return;
            if (camUi.IsDevice("wireless", "cam"))
            {
                camUi.MultiThreadPreview = false;//多线程预览
                camUi.WndMode = ZoomMode.Actual;
            }
            else
            {
                camUi.MultiThreadPreview = true;
            }
            camUi.HwndParent = this.frame.openCams.Handle;
            int numIndex = 0;
            numIndex = frame.openCams.IndexOf(camUi);
            camUi.PreRegion = frame.openCams.Rectangles[numIndex];
            camUi.VideoStatus = VideoStatus.Previewing;
            camUi.HwndParent = this.frame.openCams.Handle;
            numIndex = 0;
            numIndex = frame.openCams.IndexOf(camUi);
            camUi.PreRegion = this.frame.openCams.Rectangles[numIndex];
        }
        private void cbUvcEnum_SelectionChangeCommitted(object sender, EventArgs e)//UVC相机选择
        {
            ChooseCams(frame);
        }
        private void ChooseCams(FrameClass frame)
        {
            this.OnSetCamSplitMode(frame);
        }
        /// <summary>
        /// Opens one camera. In a split mode, if that leaves a single open camera while more than
        /// one is available, `SelectedCam` is cleared and a second one is opened. With no selected
        /// camera, `AddOpenCamToList` has nothing to replace, so the second camera is appended.
        /// </summary>
        private void DecideOpenCams(FrameClass frame)
        {
            if (frame.vCount <= 0) return;
            this.AddOpenCamToList(frame);
            if (frame.CamMode != Veltetec.oComponent.SplitMode.OneWindow)
            {
                if (frame.openCams.Count == 1 && frame.vCount > 1)
                {
                    //左侧UVC下拉设备未指向打开设备
                    frame.SelectedCam = null;
                    AddOpenCamToList(frame);
                }
            }
        }
        /// <summary>
        /// Gets the next candidate from `DecideOpenCam`. It then either appends the candidate to
        /// `openCams` or swaps it in for the selected camera, marks it Open, and sets up language
        /// and font on first use. If the candidate is not Open afterwards, error messages are shown
        /// and the old camera is put back.
        /// </summary>
        private void AddOpenCamToList(FrameClass frame)
        {
            //从列表中取将要打开的相机和关闭的相机(先取待打开相机)
            CamUi suChoseCam = null;
            CamUi closeCam = null;
            suChoseCam = DecideOpenCam(frame);
            if (suChoseCam == null)
                return;
            if (suChoseCam.IsDevice("wireless", "cam"))//wireless
            {
                // A wireless candidate is opened only when `IsTrySelsetDev` is set. Otherwise the
                // device combo box is reset to the current camera, with the handler detached so
                // `ChooseCams` does not run again, and nothing opens.
                if (!this.frame.IsTrySelsetDev)
                {
                    frame.camUiCtl.cbUvcEnum.SelectionChangeCommitted -= new System.EventHandler(cbUvcEnum_SelectionChangeCommitted);
                    frame.camUiCtl.cbUvcEnum.SelectedItem = frame.SelectedCam;
                    frame.camUiCtl.cbUvcEnum.SelectionChangeCommitted += new System.EventHandler(cbUvcEnum_SelectionChangeCommitted);
                    return;
                }
                else
                {
                    suChoseCam.WifiKey = this.selectWifiMac;
                }
            }
            //只有当相机没有被打开时才需要打开
            if (!suChoseCam.IsDevice("wireless", "cam"))
            {
                // For wired cameras, the selected camera is the one to replace; choosing it again
                // returns without changes.
                closeCam = frame.SelectedCam;
                if (suChoseCam.Equals(closeCam)) return;
            }
            //准备替换相机列表中的待关闭相机以确保RefreshSelectedCamUi更新正确
            bool bremoveCloseCam = frame.openCams.Contains(suChoseCam);
            // A candidate already in the list is closed and removed first, so the add or replace
            // below leaves it in the list once.
            if (bremoveCloseCam)
            {
                suChoseCam.OpenStatus = OpenStatus.Close;
                frame.openCams.Remove(suChoseCam);
            }
            //将带打开相机加入当前相机列表
            if (null == closeCam)
            {
                //当前列表为空，直接加入
                frame.openCams.Add(suChoseCam);
            }
            else
            {
                // The replaced camera is marked Closed, and `Replace` swaps it for the candidate
                // in `openCams`.
                closeCam.OpenStatus = OpenStatus.Close;
                frame.openCams.Replace(closeCam, suChoseCam);
            }
            if (suChoseCam.IsDevice("wireless", "cam"))
            {
                suChoseCam.WifiKey = this.selectWifiMac;
            }
            suChoseCam.OpenStatus = OpenStatus.Open;
            // 配置文件的语言处理
            if (frame.LangFileName == null || frame.LangFileName == "")
            {
                switch (oLang.oReadStringFromIni(frame.AppProductName, "Language", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini"))
                {
                    case "0x0404.ini":  // 繁體中文

                        frame.CurFont = new Font("黑体", this.Font.Size, this.Font.Style);
                        break;

                    case "0x0411.ini":  // 日本語
                        frame.CurFont = new Font("ms gothic", this.Font.Size, this.Font.Style);
                        break;

                    case "0x0804.ini":  // 简体中文
                        frame.CurFont = new Font("宋体", MainForm.setFontSize, this.Font.Style);
                        break;

                    case "0x0409.ini":  // 英語(美國)
                        frame.CurFont = new Font("Arial",
                                MainForm.setFontSize,
                                 this.Font.Style);
                        break;

                    case "99999":
                        oLang.WritePrivateProfileString(
                            this.Text,
                            "Language",
                            string.Format("0x{0:x4}.ini", CultureInfo.CurrentUICulture.LCID),
                            Path.Combine(AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\", this.Text + ".ini"));
                        frame.CurFont = SystemFonts.DefaultFont;
                        break;

                    default:  
                        frame.LangFileName = "0x0409.ini";
                        oLang.WritePrivateProfileString(
                            frame.AppProductName,
                            "Language",
                            "0x0409.ini",
                            Path.Combine(AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\", frame.AppProductName + ".ini"));
                        frame.CurFont = new Font("Arial",
                                        MainForm.setFontSize,
                                         this.Font.Style);
                        break;
                }
                // 如果缺少语言infor ,设置为默认语言
                switch (oLang.oReadStringFromIni(frame.AppProductName, "Language", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini"))
                {
                    case "0x0404.ini":  // 繁體中文
                    case "0x0411.ini":  // 日本語
                    case "0x0804.ini":  // 简体中文
                    case "0x0409.ini":  // 英語(美國)
                        break;
                    default:
                        frame.LangFileName = "0x0409.ini";
                        oLang.WritePrivateProfileString(
                            frame.AppProductName,
                            "Language",
                            "0x0409.ini",
                           Path.Combine(AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\", frame.AppProductName + ".ini"));
                        frame.CurFont = new Font("Arial",
                                        MainForm.setFontSize,
                                         this.Font.Style);
                        break;
                }
                // Loads UI text from `setting\Lang\` under the startup path, using the Language
                // read from `<Text>.ini` and the chosen font; the result becomes `LangFileName`.
                frame.LangFileName = oLang.oInitUILang(
                        Path.Combine(System.Windows.Forms.Application.StartupPath + "\\setting\\", "Lang\\"),
                        oLang.oReadStringFromIni(
                        this.Text,
                        "Language",
                        AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.Text + ".ini"),
                        this,
                        frame.CurFont
                        );
            }
            // On failure, the open-failure flag is set, message 50 is shown (plus 51 for the
            // wireless device), and the replaced camera is swapped back in.
            if (suChoseCam.OpenStatus != OpenStatus.Open)
            {
                frame.IsWindowNoShowOpenFail = true;
                this.MsgFromIni2(50);//Vedio frame show error;
                if (suChoseCam.SpecifiedName == "Wireless Device")
                {
                    this.MsgFromIni2(51);
                }
                frame.openCams.Replace(suChoseCam, closeCam);
            }
            
        }
        /// <summary>
        /// Checks in order of priority and skips cameras that are already open. First comes the
        /// camera at the last removed device path, which is cleared once matched so it is reused
        /// only once. Next comes the default camera path, then the first camera whose driver is
        /// supported. Returns null when none is left.
        /// </summary>
        private CamUi DecideOpenCam(FrameClass frame)
        {
            foreach (CamUi camUi in frame.listCams)
            {
                if (camUi.OpenStatus == OpenStatus.Open) continue;
                if (camUi.IsDevice(frame.RemovedCamDevicePath))//DevicePath
                {
                    frame.RemovedCamDevicePath = null;
                    return camUi;
                }
            }
            foreach (CamUi camUi in frame.listCams)
            {
                if (camUi.OpenStatus == OpenStatus.Open) continue;
                if (camUi.IsDevice(frame.DefaultCam1Path)) return camUi;
            }
            foreach (CamUi camUi in frame.listCams)
            {
                if (camUi.OpenStatus == OpenStatus.Open) continue;
                if (camUi.IsDriverSupported) return camUi;
            }
            return null;
        }
        /// <summary>
        /// Clears `SelectedCam` first so no stale camera remains when nothing matches. A camera is
        /// chosen when its `PreRegion` equals the selected rectangle. In single-window mode with
        /// rectangle index 1, every camera is assigned without a break, so the last one in the list
        /// is selected.
        /// </summary>
        private void OnRefreshSelectedCamUI(FrameClass frame)//当鼠标指向界面上单个区域的时候，会触发该事件
        {
            if (frame.openCams == null) return;
            int numSelectedRectIndex = frame.openCams.SelectedRectIndex;
            if (numSelectedRectIndex < 0) return;
            //当由于没有查找到任何相机而选择屏幕上面的一个活动区域时，
            //RefreshSelectedCamUi将执行相关调节。 从而丢弃现有的选择，以确保下面的foreach总是设置所需的SelectedCam。
            frame.SelectedCam = null;
            foreach (CamUi camUi in frame.openCams)
            {
                //当由于SplitMode为0个良好划分的窗口（单窗口）而选择屏幕上面的一个活动区域时，请执行项目1的类似操作。
                if ((frame.CamMode == Veltetec.oComponent.SplitMode.OneWindow) && (frame.openCams.SelectedRectIndex == 1))
                {
                    frame.SelectedCam = camUi;
                }
                else
                if (frame.openCams.Rectangles[numSelectedRectIndex].Equals(camUi.PreRegion))
                {
                    frame.SelectedCam = camUi;
                    break;
                }
            }
            RefreshSelectedCamUi(frame);
        }
        /// <summary>
        /// The device combo box is always synced. Resolution lists are refreshed only for an open
        /// camera that is stopped. The snap file type and property settings are refreshed for any
        /// selected camera.
        /// </summary>
        private void RefreshSelectedCamUi(FrameClass frame)
        {
            RefreshComboxSelectedDevice(frame);
            CamUi camUi = frame.SelectedCam;
            if (camUi == null) return;
            if ((camUi.OpenStatus == OpenStatus.Open) && (camUi.VideoStatus == VideoStatus.Stoping))
            {
                this.RefreshPreviewRes(camUi);
                this.RefreshSnapRes(camUi);
            }
            this.RefreshSnapFileType(camUi);
            this.RefreshPropSetting(camUi);
        }
        /// <summary>
        /// With the handler detached, setting the selection here does not call `ChooseCams` and
        /// reopen cameras.
        /// </summary>
        private void RefreshComboxSelectedDevice(FrameClass frame)
        {
            frame.camUiCtl.cbUvcEnum.SelectionChangeCommitted -= new System.EventHandler(cbUvcEnum_SelectionChangeCommitted);
            frame.camUiCtl.cbUvcEnum.SelectedItem = frame.SelectedCam;
            frame.camUiCtl.cbUvcEnum.SelectionChangeCommitted += new System.EventHandler(cbUvcEnum_SelectionChangeCommitted);
        }
        private void RefreshPreviewRes(CamUi camUi) //刷新主菜单视频管理功能栏下拉视频分;
        {
            // Fills the resolution combo box on the video parameter panel; null is passed for the
            // format combo box.
            ComboBox cbRes = this.videoParam.CbPreviewRes;
            cbRes.SelectedIndexChanged -= new System.EventHandler(this.CbPreviewRes_SelectedIndexChanged);
            camUi.EnumPreviewMediaTypeToComBox(null, cbRes);
            cbRes.SelectedIndexChanged += new System.EventHandler(this.CbPreviewRes_SelectedIndexChanged);
        }
        /// <summary>
        /// Compares how far the size is from 16:9 and from 4:3 using cross products. 1920×1080
        /// gives 0 against 1440, so it counts as 16:9. 1024×768 gives 3072 against 0, so it counts
        /// as 4:3. Ties return false.
        /// </summary>
        private bool Is16Ratio9(string res) //查看该对象是否为16：9的显示屏与视频管理页面功能栏预览
        {
            int width = 0; int height = 0;
            ReadResToInt(res, ref width, ref height);
            if ((Math.Abs(width * 9 - height * 16))
                < (Math.Abs(width * 3 - height * 4))) return true;
            else return false;
        }
        private void SetCbSelsetDiaoDinItems(string size)//-设置选择与空中悬挂物体方位角，无界面中写为调定功能
        {
            this.Docmeasure.cbSelsetDiaoDin.Items.Clear();
            string strDemarcate = this.wnds.KoWindows[0].KoGetDemarcate();
            if (strDemarcate != "")
            {
                string[] value = strDemarcate.Split('\n');
                string[] curSize = value[0].Split(',');
                for (int i = 1; i < value.Length - 1; i++)
                {
                    string[] sp_value = value[i].Split(',');
                    string demarcateName = sp_value[0];
                    string measureType = sp_value[1];
                    string strLength = StringToFloat(sp_value[2]).ToString();
                    string unit = sp_value[3];
                    string unitType = sp_value[4];
                    string strDemarcateWidth = sp_value[6];
                    string strDemarcateHeight = sp_value[7];
                    // `int.Parse` throws on a non-numeric unit code. Codes 0 to 5 map to unit
                    // names; other codes keep the raw field text.
                    switch (int.Parse(sp_value[4]))
                    {
                        case 0:
                            unitType = "μm";
                            break;

                        case 1:
                            unitType = "mm";
                            break;

                        case 2:
                            unitType = "cm";
                            break;

                        case 3:
                            unitType = "inch";
                            break;

                        case 4:
                            unitType = "mil";
                            break;

                        case 5:
                            unitType = "thou";
                            break;
                    }
                    string measureName = sp_value[5];
                    string strFuseValue = sp_value[8];
                    object[] items = new object[9];
                    items[0] = demarcateName;
                    items[1] = measureName;
                    items[2] = strLength;
                    items[3] = measureType;
                    items[4] = unitType;
                    items[7] = strFuseValue;
                    items[8] = unit;
                    bool IsAdd = false;
                    for (int j = 0; j < this.Docmeasure.cbSelsetDiaoDin.Items.Count; j++)
                    {
                        // An existing item's text before '_' is compared with the record's name,
                        // and a match skips the record.
                        string[] sp_values = this.Docmeasure.cbSelsetDiaoDin.Items[j].ToString().Split('_');
                        if (sp_values[0].ToString() == demarcateName.ToString())
                        {
                            IsAdd = true;
                            break;
                        }
                    }
                    if (IsAdd) continue;
                    if (selectedCam != null)
                    {
                        // The record is skipped unless its trimmed width and height strings equal
                        // the selected camera's preview size. With no camera, the selected player
                        // window's size is used instead.
                        if (selectedCam.PreviewResolution.Width.ToString() != strDemarcateWidth.Trim()
                             || selectedCam.PreviewResolution.Height.ToString().Trim() != strDemarcateHeight.Trim()) continue;
                    }
                    else
                    {
                        hw player = hw_Players[wnds.SelectedWindowIndex];
                        string res = string.Format("{0}x{1}", player.nwidth, player.nheight);
                        if (player.nwidth.ToString() != strDemarcateWidth.Trim() ||
                        player.nheight.ToString().Trim() != strDemarcateHeight.Trim()) continue;
                    }
                    this.Docmeasure.cbSelsetDiaoDin.Items.Add(i.ToString() + "_" + measureName.ToString());
                    // Setting index 0 after every add leaves the first added entry selected.
                    if (this.Docmeasure.cbSelsetDiaoDin.Items.Count > 0)
                    {
                        this.Docmeasure.cbSelsetDiaoDin.SelectedIndex = 0;
                    }
                }
            }
        }
    }
}
