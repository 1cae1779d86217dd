/*
 * Finds the PC's network adapters, sets a static IPv4 setup through WMI, and opens camera streams
 * into numbered screen slots. It also talks to cameras over HTTP to read and write settings.
 * SearchNetworkCards fills listNetCards and HostIP, and OnLoginIn later reads both to pick a
 * sub-stream, so the search has to run first. OnLoginIn uses the hardware decoder (hw_Players) or
 * a relay player (PlayerRelays), chosen by Is_hwDecodeSDK. Both are indexed by ScreenNO - 1. The
 * HTTP helpers send one HTTP/1.0 GET, read the body as newline-separated key=value lines, and
 * report success as a bool, turning any exception into false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AForge;
using NPOI.SS.UserModel;
using NPOI.Util;
using OpenCvSharp;
using Veltetec.Connect;
using Veltetec.HttpClinet;
using log4net;
using Veltetec.tools;
using SmartRelayDemo;
using ThoughtWorks.QRCode.Codec;

namespace Veltetec
{
	// 添加继承 IMessageFilter 消息过滤类,过滤windows消息
	// Added inheritance IMessageFilter message filter class, filter windows message
	// 当使用IMessageFilter接口时，PreFilterMessage方法会接收Windows消息;
	// When using the IMessageFilter interface, the PreFilterMessage method receives the Windows message;
	// PreFilterMetho方法返回图true时停止该消息的传播
	// PreFilterMetho stops propagation of  the message when true
	// 返回false的时候允许该消息被传播
	// Returns false to allow the message to propagate
	public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
		//获取无线网卡的IP
		//Get wireless network card IP
        public static List<string> GetWirelessIP()
        {
            // Walks every adapter the OS reports. Only adapters that are both 802.11 wireless and
            // operationally Up count, and only their IPv4 unicast addresses are kept, in
            // enumeration order. With no such adapter the list comes back empty, not null.
            NetworkInterface[] nc = NetworkInterface.GetAllNetworkInterfaces();
            List<string> lsIP = new List<string>();
            foreach (NetworkInterface item in nc)
            {
                if (item.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 && item.OperationalStatus == OperationalStatus.Up)//只查找“无线 80211”类型的网卡 Just look for 80211 "wireless" network card
                {
                    IPInterfaceProperties ip = item.GetIPProperties();
                    UnicastIPAddressInformationCollection ipCollection = ip.UnicastAddresses;
                    foreach (UnicastIPAddressInformation ipadd in ipCollection)
                    {
                        if (ipadd.Address.AddressFamily == AddressFamily.InterNetwork)//IP  判断是否为ipv4  IP Determine if it is ipv4
                        {
                            lsIP.Add(ipadd.Address.ToString());
                        }
                    }
                }
            }
            return lsIP;
        }
        protected void SetIpInfo(string sip, string sSubMark, string sGateWay, string sDNS)
        {
            // Each setting is wrapped in a one-element array because the WMI methods take string
            // arrays. Trimming removes stray spaces from text-box input.
            string[] sNewIP = new string[1] { sip.Trim() };//ip数组
            string[] sNewSubMask = new string[1] { sSubMark.Trim() };//子网掩码数组
            string[] sNewGateWay = new string[1] { sGateWay.Trim() }; //默认网关
            string[] sNewDNS = new string[1] { sDNS.Trim() };//域名解析设置数组
            ManagementBaseObject objNewIP = null;
            ManagementBaseObject objNewGate = null;
            // Enumerates Win32_NetworkAdapterConfiguration and configures only the first adapter
            // whose IPEnabled is true; the break at the end stops after that one. Adapters without
            // IP enabled are skipped, so with none enabled nothing changes.
            ManagementClass bc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection moc = bc.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                if (!(bool)mo["IPEnabled"])
                    continue;
                //设置ip地址和子网掩码
                objNewIP = mo.GetMethodParameters("EnableStatic");
                //设置静态IP
                objNewIP["IPAddress"] = sNewIP;
                objNewIP["SubnetMask"] = sNewSubMask;
                // Address and mask are applied first, then the gateway and DNS. Each call fetches
                // its own parameter object from the same adapter instance, and the return values
                // are not inspected.
                mo.InvokeMethod("EnableStatic", objNewIP, null);    //设置IP地址 

                //设置网关
                objNewGate = mo.GetMethodParameters("SetGateways");
                objNewGate["DefaultIPGateway"] = sNewGateWay;
                objNewGate = mo.InvokeMethod("SetGateways", objNewGate, null);
                //设置DNS
                objNewGate = mo.GetMethodParameters("SetDNSServerSearchOrder");
                objNewGate["DNSServerSearchOrder"] = sNewDNS;
                mo.InvokeMethod("SetDNSServerSearchOrder", objNewGate, null);
                break;
            }
        }
        private void SearchNetworkCards()
        {
            // The list is rebuilt from scratch on each call, so adapters that disappeared drop
            // out.
            listNetCards = new List<NetworkCard>();
            // hudong_mode 0 collects wired addresses only, tagged Lan. Any other value adds
            // wireless addresses tagged Wan after the wired ones.
            if (hudong_mode == 0)
            {
                //桌面 添加有线网卡信息 Desktop add wired network card information
                List<string> list = MainForm.GetEthernetIP();
                listNetCards.AddRange(list.Select(x => new NetworkCard() { IP = x, NetworkType = NetworkType.Lan }));
                foreach (var items in listNetCards)
                {
                    string[] sIP = items.IP.Split('.');
                    if (sIP[0] == "192" && sIP[1] == "168" && sIP[2] == "30")
                    {
                        HostIP = new StringBuilder();
                        HostIP.Append(items.IP);
                    }
                }
            }
            else
            {
                //移动 添加无线网卡信息
                List<string> list = MainForm.GetEthernetIP();
                listNetCards.AddRange(list.Select(x => new NetworkCard() { IP = x, NetworkType = NetworkType.Lan }));
                List<string> list1 = MainForm.GetWirelessIP();
                listNetCards.AddRange(list1.Select(x => new NetworkCard() { IP = x, NetworkType = NetworkType.Wan }));
                foreach (var items in listNetCards)
                {
                     string[] sIP = items.IP.Split('.');
                    // Same subnet test as the desktop branch. Wireless cards come after wired
                    // ones, so a matching wireless address wins over a matching wired one.
                    if (sIP[0] == "192" && sIP[1] == "168" && sIP[2] == "30")
                     {
                        HostIP = new StringBuilder();
                        HostIP.Append(items.IP);
                    }
                }
            }
        }
        private void hhsdkformtreeDevices_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Remembers the selected node in mSelectedNode. It then copies its NodeProperty (name,
            // IP, port, user, password) into the login form's fields and resets the preview
            // protocol to the first entry.
            TreeNode selectedNode = (sender as TreeView).SelectedNode;
            if (selectedNode != null)
            {
                mSelectedNode = selectedNode;
                NodeProperty pro = (selectedNode.Tag as NodeProperty);
                hhsdkform.txtDeviceName.Text = pro.szDeviceName;
                hhsdkform.txtIP.Text = pro.szIp;
                hhsdkform.txtPort.Text = pro.port.ToString();
                hhsdkform.txtUserName.Text = pro.szUserName;
                hhsdkform.txtPassword.Text = pro.szUserPsw;
                hhsdkform.cbPreviewProtocol.SelectedIndex = 0;
            }
        }

        public void hhsdkformbtLoginIn_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Runs on a worker thread that OnLoginIn starts, so the two waits do not stall the caller.
        /// It then hides the loading picture and, when a child form is open, closes it through
        /// IMyChildForm.Iclose.
        /// </summary>
        public void NowCloseLoading()
        {
            DelaySeconds(1);
            Delay(500);
            this.picLoading.Visible = false;
			if (Generics.CurrentChildForm!=null)
                (Generics.CurrentChildForm as IMyChildForm).Iclose();
		}
        int SendCode_Num;
        /// <summary>
        /// Passed unchanged as the second argument of Decode_StartVideo.
        /// </summary>
        string zheima_mode = "0";
        /// <summary>
        /// Opens a camera stream into the 1-based screen slot ScreenNO. It builds an RTSP URL from
        /// the device type, the sub-channel and the LAN/WAN situation, and adds a WAN port when
        /// directConnect is false. It then starts the hardware decoder or a relay player on that
        /// slot's window and records the stream details on the slot.
        /// </summary>
        private void OnLoginIn(DVS_MACHINE_TYPE nDeviceType, string txtIP, string txtPort,
    string txtDeviceName,string txtUserName,string txtPassword, int nSubChannel, int ScreenNO, 
            ref IntPtr hOpenChannel, ref int mServerHandle, 
            string Camera_Push_rul, string s_FWVer, string s_FWSN, DVS_MACHINE_TYPE ExpType_, bool directConnect,string Wan_CameraIP)
        {
            // The hardware-decoder path. The else branch further down uses nt_stream_relay_wrapper
            // instead.
            if (Is_hwDecodeSDK)
            {
                // Stays -1 on this path and is only stored on the player slot.
                int WifiMode_ver_2 = -1;
                string Url = "rtsp://" + txtIP.ToString() + "/av0_" + nSubChannel.ToString();
                string preview_res = "";
               

               
                // These two types always use stream av0_1 whatever sub-channel was requested. The
                // backlight and colour-to-black controls are hidden for them.
                if (nDeviceType == DVS_MACHINE_TYPE.G34K|| nDeviceType == DVS_MACHINE_TYPE.USBCamer1200APP)
                {
                    Url = "rtsp://" + txtIP.ToString() + "/av0_1";                 
                    videoParam.LbBLCLEVEL.Visible = false;
                    videoParam.TeBLCLEVEL.Visible = false;
                    videoParam.CK_ColorToBlack.Visible = false;
                }
                else
                {
                    if (nDeviceType == DVS_MACHINE_TYPE.USBCamer1200Network || nDeviceType == DVS_MACHINE_TYPE.IMX678 )
                    {
                        // The IMX174_1 sensor reads its resolution list through its own helper,
                        // retried once if the first query fails. The URL is fixed to av0_0.
                        if (ExpType_== DVS_MACHINE_TYPE.IMX174_1) //IMX174类型的http变化不大,创建新的函数
                        {
                            string Resolution = "";
                            // The change handler is detached while the resolution box is filled
                            // and its item selected. Otherwise setting SelectedItem would fire
                            // CbPreviewRes_SelectedIndexChanged and act on the camera during
                            // login; it is reattached right after.
                            cbPreRes.SelectedIndexChanged -= CbPreviewRes_SelectedIndexChanged;
                            bool anytime = IMX147_1NetworkVideoRes(txtIP, cbPreRes, ref preview_res, ref Resolution, directConnect, Wan_CameraIP, ExpType_);                                                    
                            if (anytime==false) anytime = IMX147_1NetworkVideoRes(txtIP, cbPreRes, ref preview_res, ref Resolution, directConnect, Wan_CameraIP, ExpType_);
                            cbPreRes.SelectedItem = Resolution;
                            cbPreRes.SelectedIndexChanged += CbPreviewRes_SelectedIndexChanged;
                            videoPageAdj.Visible = true;        //调整界面可以显示
                            lbPreFormat.Visible = false;
                            cbPreFormat.Visible = false;
                            lbPreRes.Visible = false;
                            lb1200cameraRtsp_pres.Location = lbPreRes.Location;
                            lb1200cameraRtsp_pres.Visible = true;
                            cbPreRes.Visible = true;
                            btCameraList.Enabled = true;
                            Url = "rtsp://" + txtIP.ToString() + "/av0_0";
                        }
                        else
                        {
                            string Resolution = "";
                            cbPreRes.SelectedIndexChanged -= CbPreviewRes_SelectedIndexChanged;
                            // Tries the 1200-network resolution query twice, then falls back to
                            // the generic IP-camera query. Whichever succeeds fills the combo box,
                            // preview_res and Resolution.
                            bool anytime = HttpGet1200NetworkVideoRes(txtIP, cbPreRes, ref preview_res, ref Resolution, directConnect, Wan_CameraIP, ExpType_);     
                            if(anytime == false) anytime = HttpGet1200NetworkVideoRes(txtIP, cbPreRes, ref preview_res, ref Resolution, directConnect, Wan_CameraIP, ExpType_);
                            if (anytime == false) anytime = HttpGet_IPCam_VideoRes(txtIP, cbPreRes, ref preview_res, ref Resolution, directConnect, Wan_CameraIP, ExpType_);
                            cbPreRes.SelectedItem = Resolution;
                            cbPreRes.SelectedIndexChanged += CbPreviewRes_SelectedIndexChanged;
                            videoPageAdj.Visible = true;        //调整界面可以显示
                            lbPreFormat.Visible = false;
                            cbPreFormat.Visible = false;
                            lbPreRes.Visible = false;
                            lb1200cameraRtsp_pres.Location = lbPreRes.Location;
                            lb1200cameraRtsp_pres.Visible = true;
                            cbPreRes.Visible = true;
                            btCameraList.Enabled = true;
                            //http 或rtsp
                            NetworkCard network_card = listNetCards.Where(x => x.IP == HostIP.ToString()).FirstOrDefault();
                            string change_port = "0";
                            if (network_card == null|| network_card.NetworkType != NetworkType.Lan)
                            {
                                switch (ExpType_) //整理不同機型的端口
                                {
                                    case DVS_MACHINE_TYPE.IMX174_1:
                                    case DVS_MACHINE_TYPE.IMX174_Fps30:
                                    case DVS_MACHINE_TYPE.IMX482_1:
                                        change_port = "0";
                                        break;
                                    default:
                                        change_port = "1";
                                        break;
                                }
                            }
                            Url = "rtsp://" + txtIP + "/av0_" + change_port;
                        }
                        videoParam.LbBLCLEVEL.Visible = false;
                        videoParam.TeBLCLEVEL.Visible = false;
                        videoParam.CK_ColorToBlack.Visible = false;
                    }
                    else 
                    {
                        // Other device types use av0_0 for sub-channel 0. Any other sub-channel
                        // plays Camera_Push_rul exactly as given.
                        if (nSubChannel.ToString() == "0")
                        {
                            Url = "rtsp://" + txtIP.ToString() + "/av0_" + nSubChannel.ToString();
                        }
                        else
                        {
                            Url = Camera_Push_rul;
                        }
                    }
                } //生成视频链接地址
                // The 1200-network and IMX678 types also lose the anti-fog checkbox, on top of the
                // controls hidden above.
                if (nDeviceType == DVS_MACHINE_TYPE.USBCamer1200Network|| nDeviceType == DVS_MACHINE_TYPE.IMX678)
                {
                    videoParam.LbBLCLEVEL.Visible = false;
                    videoParam.TeBLCLEVEL.Visible = false;
                    videoParam.CK_ColorToBlack.Visible = false;
                    videoParam.CkANTIFOG.Visible = false;
                }


                //begin to遠程
                if (!directConnect)
                    Url = Url.Replace("/av", ":" + GettoWanPort(PortType.RTSP, Wan_CameraIP).ToString() + "/av");
                // A decoder context already open on this slot is destroyed before a new one is
                // made, so each slot owns at most one context.
                if (hw_Players[ScreenNO - 1].m_pH264DecCtxl != IntPtr.Zero)
                {
                    Decode_DestroyCtrl(hw_Players[ScreenNO - 1].m_pH264DecCtxl);
                    hw_Players[ScreenNO - 1].m_pH264DecCtxl = IntPtr.Zero;
                    hw_Players[ScreenNO - 1].IsPlaying = false;
                }

                hw_Players[ScreenNO - 1].m_pH264DecCtxl = IntPtr.Zero;
                hw_Players[ScreenNO - 1].m_pH264DecCtxl
                    = Decode_CreateCtrl();

                // A failed create only shows a message. The following calls still run with the
                // zero handle.
                if (hw_Players[ScreenNO - 1].m_pH264DecCtxl == IntPtr.Zero)
                {
                    MessageBox.Show("创建链接实例失败NO=" + (ScreenNO - 1).ToString());
                }
                // The slot's own context handle is passed as the callback's user value, so
                // mVideoSizeCallback can tell which slot reported a size.
                Decode_SetVideoSizeCallBack(
                   hw_Players[ScreenNO - 1].m_pH264DecCtxl,
                    mVideoSizeCallback,
                    hw_Players[ScreenNO - 1].m_pH264DecCtxl);

                // Width and height are zeroed so they stay 0 until the size callback reports the
                // real frame size.
                hw_Players[ScreenNO - 1].nheight =
                    hw_Players[ScreenNO - 1].nwidth = 0;
                int ret = Decode_StartVideo(hw_Players[ScreenNO - 1].m_pH264DecCtxl,
                    zheima_mode, wnds.VideoSourPlayerlist[ScreenNO - 1].Handle, Url.ToString());

      

                // A non-zero return from Decode_StartVideo means playback did not start. The user
                // is told, but the slot is still marked as playing below.
                if (ret != 0)
                {
                    MessageBox.Show("播放视频失败NO=" + (ScreenNO - 1).ToString());
                }
                // Turns the slot into a global screen number across tabs. For example, tab index
                // 1, MaxScreenCount 4 and ScreenNO 2 give 1*4+2 = 6.
                hw_Players[ScreenNO - 1].DisplayScreenNo = tabVideoScreen.SelectedIndex * MaxScreenCount + ScreenNO;
                hw_Players[ScreenNO - 1].KodrawNo = ScreenNO - 1;
                hw_Players[ScreenNO - 1].IP = txtIP.ToString();
                hw_Players[ScreenNO - 1].Maliu = nSubChannel;
                hw_Players[ScreenNO - 1].IsPlaying = true;
                hw_Players[ScreenNO - 1].mDisplay = true;
                // Pull_url and Play_url both keep the final URL, including any WAN port, so later
                // code can reconnect without rebuilding it.
                hw_Players[ScreenNO - 1].Pull_url = Url;
                hw_Players[ScreenNO - 1].FWver = s_FWVer;
                hw_Players[ScreenNO - 1].FWSN = s_FWSN;
                hw_Players[ScreenNO - 1].WifiMode_ver_2 = WifiMode_ver_2;
                hw_Players[ScreenNO - 1].DirectConnect = directConnect;
                hw_Players[ScreenNO - 1].Wan_CameraIP = Wan_CameraIP;
                hw_Players[ScreenNO - 1].ExpType = ExpType_;
                
                hw_Players[ScreenNO - 1].nDeviceType = nDeviceType;
               
                // Pttp_DVS_MACHINE_TYPE_select is form-wide state. It reflects the device type of
                // the most recently opened stream, whichever slot that was.
                Pttp_DVS_MACHINE_TYPE_select = nDeviceType;
                hw_Players[ScreenNO - 1].Play_url = Url;

                // Only the 1200 and IMX678 types show the exposure box with a table-based value
                // display.
                if (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200APP ||
                    Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200Network|| Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.IMX678)
                {

                    videoParam.TeExposure.ShowIs_numBox_DislayTableValue = true;
                }
                else
                {
                    videoParam.TeExposure.ShowIs_numBox_DislayTableValue = false;

                }

                // An IMX174_1 previewing at "1920×1080 30" gets the IMX174_Fps30 exposure table.
                // Every other case uses the expansion type as given.
                if (ExpType_==DVS_MACHINE_TYPE.IMX174_1 && preview_res== "1920×1080 30")
                {
                    videoParam.TeExposure.Exptype = (int)DVS_MACHINE_TYPE.IMX174_Fps30; 
                }
                else
                {
                    videoParam.TeExposure.Exptype = (int)ExpType_;
                }
                
                wnds.VideoSourPlayerlist[ScreenNO - 1].Visible = true;
                // The loading indicator is closed on a separate highest-priority thread after
                // NowCloseLoading's waits.
                Thread mThread = new Thread(NowCloseLoading);
                mThread.Priority = ThreadPriority.Highest;
                mThread.Start();
                HHSDK.HH_CHANNEL_INFO_SIMPLE chnnelinfo = new HHSDK.HH_CHANNEL_INFO_SIMPLE();
                HHSDK.HHAV_INFO stavOutInfo = new HHSDK.HHAV_INFO();
                stavOutInfo.nVideoWidth = WM_USER;
                 stavOutInfo.nVideoHeight = 768;
                wnds.KoWindows[ScreenNO - 1].KoCanvasZoom(0.0f, MAX_PULL_ADDR_NUM); //启动后放大
            }
            else
            {
                // The relay path only covers as many screens as PlayerRelays holds. A higher
                // ScreenNO returns before anything is played, and the loading indicator is not
                // closed.
                if (ScreenNO - 1 >= PlayerRelays.Length)
                {
                    //THE八窗体临时处理
                    //截止新架构修改之前的版本,不支持九窗体和十六窗体
                    return;
                }
                // A relay still pulling on this slot is stopped before a new wrapper replaces it,
                // so the old stream does not keep running into the same window.
                if (PlayerRelays[ScreenNO - 1] != null)
                {
                    nt_stream_relay_wrapper relay = PlayerRelays[ScreenNO - 1];
                    if (relay.pull_handle_ != IntPtr.Zero)
                        relay.StopPlay();
                }

                PlayerRelays[ScreenNO - 1] = new nt_stream_relay_wrapper(wnds.VideoSourPlayerlist[ScreenNO - 1].Handle);
                wnds.VideoSourPlayerlist[ScreenNO - 1].Visible = true;
                nt_stream_relay_wrapper relayer = PlayerRelays[ScreenNO - 1];
                // The URL follows the same sub-channel rule as the hardware path: av0_0 for
                // channel 0, otherwise Camera_Push_rul.
                if (!relayer.IsPlaying())
                {
                    string newUrl = "rtsp://" + txtIP.ToString() + "/av0_" + nSubChannel.ToString();
                    if (nSubChannel.ToString() == "0")
                    {
                        newUrl = "rtsp://" + txtIP.ToString() + "/av0_" + nSubChannel.ToString();
                    }
                    else
                    {
                        newUrl = Camera_Push_rul;
                    }


                    relayer.StartPlay(newUrl.ToString(), true, true);
                    relayer.DisplayScreenNo = tabVideoScreen.SelectedIndex * MaxScreenCount + ScreenNO;
                    relayer.KodrawNo = ScreenNO - 1;
                    relayer.IP = txtIP.ToString();
                    relayer.Maliu = nSubChannel;

                    // The video-size callback is registered on the pull handle after StartPlay,
                    // tied to this slot's window handle.
                    NT.NTSmartPlayerSDK.NT_SP_SetVideoSizeCallBack(relayer.GetPull_handle(), wnds.VideoSourPlayerlist[ScreenNO - 1].Handle, video_size_call_back_);
                }
                HHSDK.HH_CHANNEL_INFO_SIMPLE chnnelinfo = new HHSDK.HH_CHANNEL_INFO_SIMPLE();
                HHSDK.HHAV_INFO stavOutInfo = new HHSDK.HHAV_INFO();
                Thread mThread = new Thread(NowCloseLoading);
                mThread.Priority = ThreadPriority.Highest;
                mThread.Start();





                stavOutInfo.nVideoWidth = 0;
                stavOutInfo.nVideoHeight = 0;
                wnds.KoWindows[ScreenNO - 1].KoCanvasZoom(0.0f, MAX_PULL_ADDR_NUM);

                // When the slot is not the Qscan screen, the device name is saved to the app ini
                // under WirelessCamera<ScreenNO>. First, every WirelessCamera key from 0 to
                // MAX_PULL_ADDR_NUM inclusive that holds the same name is blanked. For example, a
                // camera saved under key 3 and opened on screen 1 ends up only under key 1.
                if (ScreenNO != QscanScreenNo)
                {

                    for (int i = 0; i <= MAX_PULL_ADDR_NUM; i++)
                    {
                        StringBuilder text = new StringBuilder(MAX_PATH);
                        text.Append("WirelessCamera" + i.ToString());
                        StringBuilder strtext = new StringBuilder(MAX_PATH);
                        strtext.Append(oLang.oReadStringFromIni("AdsetForm", text.ToString(),
                        AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini"));
                        if (strtext.ToString() == txtDeviceName.ToString())
                        {
                            oLang.WritePrivateProfileString("AdsetForm",
                                text.ToString(), "",
                                AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                        }
                    }
                    StringBuilder mesg = new StringBuilder(MAX_PATH);
                    mesg.Append("WirelessCamera" + ScreenNO.ToString());
                    oLang.WritePrivateProfileString("AdsetForm", mesg.ToString(), txtDeviceName.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                }

            }
        }

        /// <summary>
        /// Maps a service to its base port (RTSP 554, HTTP 80, MJPG 18080, file upload 21) and adds
        /// the number parsed from WanCameraIP_. If parsing fails the base port is returned, and an
        /// unlisted PortType returns -1. For example, HTTP with "12" gives 92.
        /// </summary>
        int GettoWanPort(PortType PortType_, string WanCameraIP_)
        {
            int port = -1;
                switch(PortType_)
            {
                case PortType.RTSP:
                    port = 554;
                    break;
                case PortType.HTTP:
                    port = 80;
                    break;
                case PortType.MJPG:
                    port = 18080;
                    break;
                case PortType.UPDataFile:
                    port = 21;
                    break;
                default:
                    return port;
            }
            try
            {
                // Any parse failure, such as a dotted address, is swallowed and leaves the base
                // port unchanged.
                port += int.Parse(WanCameraIP_);
            }
            catch { }

            return port;
        }
        
        /// <summary>
        /// 请&#150;取outTime下背景光值
        /// </summary>
        /// <param name="picUrl"></param>
        /// <param name="timeOut"></param>
        /// <returns></returns>
        public bool GetBlackLiatValue(string picUrl, int timeOut, ref string PowerLine)
        {
            // Sends one GET with the standard helper setup. Timeout is in milliseconds, HTTP/1.0
            // is used without keep-alive, and the reader detects encoding from byte order marks.
            // The text after the first '=' on the 13th line (index 12) becomes PowerLine. A short
            // body or a line without '=' throws and is turned into false, leaving PowerLine
            // untouched.
            bool is_exist = false;
            try
            {
                string url = picUrl;
                bool ck = Glabal.SetAllowUnsafeHeaderParsing(true);
                HttpWebRequest mWebRequest = (HttpWebRequest)WebRequest.Create(url);
                mWebRequest.Method = "GET";
                mWebRequest.ContentType = "text/html;charset=UTF-8";
                mWebRequest.KeepAlive = false;
                mWebRequest.ProtocolVersion = HttpVersion.Version10;
                mWebRequest.Timeout = timeOut;
                bool usesecen = true;
                HttpWebResponse RespHttp = (HttpWebResponse)mWebRequest.GetResponse();

                StreamReader sr = new StreamReader(RespHttp.GetResponseStream(), usesecen);
                string txt = sr.ReadToEnd();
                string[] items = txt.Split('\n');
              
                string[] item12 = items[12].Split('=');
              
                PowerLine = item12[1];
                is_exist = true;
            }
            catch (Exception ex)
            {
               
                return is_exist;
            }
            return is_exist;
        }
		

        /// <summary>
        /// Waits 20 s, then tries a login every 2 s until one succeeds. The loop also ends when
        /// SetPowerLineCam becomes null.
        /// </summary>
        public void Tread_SetPowerLine()
        {
            // The login loop reads SetPowerLineCam on every pass and writes the shared
            // mServerHandle field, so other code sees the latest handle.
            DelaySeconds(20);
            while (true)
            {
                DelaySeconds(2);                
                if (SetPowerLineCam == null) return;
                IntPtr hOpenChannel = IntPtr.Zero;
                HHSDK.HHERR_CODE mErrorCode;
                // The port goes through uint.Parse of its string form, so a negative port would
                // throw out of this thread.
                mServerHandle = mOnvifLib.LogonServer(SetPowerLineCam.szIp
                , uint.Parse(SetPowerLineCam.port.ToString())
                , SetPowerLineCam.szDeviceName, SetPowerLineCam.szUserName
                , SetPowerLineCam.szUserPsw, 0, 0);
                // A handle of 0 means the login failed. It is tried once more with
                // the old password (CameraOldPassword).
                if (mServerHandle == 0) 
                {
                    mServerHandle = mOnvifLib.LogonServer(SetPowerLineCam.szIp
                    , uint.Parse(SetPowerLineCam.port.ToString())
                    , SetPowerLineCam.szDeviceName, SetPowerLineCam.szUserName
                , Login("CameraOldPassword"), 0, 0);
                }
                if (mServerHandle != 0) return;
            }            
        }



        /// <summary>
        /// 设&#150;outTime下背景光值
        /// </summary>
        /// <param name="picUrl"></param>
        /// <param name="timeOut"></param>
        /// <returns></returns>
        public bool SetPowerLineValue(string picUrl, int timeOut)
        {
            // Sends the GET that carries the setting in its URL and reads the whole reply. True
            // only means a response arrived and was read without an exception; the body is not
            // checked.
            bool is_exist = false;
            try
            {
                string url = picUrl;
                bool ck = Glabal.SetAllowUnsafeHeaderParsing(true);
                HttpWebRequest mWebRequest = (HttpWebRequest)WebRequest.Create(url);
                mWebRequest.Method = "GET";
                mWebRequest.ContentType = "text/html;charset=UTF-8";
                mWebRequest.KeepAlive = false;
                mWebRequest.ProtocolVersion = HttpVersion.Version10;
                mWebRequest.Timeout = timeOut;
                bool usesecen = true;
                HttpWebResponse RespHttp = (HttpWebResponse)mWebRequest.GetResponse();

                StreamReader sr = new StreamReader(RespHttp.GetResponseStream(), usesecen);
                string txt = sr.ReadToEnd();
                is_exist = true;
                return is_exist;
            }
            catch (Exception ex)
            {
                return is_exist;
            }
        }


        /// <summary>
        /// 请&#150;取outTime下背景光值
        /// </summary>
        /// <param name="picUrl"></param>
        /// <param name="timeOut"></param>
        /// <returns></returns>
        public bool GetPowerLineValue(string picUrl, int timeOut,ref string PowerLine)
        {
            // Reads PowerFrequency from the 13th line (index 12) and normalises "50hz"/"60hz" in
            // any letter case to "50Hz"/"60Hz". The result goes to both the ref parameter and the
            // PowerLineValue field.
            bool is_exist = false;
            try
            {
                string url = picUrl;
                bool ck = Glabal.SetAllowUnsafeHeaderParsing(true);
                HttpWebRequest mWebRequest = (HttpWebRequest)WebRequest.Create(url);
                mWebRequest.Method = "GET";
                mWebRequest.ContentType = "text/html;charset=UTF-8";
                mWebRequest.KeepAlive = false;
                mWebRequest.ProtocolVersion = HttpVersion.Version10;
                mWebRequest.Timeout = timeOut;
                bool usesecen = true;
                HttpWebResponse RespHttp = (HttpWebResponse)mWebRequest.GetResponse();

                StreamReader sr = new StreamReader(RespHttp.GetResponseStream(), usesecen);
                string txt = sr.ReadToEnd();
                string[] items = txt.Split('\n');

				 string[] item12 = items[12].Split('=');
				PowerLineValue = PowerLine = item12[1];
                if (PowerLineValue.ToLower() == "50hz")
                {
					PowerLineValue = PowerLine = "50Hz";
                }
                else if (PowerLineValue.ToLower() == "60hz")
                {
					PowerLineValue = PowerLine = "60Hz";
				}

				// Some cameras put another key on that line. If its key is not exactly
				// "PowerFrequency", the 14th line (index 13) is used instead with the same
				// normalisation, without checking that line's key.
				if (item12[0].ToString() != "PowerFrequency")
                {
					item12 = items[13].Split('=');
					PowerLineValue = PowerLine = item12[1];
                    if (PowerLineValue.ToLower() == "50hz")
                    {
						PowerLineValue = PowerLine = "50Hz";
                    }
                    else if (PowerLineValue.ToLower() == "60hz")
                    {
						PowerLineValue = PowerLine = "60Hz";
					}
				}

				is_exist = true;
            }
            catch (Exception ex)
            {

                return is_exist;
            }
            return is_exist;
        }

		/// <summary>
		/// 获取镜像翻转设置值
		/// </summary>
		/// <param name="picUrl"></param>
		/// <param name="timeOut"></param>
		/// <param name="filpValue"></param>
		/// <param name="mirrorValue"></param>
		/// <returns></returns>
		public bool GetFilpMirror(string picUrl, int timeOut, ref string filpValue, ref string mirrorValue)
		{
			// Scans every line for MirrorControl= and for FliprControl= or FlipControl= (both
			// spellings are accepted) and strips carriage returns from the values. A missing key
			// leaves that ref value unchanged, and the method still returns true.
			bool is_exist = false;
			try
			{
				string url = picUrl;
				bool ck = Glabal.SetAllowUnsafeHeaderParsing(true);
				HttpWebRequest mWebRequest = (HttpWebRequest)WebRequest.Create(url);
				mWebRequest.Method = "GET";
				mWebRequest.ContentType = "text/html;charset=UTF-8";
				mWebRequest.KeepAlive = false;
				mWebRequest.ProtocolVersion = HttpVersion.Version10;
				mWebRequest.Timeout = timeOut;
				bool usesecen = true;
				HttpWebResponse RespHttp = (HttpWebResponse)mWebRequest.GetResponse();
				StreamReader sr = new StreamReader(RespHttp.GetResponseStream(), usesecen);
				string txt = sr.ReadToEnd();
				string[] items = txt.Split('\n');
				for (int i = 0; i < items.Length; i++)
				{
					if (items[i].StartsWith("MirrorControl="))
					{
						string[] item = items[i].Split('=');
						mirrorValue = item[1].Replace("\r", "");

					}
					else if (items[i].StartsWith("FliprControl=") || items[i].StartsWith("FlipControl="))
					{
						string[] item = items[i].Split('=');
						filpValue = item[1].Replace("\r", "");
					}
				}

				is_exist = true;
			}
			catch (Exception ex)
			{

				return is_exist;
			}
			return is_exist;
		}
		/// <summary>
		/// 设置镜像翻转值
		/// </summary>
		/// <param name="picUrl"></param>
		/// <param name="timeOut"></param>
		/// <returns></returns>
		public bool SetFilpMirror(string picUrl, int timeOut, string filpValue, string mirrorValue)
		{
			// Works like SetPowerLineValue: the request URL carries the change, and true means
			// only that the reply was read without an exception.
			bool is_exist = false;
			try
			{
				string url = picUrl;
				bool ck = Glabal.SetAllowUnsafeHeaderParsing(true);
				HttpWebRequest mWebRequest = (HttpWebRequest)WebRequest.Create(url);
				mWebRequest.Method = "GET";
				mWebRequest.ContentType = "text/html;charset=UTF-8";
				mWebRequest.KeepAlive = false;
				mWebRequest.ProtocolVersion = HttpVersion.Version10;
				mWebRequest.Timeout = timeOut;
				bool usesecen = true;
				HttpWebResponse RespHttp = (HttpWebResponse)mWebRequest.GetResponse();

				StreamReader sr = new StreamReader(RespHttp.GetResponseStream(), usesecen);
				string txt = sr.ReadToEnd();
				is_exist = true;
				return is_exist;
			}
			catch (Exception ex)
			{
				return is_exist;
			}
		}


        /// <summary>
        /// 读&#150;取ipCam分辨&#150; xxx*xxx  1920P7 1920*1080
        /// </summary>
        /// <param name="res"></param>
        /// <param name="w"></param>
        /// <param name="h"></param>
        public void IPCam_ReadResToInt(string res,ref int w,ref int h)
        {
            // Drops any suffix after 'P' or a space, then splits on '*'. For example, "1920*1080
            // 30" becomes "1920*1080", so w=1920 and h=1080. Input without '*', or with
            // non-numeric parts, throws to the caller.
            string[] s1 = res.Split(new char[] { 'P', ' ' });
            if (s1.Length >= 2)
            {
                res = s1[0];
            }
            string[] fenbianlv = res.Split(new char[] { '*' });
            w = int.Parse(fenbianlv[0]);
            h = int.Parse(fenbianlv[1]);
        }
        /// <summary>
        /// 请&#150;取outTime下分辨&#150;  解析读&#150;取通过http/getparm.cgi接口
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="newPwd"></param>
        /// <param name="timeOut"></param>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <returns></returns>
        public bool GetVideSize(int mode, string ip, bool newPwd, int timeOut, ref int w, ref int h)
        {
            // Delegates to IPCHttpService.GetVideSize. Its has_channel output is discarded, and
            // any exception is logged and returns false.
            bool is_exist = false;
            bool has_channel = false;
            try
            {
                is_exist = IPCHttpService.GetVideSize(mode, ip, newPwd, timeOut, ref w, ref h, ref has_channel);
            }
            catch (System.Exception ex)
            {
                LogHelper.Error("HHSDKFormInit GetVideSize " + ex.ToString());
                return is_exist;
            }
            return is_exist;
        }

        public bool GetVideSize(int mode, string picUrl, int timeOut, ref int w, ref int h)
        {
            bool is_exist = false;
            try
            {
                string url = picUrl;
                bool ck = Glabal.SetAllowUnsafeHeaderParsing(true);
                HttpWebRequest mWebRequest = (HttpWebRequest)WebRequest.Create(url);
                mWebRequest.Method = "GET";
                mWebRequest.ContentType = "text/html;charset=UTF-8";
                mWebRequest.KeepAlive = false;
                mWebRequest.ProtocolVersion = HttpVersion.Version10;
                mWebRequest.Timeout = timeOut;
                bool usesecen = true;
                HttpWebResponse RespHttp = (HttpWebResponse)mWebRequest.GetResponse();

                StreamReader sr = new StreamReader(RespHttp.GetResponseStream(), usesecen);
                string txt = sr.ReadToEnd();
                string[] items = txt.Split('\n');
                //新的设备获取分辨率的格式
                for (int i = 0; i < items.Length; i++)
                {
                    // Newer firmware reports Resolution1=. Each matching line overwrites w and h,
                    // so the last one wins.
                    if (items[i].StartsWith("Resolution1="))
                    {
                        string[] item14 = items[i].Split('=');
                        IPCam_ReadResToInt(item14[1], ref w, ref h);
                    }
                }

                // The fixed-line fallback runs only when w or h is still 0. Because w and h are
                // ref, a caller's non-zero starting values also skip it. Mode 0 reads the 3rd line
                // (index 2). Mode 1 reads the 13th line, or the 14th when the 13th holds "H.264".
                if (w == 0 || h == 0)
                {
                    //echo "Resolution=1920x1080"
                    //echo "VideoResolution1=1920x1080"
                    //echo "VideoResolution2=640x480"
                    //echo "VideoResolution3=320x240"

                    //1200摄像头格式为
                    //echo "VideoResolution=1920x1080"
                    if (mode == 0)
                    {
                        string resolution = items[2].Split('=')[1];
                        IPCam_ReadResToInt(resolution, ref w, ref h);
                    }
                    else if (mode == 1)
                    {
                        string resolution = items[12].Split('=')[1];
                        if (resolution != "H.264")
                        {
                            IPCam_ReadResToInt(resolution, ref w, ref h);
                        }
                        else
                        {
                            resolution = items[13].Split('=')[1];
                            IPCam_ReadResToInt(resolution, ref w, ref h);
                        }
                    }

                    // In single-screen layout, the main size (3rd line) and the sub size (13th
                    // line, or 14th when that is "H.264") are stored in MaSize and subSize. They
                    // are appended to the localized labels of the toolbar's speed and height mode
                    // buttons.
                    if (wnds.ScreenNumber == (int)SpecialSettingUIMode.xSingle)
                    {
                        MaSize = items[2].Split('=')[1];
                        subSize = items[12].Split('=')[1];
                        if (subSize != "H.264")
                        {

                        }
                        else
                        {
                            subSize = items[13].Split('=')[1];
                        }

                        DoctheLowerToolbar.IPCam_BtSpeedMode.Text = oLang.oReadLangFromIni("MainForm", "Text_IPCam_BtSpeedMode") + subSize.ToString();
                        DoctheLowerToolbar.IPCam_BtHeightMode.Text = oLang.oReadLangFromIni("MainForm", "Text_IPCam_BtHeightMode") + MaSize.ToString();
                    }
                }

                // Reaching this point returns true even when no format yielded a size. Any
                // exception, such as a missing line, returns false, and w and h may already have
                // been changed.
                is_exist = true;
            }
            catch (Exception ex)
            {

                return is_exist;
            }
            return is_exist;
        }

    }
}
