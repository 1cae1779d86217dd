/*
 * Captures a control's on-screen pixels into a bitmap, and switches the camera into one work mode
 * while keeping the video-parameter panel in step. The mode handler takes one of two paths. With a
 * selected USB camera, it writes the mode through the camera object, then calls
 * SetWorkModeOK_GetVideoParam_ToUI to read the parameters back into the sliders. With no selected
 * camera, it sends the mode to a network camera over HTTP, rebuilds the H264 decoder for the
 * selected window and reloads parameters. Both paths detach slider and mode-button handlers before
 * changing controls in code and reattach them afterwards, so those changes do not run the
 * handlers.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using AxKoDrawLib;
using Veltetec.oTool;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        #region 截图方法,准备变更路径即可
        /// <summary>
        /// Copies the screen area under the control's client rectangle into a new bitmap of the
        /// same size, and returns it to the caller, who owns and disposes it. The bitmap is created
        /// against a display device context so it matches the screen's format.
        /// </summary>
        private Bitmap ToBmpH264(System.Windows.Forms.Control control, String filename)
        {
            IntPtr dc1 = CreateDC("DISPLAY", null, null, (IntPtr)0);
            Graphics g1 = Graphics.FromHdc(dc1);
            Bitmap bmp = new Bitmap(control.ClientSize.Width, control.ClientSize.Height, g1);
            Graphics g = Graphics.FromImage(bmp);
            IntPtr dc2 = g1.GetHdc();
            IntPtr dc3 = g.GetHdc();
            // PointToScreen maps client coordinates of the control itself, so mapping Location and
            // then subtracting Location again leaves the screen position of the client origin. For
            // example, with Location (10,20) and the client origin on screen at (300,400),
            // PointToScreen gives (310,420) and the subtraction yields (300,400).
            System.Drawing.Point p = control.PointToScreen(control.Location);
            p.X -= control.Location.X;
            p.Y -= control.Location.Y;
            BitBlt(dc3, 0, 0, control.ClientSize.Width, control.ClientSize.Height, dc2, p.X, p.Y, 13369376);
            // Both HDCs are released before their Graphics objects are disposed, and the display
            // DC is deleted last, because each Graphics still refers to its HDC until release.
            g1.ReleaseHdc(dc2);
            g.ReleaseHdc(dc3);
            g.Dispose();
            g1.Dispose();
            DeleteDC(dc1);
            return bmp;
        }
        #endregion

        #region Gain设置主题UI颜色样式   
        /// <summary>
        /// Reads the current camera parameters into the video-parameter sliders after a work-mode
        /// change. The six main slider handlers are detached first, so that setting Value here does
        /// not run them, and they are reattached at the end on every path. Only a 1200 USB camera
        /// is queried. For any other camera, the handlers are just reattached and the completion
        /// message is posted.
        /// </summary>
        private void SetWorkModeOK_GetVideoParam_ToUI()
        {
            this.videoParam.TeBrightness.TrackValueChaned -= videoParam_TeBrightness_TrackValueChaned;
            this.videoParam.TeContrast.TrackValueChaned -= videoParam_TeContrast_TrackValueChaned;
            this.videoParam.TeSaturation.TrackValueChaned -= videoParam_TeSaturation_TrackValueChaned;
            this.videoParam.TeSHARPNESS.TrackValueChaned -= videoParam_TeSHARPNESS_TrackValueChaned;
            this.videoParam.TeGamma.TrackValueChaned -= videoParam_TeGamma_TrackValueChaned;
            this.videoParam.teHUE.TrackValueChaned -= videoParam_TeHUE_TrackValueChaned;

            if (is_1200USBCamera)
            {
                // Each query in this block is preceded by Delay(200), which spaces the camera
                // reads apart. The pattern throughout is to write a code to Aperture.Val and then
                // read the answer from Pan.Val (and Tilt.Val for the blue channel).
                Delay(200);
                // 白平衡
                videoParam.CkWb.CheckedChanged -= videoParam_CkWb_CheckedChanged;
                // The check box mirrors WhiteBalance.Flag while its handler is detached, so
                // reflecting the camera state does not trigger a new white-balance command.
                if (selectedCam.WhiteBalance.Flag == 1)
                    this.videoParam.CkWb.Checked = true;
                else
                    this.videoParam.CkWb.Checked = false;
                videoParam.CkWb.CheckedChanged += videoParam_CkWb_CheckedChanged;

                // A flag of 1 disables the three manual sliders and parks them at 128. Each value
                // is set with its own handler detached so the parking value is not sent to the
                // camera.
                if (selectedCam.WhiteBalance.Flag == 1)
                {
                    this.videoParam.TeWBR.Enabled = false;
                    this.videoParam.TeWBG.Enabled = false;
                    this.videoParam.TeWBB.Enabled = false;

                    videoParam.TeWBR.TrackValueChaned -= videoParam_TeWBR_IPCam_TrackValueChaned;
                    videoParam.TeWBR.Value = 128;
                    videoParam.TeWBR.TrackValueChaned += videoParam_TeWBR_IPCam_TrackValueChaned;
                    videoParam.TeWBG.TrackValueChaned -= videoParam_TeWBG_IPCam_TrackValueChaned;
                    videoParam.TeWBG.Value = 128;
                    videoParam.TeWBG.TrackValueChaned += videoParam_TeWBG_IPCam_TrackValueChaned;
                    videoParam.TeWBB.TrackValueChaned -= videoParam_TeWBB_IPCam_TrackValueChaned;
                    videoParam.TeWBB.Value = 128;
                    videoParam.TeWBB.TrackValueChaned += videoParam_TeWBB_IPCam_TrackValueChaned;
                }
                else
                {
                    this.videoParam.TeWBR.Enabled = this.videoParam.TeWBG.Enabled = this.videoParam.TeWBB.Enabled = true;

                    videoParam.TeWBR.TrackValueChaned -= videoParam_TeWBR_IPCam_TrackValueChaned;
                    videoParam.TeWBG.TrackValueChaned -= videoParam_TeWBG_IPCam_TrackValueChaned;
                    videoParam.TeWBB.TrackValueChaned -= videoParam_TeWBB_IPCam_TrackValueChaned;

                    // Three queries fill the red and blue sliders: first the minimum, then the
                    // maximum, then the current value. Min and Max are set before Value so the
                    // value is applied against the freshly read range. The green slider's range
                    // and value are not changed here.
                    selectedCam.Aperture.Val = 0x0005A028;
                    this.videoParam.TeWBR.Min = selectedCam.Pan.Val;
                    this.videoParam.TeWBB.Min = selectedCam.Tilt.Val;

                    selectedCam.Aperture.Val = 0x00064028;
                    this.videoParam.TeWBR.Max = selectedCam.Pan.Val;
                    this.videoParam.TeWBB.Max = selectedCam.Tilt.Val;


                    selectedCam.Aperture.Val = 0x00050028;
                    this.videoParam.TeWBR.Value = selectedCam.Pan.Val;
                    this.videoParam.TeWBB.Value = selectedCam.Tilt.Val;

                    videoParam.TeWBR.TrackValueChaned += videoParam_TeWBR_IPCam_TrackValueChaned;
                    videoParam.TeWBG.TrackValueChaned += videoParam_TeWBG_IPCam_TrackValueChaned;
                    videoParam.TeWBB.TrackValueChaned += videoParam_TeWBB_IPCam_TrackValueChaned;
                }

                // 曝光
                videoParam.CkExposure.CheckedChanged -= videoParam_CkExposure_CheckedChanged;
                // Same pattern as white balance. The check box follows Exposure.Flag with its
                // handler detached, and the exposure slider's handler stays detached while its
                // value is set.
                if (selectedCam.Exposure.Flag == 1)
                    this.videoParam.CkExposure.Checked = true;
                else
                    this.videoParam.CkExposure.Checked = false;
                videoParam.CkExposure.CheckedChanged += videoParam_CkExposure_CheckedChanged;
                videoParam.TeExposure.TrackValueChaned -= videoParam_TeExposure_TrackValueChaned;
                if (selectedCam.Exposure.Flag == 1)
                {
                    // With the flag at 1, both the exposure and UVC gain sliders are disabled and
                    // exposure shows 12. Otherwise both are enabled and exposure shows the value
                    // read from the camera.
                    this.videoParam.TeExposure.Enabled = false;
                    this.videoParam.TeExposure.Value = 12;
                    this.videoParam.TeUVCGain.Enabled = false;
                }
                else
                {
                    this.videoParam.TeExposure.Enabled = true;
                    this.videoParam.TeUVCGain.Enabled = true;
                    selectedCam.Aperture.Val = 0x00050050;
                    this.videoParam.TeExposure.Value = selectedCam.Pan.Val;
                }
                videoParam.TeExposure.TrackValueChaned += videoParam_TeExposure_TrackValueChaned;

                Delay(200);
                selectedCam.Aperture.Val = 0x00078A3C;
                // The raw brightness reading is stored in Gain.Val, not Brightness. The slider
                // gets the key that Glabal.GetBrightnessKeyForUsb maps it to, so the slider value
                // is not the raw camera number.
                selectedCam.Gain.Val = selectedCam.Pan.Val;

                int v_BrightValue = Glabal.GetBrightnessKeyForUsb(selectedCam, selectedCam.Gain.Val);

                this.videoParam.TeBrightness.Value = v_BrightValue;

                Delay(200);
                selectedCam.Aperture.Val = 0x00078A0A;
                // Contrast, hue, saturation and sharpness each store the reading in the matching
                // camera field and then copy it to the slider.
                selectedCam.Contrast.Val = selectedCam.Pan.Val;
                this.videoParam.TeContrast.Value = selectedCam.Contrast.Val;

                Delay(200);
                selectedCam.Aperture.Val = 0x00078A14;
                selectedCam.Hue.Val = selectedCam.Pan.Val;
                this.videoParam.teHUE.Value = selectedCam.Hue.Val;


                Delay(200);
                selectedCam.Aperture.Val = 0x00078A1E;
                selectedCam.Saturation.Val = selectedCam.Pan.Val;
                this.videoParam.TeSaturation.Value = selectedCam.Saturation.Val;

                Delay(200);
                selectedCam.Aperture.Val = 0x00078A28;
                selectedCam.Sharpness.Val = selectedCam.Pan.Val;
                this.videoParam.TeSHARPNESS.Value = selectedCam.Sharpness.Val;


                Delay(200);
                selectedCam.Aperture.Val = 0x00078A32;

                int gammaValue = selectedCam.Pan.Val;

                // Either branch shows the read value on the gamma slider. Gamma.Val is also
                // updated when it differs from the reading.
                if (gammaValue == selectedCam.Gamma.Val)
                {
                    this.videoParam.TeGamma.Value = gammaValue;
                }
                else
                {
                    this.videoParam.TeGamma.Value = selectedCam.Gamma.Val = gammaValue;
                }
            }
            this.videoParam.TeSHARPNESS.TrackValueChaned += videoParam_TeSHARPNESS_TrackValueChaned;
            this.videoParam.TeSaturation.TrackValueChaned += videoParam_TeSaturation_TrackValueChaned;
            this.videoParam.TeBrightness.TrackValueChaned += videoParam_TeBrightness_TrackValueChaned;
            this.videoParam.TeContrast.TrackValueChaned += videoParam_TeContrast_TrackValueChaned;
            this.videoParam.TeGamma.TrackValueChaned += videoParam_TeGamma_TrackValueChaned;
            this.videoParam.teHUE.TrackValueChaned += videoParam_TeHUE_TrackValueChaned;

            // Posted rather than sent, so the completion message is handled by this form's message
            // loop after the current handler returns.
            PostMessage(this.Handle, WM_GetWorkMomde_ToOK, 0, "0");
        }

        #endregion   

        /// <summary>
        /// Handles the mode button for this work mode and does real work only when the button
        /// becomes checked. The three mode buttons' handlers are detached for the whole run, so
        /// that unchecking the other two buttons in code does not re-enter any mode handler. The
        /// image-check flag is held false until the switch finishes.
        /// </summary>
        private void ChRd1_BF_RD_GD_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                IsCheckUSBCamera1200_ImageOK = false;
                videoParam.ChRd1_BF_RD_GD.CheckedChanged -= ChRd1_BF_RD_GD_CheckedChanged;
                videoParam.ChRd2_BF_GN.CheckedChanged -= ChRd2_BF_GN_CheckedChanged;
                videoParam.ChRd3_DF.CheckedChanged -= ChRd3_DF_CheckedChanged;

                if (videoParam.ChRd1_BF_RD_GD.Checked == true)
                {

                    // A non-null selectedCam means a local camera, switched through the camera
                    // object. Otherwise the mode goes to the network camera selected by
                    // Pttp_IP_select.
                    if (selectedCam != null)
                    {
                        if (is_1200USBCamera)
                        {
                            // For H264 preview, the image-check thread is stopped before the
                            // switch and a new one is started afterwards. This way it never runs
                            // while parameters are being rewritten.
                            if (selectedCam.PreviewFormat == "H264")
                                if (USBCamera1200_ImageOK_oThread != null)
                                    USBCamera1200_ImageOK_oThread.Abort();
                        }

                        lbToAvi.Text = oLang.oReadLangFromIni("MainForm", "Text_lbToBF_RD_GDMode");
                        lbToAvi.Font = new Font(this.frame.CurFont.Name, 40);
                        // Centres the overlay label horizontally in Panel2 and places it 100
                        // pixels above the panel bottom. For example, with the tab at X 0, a
                        // Panel2 width of 800 and a label width of 200, X is 0 + 400 − 100 = 300.
                        lbToAvi.Location = new Point(tabVideoPage.Location.X + (int)(tabVideoPage.Panel2.Width / 2) - lbToAvi.Width / 2, tabVideoPage.Location.Y + tabVideoPage.Panel2.Height - lbToAvi.Height - 100);
                        lbToAvi.Visible = true; lbToAvi.BringToFront();

                        videoParam.ChRd1_BF_RD_GD.Enabled = videoParam.ChRd2_BF_GN.Enabled = videoParam.ChRd3_DF.Enabled = false;
                        videoParam.ChRd2_BF_GN.Checked = videoParam.ChRd3_DF.Checked = false;


                        // The Aperture code is written before Pan carries the mode value computed
                        // by s_workmode_toBF_RD_GDvalue, the same write-then-value pattern used
                        // for reads in SetWorkModeOK_GetVideoParam_ToUI.
                        selectedCam.Aperture.Val = 0x00070832;
                        int value = s_workmode_toBF_RD_GDvalue();
                        selectedCam.Pan.Val = value;

                        SetWorkModeOK_GetVideoParam_ToUI(); // 为了集成方便

                        this.videoParam.ChRd1_BF_RD_GD.Enabled = this.videoParam.ChRd2_BF_GN.Enabled = this.videoParam.ChRd3_DF.Enabled = true;
                        lbToAvi.Visible = false;
                        // Resetting the frame counter and raising IsCheckUSBCamera1200_ImageOK
                        // lets the image-check logic start counting afresh in the new mode.
                        old_FrameIndexChanged_conut = 0;
                        IsCheckUSBCamera1200_ImageOK = true;

                        Is_RunSliceMode = true; // 标记正在工作模式中

                        if (is_1200USBCamera)
                        {
                            if (selectedCam.PreviewFormat == "H264")
                            {
                                if (USBCamera1200_ImageOK_oThread != null)
                                    USBCamera1200_ImageOK_oThread.Abort();
                                USBCamera1200_ImageOK_oThread = new Thread(USBCamera1200_ImageOK_void);
                                USBCamera1200_ImageOK_oThread.IsBackground = true;
                                USBCamera1200_ImageOK_oThread.Start();
                            }
                        }
                    }
                    else
                    {

                        lbToAvi.Text = oLang.oReadLangFromIni("MainForm", "Text_lbToBF_RD_GDMode");
                        lbToAvi.Font = new Font(this.frame.CurFont.Name, 40);
                        lbToAvi.Location = new Point(tabVideoPage.Location.X + (int)(tabVideoPage.Panel2.Width / 2) - lbToAvi.Width / 2, tabVideoPage.Location.Y + tabVideoPage.Panel2.Height - lbToAvi.Height - 100);
                        lbToAvi.Visible = true; lbToAvi.BringToFront();
                        // Refresh paints the label at once, because the rest of this path runs on
                        // the UI thread through several blocking delays before the label is hidden
                        // again.
                        lbToAvi.Refresh();

                        this.videoParam.Enabled = false;

                        videoParam.ChRd1_BF_RD_GD.Enabled = videoParam.ChRd2_BF_GN.Enabled = videoParam.ChRd3_DF.Enabled = false;
                        videoParam.ChRd2_BF_GN.Checked = videoParam.ChRd3_DF.Checked = false;

                        // The existing display is cleared and, if a decoder handle exists, it is
                        // destroyed and zeroed, so that a new decoder can be created for the same
                        // window further down.
                        H264DestScreen(); // 先把原来的清空
                        DelaySeconds(1);
                        // 清空原来的显示和解码窗口，   
                        if (hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl != IntPtr.Zero)
                        {
                            Decode_DestroyCtrl(hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl);
                            hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl = IntPtr.Zero;
                        }

                        int iCommandID = 46085;
                        int iSliceMode;
                        int iRtsp_SliceMode;

                        // The computed slice mode is also kept in Rtsp_SliceMode for other code on
                        // this form.
                        iRtsp_SliceMode = s_NetWorkworkmode_toBF_RD_GDvalue();
                        Rtsp_SliceMode = iRtsp_SliceMode;
                        iSliceMode = iRtsp_SliceMode;
                        // The APP model gets one retry if the first HTTP call reports failure.
                        // Other models get a single call whose result is not checked.
                        if (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200APP)
                        {
                            bool SliceMode = HttpSetSliceMode(Pttp_IP_select, Adjvideoparameter.Iris, iCommandID, Adjvideoparameter.Pan, iSliceMode);
                            if (SliceMode == false)
                                SliceMode = HttpSetSliceMode(Pttp_IP_select, Adjvideoparameter.Iris, iCommandID, Adjvideoparameter.Pan, iSliceMode);
                        }
                        else
                        {
                            bool SliceMode = HttpSet1200NetworkSliceMode(Pttp_IP_select, Adjvideoparameter.Iris, iCommandID, Adjvideoparameter.Pan, iSliceMode);
                        }

                        this.videoParam.CkWb.Visible = true;
                        // Is1200NetworkSliceModeSeting stays true from here until the new decoder
                        // has started, and the catch block clears it as well.
                        Is1200NetworkSliceModeSeting = true;

                        if (mn1Screen_GetVideoParamsAll_oThread != null)
                            mn1Screen_GetVideoParamsAll_oThread.Abort();


                        // Network and IMX678 models wait, then poll HttpGetWB up to MAX_PUSH_NUM
                        // times with DelaySeconds(3) between tries, stopping at the first success.
                        // The values it fills are not used afterwards in this method.
                        if (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200Network || Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.IMX678)
                        {
                            // 网络的要重新设置
                            DelaySeconds(8);
                            byte R_Value = 0;
                            ushort Maxrgain = 0;
                            ushort Minrgain = 0;
                            ushort Initrgain = 0;
                            for (int i = 0; i < MAX_PUSH_NUM; i++)
                            {
                                bool ackHttpGetWB = HttpGetWB(Pttp_IP_select, ref R_Value, ref Maxrgain, ref Minrgain, ref Initrgain);
                                if (ackHttpGetWB == true)
                                    break;
                                DelaySeconds(3);
                            }
                        }

                        // The parameter refresh runs synchronously on this thread after the
                        // background refresh thread was stopped above.
                        mn1Screen_GetVideoParamsAll_void();
                        iCommandID = 45314;

                        // Command 45314 follows the same model split: APP models set video
                        // parameters and network and IMX678 models fetch them, each with one retry
                        // on failure.
                        if (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200APP)
                        {
                            bool SliceMode = HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Iris, iCommandID);
                            if (SliceMode == false)
                                HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Iris, iCommandID);
                        }
                        else if (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200Network || Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.IMX678)
                        {

                            bool SliceMode = HttpGet1200NetworkVideoParameter(Pttp_IP_select, Adjvideoparameter.Iris, iCommandID,
                                    mTeacherIPCam[0].DirectConnect, mTeacherIPCam[0].Wan_CameraIP);
                            if (SliceMode == false)
                                HttpGet1200NetworkVideoParameter(Pttp_IP_select, Adjvideoparameter.Iris, iCommandID,
                                    mTeacherIPCam[0].DirectConnect, mTeacherIPCam[0].Wan_CameraIP);
                        }
                        NetWorkCamera1200WorkMode = NetWorkPan;
                        // NetWorkCamera1200WorkMode takes NetWorkPan before the button-state
                        // display is refreshed from it.
                        ssss_NetWorkCamer12000APP_chdisplay_value(); //  显示按钮状态标记

                        // 清空原来的显示和解码窗口，   
                        hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl = IntPtr.Zero;
                        //建立H264解码控件  
                        hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl = Decode_CreateCtrl();
                        // The decoder handle is passed both as the target and as the callback
                        // context. The stored frame size is reset to zero so the size callback can
                        // fill in the new dimensions.
                        Decode_SetVideoSizeCallBack(hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl, mVideoSizeCallback, hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl);
                        hw_Players[wnds.SelectedWindowIndex].nheight = hw_Players[wnds.SelectedWindowIndex].nwidth = 0;
                        int nRet = Decode_StartVideo(hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl, zheima_mode, wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Handle, hw_Players[wnds.SelectedWindowIndex].Play_url.ToString());

                        // On the Network and IMX678 path, the fixed DelaySeconds calls add up to 1
                        // + 8 + 3 = 12, plus any polling gaps. On other models they add up to 1 +
                        // 3 = 4.
                        DelaySeconds(3);
                        Is1200NetworkSliceModeSeting = false;

                        lbToAvi.Visible = false;
                        this.videoParam.Enabled = true;
                        videoParam.ChRd1_BF_RD_GD.Enabled = videoParam.ChRd2_BF_GN.Enabled = videoParam.ChRd3_DF.Enabled = true;
                        H264Picbox.Visible = false;
                    }
                }

                // Reached both after a switch and when the event was an uncheck. Each handler is
                // attached once here because all three were removed at the start.
                videoParam.ChRd1_BF_RD_GD.CheckedChanged += ChRd1_BF_RD_GD_CheckedChanged;
                videoParam.ChRd2_BF_GN.CheckedChanged += ChRd2_BF_GN_CheckedChanged;
                videoParam.ChRd3_DF.CheckedChanged += ChRd3_DF_CheckedChanged;
                IsCheckUSBCamera1200_ImageOK = true;

            }
            catch (Exception ex)
            {
                // Removing before adding keeps each handler attached exactly once, wherever the
                // failure happened, because removing a delegate that is not attached does nothing.
                videoParam.ChRd1_BF_RD_GD.CheckedChanged -= ChRd1_BF_RD_GD_CheckedChanged;
                videoParam.ChRd2_BF_GN.CheckedChanged -= ChRd2_BF_GN_CheckedChanged;
                videoParam.ChRd3_DF.CheckedChanged -= ChRd3_DF_CheckedChanged;
                videoParam.ChRd1_BF_RD_GD.CheckedChanged += ChRd1_BF_RD_GD_CheckedChanged;
                videoParam.ChRd2_BF_GN.CheckedChanged += ChRd2_BF_GN_CheckedChanged;
                videoParam.ChRd3_DF.CheckedChanged += ChRd3_DF_CheckedChanged;
                // Clears the setting flag, hides the overlay, re-enables the panel and mode
                // buttons, and raises the image-check flag before the error is shown, so the form
                // is usable again.
                Is1200NetworkSliceModeSeting = false;
                lbToAvi.Visible = false;
                this.videoParam.Enabled = true;
                videoParam.ChRd1_BF_RD_GD.Enabled = videoParam.ChRd2_BF_GN.Enabled = videoParam.ChRd3_DF.Enabled = true;
                IsCheckUSBCamera1200_ImageOK = true;
                MessageBox.Show(ex.Message);
            }
        }
    }
}
