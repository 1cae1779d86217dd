/*
 * Turns the camera-search callbacks from a device SDK into camera records, then logs into those
 * cameras and shows them in the video screens. EnumCallbackX64 runs once per reported device on
 * the window's thread. The first new device goes into mTeacherIPCam and every later one into
 * mIPCamApc, with a matching NodeProperty added to the device tree through AddDevices. Callbacks
 * are counted against the SDK's find count to detect the end of a search round. IPCamAutoOpen
 * later sizes the tab strip, sorts mIPCamApc by the last IP octet, numbers the screens and either
 * opens the teacher camera or logs into up to MaxScreenCount cameras.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Veltetec.oComponent;
using Veltetec.oTool;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Web;
using System.IO;
using Microsoft.Win32.SafeHandles;
using System.Runtime.CompilerServices;
using OpenCvSharp.Extensions;
using log4net.Appender;
using log4net.Core;
using NPOI.SS.Formula.Functions;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using System.Diagnostics;
using log4net;
using System.Net;
using System.Xml.Linq;
using NPOI.HSSF.Record;
using System.Reflection.Emit;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {

        // 获取所有的ipcam
        public void EnumCallbackX64(

            DVS_MACHINE_TYPE nDeviceType,
            string pDeviceName,
            string pIP,
            IntPtr macAddr,
            Int32 wPortWeb,
            Int32 wPortListen,
            string pSubMask,
            string pGateway,
            string pMultiAddr,
            string pDnsAddr,
            Int32 wMultiPort,
            Int32 nChannelNum,
            Int32 nFindCount, Int32 dwDeviceID)

        {
            // The SDK calls back from its own search thread: the device is handled on the window's thread.
            if (this.InvokeRequired)
            {
                // BeginInvoke only queues the call and returns at once, so the SDK thread is not
                // blocked; the queued call re-enters this method where InvokeRequired is false.
                BeginInvoke(new EnumDevicesCallBack(EnumCallbackX64), nDeviceType, pDeviceName, pIP, macAddr, wPortWeb, wPortListen, pSubMask, pGateway, pMultiAddr, pDnsAddr, wMultiPort, nChannelNum, nFindCount, dwDeviceID);
                return;
            }

            // Counts every callback, duplicates included, because the round-completion test below
            // compares it with nFindCount.
            isConistCount++;


            // 判断是否重复
            bool isExisting = false;

            // A device is a duplicate only when both its IP and the address passed in pMultiAddr
            // (kept as Wan_CameraIP) match; a duplicate only has FWVer and FWSN refreshed from
            // pSubMask and pGateway.
            for (int index = 0; index < mIPCamApc.Count; index++)
            {

                if (pIP.ToString() == mIPCamApc[index].szIp.ToString() && pMultiAddr == mIPCamApc[index].Wan_CameraIP)
                {
                    mIPCamApc[index].FWVer = pSubMask;
                    mIPCamApc[index].FWSN = pGateway;
                    isExisting = true;
                    break;

                }
            }


            if (!isExisting)
            {
                // The teacher list is searched only when no match was found in the main list, so a
                // device is updated in at most one list.
                for (int index = 0; index < mTeacherIPCam.Count; index++)
                {

                    if (pIP.ToString() == mTeacherIPCam[index].szIp.ToString() && pMultiAddr == mTeacherIPCam[index].Wan_CameraIP)
                    {
                        mTeacherIPCam[index].FWVer = pSubMask;
                        mTeacherIPCam[index].FWSN = pGateway;
                        isExisting = true;
                        break;

                    }
                }
            }


            if (!isExisting)
            {
                // 创建新的ipcam
                IPCam property = new IPCam();


                property.myDevType = nDeviceType;

                // Several sensor types are grouped under USBCamer1200Network for DeviceType, while
                // myDevType and ExpType keep the raw reported type.
                switch (nDeviceType)
                {
                    case DVS_MACHINE_TYPE.IMX147_1:
                    case DVS_MACHINE_TYPE.IMX174_1:
                    case DVS_MACHINE_TYPE.IMX482_1:
                    case DVS_MACHINE_TYPE.IMX412_2:
                    case DVS_MACHINE_TYPE.IMX147_2:

                        {
                            property.DeviceType = DVS_MACHINE_TYPE.USBCamer1200Network;
                            break;
                        }
                    default:
                        property.DeviceType = nDeviceType;
                        break;
                }


                property.ExpType = nDeviceType;

                property.bDecodeDevice = false;
                property.bChannel = false;
                property.szIp = pIP;
                property.port = wPortListen;
                property.hOpen = IntPtr.Zero;
                property.dwChannelNo = 0;
                property.dwPlayWndNo = -1;

                property.dwDeviceID = dwDeviceID;

                property.szUserName = Login("CameraUser");
                property.szUserPsw = Login("CameraPassword");

                property.szDeviceName = pDeviceName;


                property.Camera_Pull_rul = "rtsp://" + pIP.ToString() + "/av0_1";

                // For a new device FWVer and FWSN are filled only for these types, whereas the
                // duplicate path above refreshes them for any type.
                if (property.DeviceType == DVS_MACHINE_TYPE.USBCamer1200Network || nDeviceType == DVS_MACHINE_TYPE.IMX678)
                {
                    property.FWVer = pSubMask;
                    property.FWSN = pGateway;
                }


                string[] ipstr = pIP.Split('.');

                // property.DirectConnect
                if (ipstr.Length > 3)
                {
                    // DirectConnect compares third octets, e.g. a camera whose third octet is 5
                    // against a CameraSubnet whose third octet is 5 gives true; an IP without four
                    // parts is treated as direct.
                    property.DirectConnect = ipstr[2].ToString() == NetAddress("CameraSubnet").Split('.')[2];
                }
                else
                {
                    property.DirectConnect = true;
                }


                property.Wan_CameraIP = pMultiAddr;


                // With IsReCamear_av0 the push target is an RTMP path on HostIP named after the
                // camera's last octet, e.g. last octet 15 gives ".../hls/ip15"; otherwise push and
                // pull use the same RTSP URL.
                if (IsReCamear_av0)
                {
                    property.Camera_Push_rul = "rtmp://" + HostIP.ToString() + ":1935/hls/ip" + ipstr[3];
                }
                else
                {
                    property.Camera_Push_rul = "rtsp://" + pIP.ToString() + "/av0_1";
                }


                // The display name is looked up in UserDispName.ini under section "Name" keyed by
                // the device name; an empty result falls back to the device name with newlines
                // removed.
                string name = oLang.oReadStringFromIni("Name", property.szDeviceName.ToString(), AppSetZentatoId.Variables.SettingIniFilePath+ "\\setting\\app\\UserDispName.ini");


                if (name == "")
                {
                    property.DisplayUserName = property.szDeviceName.ToString().Replace("\n", "");
                }
                else
                {
                    property.DisplayUserName = name.ToString();
                }


                // The first new device seen while mTeacherIPCam is empty becomes the teacher
                // camera and is neither put in mIPCamApc nor added to the tree.
                if (mTeacherIPCam.Count == 0)
                {
                    mTeacherIPCam.Add(property);

                }
                else
                {
                    // A screen number is given only while the camera still fits on the current
                    // tabs; e.g. with 1 tab and MaxScreenCount 9 the tenth camera is stored
                    // without one here.
                    if (mIPCamApc.Count + 1 <= tabVideoScreen.TabCount * MaxScreenCount)
                    {
                        property.ScreenNo = mIPCamApc.Count + 1;

                        property.nSubChannel = 1;

                    }

                    mIPCamApc.Add(property);

                    // The tree node gets its own NodeProperty copy; its DeviceType is the raw
                    // nDeviceType, which is what the type filter in AddDevices checks.
                    NodeProperty param = new NodeProperty();

                    param.DeviceType = nDeviceType;
                    param.bDecodeDevice = false;
                    param.bChannel = false;
                    param.szIp = pIP;
                    param.port = wPortListen;
                    param.hOpen = IntPtr.Zero;
                    param.dwChannelNo = 0;
                    param.dwPlayWndNo = -1;

                    param.dwDeviceID = dwDeviceID;

                    param.szUserName = Login("CameraUser");
                    param.szUserPsw = Login("CameraPassword");


                    param.szDeviceName = pDeviceName;
                    param.DisplayUserName = property.DisplayUserName;
                    param.ScreenNo = property.ScreenNo;

                    AddDevices(param);

                }
            }



            #region 查找IPCAM




            // Round counting is skipped while a new-camera check is running.
            if (!IsRunningCheckNewCamera)
            {
                // A round is complete when the number of callbacks equals the device count the SDK
                // reports with them.
                if (isConistCount == nFindCount)
                {

                    // In one-camera mode the first complete round finishes the search;
                    // isConistCount is not reset on this path.
                    if (IsOneIPCamMode)
                    {
                        SendMessage(this.Handle, WM_FindIPCamFinish, 0, 0);
                        Open_DispEnabled(true);
                        return;
                    }



                    isConistCount = 0;
                    //消息循环
                    if (isFindCount < 6)
                    {
                        isFindCount++;
                        isConistCount = 0;
                    }
                    else
                    {
                        isFindCount = 1;
                        isConistCount = 0;


                        AddwifiInfoIPCamNOonline();
                        SendMessage(this.Handle, WM_FindIPCamFinish, 0, 0);
                        Open_DispEnabled(true);
                    }
                }
            }

            #endregion 查找IPCAM








        }
        /// <summary>
        /// 自动曝光
        /// </summary>
        /// <param name="picUrl"></param>
        /// <param name="timeOut"></param>
        /// <returns></returns>
        public bool SetExpAuto(string picUrl, int timeOut)
        {
            // Returns true only when the GET succeeded and the whole body was read; the body
            // itself is discarded and any exception gives false.
            bool result = false;
            try
            {
                string url = picUrl;
                bool flag = Glabal.SetAllowUnsafeHeaderParsing(true);
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);

                req.Method = "GET";
                req.ContentType = "text/html;charset=UTF-8";
                req.KeepAlive = false;
                // The request uses HTTP/1.0 without keep-alive, and timeOut is in milliseconds as
                // HttpWebRequest.Timeout expects.
                req.ProtocolVersion = HttpVersion.Version10;
                req.Timeout = timeOut;

                bool isNew = true;
                HttpWebResponse HttpWResp = (HttpWebResponse)req.GetResponse();
                // The second argument makes the reader detect the encoding from a byte-order mark.
                StreamReader myreader = new StreamReader(HttpWResp.GetResponseStream(), isNew);
                string responseText = myreader.ReadToEnd();
                result = true;
                return result;
            }
            catch (Exception ex)
            {
                return result;
            }
        }

        /// <summary>
        /// 监测IPCam曝光
        /// </summary>
        private void SetExpAuto_IPcam()
        {
            try
            {
            }
            catch (Exception ex)
            {

            }
        }

        private void IPCamAutoOpen()
        {
            #region 排除多次执行
            // The flag is set on first entry and never cleared here, so the method runs at most
            // once while it stays set.
            if (Is1Open_PCamAutoOpen)
                return;

            if (!Is1Open_PCamAutoOpen)
                Is1Open_PCamAutoOpen = true;

            if (!IsOneIPCamMode)
            {

                // This flag is raised while cameras open and cleared again after the delay near
                // the end of the method.
                IsNoWag_tabVideoScreen_SelectedIndex = true;
            }
            #endregion 排除多次执行



            if (Is_Veltetec_Product_Check)
            {
                // The first check is tried up to three times and the second up to two; only when
                // all five fail is message 102 shown and the form closed with IsSoftAutoClose_
                // set.
                bool IsFind_Href_Adress = Veltetec_Product_oThread_Chcek();
                if (!IsFind_Href_Adress)
                {
                    IsFind_Href_Adress = Veltetec_Product_oThread_Chcek();

                    if (!IsFind_Href_Adress)
                    {
                        IsFind_Href_Adress = Veltetec_Product_oThread_Chcek();

                        if (!IsFind_Href_Adress)
                        {
                            IsFind_Href_Adress = Veltetec_Product_192_168_30_255_Chcek();

                            if (!IsFind_Href_Adress)
                            {
                                IsFind_Href_Adress = Veltetec_Product_192_168_30_255_Chcek();

                                if (!IsFind_Href_Adress)
                                {
                                    MsgFromIni2(102);
                                    IsSoftAutoClose_ = true;
                                    Close();
                                    return;
                                }
                            }
                        }
                    }
                }
            }



            // These controls are switched off before any camera is opened.
            DoctheLowerToolbar.Enabled = btTeacherCamera.Enabled = tabVideoScreen.Enabled = btCamera.Enabled = btPull.Enabled = btPush.Enabled = btRighTop_tList.Enabled = btOpenFile.Enabled = btsave.Enabled = btReCamera.Enabled = fpltoptools.Enabled = false;

            // Width per tab is taken from the old TabCount so the strip can be rescaled after the
            // count changes; e.g. 300 wide with 1 tab and 20 cameras becomes 3 tabs and 900 wide.
            Int32 width = tabVideoScreen.Width / tabVideoScreen.TabCount;


            // The tab count is the camera count divided by 9, rounded up, with 0 cameras giving 1
            // tab and anything above 81 capped at 9; e.g. 20 cameras give 3 tabs labelled 1～9,
            // 10～18 and 19～27.
            if (mIPCamApc.Count >= 0 && mIPCamApc.Count <= 9)
            {
                tabVideoScreen.TabCount = 1;
                tabVideoScreen.Text = "1～9";
            }
            if (mIPCamApc.Count > 9 && mIPCamApc.Count <= 18)
            {
                tabVideoScreen.TabCount = 2;
                tabVideoScreen.Text = "1～9|10～18";
            }
            if (mIPCamApc.Count > 18 && mIPCamApc.Count <= 27)
            {
                tabVideoScreen.TabCount = 3;
                tabVideoScreen.Text = "1～9|10～18|19～27";
            }
            if (mIPCamApc.Count > 27 && mIPCamApc.Count <= 36)
            {
                tabVideoScreen.TabCount = 4;
                tabVideoScreen.Text = "1～9|10～18|19～27|28～36";
            }
            if (mIPCamApc.Count > 36 && mIPCamApc.Count <= 45)
            {
                tabVideoScreen.TabCount = 5;
                tabVideoScreen.Text = "1～9|10～18|19～27|28～36|37～45";
            }
            if (mIPCamApc.Count > 45 && mIPCamApc.Count <= 54)
            {
                tabVideoScreen.TabCount = 6;
                tabVideoScreen.Text = "1～9|10～18|19～27|28～36|37～45|46～54";
            }
            if (mIPCamApc.Count > 54 && mIPCamApc.Count <= 63)
            {
                tabVideoScreen.TabCount = 7;
                tabVideoScreen.Text = "1～9|10～18|19～27|28～36|37～45|46～54|55～63";
            }
            if (mIPCamApc.Count > 63 && mIPCamApc.Count <= 72)
            {
                tabVideoScreen.TabCount = 8;
                tabVideoScreen.Text = "1～9|10～18|19～27|28～36|37～45|46～54|55～63|64～72";
            }
            if (mIPCamApc.Count > 72 && mIPCamApc.Count <= 81)
            {
                tabVideoScreen.TabCount = 9;
                tabVideoScreen.Text = "1～9|10～18|19～27|28～36|37～45|46～54|55～63|64～72|73～81";
            }


            if (mIPCamApc.Count > 81)
            {
                tabVideoScreen.TabCount = 9;
                tabVideoScreen.Text = "1～9|10～18|19～27|28～36|37～45|46～54|55～63|64～72|73～81";
            }



            tabVideoScreen.Width = width * tabVideoScreen.TabCount;


            var result = new List<IPCam>();
            result.Clear();

            for (Int32 index = 0; index < mIPCamApc.Count; index++)
            {
                result.Add(mIPCamApc[index]);
            }



            // Bubble sort on the last IP octet only, in place on mIPCamApc; e.g. last octets 20,
            // 5, 12 become 5, 12, 20. Swapping only on a strict greater keeps cameras with equal
            // last octets in their original order.
            for (Int32 e = 0; e < mIPCamApc.Count; e++)
            {

                for (Int32 i = 0; i < mIPCamApc.Count - 1 - e; i++)
                {
                    string[] ipstr = mIPCamApc[i].szIp.Split('.');

                    int a = int.Parse(ipstr[3]);


                    string[] ipstr1 = mIPCamApc[(i + 1)].szIp.Split('.');

                    int b = int.Parse(ipstr1[3]);


                    if (a > b)
                    {
                        var temp = mIPCamApc[i];
                        mIPCamApc[i] = mIPCamApc[i + 1];
                        mIPCamApc[i + 1] = temp;

                    }
                }
            }


            // Screen numbers are reassigned as 1..N in sorted order, replacing any numbers given
            // during the search.
            for (Int32 index = 0; index < mIPCamApc.Count; index++)
            {

                mIPCamApc[index].ScreenNo = index + 1;

                mIPCamApc[index].nSubChannel = 1;
            }


            // Counts cameras actually sent to OnLoginIn so that no more than MaxScreenCount are
            // opened.
            Int32 i_kinds = 0;


            btpinjin.Visible = false;
            btpinjinAuto.Visible = true;
            btqiaozhinsheng.Visible = false;
            btautoqiaozhinsheng.Visible = true;

            // The teacher-camera path opens either the two-camera view or the teacher camera
            // alone; the other path opens the cameras in mIPCamApc.
            if (IsFirst_OpenTeacherCamera)
            {

                //判断是否显示两个摄像头
                if (IsTwoCameraVoid())
                {
                    btSelectIPcam.Visible = true;
                    OpenTwoCameraRtsp_20240108();
                    picLoading.Visible = false;

                    // When a child form is open it is closed through IMyChildForm and the main
                    // form stops being topmost.
                    if (Generics.CurrentChildForm != null)
                    {

                        (Generics.CurrentChildForm as IMyChildForm).Iclose();
                        TopMost = false;
                    }

                }
                else
                {


                    if (mTeacherIPCam.Count >= 1)
                    {
                        GetAllIPCamWiFimodeSSID_void();


                        // The saved SSID is read from the product's ini file; when empty it is
                        // seeded from the first teacher camera and written back, otherwise it is
                        // passed to SetmTeacherIPCamToSSID_void.
                        AppSetZentatoId.Variables.WIFImodeFW_SSID = oLang.oReadStringFromIni("WIFImodeFW", "SSID", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName+".ini");

 
                        if (AppSetZentatoId.Variables.WIFImodeFW_SSID == "")
                        {
                            if (mTeacherIPCam.Count >= 1)
                            {
                                AppSetZentatoId.Variables.WIFImodeFW_SSID = mTeacherIPCam[0].SSID.ToString();

                                oLang.WritePrivateProfileString("WIFImodeFW", "SSID", mTeacherIPCam[0].SSID.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                            }
                        }
                        else
                        {
                            bool Is_findSsid = SetmTeacherIPCamToSSID_void(AppSetZentatoId.Variables.WIFImodeFW_SSID);
                        }

                        btSelectIPcam.Visible = true;
                    }


                    // IsTeacherCamera is cleared before btTeacherCamera_Void runs.
                    IsTeacherCamera = false;

                    btTeacherCamera_Void();
                }

            }
            else
            {
                for (Int32 index = 0; index < mIPCamApc.Count; index++)
                {
                    // During a new-camera check, cameras that already have an open channel are
                    // skipped so only newly found ones are logged into.
                    if (IsRunningCheckNewCamera)
                    {
                        if (mIPCamApc[index].hOpenChannel != IntPtr.Zero)
                        {
                            continue;
                        }
                    }


                    // A camera without a screen number takes the lowest number from 1 to
                    // MaxScreenCount that no camera uses; if all are taken it stays 0 and is not
                    // opened below.
                    if (mIPCamApc[index].ScreenNo == 0)
                    {
                        //遍历1-9
                        for (Int32 i = 1; i <= this.MaxScreenCount; i++)
                        {
                            //找是否有空缺，给一个空缺
                            bool isHas = false;

                            for (int ii = 0; ii < mIPCamApc.Count; ii++)
                            {
                                if (i == mIPCamApc[ii].ScreenNo)
                                {
                                    //是否一样
                                    isHas = true;
                                    break;
                                }
                            }

                            //不存在显示序号
                            if (!isHas)
                            {
                                mIPCamApc[index].ScreenNo = i;
                                break;
                            }
                        }
                    }

                    if (mIPCamApc[index].ScreenNo != 0)
                    {
                        try
                        {
                            // The counter is raised before the test, so the loop stops on the
                            // camera that would be number MaxScreenCount + 1 and no later camera
                            // is opened.
                            i_kinds = i_kinds + 1;
                            if (i_kinds > this.MaxScreenCount)
                            {
                                //只会显示9个
                                break;
                            }
                            IntPtr pOpenChannel = IntPtr.Zero;
                            Int32 nServerHandle = 0;
                            mIPCamApc[index].nSubChannel = 1;

                            // OnLoginIn returns the channel handle and server handle through the
                            // ref arguments, which are then stored on the camera.
                            OnLoginIn(mIPCamApc[index].DeviceType,
                                mIPCamApc[index].szIp,
                            mIPCamApc[index].port.ToString(),
                            mIPCamApc[index].szDeviceName,
                            mIPCamApc[index].szUserName,
                            mIPCamApc[index].szUserPsw,
                            mIPCamApc[index].nSubChannel,
                            mIPCamApc[index].ScreenNo,
                            ref pOpenChannel,
                            ref nServerHandle,
                            mIPCamApc[index].Camera_Push_rul,
                            mIPCamApc[index].FWVer,
                            mIPCamApc[index].FWSN,
                            mIPCamApc[index].ExpType,
                            mIPCamApc[index].DirectConnect,
                            mIPCamApc[index].Wan_CameraIP);




                            mIPCamApc[index].hOpenChannel = pOpenChannel;
                            mIPCamApc[index].mServerHandle = nServerHandle;


                            mIPCamApc[index].mVisbleDisplay = true;




                            // ScreenNo is 1-based while the wnds lists are 0-based; any exception
                            // in this block is caught and ignored, so the loop moves on to the
                            // next camera.
                            wnds.VideoSourPlayerlist[mIPCamApc[index].ScreenNo - 1].Visible = true;

                            wnds.listLabel[mIPCamApc[index].ScreenNo - 1].BringToFront();
                            wnds.lbDisplayUserNameList[mIPCamApc[index].ScreenNo - 1].Text = mIPCamApc[index].DisplayUserName;

                            // The display-name label gets its text but stays hidden.
                            wnds.lbDisplayUserNameList[mIPCamApc[index].ScreenNo - 1].Visible = false;

                            wnds.lbDisplayUserNameList[mIPCamApc[index].ScreenNo - 1].BringToFront();

                            wnds.lbDisplayUserNameList[mIPCamApc[index].ScreenNo - 1].Refresh();

                            DoctheLowerToolbar.Tezoom.Visible = false;

                            DoctheLowerToolbar.Flip.Visible = false;

                            DoctheLowerToolbar.btRecord.Visible = true;
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                }
            }





            Enabled = true;

            Open_DispEnabled(true);

            // With more than one screen shown, the camera-list and measure buttons stay disabled.
            if (wnds.ScreenNumber > 1)
            {
                btCameraList.Enabled = btMeause_t.Enabled = false;
            }




            // Outside one-camera mode the form is disabled and the flag raised around the
            // DelaySeconds(5) call, then both are restored.
            if (!IsOneIPCamMode)
            {
                IsNoWag_tabVideoScreen_SelectedIndex = true;
                Enabled = false;
                DelaySeconds(5);
                IsNoWag_tabVideoScreen_SelectedIndex = false;
                Enabled = true;
            }


            // Marks that the automatic open has completed.
            IsIPcamAutoRun_OK = true;

        }


        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        Int32 MessageCB(Int32 wParam, Int32 lParam)
        {
            // Only 0 and 1 produce debug output; every value returns 0.
            switch (wParam)
            {
                case 0:
                    Debug.WriteLine("连接失败 ！", "WaitReceive_FindIPCam...");
                    break;
                case 1:
                    Debug.WriteLine("连接成功！", "WaitReceive_FindIPCam...");
                    break;


            }
            return 0;
        }


        private void AddDevices(NodeProperty property)
        {
            System.Windows.Forms.TreeView tree = treeDevices;


            // Only the five HH types, raw type values 17 to 47 and values above 53 get a tree
            // node; e.g. value 20 passes and 50 does not.
            if (property.DeviceType == DVS_MACHINE_TYPE.HH5201 ||
                property.DeviceType == DVS_MACHINE_TYPE.HH5001C ||
                property.DeviceType == DVS_MACHINE_TYPE.HH5002H ||
                property.DeviceType == DVS_MACHINE_TYPE.HH5001D ||
                property.DeviceType == DVS_MACHINE_TYPE.HH5004C ||
                ((Int32)property.DeviceType > 16 && (Int32)property.DeviceType < 48) ||
                (Int32)property.DeviceType > 53)
            {
                // The new node goes under every root node named "nodeNVS".
                foreach (System.Windows.Forms.TreeNode node in tree.Nodes)
                {
                    if (node.Name == "nodeNVS")
                    {
                        // The node is created and added only on the branch where the tree reports
                        // InvokeRequired, with the lambda run on the tree's thread by the blocking
                        // Invoke.
                        if (tree.InvokeRequired)
                        {

                            System.Action<NodeProperty> tem = x =>
                            {

                                // subNode is a form field, so after this it holds the latest node,
                                // which CreateNode reads.
                                subNode = new System.Windows.Forms.TreeNode();
                                subNode.Tag = property;

                                // The property keeps a link back to its own tree node.
                                property.hSelf = subNode;


                                if (property.ScreenNo == 0)
                                {
                                    subNode.Text = property.DisplayUserName;
                                }
                                else
                                {
                                    // A node with a screen number shows it as a suffix, e.g.
                                    // "Cam=S3".
                                    subNode.Text = property.DisplayUserName + "=S" + property.ScreenNo.ToString();
                                }


                                // A node with an empty IP is drawn in gray.
                                if (property.szIp == "")
                                    subNode.ForeColor = Color.Gray;


                                node.Nodes.Add(subNode);
                            };
                            tree.Invoke(tem, property);
                        }
                    }
                }
            }
            System.Action<string> act = x =>
            {
                tree.ExpandAll();
                tree.Enabled = true;

            };
            // Expanding and enabling the tree runs through Invoke whether or not a node was added.
            tree.Invoke(act, "");
        }



        private void CreateNode()
        {
            // Adds the node last stored in subNode by AddDevices as a root node of treeDevices.
            System.Windows.Forms.TreeNode node = subNode;
            // Add the node to the tree view.
            treeDevices.Nodes.AddRange(new System.Windows.Forms.TreeNode[] { node });



        }



    }



}
