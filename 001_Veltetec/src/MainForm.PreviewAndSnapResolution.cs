/*
 * Handles changes to the live preview and snapshot settings for the main window's cameras. A
 * change of preview resolution takes one of two paths. For a USB camera it stops the current
 * preview and clears the grabber, the file-reading thread and the overlay state, then applies and
 * saves the new resolution and restarts preview and, optionally, push streaming. For the networked
 * camera types it asks the device over HTTP to switch resolution on a worker task, then restarts
 * RTSP decoding on the UI thread through ReceiveRtsp. Selection handlers are detached while combo
 * boxes are refilled or reselected in code, and the StopSyncDevice flag makes a reentrant call
 * return early.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using AForge.Video;
using System.Threading;
using Veltetec.oComponent;
using System.Linq;
using AxKoDrawLib;
using Veltetec.oTool;
using System.Threading.Tasks;
using System.Data;
using Application = System.Windows.Forms.Application;
using Label = System.Windows.Forms.Label;
using DataTable = System.Data.DataTable;
using SmartRelayDemo;
using System.Management;
using Veltetec.Connect;
using Newtonsoft.Json.Linq;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// 发送网络数据到hw_player
        /// </summary>
        private void ReceiveRtsp()
        {
            // Waits two seconds before creating the decoder; when reached from the
            // resolution-change continuation this runs on the UI thread, after the device has
            // accepted the new resolution over HTTP.
            DelaySeconds(2);

            //创建解码的handle      
            hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl = default;//解码指针
            // A fresh decoder control is created and stored on the player for the selected window;
            // the network resolution-change path destroys the previous control before this method
            // runs.
            hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl = Decode_CreateCtrl();
            if (hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl == default)
            {
                //播放器创建出错
            }
            // The last known frame size is copied into locals before it is zeroed, so the
            // 2400-wide test further down still sees the size of the previous stream.
            int nwidth = hw_Players[wnds.SelectedWindowIndex].nwidth;
            int nheight = hw_Players[wnds.SelectedWindowIndex].nheight;
            // Registers mVideoSizeCallback on the new control, passing the control itself as the
            // callback's user argument.
            Decode_SetVideoSizeCallBack(hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl, mVideoSizeCallback, hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl);
            // Both stored dimensions are cleared to 0 for the new stream; the previous size
            // survives only in the two locals.
            hw_Players[wnds.SelectedWindowIndex].nwidth = hw_Players[wnds.SelectedWindowIndex].nheight = 0;
            // Finds the network adapter whose IP matches HostIP; when none matches the result is
            // null, the LAN test is false, and the av0_1 path is used unless an earlier case
            // applies.
            var netCard = listNetCards.FirstOrDefault(x => x.IP == HostIP.ToString());

            //接收图像数据
            //网络版u1200部分型号码流地址开发商的开发不太规范，统一先用irx174处理，
            if (hw_Players[wnds.SelectedWindowIndex].ExpType == DVS_MACHINE_TYPE.IMX174_1)
            {
                int url = Decode_StartVideo
                    (hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl, zheima_mode,
                    wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Handle,
                    ("rtsp://" + hw_Players[wnds.SelectedWindowIndex].IP.ToString() + "/av0_0"));
            }
            else if (hw_Players[wnds.SelectedWindowIndex].WifiMode_ver_2 != -1 && hw_Players[wnds.SelectedWindowIndex].WifiMode_ver_2 > 5)
            {
                int url = Decode_StartVideo
                    (hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl, zheima_mode,
                    wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Handle,
                    ("rtsp://" + hw_Players[wnds.SelectedWindowIndex].IP.ToString() + "/av0_0"));
            }
            else if(nwidth== 2400)
            {
                int url = Decode_StartVideo
                    (hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl, zheima_mode,
                    wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Handle,
                    ("rtsp://" + hw_Players[wnds.SelectedWindowIndex].IP.ToString() + "/av0_0"));
            }
            else if (netCard?.NetworkType == NetworkType.Lan)
            {
                int url = Decode_StartVideo
                    (hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl, zheima_mode,
                    wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Handle,
                    ("rtsp://" + hw_Players[wnds.SelectedWindowIndex].IP.ToString() + "/av0_0"));
            }
            else
            {
                // The only case that opens the av0_1 stream path; it is reached when none of the
                // earlier conditions hold.
                int url = Decode_StartVideo
                    (hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl, zheima_mode,
                    wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Handle,
                    ("rtsp://" + hw_Players[wnds.SelectedWindowIndex].IP.ToString() + "/av0_1"));
            }
            // Marks the player as playing once the stream start call has returned.
            hw_Players[wnds.SelectedWindowIndex].IsPlaying = true;

            // The IMX174_1 camera at the "1920×1080 30" preview entry gets exposure type 8192;
            // every other case uses the numeric value of the player's ExpType.
            if (hw_Players[wnds.SelectedWindowIndex].ExpType == DVS_MACHINE_TYPE.IMX174_1 && ((ComboBox)cbPreRes).SelectedItem.ToString() == "1920×1080 30")
            {
                this.videoParam.TeExposure.Exptype = 8192;
            }
            else
            {
                this.videoParam.TeExposure.Exptype = (int)hw_Players[wnds.SelectedWindowIndex].ExpType;
            }

            //补偿亮度
            if (!this.videoParam.CkExposure.Checked)
            {
                // With auto exposure off, the exposure value is moved one step away and then set
                // back to its original value. It steps down when already at Max, so the temporary
                // value stays in range, and the net value is unchanged. Example: 50 of Max 100
                // goes 51 then 50; 100 goes 99 then 100.
                if (this.videoParam.TeExposure.Value == this.videoParam.TeExposure.Max)
                {
                    int nexp = this.videoParam.TeExposure.Value;
                    this.videoParam.TeExposure.Value = this.videoParam.TeExposure.Value - 1;
                    this.videoParam.TeExposure.Value = nexp;
                }
                else
                {
                    int nexp = this.videoParam.TeExposure.Value;
                    this.videoParam.TeExposure.Value = this.videoParam.TeExposure.Value + 1;
                    this.videoParam.TeExposure.Value = nexp;
                }
            }
            ((ComboBox)cbPreFormat).Enabled = cbPreRes.Enabled = true;

            // Called last, after both combo boxes are enabled again, with the text of the selected
            // preview resolution.
            SetCbSelsetDiaoDinItems(((ComboBox)cbPreRes).SelectedItem.ToString());
        }
        /// <summary>
        /// 预览选项更改函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CbPreviewRes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With one item or none there is no other resolution to switch to, so the handler does
            // nothing.
            if (((ComboBox)cbPreRes).Items.Count <= 1)
                return;


            // Closes cf if it is showing, before the preview is torn down.
            if (cf!=null&& cf.Visible==true)
            {
                cf.Close();
            }

            //选择USB摄像头
            if (selectedCam != null)
            {
                // StopSyncDevice is held true while this method sets the combo selection itself
                // after an H264 restart, so that reentrant call returns here instead of restarting
                // the preview again.
                if (selectedCam.StopSyncDevice)
                    return;

                var previewRes = ((ComboBox)cbPreRes).SelectedItem as string;
                // "jsrh1" and "jsrh2" are sender values that force a restart, because the
                // unchanged-resolution check is skipped for them. "jsrh1" replaces the selection
                // with "1920×1080", and "jsrh2" clears the selection of btautoqiaozhinsheng. Any
                // other sender returns early when the camera already uses the selected resolution.
                if (sender != null && sender.ToString()!= "jsrh1" && sender.ToString() != "jsrh2")
                {
                    if (selectedCam.PreviewRes.Equals(previewRes))
                        return;
                }
                else
                {
                    if(sender.ToString() == "jsrh1")
                    {
                        previewRes = "1920×1080";
                    }

                    if (sender.ToString() == "jsrh2")
                    {
                        btautoqiaozhinsheng.Selected = false;
                    }
                    
                }

                // On cameras whose USB preview maximum width is 2400, aspect-ratio entries become
                // concrete sizes: "4:3" becomes "2400×1800" and "16:9" becomes "2400×1350". Other
                // strings containing a colon are left as they are.
                if(AppSetZentatoId.Variables.UsbMax_PreviewRes_Width == 2400)
                {
                    if(previewRes.Contains(":"))
                    {
                        if (previewRes == "4:3")
                        {
                            previewRes = "2400×1800";
                        }
                        else if (previewRes == "16:9")
                        {
                            previewRes = "2400×1350";
                        }
                    }
                }

                ((ComboBox)cbPreRes).Enabled = ((ComboBox)cbPreFormat).Enabled = false;
                
                // Saves the enabled state of the toolbar buttons so they can be restored once the
                // new preview is running; btpinjin is later restored from the saved btpinjinAuto
                // state.
                before_btRecord = this.btRecord.Enabled;
                before_btqiaozhinsheng = this.btqiaozhinsheng.Enabled;
                before_btautoqiaozhinsheng = this.btautoqiaozhinsheng.Enabled;
                before_btpinjinAuto = this.btpinjinAuto.Enabled;
                before_btAutoFocus = this.btAutoFocus.Enabled;
                before_btLighting = this.btLighting.Enabled;
                before_btCorross = this.btCorross.Enabled;
                this.btRecord.Enabled = this.btqiaozhinsheng.Enabled = this.btpinjin.Enabled = this.btpinjinAuto.Enabled = false;
            

                // Stops the file-reading thread before switching; it is started again near the end
                // when hudong_mode is 0.
                if (oThrea_ddd_FromFile != null)
                {
                    oThrea_ddd_FromFile.Abort();
                    oThrea_ddd_FromFile = null;
                }
                // b records whether a grabber form existed and was not disposed. The grabber
                // thread is closed now and reopened at the end only when b is true.
                bool b = false;
                if (grabberform != null)                
                    if (!grabberform.IsDisposed)
                        b= true;

                if (b)
                {
                    Close_grabberThread();
                }
                // Resets the multi-screen overlay (entity operation, result text, both
                // output/delete lists, status and all tags) before the resolution changes.
                IsCheckUSBCamera1200_ImageOK = false;
                MultipleScreen.KoEntityOperate(20, 0);
                tbResult.Text = "";
                MultipleScreen_output1.Clear();
                MultipleScreen_delSave1.Clear();
                MultipleScreen.KoResetStatus();
                MultipleScreen.KoDeleteAllTag();
                // If the cross rule is showing for the first window, it is hidden and its
                // snap-save flag is cleared; both lists are checked for length first.
                if (VideoShowRusIsShow.Count>0)
                {
                    if (VideoShowRusIsShow[0])
                    {
                        if (VideoRusIsSnapSave.Count > 0)
                            VideoRusIsSnapSave[0] = false;

                        VideoShowRusIsShow[0] = false;
                        MultipleScreen.KoShowCrossRule(0);
                    }
                }

                H264DestScreen();

                // In hudong_mode 0 the camera is put into the stopping state before its resolution
                // is changed.
                if (hudong_mode == 0)
                {
                    selectedCam.VideoStatus = VideoStatus.Stoping;
                }
                // For the IMX174_1 camera the selection string also carries the frame rate, and
                // the string is kept in Glabal._IMX174Frame.
                if (selectedCam.ExpType == DVS_MACHINE_TYPE.IMX174_1)
                {
                    Glabal._IMX174Frame = previewRes;

                    // Splitting on 'P' and space turns "1920×1080 30" into ["1920×1080", "30"], so
                    // Get_pFps becomes 30 and, being at most 31, sets exposure type 8192; a rate
                    // such as 60 sets exposure type 88.
                    string[] spres = previewRes.Split(new char[] { 'P', ' ' });
                    if (spres.Length > 1)
                    {
                        selectedCam.Get_pFps = int.Parse(spres[1]);
                    }
                    
                    //补偿亮度
                    if (spres.Length >= 2)
                    {
                        float fres = StringToFloat(spres[1]);

                        if (fres <= 31)
                            this.videoParam.TeExposure.Exptype = 8192;
                        else
                            this.videoParam.TeExposure.Exptype = 88;
                    }

                    // Same one-step-away-and-back exposure nudge as in ReceiveRtsp, applied after
                    // the exposure type has been chosen from the frame rate.
                    if (!this.videoParam.CkExposure.Checked)
                    {
                        if (this.videoParam.TeExposure.Value == this.videoParam.TeExposure.Max)
                        {
                            int nexp = this.videoParam.TeExposure.Value;
                            this.videoParam.TeExposure.Value = this.videoParam.TeExposure.Value - 1;
                            this.videoParam.TeExposure.Value = nexp;
                        }
                        else
                        {
                            int nexp = this.videoParam.TeExposure.Value;
                            this.videoParam.TeExposure.Value = this.videoParam.TeExposure.Value + 1;
                            this.videoParam.TeExposure.Value = nexp;
                        }
                    }
                }
                // The snapshot resolution is kept equal to the preview resolution, with the
                // VERTRES wait between the two assignments.
                selectedCam.PreviewRes = previewRes;
                Delay(VERTRES);//有延时处理时长这里延时后在处理，其他地方不需要延时
                selectedCam.SnapRes = previewRes;

                // Both selection handlers are detached while the lists are rebuilt and reselected,
                // so clearing and refilling does not re-enter this method or the format handler.
                cbPreRes.SelectedIndexChanged -= CbPreviewRes_SelectedIndexChanged;
                cbPreFormat.SelectedIndexChanged -= cbPreFormat_SelectedIndexChanged;
                cbPreFormat.SelectedItem = selectedCam.PreviewFormat;
                // Looks up the resolutions for the camera's current format and rebuilds the list
                // in sorted order.
                var dicResformat = selectedCam.ResolutionFormatMapper[selectedCam.PreviewFormat];
                cbPreRes.Items.Clear();
                cbPreRes.Items.AddRange(dicResformat.ToArray());
                selectedCam.SortResComboBox(cbPreRes);
                // Selects the first entry that contains previewRes as a substring, so "1920×1080"
                // would match "1920×1080 30". When no entry contains it, First throws
                // InvalidOperationException.
                cbPreRes.SelectedItem = dicResformat.First(x => x.Contains(previewRes));
                cbPreFormat.SelectedIndexChanged += cbPreFormat_SelectedIndexChanged;
                cbPreRes.SelectedIndexChanged += CbPreviewRes_SelectedIndexChanged;

                if (((ComboBox)cbPreRes).SelectedItem != null)
                {
                    HHSDK.HH_CHANNEL_INFO_SIMPLE sChInfo = default(HHSDK.HH_CHANNEL_INFO_SIMPLE);//通道信息结构体
                    HHSDK.HHAV_INFO sAVInfo = default(HHSDK.HHAV_INFO);//音视频信息结构体
                    // Parses the new preview resolution into ddMainWidth and ddMainHeight, which
                    // feed the zoom calculation, the INI file and the 5184-width check at the end.
                    ReadResToInt(selectedCam.PreviewRes.ToString(), ref ddMainWidth, ref ddMainHeight);
                    sAVInfo.nVideoWidth = ddMainWidth;
                    sAVInfo.nVideoHeight = ddMainHeight;

                    // The same width and height are written as both the default preview size and
                    // the default snapshot size under DefaultCam in the product's settings INI
                    // file.
                    oLang.WritePrivateProfileString("DefaultCam", "DefaultCamPreviewResH", ddMainHeight.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("DefaultCam", "DefaultCamPreviewResW", ddMainWidth.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");

                    oLang.WritePrivateProfileString("DefaultCam", "DefaultCamSnapResH", ddMainHeight.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("DefaultCam", "DefaultCamSnapResW", ddMainWidth.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                    // IsOpenImage is true only while the zoom mode and ratio are computed; a
                    // single-screen layout uses mn1ScreenSetWindowMode, otherwise SetWindowMode.
                    IsOpenImage = true;
                    Point pt = new Point(0, 0);
                    Size mdSize = new Size(0, 0);//网络版子窗口大小

                    //计算缩放模式和缩放率
                    if (wnds.ScreenNumber==1)
                        videoInfo[0].ZoomValue = mn1ScreenSetWindowMode(videoInfo[0].ZoomMode, sAVInfo.nVideoWidth, sAVInfo.nVideoHeight, 1, ref pt, ref mdSize);
                    else
                        videoInfo[0].ZoomValue = SetWindowMode(videoInfo[0].ZoomMode, sAVInfo.nVideoWidth, sAVInfo.nVideoHeight, 1, ref pt, ref mdSize);

                    IsOpenImage = false;
                    //usb相机打开视频
                    wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible = false;
                    // When H264 is the preview format and IsTwoCameraVoid is false, preview is
                    // first opened in MJPG and switched to H264 afterwards;
                    // Is_OpenCam_MJPG_To_H264 marks this two-stage open.
                    if (selectedCam.PreviewFormat == "H264" && !IsTwoCameraVoid() )
                    {
                        Is_OpenCam_MJPG_To_H264 = true;
                        selectedCam.PreviewFormat = "MJPG";
                        Delay(300);
                    }

                    // Preview is attached to the first video panel, using its handle and client
                    // area as the display region in fill mode; setting VideoStatus to Previewing
                    // comes last, after these properties are in place.
                    selectedCam.MultiThreadPreview = false;

                    selectedPanel = wnds.VideoSourPlayerlist[0];
                    selectedCam.HwndParent = selectedPanel.Handle;
                    selectedCam.PreRegion = wnds.VideoSourPlayerlist[0].ClientRectangle;

                    //@ 设置显示模式
                    selectedCam.WndMode = ZoomMode.FitSizeFill;
                    selectedCam.VideoStatus = VideoStatus.Previewing;

                    // Second stage of the two-stage open. After one second the format goes back to
                    // H264, and StopSyncDevice is held true while the combo selection is set, so
                    // the reentrant call returns at its first check. Panel, region and mode are
                    // then applied again, and preview resumes after two more seconds.
                    if (Is_OpenCam_MJPG_To_H264)
                    {
                        DelaySeconds(1);
                        selectedCam.MultiThreadPreview = false;
                        Is_OpenCam_MJPG_To_H264 = false;
                        selectedCam.PreviewFormat = "H264";//调用cbPreFormat_SelectedIndexChanged函数
                        selectedCam.StopSyncDevice = true;
                        ((ComboBox)cbPreRes).SelectedItem = selectedCam.PreviewRes;
                        selectedCam.StopSyncDevice = false;
                        selectedPanel = wnds.VideoSourPlayerlist[0];
                        selectedCam.HwndParent = selectedPanel.Handle;
                        selectedCam.PreRegion = wnds.VideoSourPlayerlist[0].ClientRectangle;//重新设置显示的位置
                        selectedCam.WndMode = ZoomMode.FitSizeFill;
                        DelaySeconds(2);
                        selectedCam.VideoStatus = VideoStatus.Previewing;//预览画面
                    }
                    else
                    {
                        DelaySeconds(1);
                    }
                    // Saves the format in use to the INI file; after a two-stage open this is H264
                    // again.
                    oLang.WritePrivateProfileString("USBCamera", "PreviewFormat", selectedCam.PreviewFormat.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                    H264Picbox.Visible = false;
                    spEx3.Refresh();
                    wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Refresh();
                    wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible = true;

                    Console.WriteLine("test111-1分辨率=" + selectedCam.PreviewRes + ",帧率=" + selectedCam.Get_pFps.ToString());

                    // On a single screen the zoom slider range becomes 5–200 and its value the
                    // computed zoom, with the handler detached so the change made in code does not
                    // run DocTezoom_ValueChaned. In UI_mode 1, trackZoom copies the same range and
                    // value.
                    if (wnds.ScreenNumber == 1 )
                    {
                        DoctheLowerToolbar.Tezoom.Max = 200;
                        DoctheLowerToolbar.Tezoom.Min = 5;
                        DoctheLowerToolbar.Tezoom.TrackValueChaned -= DocTezoom_ValueChaned;
                        DoctheLowerToolbar.Tezoom.Value = videoInfo[0].ZoomValue;
                        DoctheLowerToolbar.Tezoom.TrackValueChaned += DocTezoom_ValueChaned;
                        if (UI_mode == 1)
                        {
                            trackZoom.TrackValueChaned -= trackZoom_TrackValueChaned;
                            trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
                            trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
                            trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
                            trackZoom.TrackValueChaned += trackZoom_TrackValueChaned;
                        }

                        videoInfo[0].avInfo = sAVInfo;
                        IPCam_MultipleScreen_OneScreen_Size();
                    }

                    // Entry 0 of videoInfo is filled for every layout, matching the use of panel 0
                    // for the preview above.
                    videoInfo[0].avInfo = sAVInfo;//设置视频窗口信息结构体
                    videoInfo[0].chInfo = sChInfo;//设置通道信息结构体
                    videoInfo[0].handleChannel = default(IntPtr);//因为各种原因，0和nowSelectedIndex可能不一致

                    videoInfo[0].wndIndex = 0;
                    if (b)
                        wnds.VideoSourPlayerlist[0].BringToFront();
                    wnds.VideoSourPlayerlist[0].Visible = true;

                    // In hudong_mode 0 the first pusher is stopped and restarted on panel 0, at a
                    // size chosen from the aspect ratio: 16:9 gives 1920×1080, anything else
                    // 1280×960. The file-reading thread is then started fresh as a background
                    // thread.
                    if (hudong_mode == 0)
                    {
                        var a = UsbCamera_Pusher_[0];
                        {
                            a.UsbCameraStopPush();
                            Delay(MAX_PULL_ADDR_NUM);
                            bool bis1609 = Is16Ratio9(((ComboBox)cbPreRes).SelectedItem.ToString());

                            if (bis1609)
                            {
                                this.destWidth = 1920;
                                this.destHeight = 1080;
                            }
                            else
                            {
                                this.destWidth = 1280;
                                this.destHeight =960;
                            }
                            a.UsbCameraPush(
                                wnds.VideoSourPlayerlist[0].Handle,
                                destWidth,
                                destHeight);
                            if (oThrea_ddd_FromFile != null)
                                oThrea_ddd_FromFile.Abort();
                            oThrea_ddd_FromFile = new Thread(ddd_FromFile_void);
                            oThrea_ddd_FromFile.IsBackground = true;
                            oThrea_ddd_FromFile.Start();
                        }
                    }

                    // The image-check flag is cleared again after the restart, and the grabber
                    // thread is reopened only if a grabber form was open when the handler began.
                    IsCheckUSBCamera1200_ImageOK = false;

                    if (b)
                    {
                        Open_grabberThread();
                    }
                }
                H264Picbox.Visible = false;
                // In hudong_mode 0 there is a further two-second wait before the controls are
                // enabled again.
                if (hudong_mode == 0)
                {
                    DelaySeconds(2);
                }

                // For widths of 5184 or more only the resolution list is re-enabled and the format
                // list stays disabled; smaller sizes enable both.
                if (ddMainWidth >= 5184)
                {
                    ((ComboBox)cbPreRes).Enabled = true;
                    ((ComboBox)cbPreFormat).Enabled =false;

                }
                else
                {
                    ((ComboBox)cbPreFormat).Enabled = cbPreRes.Enabled = true;
                }
                // Restores the button states saved before the switch; btpinjin and btpinjinAuto
                // both take the saved btpinjinAuto state.
                this.btRecord.Enabled = before_btRecord;
                this.btqiaozhinsheng.Enabled = before_btqiaozhinsheng;
                this.btautoqiaozhinsheng.Enabled = before_btautoqiaozhinsheng;
                this.btpinjin.Enabled = this.btpinjinAuto.Enabled = before_btpinjinAuto;
                this.btAutoFocus.Enabled = before_btAutoFocus;
                this.btLighting.Enabled = before_btLighting;
                this.btCorross.Enabled = before_btCorross;
                    
            }
            else
            {
                ((ComboBox)cbPreRes).Enabled = cbPreFormat.Enabled = false;
                

                //网络摄像头
                if (hw_Players[wnds.SelectedWindowIndex] != null && (hw_Players[wnds.SelectedWindowIndex].nDeviceType == DVS_MACHINE_TYPE.USBCamer1200Network || hw_Players[wnds.SelectedWindowIndex].nDeviceType == DVS_MACHINE_TYPE.IMX678))
                {

                    // Reached only for the USBCamer1200Network and IMX678 device types; for any
                    // other network camera both lists stay disabled. The existing decoder control
                    // is destroyed and cleared so ReceiveRtsp can create a new one.
                    if (hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl != default)
                    {
                        Decode_DestroyCtrl(hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl);
                        hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl = default;
                        hw_Players[wnds.SelectedWindowIndex].IsPlaying = false;
                    }

                    // A status label is shown while the change runs. Its text comes from the
                    // language INI according to exposure type, it uses a 40-point font, and it is
                    // centred horizontally over the second panel of tabVideoPage, 100 pixels above
                    // its bottom edge.
                    if (hw_Players[wnds.SelectedWindowIndex].ExpType == DVS_MACHINE_TYPE.IMX174_1)
                        lbToAvi.Text = oLang.oReadLangFromIni("MainForm", "Text_lbQQPres_Cheng");
                    else
                        lbToAvi.Text = oLang.oReadLangFromIni("MainForm", "Text_lbPres_Cheng");
                    lbToAvi.Font = new Font(frame.CurFont.Name, 40);
                   
                    lbToAvi.Location = new Point(tabVideoPage.Location.X + tabVideoPage.Panel2.Width / 2 - lbToAvi.Width / 2,
                                          tabVideoPage.Location.Y + tabVideoPage.Panel2.Height - lbToAvi.Height-100);
                    lbToAvi.Visible = true;
                    lbToAvi.BringToFront();

                    // res1200network is captured by both lambdas. The worker task sets it from the
                    // HTTP call, passing ExpType for IMX174_1 and nDeviceType otherwise, and the
                    // continuation reads it; if the call throws, it stays false.
                    bool res1200network = false;

                    Task.Factory.StartNew(() =>
                    {
                        if (hw_Players[wnds.SelectedWindowIndex].ExpType == DVS_MACHINE_TYPE.IMX174_1)
                        {
                            res1200network = HttpSet1200NetworkVideoRes(hw_Players[wnds.SelectedWindowIndex].IP, ((ComboBox)cbPreRes).SelectedItem.ToString(),
                                hw_Players[wnds.SelectedWindowIndex].ExpType);
                        }
                        else
                        {
                            res1200network = HttpSet1200NetworkVideoRes(hw_Players[wnds.SelectedWindowIndex].IP, ((ComboBox)cbPreRes).SelectedItem.ToString(),
                                hw_Players[wnds.SelectedWindowIndex].nDeviceType);
                        }
                        return res1200network;
                    }).ContinueWith(_ =>
                    {
                        // The continuation runs on the UI synchronization context, so ReceiveRtsp
                        // and the control updates run on the UI thread. On failure the label is
                        // hidden, both lists are re-enabled, and the base exception message is
                        // shown when the task faulted.
                        if (res1200network)
                        {
                            ReceiveRtsp();//设置分辨率成功后加载视频
                        }
                        else
                        {
                            lbToAvi.Visible = false;
                            ((ComboBox)cbPreFormat).Enabled = cbPreRes.Enabled = true;
                            if (_.IsFaulted)
                                MessageBox.Show(_.Exception.GetBaseException().Message);
                        }
                    }, TaskScheduler.FromCurrentSynchronizationContext());

                    
                }
            }

           
        }

        /// <summary>
        /// 刷新拍照分辨率选项
        /// </summary>
        /// <param name="camUi"></param>
        private void RefreshSnapRes(CamUi camUi)
        {
            // The snapshot selection handler is detached while the list is enumerated, so
            // refilling it does not start a snapshot change.
            var cbSnapRes = videoParam.CbSnapRes;
            cbSnapRes.SelectedIndexChanged -= CbSnapRes_SelectedIndexChanged;
            camUi.EnumSnapMediaTypeToComBox(null, cbSnapRes);
            cbSnapRes.SelectedIndexChanged += CbSnapRes_SelectedIndexChanged;
        }

        /// <summary>
        /// 拍照分辨率选项更改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CbSnapRes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Uses frame.SelectedCam rather than the selectedCam member; nothing happens when no
            // camera is selected or when the resolution is unchanged.
            var selectedCam = frame.SelectedCam;
            if (selectedCam == null)
                return;

            var snapRes = videoParam.CbSnapRes.SelectedItem as string;
            if (selectedCam.SnapRes.Equals(snapRes))
                return;

            //@保存设置的
            if (frame.SelectedCam.LedValue.Support == 1 && !frame.SelectedCam.IsDevice("04f2", "a007"))
                frame.CurrentLEDValue = selectedCam.LedValue.Val;

            // Before this point the LED value is saved to frame.CurrentLEDValue when LED control
            // is supported and the device is not the 04f2/a007 one. The new snapshot resolution is
            // then applied and StartPreview restarts the camera with it.
            selectedCam.SnapRes = snapRes;
            selectedCam.SnapRes = snapRes;

            //@设置预览分辨率
            StartPreview(selectedCam);

            //@刷新视频相关控件状态和取帧相关初始化           
            theLowerToolbar.ZoomControl.Visible = false;
            // After the restart the KoPa zoom control is shown in place of the plain zoom control,
            // and FindControlSeting refreshes the related controls.
            theLowerToolbar.KoPaVideoTeZoom.Visible = true;
            FindControlSeting();


            //@led参数修改
            if (frame.SelectedCam.LedValue.Support == 1 && !frame.SelectedCam.IsDevice("04f2", "a007"))
            {
                // The LED setting thread starts only after preview and control setup, under the
                // same support and device condition used when saving the LED value.
                Thread tledres = new Thread(Tread_LedSetting);
                tledres.Start();
            }
        }

        /// <summary>
        /// Fills the file-type list with five extensions and selects the camera's current type when
        /// camUi is given. The handler is removed before it is added, so it stays subscribed
        /// exactly once however often this runs.
        /// </summary>
        private void RefreshSnapFileType(CamUi camUi)
        {
            var cbSnapFileType = videoParam.CbSnapFileType;
            if (cbSnapFileType.SelectedItem != null)
            {
                cbSnapFileType.Items.Clear();
            }
            cbSnapFileType.Items.AddRange(new object[] { ".jpg", ".bmp", ".png", ".tiff", ".pdf" });
            if (camUi != null)
            {
                cbSnapFileType.SelectedItem = camUi.SnapFileType;
            }

            cbSnapFileType.SelectedIndexChanged -= CbSnapFileType_SelectedIndexChanged;
            cbSnapFileType.SelectedIndexChanged += CbSnapFileType_SelectedIndexChanged;
        }

        private void CbSnapFileType_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedCam = frame.SelectedCam;
            if (selectedCam == null)
                return;

            // Stores the new extension on the selected camera only if it differs, then returns
            // focus to videoTool.
            var snapFileType = videoParam.CbSnapFileType.SelectedItem as string;
            if (selectedCam.SnapFileType.Equals(snapFileType))
                return;
            selectedCam.SnapFileType = snapFileType;
            videoTool.Focus();
        }

        #region 视频工具窗口相关函数

        /// <summary>
        /// Sets the index of frame.VideoTool to the numeric value of VideoToolType with its handler
        /// detached. For VideoToolType.VideoTool, tabTool then shows the page matching the index of
        /// videoTool; other tool types change nothing more.
        /// </summary>
        private void OnSetVideoTool(FrameClass frame)
        {
            if (frame.VideoTool != null)
            {
                frame.VideoTool.SelectedIndexChanged -= VideoTool_SelectedIndexChanged;
                frame.VideoTool.SelectedIndex = (int)frame.VideoToolType;
                frame.VideoTool.SelectedIndexChanged += VideoTool_SelectedIndexChanged;
            }

            switch (frame.VideoToolType)
            {
                case VideoToolType.VideoTool:
                    tabTool.SelectedIndex = videoTool.SelectedIndex;
                    break;
            }
        }

        /// <summary>
        /// The body is empty, so selection changes on frame.VideoTool cause no action here.
        /// </summary>
        private void VideoTool_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        #endregion

    }
}
