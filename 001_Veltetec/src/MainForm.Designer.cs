using Veltetec.oComponent;
using System;
using System.Text;
using System.Windows.Forms;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        private void videoParam_CkWb_CheckedChanged(object sender, EventArgs e)
        {
            if (selectedCam != null)
            {
                if (selectedCam.StopSyncDevice) return;
                //校正准备取当前滑块的值
                Veltetec.oComponent.CheckBoxEx cb = (CheckBoxEx)sender;
                cb.Refresh();

                if (cb.Checked)
                {
                    selectedCam.WhiteBalance.Flag = 1;//启用自动白平衡
                    Delay(100);

                    //解决示教器白平衡方向和主控机相反
                    this.videoParam.TeWBR.TrackValueChaned -= new System.EventHandler(this.videoParam_TeWBR_IPCam_TrackValueChaned);
                    this.videoParam.TeWBG.TrackValueChaned -= new System.EventHandler(this.videoParam_TeWBG_IPCam_TrackValueChaned);
                    this.videoParam.TeWBB.TrackValueChaned -= new System.EventHandler(this.videoParam_TeWBB_IPCam_TrackValueChaned);
                    selectedCam.Aperture.Val = 327720;

                    this.videoParam.TeWBR.Value = selectedCam.Pan.Val;
                    this.videoParam.TeWBB.Value = selectedCam.Tilt.Val;
                    this.videoParam.TeWBG.Visible = false;

                    this.videoParam.TeWBR.TrackValueChaned += new System.EventHandler(this.videoParam_TeWBR_IPCam_TrackValueChaned);
                    this.videoParam.TeWBB.TrackValueChaned += new System.EventHandler(this.videoParam_TeWBB_IPCam_TrackValueChaned);
                    this.videoParam.TeWBG.TrackValueChaned += new System.EventHandler(this.videoParam_TeWBG_IPCam_TrackValueChaned);
                    this.videoParam.TeWBR.Enabled = this.videoParam.TeWBG.Enabled = this.videoParam.TeWBB.Enabled = false;
                }
                else
                {
                    selectedCam.WhiteBalance.Flag = 2;//禁用自动白平衡
                    this.videoParam.TeWBR.Enabled = this.videoParam.TeWBG.Enabled = this.videoParam.TeWBB.Enabled = true;

                    this.videoParam.TeWBR.TrackValueChaned -= new System.EventHandler(this.videoParam_TeWBR_IPCam_TrackValueChaned);
                    this.videoParam.TeWBG.TrackValueChaned -= new System.EventHandler(this.videoParam_TeWBG_IPCam_TrackValueChaned);
                    this.videoParam.TeWBB.TrackValueChaned -= new System.EventHandler(this.videoParam_TeWBB_IPCam_TrackValueChaned);
                    selectedCam.Aperture.Val = 327720;

                    this.videoParam.TeWBR.Value = selectedCam.Pan.Val;
                    this.videoParam.TeWBB.Value = selectedCam.Tilt.Val;

                    this.videoParam.TeWBR.TrackValueChaned += new System.EventHandler(this.videoParam_TeWBR_IPCam_TrackValueChaned);
                    this.videoParam.TeWBG.TrackValueChaned += new System.EventHandler(this.videoParam_TeWBG_IPCam_TrackValueChaned);
                    this.videoParam.TeWBB.TrackValueChaned += new System.EventHandler(this.videoParam_TeWBB_IPCam_TrackValueChaned);
                }
            }
            else if (selectedCam == null && mTeacherIPCam.Count == 0 && WiFiCameraIPList.Count >= 1 && Select_WiFiCamera_IP != "")
            {
                System.Windows.Forms.CheckBox cb = (System.Windows.Forms.CheckBox)sender;
                cb.Enabled = false;
                cb.Refresh();
                if (cb.Checked)
                {
                    WifiCameraSetVideoParam(9963788, 1);
                    this.videoParam.TeWBR.Enabled = this.videoParam.TeWBG.Enabled = this.videoParam.TeWBB.Enabled = false;
                    DelaySeconds(1);//等过1秒拿正确
                }
                else
                {
                    WifiCameraSetVideoParam(9963788, 0);
                    WifiCameraSetVideoParam(10094865, 32772);
                    WifiCamreaGetVideoPaam();//重新请求WiFiCameraVideoParm白平衡变量
                    wifiCameraVideoParm[0].TeR = wifiCameraVideoParm[0].Pan;
                    wifiCameraVideoParm[0].TeB = wifiCameraVideoParm[0].Tilt;
                    this.videoParam.TeWBR.TrackValueChaned -= new System.EventHandler(this.videoParam_TeWBR_IPCam_TrackValueChaned);
                    this.videoParam.TeWBR.Value = wifiCameraVideoParm[0].TeR;
                    this.videoParam.TeWBR.TrackValueChaned += new System.EventHandler(this.videoParam_TeWBR_IPCam_TrackValueChaned);
                    this.videoParam.TeWBR.Refresh();

                    this.videoParam.TeWBG.Visible = this.videoParam.LbG.Visible = false;


                    this.videoParam.TeWBB.TrackValueChaned -= new System.EventHandler(this.videoParam_TeWBB_IPCam_TrackValueChaned);
                    this.videoParam.TeWBB.Value = wifiCameraVideoParm[0].TeB;
                    this.videoParam.TeWBB.TrackValueChaned += new System.EventHandler(this.videoParam_TeWBB_IPCam_TrackValueChaned);
                    this.videoParam.TeWBR.Enabled = this.videoParam.TeWBG.Enabled = this.videoParam.TeWBB.Enabled = true;
                }
                cb.Enabled = true;
                cb.Refresh();
                return;
            }
            else
            {
                System.Windows.Forms.CheckBox cb = (System.Windows.Forms.CheckBox)sender;
                cb.Enabled = false;
                cb.Refresh();
                if (cb.Checked)
                {

                    //开始进入自动
                    bool isOps = HttpSetAutoWb(Pttp_IP_select, 0);
                    if (!isOps)
                        isOps = HttpSetAutoWb(Pttp_IP_select, 0);
                    this.videoParam.TeWBR.Enabled = this.videoParam.TeWBG.Enabled = this.videoParam.TeWBB.Enabled = false;
                    //重新将上拉地址栏的值
                    isOps = HttpRefreshUIWB();
                    DelaySeconds(2);//等过2秒拿正确
                }
                else
                {
                    //开始进入手动
                    DelaySeconds(2);

                    bool isOps = HttpSetAutoWb(Pttp_IP_select, 1);//成功后会去同步当前SDK值
                    if (!isOps)
                        isOps = HttpSetAutoWb(Pttp_IP_select, 1);

                    before_TeWBR_value = -1;
                    before_TeWBG_Value = -1;
                    before_TeWBB_Value = -1;

                    isOps = HttpRefreshUIWB();

                    this.videoParam.TeWBR.Enabled = this.videoParam.TeWBG.Enabled = this.videoParam.TeWBB.Enabled = true;

                    SaveAutoWbTo_R = this.videoParam.TeWBR.Value;
                    SaveAutoWbTo_B = this.videoParam.TeWBB.Value;

                    if (this.Pttp_DVS_MACHINE_TYPE_select != DVS_MACHINE_TYPE.G34K
                   && this.Pttp_DVS_MACHINE_TYPE_select != DVS_MACHINE_TYPE.USBCamer1200APP
                   && this.Pttp_DVS_MACHINE_TYPE_select != DVS_MACHINE_TYPE.USBCamer1200Network
                    && this.Pttp_DVS_MACHINE_TYPE_select != DVS_MACHINE_TYPE.IMX678)
                    {
                        this.videoParam.CkExposure.Checked = false;
                    }
                }
                cb.Enabled = true;
            }
        }
        private bool HttpRefreshUIWB()
        {
            bool isOps = HttpGetWB(Pttp_IP_select, ref isAwb, ref wbR, ref wbG, ref wbB);
            if (!isOps)
                isOps = HttpGetWB(Pttp_IP_select, ref isAwb, ref wbR, ref wbG, ref wbB);

            this.videoParam.TeWBR.TrackValueChaned -= new System.EventHandler(this.videoParam_TeWBR_IPCam_TrackValueChaned);
            Int32 temp = mAWBUshortToInt(wbR);
            this.videoParam.TeWBR.Value = temp;
            this.videoParam.TeWBR.TrackValueChaned += new System.EventHandler(this.videoParam_TeWBR_IPCam_TrackValueChaned);


            this.videoParam.TeWBG.TrackValueChaned -= new System.EventHandler(this.videoParam_TeWBG_IPCam_TrackValueChaned);
            Int32 temp1 = mAWBUshortToInt(wbG);
            this.videoParam.TeWBG.Value = temp1;
            this.videoParam.TeWBG.TrackValueChaned += new System.EventHandler(this.videoParam_TeWBG_IPCam_TrackValueChaned);


            this.videoParam.TeWBB.TrackValueChaned -= new System.EventHandler(this.videoParam_TeWBB_IPCam_TrackValueChaned);
            Int32 temp2 = mAWBUshortToInt(wbB);
            this.videoParam.TeWBB.Value = temp2;
            this.videoParam.TeWBB.TrackValueChaned += new System.EventHandler(this.videoParam_TeWBB_IPCam_TrackValueChaned);

            return isOps;
        }
        private bool HttpSetAutoWb(string sIP, byte isAwb)
        {
            //isAwb：0自动，1手动
            try
            {
                int AckTimeOut = 5000; //超时
                String sUrlAddr = "";
                string objQCStr = "";
                if (isAwb == 0)
                    objQCStr = "auto";
                else
                    objQCStr = "manual";
                sUrlAddr = @"http://" + sIP + @"/cgi-bin/awbparam_cgi?action=set&user=" + Login("CameraUser") + @"&pwd=" + Login("CameraPassword") + @"&" + @"AutoAwb=" + objQCStr;
                bool b = Glabal.SetAllowUnsafeHeaderParsing(true);//允许不安全的标头解析
                System.Net.HttpWebRequest httpReq = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(sUrlAddr);
                httpReq.Method = "GET";
                httpReq.ContentType = "text/html;charset=UTF-8";
                httpReq.KeepAlive = false;
                httpReq.ProtocolVersion = System.Net.HttpVersion.Version10;
                httpReq.Timeout = AckTimeOut;
                Encoding RdEncodeType = Encoding.GetEncoding("utf-8");//设置返回值编码类型
                System.Net.HttpWebResponse HttpRsp = (System.Net.HttpWebResponse)httpReq.GetResponse();
                System.IO.StreamReader readStream = new System.IO.StreamReader(HttpRsp.GetResponseStream(), RdEncodeType);
                string textInfo = readStream.ReadToEnd();
                readStream.Close();
                HttpRsp.Close();

                return true;

            }
            catch (System.Exception ex)
            {
                writeLog("Error99");
                writeLog(ex.ToString());
                return false;
            }
        }

        public void NoMsgListGettingloginFpt_oThrea_void()
        {
            bool B1 = LoginFtp();
            if (B1)
            {
                Download_NoMsgList("NoMsgList.txt", "NoMsgList.txt");
            }
        }

        public void DownLoadingloginFpt_oThrea_void()
        {
            bool B1 = LoginFtp();
            if (B1)
            {
                btDownload(Camera_User_Info.rand_fileName, Camera_User_Info.DonwingFileName);
            }
        }

        //白平衡调节通道

        private bool HttpSetManualWb_Adj(string sIP, AdjWb_Mode adjwb_mode, int wbValue)
        {
            try
            {
                int AckTimeOut = MAX_SIZE_DEVICE_DESCRIPTION; //超时
                String sUrlAddr = "";

                if (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200Network
                    || Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.IMX678)
                {
                    UInt16 value = (UInt16)wbValue;
                    Console.WriteLine("test111-设置R值=" + value.ToString() + "," + sIP.ToString());
                    if (adjwb_mode == AdjWb_Mode.WB_R)
                        sUrlAddr = @"http://" + sIP + @"/cgi-bin/awbparam_cgi?action=set&user=" + Login("CameraUser") + @"&pwd=" + Login("CameraPassword") + @"&" + @"AutoAwb=manual&AwbRedS=" + value.ToString();
                    else if (adjwb_mode == AdjWb_Mode.WB_G)
                        sUrlAddr = @"http://" + sIP + @"/cgi-bin/awbparam_cgi?action=set&user=" + Login("CameraUser") + @"&pwd=" + Login("CameraPassword") + @"&" + @"AutoAwb=manual&AwbGreenS=" + value.ToString();
                    else if (adjwb_mode == AdjWb_Mode.WB_B)
                        sUrlAddr = @"http://" + sIP + @"/cgi-bin/awbparam_cgi?action=set&user=" + Login("CameraUser") + @"&pwd=" + Login("CameraPassword") + @"&" + @"AutoAwb=manual&AwbBlueS=" + value.ToString();
                }
                else
                {
                    UInt16 value = (UInt16)mAWBIntToUshort(wbValue);//Int转UInt16
                    if (adjwb_mode == AdjWb_Mode.WB_R)
                        sUrlAddr = @"http://" + sIP + @"/cgi-bin/awbparam_cgi?action=set&user=" + Login("CameraUser") + @"&pwd=" + Login("CameraPassword") + @"&" + @"AutoAwb=manual&AwbRed=" + value.ToString();
                    else if (adjwb_mode == AdjWb_Mode.WB_G)
                        sUrlAddr = @"http://" + sIP + @"/cgi-bin/awbparam_cgi?action=set&user=" + Login("CameraUser") + @"&pwd=" + Login("CameraPassword") + @"&" + @"AutoAwb=manual&AwbGreen=" + value.ToString();
                    else if (adjwb_mode == AdjWb_Mode.WB_B)
                        sUrlAddr = @"http://" + sIP + @"/cgi-bin/awbparam_cgi?action=set&user=" + Login("CameraUser") + @"&pwd=" + Login("CameraPassword") + @"&" + @"AutoAwb=manual&AwbBlue=" + value.ToString();
                }
                
                bool b = Glabal.SetAllowUnsafeHeaderParsing(true);//允许不安全的标头解析
                System.Net.HttpWebRequest httpReq = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(sUrlAddr);
                httpReq.Method = "GET";
                httpReq.ContentType = "text/html;charset=UTF-8";
                httpReq.KeepAlive = false;
                httpReq.ProtocolVersion = System.Net.HttpVersion.Version10;
                httpReq.Timeout = AckTimeOut;
                Encoding RdEncodeType = Encoding.GetEncoding("utf-8");//设置返回值编码类型
                System.Net.HttpWebResponse HttpRsp = (System.Net.HttpWebResponse)httpReq.GetResponse();
                System.IO.StreamReader readStream = new System.IO.StreamReader(HttpRsp.GetResponseStream(), RdEncodeType);
                string textInfo = readStream.ReadToEnd();
                readStream.Close();
                HttpRsp.Close();

                return true;

            }
            catch (System.Exception ex)
            {
                writeLog("Error100");
                writeLog(ex.ToString());
                return false;
            }
        }



        //白平衡R值
        public void videoParam_TeWBR_void()
        {
            try
            {
                int before_count = videoParam_TeWBR_count;

                if (selectedCam.IsBacklightCompensation)
                {
                    if (selectedCam.comport != null && selectedCam.comport.IsOpen)
                    {
                        selectedCam.Aperture.Val = 40;
                        selectedCam.Pan.Val = this.videoParam.TeWBR.Value;
                    }
                    else
                    {
                        oDshowEx.SetDeviceProperty(selectedCam.DevPtr, 1, 3, this.videoParam.TeWBR.Value, 2, "");
                    }
                }
                else
                {
                    selectedCam.Aperture.Val = 40;
                    selectedCam.Pan.Val = this.videoParam.TeWBR.Value;
                }
                videoParam_TeWBR_oThread = null;
                videoParam_TeWBR_count = 0;//清0操作

            }
            catch (Exception ex)
            {
                videoParam_TeWBR_oThread = null;
                videoParam_TeWBR_count = 0;//清0操作
            }
        }
        private void videoParam_TeWBR_IPCam_TrackValueChaned(object sender, EventArgs e)
        {

            if (selectedCam != null)
            {
                if (selectedCam.StopSyncDevice) return;

                videoParam_TeWBR_void();
                this.videoParam.TeWBR.Refresh();
            }
            else if (selectedCam == null && mTeacherIPCam.Count == 0 && WiFiCameraIPList.Count >= 1 && Select_WiFiCamera_IP != "")
            {

                WifiCameraSetVideoParam(10094865, 4);//设置成手动设置拉流对比度
                WifiCameraSetVideoParam(10094856, this.videoParam.TeWBR.Value);//设置成手动拉流R值
                return;
            }
            else
            {
                Delay(MAX_PULL_ADDR_NUM);
                if (before_TeWBR_value == this.videoParam.TeWBR.Value)
                {
                    return;
                }
                bool isOps = HttpSetManualWb_Adj(Pttp_IP_select, AdjWb_Mode.WB_R, this.videoParam.TeWBR.Value);
                if (!isOps)
                    isOps = HttpSetManualWb_Adj(Pttp_IP_select, AdjWb_Mode.WB_R, this.videoParam.TeWBR.Value);

                before_TeWBR_value = this.videoParam.TeWBR.Value;
            }
        }

        //白平衡G值
        public void videoParam_TeWBG_void()
        {
            try
            {
                int before_count = videoParam_TeWBG_count;

                videoParam_TeWBG_count = 0;//清0操作

            }
            catch (Exception ex)
            {
                videoParam_TeWBG_count = 0;//清0操作
            }
        }

        private void videoParam_TeWBG_IPCam_TrackValueChaned(object sender, EventArgs e)
        {
            if (selectedCam != null)
            {
                videoParam_TeWBG_void();
                this.videoParam.TeWBG.Refresh();
            }
            else
            {
                Delay(MAX_PULL_ADDR_NUM);
                if (before_TeWBG_Value == this.videoParam.TeWBG.Value)
                {
                    return;
                }
                bool isOps = HttpSetManualWb_Adj(Pttp_IP_select, AdjWb_Mode.WB_G, this.videoParam.TeWBG.Value);
                if (!isOps)
                    isOps = HttpSetManualWb_Adj(Pttp_IP_select, AdjWb_Mode.WB_G, this.videoParam.TeWBG.Value);

                before_TeWBG_Value = this.videoParam.TeWBG.Value;
            }
        }



        //白平衡B值

        public void videoParam_TeWBB_void()
        {
            try
            {
                int before_count = videoParam_TeWBB_count;


                if (selectedCam.IsBacklightCompensation)
                {
                    if (selectedCam.comport != null && selectedCam.comport.IsOpen)
                    {
                        selectedCam.Aperture.Val = 40;
                        selectedCam.Tilt.Val = this.videoParam.TeWBB.Value;
                    }
                    else
                    {
                        oDshowEx.SetDeviceProperty(selectedCam.DevPtr, 1, 6, this.videoParam.TeWBB.Value, 2, "");
                    }
                }
                else
                {
                    selectedCam.Aperture.Val = 40;
                    selectedCam.Tilt.Val = this.videoParam.TeWBB.Value;
                }
                videoParam_TeWBB_oThread = null;
                videoParam_TeWBB_count = 0;//清0操作

            }
            catch (Exception ex)
            {
                videoParam_TeWBB_oThread = null;
                videoParam_TeWBB_count = 0;//清0操作
            }
        }

        private void videoParam_TeWBB_IPCam_TrackValueChaned(object sender, EventArgs e)
        {
            if (selectedCam != null)
            {

                if (selectedCam.StopSyncDevice) return;

                videoParam_TeWBB_void();
                this.videoParam.TeWBB.Refresh();
            }
            else if (selectedCam == null && mTeacherIPCam.Count == 0 && WiFiCameraIPList.Count >= 1 && Select_WiFiCamera_IP != "")
            {
                WifiCameraSetVideoParam(10094865, 4);//设置成手动设置拉流对比度
                WifiCameraSetVideoParam(10094857, this.videoParam.TeWBB.Value);//设置成手动拉流B值
                return;
            }
            else
            {
                Delay(MAX_PULL_ADDR_NUM);
                if (before_TeWBB_Value == this.videoParam.TeWBB.Value)
                {
                    return;
                }
                bool isOps = HttpSetManualWb_Adj(Pttp_IP_select, AdjWb_Mode.WB_B, this.videoParam.TeWBB.Value);
                if (!isOps)
                    isOps = HttpSetManualWb_Adj(Pttp_IP_select, AdjWb_Mode.WB_B, this.videoParam.TeWBB.Value);


                before_TeWBB_Value = this.videoParam.TeWBB.Value;

            }

        }
        #region 采集器相关
        //关闭采集器校正线程
        private void Close_grabberThread()
        {
            try
            {
                Is_Open_grabberThread = false; //采集器
                this.cbPreRes.Enabled = this.cbPreFormat.Enabled = true;
                IsCheckUSBCamera1200_ImageOK = true;

                pb_SSKDK0.Dock = DockStyle.None;
                pb_SSKDK0.Visible = false;
                this.btqiaozhinsheng.Selected = this.btpinjin.Selected = this.btpinjinAuto.Selected = false;
                if (selectedCam != null)
                {


                    selectedCam.PreviewRes = selectedCam.SnapRes = befor_PreviewRes;
                    this.cbPreRes.SelectedItem = selectedCam.PreviewRes;
                    selectedCam.HwndParent = before_selectedCam_HwndParent;

                    selectedCam.PreRegion = before_selectedCam_PreRegion;
                    selectedCam.WndMode = ZoomMode.FitSizeFill;

                }

                if (grabberform != null)
                {
                    if (!grabberform.IsDisposed)
                    {
                        grabberform.Close();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        //在打开采集器前保存所有相关控件的状态
        private void grabberForm_Open_GetbeforeAllEnabled()
        { 
            before_videoParam_btInputParm_Enabled = videoParam.btInputParm.Enabled;
            before_videoParam_btOutPutPam_Enabled = videoParam.btOutPutPam.Enabled;

            before_btOpenFile = btOpenFile.Enabled;
            before_btsave = btsave.Enabled;
            before_btReCamera = btReCamera.Enabled;
            before_btefModifyReSize = btefModifyReSize.Enabled;
            before_btDrag = btDrag.Enabled;
            before_btUndo = btUndo.Enabled;
            before_btRedo = btRedo.Enabled;
            before_btDel = btDel.Enabled;
            before_btSpit9Screen = btSpit9Screen.Enabled;
            before_btfitFilp = btfitFilp.Enabled;
            before_btFitMirrow = btFitMirrow.Enabled;
            before_btSnapshot = btSnapshot.Enabled;
            before_btContinueSnap = btContinueSnap.Enabled;
            before_btRecord = btRecord.Enabled;
            before_btqiaozhinsheng = btqiaozhinsheng.Enabled;
            before_btautoqiaozhinsheng = btautoqiaozhinsheng.Enabled;
            before_btpinjinAuto = btpinjinAuto.Enabled;
            before_btqeiqi = btqeiqi.Enabled;
            before_btAutoFocus = btAutoFocus.Enabled;
            before_btLighting = btLighting.Enabled;
            before_btMsg_Ask = btMsg_Ask.Enabled;
            before_btFileManageForm = btFileManageForm.Enabled;
            before_btRighTop_tList = btRighTop_tList.Enabled;
            before_btDianPingNew = btDianPingNew.Enabled;
            before_btSetting = btSetting.Enabled;
            before_btCameraList = btCameraList.Enabled;
            before_btVideoSetting = btVideoSetting.Enabled;
            before_btMeause_t = btMeause_t.Enabled;
            before_btDianPingDraw = btDianPingDraw.Enabled;
            before_btCorross = btCorross.Enabled;
            before_cbPreRes_Enabled = cbPreRes.Enabled;
            before_cbPreFormat_Enabled = cbPreFormat.Enabled;
            before_btMuliChannel_Enabled = btMuliChannel.Enabled;
            before_btColorMuliChannel_Enabled = btColorMuliChannel.Enabled;
        }

        //将窗口控件设置为false
        private void grabberForm_SetAllEnabled_false()
        {
            videoParam.btInputParm.Enabled = false;
            videoParam.btOutPutPam.Enabled = false;
            btOpenFile.Enabled = false;
            btsave.Enabled = false;
            btReCamera.Enabled = false;
            btefModifyReSize.Enabled = false;
            btDrag.Enabled = false;
            btUndo.Enabled = false;
            btRedo.Enabled = false;
            btDel.Enabled = false;
            btSpit9Screen.Enabled = false;
            btfitFilp.Enabled = false;
            btFitMirrow.Enabled = false;
            btSnapshot.Enabled = false;
            btContinueSnap.Enabled = false;
            btRecord.Enabled = false;
            btqiaozhinsheng.Enabled = false;
            btautoqiaozhinsheng.Enabled = false;
            btpinjin.Enabled = btpinjinAuto.Enabled = false;
            btAutoFocus.Enabled = false;
            btLighting.Enabled = false;
            btMsg_Ask.Enabled = false;
            btFileManageForm.Enabled = false;
            btRighTop_tList.Enabled = false;
            btDianPingNew.Enabled = false;
            btSetting.Enabled = false;
            btqeiqi.Enabled = false;
            btMeause_t.Enabled = false;
            btDianPingDraw.Enabled = false;
            cbPreRes.Enabled = false;
            cbPreFormat.Enabled = false;
            btMuliChannel.Enabled = false;
            btColorMuliChannel.Enabled = false;
        }
        #endregion
    }

}
