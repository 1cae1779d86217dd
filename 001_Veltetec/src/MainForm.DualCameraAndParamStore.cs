/*
 * Opens two USB cameras side by side in a two-pane video layout, re-fits the video panes to their
 * windows, and copies camera image settings between the parameter panel and a per-camera list.
 * OpenTwoCamera clears the drawing windows and picks its cameras by normalized device name. It
 * opens and sizes the first camera, then opens the second and starts a background image thread.
 * The two fit-size methods find each camera's pane with GetCameraScreenIndx by matching window
 * handles, then recompute the zoom. SaveUiToCameraParam and SetmCameraParamToUi move slider values
 * into and out of entries in mCameraParam, which IsmCameraParamHave finds by device path or by IP
 * string.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AForge.Controls;
using AForge.Video;
using Newtonsoft.Json;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using Veltetec.oComponent;
using Veltetec.oTool;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace Veltetec
{
    public partial class MainForm : Veltetec.KoPaLayoutForm, System.Windows.Forms.IMessageFilter, IMyParentForm
    {

        /// <summary>
        /// 台镜视频
        /// </summary>
        private void OpenTwoCamera(int OpenMode)
        {
            // Both drawing windows get new empty documents, and file paths 1 and 2 are cleared
            // before any camera is touched, so marks and paths from an earlier session do not
            // carry over onto the new feeds.
            wnds.KoWindows[0].KoNewDocument("", MAX_PULL_ADDR_NUM);
            wnds.KoWindows[1].KoNewDocument("", MAX_PULL_ADDR_NUM);
            frame.CurFilePath[1] = "";
            frame.CurFilePath[2] = "";
            wnds.KoWindows[0].KoEntityOperate(20, 0);
            wnds.KoWindows[0].KoResetStatus();
            wnds.KoWindows[0].KoDeleteAllTag();
            wnds.KoWindows[1].KoEntityOperate(20, 0);
            wnds.KoWindows[2].KoResetStatus();
            wnds.KoWindows[3].KoDeleteAllTag();
            videoParam.ckSaveVideoParam.Visible = false;

            // Both panes are hidden and any cameras already held are marked stopped and closed;
            // the objects stay referenced until the search below replaces them.
            wnds.VideoSourPlayerlist[0].Visible = wnds.VideoSourPlayerlist[1].Visible = false;
            if (selectedCam != null)
            {
                selectedCam.VideoStatus = VideoStatus.Stoping;
                selectedCam.OpenStatus = OpenStatus.Close;
            }
            if (TwoselectedCam != null)
            {
                TwoselectedCam.VideoStatus = VideoStatus.Stoping;
                TwoselectedCam.OpenStatus = OpenStatus.Close;
            }
            MultipleScreen.KoEntityOperate(20, 0);
            MultipleScreen.KoResetStatus();
            MultipleScreen.KoDeleteAllTag();//参考文件
            tbResult.Text = "";
            MultipleScreen_output1.Clear();
            MultipleScreen_delSave1.Clear();
            // Matching lowercases a name and strips its spaces, checking both the serially read
            // name and the system name. For example, "FL_ Camera" becomes "fl_camera" and matches.
            // The loop does not break, so if several entries match, the last one becomes
            // selectedCam; if none match, selectedCam keeps whatever it held before.
            for (int i = 0; i < mListCamsInfo.Count; i++)
            {
                if (mListCamsInfo[i].ComReadDeviceName.ToLower().Replace(" ", "") == "fl_camera" || mListCamsInfo[i].DeviceName.ToLower().Replace(" ", "") == "fl_camera")
                {
                    selectedCam = new oUvc(mListCamsInfo[i].DevPtr, mListCamsInfo[i].ComReadDeviceName);
                }
                else { }
            }
            // With no first camera, only the loading picture and the current child form are dealt
            // with, and nothing is opened.
            if (selectedCam == null)
            {
                picLoading.Visible = false;
                if (Generics.CurrentChildForm != null)
                {
                    (Generics.CurrentChildForm as IMyChildForm).Iclose();
                    this.TopMost = false;
                }
                return;
            }
            else
            {
                selectedCam.str_displayName = selectedCam.DisplayName;
                // The first camera is opened into pane 0's client rectangle before the second
                // camera is searched for, so it is open even when no second camera exists.
                OpenCam(selectedCam, wnds.VideoSourPlayerlist[0].ClientRectangle, "");
                for (int i = 0; i < mListCamsInfo.Count; i++)
                {
                    if (mListCamsInfo[i].ComReadDeviceName.ToLower().Replace(" ", "") == "bf_camera" || mListCamsInfo[i].DeviceName.ToLower().Replace(" ", "") == "bf_camera")
                    {
                        TwoselectedCam = new oUvc(mListCamsInfo[i].DevPtr, mListCamsInfo[i].ComReadDeviceName);
                    }
                }
                // Layout, button state, the image thread and drawing setup all happen only when
                // both cameras were found; with the first camera alone, it stays open but none of
                // this setup runs.
                if (selectedCam != null && TwoselectedCam != null)
                {/////////////////第一个摄像头//////////////
                    wnds.SelectedWindowIndex = 0;
                    wnds.ScreenNumber = 2;
                    // These tool buttons are disabled for the whole two-camera session; nothing
                    // here turns them back on.
                    btCorross.Enabled = btqiaozhinsheng.Enabled = btautoqiaozhinsheng.Enabled = btpinjin.Enabled = btpinjinAuto.Enabled = btAutoFocus.Enabled = btLighting.Enabled = false;
                    // Sizing runs only while the camera reports Open but not yet previewing, which
                    // is the state between OpenCam and the Previewing assignment further down.
                    if (selectedCam.OpenStatus == OpenStatus.Open && selectedCam.VideoStatus == VideoStatus.Stoping)
                    {
                        // When OpenMode equals 77777, delays are added and the serial number is
                        // read and checked. If the check fails, the method returns before the pane
                        // is made visible or preview is started.
                        if (OpenMode == 77777) DelaySeconds(2);
                        // Removing the handler before adding it keeps exactly one subscription,
                        // even when this method runs again.
                        cbPreRes.SelectedIndexChanged -= new System.EventHandler(CbPreviewRes_SelectedIndexChanged);
                        cbPreRes.SelectedIndexChanged += new System.EventHandler(CbPreviewRes_SelectedIndexChanged);
                        if (OpenMode == 77777)
                        {
                            Delay(VERTRES);
                            CameraSN = Get_SN();
                            bool isSN_allow = IsCheckSN_allow(CameraSN);
                            if (!isSN_allow) return;
                            DelaySeconds(2);
                        }
                        if (cbPreRes.SelectedItem != null)
                        {
                            // The preview resolution string is parsed into ddMainWidth and
                            // ddMainHeight and carried in avInfo to the zoom calculation.
                            // IsOpenImage is true only while the zoom is computed.
                            ReadResToInt(selectedCam.PreviewRes.ToString(), ref ddMainWidth, ref ddMainHeight);
                            HHSDK.HH_CHANNEL_INFO_SIMPLE chInfo = new HHSDK.HH_CHANNEL_INFO_SIMPLE();
                            HHSDK.HHAV_INFO avInfo = new HHSDK.HHAV_INFO();
                            avInfo.nVideoWidth = ddMainWidth;
                            avInfo.nVideoHeight = ddMainHeight;
                            IsOpenImage = true;
                            Point m_VideoPoint = new Point(0, 0); Size m_VideoSize = new Size(0, 0);
                            // The one-screen and multi-screen paths call different sizing helpers
                            // with the same arguments; the 1 passed is the pane number, counted
                            // from one.
                            if (wnds.ScreenNumber == 1)
                            {
                                videoInfo[0].ZoomValue = mn1ScreenSetWindowMode(videoInfo[0].ZoomMode, avInfo.nVideoWidth, avInfo.nVideoHeight, 1, ref m_VideoPoint, ref m_VideoSize);
                            }
                            else
                            {
                                videoInfo[0].ZoomValue = SetWindowMode(selectedCam, videoInfo[0].ZoomMode, avInfo.nVideoWidth, avInfo.nVideoHeight, 1, ref m_VideoPoint, ref m_VideoSize);
                            }
                            IsOpenImage = false;
                            if (wnds.ScreenNumber == 1)
                            {
                                DoctheLowerToolbar.Tezoom.Max = 200;
                                DoctheLowerToolbar.Tezoom.Min = 5;

                                // The zoom handler is detached while Value is assigned, so the
                                // programmatic change cannot reach DocTezoom_ValueChaned. It is
                                // reattached right after.
                                DoctheLowerToolbar.Tezoom.TrackValueChaned -= new System.EventHandler(this.DocTezoom_ValueChaned);
                                DoctheLowerToolbar.Tezoom.Value = videoInfo[0].ZoomValue;
                                DoctheLowerToolbar.Tezoom.TrackValueChaned += new System.EventHandler(this.DocTezoom_ValueChaned);
                                videoInfo[0].avInfo = avInfo;
                                // In UI_mode 1, a second zoom slider copies the range and value of
                                // the toolbar slider, with its own handler detached in the same
                                // way.
                                if (UI_mode == 1)
                                {
                                    trackZoom.TrackValueChaned -= new System.EventHandler(this.trackZoom_TrackValueChaned);
                                    trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
                                    trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
                                    trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
                                    trackZoom.TrackValueChaned += new System.EventHandler(this.trackZoom_TrackValueChaned);
                                }
                                IPCam_MultipleScreen_OneScreen_Size();
                            }
                            // Slot 0 keeps the resolution, an empty channel info and a zero
                            // channel handle. The fit-size methods later read avInfo from this
                            // slot to recompute the first camera's zoom.
                            videoInfo[0].avInfo = avInfo; videoInfo[0].chInfo = chInfo; videoInfo[0].handleChannel = System.IntPtr.Zero; videoInfo[0].wndIndex = 0;
                        }
                    }
                    // The pane stays hidden while preview mode and the parent handle are set, and
                    // becomes visible only after the optional format switch below.
                    wnds.VideoSourPlayerlist[0].Visible = false;
                    selectedCam.MultiThreadPreview = true;
                    selectedCam.VideoStatus = VideoStatus.Previewing;
                    selectedPanel = wnds.VideoSourPlayerlist[0];
                    // HwndParent ties the camera to this pane's handle; GetCameraScreenIndx later
                    // relies on this to find which pane the camera is in.
                    selectedCam.HwndParent = selectedPanel.Handle; //opencv 不显示的话 就像这样
                    wnds.VideoSourPlayerlist[0].BringToFront();
                    // A one-shot switch to H264: the flag is cleared first so it happens once.
                    // StopSyncDevice is held true only while cbPreRes is re-selected to the
                    // current resolution. The pane handle and preview state are then applied
                    // again.
                    if (Is_OpenCam_MJPG_To_H264)
                    {
                        DelaySeconds(1);
                        Is_OpenCam_MJPG_To_H264 = false;
                        selectedCam.PreviewFormat = "H264";
                        selectedCam.StopSyncDevice = true;
                        cbPreRes.SelectedItem = selectedCam.PreviewRes;
                        selectedCam.StopSyncDevice = false;

                        selectedPanel = wnds.VideoSourPlayerlist[0];
                        selectedCam.HwndParent = selectedPanel.Handle;

                        selectedCam.VideoStatus = VideoStatus.Previewing;
                        // The new format is saved under section USBCamera, key PreviewFormat, in
                        // an ini file whose path is the settings folder plus \setting\app\ plus
                        // the product name plus .ini.
                        oLang.WritePrivateProfileString("USBCamera", "PreviewFormat", selectedCam.PreviewFormat.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                    }
                    wnds.VideoSourPlayerlist[0].Visible = true;
                    ////////////////第二个摄像头//////////////
                    if (TwoselectedCam != null)
                    {
                        // The second camera opens into pane 1's client rectangle. On the
                        // two-camera path, the loading picture and child form are dismissed here,
                        // after both cameras are open.
                        OpenNo2Camera(TwoselectedCam, wnds.VideoSourPlayerlist[1].ClientRectangle, "");
                        picLoading.Visible = false;
                        if (Generics.CurrentChildForm != null)
                        {
                            (Generics.CurrentChildForm as IMyChildForm).Iclose();
                            this.TopMost = false;
                        }
                    }
                    // Measurement, page 13 and the camera list button are disabled while both
                    // cameras are running.
                    btMeause_t.Enabled = this.plPage13.Enabled = false;
                    btCameraList.Enabled = false;
                    Ge_VideoParm_Val_and_QDCodeToUI();//不需要开线程获取
                    // The image thread is created only when the field is null; the field is never
                    // cleared here, so repeated calls do not start a second thread. It is a
                    // background thread, so it does not keep the process alive.
                    if (USBCamera1200_ImageOK_oThread == null && selectedCam != null)
                    {
                        USBCamera1200_ImageOK_oThread = new System.Threading.Thread(USBCamera1200_ImageOK_void);
                        USBCamera1200_ImageOK_oThread.IsBackground = true;
                        USBCamera1200_ImageOK_oThread.Start();
                    }

                    // Any video drawing in progress is ended, the overlay is put into working mode
                    // 4 and repositioned, and the pane layout is resized to match the screen
                    // count.
                    MultipleScreen.KoExitAnyVideoDraw();
                    MultipleScreen.KoSetWorkingMode(4);
                    IPCam_MultipleScreen_Location_Size();
                    if (wnds.ScreenNumber == 1)
                        tabVideoPage_Panel2_Resize();
                    else
                        tabVideoPage_Panel2_Mup_Resize();
                    // Invoking the click handler directly starts marking, as its comment says;
                    // Selected is then set so the button shows as active.
                    btDianPingDraw_Click(btDianPingDraw, null);//启动标记
                    btDianPingDraw.Selected = true;
                }
            }
        }

        /// <summary>
        /// Linear search over the panes for the first one whose Handle equals the camera's
        /// HwndParent. The result is a zero-based pane index, or -1 when the camera is in no pane,
        /// for example before HwndParent is assigned.
        /// </summary>
        private int GetCameraScreenIndx(oUvc cam)
        {
            int indx = -1;
            for (int j = 0; j < wnds.VideoSourPlayerlist.Count; j++)
            {
                if (cam.HwndParent == wnds.VideoSourPlayerlist[j].Handle)
                {
                    indx = j; break;
                }
            }
            return indx;
        }

        /// <summary>
        /// When a USB camera is selected and the form is not minimized, the second camera is
        /// re-fitted first, then the first camera. Otherwise the hardware players in panes 0 and 1
        /// are re-fitted. Either way, the layout resize for the current screen count runs last,
        /// except when neither camera is in a visible pane.
        /// </summary>
        private void MultScrrenToFitsize1()
        {
            if (selectedCam != null && wnds.VideoSourPlayerlist.Count > 0 && this.WindowState != System.Windows.Forms.FormWindowState.Minimized) //这样即使二窗口显示 和 非活动窗口都会刷新;
            {

                /////////////刷新第二个摄像头图像切换大小////////////
                int indx2 = -1;
                // The second camera's pane is found only if that camera exists; a result of -1 or
                // a hidden pane skips its refit.
                if (TwoselectedCam != null) indx2 = GetCameraScreenIndx(TwoselectedCam);
                if (TwoselectedCam != null && indx2 != -1 && wnds.VideoSourPlayerlist[indx2].Visible)//1200摄像头也在第一个窗体内显示的话
                {
                    Point m_VideoPoint = new Point(0, 0); Size m_VideoSize = new Size(0, 0);
                    // The second camera's resolution is parsed from PreviewRes again on each call,
                    // while the first camera relies on the avInfo stored at open time.
                    // SetWindowMode takes the pane number counted from one, so pane index 1 is
                    // passed as 2.
                    ReadResToInt(TwoselectedCam.PreviewRes, ref videoInfo[indx2].avInfo.nVideoWidth, ref videoInfo[indx2].avInfo.nVideoHeight);
                    videoInfo[indx2].ZoomValue = SetWindowMode(IPCamZoomMode.FitSize, videoInfo[indx2].avInfo.nVideoWidth, videoInfo[indx2].avInfo.nVideoHeight, indx2 + 1, ref m_VideoPoint, ref m_VideoSize);
                    IsOpenImage = false;
                    if (TwoselectedCam != null)
                    {
                        // The camera gets the pane's current client rectangle as its preview
                        // region, so its image follows the new pane size in fill mode.
                        TwoselectedCam.PreRegion = wnds.VideoSourPlayerlist[indx2].ClientRectangle;
                        TwoselectedCam.VideoStatus = VideoStatus.Previewing;
                        TwoselectedCam.WndMode = ZoomMode.FitSizeFill;
                    }
                }
                int indx1 = -1;
                if (selectedCam != null) indx1 = GetCameraScreenIndx(selectedCam);
                if (indx1 != -1 && wnds.VideoSourPlayerlist[indx1].Visible)
                {
                    Point m_VideoPoint = new Point(0, 0); Size m_VideoSize = new Size(0, 0);
                    videoInfo[indx1].ZoomValue = SetWindowMode(IPCamZoomMode.FitSize, videoInfo[indx1].avInfo.nVideoWidth, videoInfo[indx1].avInfo.nVideoHeight, indx1 + 1, ref m_VideoPoint, ref m_VideoSize);
                    IsOpenImage = false;
                    if (selectedCam != null)
                    {
                        selectedCam.PreRegion = wnds.VideoSourPlayerlist[indx1].ClientRectangle;
                        selectedCam.VideoStatus = VideoStatus.Previewing;
                        selectedCam.WndMode = ZoomMode.FitSizeFill;
                    }
                    // Only the first camera's zoom is shown on the toolbar slider, with its
                    // handler detached during the assignment.
                    DoctheLowerToolbar.Tezoom.TrackValueChaned -= new System.EventHandler(this.DocTezoom_ValueChaned);
                    DoctheLowerToolbar.Tezoom.Value = videoInfo[indx1].ZoomValue;
                    DoctheLowerToolbar.Tezoom.TrackValueChaned += new System.EventHandler(this.DocTezoom_ValueChaned);

                    if (wnds.ScreenNumber == 1)
                        tabVideoPage_Panel2_Resize();
                    else
                        tabVideoPage_Panel2_Mup_Resize();
                }
            }
            else
            {
                // This branch covers no selected USB camera or a minimized form. Player frame
                // sizes come from hw_Players, and only panes that are both visible and playing are
                // re-fitted.
                if (wnds.VideoSourPlayerlist[0].Visible && hw_Players[0].IsPlaying)
                {
                    Point m_VideoPoint = new Point(0, 0); Size m_VideoSize = new Size(0, 0);
                    videoInfo[0].ZoomValue = SetWindowMode(IPCamZoomMode.FitSize, hw_Players[0].nwidth, hw_Players[0].nheight, 1, ref m_VideoPoint, ref m_VideoSize);
                    IsOpenImage = false;
                }
                if (wnds.VideoSourPlayerlist[1].Visible && hw_Players[1].IsPlaying)
                {
                    Point m_VideoPoint = new Point(0, 0); Size m_VideoSize = new Size(0, 0);
                    videoInfo[1].ZoomValue = SetWindowMode(IPCamZoomMode.FitSize, hw_Players[1].nwidth, hw_Players[1].nheight, 2, ref m_VideoPoint, ref m_VideoSize);
                    IsOpenImage = false;
                }
                if (wnds.ScreenNumber == 1)
                    tabVideoPage_Panel2_Resize();
                else
                    tabVideoPage_Panel2_Mup_Resize();
            }
        }

        /// <summary>
        /// 移机、  USB、网络摄,兼容VideoSource标定线
        /// </summary>
        private void MultScrrenToFitsize()
        {
            // Same as MultScrrenToFitsize1, except that the USB-camera branch also requires more
            // than one screen. With one screen, even a selected USB camera falls through to the
            // player branch.
            if (selectedCam != null && wnds.VideoSourPlayerlist.Count > 0 && this.WindowState != FormWindowState.Minimized && wnds.ScreenNumber != 1)//这样即使二窗口显示 和 非活动窗口都会刷新;
            {
                /////////////刷新第二个摄像头图像切换大小////////////
                int indx2 = -1;
                if (TwoselectedCam != null) indx2 = GetCameraScreenIndx(TwoselectedCam);
                if (TwoselectedCam != null && indx2 != -1 && wnds.VideoSourPlayerlist[indx2].Visible)//1200摄像头也在第一个窗体内显示的话
                {
                    Point m_VideoPoint = new Point(0, 0); Size m_VideoSize = new Size(0, 0);
                    // As in the other fit method, the second camera's size is parsed again from
                    // PreviewRes, and its pane index plus one is passed as the pane number.
                    ReadResToInt(TwoselectedCam.PreviewRes, ref videoInfo[indx2].avInfo.nVideoWidth, ref videoInfo[indx2].avInfo.nVideoHeight);
                    videoInfo[indx2].ZoomValue = SetWindowMode(IPCamZoomMode.FitSize, videoInfo[indx2].avInfo.nVideoWidth, videoInfo[indx2].avInfo.nVideoHeight, indx2 + 1, ref m_VideoPoint, ref m_VideoSize);
                    IsOpenImage = false;
                    if (TwoselectedCam != null)
                    {
                        TwoselectedCam.PreRegion = wnds.VideoSourPlayerlist[indx2].ClientRectangle;
                        TwoselectedCam.VideoStatus = VideoStatus.Previewing;
                        TwoselectedCam.WndMode = ZoomMode.FitSizeFill;
                    }
                }
                int indx1 = -1;
                if (selectedCam != null) indx1 = GetCameraScreenIndx(selectedCam);
                if (indx1 != -1 && wnds.VideoSourPlayerlist[indx1].Visible)
                {
                    Point m_VideoPoint = new Point(0, 0); Size m_VideoSize = new Size(0, 0);
                    // The first camera reuses the width and height stored in its videoInfo slot
                    // when it was opened.
                    videoInfo[indx1].ZoomValue = SetWindowMode(IPCamZoomMode.FitSize, videoInfo[indx1].avInfo.nVideoWidth, videoInfo[indx1].avInfo.nVideoHeight, indx1 + 1, ref m_VideoPoint, ref m_VideoSize);
                    IsOpenImage = false;
                    if (selectedCam != null)
                    {
                        selectedCam.PreRegion = wnds.VideoSourPlayerlist[indx1].ClientRectangle;
                        selectedCam.VideoStatus = VideoStatus.Previewing;
                        selectedCam.WndMode = ZoomMode.FitSizeFill;
                    }
                    // The toolbar zoom slider is updated without firing its handler, which is
                    // detached only around the assignment.
                    DoctheLowerToolbar.Tezoom.TrackValueChaned -= new System.EventHandler(this.DocTezoom_ValueChaned);
                    DoctheLowerToolbar.Tezoom.Value = videoInfo[indx1].ZoomValue;
                    DoctheLowerToolbar.Tezoom.TrackValueChaned += new System.EventHandler(this.DocTezoom_ValueChaned);

                    if (wnds.ScreenNumber == 1)
                        tabVideoPage_Panel2_Resize();
                    else
                    {
                        tabVideoPage_Panel2_Mup_Resize();
                    }
                }
            }
            else
            {
                ////////////数字摄像头刷新图像切换大小/////刷新双摄像头不是这里的代码
                if (wnds.VideoSourPlayerlist[0].Visible && hw_Players[0].IsPlaying)
                {
                    Point m_VideoPoint = new Point(0, 0); Size m_VideoSize = new Size(0, 0);
                    videoInfo[0].ZoomValue = SetWindowMode(IPCamZoomMode.FitSize, hw_Players[0].nwidth, hw_Players[0].nheight, 1, ref m_VideoPoint, ref m_VideoSize);
                    IsOpenImage = false;
                }
                // Pane 1 is handled independently of pane 0, so one playing player is re-fitted
                // even if the other is stopped.
                if (wnds.VideoSourPlayerlist[1].Visible && hw_Players[1].IsPlaying)
                {
                    Point m_VideoPoint = new Point(0, 0); Size m_VideoSize = new Size(0, 0);
                    videoInfo[1].ZoomValue = SetWindowMode(IPCamZoomMode.FitSize, hw_Players[1].nwidth, hw_Players[1].nheight, 2, ref m_VideoPoint, ref m_VideoSize);
                    IsOpenImage = false;
                }
                if (wnds.ScreenNumber == 1)
                    tabVideoPage_Panel2_Resize();
                else
                    tabVideoPage_Panel2_Mup_Resize();
            }
        }

        /// <summary>
        /// Runs the parameter fetch on the calling thread, then clears GetVideoParamToUI_oThread so
        /// the field no longer references a thread once the work ends.
        /// </summary>
        private void SelectedCamGe_VideoParm_Val_and_QDCodeToUI()
        {
            Ge_VideoParm_Val_and_QDCodeToUI();
            GetVideoParamToUI_oThread = null;
        }

        private void SaveUiToCameraParam(oUvc cam, string sip)
        {
            // A new CameraParam is built each time and replaces any existing entry as a whole.
            // Fields not filled here, such as the single white-balance slider on the 1200 path,
            // keep the defaults of a new CameraParam.
            CameraParam C = new CameraParam();
            // For each slider, Max, Min and Value are saved together, so restoring them later
            // rebuilds the slider's full range as well as its position.
            C.TeBrightness_Max = videoParam.TeBrightness.Max;
            C.TeBrightness_Min = videoParam.TeBrightness.Min;
            C.TeBrightness = videoParam.TeBrightness.Value;
            C.TeContrast_Max = videoParam.TeContrast.Max;
            C.TeContrast_Min = videoParam.TeContrast.Min;
            C.TeContrast = videoParam.TeContrast.Value;
            C.TeHue_Max = videoParam.teHUE.Max;
            C.TeHue_Min = videoParam.teHUE.Min;
            C.TeHue = videoParam.teHUE.Value;
            C.TeSaturation_Max = videoParam.TeSaturation.Max;
            C.TeSaturation_Min = videoParam.TeSaturation.Min;
            C.TeSaturation = videoParam.TeSaturation.Value;
            C.TeSharpness_Max = videoParam.TeSHARPNESS.Max;
            C.TeSharpness_Min = videoParam.TeSHARPNESS.Min;
            C.TeSharpness = videoParam.TeSHARPNESS.Value;
            C.TeGamma_Max = videoParam.TeGamma.Max;
            C.TeGamma_Min = videoParam.TeGamma.Min;
            C.TeGamma = videoParam.TeGamma.Value;
            C.TeUVCGain_Max = videoParam.TeUVCGain.Max;
            C.TeUVCGain_Min = videoParam.TeUVCGain.Min;
            C.TeUVCGain = videoParam.TeUVCGain.Value;
            // The 1200 USB camera stores separate red and blue white-balance sliders; other
            // cameras store the single TeWb slider. Both paths save the auto white-balance
            // checkbox.
            if (is_1200USBCamera)
            {
                C.autoWB = videoParam.ckWb.Checked;
                C.TeWBR_Max = videoParam.TeWBR.Max;
                C.TeWBR_Min = videoParam.TeWBR.Min;
                C.TeWBR = videoParam.TeWBR.Value;
                C.TeWBB_Max = videoParam.TeWBB.Max;
                C.TeWBB_Min = videoParam.TeWBB.Min;
                C.TeWBB = videoParam.TeWBB.Value;
            }
            else
            {
                C.autoWB = videoParam.ckWb.Checked;
                C.TeWB_Max = videoParam.TeWb.Max;
                C.TeWB_Min = videoParam.TeWb.Min;
                C.TeWB = videoParam.TeWb.Value;
            }
            C.autoEXP = videoParam.CkExposure.Checked;
            C.TeExposure_Max = videoParam.TeExposure.Max;
            C.TeExposure_Min = videoParam.TeExposure.Min;
            C.TeExposure = videoParam.TeExposure.Value;
            // With no camera, device name, path and exposure type stay unset, and the entry can
            // later be found only by its IP string.
            if (cam != null)
            {
                // An empty serially read name falls back to the system device name.
                C.DeviceName = cam.ComReadDeviceName != "" ? cam.ComReadDeviceName : cam.DeviceName;
                C.DevicePath = cam.DevicePath;
                C.ExpType = cam.ExpType;
            }
            C.sIP = sip;
            // This is an update or insert: an existing entry for the same device path, or for the
            // same IP when cam is null, is overwritten in place; otherwise a new entry is added.
            int index_ = IsmCameraParamHave(cam, sip);
            if (index_ != -1)
            {
                mCameraParam[index_] = C;
            }
            else
            {
                mCameraParam.Add(C);
            }
        }

        /// <summary>
        /// Loads one stored entry into the parameter panel under a lock on mCameraParam. An index
        /// outside 0 to Count minus 1 is logged and ignored, so -1 from IsmCameraParamHave is safe
        /// to pass.
        /// </summary>
        private void SetmCameraParamToUi(int index_)
        {
            lock (mCameraParam)
            {
                if (index_ > mCameraParam.Count - 1 || index_ < 0)
                {
                    writeLog("test111-10=index_=" + index_.ToString());
                    return;
                }
                CameraParam C = mCameraParam[index_];

                //白平衡等需要开关去掉，否则会出错
                videoParam.CkWb.CheckedChanged -= new System.EventHandler(this.videoParam_CkWb_CheckedChanged);

                // The red, green and blue white-balance handlers are detached along with the
                // checkbox handler. The green one is detached and reattached, even though no green
                // value is restored.
                videoParam.TeWBR.TrackValueChaned -= new System.EventHandler(this.videoParam_TeWBR_IPCam_TrackValueChaned);
                videoParam.TeWBG.TrackValueChaned -= new System.EventHandler(this.videoParam_TeWBG_IPCam_TrackValueChaned);
                videoParam.TeWBB.TrackValueChaned -= new System.EventHandler(this.videoParam_TeWBB_IPCam_TrackValueChaned);
                // Max and Min are set before Value in every group, so the stored value is applied
                // against the stored range rather than the slider's previous one.
                if (is_1200USBCamera)
                {
                    videoParam.ckWb.Checked = C.autoWB;
                    videoParam.TeWBR.Max = C.TeWBR_Max;
                    videoParam.TeWBR.Min = C.TeWBR_Min;
                    videoParam.TeWBR.Value = C.TeWBR;
                    videoParam.TeWBB.Max = C.TeWBB_Max;
                    videoParam.TeWBB.Min = C.TeWBB_Min;
                    videoParam.TeWBB.Value = C.TeWBB;
                    // Auto white balance disables the manual red and blue sliders; manual mode
                    // enables them. The single TeWb slider used by other cameras gets no enable
                    // change here.
                    if (videoParam.ckWb.Checked)
                    {
                        videoParam.TeWBR.Enabled = false; videoParam.TeWBB.Enabled = false;
                    }
                    else
                    {
                        videoParam.TeWBR.Enabled = true; videoParam.TeWBB.Enabled = true;
                    }
                }
                else
                {
                    videoParam.ckWb.Checked = C.autoWB;
                    videoParam.TeWb.Max = C.TeWB_Max;
                    videoParam.TeWb.Min = C.TeWB_Min;
                    videoParam.TeWb.Value = C.TeWB;
                }
                videoParam.CkWb.CheckedChanged += new System.EventHandler(this.videoParam_CkWb_CheckedChanged);

                videoParam.TeWBR.TrackValueChaned += new System.EventHandler(this.videoParam_TeWBR_IPCam_TrackValueChaned);
                videoParam.TeWBG.TrackValueChaned += new System.EventHandler(this.videoParam_TeWBG_IPCam_TrackValueChaned);
                videoParam.TeWBB.TrackValueChaned += new System.EventHandler(this.videoParam_TeWBB_IPCam_TrackValueChaned);

                // Exposure handlers are detached while the auto flag and slider are restored, so
                // loading values does not send them back out through the handlers.
                videoParam.CkExposure.CheckedChanged -= new System.EventHandler(this.videoParam_CkExposure_CheckedChanged);
                videoParam.TeExposure.TrackValueChaned -= new System.EventHandler(this.videoParam_TeExposure_TrackValueChaned);

                videoParam.CkExposure.Checked = C.autoEXP;
                videoParam.TeExposure.Max = C.TeExposure_Max;
                videoParam.TeExposure.Min = C.TeExposure_Min;
                videoParam.TeExposure.Value = C.TeExposure;
                // Auto exposure disables the exposure and gain sliders and enables brightness.
                // Manual exposure does the reverse, so exactly one of the two modes is adjustable
                // at a time.
                if (videoParam.CkExposure.Checked)
                {
                    videoParam.TeExposure.Enabled = false;
                    videoParam.TeUVCGain.Enabled = false;
                    videoParam.TeBrightness.Enabled = true;
                }
                else
                {
                    videoParam.TeExposure.Enabled = true;
                    videoParam.TeUVCGain.Enabled = true;
                    videoParam.TeBrightness.Enabled = false;
                }

                videoParam.CkExposure.CheckedChanged += new System.EventHandler(this.videoParam_CkExposure_CheckedChanged);
                videoParam.TeExposure.TrackValueChaned += new System.EventHandler(this.videoParam_TeExposure_TrackValueChaned);

                // All seven image sliders are detached, given their stored range and value, and
                // then reattached. The reattach order differs from the detach order, which does
                // not matter because each handler is added once.
                videoParam.TeBrightness.TrackValueChaned -= new System.EventHandler(this.videoParam_TeBrightness_TrackValueChaned);
                videoParam.TeContrast.TrackValueChaned -= new System.EventHandler(this.videoParam_TeContrast_TrackValueChaned);
                videoParam.TeSaturation.TrackValueChaned -= new System.EventHandler(this.videoParam_TeSaturation_TrackValueChaned);
                videoParam.TeSHARPNESS.TrackValueChaned -= new System.EventHandler(this.videoParam_TeSHARPNESS_TrackValueChaned);
                videoParam.TeGamma.TrackValueChaned -= new System.EventHandler(this.videoParam_TeGamma_TrackValueChaned);
                videoParam.teHUE.TrackValueChaned -= new System.EventHandler(this.videoParam_TeHUE_TrackValueChaned);
                videoParam.TeUVCGain.TrackValueChaned -= new System.EventHandler(this.videoParam_TeUVCGain_TrackValueChaned);

                videoParam.TeBrightness.Max = C.TeBrightness_Max;
                videoParam.TeBrightness.Min = C.TeBrightness_Min;
                videoParam.TeBrightness.Value = C.TeBrightness;
                videoParam.TeContrast.Max = C.TeContrast_Max;
                videoParam.TeContrast.Min = C.TeContrast_Min;
                videoParam.TeContrast.Value = C.TeContrast;
                videoParam.teHUE.Max = C.TeHue_Max;
                videoParam.teHUE.Min = C.TeHue_Min;
                videoParam.teHUE.Value = C.TeHue;
                videoParam.TeSaturation.Max = C.TeSaturation_Max;
                videoParam.TeSaturation.Min = C.TeSaturation_Min;
                videoParam.TeSaturation.Value = C.TeSaturation;
                videoParam.TeSHARPNESS.Max = C.TeSharpness_Max;
                videoParam.TeSHARPNESS.Min = C.TeSharpness_Min;
                videoParam.TeSHARPNESS.Value = C.TeSharpness;
                videoParam.TeGamma.Max = C.TeGamma_Max;
                videoParam.TeGamma.Min = C.TeGamma_Min;
                videoParam.TeGamma.Value = C.TeGamma;
                videoParam.TeUVCGain.Max = C.TeUVCGain_Max;
                videoParam.TeUVCGain.Min = C.TeUVCGain_Min;
                videoParam.TeUVCGain.Value = C.TeUVCGain;



                videoParam.TeSHARPNESS.TrackValueChaned += new System.EventHandler(this.videoParam_TeSHARPNESS_TrackValueChaned);
                videoParam.TeSaturation.TrackValueChaned += new System.EventHandler(this.videoParam_TeSaturation_TrackValueChaned);
                videoParam.TeBrightness.TrackValueChaned += new System.EventHandler(this.videoParam_TeBrightness_TrackValueChaned);
                videoParam.TeContrast.TrackValueChaned += new System.EventHandler(this.videoParam_TeContrast_TrackValueChaned);
                videoParam.TeGamma.TrackValueChaned += new System.EventHandler(this.videoParam_TeGamma_TrackValueChaned);
                videoParam.teHUE.TrackValueChaned += new System.EventHandler(this.videoParam_TeHUE_TrackValueChaned);
                videoParam.TeUVCGain.TrackValueChaned += new System.EventHandler(this.videoParam_TeUVCGain_TrackValueChaned);

            }
        }

        /// <summary>
        /// Finds the first entry whose DevicePath matches the camera, or, when cam is null, whose
        /// sIP equals sip. Returns -1 when nothing matches. Any exception is logged and also gives
        /// -1, so callers treat a failed lookup as a new entry.
        /// </summary>
        private int IsmCameraParamHave(oUvc cam, string sip)
        {
            int index_ = -1;
            try
            {
                // The lock is the same one SetmCameraParamToUi holds, so a lookup does not run
                // while the panel is being filled from the list.
                lock (mCameraParam)
                {
                    if (cam != null)
                    {
                        for (int i = 0; i < mCameraParam.Count; i++)
                        {
                            if (mCameraParam[i].DevicePath == cam.DevicePath)
                            {
                                index_ = i;
                                break;
                            }
                        }
                    }
                    else//播放IP摄像头情况
                    {
                        for (int i = 0; i < mCameraParam.Count; i++)
                        {
                            if (mCameraParam[i].sIP == sip)
                            {
                                index_ = i;
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
                writeLog("IsmCameraParamHave==失败");
            }

            return index_;
        }
    }
}
