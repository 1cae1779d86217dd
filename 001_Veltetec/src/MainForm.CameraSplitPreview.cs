/*
 * Handles camera preview on the main form: opening cameras, laying their previews out in
 * split-screen slots, switching the preview format, and mapping preview resolutions to H264
 * decoder types. OpenCam opens a device, registers it, runs preview and record setup through
 * InitCamSettings, and starts a background refresh thread. OnSetCamSplitMode drives the split
 * layout in order: toolbar button, chosen cameras, the split window with its preview regions, then
 * per-camera zoom mode, region and preview start. The decoder helpers read and write the shared
 * H264DecoderTypeList, which some of them lock, and persist it to the product's ini file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Veltetec.oComponent;
using Veltetec.oTool;

namespace Veltetec
{

    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Re-applies the H264 test graph setup to a camera without checking its open status,
        /// routing its preview to the first video player window and restoring the caller's
        /// PreviewRes. Unlike OpenCam, the serial check is given an empty key.
        /// </summary>
        private void ResetOpenH264Test(oUvc cam, System.Drawing.Rectangle videoRegion, string brefore_PreviewRes_)
        {
            oDshowEx.OpenVideoDevice(cam.DevPtr, "wirelesscam");
            oDshowEx.SetCheckSN(cam.DevPtr, 0x20110423, null, "");
            oDshowEx.SetGpuDecoderContext(cam.DevPtr, 0, 0, mH264DecoderType);//还原
            cam.HwndUserMsg = Handle;
            cam.PreRegion = videoRegion;
            cam.WndMode = ZoomMode.FitSizeFill;
            oDshowEx.AddFilterMsg(cam.DevPtr, WM_MOUSEWHEEL, "");
            oDshowEx.AddFilterMsg(cam.DevPtr, WM_LBUTTONDOWN, "");
            oDshowEx.AddFilterMsg(cam.DevPtr, WM_LBUTTONUP, "");
            oDshowEx.AddFilterMsg(cam.DevPtr, WM_RBUTTONDOWN, "");
            oDshowEx.AddFilterMsg(cam.DevPtr, WM_RBUTTONUP, "");
            // Keeps one FullScreenForm per camera: a missing form is created, and a disposed one
            // is replaced.
            if (cam.FullScreenForm == null)
            {
                cam.FullScreenForm = new FullScreenForm();
            }
            else
            {
                // A new form is created only when the existing one is disposed, so a form
                // that is still alive is kept.
                if (cam.FullScreenForm.IsDisposed == true)
                {
                    cam.FullScreenForm = new FullScreenForm();
                }
            }
            cam.PreGraphType = PreGraphType.Test;
            cam.ExternalPipeFunction = ExternalPipeFunction.ExternalPipeFunction_NULL;
            cam.HardwareFunction = HardwareFunction.HardwareFunction_NULL;
            // Preview is parented to player slot 0, while OpenNo2Camera uses slot 1.
            cam.HwndParent = wnds.VideoSourPlayerlist[0].Handle;
            cam.PreviewFormat = "H264";
            // PreviewFormat is set to H264 before the resolution is restored.
            cam.PreviewRes = brefore_PreviewRes_;
        }

        /// <summary>
        /// Opens a camera for the second preview slot and sizes that slot's video info. The button
        /// toggle runs before the null check, so it happens even when cam is null.
        /// </summary>
        private void OpenNo2Camera(oUvc cam, System.Drawing.Rectangle videoRegion, string wifiKey)
        {
            if (mListCamsInfo.Count >= 2)
                btSelectIPcam.Visible = true;

            if (cam == null)
                return;
            // WifiKey is stored even when the camera is already open and the method returns
            // straight away.
            cam.WifiKey = wifiKey;
            if (cam.OpenStatus == OpenStatus.Open)
            {
                return;
            }

            oDshowEx.OpenVideoDevice(cam.DevPtr, "wirelesscam");
            // OpenVideoDevice reports failure only through cam.OpenStatus, so the status is read
            // again after the call.
            if (!(cam.OpenStatus == OpenStatus.Open))
            {
                MessageBox.Show("设备打开失败，请检查连接");
                return;
            }

            // Only a camera that opened is added to mListOpenCams.
            mListOpenCams.Add(cam);
            oDshowEx.SetCheckSN(cam.DevPtr, 0x20110423, null, wifiKey);
           
            oDshowEx.SetGpuDecoderContext(cam.DevPtr, 0, 0, mH264DecoderType);//还原
            cam.HwndUserMsg = Handle;
            cam.PreRegion = videoRegion;
            cam.WndMode = ZoomMode.FitSizeFill;
            oDshowEx.AddFilterMsg(cam.DevPtr, WM_MOUSEWHEEL, "");
            oDshowEx.AddFilterMsg(cam.DevPtr, WM_LBUTTONDOWN, "");
            oDshowEx.AddFilterMsg(cam.DevPtr, WM_LBUTTONUP, "");
            oDshowEx.AddFilterMsg(cam.DevPtr, WM_RBUTTONDOWN, "");
            oDshowEx.AddFilterMsg(cam.DevPtr, WM_RBUTTONUP, "");

            //目前直接给定h264 测试
            cam.PreGraphType = PreGraphType.Test;
            cam.ExternalPipeFunction = ExternalPipeFunction.ExternalPipeFunction_NULL;
            cam.HardwareFunction = HardwareFunction.HardwareFunction_NULL;
            cam.PreviewRes = "4000×3000";

            // Backlight setup runs only when the device reports support. With the serial port
            // open, the exposure type is read through GetIrisToPanTiltVal; without it, Aperture is
            // written and the type is read back from Pan.
            if (cam.BacklightCompensation.Support == 1)
            {
                cam.IsBacklightCompensation = true;
                is_OpenSerialPort(cam);
                #region 目前版本（3.10）弱光补偿打开的等待时间优化
                if (cam.comport != null && cam.comport.IsOpen)//串口打开了
                {
                    cam.ExpType = (DVS_MACHINE_TYPE)GetIrisToPanTiltVal(cam.comport, 463360, "pan");
                }
                else
                {
                    cam.Aperture.Val = 463360;
                    cam.ExpType = (DVS_MACHINE_TYPE)cam.Pan.Val;
                }
                // For an IMX174_1 sensor with Get_pFps of 0, a frame-rate suffix is appended:
                // "4000×3000" becomes "4000×3000P30".
                if (cam.ExpType == DVS_MACHINE_TYPE.IMX174_1
                     && cam.Get_pFps == 0)
                {
                    cam.PreviewRes = cam.PreviewRes+"P30";
                }
                #endregion
            }
            int ddWidth = 0;//分辨率转宽赋值的中间变量
            int ddHeight = 0;//分辨率转高赋值的中间变量
            // Width and height come from TwoselectedCam, not from the cam argument, and the rest
            // of the setup below also targets TwoselectedCam and slot 1.
            ReadResToInt(TwoselectedCam.PreviewRes.ToString(), ref ddWidth, ref ddHeight);
            #region 视频格式规定为H264不变化
            TwoselectedCam.PreviewFormat = "H264";
            #endregion 2017-09-01
            TwoselectedCam.MultiThreadPreview = true;
            TwoselectedCam.VideoStatus = VideoStatus.Previewing;
            TwoselectedCam.HwndParent = wnds.VideoSourPlayerlist[1].Handle;
            wnds.VideoSourPlayerlist[1].BringToFront();
            wnds.VideoSourPlayerlist[1].Visible = true;
            btVideoSetting.Enabled = true;

            #region 直接调用时使用      
            // videoInfo[1] receives the parsed size. SetWindowMode fills ImageOffset and ImageSize
            // from their zero starting values and returns the zoom stored for slot 1.
            videoInfo[1].avInfo.nVideoWidth = ddWidth;
            videoInfo[1].avInfo.nVideoHeight = ddHeight;
            System.Drawing.Point ImageOffset = new System.Drawing.Point(0, 0);
            Size ImageSize = new Size(0, 0);
            videoInfo[1].ZoomValue = SetWindowMode(cam, videoInfo[1].ZoomMode, ddWidth, ddHeight, 2, ref ImageOffset, ref ImageSize);
            #endregion
        }

        /// <summary>
        /// Opens one camera and registers it as the active preview source. A null or already open
        /// camera returns at once; a failed open reports through MsgFromToIPCamOpenFaile and
        /// registers nothing.
        /// </summary>
        private void OpenCam(oUvc cam, System.Drawing.Rectangle videoRegion, string wifiKey)
        {
            if (cam == null)
                return;

            cam.WifiKey = wifiKey;
            if (cam.OpenStatus == OpenStatus.Open)
            {
                return;
            }
           
            // Any running refresh thread is aborted before reopening, so at most one
            // OnKodrawRefresh thread is started by this method.
            if(OnKodrawRefresh != null)
                OnKodrawRefresh.Abort();

            oDshowEx.OpenVideoDevice(cam.DevPtr, "wirelesscam");
            // OpenVideoDevice does not return a result here, so success is read from
            // cam.OpenStatus afterwards.
            if (!(cam.OpenStatus == OpenStatus.Open))
            {
                MsgFromToIPCamOpenFaile(0x8A, "");
                return;
            }
            else
            {
                // On success: count the open, drop stored camera parameters, register the camera,
                // and create the one-element relay array only if none exists yet.
                OpenCam_count++;
                mCameraParam.Clear();
                mListOpenCams.Add(cam);
                // The USB camera's stream relay, which recording and EDOF restart (OpenOneCamera
                // starts it behind the serial check).
                if (UsbCamera_Pusher_ == null)
                    UsbCamera_Pusher_ = new SmartRelayDemo.nt_stream_relay_wrapper[] { new SmartRelayDemo.nt_stream_relay_wrapper() };
                // The serial check receives the caller's wifiKey, as in OpenNo2Camera.
                oDshowEx.SetCheckSN(cam.DevPtr, 0x20110423, null, wifiKey);
                #region 图像初始化设置
                InitCamSettings(cam, videoRegion, wifiKey);
                #endregion
                #region  跨线程会出现异常，只能静态打开
                // The background refresh thread is skipped for the 1200 USB camera. IsBackground
                // stops it from keeping the process alive at exit.
                if (!is_1200USBCamera)
                {
                    OnKodrawRefresh = new Thread(OnKodrawRefresh_void);
                    OnKodrawRefresh.IsBackground = true;
                    OnKodrawRefresh.Start();
                }
                #endregion
            }
        }

        /// <summary>
        /// Runs preview setup and then record setup, but only for a non-null camera that is open.
        /// </summary>
        private void InitCamSettings(oUvc cam, System.Drawing.Rectangle videoRegion, string wifiKey)
        {
            if (cam == null)
                return;

            if (cam.OpenStatus != OpenStatus.Open)
            {
                return;
            }
            #region 图像初始化设置
            InitDeivcePreview(cam, videoRegion, wifiKey);
            InitDeviceRecord(cam);
            #endregion 图像初始化设置
        }

        /// <summary>
        /// Switches the form to the preview page. Any open cf window is closed first. The
        /// booth-mode and doc-to-video checks read the this.frame field, while InitPreviewPageUI
        /// receives the frame argument.
        /// </summary>
        private void OnRunPreviewPage(FrameClass frame)
        {
            if (cf != null)
            {
                if (!cf.IsDisposed)
                    cf.Close();
            }
            if (this.frame.StartMode == StartMode.Booth)
            {
                //重新设置拖动边界，再次进入归零
                spEx1.SplitterDistance = 0;
            }

            // In doc-to-video mode, each visible window then has its calc tool reset with
            // KoShowCalcTool(0).
            InitPreviewPageUI(frame);

            if (this.frame.IsDocToVideo)
            {
                foreach (int i in wnds.VisibleWindowIndex)
                {
                    wnds.KoWindows[i].KoShowCalcTool(0);
                }
            }

            // With a camera selected, the zoom controls are swapped for the KoPaVideoTeZoom
            // slider.
            if (this.frame.SelectedCam != null)
            {
                #region  搭建低版本XVision cruiseVideolayout 绘制图形缩放属性使用
                theLowerToolbar.ZoomControl.Visible = theLowerToolbar.Tezoom.Visible = false;
                theLowerToolbar.KoPaVideoTeZoom.Visible = true;
                #endregion
            }
        }

        /// <summary>
        /// Rebuilds the preview page UI. It restores the splitter layout when a document thumbnail
        /// button is selected, swaps event handlers from document to video, exchanges measuring
        /// text, hands the video tools to the frame, and hides the document windows.
        /// </summary>
        private void InitPreviewPageUI(FrameClass frame)
        {
            if (DoclistThumbnail.Bt1.Selected || DoclistThumbnail.Bt0.Selected)
            {
                spEx3.EnableDragSplitterLine = spEx2.EnableDragSplitterLine = spEx1.EnableDragSplitterLine = true;

                // The splitter's min size and distance come from values saved in frame. The
                // collapse width is the remaining width: a 1200-pixel spEx3 with distance 300
                // stores 900.
                spEx3.Panel1MinSize = frame.Before_spEx3_Panel1MinSize;
                spEx3.SplitterDistance = frame.Before_spEx3_SplitterDistance;
                //初始化每次退出还是进入都能保留上次面板长度
                spEx3.befor_Collapse_SplitterDistance = spEx3.Width - spEx3.SplitterDistance;

                spEx3.Dock = DockStyle.Fill;
                TabPicMes.Dock = DockStyle.Fill;

                panelEx1.Visible = true;
                lvDoc.Dock = DockStyle.Right;
                lvDoc.View = View.LargeIcon;

                DoclistThumbnail.Bt1.Selected = DoclistThumbnail.Bt0.Selected = false;

                DoctheLowerToolbar.Visible = DoctoolEdit.Visible = true;
            }
          
            FindControlSeting();// 文件控件重新绑定事件

            // Each handler is removed before it is added, so repeated calls leave exactly one
            // subscription. The Doc* handlers are also removed so the document page's line-width
            // actions stop firing on this page.
            theLowerToolbar.Bttec.Click -= theLowerToolbarBttec_Click;
            theLowerToolbar.Bttec.Click += theLowerToolbarBttec_Click;

            theLowerToolbar.BtGroupTeaching.Click -= theLowerToolbarBtGroupTeaching_Click;
            theLowerToolbar.BtGroupTeaching.Click += theLowerToolbarBtGroupTeaching_Click;

            mnlinewidth.Click -= Docmnlinewidth_Click;
            mnlinewidth.Click -= mnlinewidth_Click;
            mnlinewidth.Click += mnlinewidth_Click;

            linewidth1.Click -= Doclinewidth1_Click;
            linewidth1.Click -= linewidth1_Click;
            linewidth1.Click += linewidth1_Click;

            linewidth2.Click -= Doclinewidth2_Click;
            linewidth2.Click -= linewidth2_Click;
            linewidth2.Click += linewidth2_Click;

            linewidth3.Click -= Doclinewidth3_Click;
            linewidth3.Click -= linewidth3_Click;
            linewidth3.Click += linewidth3_Click;

            linewidth4.Click -= Doclinewidth4_Click;
            linewidth4.Click -= linewidth4_Click;
            linewidth4.Click += linewidth4_Click;

            linewidth5.Click -= Doclinewidth5_Click;
            linewidth5.Click -= linewidth5_Click;
            linewidth5.Click += linewidth5_Click;

            linewidth6.Click -= Doclinewidth6_Click;
            linewidth6.Click -= linewidth6_Click;
            linewidth6.Click += linewidth6_Click;

            linewidth7.Click -= Doclinewidth7_Click;
            linewidth7.Click -= linewidth7_Click;
            linewidth7.Click += linewidth7_Click;


            #region 循序加载测量数据

            // Saves the document's measuring text and picture path before loading the video text.
            // The selected window's label text is parsed as an index into CurFilePath, so a
            // non-numeric label makes Int32.Parse throw.
            if (tbResult.Text != null)
            {
                this.frame.DocSaveMeasuringData = tbResult.Text;
                //现在文件路径格式化
                int tempnum;
                tempnum = Int32.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                this.frame.DocSaveMeasuringDataPic = this.frame.CurFilePath[tempnum];
            }
            // Loads the saved video measuring text and puts the caret at the start with no
            // selection.
            tbResult.Text = this.frame.VideoSaveMeasuringData;          
            tbResult.SelectionStart = 0;
            tbResult.SelectionLength = 0;

            #endregion

            #region 更新视频相关工具对象

            // The device combo, video tool, split button, parameters and toolbar are stored on
            // frame before OnSetVideoTool, which receives that frame.
            frame.camUiCtl.cbUvcEnum = cbVideoDevice;

            frame.VideoTool = videoTool;

            frame.BtSplitVideo = theLowerToolbar.SplitVideoScreen;

            frame.VideoParam = this.videoParam;

            frame.TheLowerToolbar = this.theLowerToolbar;

            OnSetVideoTool(frame);

            #endregion
            btNextPicture.Visible = btPrePictrue.Visible = false;

            #region 开启辅助功能

            // Each toolbar tab control is reset to its first page.
            tabTool.SelectedTab = tabTool.TabPages[0];
            tabLowerToolbar.SelectedTab = tabLowerToolbar.TabPages[0];
            tabUpperToolbar.SelectedTab = tabUpperToolbar.TabPages[0];
            tabUpperToolbar1.SelectedTab = tabUpperToolbar1.TabPages[0];

            #endregion

            // Called directly with a null EventArgs so the current video tool selection is applied
            // without user input.
            VideoTool_SelectedIndexChanged(this, null);


            // The document windows are hidden and window binding is turned off while the preview
            // page is shown.
            foreach (int i in wnds.VisibleWindowIndex)
            {
                wnds.KoWindows[i].Visible = false;
            }

            wnds.BindWindow = false;

            // Outside booth mode, any fulltoolform still alive is closed.
            if (this.frame.StartMode != StartMode.Booth)
            {
                if (fulltoolform != null)
                {
                    if (fulltoolform.IsDisposed == false)
                    {
                        fulltoolform.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the video tool's width equal to spEx2's first panel, but only while spEx2 is
        /// visible.
        /// </summary>
        public void spEx2_SplitterMoved(Object sender, SplitterEventArgs e)
        {
            if (spEx2.Visible)
                frame.VideoTool.Width = spEx2.Panel1.Width;
        }

        /// <summary>
        /// Rebuilds the camera split layout. When at least one camera is chosen, it sets up the
        /// split window and preview regions, initialises open cameras, refreshes the selection, and
        /// then starts preview for each open camera.
        /// </summary>
        private void OnSetCamSplitMode(FrameClass frame)
        {
            //设置按钮窗体分布模式
            InitCamSplitButton(frame);

            //决定哪些摄像机被显示
            DecideOpenCams(frame);

            //如果有摄像机
            if (frame.openCams.Count > 0)
            {
                // Refresh runs before the split window is set up, so regions are computed from the
                // refreshed control.
                this.frame.openCams.Refresh();

                //初始化视频窗分布
                InitVideoSplitWindow(frame);

                //初始化摄像机
                foreach (CamUi camUi in frame.openCams)
                {
                    if (camUi.OpenStatus == OpenStatus.Open)
                    {
                        InitCamUi(frame, camUi);
                    }
                }

                //刷新选择
                OnRefreshSelectedCamUI(frame);

                //运行每个摄像机的预览
                foreach (CamUi cam in frame.openCams)
                {
                    if (cam.OpenStatus == OpenStatus.Open)
                    {
                        #region 分屏和合屏情况判断使用的
                        // Single mode shows a camera at actual size; every other split mode fits
                        // it to its slot.
                        SplitMode temp = frame.CamMode;
                        switch (temp)
                        {
                            case SplitMode.Single:
                                cam.ScreenMode = ScreenMode.Normal;
                                cam.WndMode = ZoomMode.Actual;
                                break;
                            default:
                                cam.ScreenMode = ScreenMode.Normal;
                                cam.WndMode = ZoomMode.FitSize;
                                break;
                        }
                        #endregion

                        // The rotation slider is reset to 0 each time a camera's preview is
                        // restarted.
                        if (theLowerToolbar.TeRotate.Value != 0)
                        {
                            theLowerToolbar.TeRotate.Value = 0;
                        }

                        // If the form is hidden, the method returns in the middle of the loop, so
                        // later cameras and RunCamSplitScreenWindow are skipped.
                        if (this.Visible == false)
                            return;
                        // Wireless cameras preview single-threaded at actual size, overriding the
                        // zoom chosen above; other cameras use multithreaded preview.
                        if (cam.IsDevice("wireless", "cam"))
                        {
                            cam.MultiThreadPreview = false;
                            cam.WndMode = ZoomMode.Actual;
                        }
                        else
                        {
                            cam.MultiThreadPreview = true;
                        }

                        cam.HwndParent = frame.openCams.Handle;

                        // The preview region is the split rectangle at the camera's index in
                        // openCams, for example index 1 gets Rectangles[1].
                        int i = 0;
                        i = frame.openCams.IndexOf(cam);
                        cam.PreRegion = frame.openCams.Rectangles[i];
                        cam.VideoStatus = VideoStatus.Previewing;
                        cam.HwndParent = frame.openCams.Handle;

                        if (cam != null)
                        {
                            // The slider handler is detached while its Value is set from the
                            // camera, so the sync does not fire KoPaVideoTezoom_ValueChaned.
                            theLowerToolbar.KoPaVideoTeZoom.TrackValueChaned -= KoPaVideoTezoom_ValueChaned;
                            theLowerToolbar.KoPaVideoTeZoom.Value = cam.GetZoomRateToKodraw;
                            theLowerToolbar.KoPaVideoTeZoom.TrackValueChaned += KoPaVideoTezoom_ValueChaned;
                        }


                    }
                }

                //运行视频分布窗
                RunCamSplitScreenWindow(frame);
            }
        }

        /// <summary>
        /// Only reapplies the split-window setup for a window split change; cameras are not
        /// reopened.
        /// </summary>
        private void OnSetVideoWindowSplitMode(FrameClass frame)
        {
            //初始化视频窗分布
            InitVideoSplitWindow(frame);
        }

        /// <summary>
        /// Applies frame.CamMode to the openCams control, adds the control to spEx3's first panel
        /// only once, then sets preview regions and wires the selection and resize handlers.
        /// </summary>
        private void InitVideoSplitWindow(FrameClass frame)
        {
            //将摄相机窗分布将到面板相机分布窗
            frame.openCams.SplitModeChanged -= openCams_SplitModeChanged;
            // The handler is detached while SplitMode is assigned, so openCams_SplitModeChanged
            // does not run here; the regions are set by the explicit SetCamPreviewRegion call
            // below instead.
            frame.openCams.SplitMode = frame.CamMode;
            frame.openCams.SplitModeChanged += openCams_SplitModeChanged;

            //将相机分布窗添加到相机面板 
            if (!spEx3.Panel1.Controls.Contains(frame.openCams))
            {
                spEx3.Panel1.Controls.Add(frame.openCams);
            }

            // Each handler is removed before it is added, so repeated layout calls keep a single
            // subscription.
            frame.openCams.SelectedSplitRectIndexChanged -= VideoWnd_SelectedSplitRectIndexChanged;
            frame.openCams.SelectedSplitRectIndexChanged += VideoWnd_SelectedSplitRectIndexChanged;

            //设置摄像机预览窗区域
            SetCamPreviewRegion();

            //分屏尺寸变化时更新预览区域
            frame.openCams.SplitRectSizeChanged -= OpenCams_SplitRectSizeChanged;
            frame.openCams.SplitRectSizeChanged += OpenCams_SplitRectSizeChanged;
        }

        /// <summary>
        /// Dispatches to the run method for Single, Two or TwoAdd; any other split mode does
        /// nothing.
        /// </summary>
        private void RunCamSplitScreenWindow(FrameClass frame)
        {
            switch (frame.CamMode)
            {
                case SplitMode.Single:
                    RunCamOneScreen(frame);
                    break;
                case SplitMode.Two:
                    RunCamTwoScreen(frame);
                    break;
                case SplitMode.TwoAdd:
                    RunCamTwoScreenAdd(frame);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Shows frame.CamMode on the toolbar's split selector by its enum value. The change
        /// handler is detached while the index is set, so BtSplitVideo_SelectedIndexChanged does
        /// not run again.
        /// </summary>
        private void InitCamSplitButton(FrameClass frame)
        {
            if (frame.BtSplitVideo == null)
            {
                frame.BtSplitVideo = new SplitVideoScreen();
            }

            if (frame.BtSplitVideo != null)
            {
                theLowerToolbar.SplitVideoScreen.SelectedIndexChanged -= BtSplitVideo_SelectedIndexChanged;
                theLowerToolbar.SplitVideoScreen.SelectedIndex = ((int)frame.CamMode);
                theLowerToolbar.SplitVideoScreen.SelectedIndexChanged += BtSplitVideo_SelectedIndexChanged;
            }
        }


        /// <summary>
        /// Assigns each open camera its preview rectangle, and is called again on split-mode and
        /// rect-size changes.
        /// </summary>
        public void SetCamPreviewRegion()
        {
            for (int i = 0; i < frame.openCams.Count; i++)
            {
                // In Single mode with more than one camera, every camera except the selected one
                // is closed, and the selected one takes Rectangles[0]. With 2 cameras and
                // SelectedRectIndex 1, camera 0 is closed and camera 1 fills rectangle 0.
                if (frame.CamMode == SplitMode.Single && frame.openCams.Count > 1 && i != frame.openCams.SelectedRectIndex)
                {
                    frame.openCams[i].OpenStatus = OpenStatus.Close;
                }
                else if (frame.CamMode == SplitMode.Single && frame.openCams.Count > 1)
                {
                    frame.openCams[i].PreRegion = frame.openCams.Rectangles[0];
                }
                else
                {
                    // Otherwise camera i takes rectangle i, which requires at least as many
                    // rectangles as cameras.
                    frame.openCams[i].PreRegion = frame.openCams.Rectangles[i];
                }
            }
        }


        //分屏情况
        private void openCams_SplitModeChanged(object sender, EventArgs e)
        {
            //设置摄像机预览窗区域
            SetCamPreviewRegion();
        }

        //分辨率按比例发生修改
        private void OpenCams_SplitRectSizeChanged(object sender, EventArgs e)
        {
            //设置摄像机预览窗区域
            SetCamPreviewRegion();
        }

        /// <summary>
        /// The selector index is cast straight to SplitMode, so the order of the selector's items
        /// must match the enum.
        /// </summary>
        private void BtSplitVideo_SelectedIndexChanged(object sender, EventArgs e)
        {
            frame.CamMode = (Veltetec.oComponent.SplitMode)theLowerToolbar.SplitVideoScreen.SelectedIndex;
            OnSetCamSplitMode(frame);

            // In Two mode with more than one device, the selected slot flips between 0 and 1
            // before ChooseCams rebinds the cameras.
            if (frame.CamMode == SplitMode.Two)
            {
                if (frame.vCount > 1)
                {
                    if (frame.openCams.SelectedRectIndex == 0)
                    {
                        frame.openCams.SelectedRectIndex = 1;
                    }
                    else if (frame.openCams.SelectedRectIndex == 1)
                    {
                        frame.openCams.SelectedRectIndex = 0;
                    }
                    ChooseCams(frame);
                }
            }
        }
          
        private void RunCamOneScreen(FrameClass frame)
        {



        }

        private void RunCamTwoScreen(FrameClass frame)
        {

        }

        private void RunCamTwoScreenAdd(FrameClass frame)
        {

        }
          

        private void VideoWnd_SelectedSplitRectIndexChanged(object sender, EventArgs e)
        {
            OnRefreshSelectedCamUI(frame);
        }

        private void CaptureCamControlStatus(FrameClass frame)
        {
        }

        private void ReleaseCamControlStatus(CamUi camUi)
        {
        }

        /// <summary>
        /// Enumerates devices into frame.vCount and returns false only when none are found. If
        /// enough cameras are already open (at least 1 in Single mode, at least 2 otherwise), it
        /// returns true without rebinding; else it repaints and calls ChooseCams.
        /// </summary>
        private bool InitCam(FrameClass frame)
        {
            CaptureCamControlStatus(frame);

            //通过枚举取得设备
            frame.vCount = frame.listCams.Refresh();

            //开启摄像机
            if (frame.vCount > 0)
            {
                //如果开启一个摄像头且列表存在
                if (frame.CamMode == SplitMode.Single)
                {
                    //开启
                    if (frame.openCams.Count >= 1)
                        return true;
                }
                else
                {
                    //开启两个摄像头且列表存在
                    if (frame.openCams.Count >= 2)
                        return true;
                }

                //分屏之前添加一个刷新
                this.Refresh();

                //绑定摄像机
                ChooseCams(frame);

                return true;
            }

            return false;
        }

        private void InitCamUi(FrameClass frame, CamUi camUi)
        {
            InitDevice(frame, camUi);
        }

         
        private void CloseDevice(CamUi camUi)
        {
            camUi.OpenStatus = OpenStatus.Close;
        }

        /// <summary>
        /// Skips cameras that are not open or are already previewing or displaying; only the rest
        /// have their control status released.
        /// </summary>
        private void InitDevice(FrameClass frame, CamUi camUi)
        {
            if (camUi.OpenStatus != OpenStatus.Open)
            {
                return;
            }

            if (camUi.VideoStatus == VideoStatus.Previewing || camUi.VideoStatus == VideoStatus.Dispalying)
            {
                return;
            }

            //释放摄像机相关数据
            ReleaseCamControlStatus(camUi);
        }

        /// <summary>
        /// Switches the selected camera's preview format and rebuilds the resolution list. It
        /// returns when the chosen format already matches the camera's format.
        /// </summary>
        private void cbPreFormat_SelectedIndexChanged(Object sender, EventArgs e)
        {
            if (selectedCam != null)
            {
                if (selectedCam.PreviewFormat.ToString() == cbPreFormat.SelectedItem.ToString())
                {
                    return;
                }

                //关闭窗口
                if (cf != null)
                {
                    // Any visible cf window is closed before the stream is changed.
                    if (cf.Visible == true)
                    {
                        cf.Close();
                    }
                }


                #region 暂时隐藏考虑是否有更佳办法比如强制关停sdk，响应机制改进

                //当分辨率修改时暂时禁用
                cbPreFormat.Enabled = cbPreRes.Enabled = false;

                #region 还原按钮
                //前一个状态
                before_btRecord = btRecord.Enabled;
                // The enabled state of each action button is saved before the buttons are disabled
                // and restored after preview restarts. btpinjin has no saved state of its own and
                // is restored from btpinjinAuto's.
                before_btqiaozhinsheng = btqiaozhinsheng.Enabled;
                before_btautoqiaozhinsheng = btautoqiaozhinsheng.Enabled;
                before_btpinjinAuto = btpinjinAuto.Enabled;
                before_btAutoFocus = btAutoFocus.Enabled;
                before_btLighting = btLighting.Enabled;

                btRecord.Enabled = btqiaozhinsheng.Enabled = btpinjin.Enabled = btpinjinAuto.Enabled = btautoqiaozhinsheng.Enabled = btAutoFocus.Enabled = btLighting.Enabled = false;
                #endregion
                #endregion

                // Both combo handlers are detached while the lists are rebuilt, so clearing
                // cbPreRes and setting its selection neither re-enters this method nor runs
                // CbPreviewRes_SelectedIndexChanged.
                cbPreFormat.SelectedIndexChanged -= cbPreFormat_SelectedIndexChanged;
                cbPreRes.SelectedIndexChanged -= CbPreviewRes_SelectedIndexChanged;

                selectedCam.PreviewFormat = cbPreFormat.SelectedItem.ToString();
                // ResolutionFormatMapper maps a format name to the set of resolutions scanned for
                // it. The list is sorted by SortResComboBox after filling.
                HashSet<string> dict = selectedCam.ResolutionFormatMapper[cbPreFormat.SelectedItem.ToString()];//得到对应分辨率格式

                cbPreRes.Items.Clear();
                cbPreRes.Items.AddRange(dict.ToArray());//写入扫描出来的分辨率
                selectedCam.SortResComboBox(cbPreRes);
                // Keeps the current resolution by selecting the first entry containing it. LINQ
                // First throws InvalidOperationException if no entry does.
                cbPreRes.SelectedItem = dict.First(x => x.Contains(selectedCam.PreviewRes));//选取原有默认分辨率，达到切换格式只修改格式

                #region 增加打开gpu解码
                // The main width and height fields are refreshed from the camera's current
                // PreviewRes.
                ReadResToInt(selectedCam.PreviewRes, ref ddMainWidth, ref ddMainHeight);
                #endregion 增加打开gpu解码

                #region 原版本直接开启

                // Preview restarts multithreaded after DelaySeconds(3), and the new format is
                // written to the USBCamera section of the product's ini file.
                selectedCam.MultiThreadPreview = true;
                DelaySeconds(3);
                selectedCam.VideoStatus = VideoStatus.Previewing;
                oLang.WritePrivateProfileString("USBCamera", "PreviewFormat", selectedCam.PreviewFormat.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                #endregion

                #region 还原按钮
                btRecord.Enabled = before_btRecord;
                btqiaozhinsheng.Enabled = before_btqiaozhinsheng;
                btautoqiaozhinsheng.Enabled = before_btautoqiaozhinsheng;
                // The combos are re-enabled only after their handlers are attached again.
                btpinjin.Enabled = btpinjinAuto.Enabled = before_btpinjinAuto;
                btAutoFocus.Enabled = before_btAutoFocus;
                btLighting.Enabled = before_btLighting;
                #endregion

                //增加当分辨率选择后重新刷新
                cbPreFormat.SelectedIndexChanged += cbPreFormat_SelectedIndexChanged;
                cbPreRes.SelectedIndexChanged += CbPreviewRes_SelectedIndexChanged;
                cbPreFormat.Enabled = cbPreRes.Enabled = true;
            }
        }


        /// <summary>
        /// Returns the PreviewRes of the first list entry whose DecoderType is 0, or an empty
        /// string when none has it. This method does not lock the list.
        /// </summary>
        private string GetDecoderType_0_PreviewRes()
        {
            string getDecoderType_0 = "";
            for (int h = 0; h < H264DecoderTypeList.Count; h++)
            {
                if (H264DecoderTypeList[h].DecoderType == 0)
                {
                    getDecoderType_0 = H264DecoderTypeList[h].PreviewRes;
                    return getDecoderType_0;
                }
            }
            return getDecoderType_0;
        }

        private void WirteINIDecoderType()
        {
            // Holds the list lock while writing one ini key per entry: "mH264DecoderType" followed
            // by that entry's PreviewRes, with the DecoderType as the value.
            lock (H264DecoderTypeList)//若干线程读取数据同步
            {
                for (int i = 0; i < H264DecoderTypeList.Count; i++)
                {
                    oLang.WritePrivateProfileString("AdsetForm", "mH264DecoderType" + H264DecoderTypeList[i].PreviewRes, H264DecoderTypeList[i].DecoderType.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                }
            }
        }

        /// <summary>
        /// Sets DecoderType_ on every list entry with the same parsed width and height as
        /// mPreviewRes_, under the list lock. Entries are matched by parsed width and height, not
        /// by string.
        /// </summary>
        private void SetPretoDecoderType(string mPreviewRes_, int DecoderType_)
        {
            lock (H264DecoderTypeList)//若干线程读取数据同步
            {
                //确保分辨率映射一致，获取分辨率宽和高
                int ddWidth = 0;//分辨率转宽赋值的中间变量
                int ddHeight = 0;//分辨率转高赋值的中间变量
                ReadResToInt(mPreviewRes_, ref ddWidth, ref ddHeight);

                for (int i = 0; i < H264DecoderTypeList.Count; i++)
                {
                    int hw_width = 0;//分辨率转宽赋值的中间变量
                    int hw_height = 0;//分辨率转高赋值的中间变量
                    ReadResToInt(H264DecoderTypeList[i].PreviewRes, ref hw_width, ref hw_height);
                    if (ddWidth == hw_width && ddHeight == hw_height)
                        H264DecoderTypeList[i].DecoderType = DecoderType_;
                }
            }
        }

        /// <summary>
        /// Returns true if any entry's DecoderType is 0. The loop does not stop early and does not
        /// lock the list.
        /// </summary>
        private bool IsStartGpuDecoderTest()
        {
            bool getDecoderType = false;
            for (int h = 0; h < H264DecoderTypeList.Count; h++)
            {
                if (H264DecoderTypeList[h].DecoderType == 0)
                {
                    getDecoderType = true;
                }
            }
            return getDecoderType;
        }

        /// <summary>
        /// Buckets the requested resolution by width and returns the decoder type stored for that
        /// bucket. A width of up to 1920 maps to "1920×1080", up to 2592 to "2592×1944", and
        /// anything wider to "4000×3000". For example, a width of 2048 selects the "2592×1944"
        /// entry.
        /// </summary>
        private int GetPreviewResToDecoderType(string mPreviewRes_)
        {
            int hh_width = 0;
            int hh_height = 0;
            ReadResToInt(mPreviewRes_, ref hh_width, ref hh_height);
            if (hh_width <= 1920)
                mPreviewRes_ = "1920×1080";
            else if (hh_width <= 2592)
                mPreviewRes_ = "2592×1944";
            else
                mPreviewRes_ = "4000×3000";
            // The bucket string is parsed again so that list entries are matched by width and
            // height.
            ReadResToInt(mPreviewRes_, ref hh_width, ref hh_height);
            int getDecoderType = 0;
            for (int h = 0; h < H264DecoderTypeList.Count; h++)
            {
                int h_width = 0;
                int h_height = 0;
                ReadResToInt(H264DecoderTypeList[h].PreviewRes, ref h_width, ref h_height);
                // When several entries match, the last one wins; with no match the result stays 0.
                if (hh_width == h_width && hh_height == h_height)
                    getDecoderType = H264DecoderTypeList[h].DecoderType;
            }
            return getDecoderType;
        }

    }
}
