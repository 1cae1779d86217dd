/*
 * Reacts to events from WifiCam senders and binds each connected wireless camera either to one
 * tile of a nine-window preview grid or to the single main preview panel. The display-status
 * handler is the main entry point. In auto-connect mode it opens the camera at full size in the
 * main panel and starts the LED, parameter and key polling threads. Otherwise it reads the grid
 * slot from the option form's radio buttons, records the device name in the product ini file and
 * calls wifi_WifiCamConnected, which fills SaveWificam and that slot's MAC field and starts
 * preview in the slot's player. The handlers share frame.SelectedCam, wnds.SelectedWindowIndex,
 * both device combo boxes and the thread fields, while the rest of the code stops cameras, resizes
 * the floating menu, swaps hover icons and pings a camera address.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Veltetec.oComponent;
using Veltetec.oTool;
using System.Net.NetworkInformation;
namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Clips the form to an ellipse 139 wide by 138 high whose bounding box starts at (5,5), so
        /// the window shows as a round shape; the region is rebuilt on every paint.
        /// </summary>
        void KoPaVideoFormMenu_Paint(object sender, PaintEventArgs e)
        {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            path.AddEllipse(5, 5, 139, 138);
            this.Region = new System.Drawing.Region(path);
        }
        #region

        /// <summary>
        /// 关闭工具栏右键菜单
        /// </summary>
        private void mnbtMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {

            // Closing the toolbar context menu puts the floating FormMenu back on top; the two
            // checks skip this when that menu was never created or has already been closed.
            if (this.FormMenu != null)
            {
                if (!this.FormMenu.IsDisposed)
                {
                    this.FormMenu.TopMost = true;
                }
            }
        }
        #endregion
        /// <summary>
        /// 修改热点wifi名称
        /// </summary>

        private void FormMenumnbtModifyWifiName_Click(object sender, EventArgs e)
        {
            // Keeps at most one rename dialog: a new form is built, initialised and shown only
            // when none exists or the previous one was disposed, so clicking while one is open
            // does nothing.
            if ((modifyWifiNameform == null) || (modifyWifiNameform.IsDisposed))
            {
                modifyWifiNameform = new ModifyWifiNameForm();
                ModifyWifiNameFormInit();
                modifyWifiNameform.Show();
            }
        }

        /// <summary>
        /// 连接wifi相机之前先把上次连接的断开
        /// </summary>
        private void wifi_WifiCamConnectedToDeleted(object sender, EventArgs e)
        {

            // Events whose sender is not a WifiCam are ignored.
            WifiCam wifi = sender as WifiCam;
            if (wifi == null)
                return;
            // The checkbox is cleared only when a camera is selected and it is previewing or
            // displaying; a null SelectedCam or any other status leaves it as it is.
            if (this.frame.SelectedCam != null)
            {
                if (this.frame.SelectedCam.VideoStatus == VideoStatus.Previewing || this.frame.SelectedCam.VideoStatus == VideoStatus.Dispalying)
                {
                    //添加按钮断开
                    this.videoParam.CkWirlessCam.Checked = false;
                }

            }
        }
        /// <summary>
        /// 开始连接wifi相机
        /// </summary>
        private void wifi_WifiCamConnectedBefore(object sender, EventArgs e)
        {
            WifiCam wifi = sender as WifiCam;
            if (wifi == null)
                return;
            // Unlike the handler above, this clears the checkbox whatever the current camera's
            // state is.
            this.videoParam.CkWirlessCam.Checked = false;
        }
        /// <summary>
        /// Builds a CamUi over the device pointer of mListCamsInfo[index]. An index of -1 or an
        /// empty list leaves newCam null, and a non-negative index must be below the list count.
        /// The result replaces frame.SelectedCam only when WifiMode is "0"; in any other mode
        /// newCam changes and the selected camera stays.
        /// </summary>
        public void RefreshSelectedCam(int index)
        {
            newCam = null;
            if (index > -1 && this.mListCamsInfo.Count > 0)
            {
                newCam = new CamUi(this.mListCamsInfo[index].DevPtr);
            }
            if (this.frame.WifiMode == "0")
            {
                this.frame.SelectedCam = newCam;
            }
        }
        /// <summary>
        /// Same lookup as RefreshSelectedCam, but the result always replaces frame.SelectedCam, so
        /// an index of -1 or an empty list clears the selection.
        /// </summary>
        public void RefreshNewApcWifiSelectedCam(int index)
        {
            newApcWifiCam = null;
            if (index > -1 && this.mListCamsInfo.Count > 0)
            {
                newApcWifiCam = new CamUi(this.mListCamsInfo[index].DevPtr);
            }
            this.frame.SelectedCam = newApcWifiCam;

        }
        /// <summary>
        /// Sets the grid window index from the checked radio button in the option form, but only
        /// when that form exists, is not disposed and is visible; otherwise the index keeps its
        /// previous value.
        /// </summary>
        public void SetScreenNO()
        {
            if (this.wifioptionform != null)
            {
                if (!this.wifioptionform.IsDisposed)
                {
                    if (this.wifioptionform.Visible)
                    {
                        // Every button is visited, so if several were checked the last one in
                        // Controls order would win; with none checked the index is unchanged.
                        foreach (RadioButton rb in this.wifioptionform.choseScreenNoFlp.Controls)
                        {
                            if (rb.Checked)
                            {

                                // Digits are tested from 0 upward and the first match wins: a name
                                // containing "3" gives window 3, while a name containing both "1"
                                // and "0" gives 0. A name with no digit from 0 to 8 changes
                                // nothing.
                                if (rb.Name.Contains("0"))
                                    this.wnds.SelectedWindowIndex = 0;
                                else if (rb.Name.Contains("1"))
                                    this.wnds.SelectedWindowIndex = 1;
                                else if (rb.Name.Contains("2"))
                                    this.wnds.SelectedWindowIndex = 2;
                                else if (rb.Name.Contains("3"))
                                    this.wnds.SelectedWindowIndex = 3;
                                else if (rb.Name.Contains("4"))
                                    this.wnds.SelectedWindowIndex = 4;
                                else if (rb.Name.Contains("5"))
                                    this.wnds.SelectedWindowIndex = 5;
                                else if (rb.Name.Contains("6"))
                                    this.wnds.SelectedWindowIndex = 6;
                                else if (rb.Name.Contains("7"))
                                    this.wnds.SelectedWindowIndex = 7;
                                else if (rb.Name.Contains("8"))
                                    this.wnds.SelectedWindowIndex = 8;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// wifi相机连接成功响应
        /// </summary>
        #region
        private void wifi_WifiCamConnected(object sender, EventArgs e)
        {
            WifiCam wifi = sender as WifiCam;
            if (wifi == null)
                return;
            // Called before any binding, so it runs even when the window index matches none of the
            // branches below.
            this.WifiSelectCamVisFalse();

            string deviceName = "";
            int index = -1;

            // Grid window n (0 to 8) is bound to the device named "veltetec wireless camera n+1".
            // Its MAC is kept in noNMac and its camera object in SaveWificam[n]. Example: window 2
            // uses "veltetec wireless camera 3", no2Mac and SaveWificam[2].
            if (this.wnds.SelectedWindowIndex == 0)
            {
                // Selecting the slot's device name moves AllVideolistCombox.SelectedIndex, and the
                // next call builds the camera from that index and makes it the selected camera.
                deviceName = "veltetec wireless camera 1";
                this.AllVideolistCombox.SelectedItem = deviceName;
                RefreshNewApcWifiSelectedCam(this.AllVideolistCombox.SelectedIndex);
                no0Mac = wifi.Mac.ToString();
                SaveWificam[0] = this.frame.SelectedCam;

            }
            else if (this.wnds.SelectedWindowIndex == 1)
            {
                deviceName = "veltetec wireless camera 2";
                this.AllVideolistCombox.SelectedItem = deviceName;
                RefreshNewApcWifiSelectedCam(this.AllVideolistCombox.SelectedIndex);
                no1Mac = wifi.Mac.ToString();
                SaveWificam[1] = this.frame.SelectedCam;
            }
            else if (this.wnds.SelectedWindowIndex == 2)
            {
                deviceName = "veltetec wireless camera 3";
                this.AllVideolistCombox.SelectedItem = deviceName;
                RefreshNewApcWifiSelectedCam(this.AllVideolistCombox.SelectedIndex);
                no2Mac = wifi.Mac.ToString();
                SaveWificam[2] = this.frame.SelectedCam;
            }
            else if (this.wnds.SelectedWindowIndex == 3)
            {
                deviceName = "veltetec wireless camera 4";
                this.AllVideolistCombox.SelectedItem = deviceName;
                RefreshNewApcWifiSelectedCam(this.AllVideolistCombox.SelectedIndex);
                no3Mac = wifi.Mac.ToString();
                SaveWificam[3] = this.frame.SelectedCam;
            }
            else if (this.wnds.SelectedWindowIndex == 4)
            {
                deviceName = "veltetec wireless camera 5";
                this.AllVideolistCombox.SelectedItem = deviceName;
                RefreshNewApcWifiSelectedCam(this.AllVideolistCombox.SelectedIndex);
                no4Mac = wifi.Mac.ToString();
                SaveWificam[4] = this.frame.SelectedCam;
            }
            else if (this.wnds.SelectedWindowIndex == 5)
            {
                deviceName = "veltetec wireless camera 6";
                this.AllVideolistCombox.SelectedItem = deviceName;
                RefreshNewApcWifiSelectedCam(this.AllVideolistCombox.SelectedIndex);
                no5Mac = wifi.Mac.ToString();
                SaveWificam[5] = this.frame.SelectedCam;
            }
            else if (this.wnds.SelectedWindowIndex == 6)
            {
                deviceName = "veltetec wireless camera 7";
                this.AllVideolistCombox.SelectedItem = deviceName;
                RefreshNewApcWifiSelectedCam(this.AllVideolistCombox.SelectedIndex);
                no6Mac = wifi.Mac.ToString();
                SaveWificam[6] = this.frame.SelectedCam;
            }
            else if (this.wnds.SelectedWindowIndex == 7)
            {
                deviceName = "veltetec wireless camera 8";
                this.AllVideolistCombox.SelectedItem = deviceName;
                RefreshNewApcWifiSelectedCam(this.AllVideolistCombox.SelectedIndex);
                no7Mac = wifi.Mac.ToString();
                SaveWificam[7] = this.frame.SelectedCam;
            }
            else if (this.wnds.SelectedWindowIndex == 8)
            {
                deviceName = "veltetec wireless camera 9";
                this.AllVideolistCombox.SelectedItem = deviceName;
                RefreshNewApcWifiSelectedCam(this.AllVideolistCombox.SelectedIndex);
                no8Mac = wifi.Mac.ToString();
                SaveWificam[8] = this.frame.SelectedCam;
            }
            // Red text marks the combo box as holding a connected wireless camera.
            this.AllVideolistCombox.ForeColor = Color.Red;
            System.Threading.Thread.Sleep(200);
            this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Visible = true;
            // Copies the all-devices index into cbVideoDevice so both boxes agree.
            // RefreshSelectedCam then rebuilds the camera, which replaces SelectedCam only in
            // WifiMode "0"; in other modes the camera from the slot branch stays selected.
            index = this.cbVideoDevice.SelectedIndex = this.AllVideolistCombox.SelectedIndex; //保持设备选择框和所有设备选择框准备一致
            RefreshSelectedCam(index);
            CamUi rewifi = this.frame.SelectedCam; //是确保初始选择设备框的设备已经被选择，因为没有选择的也会返回设备对象，所以这里需要判断
            // Stops here when no device matched, before any property is written through
            // SelectedCam.
            if (rewifi == null)
                return;
            if (rewifi != null)
            {
                // A chained assignment: the sender's MAC goes to both selectWifiMac and the
                // camera's WifiKey, and the SSID and IP are copied alongside.
                rewifi.WifiKey = this.selectWifiMac = wifi.Mac;
                this.frame.SelectedCam.WifiSSID = wifi.SSID;
                this.frame.SelectedCam.WifiIP = wifi.Ip;
            }
            if (frame.SelectedCam.IsDevice("wireless", "cam"))
            {
                frame.SelectedCam.WifiKey = this.selectWifiMac;
                this.frame.SelectedCam.WifiSSID = wifi.SSID;
                this.frame.SelectedCam.WifiIP = wifi.Ip;
            }
            // The camera is opened before the format and resolution are set. Grid tiles use
            // 640×480 MJPG, while the auto-connect path uses 2592×1944.
            frame.SelectedCam.OpenStatus = OpenStatus.Open;
            frame.SelectedCam.PreviewFormat = "MJPG";
            Thread.Sleep(50);
            frame.SelectedCam.PreviewRes = "640×480";
            frame.SelectedCam.HwndUserMsg = this.frame.UserMsgWnd;
            // The handle and client rectangle of the slot's player make the preview draw inside
            // that grid tile.
            frame.SelectedCam.HwndParent = this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Handle;
            frame.SelectedCam.PreRegion = this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].ClientRectangle;
            frame.SelectedCam.WndMode = this.frame.SelectedCam.WndMode;
            frame.SelectedCam.PreGraphType = PreGraphType.Test;
            frame.SelectedCam.ExternalPipeFunction = ExternalPipeFunction.None;
            frame.SelectedCam.HardwareFunction = HardwareFunction.None;
            frame.SelectedCam.CursorFunction = CursorFunction.Hand;
            frame.SelectedCam.HwndUserMsg = this.frame.UserMsgWnd;
            frame.SelectedCam.HwndParent = this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Handle;
            frame.SelectedCam.PreRegion = this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].ClientRectangle;
            frame.SelectedCam.WndMode = this.frame.SelectedCam.WndMode;
            frame.SelectedCam.HwndParent = this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Handle;
            // Single-threaded preview with FitSize scaling, so the 640×480 image is scaled to the
            // tile's size.
            frame.SelectedCam.MultiThreadPreview = false;
            frame.SelectedCam.WndMode = ZoomMode.FitSize;
            // The status becomes Previewing only after the target window, format and functions are
            // all assigned.
            frame.SelectedCam.VideoStatus = VideoStatus.Previewing;
            this.Refresh();
            // Focus runs on a background thread so the UI handler returns at once, and
            // IsBackground means the thread does not keep the process alive on exit.
            oThread = new System.Threading.Thread(ApcTraF);
            oThread.IsBackground = true;
            oThread.Start(); //开启对焦线程
            // Stores the configured camera in the slot that ApcTraF reads.
            SaveWificam[this.wnds.SelectedWindowIndex] = frame.SelectedCam;
        }
        //主界面对焦线程
        void ApcTraF()
        {
            // Reads the slot for whichever window is selected when the thread runs. It sets
            // Focus.Flag to 1, waits 3000 ms and then sets it to 2.
            CamUi rewifi = SaveWificam[this.wnds.SelectedWindowIndex];
            rewifi.Focus.Flag = 1;
            System.Threading.Thread.Sleep(3000);
            rewifi.Focus.Flag = 2;
        }
        #endregion
        #region
        /// <summary>
        /// 初始化设备列表及设备
        /// </summary>
        #region
        private void OpenCam(CamUi cam)
        {

            // Returns at once for a null camera or one already open.
            if (cam == null)
                return;
            if (cam.OpenStatus == OpenStatus.Open)
                return;
            // Up to four attempts in all: after the first assignment, each failed check waits one
            // second and tries again, adding up to about 3 s of delay. RefreshPropSetting runs
            // whether or not the camera ended up open.
            cam.OpenStatus = OpenStatus.Open;
            if (!(cam.OpenStatus == OpenStatus.Open))
            {
                DelaySeconds(1);
                cam.OpenStatus = OpenStatus.Open;
            }
            if (!(cam.OpenStatus == OpenStatus.Open))
            {
                DelaySeconds(1);
                cam.OpenStatus = OpenStatus.Open;
            }
            if (!(cam.OpenStatus == OpenStatus.Open))
            {
                DelaySeconds(1);
                cam.OpenStatus = OpenStatus.Open;
            }

            this.RefreshPropSetting(cam);
        }
        #endregion
        /// <summary>
        /// wifi相机连接方式显示
        /// </summary>
        #region
        private void wifi_WifiCamDispalyedStatusChanged(object sender, EventArgs e)
        {

            WifiCam wifi = sender as WifiCam;
            if (wifi == null)
                return;


            // Two modes. In auto-connect mode the flag is cleared at once, so this branch runs
            // once each time the flag is set; otherwise the camera is bound to a grid slot.
            if (AppSetZentatoId.Variables.IsAutoConnetWifiCam == true)
            {
                AppSetZentatoId.Variables.IsAutoConnetWifiCam = false;
                WifiCam wific = sender as WifiCam;
                if (wific == null)
                    return;

                // The auto-connected camera uses the tenth device name, but its MAC is stored in
                // no0Mac, the same field grid slot 0 uses.
                string deviceName = "veltetec wireless camera 10";
                this.AllVideolistCombox.SelectedItem = deviceName;
                no0Mac = wific.Mac.ToString();
                int index = -1;
                this.cbVideoDevice.SelectedIndex = index = this.AllVideolistCombox.SelectedIndex; //保持设备选择框和所有设备选择框准备一致
                RefreshSelectedCam(index);
                // Takes newCam directly whatever the WifiMode is, whereas RefreshSelectedCam only
                // assigns it in mode "0".
                CamUi rewifi = this.frame.SelectedCam = this.newCam; //是确保初始选择设备框的设备已经被选择，因为没有选择的也会返回设备对象，所以这里需要判断
                if (rewifi == null)
                    return;
                if (rewifi != null)
                {
                    rewifi.WifiKey = this.selectWifiMac = wific.Mac;
                    this.frame.SelectedCam.WifiSSID = wific.SSID;
                    this.frame.SelectedCam.WifiIP = wific.Ip;
                }
                if (frame.SelectedCam.IsDevice("wireless", "cam"))
                {
                    frame.SelectedCam.WifiKey = this.selectWifiMac;
                    this.frame.SelectedCam.WifiSSID = wific.SSID;
                    this.frame.SelectedCam.WifiIP = wific.Ip;
                }
                frame.SelectedCam.OpenStatus = OpenStatus.Open;

                frame.SelectedCam.PreviewFormat = "MJPG";
                Thread.Sleep(50);
                // Full 2592×1944 resolution, with equipment mark, window zoom, sound capture,
                // focus and white balance enabled, unlike the grid path where they are None.
                frame.SelectedCam.PreviewRes = "2592×1944";
                frame.SelectedCam.PreGraphType = PreGraphType.Test;
                frame.SelectedCam.ExternalPipeFunction = ExternalPipeFunction.None;
                frame.SelectedCam.HardwareFunction = HardwareFunction.EquipmentMark | HardwareFunction.WindowZoom | HardwareFunction.CaptureSound | HardwareFunction.Focus | HardwareFunction.WhiteBalance;
                frame.SelectedCam.CursorFunction = CursorFunction.Hand;
                // The preview targets the openCams control placed in spEx3.Panel1, shown at actual
                // size rather than fitted.
                this.frame.openCams.Parent = this.spEx3.Panel1;
                frame.SelectedCam.HwndUserMsg = this.frame.UserMsgWnd;
                frame.SelectedCam.HwndParent = this.frame.openCams.Handle;
                frame.SelectedCam.PreRegion = this.frame.openCams.ClientRectangle;
                frame.SelectedCam.WndMode = ZoomMode.Actual;
                frame.SelectedCam.VideoStatus = VideoStatus.Previewing;


                // Replaces the first entry in openCams, or adds it when the list is empty, so the
                // list always holds this camera at index 0.
                if (this.frame.openCams.Count > 0)
                    this.frame.openCams[0] = this.frame.SelectedCam;
                else
                    this.frame.openCams.Add(this.frame.SelectedCam);
                this.frame.openCams.Parent = this.spEx3.Panel1;
                frame.SelectedCam.HwndUserMsg = this.frame.UserMsgWnd;
                frame.SelectedCam.HwndParent = this.frame.openCams.Handle;
                frame.SelectedCam.PreRegion = this.frame.openCams.ClientRectangle;
                frame.SelectedCam.WndMode = ZoomMode.Actual;

                this.RefreshPropSetting(this.frame.SelectedCam);
                // Hides the colour-curve controls for this camera.
                this.videoParam.CktextCorler.Visible = this.videoParam.TzColorCurves.Visible = this.videoParam.LbtzColorCurves.Visible = false;
                this.RefreshPreviewRes(this.frame.SelectedCam);
                this.RefreshSnapFileType(this.frame.SelectedCam);
                


                this.frame.SelectedCam.VideoStatus = VideoStatus.Previewing;
                // The camera connected in this mode becomes TeacherWifiCam.
                this.TeacherWifiCam = this.frame.SelectedCam;


                // Hides the option form if it is still open.
                if (this.wifioptionform != null)
                    if (!this.wifioptionform.IsDisposed)
                        this.wifioptionform.Visible = false;
                if (this.frame.SelectedCam.IsDevice("wireless", "cam"))
                {
                    // The camera's IP is saved to ConnectedWifi_Ip before the check thread starts.
                    // That thread gets 500 ms before it is aborted, and IsWifiMsgChcekOK then
                    // decides whether the LED controls appear.
                    this.ConnectedWifi_Ip = this.frame.SelectedCam.WifiIP.ToString();
                    oThread = new System.Threading.Thread(Tread_WifiMsgChcek);
                    oThread.IsBackground = true;
                    oThread.Start();
                    Thread.Sleep(500);
                    oThread.Abort();
                    // On a positive check, the LED timer thread replaces oThread and the LED
                    // slider gets a range of 0 to 4.
                    if (this.IsWifiMsgChcekOK == true)
                    {
                        //启动教师机线程
                        if (oThread != null)
                        {
                            oThread.Abort();
                        }
                        oThread = new System.Threading.Thread(WifiLedTimer_Chcek);
                        oThread.IsBackground = true;
                        oThread.Start();
                        this.videoParam.TeLed.Visible = this.videoParam.CkLed.Visible = true;
                        // Each handler is removed before it is added, so repeated connections
                        // leave exactly one subscription per event.
                        this.videoParam.TeLed.TrackValueChaned -= new EventHandler(TeLed_ValueChaned);
                        this.videoParam.TeLed.Max = 4;
                        this.videoParam.TeLed.Min = 0;
                        this.videoParam.TeLed.TrackValueChaned += new EventHandler(TeLed_ValueChaned);
                        this.videoParam.TeLed.MouseUp -= new MouseEventHandler(TeLed_MouseUp);
                        this.videoParam.TeLed.MouseUp += new MouseEventHandler(TeLed_MouseUp);
                        this.videoParam.CkLed.CheckedChanged -= new EventHandler(CkLed_CheckedChanged);
                        this.videoParam.CkLed.CheckedChanged += new EventHandler(CkLed_CheckedChanged);
                        // The lower toolbar shows the camera's current LED value, and its add and
                        // subtract buttons are wired the same remove-then-add way.
                        this.theLowerToolbar.LedUser1.Ledtxt.Text = this.frame.SelectedCam.LedValue.Val.ToString();
                        this.theLowerToolbar.LedUser1.BtLedAdd.Click -= new System.EventHandler(this.BtLedAdd_Click);
                        this.theLowerToolbar.LedUser1.BtLedAdd.Click += new System.EventHandler(this.BtLedAdd_Click);
                        this.theLowerToolbar.LedUser1.BtLedLoss.Click -= new System.EventHandler(this.BtLedLoss_Click);
                        this.theLowerToolbar.LedUser1.BtLedLoss.Click += new System.EventHandler(this.BtLedLoss_Click);
                        // The lower-toolbar LED control is visible only when the app started in
                        // Booth mode.
                        if (!(frame.StartMode==StartMode.Booth))
                        {
                            this.theLowerToolbar.LedUser1.Visible = false;
                        }
                        else
                        {
                            this.theLowerToolbar.LedUser1.Visible = true;
                        }
                    }
                    else { this.videoParam.TeLed.Visible = this.videoParam.CkLed.Visible = false; }

                    // Sets the zoom slider's upper bound to 200 for the wireless camera.
                    this.theLowerToolbar.KoPaVideoTeZoom.Max = 200;
                    // Any previous parameter thread is aborted before a new one starts, so one of
                    // each polling thread is active; the key-check thread is handled the same way.
                    if (WifiCamVideoPrmoThread != null)
                    {
                        WifiCamVideoPrmoThread.Abort();
                    }
                    this.WifiCamVideoPrmoThread = new Thread(WifiRefreshVideoParam);
                    this.WifiCamVideoPrmoThread.IsBackground = true;
                    this.WifiCamVideoPrmoThread.Start();
                    if (this.KeyCheckoThread != null)
                    {
                        this.KeyCheckoThread.Abort();
                    }
                    this.KeyCheckoThread = new Thread(WifiKeyCheck);
                    this.KeyCheckoThread.IsBackground = true;
                    this.KeyCheckoThread.Start();
                }
            }
            else
            {
                // The grid slot is read from the option form first, so the occupancy check uses
                // the slot the user picked.
                SetScreenNO();
                // If the slot already holds a camera, the code shows a message through MsgFromIni2
                // and calls WifiDisplay instead of connecting again.
                if (this.SaveWificam[this.wnds.SelectedWindowIndex] != null)
                {
                    MsgFromIni2(74);
                    WifiDisplay();
                }
                else
                {
                    //系统启动后自动连接该相机响应的方法
                    WifiCam bt = sender as WifiCam;
                    if (bt == null)
                        return;

                    try
                    {
                        
                        // Scans the ten keys WirelessCamera0 to WirelessCamera9 in the AdsetForm
                        // section of the product ini file and blanks every key holding this
                        // device's name. It then writes the name under the key for window n+1, so
                        // the name ends up under one key. Example: window 2 writes
                        // WirelessCamera3, and a copy stored under WirelessCamera5 is cleared
                        // first.
                        for (int i1 = 0; i1 <= 9;i1++)
                        {
                            string softName1 = "WirelessCamera" + i1.ToString();
                            string WirelessCamera1 = oLang.oReadStringFromIni(
                              "AdsetForm", softName1,
                              AppSetZentatoId.Variables.SettingIniFilePath
                              + @"\setting\app\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                            if (WirelessCamera1.ToString() == bt.DeviceName.ToString())
                            {
                                oLang.WritePrivateProfileString("AdsetForm", softName1, "", AppSetZentatoId.Variables.SettingIniFilePath
                                               + @"\setting\app\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                                    
                            }
                        }
                        string softName = "WirelessCamera" + (this.wnds.SelectedWindowIndex+1).ToString();
                        oLang.WritePrivateProfileString("AdsetForm", softName, bt.DeviceName.ToString(), AppSetZentatoId.Variables.SettingIniFilePath
                                       + @"\setting\app\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                    }
                    catch (Exception ex)
                    {
                    }
                    // Aborts the key-check thread if one exists.
                    if (this.KeyCheckoThread != null)
                    {
                        this.KeyCheckoThread.Abort();
                    }
                    // TeacherWifiCam is set only while m is 0; m is incremented after each
                    // connection made through this path.
                    if (m == 0)
                        this.TeacherWifiCam = this.frame.SelectedCam;
                    // Runs the grid binding directly, with the sender as the camera and no event
                    // arguments.
                    wifi_WifiCamConnected(bt, null);
                    m++;
                }
            }

        }
        #endregion
        /// <summary>
        /// 状态改变时的响应
        /// </summary>
        #region
        private void wifi_WifiCamConnectedStatusChanged(object sender, EventArgs e)
        {

            WifiCam wifi = sender as WifiCam;
            if (wifi == null)
                return;
            // With a camera selected, preview is stopped first and only then is the camera closed;
            // a null selection does nothing.
            if (this.frame.SelectedCam != null)
            {
                if (this.frame.SelectedCam.VideoStatus == VideoStatus.Previewing || this.frame.SelectedCam.VideoStatus == VideoStatus.Dispalying)
                {
                    this.frame.SelectedCam.VideoStatus = VideoStatus.Stoping;
                }
                if (this.frame.SelectedCam.OpenStatus == OpenStatus.Open)
                {
                    this.frame.SelectedCam.OpenStatus = OpenStatus.Close;
                }
                else
                {
                }
            }
        }
        #endregion
        private void worker_DoWork(Object sender, System.ComponentModel.DoWorkEventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// 录屏设置
        /// </summary>
        #region 录屏设置

        /// <summary>
        /// 录屏设置对话框
        /// </summary>
        private void FormMenumnRecordScreeenSet_Click(object sender, EventArgs e)
        {
            // A new settings form is built on every click, and ShowDialog blocks until it closes.
            RecordScreenSetform = new RecordScreenSetForm();
            RecordScreenSetFormInit();
            RecordScreenSetform.ShowDialog();
        }

        #endregion

        /// <summary>
        /// 全局工具栏最大最小化
        /// </summary>
        #region
        private void FormMenubtMin_Click(object sender, EventArgs e)
        {
            // A width over 80 means the menu is expanded at 181×180, so it collapses to a 70×70
            // button; otherwise it expands again.
            if (FormMenu.Size.Width > 80)
            {
                FormMenu.btMin.Visible = true;
                FormMenu.Size = new System.Drawing.Size(70, 70);
                FormMenu.btMin.Location = new Point(1, 1);
                // The position is computed after the resize, so the menu sits flush in the
                // bottom-right corner of the primary working area. Example: a 1920×1040 area puts
                // the 70×70 menu at (1850, 970).
                Point pt = new Point(Screen.PrimaryScreen.WorkingArea.Width - FormMenu.Width,
                                                       Screen.PrimaryScreen.WorkingArea.Height - FormMenu.Height);
                FormMenu.StartPosition = FormStartPosition.Manual;
                FormMenu.Location = pt;
                FormMenu.btScan.Visible = false;
                FormMenu.BackgroundImage = null;
                string Icopath = @"oTool.Resources.fulldrawTool.";
                FormMenu.btMin.Size = new Size(70, 70);
                FormMenu.btMin.ImageDefault = Rs.GetEmbeddedResourceImage(Icopath + "userform_normalC.png");
                FormMenu.btMin.ImageOver = Rs.GetEmbeddedResourceImage(Icopath + "userform_normalC.png");
                FormMenu.btMin.ImageSelect = Rs.GetEmbeddedResourceImage(Icopath + "userform_normalC.png");
                FormMenu.btMin.ImageDisable = Rs.GetEmbeddedResourceImage(Icopath + "userform_normalC.png");
                FormMenu.btMin.Text = "";
                FormMenu.Refresh();
                if (fulltoolform != null)
                {
                    // The full tool form keeps its X and is placed 20 px above the menu. Example:
                    // menu Y 970 and tool height 300 give Y 650.
                    pt = new Point(fulltoolform.Location.X, FormMenu.Location.Y - fulltoolform.Height - 20);
                    fulltoolform.StartPosition = FormStartPosition.Manual;
                    fulltoolform.Location = pt;
                }
                FormMenu.TopMost = true;
            }
            else
            {
                FormMenu.btMin.Visible = false;
                // In the expanded 181×180 size, the same 1920×1040 area puts the menu at (1739,
                // 860), with the small button at (54,59).
                FormMenu.Size = new System.Drawing.Size(181, 180);
                FormMenu.btMin.Location = new Point(54, 59);
                Point pt = new Point(Screen.PrimaryScreen.WorkingArea.Width - FormMenu.Width,
                                                       Screen.PrimaryScreen.WorkingArea.Height - FormMenu.Height);
                FormMenu.StartPosition = FormStartPosition.Manual;
                FormMenu.Location = pt;
                FormMenu.BackgroundImage = Properties.Resources._5按钮;
                FormMenu.btMin.Size = new Size(40, 30);
                string Icopath = @"oTool.Resources.fulldrawTool.";
                FormMenu.btMin.ImageDefault = Rs.GetEmbeddedResourceImage(Icopath + "userform_min.png");
                FormMenu.btMin.ImageOver = Rs.GetEmbeddedResourceImage(Icopath + "userform_min.png");
                FormMenu.btMin.ImageSelect = Rs.GetEmbeddedResourceImage(Icopath + "userform_min.png");
                FormMenu.btMin.ImageDisable = Rs.GetEmbeddedResourceImage(Icopath + "userform_min.png");
                FormMenu.btMin.Text = "";
                FormMenu.Refresh();
                if (fulltoolform != null)
                {
                    pt = new Point(fulltoolform.Location.X, FormMenu.Location.Y - fulltoolform.Height - 20);
                    fulltoolform.StartPosition = FormStartPosition.Manual;
                    fulltoolform.Location = pt;
                }
                FormMenu.TopMost = true;
            }
        }
        #endregion
        /// <summary>
        /// 资料管理，选择相机按钮，鼠标移动过去的响应
        /// </summary>
        #region
        private void btFileManageForm_MouseEnter(object sender, EventArgs e)
        {
            // Entering and leaving pass different SetIcoPath arguments, so the same file name
            // resolves to a different image set for hover and normal states.
            string Icopath = SetIcoPath(0);
            btFileManageForm.ImageOver = Rs.GetEmbeddedResourceImage(Icopath + "文件夹.png"); ;
        }
        private void btFileManageForm_MouseLeave(object sender, EventArgs e)
        {
            string Icopath = SetIcoPath(3);
            btFileManageForm.ImageOver = Rs.GetEmbeddedResourceImage(Icopath + "文件夹.png");
        }

        private void btFileManageForm_Click(object sender, EventArgs e)
        {
            // If the file-manager form cf already exists and is not disposed, the click does
            // nothing; otherwise it reuses the right-menu open-path handler.
            if (this.cf != null)
                if (!this.cf.IsDisposed)
                    return;
            mnRightOpenPath_Click(null, null);
        }

        private void btSelectIPcam_MouseEnter(object sender, EventArgs e)
        {
            string Icopath = SetIcoPath(0);
            btSelectIPcam.ImageOver = Rs.GetEmbeddedResourceImage(Icopath + "选择相机.png"); ;
        }

        private void btSelectIPcam_MouseLeave(object sender, EventArgs e)
        {
            string Icopath = SetIcoPath(3);
            btSelectIPcam.ImageOver = Rs.GetEmbeddedResourceImage(Icopath + "选择相机.png");
        }
        #endregion
        /// <summary>
        /// 查询wifi相机状态
        /// </summary>
        #region
        public bool StatusQuery(string ip)
        {
            // Returns true only when the reply status is Success; timeouts and other statuses give
            // false. Send blocks until a reply arrives or the timeout ends, and exceptions it
            // throws, such as for a null or unresolvable address, are rethrown to the caller.
            bool flag = false;  //初始化
            Ping ping1 = new Ping();
            try
            {
                PingReply pingreply = ping1.Send(ip);   //执行对象的Send方法

                if (pingreply.Status == IPStatus.Success)
                {
                    flag = true;
                }

            }
            catch (Exception ex)
            {
                throw;
            }
            return flag;
        }
        #endregion
    }
}
