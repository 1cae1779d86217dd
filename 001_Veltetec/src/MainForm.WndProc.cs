/*
 * Handles the main form's window messages: custom messages posted by camera, decoder, snapshot and
 * messaging code, plus some numeric message codes. Each case reads its arguments from
 * WParam/LParam, or from shared fields such as frame, selectedCam, hw_Players and
 * AppSetZentatoId.Variables, and updates controls, opens or closes child forms, or starts
 * background threads. A case that ends with break lets the message continue to base.WndProc, while
 * a case that returns consumes it, so the base window procedure never sees it. Several cases
 * detach event handlers, change a control and then reattach them, so that values set from code do
 * not fire the user-change handlers.
 */
using csPublish;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NPOI.HSSF.Util;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.POIFS.FileSystem;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Veltetec.oComponent;
using Veltetec.oTool;
using Veltetec.tools;
using Veltetec.videoParam;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Media;
using System.Runtime.InteropServices;
using System.Security.Policy;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using HHSDK = csPublish.HHSDK;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm  
    {


        /// <summary>
        /// Runs on the UI thread for every message sent or posted to this window, so long waits
        /// inside a case (Delay, DelaySeconds, Thread.Sleep, PlaySync, ShowDialog) hold up all
        /// other messages until the case finishes.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Each case must choose between return, which swallows the message, and break, which
            // falls through to base.WndProc at the end. Changing one into the other changes
            // whether the default window procedure also processes that message.
            switch (m.Msg) {
                // Posted when frames are ready for a group of video windows. WParam carries a
                // window or device index and LParam a frame counter.
                case WM_GROUP_MVSREADY: {
                        int wndindex = (int)m.WParam;

                        // The frame counter is stored only when WParam equals the selected
                        // camera's device pointer cast to int. Messages for other devices still
                        // refresh the panels below but leave the counter unchanged.
                        if (selectedCam != null && (int)selectedCam.DevPtr == wndindex) {
                            FrameIndexChanged_conut =(int)m.LParam;
                        }
                        // Each overlay panel is redrawn only when it exists and is visible. This
                        // keeps hidden or not-yet-created panels from being repainted on every
                        // frame message.
                        if (P1 != null && P1.Visible) {
                            P1.Refresh();
                        }

                        if (P2 != null && P2.Visible) {
                            P2.Refresh();
                        }

                        if (P3 != null && P3.Visible) {
                            P3.Refresh();
                        }

                        if (P4 != null && P4.Visible) {
                            P4.Refresh();
                        }

                        if (QP1 != null && QP1.Visible) {
                            QP1.Refresh();
                        }
                        if (QP2 != null && QP2.Visible) {
                            QP2.Refresh();
                        }
                        if (QP3 != null && QP3.Visible) {
                            QP3.Refresh();
                        }
                        if (QP4 != null && QP4.Visible) {
                            QP4.Refresh();
                        }
                        if (QP5 != null && QP5.Visible) {
                            QP5.Refresh();
                        }
                        if (QP6 != null && QP6.Visible) {
                            QP6.Refresh();
                        }
                        if (QP7 != null && QP7.Visible) {
                            QP7.Refresh();
                        }
                        if (QP8 != null && QP8.Visible) {
                            QP8.Refresh();
                        }

                        // PstrN is refreshed under the same rule as the numbered panels, after
                        // them.
                        if (PstrN != null && PstrN.Visible)
                        {
                            PstrN.Refresh();
                        }


                        // Shows the last stored counter on button4. When the message came from
                        // another device, the previous value is shown again.
                        button4.Text = FrameIndexChanged_conut.ToString();

                        break;
                    }
                // Consumed without handling, so base.WndProc does not receive it.
                case WM_GROUP_EVENT:
                    return;
                case WM_DEVICE_CHANGE:
                    break;
                // WParam is passed unchanged to ProcessVidwoWindowMsg, which handles preview
                // window events.
                case WM_VIDEO_PREVIEW_EVENT: {
                        ProcessVidwoWindowMsg(m.WParam);
                    }
                    break;
                // The zoom lower bound is set only for the product names tested here. For any
                // other product name, this case does nothing after the camera check.
                case WM_PREVIEW_RECORD_ZOOM: {
                        CamUi cam = frame.SelectedCam;
                        // With no camera selected, the message is consumed and base.WndProc is
                        // skipped.
                        if (cam == null) return;
                        // Both product branches run the same steps. In the version shown,
                        // zoomValue stays 0f, so tempVal is (int)(0 * 100 + 0.5) = 0 and the
                        // slider minimum becomes 0.
                        if (Application.ProductName == "SelneZo Video" || Application.ProductName == "新宏基教学助手" || Application.ProductName == "教学助手") {
                                Size toPanelSize = frame.openCams.Size;
                                Size XmYbbl = new Size(0, 0);
                                int iWidth = XmYbbl.Width, iHeight = XmYbbl.Height;
                                int OriWidth = 0, OriHeight = 0;
                                float zoomValue = 0f;
                                // The minimum is changed only in Preview mode. In other modes, the
                                // local values are computed and then discarded.
                                if (frame.AppMode == AppMode.Preview) {
                                 
                                    XmYbbl.Width = iWidth;
                                    XmYbbl.Height = iHeight;
                                    float val = zoomValue;
                                    // Adding 0.5 before the int cast rounds to the nearest whole
                                    // percent for non-negative values. For example, a zoom of
                                    // 1.237 gives 123.7 + 0.5 = 124.2, which becomes 124.
                                    int tempVal = (int)((val * 100) + 0.5);
                                    
                                    theLowerToolbar.SelneZoVideoTeZoom.Min = tempVal;
                                }
                        }else if(Application.ProductName == "MJ WiFi System") {
                            Size toPanelSize = frame.openCams.Size;
                            Size XmYbbl = new Size(0, 0);
                            int iWidth = XmYbbl.Width, iHeight = XmYbbl.Height;
                            int OriWidth = 0, OriHeight = 0;
                            float zoomValue = 0f;
                            if (frame.AppMode == AppMode.Preview) {

                                XmYbbl.Width = iWidth;
                                XmYbbl.Height = iHeight;
                                float val = zoomValue;
                                int tempVal = (int)((val * 100) + 0.5);

                                theLowerToolbar.SelneZoVideoTeZoom.Min = tempVal;
                            }
                        }
                    }
                    break;
                // Message codes 537 and 1030 both go to OnDeviceHotPlug with the whole message,
                // then continue to base.WndProc.
                case 537:
                    OnDeviceHotPlug(m);
                    break;
                case 1030:
                    OnDeviceHotPlug(m);
                    break;
                // Passed straight on to base.WndProc with no extra handling.
                case 127:
                    break;
                // Arrives after a snapshot file has been written. LParam points to the saved file
                // path string.
                case WM_SNAPSHOT_COMPLETE: {
                        // The later steps read and write frame.SelectedCam, so a missing camera
                        // ends handling here and the message is consumed.
                        if (frame.SelectedCam == null) return;
                        // The string is read from the native pointer using the platform's default
                        // character set (Unicode on Windows NT).
                        string filepath = Marshal.PtrToStringAuto(m.LParam);
                        if (File.Exists(filepath.ToString()))
                        {
                            // A path equal to the previous snapshot's path is not added to the
                            // document list again, so repeated completion messages for one file
                            // create one entry.
                            if (frame.BeforeSnapFilePath != filepath.ToString()){
                                    olv.LoadDoc2ListView(filepath.ToString(), IntPtr.Zero);
                            }
                            // The last path is remembered even when it was not loaded, so the next
                            // comparison is always against the most recent completed snapshot.
                            frame.BeforeSnapFilePath = filepath.ToString();
                        }

                        // Each follow-up action is driven by a one-shot flag that is cleared
                        // before the action runs, so one snapshot triggers one print, one e-mail
                        // and one OCR run.
                        if (frame.IsVideoPrint)
                        {
                            frame.IsVideoPrint = false;
                            VideoPrint();
                        }
                        if (frame.IsVideoSendEmail)
                        {
                            frame.IsVideoSendEmail = false;
                            // The e-mail is sent on a background thread so the window keeps
                            // processing messages. Being a background thread, it does not keep the
                            // process alive on exit.
                            oThread = new Thread(Tread_sendemail);
                            oThread.IsBackground = true;
                            oThread.Start();
                        }
                        if (frame.IsVideoPdf)
                        {
                            // For a PDF request, the snapshot folder is reset to the picture
                            // folder after the capture.
                            frame.SelectedCam.SnapDir = frame.PictureSavePath;
                        }

                        // OpenOcr marks a snapshot that was taken for OCR. RunCmd receives the OCR
                        // save path and the language file name as its last two arguments.
                        if (OpenOcr) 
                        {                        
                            HiddenOCR = true;
                     
                            string s1 = frame.LangFileName;
                            StringBuilder sb = new StringBuilder(MAX_PATH);
                            string[] appargs = new string[] { "OCR_KEY_PLACEHOLDER", sb.ToString(), "OneKeyOCR", frame.OCRSavePath, s1 };
                            RunCmd(appargs);
                            OpenOcr = false;
                        }
                        // After a capture at this resolution, the preview is restarted: the status
                        // is set to Stoping and then StartPreview is called.
                        if (frame.SelectedCam.SnapRes == "3200×2400")
                        {
                            frame.SelectedCam.VideoStatus = VideoStatus.Stoping;
                            StartPreview(frame.SelectedCam);
                        }


                    }
                    break;
                // WParam is a GDI bitmap handle created for the snapshot. It is released with
                // DeleteObject so the GDI object is not left allocated.
                case WM_SNAPSHOT_HBITMAP: {
                        if (frame.SelectedCam == null) return;
                        IntPtr hSnapBitmap = m.WParam;
                        if (hSnapBitmap != IntPtr.Zero)
                        {
                            DeleteObject(hSnapBitmap);
                        }
                    }
                    break;
                // Takes a still from the selected camera. Wireless cameras are skipped, and the
                // message is consumed in that case.
                case WM_PREVIEW_SNAPSHOT: {
                        if (frame.SelectedCam == null) return;
                        if (frame.SelectedCam.IsDevice(DeviceType.Wireless, CamType.CAM))
                            return;

                        // PlaySync blocks until the shutter sound has finished, so the capture
                        // starts only after the sound ends.
                        if (AppSetZentatoId.Variables.IsSanpShotAudio) {
                             SoundPlayer SoundPlayer = new SoundPlayer(Application.StartupPath + "\\Res\\SnapVoice.wav");
                             SoundPlayer.PlaySync();
                        }

                        // PDF snapshots are saved in the PDF folder and all other file types in
                        // the picture folder. SnapDir must be set before SnapShot is called,
                        // because the capture uses it.
                        if (frame.SelectedCam.SnapFileType.ToString() == ".pdf")
                        {
                            frame.SelectedCam.SnapDir = frame.PDFSavePath;                  
                        }
                        else {
                            frame.SelectedCam.SnapDir = frame.PictureSavePath;
                        }

                        frame.SelectedCam.SnapShot();
                    }
                    break;
                // The zoom, LED and exposure cases share one pattern: skip when there is no camera
                // or it is wireless, and in Preview mode copy the int in WParam into the matching
                // slider.
                case WM_ZOOM_EVENT: {
                        if (frame.SelectedCam == null) return;
                        if (frame.SelectedCam.IsDevice(DeviceType.Wireless, CamType.CAM))
                            return;

                        if (frame.AppMode == AppMode.Preview)
                        {
                            // The value goes straight into the slider without range checks, so the
                            // device must send a value within the slider's bounds.
                            theLowerToolbar.Tezoom.Value = (int)m.WParam;
                        }
                    } break;
                case WM_RED_EVENT: {
                        if (frame.SelectedCam == null) return;
                        if (frame.SelectedCam.IsDevice(DeviceType.Wireless, CamType.CAM))
                            return;

                        if (frame.AppMode == AppMode.Preview)
                        {
                           
                            // The same value is written to the LED slider and, as text, to the LED
                            // label on the lower toolbar, so both show the same number.
                            videoParam.TeLed.Value = (int)m.WParam;
                            theLowerToolbar.LedUser1.Ledtxt.Text = ((int)m.WParam).ToString();
                        }
                    } break;
                // Marks the start of an autofocus scan. Record and ScanOcr are disabled, and
                // trmAFtrue is started, unless the camera is wireless or the split-screen button
                // is selected.
                case WM_INFO_SCANAF: {
                    // Unlike the neighbouring cases, frame.SelectedCam is read here without a null
                    // test.
                    if (!frame.SelectedCam.IsDevice(DeviceType.Wireless, CamType.CAM) && !theLowerToolbar.SplitVideoScreen.Bt1.Selected)
                    {
                        theLowerToolbar.Record.Enabled = theLowerToolbar.ScanOcr.Enabled = false;
                        trmAFtrue.Start();
                    }
                    
                    } break;
                // WParam holds the focus position reached by the scan. Record and ScanOcr are
                // enabled again whether or not the position changed.
                case WM_INFO_SCANAF_END: {//通知界面扫描结束
                        if (frame.SelectedCam == null) return;
                        theLowerToolbar.Record.Enabled = theLowerToolbar.ScanOcr.Enabled = true;
                        int ent_pos = (int)m.WParam;//获取扫描后的焦距值
                        // The slider is updated only when the position differs from its current
                        // value and the form is in Preview mode. Only on that path is trmAFtrue
                        // stopped and disposed.
                        if (ent_pos != videoParam.Teautoaf.Value) {
                            if (frame.AppMode == AppMode.Preview)
                            {                             
                                // The value-changed handler is detached while the slider is set,
                                // so the scan result is not sent back to the camera as if the user
                                // had moved the slider.
                                this.videoParam.Teautoaf.TrackValueChaned -= new EventHandler(Teautoaf_ValueChaned);
                                videoParam.Teautoaf.Value = (int)m.WParam;
                                this.videoParam.Teautoaf.TrackValueChaned += new EventHandler(Teautoaf_ValueChaned);
                                trmAFtrue.Stop();
                                trmAFtrue.Dispose();
                            }
                        }
                    } break;
                case WM_EXP_EVENT: {
                        if (frame.SelectedCam == null) return;
                        if (frame.SelectedCam.IsDevice(DeviceType.Wireless, CamType.CAM))
                            return;

                        if (frame.AppMode == AppMode.Preview)
                        {
                            videoParam.TeExposure.Value = (int)m.WParam;
                        }
                    }
                    break;

                // WParam points to the path of a picture. The path is read after a fixed 255 ms
                // pause, during which the message loop is blocked.
                case WM_OPEN_ONLINE_PICTURE: {
                        Thread.Sleep(255);//延时
                        string filepath = Marshal.PtrToStringAuto(m.WParam);
                        olv.LoadDoc2ListView(filepath, IntPtr.Zero);//实时添加到列表文档中，同时截图放入对应文档
                    }
                    break;
                // Sets IsMainForm_Ex_Mas and shows isBlack_peanl docked to fill the form, on top
                // of the other controls.
                case WM_MULTI_3D_EVENT: { //通知主界面，多屏幕模式下，当前活动的窗口为哪个
                        AppSetZentatoId.Variables.IsMainForm_Ex_Mas = true;
                        isBlack_peanl.BringToFront();                     
                        isBlack_peanl.Dock= DockStyle.Fill;
                        isBlack_peanl.Visible = true; 
                    } break;
                // For each visible window index whose video source player is hidden, the canvas is
                // zoomed by -2f and recentred at 0.
                case WM_MULTI_ZOOM_EVENT:{
                    // Indexes come from wnds.VisibleWindowIndex and are used for both
                    // VideoSourPlayerlist and KoWindows, so the two lists must share the same
                    // indexing.
                    foreach (int komut in wnds.VisibleWindowIndex) {
                        if (!wnds.VideoSourPlayerlist[komut].Visible) {
                            wnds.KoWindows[komut].KoCanvasZoom(-2f);//当前缩放比
                            wnds.KoWindows[komut].KoCenterCanvas(0);
                        }
                    }
                 } break;
                
                // Runs the same four steps as the multi-screen case above: it sets
                // IsMainForm_Ex_Mas and shows isBlack_peanl filling the form.
                case WM_MULTI_3DOUT_EVENT:  { //通知1屏模式下，主窗口左边开始显示
                        AppSetZentatoId.Variables.IsMainForm_Ex_Mas = true;                    
                        isBlack_peanl.BringToFront();                      
                        isBlack_peanl.Dock = DockStyle.Fill;
                        isBlack_peanl.Visible = true;              
                    }
                    break;
                // A one-shot System.Timers.Timer calls RefreshStartTimer_time after 200 ms. With
                // AutoReset false it fires once, and its Elapsed event runs on a thread-pool
                // thread, not on the UI thread.
                case WM_REFRESH_VIDEOCAM:
                    {
                      
                        System.Timers.Timer timer = new System.Timers.Timer(200);
                        timer.Elapsed += RefreshStartTimer_time;
                        timer.AutoReset = false;
                        timer.Start();
                    } break;
                // Hides the main form and replaces it with a fresh HideMainForm. Popup tool forms
                // that are open are hidden and remembered.
                case WM_HIDE_MAINFORM:  {
                        MainFormMin_isible(false);
                        Visible = false;
                       
                        // KoActiveAnyVideoDrawWnd is called with this form's handle and the
                        // arguments 1, 1, 0, 0 after the form is hidden.
                        MultipleScreen.KoActiveAnyVideoDrawWnd((int)Handle, 1, 1, 0, 0);
                     
                        // A previous HideMainForm that is still alive is closed first, with
                        // IsHidemainform_colse set so its close handling can tell this close apart
                        // from a user close.
                        if (Hidemainform != null) {
                            if (!Hidemainform.IsDisposed) {
                                IsHidemainform_colse = true;
                                Hidemainform.Close();
                            }
                        }
                        Hidemainform = new HideMainForm();
                        HidemainformInit();
                        Hidemainform.Show();

                        var formsToHide = new List<Form>
            {
                AutoFocusForm,
                SetMotorPosForm,
                LightingForm
            };

                        // Only popups that exist, are not disposed and are visible are added to
                        // MinimizedPopup and hidden. Forms that were already hidden are not
                        // recorded.
                        foreach (var form in formsToHide
                 .Where(x => x != null && !x.IsDisposed && x.Visible))
                            {
                            MinimizedPopup.Add(form);
                            form.Hide();
                        }

                    }
                    break;
               case WM_OpenCamera: // the EDOF or stitching tool has ended: its USB camera is reopened as a switch does
               // Reopens the USB camera in the first video window. While the switch runs, the
               // document list's double-click and drag handlers are detached, and they are
               // reattached at the end of the case.
               case WM_CAM_SWITCH: { //切换摄像头
                        lvDoc.MouseDoubleClick -= new MouseEventHandler(lvDoc_MouseDoubleClick);//禁止拼接窗口
                        lvDoc.ItemDrag -= new ItemDragEventHandler(lvDoc_ItemDrag);
                        int index = 0;
                        // Finds the camera to reopen by matching the stored name, against either
                        // ComReadDeviceName or DisplayName, together with the stored device
                        // pointer. If nothing matches, index stays 0 and the first listed camera
                        // is used.
                        for (int i = 0; i < mListCamsInfo.Count; i++) {
                            if ((before_cameraName == mListCamsInfo[i].ComReadDeviceName || mListCamsInfo[i].DisplayName == before_cameraName) && (IntPtr)before_devptr == mListCamsInfo[i].DevPtr) {
                                index = i;
                                break;
                            }
                        }
                        // A new oUvc object replaces selectedCam for the chosen device, and it is
                        // opened into the client area of the first video source player.
                        selectedCam = new oUvc(mListCamsInfo[index].DevPtr, mListCamsInfo[index].ComReadDeviceName);
                        selectedCam.str_displayName = selectedCam.DisplayName;
                        OpenCam(selectedCam, wnds.VideoSourPlayerlist[0].ClientRectangle, "");
                        // The format, serial-number and zoom setup runs only if OpenCam left the
                        // camera open with its video stopped. Otherwise the case goes straight on
                        // to showing the window.
                        if (selectedCam.OpenStatus == OpenStatus.Open && selectedCam.VideoStatus == VideoStatus.Stoping) {
                            // Removing the handler before adding it leaves exactly one
                            // subscription, because removing a handler that is not attached does
                            // nothing.
                            cbPreRes.SelectedIndexChanged -= new EventHandler(CbPreviewRes_SelectedIndexChanged);
                            cbPreRes.SelectedIndexChanged += new EventHandler(CbPreviewRes_SelectedIndexChanged);
                            selectedCam.EnumSnapMediaTypeToComBox(cbSnapFormat, cbSnapRes);
                            IsG3_FW = true;
                            Delay(VERTRES);
                            CameraSN = Get_SN();
                            if (cbPreRes.SelectedItem != null) {
                                // ReadResToInt parses the preview resolution string into
                                // ddMainWidth and ddMainHeight. These become the video size used
                                // for the window zoom calculation.
                                ReadResToInt(selectedCam.PreviewRes.ToString(), ref ddMainWidth, ref ddMainHeight);
                                HHSDK.HH_CHANNEL_INFO_SIMPLE ChannelInfo = new HHSDK.HH_CHANNEL_INFO_SIMPLE();
                                HHSDK.HHAV_INFO avInfo = new HHSDK.HHAV_INFO();
                                avInfo.nVideoWidth = ddMainWidth;
                                avInfo.nVideoHeight = ddMainHeight;
                                IsOpenImage = true;
                                Point wndOffset = new Point(0, 0);
                                Size wndSize = new Size(0, 0);
                                // In single-screen mode, the zoom is computed by
                                // mn1ScreenSetWindowMode, otherwise by SetWindowMode. Both are
                                // given window 1 and fill wndOffset and wndSize by reference.
                                // IsOpenImage is true only during this call.
                                if (wnds.ScreenNumber == 1) {
                                    //视频源窗口缩放比           
                                    videoInfo[0].ZoomValue = mn1ScreenSetWindowMode(videoInfo[0].ZoomMode, avInfo.nVideoWidth, avInfo.nVideoHeight, 1, ref wndOffset, ref wndSize);
                                } else {
                                    //视频源窗口缩放比           
                                    videoInfo[0].ZoomValue = SetWindowMode(videoInfo[0].ZoomMode, avInfo.nVideoWidth, avInfo.nVideoHeight, 1, ref wndOffset, ref wndSize);
                                }
                                IsOpenImage = false;
                                if (wnds.ScreenNumber == 1) {
                                    // The document zoom slider is given the range 5 to 200 before
                                    // its value is set, so the computed zoom is checked against
                                    // that range.
                                    DoctheLowerToolbar.Tezoom.Max = 200;
                                    DoctheLowerToolbar.Tezoom.Min = 5;
                                    DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
                                    DoctheLowerToolbar.Tezoom.Value = videoInfo[0].ZoomValue;
                                    DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
                                    // In UI_mode 1, trackZoom copies the range and value of the
                                    // document slider with its own handler detached, so the two
                                    // sliders agree without firing each other's handlers.
                                    if (UI_mode == 1) {
                                        //文档窗口缩放比
                                        this.trackZoom.TrackValueChaned -= new EventHandler(trackZoom_TrackValueChaned);
                                        this.trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
                                        this.trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
                                        this.trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
                                        this.trackZoom.TrackValueChaned += new EventHandler(trackZoom_TrackValueChaned);
                                    }
                                    // avInfo is stored before IPCam_MultipleScreen_OneScreen_Size
                                    // runs so the sizing step sees the new video size, and it is
                                    // stored again below for the multi-screen path.
                                    videoInfo[0].avInfo = avInfo;
                                    IPCam_MultipleScreen_OneScreen_Size();
                                }
                                videoInfo[0].avInfo = avInfo;
                                videoInfo[0].chInfo = ChannelInfo;
                                videoInfo[0].handleChannel = IntPtr.Zero;
                                videoInfo[0].wndIndex = 0;

                            }
                        }
                        // The first video window stays hidden while preview is started and the
                        // format settings are applied, and is shown again afterwards.
                        wnds.VideoSourPlayerlist[0].Visible = false;
                        selectedCam.MultiThreadPreview = true;
                        selectedCam.VideoStatus = VideoStatus.Previewing;
                        selectedPanel = wnds.VideoSourPlayerlist[0];//已选中的画面窗体
                        selectedCam.HwndParent = selectedPanel.Handle;
                             // For these two exposure types, the GOP setting is sent one second
                             // after preview starts, using the current exposure time text.
                             if (this.videoParam.TeExposure.Exptype == 8192 || this.videoParam.TeExposure.Exptype == 85) {
                                 DelaySeconds(1);
                                 SetUSBGOP(this.videoParam.TeExposure.ExpTimeStr, selectedCam);
                             }
                        // This path switches the preview format to H264 and selects the current
                        // preview resolution again in the combo box. StopSyncDevice is true during
                        // that selection. The chosen format is then written to the INI file.
                        if (Is_OpenCam_MJPG_To_H264) {
                            DelaySeconds(1);
                            Is_OpenCam_MJPG_To_H264 = false;
                            selectedCam.MultiThreadPreview = false;
                            selectedCam.PreviewFormat = "H264";
                            selectedCam.StopSyncDevice = true;
                            cbPreRes.SelectedItem = selectedCam.PreviewRes;
                            selectedCam.StopSyncDevice = false;
                            selectedPanel = wnds.VideoSourPlayerlist[0];//已选中的画面窗体
                            selectedCam.HwndParent = selectedPanel.Handle;
                            selectedCam.VideoStatus = VideoStatus.Previewing;
                            oLang.WritePrivateProfileString("USBCamera", "PreviewFormat", selectedCam.PreviewFormat.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                        }
                        else {
                            // Without the format change, a fixed two-second delay takes the place
                            // of the steps above before the window is shown.
                            DelaySeconds(2);
                        }
                        wnds.VideoSourPlayerlist[0].BringToFront();
                        wnds.VideoSourPlayerlist[0].Visible = true;
                        videoPageAdj.BringToFront();
                        videoPageAdj.Visible = true;
                        // The cross overlays are brought above the video only when cross display
                        // is enabled.
                        if (AppSetZentatoId.Variables.IsCorrosDisplay) {
                            Corror1.BringToFront();
                            Corror2.BringToFront();                       
                        }
                            

                        // Is_proc_Exited_ing is true only while
                        // grabberForm_Close_SetbeforeAllEnabled runs, which lets that method tell
                        // this reopen apart from other calls.
                        Is_proc_Exited_ing = true;
                        grabberForm_Close_SetbeforeAllEnabled();
                        Is_proc_Exited_ing = false;
                        if (selectedCam == null) return;
                        //获取当前摄像头连接状态
                        string s1 = selectedCam.ComReadDeviceName;
                        object ss1 = null;
                        // ss1 defaults to the first menu item and is replaced by any item whose
                        // trimmed, lower-case text equals the camera's device name. If several
                        // items match, the last one wins.
                        if (selectCameraListMenuStrip != null && selectCameraListMenuStrip.Items.Count > 0) {
                            ss1 = selectCameraListMenuStrip.Items[0];
                            for (int i = 0; i < selectCameraListMenuStrip.Items.Count; i++) {
                                if (selectedCam.ComReadDeviceName.Trim().ToLower() == selectCameraListMenuStrip.Items[i].Text.Trim().ToLower()) {
                                    ss1 = selectCameraListMenuStrip.Items[i];
                                }
                            }
                        }


                        // The album is refreshed and the exposure and white-balance controls are
                        // reset. The auto-focus and stitching buttons are deselected and
                        // repainted.
                        mnRightrefresh_Click(null, null);
                        ResetCkExposureAndckWb_nothread();
                        btautoqiaozhinsheng.Selected = false;
                        btautoqiaozhinsheng.Refresh();
                        btpinjin.Selected = false;
                        btpinjin.Refresh();
                        btpinjinAuto.Selected = false;
                        btpinjinAuto.Refresh();
                        lvDoc.MouseDoubleClick += new MouseEventHandler(lvDoc_MouseDoubleClick);//插入拼接窗口
                        lvDoc.ItemDrag += new ItemDragEventHandler(lvDoc_ItemDrag);//拖曳列表图

                    } break;
                case WM_OpenCamera_Wifi: // the EDOF or stitching tool has ended: its network camera is reopened
                // Reopens the network camera: a new H264 decoder context is created for the first
                // player, and decoding starts into the first video window using that player's URL.
                case WM_SELECTED_VIDEOCAM:  { //选择摄像头
                        lvDoc.MouseDoubleClick -= new MouseEventHandler(lvDoc_MouseDoubleClick);//禁止拼接窗口

                        // The decoder is started only when at least one network player entry
                        // exists. The controls below are reset either way.
                        if (hw_Players.Length > 0) {
                            hw_Players[0].m_pH264DecCtxl = Decode_CreateCtrl();
                            Decode_StartVideo(hw_Players[0].m_pH264DecCtxl, zheima_mode, wnds.VideoSourPlayerlist[0].Handle, hw_Players[0].Play_url.ToString());
                            hw_Players[0].IsPlaying = true;
                            wnds.VideoSourPlayerlist[0].Visible = true;
                        }
                        grabberForm_Close_SetbeforeAllEnabled_Wifi();
                        ResetCkExposureAndckWb();
                        mnRightrefresh_Click(null, null);
                        btautoqiaozhinsheng.Selected = false;
                        btautoqiaozhinsheng.Refresh();
                        btpinjin.Selected = false;
                        btpinjin.Refresh();
                        btpinjinAuto.Selected = false;
                        btpinjinAuto.Refresh();

                        // Cleared here without being set first, so any earlier state of the flag
                        // is ended when the network camera is reopened.
                        Is_proc_Exited_ing = false;

                        lvDoc.MouseDoubleClick += new MouseEventHandler(lvDoc_MouseDoubleClick);//插入拼接窗口
                    } break;
                // Reports the decoded frame size of a network stream. WParam is the decoder
                // context and LParam an ANSI string "width#height". For example, "1920#1080" gives
                // nWidth 1920 and nHeight 1080.
                case WM_VIDEO_COMMAND://视频命令
                    {
                        try {
                            // While network slice mode is being set, the message is consumed
                            // without updating any window.
                            if (Is1200NetworkSliceModeSeting) return;
                            if (lbToAvi.Visible)
                                this.lbToAvi.Visible = false;
                            
                            IntPtr pDecvideo = m.WParam;
                            StringBuilder videoInfoText;
                            videoInfoText = new StringBuilder();
                            videoInfoText.Length = 0;
                            videoInfoText.Append(Marshal.PtrToStringAnsi(m.LParam));
                            string[] strVideoInfo = videoInfoText.ToString().Split(new char[] { '#' });
                            // int.Parse throws when a field is missing or not numeric. The catch
                            // at the end of the case then ends handling for this message, and
                            // base.WndProc still runs.
                            int nWidth = int.Parse(strVideoInfo[0]);
                            int nHeight = int.Parse(strVideoInfo[1]);
                            bool bFind = false;
                            // The first player list is searched by decoder context. A matching
                            // player whose stored size equals the new size is skipped, so windows
                            // are resized only when the stream size changes.
                            for (int i = 0; i < hw_Players.Length; i++) {
                                if (hw_Players[i] == null)
                                    continue;

                                if (pDecvideo == hw_Players[i].m_pH264DecCtxl) {
                                    bFind = true;
                                    if (hw_Players[i].nwidth == nWidth && hw_Players[i].nheight == nHeight)
                                        continue;
                                    hw_Players[i].nwidth = nWidth;
                                    hw_Players[i].nheight = nHeight;

                                    HHSDK.HH_CHANNEL_INFO_SIMPLE ChannelInfo = new HHSDK.HH_CHANNEL_INFO_SIMPLE();
                                    HHSDK.HHAV_INFO avInfo = new HHSDK.HHAV_INFO();
                                    avInfo.nVideoWidth = nWidth;
                                    avInfo.nVideoHeight = nHeight;
                                    // When not monitoring, the listed device types use the decoded
                                    // size directly. Other devices have their configured size
                                    // fetched over HTTP, first with the current password and then
                                    // with the old one.
                                    if (mTeacherStatus != TeacherStatus.Moniting) {
                                        ddMainWidth = nWidth;
                                        ddMainHeight = nHeight;
                                        if (hw_Players[i].nDeviceType == DVS_MACHINE_TYPE.G34K || hw_Players[i].nDeviceType == DVS_MACHINE_TYPE.USBCamer1200APP || hw_Players[i].nDeviceType == DVS_MACHINE_TYPE.USBCamer1200Network || hw_Players[i].nDeviceType == DVS_MACHINE_TYPE.IMX678) 
                                        {
                                            avInfo.nVideoWidth = nWidth;
                                            avInfo.nVideoHeight = nHeight;
                                        }
                                        else {
                                            string ipmountmain = "http://" + hw_Players[i].IP.ToString() + "/cgi-bin/videocoding_cgi?action=get&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword");
                                            bool dr = this.GetVideSize(0, hw_Players[i].IP, true, 2500, ref ddMainWidth, ref ddMainHeight);
                                            System.Console.WriteLine("=============bool dr = GetVideSize");
                                            if (!dr) {
                                                ipmountmain = "http://" + hw_Players[i].IP.ToString() + "/cgi-bin/videocoding_cgi?action=get&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraOldPassword");
                                                dr = this.GetVideSize(0, hw_Players[i].IP, false, 2500, ref ddMainWidth, ref ddMainHeight);
                                            }
                                            // When the fetched size is zero, 960×540 is used
                                            // instead. A fetched aspect ratio of exactly 4:3 that
                                            // differs from the stream's ratio gives 960×750, and
                                            // any other differing ratio gives 960×540.
                                            if (ddMainWidth != nWidth && ddMainWidth != nHeight) //比对宽,如果一致则不用比对比例
                                            {
                                                //如果实时分辨率为0,则初始成960×540
                                                if (ddMainWidth == 0 || ddMainHeight == 0) {
                                                    ddMainWidth = 960;
                                                    ddMainHeight = 540;
                                                }
                                                //实机的4：3和16：9为640*480,1280*720,所以：
                                                double electSet = (double)ddMainWidth / (double)ddMainHeight;//回去实际的宽高比
                                                double reSet = (double)nWidth / (double)nHeight;//获取视频输出比
                                                if (electSet != reSet) //比对比例,如果一致则不用修改
                                                {
                                                    double reSet1 = (double)4 / (double)3;
                                                    if (electSet == reSet1) {
                                                        avInfo.nVideoWidth = 960;
                                                        avInfo.nVideoHeight = 750;
                                                    }
                                                    else {
                                                        avInfo.nVideoWidth = 960;  //分辨率960；
                                                        avInfo.nVideoHeight = 540;
                                                    }

                                                }
                                            }
                                        }
                                    }
                                    else {
                                        avInfo.nVideoWidth = nWidth;
                                        avInfo.nVideoHeight = nHeight;
                                    }
                                    IsOpenImage = true;
                                    Point wndOffset = new Point(0, 0);
                                    Size wndSize = new Size(0, 0);
                                    // Window numbers passed to SetWindowMode start at 1, so player
                                    // i uses window i + 1 and the videoInfo entry at the same
                                    // index i.
                                    videoInfo[i].ZoomValue = SetWindowMode(videoInfo[i].ZoomMode, avInfo.nVideoWidth, avInfo.nVideoHeight, i + 1, ref wndOffset, ref wndSize);
                                    IsOpenImage = false;
                                    // spEx3 is repainted after the new window layout so the
                                    // splitter area matches it.
                                    spEx3.Refresh();

                                    // In single-screen mode, the document zoom slider, and in
                                    // UI_mode 1 also trackZoom, take the new zoom value with their
                                    // handlers detached. The one-screen sizing is then recomputed.
                                    if (wnds.ScreenNumber == 1) {
                                        DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);

                                        DoctheLowerToolbar.Tezoom.Value = videoInfo[i].ZoomValue;
                                        DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);

                                        videoInfo[i].avInfo = avInfo;
                                        if (UI_mode == 1) {
                                            this.trackZoom.TrackValueChaned -= new EventHandler(trackZoom_TrackValueChaned);
                                            this.trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
                                            this.trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
                                            this.trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
                                            this.trackZoom.TrackValueChaned += new EventHandler(trackZoom_TrackValueChaned);
                                        }
                                        IPCam_MultipleScreen_OneScreen_Size();
                                    }
                                    videoInfo[i].avInfo = avInfo;
                                    videoInfo[i].chInfo = ChannelInfo;
                                    videoInfo[i].handleChannel = IntPtr.Zero;
                                    videoInfo[i].wndIndex = i;
                                }
                            }
                            // Only when no entry in the first list matched, the second player list
                            // is searched the same way. That path waits up to 6500 ms for the size
                            // query, and only G34K uses the decoded size directly.
                            if (!bFind) {
                                for (int i = 0; i < bidu_hw_Players.Length; i++) {
                                    if (bidu_hw_Players[i] == null)
                                        continue;

                                    if (pDecvideo == bidu_hw_Players[i].m_pH264DecCtxl) {
                                        if (bidu_hw_Players[i].nwidth == nWidth && bidu_hw_Players[i].nheight == nHeight)
                                            continue;
                                        bidu_hw_Players[i].nwidth = nWidth;
                                        bidu_hw_Players[i].nheight = nHeight;

                                        HHSDK.HH_CHANNEL_INFO_SIMPLE ChannelInfo = new HHSDK.HH_CHANNEL_INFO_SIMPLE();
                                        HHSDK.HHAV_INFO avInfo = new HHSDK.HHAV_INFO();
                                        avInfo.nVideoWidth = nWidth;
                                        avInfo.nVideoHeight = nHeight;
                                        if (mTeacherStatus != TeacherStatus.Moniting) {
                                            ddMainWidth = nWidth;
                                            ddMainHeight = nHeight;
                                            if (bidu_hw_Players[i].nDeviceType == DVS_MACHINE_TYPE.G34K) {
                                                avInfo.nVideoWidth = nWidth;
                                                avInfo.nVideoHeight = nHeight;
                                            }
                                            else {
                                                string ipmountmain = "http://" + bidu_hw_Players[i].IP.ToString() + "/cgi-bin/videocoding_cgi?action=get&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword");
                                                bool dr = this.GetVideSize(0, bidu_hw_Players[i].IP, true, 6500, ref ddMainWidth, ref ddMainHeight);
                                                if (!dr) {
                                                    ipmountmain = "http://" + bidu_hw_Players[i].IP.ToString() + "/cgi-bin/videocoding_cgi?action=get&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraOldPassword");
                                                    dr = this.GetVideSize(0, bidu_hw_Players[i].IP, false, 6500, ref ddMainWidth, ref ddMainHeight);
                                                }
                                                if (ddMainWidth != nWidth && ddMainWidth != nHeight) //比对宽,如果一致则不用比对比例
                                                {
                                                    //如果实时分辨率为0,则初始成960×540
                                                    if (ddMainWidth == 0 || ddMainHeight == 0) {
                                                        ddMainWidth = 960;
                                                        ddMainHeight = 540;
                                                    }
                                                    //实机的4：3和16：9为640*480,1280*720,所以：
                                                    double electSet = (double)ddMainWidth / (double)ddMainHeight;//回去实际的宽高比
                                                    double reSet = (double)nWidth / (double)nHeight;//获取视频输出比
                                                    if (electSet != reSet) //比对比例,如果一致则不用修改
                                                    {
                                                        double reSet1 = (double)4 / (double)3;
                                                        if (electSet == reSet1) {
                                                            avInfo.nVideoWidth = 960;
                                                            avInfo.nVideoHeight = 750;
                                                        }
                                                        else {
                                                            avInfo.nVideoWidth = 960;  //分辨率960；
                                                            avInfo.nVideoHeight = 540;
                                                        }

                                                    }
                                                }
                                            }
                                        }
                                        else {
                                            avInfo.nVideoWidth = nWidth;
                                            avInfo.nVideoHeight = nHeight;
                                        }
                                        IsOpenImage = true;
                                        Point wndOffset = new Point(0, 0);
                                        Size wndSize = new Size(0, 0);
                                        // Results from the second list are written to the same
                                        // videoInfo slot index i, and the window number is i + 1,
                                        // as for the first list.
                                        videoInfo[i].ZoomValue = SetWindowMode(videoInfo[i].ZoomMode, avInfo.nVideoWidth, avInfo.nVideoHeight, i + 1, ref wndOffset, ref wndSize);
                                        IsOpenImage = false;
                                        if (wnds.ScreenNumber == 1) {
                                            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
                                            DoctheLowerToolbar.Tezoom.Value = videoInfo[i].ZoomValue;
                                            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
                                            videoInfo[i].avInfo = avInfo;
                                            if (UI_mode == 1) {
                                                this.trackZoom.TrackValueChaned -= new EventHandler(trackZoom_TrackValueChaned);
                                                this.trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
                                                this.trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
                                                this.trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
                                                this.trackZoom.TrackValueChaned += new EventHandler(trackZoom_TrackValueChaned);
                                            }
                                        }
                                        videoInfo[i].avInfo = avInfo;
                                        videoInfo[i].chInfo = ChannelInfo;
                                        videoInfo[i].handleChannel = IntPtr.Zero;
                                        videoInfo[i].wndIndex = i;
                                    }
                                }
                            }
                          }
                          catch (Exception ex)
                          {
                          }
                      }
                      break;
                // Applies only to the 1200 USB camera once its image has been checked. The H264
                // screen is released and preview restarts in fit-and-fill mode.
                case WM_TOUCH_CA:
                    {
                        try {
                            if (selectedCam != null) {
                                if (is_1200USBCamera && IsCheckUSBCamera1200_ImageOK) {
                                    H264DestScreen();
                                    string s = selectedCam.PreviewRes;
                                    // The other of the two 4K resolutions is assigned and then the
                                    // saved value is put back. The PreviewRes setter therefore
                                    // runs twice and ends on the original resolution.
                                    if (selectedCam.PreviewRes == "3840×2160")
                                        selectedCam.PreviewRes = "4000×3000";
                                    else
                                        selectedCam.PreviewRes = "3840×2160";
                                    selectedCam.PreviewRes = s;
                                    selectedCam.WndMode = ZoomMode.FitSizeFill;
                                    selectedCam.VideoStatus = VideoStatus.Previewing;

                                    // The H264 picture box is hidden after preview is set to
                                    // Previewing, so the direct video window shows through.
                                    if (is_1200USBCamera)
                                        H264Picbox.Visible = false;
                                }
                            }
                        }
                        catch (Exception ex) {
                        }
                    } break;
                // For the 1200 USB camera, rebinds the mouse enter and leave handlers of the three
                // mode radio buttons and their picture boxes. The mode display is then refreshed
                // with the checked-changed handlers detached.
                case WM_MODE_CA:
                    {
                        try {
                            if (is_1200USBCamera) {
                                // Each remove-then-add pair leaves exactly one subscription
                                // however many times this message arrives. All the leave events
                                // share videoParam_ChRd3_DF_MouseLeave.
                                this.videoParam.ChRd1_BF_RD_GD.MouseEnter -= new System.EventHandler(this.videoParam_ChRd1_BF_RD_GD_MouseEnter);
                                this.videoParam.ChRd1_BF_RD_GD.MouseEnter += new System.EventHandler(this.videoParam_ChRd1_BF_RD_GD_MouseEnter);

                                this.videoParam.ChRd1_BF_RD_GD.MouseLeave -= new System.EventHandler(this.videoParam_ChRd3_DF_MouseLeave);
                                this.videoParam.ChRd1_BF_RD_GD.MouseLeave += new System.EventHandler(this.videoParam_ChRd3_DF_MouseLeave);

                                this.videoParam.pictureBox1.MouseLeave -= new System.EventHandler(this.videoParam_ChRd3_DF_MouseLeave);
                                this.videoParam.pictureBox1.MouseLeave += new System.EventHandler(this.videoParam_ChRd3_DF_MouseLeave);

                                this.videoParam.ChRd2_BF_GN.MouseEnter -= new System.EventHandler(this.videoParam_ChRd2_BF_GN_MouseEnter);
                                this.videoParam.ChRd2_BF_GN.MouseEnter += new System.EventHandler(this.videoParam_ChRd2_BF_GN_MouseEnter);

                                this.videoParam.ChRd2_BF_GN.MouseLeave -= new System.EventHandler(this.videoParam_ChRd3_DF_MouseLeave);
                                this.videoParam.ChRd2_BF_GN.MouseLeave += new System.EventHandler(this.videoParam_ChRd3_DF_MouseLeave);

                                this.videoParam.pictureBox2.MouseLeave -= new System.EventHandler(this.videoParam_ChRd3_DF_MouseLeave);
                                this.videoParam.pictureBox2.MouseLeave += new System.EventHandler(this.videoParam_ChRd3_DF_MouseLeave);

                                this.videoParam.ChRd3_DF.MouseEnter -= new System.EventHandler(this.videoParam_ChRd3_DF_MouseEnter);
                                this.videoParam.ChRd3_DF.MouseEnter += new System.EventHandler(this.videoParam_ChRd3_DF_MouseEnter);

                                this.videoParam.ChRd3_DF.MouseLeave -= new System.EventHandler(this.videoParam_ChRd3_DF_MouseLeave);
                                this.videoParam.ChRd3_DF.MouseLeave += new System.EventHandler(this.videoParam_ChRd3_DF_MouseLeave);

                                this.videoParam.pictureBox3.MouseLeave -= new System.EventHandler(this.videoParam_ChRd3_DF_MouseLeave);
                                this.videoParam.pictureBox3.MouseLeave += new System.EventHandler(this.videoParam_ChRd3_DF_MouseLeave);


                                // Each checked-changed handler is removed three times, which also
                                // clears up to three duplicate subscriptions. ssss_chdisplay_value
                                // can then change the buttons without running the mode-change
                                // handlers.
                                this.videoParam.ChRd1_BF_RD_GD.CheckedChanged -= new EventHandler(ChRd1_BF_RD_GD_CheckedChanged);
                                this.videoParam.ChRd2_BF_GN.CheckedChanged -= new EventHandler(ChRd2_BF_GN_CheckedChanged);
                                this.videoParam.ChRd3_DF.CheckedChanged -= new EventHandler(ChRd3_DF_CheckedChanged);
                                this.videoParam.ChRd1_BF_RD_GD.CheckedChanged -= new EventHandler(ChRd1_BF_RD_GD_CheckedChanged);
                                this.videoParam.ChRd2_BF_GN.CheckedChanged -= new EventHandler(ChRd2_BF_GN_CheckedChanged);
                                this.videoParam.ChRd3_DF.CheckedChanged -= new EventHandler(ChRd3_DF_CheckedChanged);
                                this.videoParam.ChRd1_BF_RD_GD.CheckedChanged -= new EventHandler(ChRd1_BF_RD_GD_CheckedChanged);
                                this.videoParam.ChRd2_BF_GN.CheckedChanged -= new EventHandler(ChRd2_BF_GN_CheckedChanged);
                                this.videoParam.ChRd3_DF.CheckedChanged -= new EventHandler(ChRd3_DF_CheckedChanged);

                                ssss_chdisplay_value();
                                // One subscription per button is restored after the display
                                // update, so later user clicks are handled again.
                                this.videoParam.ChRd1_BF_RD_GD.CheckedChanged += new EventHandler(ChRd1_BF_RD_GD_CheckedChanged);
                                this.videoParam.ChRd2_BF_GN.CheckedChanged += new EventHandler(ChRd2_BF_GN_CheckedChanged);
                                this.videoParam.ChRd3_DF.CheckedChanged += new EventHandler(ChRd3_DF_CheckedChanged);

                            }
                        }
                        catch (Exception ex) {
                        }
                    } break;
                // In single-screen mode, enables the settings, camera list, cross, stitching,
                // auto-focus and lighting buttons. In other modes, nothing changes.
                case WM_HIDE_WGD:
                    {
                        try {
                            if(wnds.ScreenNumber == 1) {
                                btVideoSetting.Enabled = true;
                                btCameraList.Enabled = true;
                                btCorross.Enabled = btqiaozhinsheng.Enabled = btautoqiaozhinsheng.Enabled = btpinjin.Enabled = btpinjinAuto.Enabled = btAutoFocus.Enabled = btLighting.Enabled = true;
                            }
                        }
                        catch (Exception ex) {
                        }
                    } break;
                // Opens the camera settings form after a password check. If that form is already
                // open, nothing happens, and the message is consumed.
                case WM_HIDE_TWD:
                    {
                        try {
                            if (CameraSetform != null) {
                                if (!CameraSetform.IsDisposed) {                                
                                    return;
                                }

                            }
                            if (AdtSettingform != null) {
                                if (!AdtSettingform.IsDisposed) {                                  
                                    AdtSettingform.Close();
                                }
                            }
                            // The flag is cleared before the modal password dialog opens. The
                            // settings form opens only if the dialog set it to true, so a
                            // cancelled dialog leaves the form closed.
                            IsGlassQmPassWord = false;
                            glassQmPassWordform = new GlassQmPassWordForm();
                            GlassQmPassWordFormInit(1);
                            glassQmPassWordform.ShowDialog(this);
                            if (IsGlassQmPassWord) {
                                CameraSetform = new CameraSetForm();
                                CameraSetformInit();
                                CameraSetform.Show();
                            }
                        }
                        catch (Exception ex) {

                        }
                    }
                    break;
                // WParam 1 shows the two QR code pictures and their labels. Any other value hides
                // them and closes an open QR code form.
                case WM_SYS_NOTICELX:
                    {
                        try {
                            if ((int)m.WParam == 1) {
                                this.PicQdCode.Visible = true;
                                this.lbPicQdCode.Visible = true;
                                this.PhoneAppQDcode.Visible = true;
                                this.lbPhoneAppQDcode.Visible = true;
                            }
                            else {
                                this.PicQdCode.Visible = false;
                                this.lbPicQdCode.Visible = false;
                                this.PhoneAppQDcode.Visible = false;
                                this.lbPhoneAppQDcode.Visible = false;
                                if (QDCodeform != null) {
                                    if (!QDCodeform.IsDisposed) {                                      
                                        QDCodeform.Close();
                                    }
                                }
                            }
                            // The visibility is saved to the product INI file as the text of a
                            // bool, so the next start can restore it.
                            oLang.WritePrivateProfileString("AdsetForm", "PicQdCode", this.PicQdCode.Visible.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                        }
                        catch (Exception ex) {
                            writeLog("error11023=" + ex.ToString());
                        }
                    }
                    break;
                // WParam 1 enables the video parameter panel and any other value disables it.
                case WM_VIDEO_VIES:
                    {
                        try {
                            if ((int)m.WParam == 1) {                              
                                this.videoParam.Enabled = true;
                            }
                            else {
                                this.videoParam.Enabled = false;
                            }
                        }
                        catch (Exception ex) {
                            writeLog("error11026=" + ex.ToString());
                        }
                    }
                    break;
                // Consumed without handling, so base.WndProc does not receive it.
                case WM_IO_SCOOCTH:
                    return;
                // Opens one serial-number form with this form as owner. If one is already open,
                // the message is consumed and no second form is created.
                case WM_WRITESN_1:
                    {
                        try {
                            if (WirteSNform1 != null) {
                                if (!WirteSNform1.IsDisposed) {                                
                                    return;
                                }
                            }
                            WirteSNform1 = new WirteSNForm1();
                            WirteSNformInit();
                            WirteSNform1.Show(this);
                        }
                        catch (Exception ex) {
                        }
                    }
                    break;
                // Opens the firmware upgrade form after a password check with mode 0. The upgrade
                // form is modal, and its field is cleared once it closes.
                case WM_HIDE_SD://升级固件
                    {
                        try {
                            IsGlassQmPassWord = false;
                            glassQmPassWordform = new GlassQmPassWordForm();
                            GlassQmPassWordFormInit(0);
                            glassQmPassWordform.ShowDialog(this);
                            if (IsGlassQmPassWord) {
                                // If an upgrade form is still open at this point, it is closed and
                                // the case ends, without opening a new one.
                                if (UpDataFwform != null) {
                                    if (!UpDataFwform.IsDisposed) {                                      
                                        UpDataFwform.Close();
                                        return;
                                    }
                                }
                                UpDataFwform = new UpDataFwForm();
                                UpDataFwformInit();
                                UpDataFwform.ShowDialog(this);
                                UpDataFwform = null;
                            }
                        }
                        catch (Exception ex) {

                        }
                    }
                    break;
                // Opens the work mode form of the 1200 USB camera, only in single-screen mode. In
                // other modes, the message is consumed.
                case WM_USBCAMERA1200_WorkModeSetting: { //1200寸USB摄像机，工作模式设置按钮
                        try {
                            Veltetec.tools.LogHelper.logInfo.Info("进入打开工作模式状态，wnds.ScreenNumber" + wnds.ScreenNumber.ToString());

                            if (wnds.ScreenNumber == 1) {//在1屏模式下才能打开成功
                                // An open advanced settings form is first committed through its OK
                                // handler and the field is cleared. The motor position and
                                // auto-focus forms are closed so they cannot change the camera at
                                // the same time.
                                if (AdtSettingform != null && !AdtSettingform.IsDisposed) {
                                    btAdSetOK_Click(null, null);
                                    AdtSettingform = null;
                                }

                                if (this.SetMotorPosForm != null && this.SetMotorPosForm.Visible) {
                                    this.SetMotorPosForm.Close();
                                }

                                if (this.AutoFocusForm != null && this.AutoFocusForm.Visible) {
                                    this.AutoFocusForm.Close();
                                }
                                Delay(255);
                                if (selectedCam != null) {
                                    // The machine type comes from the selected USB camera, or,
                                    // when none is selected, from the first teacher IP camera.
                                    // VideoDataType.campType and the firmware version must be set
                                    // before the form is created, because it reads them.
                                    Veltetec.videoParam.VideoDataType.campType = Veltetec.videoParam.VideoDataType.DVS_MACHINE_TYPE_Change(selectedCam.ExpType);
                                
                                }
                                else {
                                    Veltetec.videoParam.VideoDataType.campType = Veltetec.videoParam.VideoDataType.DVS_MACHINE_TYPE_Change(mTeacherIPCam[0].ExpType);
                                }
                                Veltetec.videoParam.VideoDataType.FirmwareVersion = GetFirmwareVersion();
                                Veltetec.tools.LogHelper.logInfo.Info("开始打开工作模式");
                                USB120CameraWorkModeSetform = new USB120CameraWorkModeSetForm();
                                USB1200CameraWorkModeSetFormInit(true);
                                USB120CameraWorkModeSetform.Show(this);
                                Veltetec.tools.LogHelper.logInfo.Info("成功打开工作模式");

                            }
                            else {
                                return;
                            }
                        }
                        catch (Exception ex) {
                            Veltetec.tools.LogHelper.logInfo.Info("打开工作模式报错：" + ex.StackTrace);
                        }
                    } break;
                // WParam 1 enables the brightness slider and 2 disables it. Any other value leaves
                // it as it is.
                case WM_HIDE_INIT:
                    {
                        try {
                            if ((int)m.WParam == 1) {
                                this.videoParam.TeBrightness.Enabled = true;
                            }
                            else if ((int)m.WParam == 2) {
                                this.videoParam.TeBrightness.Enabled = false;
                            }
                        }
                        catch (Exception ex) {

                        }
                    } break;
                // Factory reset of video parameters runs on a background thread. A worker left in
                // the field from an earlier request is aborted before it is replaced.
                case WM_PRESET_VIDEOPARAM:  //视频参数恢复出厂设置
                    {
                        try {
                            if (videoParam_btSetAllVideoParma_oThread != null) videoParam_btSetAllVideoParma_oThread.Abort();
                            videoParam_btSetAllVideoParma_oThread = new Thread(videoParam_btSetAllVideoParma_void);
                            videoParam_btSetAllVideoParma_oThread.IsBackground = true;
                            videoParam_btSetAllVideoParma_oThread.Start();
                        }
                        catch (Exception ex) {

                        }
                    } break;
                // Shows the correction push form. If one is open with its black correction label
                // visible, the message is consumed and that form is kept. Otherwise any open one
                // is closed and a new one is built with the correction setup.
                case WM_RED_CHAN_PIC:  //1200状态栏的矫正显示
                    {
                        try {
                            if(Pushform1 != null) {
                                if (!Pushform1.IsDisposed) {
                                    if (Pushform1.lbBlackSuZheng.Visible) return;
                                    Pushform1.Close();
                                    Pushform1 = null;
                                }
                            }                          
                            Pushform1 = new PushForm1();
                            PushForm1form_SuZhengInit();
                            Pushform1.Show();
                        }
                        catch (Exception ex) {

                        }
                    }
                    break;
                // Shows a message form, forces a full garbage collection with finalizers, and
                // trims the working set. The message form is closed after three seconds.
                case WM_RESTORE_SETBACK:
                    {
                        try {
                            LoginMsgform = new SendFileMsgForm();
                            LoginMsgformInit("");
                            LoginMsgform.Show();                         
                            GC.Collect();
                            GC.WaitForPendingFinalizers();
                            if (Environment.OSVersion.Platform == PlatformID.Win32NT) {
                                // Passing -1 for both sizes to SetProcessWorkingSetSize asks
                                // Windows to remove as many pages as it can from the process
                                // working set. This is done only on NT-based platforms.
                                SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, -1, -1);
                            }
                            DelaySeconds(3);
                            if (LoginMsgform != null) {
                                if (!LoginMsgform.IsDisposed) {
                                    LoginMsgform.Close();
                                }
                            }
                        }
                        catch (Exception ex) {

                        }
                    } break;
                // Resets the video parameters, deletes the picture folder, restores the default
                // picture path and record time mode in the INI file, deletes the two login INI
                // files, and restarts the application.
                case WM_RESTORE_SETBACK_CACHE:
                    {
                        try {
                            videoParam_btDefaultVideoParma_void();
                            DelectDir(frame.PictureSavePath);
                            // The default path is read from the INI file before being written back
                            // as the current path, so the INI file and frame.PictureSavePath end
                            // up with the same value.
                            string PictureSavePath11 = oLang.oReadStringFromIni("AdsetForm", "DefaultPictureSavePath", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                            oLang.WritePrivateProfileString("AdsetForm", "PictureSavePath", PictureSavePath11.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                            frame.PictureSavePath = PictureSavePath11;

                            Rd_RecrodTimeMode = 0;
                            oLang.WritePrivateProfileString("AdsetForm", "Rd_RecrodTimeMode", this.Rd_RecrodTimeMode.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                            
                            File.Delete(UserLoginSelect_ini_Path);
                            File.Delete(UserLoginList_ini_Path);
                            
                            // ExitThread and Exit end the message loops. After a five-second
                            // delay, a new process is started from the current process name plus
                            // ".exe", relative to the working directory.
                            Application.ExitThread();
                            Application.Exit();                           
                            DelaySeconds(5);
                            Process.Start(Process.GetCurrentProcess().ProcessName + ".exe");
                        }
                        catch (Exception ex) {
                        }
                    } break;
                // Does the same login-file cleanup and restart as the cache reset above, without
                // resetting video parameters or paths.
                case WM_RESTORE_SETBACK_AUTOREBOOT: {
                        try {
                            File.Delete(UserLoginSelect_ini_Path);
                            File.Delete(UserLoginList_ini_Path);
                            
                            Application.ExitThread();
                            Application.Exit();
                            DelaySeconds(5);
                            Process.Start(Process.GetCurrentProcess().ProcessName + ".exe");
                        }
                        catch (Exception ex) {
                        }
                    } break;
                // Shows a single push form; an open, undisposed one makes this message a no-op.
                case WM_SYS_NOTICE: {
                        if (Pushform1 != null) {
                            if (!Pushform1.IsDisposed) {
                                return;
                            }
                        }

                        Pushform1 = new PushForm1();
                        PushForm1formInit();
                        Pushform1.Show();

                        if (Pushform1 != null) {
                            if (!Pushform1.IsDisposed) {
                                Pushform1.btRecordScreen.BringToFront();
                                Pushform1.btPrintScreen.BringToFront();
                                // In image mode 2, both buttons take their default image's size.
                                // The record button is placed at the top right and the print
                                // button directly to its left. For example, a form 800 wide with
                                // 32-pixel buttons puts record at x 768 and print at x 736.
                                if(IsImageMode == 2) {
                                    Pushform1.btRecordScreen.Size = Pushform1.btPrintScreen.Size = new Size(Pushform1.btRecordScreen.ImageDefault.Width, Pushform1.btRecordScreen.ImageDefault.Height);                                 
                                    Pushform1.btRecordScreen.Location = new Point(Pushform1.Width-Pushform1.btRecordScreen.Width,00);
                                    Pushform1.btPrintScreen.Location = new Point(Pushform1.btRecordScreen.Location.X-Pushform1.btPrintScreen.Width, Pushform1.btRecordScreen.Location.Y);
                                }
                                


                            }
                        }
                    } break;
                // Any open send-file form is closed and replaced, so each message opens a fresh
                // form owned by this one, started with snedformInit(0).
                case WM_SYS_SENDFILE: {
                        if (snedform != null) {
                            if (!snedform.IsDisposed) {
                                snedform.Close();
                            }
                        }
                        snedform = new SnedForm();
                        snedformInit(0);
                        snedform.Show(this);
                    }
                    break;
                // The upload and message-list requests share NologinFpt_oThread, so starting
                // either one aborts whichever worker of the two is still stored there.
                case WM_NOLOGIN_UP_FPT: {
                        if (NologinFpt_oThread != null) NologinFpt_oThread.Abort();
                        NologinFpt_oThread = new Thread(DownLoadingloginFpt_oThrea_void);
                        NologinFpt_oThread.IsBackground = true;
                        NologinFpt_oThread.Start();
                    } break;
                case WM_NOLOGIN_GET_MSGLIST: {
                        if (NologinFpt_oThread != null) NologinFpt_oThread.Abort();
                        NologinFpt_oThread = new Thread(NoMsgListGettingloginFpt_oThrea_void);
                        NologinFpt_oThread.IsBackground = true;
                        NologinFpt_oThread.Start();
                    } break;
                // Clears the teacher-camera flag and then runs the teacher camera button's click
                // handler, with that button as sender.
                case WM_WWNOICON:
                    {
                        IsTeacherCamera = false;
                        btTeacherCamera_Click(btTeacherCamera, null);
                    } break;
                // Consumed without handling, so base.WndProc does not receive it.
                case 24582:
                    return;
                // Stops the ask-list refresh thread and sets the interaction icon. If the student
                // ask form is open, its button gets its four state images from icon sets 3, 0, 2
                // and 1, in the order default, hover, selected and disabled.
                case WM_WWASKICON:
                    {
                        if (OpenSteditAskList_oThread != null) OpenSteditAskList_oThread.Abort();//停止刷新列表线程
                        string imgpath = SetIcoPath(3);
                        btMsg_Ask.ImageDefault = Rs.GetEmbeddedResourceImage(imgpath + "站内互动.png");
                        btMsg_Ask.Refresh();

                        if (Str_StudentAskform != null) {
                            if (!Str_StudentAskform.IsDisposed) {
                                imgpath = SetIcoPath(3);
                                Str_StudentAskform.btStuditAsk.ImageDefault = Rs.GetEmbeddedResourceImage(imgpath + "语音模式.png");
                                imgpath = SetIcoPath(0);
                                Str_StudentAskform.btStuditAsk.ImageOver = Rs.GetEmbeddedResourceImage(imgpath + "语音模式.png");
                                imgpath = SetIcoPath(2);
                                Str_StudentAskform.btStuditAsk.ImageSelect = Rs.GetEmbeddedResourceImage(imgpath + "语音模式.png");
                                imgpath = SetIcoPath(1);
                                Str_StudentAskform.btStuditAsk.ImageDisable = Rs.GetEmbeddedResourceImage(imgpath + "语音模式.png");
                                Str_StudentAskform.btStuditAsk.Refresh();
                            }
                        }
                    } break;
                case WM_SWITCH_NOTICE:
                    {
                        // Once btMsg_Ask_oThread has been assigned, later messages return at once.
                        // This case never clears the field, so Msg_Ask is started at most once
                        // from here.
                        if (btMsg_Ask_oThread != null) {
                            return;
                        }
                        string imgpath = SetIcoPath(3);
                        btMsg_Ask.ImageDefault = Rs.GetEmbeddedResourceImage(imgpath + "站内互动.png");
                        btMsg_Ask_oThread = new Thread(Msg_Ask);
                        btMsg_Ask_oThread.IsBackground = true;
                        btMsg_Ask_oThread.Start();
                    } break;
                // Handles a withdrawn message. The info text must contain "$99#" and split on '#'
                // into at least three parts; otherwise the case breaks and base.WndProc runs.
                case WM_CANCLE_SEND:
                    {
                        string info = AppSetZentatoId.Variables.msg_Redo_info;
                        if (info.Contains("$99#")) {
                            string[] str = info.Split('#');
                            if (str.Length < 3) return;
                            // The loop body runs at most once, because it ends with break. With
                            // two or more entries, the last two are replaced by a time-stamped
                            // sender line and the localised withdrawn text. With fewer than two,
                            // nothing is changed.
                            for (int i = SaveMsg_formNoOpen.Count - 1; i > 0; i--) {
                                SaveMsg_formNoOpen.RemoveAt(i);
                                SaveMsg_formNoOpen.RemoveAt(i - 1);
                                string t2 = System.DateTime.Now.ToString();
                                SaveMsg_formNoOpen.Add(AppSetZentatoId.Variables.Is_studer_name + " " + t2 + " :");
                                SaveMsg_formNoOpen.Add(oLang.oReadLangFromIni("MainForm", "Text_RedoMsg_"));
                                break;
                            }


                            if (Str_StudentAskform != null) {
                                if (!Str_StudentAskform.IsDisposed) {                                  
                                    Str_StudentAskform.textBox3.Text = "";
                                    SaveMsg_formNoOpen_Refresh();
                                }
                            }
                            try {
                                // When a fifth part is present, it is taken as the picture file
                                // name with NUL characters removed. That file is deleted from the
                                // picture folder if it exists, and errors are ignored.
                                if (str.Length >= 5) {
                                    string filename = str[4].Replace("\0", "");//删除图片
                                    string name = Path.GetFileNameWithoutExtension(filename);
                                    string ext = Path.GetExtension(filename);
                                    if (File.Exists(frame.PictureSavePath + "\\" + name + ext)) {
                                        File.Delete(frame.PictureSavePath + "\\" + name + ext);
                                    }
                                }
                            }
                            catch (Exception ex) {
                            }
                            // The withdrawal is consumed here, so base.WndProc is skipped on this
                            // path.
                            return;
                        }
                    } break;
                // When the download form is open and its item count equals the saved list's count,
                // items whose text differs are replaced by position. When the counts differ,
                // nothing is changed.
                case WM_STU_MADE:
                    {
                        try {
                            if (DownLoadListform != null) {
                                if (!DownLoadListform.IsDisposed) {
                                    if (DownLoadListform.DownLoadList.Items.Count == SaveDownLoadListform.Count) {
                                        for (int i = 0; i < DownLoadListform.DownLoadList.Items.Count; i++) {
                                            if (DownLoadListform.DownLoadList.Items[i].ToString() != SaveDownLoadListform[i].ToString()) DownLoadListform.DownLoadList.Items[i] = SaveDownLoadListform[i];
                                        }
                                    }
                                }
                            }                           
                        }
                        catch (Exception ex) {
                        }
                    } break;
                // Records a student message in SaveMsg_formNoOpen as a blank line, a sender line
                // and a content entry. WParam 1 stores a "$65#name#path" picture entry; any other
                // value stores only the file name.
                case WM_WWSENDICON:
                    {
                        try {                          
                            if ((int)m.WParam == 1) {
                                SaveMsg_formNoOpen.Add("\r\n");
                                string t = System.DateTime.Now.ToString();
                                SaveMsg_formNoOpen.Add(AppSetZentatoId.Variables.Is_studer_name + " " + t + " :");
                                SaveMsg_formNoOpen.Add("$65#" + AppSetZentatoId.Variables.Is_studer_name + "#" + AppSetZentatoId.Variables.studer_UpPicture.ToString());
                                if (Str_StudentAskform != null) {
                                    if (!Str_StudentAskform.IsDisposed) {                                    
                                        if (Str_StudentAskform.textBox3.Text != "") {
                                            Str_StudentAskform.textBox3.AppendText(" \r\n");
                                            Str_StudentAskform.textBox3.AppendText(" \r\n");
                                        }
                                        Str_StudentAskform.textBox3.AppendText(AppSetZentatoId.Variables.Is_studer_name + " " + t + " :\r\n");
                                        PictureBox picture = new PictureBox();
                                        picture.Text = AppSetZentatoId.Variables.studer_UpPicture.ToString();
                                        // The picture is copied into a new Bitmap so the source
                                        // image can be disposed and the file released. It is then
                                        // scaled to 100 pixels wide: a 400×300 image gives zoom
                                        // 0.25 and a 100×75 thumbnail.
                                        if(File.Exists(AppSetZentatoId.Variables.studer_UpPicture.ToString().Trim())) {
                                            Image image = Image.FromFile(AppSetZentatoId.Variables.studer_UpPicture.ToString());
                                            Bitmap bitmap = new Bitmap(image);
                                            image.Dispose();
                                            float zoom = 100f / bitmap.Width;
                                            bitmap = KiResizeImage(bitmap, (int)(bitmap.Width * zoom), (int)(bitmap.Height * zoom), 0);
                                            picture.Width = bitmap.Width;
                                            picture.Height = bitmap.Height;
                                            picture.Image = bitmap;
                                            picture.MouseDown += new MouseEventHandler(bt_MouseDown);
                                            Str_StudentAskform.textBox3.InsertControl(picture);                                           
                                            Str_StudentAskform.textBox3.Focus();
                                            Str_StudentAskform.textBox3.Select(Str_StudentAskform.textBox3.TextLength, 0);
                                            Str_StudentAskform.textBox3.ScrollToCaret();
                                        }
                                        else {
                                            Str_StudentAskform.textBox3.AppendText(oLang.oReadLangFromIni("MainForm", "Text_PictureMsg_"));
                                        }
                                        // After the thumbnail is inserted into the open ask form,
                                        // the case returns, so no pop-up notice is shown for this
                                        // message.
                                        return;
                                    }
                                }
                                else {
                                    // When no ask form exists yet, WM_WWASKICON is sent
                                    // synchronously to update the icons and the case returns. A
                                    // form that exists but is disposed falls through to the notice
                                    // below.
                                    if (Str_StudentAskform == null) {
                                        SendMessage(Handle, WM_WWASKICON, 0, 1);
                                        return;
                                    }
                                }
                            }
                            else {
                                 SaveMsg_formNoOpen.Add("\r\n");
                                string t = System.DateTime.Now.ToString();
                                SaveMsg_formNoOpen.Add(AppSetZentatoId.Variables.Is_studer_name + " " + t + " :");
                                string filepathname = System.IO.Path.GetFileName(AppSetZentatoId.Variables.studer_UpPicture.ToString());
                                SaveMsg_formNoOpen.Add(filepathname.ToString());
                                if (Str_StudentAskform != null) {
                                    if (!Str_StudentAskform.IsDisposed) {                                       
                                        if (Str_StudentAskform.textBox3.Text != "") {
                                            Str_StudentAskform.textBox3.AppendText(" \r\n");
                                            Str_StudentAskform.textBox3.AppendText(" \r\n");
                                        }
                                        Str_StudentAskform.textBox3.AppendText(AppSetZentatoId.Variables.Is_studer_name + " " + t + " :\r\n");
                                        Str_StudentAskform.textBox3.AppendText(filepathname.ToString());
                                    }
                                }
                            }
                            // A notice form is added to mNotifyIcon and its last slot is given a
                            // new MsgeeForm. MsgeeFormInit_int then sets up that slot by index
                            // with the localised texts and the student name, and it is shown.
                            MsgeeForm msgee = new MsgeeForm();
                            mNotifyIcon.Add(msgee);
                            mNotifyIcon[mNotifyIcon.Count - 1] = new MsgeeForm();                         
                            string s1 = oLang.oReadLangFromIni("MainForm", "Text_ddmsg1");
                            string s2 = oLang.oReadLangFromIni("MainForm", "Text_ddmsg2");
                            string s3 = oLang.oReadLangFromIni("MainForm", "Text_ddmsg3");
                            MsgeeFormInit_int(s1 + "[" + AppSetZentatoId.Variables.Is_studer_name.ToString() + "]" + s2,s3, mNotifyIcon.Count - 1);
                            mNotifyIcon[mNotifyIcon.Count - 1].Show();
                        }
                        catch (Exception ex) {
                        }
                    } break;
                // Takes the file chosen in toWorkHomeOpenFileDialog as the picture to send. Only
                // .jpg, .bmp, .png and .tiff, compared in lower case, are inserted as
                // 100-pixel-wide thumbnails into the ask form's text box.
                case WM_CREAT_TEXT:
                    {
                        try {
                            AppSetZentatoId.Variables.SendPicturePath = toWorkHomeOpenFileDialog.FileName;
                            string fileextension = System.IO.Path.GetExtension(AppSetZentatoId.Variables.SendPicturePath);
                            if (fileextension.ToLower() == ".jpg" || fileextension.ToLower() == ".bmp" || fileextension.ToLower() == ".png" || fileextension.ToLower() == ".tiff") {
                                PictureBox picture = new PictureBox();
                                picture.Text = AppSetZentatoId.Variables.SendPicturePath;
                                if (File.Exists(toWorkHomeOpenFileDialog.FileName.ToString().Trim())) {
                                    Image image = Image.FromFile(toWorkHomeOpenFileDialog.FileName.ToString());
                                    Bitmap bitmap = new Bitmap(image);
                                    image.Dispose();
                                    float zoom = 100f / bitmap.Width;
                                    bitmap = KiResizeImage(bitmap, (int)(bitmap.Width * zoom), (int)(bitmap.Height * zoom), 0);
                                    picture.Width = bitmap.Width;
                                    picture.Height = bitmap.Height;
                                    picture.Image = bitmap;
                                    picture.MouseDown += new MouseEventHandler(bt_MouseDown);
                                    // Str_StudentAskform is used here without a null test. If it
                                    // is missing, the resulting exception is caught below and
                                    // nothing is inserted.
                                    Str_StudentAskform.textBox3.InsertControl(picture);                                 
                                    Str_StudentAskform.textBox3.Focus();
                                    Str_StudentAskform.textBox3.Select(Str_StudentAskform.textBox3.TextLength, 0);
                                    Str_StudentAskform.textBox3.ScrollToCaret();
                                }
                                else {
                                    Str_StudentAskform.textBox3.AppendText(oLang.oReadLangFromIni("MainForm", "Text_PictureMsg_"));
                                }

                            }
                        }
                        catch (Exception ex) {
                        }
                    } break;
                case WM_TEXTPRESS_BAR:
                    {
                        try {
                            if (Str_StudentAskform != null) {
                                // The progress bar sits 3 pixels from the left of the input layout
                                // and 1 pixel above the bottom of textBox3. Its y position is
                                // layout Y + text box Y + text box height - bar height - 1.
                                Str_StudentAskform.textProgressBar1.Location = new Point(Str_StudentAskform.flInpulayout.Location.X + 3,
                                   Str_StudentAskform.flInpulayout.Location.Y + Str_StudentAskform.textBox3.Location.Y + Str_StudentAskform.textBox3.Height - Str_StudentAskform.textProgressBar1.Height - 1);

                                // Value is assigned after Maximum and Minimum, so it is checked
                                // against the new range; a ProgressBar throws when Value lies
                                // outside its range.
                                Str_StudentAskform.textProgressBar1.Maximum = AppSetZentatoId.Variables.textPresson_Max;
                                Str_StudentAskform.textProgressBar1.Minimum = AppSetZentatoId.Variables.textPresson_Min;
                                Str_StudentAskform.textProgressBar1.Value = AppSetZentatoId.Variables.textPresson_Val;
                                Str_StudentAskform.textProgressBar1.Visible = AppSetZentatoId.Variables.textPresson_Visible;

                            }
                        }
                        catch (Exception ex) {
                        }
                    } break;
                // Refreshes the album list with no sender.
                case WM_ADDSNAP_GXNOTICE:
                    {
                        mnRightrefresh_Click(null, null);
                    }
                    break;
                case 28676:
                    break;
                // When the hand-up list form does not exist or is disposed, OpenStuditAskList runs
                // on a new background thread, after any earlier worker is aborted.
                case WM_DOWNLOAD_LIST:
                    {
                        if (studentHandUPList == null) {
                            if (OpenSteditAskList_oThread != null) OpenSteditAskList_oThread.Abort();
                            OpenSteditAskList_oThread = new Thread(OpenStuditAskList);
                            OpenSteditAskList_oThread.IsBackground = true;
                            OpenSteditAskList_oThread.Start();
                        }
                        else {
                            if (studentHandUPList.IsDisposed) {
                                if (OpenSteditAskList_oThread != null) OpenSteditAskList_oThread.Abort();
                                OpenSteditAskList_oThread = new Thread(OpenStuditAskList);
                                OpenSteditAskList_oThread.IsBackground = true;
                                OpenSteditAskList_oThread.Start();
                            }
                            else {
                                if (studentHandUPList != null) {
                                    if (!studentHandUPList.IsDisposed) {                                     
                                        // An open list form is cleared and refilled with one row
                                        // per AudioList entry, holding the student name and audio
                                        // URL. Delay(1) after each row keeps the interface
                                        // responsive while long lists are added.
                                        studentHandUPList.dataGV.Items.Clear();
                                        for (int i = 0; i < AudioList.Count; i++) {
                                            ListViewItem item = new ListViewItem();
                                            item.SubItems[0].Text = AudioList[i].StudentName;
                                            item.SubItems.Add(AudioList[i].StudentAudioUrl);
                                            studentHandUPList.dataGV.Items.Add(item);
                                            Delay(1);
                                        }
                                    }
                                }
                            }
                        }
                    } break;
                // Runs IPCamAutoOpen for an IP camera that was switched to this application.
                case WM_IP_AUTOOPEN: {
                    //IP摄像机切换到软件时自动打开处理逻辑
                        IPCamAutoOpen();
                    } break;
                // Codes 1324 and 1424 are consumed without handling. Codes 1050 to 1055 and 1124
                // are passed unchanged to base.WndProc.
                case 1324:
                    return;
                case 1424:
                    return;
                case 1050:
                case 1051:
                case 1052:
                case 1053:
                case 1054:
                case 1055:
                    break;
                case 1124:
                    break;
                // When the open-file button is disabled, the file, save, snapshot, continuous
                // snapshot, print-screen and record buttons are all enabled together.
                case 24576:
                    {
                        if (!btOpenFile.Enabled) {
                            btOpenFile.Enabled = btsave.Enabled = btSnapshot.Enabled = btContinueSnap.Enabled = btPrintScreen.Enabled = btRecord.Enabled = btRecordScreen.Enabled = true;
                        }
                    }
                    break;
                case 24577:
                    // The album's refresh message (after a rename): the list is read again from the folder.
                    mnRightrefresh_Click(mnRightrefresh, null);
                    break;
            }
            // Every case that breaks, and every message not listed, reaches the default handling
            // here. Cases that returned earlier never do.
            base.WndProc(ref m);

        }
    }
}
