/*
 * Enters and leaves a borderless full-screen view for the selected video window, and sizes the
 * panels used by the full-screen and push forms. USBCameraFullScreenFormInit sizes fullscreenform
 * to the primary screen, saves the selected camera's preview parent handle and region, and points
 * the camera preview at the full-screen panel. CloseVideoFullScreenForm and
 * FullScreenForm_FormClosing put those saved values back. For windows that are not cameras,
 * closing builds a new decode control so the stream draws in its grid cell again, and while
 * pushing it announces the exit over UDP. The SetWindowMode methods turn a video size and a zoom
 * mode into a panel rectangle and then center that panel inside its main panel.
 */
namespace Veltetec
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Management;
    using System.Media;
    using System.Text;
    using System.Windows.Forms;
    using Veltetec.oTool;
    using AForge.Controls;

    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Leaves full screen by one of three paths. Monitoring without RTSP only stops the
        /// full-screen NT player. A camera whose preview still targets the full-screen panel gets
        /// its saved parent handle and region back. Any other window gets a new decode control. An
        /// exception is written to the console and skips the rest of the try block. The finally
        /// block runs on every call, even when IsVideoFullScreen was false, so a pending two- or
        /// four-screen layout is still restored.
        /// </summary>
        private void CloseVideoFullScreenForm()
        {
            try
            {
                if (IsVideoFullScreen)
                {
                    if (mTeacherStatus == TeacherStatus.Moniting && !IsRtspMode)
                    {
                        uint hr = NT.NTSmartPlayerSDK.NT_SP_StopPlay(FullScreen_player_handle_);
                    }
                    else
                    {
                        // The camera path is taken only when selectedCam is non-null and its
                        // preview parent equals the full-screen panel's handle; otherwise the
                        // decode-control path below runs.
                        bool isUSBCamera = false;
                        if (selectedCam != null)
                            if (selectedCam.HwndParent == this.fullscreenform.FullScreenPanel.Handle)
                                isUSBCamera = true;
                        if (isUSBCamera)
                        {
                            if (selectedCam != null)
                            {
                                if (selectedCam.HwndParent == this.fullscreenform.FullScreenPanel.Handle)
                                {
                                    // Restores the parent handle and region that
                                    // USBCameraFullScreenFormInit saved, so that method must have
                                    // run for these values to be meaningful.
                                    Console.WriteLine("test11-1=退出全屏");
                                    //恢复全屏前的设备连接
                                    //恢复全屏前的显示区域  
                                    selectedCam.HwndParent = savebeforeUSBCamera_Previewing_FormHanble;
                                    selectedCam.PreRegion = savebeforeUSBCamera_Previewing_Rectangle;

                                    selectedCam.VideoStatus = VideoStatus.Previewing;
                                    selectedCam.WndMode = ZoomMode.FitSizeFill;
                                }
                            }
                        }
                        else
                        {
                            // Decode path for the selected grid window. Any existing decode
                            // control is destroyed and zeroed. A new control is then created and
                            // started on the grid cell's player handle, found through KodrawNo,
                            // using the stored Play_url.
                            before_fullscereen_relay = null;
                            if (hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl != IntPtr.Zero)
                            {
                                Decode_DestroyCtrl(hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl);
                                hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl = IntPtr.Zero;
                                hw_Players[wnds.SelectedWindowIndex].IsPlaying = false;
                            }
                            // Width and height are reset to 0 whether or not an old control
                            // existed.
                            hw_Players[wnds.SelectedWindowIndex].nwidth = 0;
                            hw_Players[wnds.SelectedWindowIndex].nheight = 0;
                            hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl = Decode_CreateCtrl();
                            Decode_StartVideo(hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl, zheima_mode,
                            wnds.VideoSourPlayerlist[hw_Players[wnds.SelectedWindowIndex].KodrawNo].Handle, hw_Players[wnds.SelectedWindowIndex].Play_url.ToString());
                            hw_Players[wnds.SelectedWindowIndex].IsPlaying = true;

                            // After Delay(150), the video size saved at full-screen entry is
                            // written back into videoInfo, so the push message below reports that
                            // size.
                            Delay(150);
                            videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoWidth = _Old_SelectedWindow_Video_Width;
                            videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoHeight = _Old_SelectedWindow_Video_Height;

                        }

                    }
                    // The form is hidden and released, and IsVideoFullScreen is cleared, only when
                    // fullscreenform exists and is not disposed; otherwise the flag stays set.
                    if (this.fullscreenform != null)
                        if (!this.fullscreenform.IsDisposed)
                        {
                            fullscreenform.Visible = false;
                            fullscreenform = null;
                            this.IsVideoFullScreen = false;

                        }
                    // While pushing, the same UDP datagram is sent three times with Delay(10)
                    // between sends. It holds four header bytes 0, 130, 1, 0, followed by
                    // Encoding.Default text in the form URL#flag*width*height. The flag is the
                    // just-cleared IsVideoFull_Psuhing, and the size comes from videoInfo for the
                    // selected window. Example: URL "u" with 640x480 gives "u#0*640*480".
                    if (isPushing)
                    {
                        IsVideoFull_Psuhing = 0;
                        mSendBuf.Clear();
                        byte a1 = 0;
                        mSendBuf.Add(a1);
                        byte a2 = 130;
                        mSendBuf.Add(a2);
                        byte a3 = 1;
                        mSendBuf.Add(a3);
                        byte a4 = 0;
                        mSendBuf.Add(a4);
                        byte[] data = System.Text.Encoding.Default.GetBytes(mTeacherAndStaduURL);
                        data = System.Text.Encoding.Default.GetBytes(mTeacherAndStaduURL + "#" + IsVideoFull_Psuhing + "*" + videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoWidth + "*" + videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoHeight);
                        mSendBuf.AddRange(data);
                        mUdp.Send(mSendBuf.ToArray());
                        Delay(10);
                        mSendBuf.Clear();
                        a1 = 0;
                        mSendBuf.Add(a1);
                        a2 = 130;
                        mSendBuf.Add(a2);
                        a3 = 1;
                        mSendBuf.Add(a3);
                        a4 = 0;
                        mSendBuf.Add(a4);
                        data = System.Text.Encoding.Default.GetBytes(mTeacherAndStaduURL);
                        data = System.Text.Encoding.Default.GetBytes(mTeacherAndStaduURL + "#" + IsVideoFull_Psuhing + "*" + videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoWidth + "*" + videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoHeight);
                        mSendBuf.AddRange(data);
                        mUdp.Send(mSendBuf.ToArray());
                        Delay(10);
                        mSendBuf.Clear();
                        a1 = 0;
                        mSendBuf.Add(a1);
                        a2 = 130;
                        mSendBuf.Add(a2);
                        a3 = 1;
                        mSendBuf.Add(a3);
                        a4 = 0;
                        mSendBuf.Add(a4);
                        data = System.Text.Encoding.Default.GetBytes(mTeacherAndStaduURL);
                        data = System.Text.Encoding.Default.GetBytes(mTeacherAndStaduURL + "#" + IsVideoFull_Psuhing + "*" + videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoWidth + "*" + videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoHeight);
                        mSendBuf.AddRange(data);
                        mUdp.Send(mSendBuf.ToArray());
                        Delay(10);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.StackTrace);
            }
            finally
            {
                // Whichever layout flag is set is cleared first, and then the matching two- or
                // four-screen layout routine is called.
                if (twoScreenOpenFullWin == true)
                {
                    twoScreenOpenFullWin = false;
                    mn2Screen_Click_void();
                }
                if (fourScreenOpenFullWin == true)
                {
                    fourScreenOpenFullWin = false;
                    mn4Screen_Click_void();
                }
            }



        }
        /// <summary>
        /// Requires fullscreenform and selectedCam to be set, because both are used without checks.
        /// Covers the primary screen borderless and topmost, and makes the main panel fill the
        /// form. FullScreenPanel becomes a child of the main panel at the same size. Then the
        /// camera's resolution sets the panel layout, and the camera preview is moved onto the
        /// panel.
        /// </summary>
        public void USBCameraFullScreenFormInit()
        {
            fullscreenform.BackColor = this.BackColor;
            fullscreenform.ForeColor = this.ForeColor;
            //坐标方式1
            fullscreenform.Location = new System.Drawing.Point(0, 0);
            fullscreenform.Size = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Size;//设置窗体大小、
            fullscreenform.TopMost = true;
            //控件一
            fullscreenform.FullScreenMainPanel.Location = fullscreenform.Location;
            fullscreenform.FullScreenMainPanel.Dock = DockStyle.Fill;
            //控件二
            fullscreenform.FullScreenPanel.Parent = fullscreenform.FullScreenMainPanel;
            fullscreenform.FullScreenPanel.Location = fullscreenform.FullScreenMainPanel.Location;
            fullscreenform.FullScreenPanel.Width = fullscreenform.FullScreenMainPanel.Width;
            fullscreenform.FullScreenPanel.Height = fullscreenform.FullScreenMainPanel.Height;

            fullscreenform.FormBorderStyle = FormBorderStyle.None;

            IsVideoFullScreen = true;//控制全屏状态

            // Each handler is removed before it is added, so repeated calls on the same form leave
            // exactly one subscription.
            fullscreenform.FormClosing -= FullScreenForm_FormClosing;
            fullscreenform.FormClosing += FullScreenForm_FormClosing;
            fullscreenform.FullScreenPanel.SizeChanged -= fullscreenform_FullScreenPanel_SizeChanged;
            fullscreenform.FullScreenPanel.SizeChanged += fullscreenform_FullScreenPanel_SizeChanged;
            fullscreenform.FullScreenPanel.MouseDown -= fullscreenform_fullScreenPanel_MouseDown;
            fullscreenform.FullScreenPanel.MouseDown += fullscreenform_fullScreenPanel_MouseDown;
            fullscreenform.ContextMenuStrip = this.mnFullScreenRight;
            // ReadResToInt fills the ref width and height from the PreviewRes string. These values
            // seed FullScreen_Video_Width/Height, drive the FitSize layout, and are later written
            // back by CloseVideoFullScreenForm.
            ReadResToInt(selectedCam.PreviewRes.ToString(), ref _Old_SelectedWindow_Video_Width, ref _Old_SelectedWindow_Video_Height);
         
            System.Drawing.Point _Drawing_Point = new System.Drawing.Point(0, 0);
            System.Drawing.Size _Drawing_Size = new System.Drawing.Size(0, 0);
            FullScreen_Video_Width = _Old_SelectedWindow_Video_Width;
            FullScreen_Video_Height = _Old_SelectedWindow_Video_Height;
            int hr = FullScreen_SetWindowMode(MainForm.IPCamZoomMode.FitSize, _Old_SelectedWindow_Video_Width, _Old_SelectedWindow_Video_Height, 0, ref _Drawing_Point, ref _Drawing_Size);

            Delay(150);
            // The previous parent handle and region must be saved before the camera is redirected;
            // reversing the order would save the full-screen panel itself, and closing would
            // restore nothing useful.
            savebeforeUSBCamera_Previewing_FormHanble = selectedCam.HwndParent;
            savebeforeUSBCamera_Previewing_Rectangle = selectedCam.PreRegion;
            // The preview now targets the full-screen panel's handle and client area; the close
            // paths test this handle equality to decide that the camera is in full screen.
            selectedCam.HwndParent = this.fullscreenform.FullScreenPanel.Handle;
            selectedCam.PreRegion = this.fullscreenform.FullScreenPanel.ClientRectangle;
            selectedCam.VideoStatus = VideoStatus.Previewing;
            selectedCam.WndMode = ZoomMode.FitSizeFill;
        }
        /// <summary>
        /// On a left press, releases mouse capture and then calls SendMessage on the full-screen
        /// panel's handle with the constants shown; other buttons do nothing here.
        /// </summary>
        private void fullscreenform_fullScreenPanel_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                ReleaseCapture();
                SendMessage((int)fullscreenform.FullScreenPanel.Handle, 0x112, 0xF012, 0);
            }
        }
        /// <summary>
        /// Passes the panel's new width and height to the NT player behind
        /// FullScreen_player_handle_, so its output follows the panel size.
        /// </summary>
        public void fullscreenform_FullScreenPanel_SizeChanged(object sender, EventArgs e)
        {
            NT.NTSmartPlayerSDK.NT_SP_OnWindowSize(FullScreen_player_handle_, fullscreenform.FullScreenPanel.Width, fullscreenform.FullScreenPanel.Height);
        }
        /// <summary>
        /// Runs when the full-screen form is closing. Restores the camera's saved parent and region
        /// only if its preview still points at the full-screen panel. Clears IsVideoFullScreen, and
        /// stops the NT player when its handle is non-zero.
        /// </summary>
        private void FullScreenForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            //播放器状态还原
            if (selectedCam != null && this.fullscreenform != null && selectedCam.HwndParent == this.fullscreenform.FullScreenPanel.Handle)
            {
                selectedCam.HwndParent = savebeforeUSBCamera_Previewing_FormHanble;
                selectedCam.PreRegion = savebeforeUSBCamera_Previewing_Rectangle;
                selectedCam.VideoStatus = VideoStatus.Previewing;
                selectedCam.WndMode = ZoomMode.FitSizeFill;
            }
            IsVideoFullScreen = false;
            if (FullScreen_player_handle_ != IntPtr.Zero)//退出全屏时停止播放
            {
                NT.NTSmartPlayerSDK.NT_SP_StopPlay(FullScreen_player_handle_);
            }
            // The SelectedIndexChanged handler is detached while SelectedIndex is set to 2 and
            // then reattached, so the combo box shows that entry without running
            // tsComboBox_changeScreen_SelectedIndexChanged.
            this.DoctheLowerToolbar.tsComboBox_changeScreen.SelectedIndexChanged -= this.tsComboBox_changeScreen_SelectedIndexChanged;
            this.DoctheLowerToolbar.tsComboBox_changeScreen.SelectedIndex = 2;
            this.DoctheLowerToolbar.tsComboBox_changeScreen.SelectedIndexChanged += this.tsComboBox_changeScreen_SelectedIndexChanged;
        }

        #region 窗口控件全屏布局
        //设置全屏
        private RectangleF FullScreen_SetRectZoomMode(IPCamZoomMode zoomMode, RectangleF rectContainer, RectangleF rectBefore, SizeF srcSize)
        {
            // Zooms rectBefore inside rectContainer in three steps. First a rate is taken from the
            // zoom mode, the source size and the container size. Then an origin is taken from
            // rectBefore. Finally ZoomToAnyRate combines both into the zoomed rectangle.
            float rate = GetZoomRateFromZoomMode(zoomMode, srcSize, rectContainer.Size);
            PointF origin = GetZoomBeforeRectOrgin(rectBefore);
            RectangleF rectZoomed = ZoomToAnyRate(rectContainer, rectBefore, srcSize, rate, origin);
            return rectZoomed;
        }
        //推送窗体调整
        public int Pushform1_SetWindowMode(IPCamZoomMode mode, int videoWidth, int videoHeight, int ScreenNo, ref System.Drawing.Point VideoSourPlayerLocation, ref System.Drawing.Size VideoSourPlayerSize)
        {
            // Same steps as FullScreen_SetWindowMode, applied to Pushform1's panel. Moving the
            // panel to (0, 0) first makes rectBefore start at the origin. The panel's parent must
            // be a Panel, because p is used right after the as-cast.
            Pushform1.FullScreenPanel.Location = new System.Drawing.Point(0, 0);
            Panel player = Pushform1.FullScreenPanel;
            Panel p = player.Parent as Panel;
            SizeF srcSize = new SizeF(videoWidth, videoHeight);
            Rectangle rectBefore = new Rectangle(player.Location, player.Size);
            RectangleF rectZoomed = FullScreen_SetRectZoomMode(mode, p.ClientRectangle, rectBefore, srcSize);
            player.Location = new System.Drawing.Point(GetMaxInt(rectZoomed.Location.X), GetMaxInt(rectZoomed.Location.Y));
            // ToSize truncates the float size toward zero, so a width of 1439.9 becomes 1439.
            player.Size = rectZoomed.Size.ToSize();
            Pushform1.FullScreenPanel.Location = player.Location;
            Pushform1.FullScreenPanel.Size = player.Size;
            // Centers the panel in the main panel using integer division: a 1440x1080 panel in a
            // 1920x1080 main panel lands at (960 - 720, 540 - 540) = (240, 0).
            Pushform1.FullScreenPanel.Location = new System.Drawing.Point(Pushform1.FullScreenMainPanel.Width / 2 - Pushform1.FullScreenPanel.Width / 2, Pushform1.FullScreenMainPanel.Height / 2 - Pushform1.FullScreenPanel.Height / 2);
            // The result is the zoom rate that GetCurrentZoomRate derives from the zoomed
            // rectangle and the source size.
            return GetCurrentZoomRate(rectZoomed, srcSize);
        }


        //全屏窗体调整
        public int FullScreen_SetWindowMode(IPCamZoomMode mode, int videoWidth, int videoHeight, int ScreenNo, ref System.Drawing.Point VideoSourPlayerLocation, ref System.Drawing.Size VideoSourPlayerSize)
        {
            // Lays out the full-screen panel for a video of videoWidth x videoHeight. It resets
            // the panel to (0, 0) and computes the zoomed rectangle inside its parent Panel's
            // client area. It then applies that size and centers the panel in FullScreenMainPanel.
            fullscreenform.FullScreenPanel.Location = new System.Drawing.Point(0, 0);
            VideoSourcePlayer player = fullscreenform.FullScreenPanel;
            Panel p = player.Parent as Panel;
            SizeF srcSize = new SizeF(videoWidth, videoHeight);
            Rectangle rectBefore = new Rectangle(player.Location, player.Size);
            RectangleF rectZoomed = FullScreen_SetRectZoomMode(mode, p.ClientRectangle, rectBefore, srcSize);
            // GetMaxInt converts the zoomed X and Y before they become a Point.
            player.Location = new System.Drawing.Point(GetMaxInt(rectZoomed.Location.X), GetMaxInt(rectZoomed.Location.Y));
            player.Size = rectZoomed.Size.ToSize();
            fullscreenform.FullScreenPanel.Location = player.Location;
            fullscreenform.FullScreenPanel.Size = player.Size;
            // Same centering as in Pushform1_SetWindowMode; this final location replaces the one
            // set two lines above.
            fullscreenform.FullScreenPanel.Location = new System.Drawing.Point(fullscreenform.FullScreenMainPanel.Width / 2 - fullscreenform.FullScreenPanel.Width / 2, fullscreenform.FullScreenMainPanel.Height / 2 - fullscreenform.FullScreenPanel.Height / 2);
            return GetCurrentZoomRate(rectZoomed, srcSize);

        }
        #endregion
    }
}
