/*
 * Fills the video-parameter panel from the first entry of mTeacherIPCam, switches which camera
 * sits in that slot, and opens a camera chosen from a menu. Opening a camera moves the chosen
 * entry into slot 0, remembers its SSID in shared settings and an ini file, and releases the
 * decoder of the second player. It then reads the camera's HTTP video parameters up to five times
 * before switching the UI over to it. RtspReadVideoParamToUI reads shared fields such as
 * BRIGHTNESS, HUE and GAIN, which GetVideoParamsAll fills by reference. The remaining handlers
 * cover the settings dialog, the help PDF, exit and where the main menu pops up.
 */
namespace Veltetec
{
    using System;
    using WindowStage = Veltetec.oComponent.WindowStage;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Expects mTeacherIPCam to hold at least one entry, since every step indexes [0]. It works
        /// out the camera address and exposure type, reads all parameters in one call, then writes
        /// each value into its control. Most controls get their change handler detached, the value
        /// set, and the handler reattached, so values set from code do not fire the user handlers.
        /// </summary>
        void RtspReadVideoParamToUI()
        {
            Pttp_IP_select = mTeacherIPCam[0].szIp;
            if (mTeacherIPCam[0].DirectConnect == false)
            {
                // Without a direct connection the address becomes "ip:port", using the WAN HTTP
                // port. Pttp_IP_select is later used for the colour/black URL, SetNetGOP and the
                // HTTP setters below.
                Pttp_IP_select += ":" + GettoWanPort(PortType.HTTP, mTeacherIPCam[0].Wan_CameraIP);
            }
            Pttp_DVS_MACHINE_TYPE_select = mTeacherIPCam[0].DeviceType;
            if (mTeacherIPCam[0].ExpType == DVS_MACHINE_TYPE.IMX174_1)
            {
                string hh1080p = "", hh720p = "";
                // A failed read is retried exactly once; hh1080p is filled through ref and stays
                // empty if both reads fail.
                bool ok = IMX147_1NetworkVideoRes(mTeacherIPCam[0].szIp, cbPreRes, ref hh1080p, ref hh720p, mTeacherIPCam[0].DirectConnect, mTeacherIPCam[0].Wan_CameraIP, mTeacherIPCam[0].ExpType);
                if (ok == false)
                    ok = IMX147_1NetworkVideoRes(mTeacherIPCam[0].szIp, cbPreRes, ref hh1080p, ref hh720p, mTeacherIPCam[0].DirectConnect, mTeacherIPCam[0].Wan_CameraIP, mTeacherIPCam[0].ExpType);
                // Only the exact text "1920×1080 30", with the multiplication sign, selects
                // exposure type 8192. Any other text, including the empty string left by failed
                // reads, keeps the camera's own ExpType.
                if (hh1080p == "1920×1080 30")
                {
                    videoParam.TeExposure.Exptype = 8192;
                }
                else
                {
                    videoParam.TeExposure.Exptype = (int)mTeacherIPCam[0].ExpType;
                }
            }
            else
            {
                videoParam.TeExposure.Exptype = (int)mTeacherIPCam[0].ExpType;
            }
            btVideoSetting.Enabled = true;
            DoctheLowerToolbar.IPCam_BtHeightMode.Visible = DoctheLowerToolbar.IPCam_BtSpeedMode.Visible = false;
            // Fills every shared field by reference in one call. All slider and checkbox values
            // set below come from these fields, so this call must come first.
            GetVideoParamsAll(mServerHandle, ref isAec, ref expValue, ref wExpTimeMax, ref isAwb, ref wbR, ref wbG, ref wbB, ref BRIGHTNESS, ref MaxBrightness, ref HUE, ref CONTRAST, ref SHARPNESS, ref GAMMA, ref SATURATION, ref AUTOBLC, ref BLCLEVEL, ref ANTIFOG, ref AGCLEVEL, ref G3MaxExpTime, ref ExpTimeS,ref GAIN, mTeacherIPCam[0].DirectConnect, mTeacherIPCam[0].Wan_CameraIP);

            videoParam.TeUVCGain.TrackValueChaned -= videoParam_TeUVCGain_TrackValueChaned;
            // Min and Max are set before Value, so the gain value is applied against the new range
            // rather than the old one.
            videoParam.TeUVCGain.Min = MinGain;
            videoParam.TeUVCGain.Max = MaxGain;
            videoParam.TeUVCGain.Value = GAIN;
            videoParam.TeUVCGain.TrackValueChaned += videoParam_TeUVCGain_TrackValueChaned;

            //逆光值
            videoParam.LbBLCLEVEL.Click -= videoParam_LbBLCLEVEL_Click;
            // Removing the click handler and then adding it keeps one subscription no matter how
            // often this method runs.
            videoParam.LbBLCLEVEL.Click += videoParam_LbBLCLEVEL_Click;
            videoParam.TeBLCLEVEL.TrackValueChaned -= videoParam_TeBacklightComp_TrackValueChaned;
            videoParam.TeBLCLEVEL.Value = BLCLEVEL;
            videoParam.TeBLCLEVEL.TrackValueChaned += videoParam_TeBacklightComp_TrackValueChaned;

            //抗雾

            videoParam.CkANTIFOG.CheckedChanged -= videoParam_RdANTIFOG0_CheckedChanged;

            // Zero maps to unchecked; any nonzero byte maps to checked.
            if (ANTIFOG == (byte)0)
            {
                videoParam.CkANTIFOG.Checked = false;
            }
            else
            {
                videoParam.CkANTIFOG.Checked = true;
            }
            videoParam.CkANTIFOG.CheckedChanged += videoParam_RdANTIFOG0_CheckedChanged;

            // The colour/black mode is queried over HTTP for every model except G34K and the two
            // USBCamer1200 types; those three hide the checkbox instead.
            if (!((Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.G34K) || (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200APP) || (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200Network)))
            {
                this.videoParam.CK_ColorToBlack.CheckedChanged -= this.CK_ColorToBlack_CheckedChanged;
                StringBuilder sRequest = new StringBuilder();
                StringBuilder recvStr = new StringBuilder();
                sRequest.Length = 0;
                // The CGI request carries the camera user and password taken from Login, so the
                // full URL holds credentials.
                sRequest.Append("http://" + Pttp_IP_select + "/cgi-bin/camerasetting_cgi?action=get&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword"));
                GetIPCam_ColorAndBlack(sRequest, (2 * 1000), ref recvStr);
                // The reply is compared lower-cased, so "Black" or "BLACK" checks the box. Any
                // other reply, including an empty one, leaves it unchecked.
                if (recvStr.ToString().ToLower() == "black")
                    this.videoParam.CK_ColorToBlack.Checked = true;
                else
                    this.videoParam.CK_ColorToBlack.Checked = false;
                this.videoParam.CK_ColorToBlack.CheckedChanged += this.CK_ColorToBlack_CheckedChanged;
            }
            else
            {
                videoParam.CK_ColorToBlack.Visible = false;
            }
            videoParam.CkExposure.CheckedChanged -= videoParam_CkExposure_CheckedChanged;
            // isAec == 0 is treated as automatic exposure: the auto box is checked and the manual
            // exposure slider is disabled. Any nonzero value does the opposite.
            if (isAec == 0)
            {
                videoParam.CkExposure.Checked = true;
                videoParam.TeExposure.Enabled = false;
                // For these four models the gain slider follows the auto state as well: disabled
                // in auto and enabled in manual.
                if ((Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.G34K) || (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200APP) || (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200Network) || (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.IMX678))
                {
                    videoParam.TeBrightness.Enabled = true; //2018-04-28 H5200的亮度
                    videoParam.TeUVCGain.Enabled = false;
                }
                // This line applies to every model, so brightness ends up enabled whenever
                // exposure is automatic.
                videoParam.TeBrightness.Enabled = true;
            }
            else
            {
                videoParam.CkExposure.Checked = false;
                videoParam.TeExposure.Enabled = true;

                if ((Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.G34K) || (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200APP) || (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200Network) || (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.IMX678))
                {
                    videoParam.TeBrightness.Enabled = false;//2018-04-28 H5200的亮度
                    videoParam.TeUVCGain.Enabled = true;
                }
                videoParam.TeBrightness.Enabled = false;
            }
            videoParam.CkExposure.CheckedChanged += videoParam_CkExposure_CheckedChanged;

            videoParam.TeExposure.TrackValueChaned -= videoParam_TeExposure_TrackValueChaned;
            videoParam.TeExposure.Value = (int)expValue;
            // When the exposure type is 8192 or 85, the slider's exposure-time text is sent to the
            // camera address through SetNetGOP while the handler is still detached.
            if (videoParam.TeExposure.Exptype == 8192 || videoParam.TeExposure.Exptype == 85)
                this.SetNetGOP(this.videoParam.TeExposure.ExpTimeStr, this.Pttp_IP_select);
            videoParam.TeExposure.TrackValueChaned += videoParam_TeExposure_TrackValueChaned;

            videoParam.TeBrightness.TrackValueChaned -= videoParam_TeBrightness_TrackValueChaned;
            // The brightness range comes from the player of the selected window, with 0 and 255 as
            // bounds. Only the upper bound (Item2) is used, and it becomes both MaxBrightness and
            // the slider maximum.
            Tuple<int, int> ff = Glabal.GetBrightnessAreaForWifi(hw_Players[wnds.SelectedWindowIndex], 0, 255);
            MaxBrightness = (byte)ff.Item2;
            videoParam.TeBrightness.Max = MaxBrightness;
            // The raw BRIGHTNESS value is converted against that maximum before it is shown, so
            // the slider does not hold the raw device value.
            videoParam.TeBrightness.Value = Glabal.GetBrightnessKeyForWifi(hw_Players[wnds.SelectedWindowIndex], BRIGHTNESS, MaxBrightness);

            videoParam.CkWb.CheckedChanged -= videoParam_CkWb_CheckedChanged;
            // isAwb == 0 means automatic white balance: the box is checked and the R, G and B
            // sliders are disabled. Nonzero enables them.
            if (isAwb == 0)
            {
                videoParam.CkWb.Checked = true;
                videoParam.TeWBR.Enabled = videoParam.TeWBG.Enabled = videoParam.TeWBB.Enabled = false;
            }
            else
            {
                videoParam.CkWb.Checked = false;
                videoParam.TeWBR.Enabled = videoParam.TeWBG.Enabled = videoParam.TeWBB.Enabled = true;
            }
            videoParam.CkWb.CheckedChanged += videoParam_CkWb_CheckedChanged;

            videoParam.TeWBR.TrackValueChaned -= videoParam_TeWBR_IPCam_TrackValueChaned;
            // Each white-balance channel goes through mAWBUshortToInt before it is displayed; the
            // same conversion is used for G and B.
            int RValueToALL = mAWBUshortToInt(wbR);
            videoParam.TeWBR.Value = RValueToALL;
            videoParam.TeWBR.TrackValueChaned += videoParam_TeWBR_IPCam_TrackValueChaned;
            this.videoParam.TeWBR.Refresh();

            // The G label and slider are hidden, but their value is still loaded so they stay
            // consistent with the camera.
            videoParam.LbG.Visible = videoParam.TeWBG.Visible = false;
            videoParam.TeWBG.TrackValueChaned -= videoParam_TeWBG_IPCam_TrackValueChaned;
            int GValueToALL = mAWBUshortToInt(wbG);
            videoParam.TeWBG.Value = GValueToALL;
            videoParam.TeWBG.TrackValueChaned += videoParam_TeWBG_IPCam_TrackValueChaned;

            videoParam.TeWBB.TrackValueChaned -= videoParam_TeWBB_IPCam_TrackValueChaned;
            int BValueToALL = mAWBUshortToInt(wbB);
            videoParam.TeWBB.Value = BValueToALL;
            videoParam.TeWBB.TrackValueChaned += videoParam_TeWBB_IPCam_TrackValueChaned;
            //亮度

            this.videoParam.TeBrightness.TrackValueChaned += this.videoParam_TeBrightness_TrackValueChaned;
            // Contrast, saturation, sharpness and gamma are copied as raw values without any
            // conversion.
            videoParam.TeContrast.TrackValueChaned -= videoParam_TeContrast_TrackValueChaned;
            videoParam.TeContrast.Value = (int)CONTRAST;
            videoParam.TeContrast.TrackValueChaned += videoParam_TeContrast_TrackValueChaned;

            videoParam.TeSaturation.TrackValueChaned -= videoParam_TeSaturation_TrackValueChaned;
            videoParam.TeSaturation.Value = (int)SATURATION;
            videoParam.TeSaturation.TrackValueChaned += videoParam_TeSaturation_TrackValueChaned;

            videoParam.TeSHARPNESS.TrackValueChaned -= videoParam_TeSHARPNESS_TrackValueChaned;
            videoParam.TeSHARPNESS.Value = (int)SHARPNESS;
            videoParam.TeSHARPNESS.TrackValueChaned += videoParam_TeSHARPNESS_TrackValueChaned;

            videoParam.TeGamma.TrackValueChaned -= videoParam_TeGamma_TrackValueChaned;
            videoParam.TeGamma.Value = (int)GAMMA;
            videoParam.TeGamma.TrackValueChaned += videoParam_TeGamma_TrackValueChaned;

            //色度滑竿
            this.videoParam.teHUE.TrackValueChaned -= videoParam_TeHUE_TrackValueChaned;
            this.videoParam.teHUE.Value = HUE;
            this.videoParam.teHUE.TrackValueChaned += videoParam_TeHUE_TrackValueChaned;

            // Only the two USBCamer1200 models show the channel radio buttons, the UVC gain slider
            // and the videoPageAdj page; every other model hides them.
            if (!(Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200Network || Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200APP))
            {
                this.videoParam.LbChRd1_BF_RD_GD.Visible = false;
                this.videoParam.PlChRd1_BF_RD_GD.Visible = false;
                this.videoParam.lbRBChannel.Visible = false;
                this.videoParam.TeUVCGain.Visible = false;
                this.videoPageAdj.Visible = false;
            }
            else
            {
                this.videoParam.TeUVCGain.Visible = true;
                // Each radio button and its picture box share one MouseLeave handler, and the
                // remove-then-add pattern keeps each subscription single.
                videoParam.ChRd1_BF_RD_GD.MouseEnter -= videoParam_ChRd1_BF_RD_GD_MouseEnter;
                videoParam.ChRd1_BF_RD_GD.MouseEnter += videoParam_ChRd1_BF_RD_GD_MouseEnter;
                videoParam.ChRd1_BF_RD_GD.MouseLeave -= videoParam_ChRd3_DF_MouseLeave;
                videoParam.ChRd1_BF_RD_GD.MouseLeave += videoParam_ChRd3_DF_MouseLeave;
                videoParam.pictureBox1.MouseLeave -= videoParam_ChRd3_DF_MouseLeave;
                videoParam.pictureBox1.MouseLeave += videoParam_ChRd3_DF_MouseLeave;

                videoParam.ChRd2_BF_GN.MouseEnter -= videoParam_ChRd2_BF_GN_MouseEnter;
                videoParam.ChRd2_BF_GN.MouseEnter += videoParam_ChRd2_BF_GN_MouseEnter;
                videoParam.ChRd2_BF_GN.MouseLeave -= videoParam_ChRd3_DF_MouseLeave;
                videoParam.ChRd2_BF_GN.MouseLeave += videoParam_ChRd3_DF_MouseLeave;
                videoParam.pictureBox2.MouseLeave -= videoParam_ChRd3_DF_MouseLeave;
                videoParam.pictureBox2.MouseLeave += videoParam_ChRd3_DF_MouseLeave;

                videoParam.ChRd3_DF.MouseEnter -= videoParam_ChRd3_DF_MouseEnter;
                videoParam.ChRd3_DF.MouseEnter += videoParam_ChRd3_DF_MouseEnter;
                videoParam.ChRd3_DF.MouseLeave -= videoParam_ChRd3_DF_MouseLeave;
                videoParam.ChRd3_DF.MouseLeave += videoParam_ChRd3_DF_MouseLeave;
                videoParam.pictureBox3.MouseLeave -= videoParam_ChRd3_DF_MouseLeave;
                videoParam.pictureBox3.MouseLeave += videoParam_ChRd3_DF_MouseLeave;
                // The channel CheckedChanged handlers stay detached while the channel is read and
                // the display is refreshed, and are reattached at the end of this branch.
                videoParam.ChRd1_BF_RD_GD.CheckedChanged -= ChRd1_BF_RD_GD_CheckedChanged;
                videoParam.ChRd2_BF_GN.CheckedChanged -= ChRd2_BF_GN_CheckedChanged;
                videoParam.ChRd3_DF.CheckedChanged -= ChRd3_DF_CheckedChanged;

                //需要获得 通道 值

                int Iris = 45314;



                // The APP model uses HttpSetVideoParameter and the network model uses
                // HttpGet1200NetworkVideoParameter with its connection details. Each call is
                // retried once if it fails.
                if (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200APP)
                {
                    bool ok = HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Iris, Iris);
                    if (ok == false)
                        ok = HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Iris, Iris);
                }
                else if (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200Network)
                {


                    bool ok = HttpGet1200NetworkVideoParameter(Pttp_IP_select, Adjvideoparameter.Iris, Iris, mTeacherIPCam[0].DirectConnect, mTeacherIPCam[0].Wan_CameraIP);
                    if (ok == false)
                        ok = HttpGet1200NetworkVideoParameter(Pttp_IP_select, Adjvideoparameter.Iris, Iris, mTeacherIPCam[0].DirectConnect, mTeacherIPCam[0].Wan_CameraIP);
                }

                NetWorkCamera1200WorkMode = NetWorkPan;// 开启暗场后查找状态变化
                // This runs after NetWorkCamera1200WorkMode is set and before the radio handlers
                // are reattached, so radio changes made here do not fire them.
                ssss_NetWorkCamer12000APP_chdisplay_value();
                videoParam.ChRd1_BF_RD_GD.CheckedChanged += ChRd1_BF_RD_GD_CheckedChanged;
                videoParam.ChRd2_BF_GN.CheckedChanged += ChRd2_BF_GN_CheckedChanged;
                videoParam.ChRd3_DF.CheckedChanged += ChRd3_DF_CheckedChanged;
            }
        }

        /// <summary>
        /// Moves the camera whose display name matches dispname, ignoring case, into slot 0 of
        /// mTeacherIPCam. Example: with teacher A and mIPCamApc [B, C], the name "c" gives teacher
        /// C and mIPCamApc [B, A].
        /// </summary>
        void DispNameToSetmTeacherIPCam0(string dispname)
        {
            // If slot 0 already holds that name, nothing changes.
            if (mTeacherIPCam.Count > 0)
                if (mTeacherIPCam[0].DisplayUserName.ToLower() == dispname.ToLower())
                    return;
            for (int ii = 0; ii < this.mIPCamApc.Count; ii++)
            {
                if (mIPCamApc[ii].DisplayUserName.ToLower() == dispname.ToLower())
                {
                    if (mTeacherIPCam.Count > 0)
                    {
                        // The old teacher camera is swapped into the found position, so neither
                        // list changes length.
                        IPCam ip = mTeacherIPCam[0];
                        mTeacherIPCam[0] = mIPCamApc[ii];
                        mIPCamApc[ii] = ip;
                    }
                    else
                    {
                        // With no teacher camera yet, the match is moved from mIPCamApc into
                        // mTeacherIPCam.
                        mTeacherIPCam.Add(mIPCamApc[ii]);
                        mIPCamApc.RemoveAt(ii);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up a display name by IP address, searching teacher cameras first and then
        /// mIPCamApc. The IP comparison is exact, and the method returns an empty string when no
        /// camera matches.
        /// </summary>
        string InPutsIPRetureToDispName(string sip)
        {
            string retStr = "";
            bool isfind = false;
            for (int kk = 0; kk < mTeacherIPCam.Count; kk++)
            {
                if (mTeacherIPCam[kk].szIp == sip)
                {
                    retStr = mTeacherIPCam[kk].DisplayUserName;
                    isfind = true;
                    break;
                }
            }

            if (isfind == false)
            {
                for (int kk = 0; kk < mIPCamApc.Count; kk++)
                {
                    if (mIPCamApc[kk].szIp == sip)
                    {
                        retStr = mIPCamApc[kk].DisplayUserName;
                        isfind = true;
                        break;
                    }
                }
            }

            return retStr;
        }
        /// <summary>
        /// Opens the camera picked from a menu item at position itemSerial. The camera counts as
        /// already open only when both its SSID and IP match the stored ones and a single screen is
        /// shown; in that case only the stored selection is refreshed.
        /// </summary>
        private void OpenOneRtspCamera(ToolStripMenuItem ss_yy,int itemSerial)
        {
            SetmTeacherIPCamToSSID_void(ss_yy, itemSerial);
            if (mTeacherIPCam.Count >= 1)
            {
                //开IPcam的选择中里，选择相同的相机后
                if (AppSetZentatoId.Variables.WIFImodeFW_SSID == mTeacherIPCam[0].SSID && AppSetZentatoId.Variables.WIFImodeFW_SSIP == mTeacherIPCam[0].szIp && wnds.ScreenNumber == 1)
                {
                    // The comparison uses the values stored by the previous selection, because
                    // they are overwritten only after this check.
                    is_selectCameraIsSameCamera = true;
                }
                else
                {
                    is_selectCameraIsSameCamera = false;
                }
                AppSetZentatoId.Variables.WIFImodeFW_SSID = mTeacherIPCam[0].SSID.ToString();
                AppSetZentatoId.Variables.WIFImodeFW_SSIP = mTeacherIPCam[0].szIp.ToString();
                // Only the SSID is written to the product's ini file; the IP is kept in memory
                // only.
                oLang.WritePrivateProfileString("WIFImodeFW", "SSID", mTeacherIPCam[0].SSID.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            }
            // The second player's H.264 decoder is destroyed and its pointer cleared, so a later
            // call will not destroy it again. The Length > 1 check guards the index.
            if (hw_Players != null && hw_Players.Length > 1 && hw_Players[1].m_pH264DecCtxl != IntPtr.Zero)
            {
                Decode_DestroyCtrl(hw_Players[1].m_pH264DecCtxl);
                hw_Players[1].m_pH264DecCtxl = IntPtr.Zero;
                hw_Players[1].IsPlaying = false;
            }

            // is_selectCameraIsSameCamera is a field, so when mTeacherIPCam is empty it still
            // holds the result of the previous call.
            if (!is_selectCameraIsSameCamera)
            {
                if (mTeacherIPCam.Count > 0)
                {

                    bool ok = false;
                    // Up to five reads, with Delay(500) after each failure. When all fail, this
                    // adds 2500 ms of delay on top of the reads themselves.
                    for (int attempt = 0; attempt < 5; attempt++)
                    {
                        ok = HttpGetVideoParameter(mTeacherIPCam[0].szIp, ref BRIGHTNESS, ref HUE, ref CONTRAST, ref SHARPNESS, ref GAMMA, ref SATURATION, mTeacherIPCam[0].DirectConnect, mTeacherIPCam[0].Wan_CameraIP);
                        if (ok)
                        {
                            break;
                        }
                        Delay(500);
                    }
                    if (ok)
                    {
                        // Both player views are hidden, and IsTeacherCamera is cleared before
                        // btTeacherCamera_Void runs.
                        this.wnds.VideoSourPlayerlist[0].Visible = false;
                        this.wnds.VideoSourPlayerlist[1].Visible = false;

                        this.IsTeacherCamera = false;
                        btTeacherCamera_Void();
                        this.cbPreRes.Enabled = true;
                        btCorross.Enabled = btqiaozhinsheng.Enabled = btautoqiaozhinsheng.Enabled = this.btpinjin.Enabled = btpinjinAuto.Enabled = true;
                        // Models other than HH5200, when selectedCam is null, go to the video
                        // settings page; in every other case the camera list page is selected.
                        if (Pttp_DVS_MACHINE_TYPE_select != DVS_MACHINE_TYPE.HH5200 && selectedCam == null) { btVideoSetting.Selected = true; btVideoSetting_Click(btVideoSetting, null); this.btCameraList.Enabled = true; } else { btCameraList.Selected = true; btCameraList_Click(btCameraList, null); }
                    }
                    else
                    {
                        // When all five reads fail, message 137 is shown with the camera's display
                        // name and the UI is left unchanged.
                        MsgFromToIPCamOpenFaile(137, mTeacherIPCam[0].DisplayUserName);
                    }
                }
            } 
        }

        /// <summary>
        /// Works like the overload above but selects the camera by the item's text. The same-camera
        /// test compares the SSID only, and the stored IP is not updated.
        /// </summary>
        private void OpenOneRtspCamera(ToolStripMenuItem ss_yy)
        {

            SetmTeacherIPCamToSSID_void(ss_yy.Text.ToString());
            if (mTeacherIPCam.Count >= 1)
            {
                //开IPcam的选择中里，选择相同的相机后
                if (AppSetZentatoId.Variables.WIFImodeFW_SSID == mTeacherIPCam[0].SSID && wnds.ScreenNumber == 1)
                {
                    is_selectCameraIsSameCamera = true;
                }
                else
                {
                    is_selectCameraIsSameCamera = false;
                }
                AppSetZentatoId.Variables.WIFImodeFW_SSID = mTeacherIPCam[0].SSID.ToString();
                oLang.WritePrivateProfileString("WIFImodeFW", "SSID", mTeacherIPCam[0].SSID.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            }
            // The same decoder teardown as in the other overload, done before any parameter read.
            if (hw_Players != null && hw_Players.Length > 1 && hw_Players[1].m_pH264DecCtxl != IntPtr.Zero)
            {
                Decode_DestroyCtrl(hw_Players[1].m_pH264DecCtxl);
                hw_Players[1].m_pH264DecCtxl = IntPtr.Zero;
                hw_Players[1].IsPlaying = false;
            }

            if (!is_selectCameraIsSameCamera)
            {
                if (mTeacherIPCam.Count > 0)
                {
                    bool ok = false;
                    // The same five-attempt read with a 500 ms delay after each failure.
                    for (int attempt = 0; attempt < 5; attempt++)
                    {
                        ok = HttpGetVideoParameter(mTeacherIPCam[0].szIp, ref BRIGHTNESS, ref HUE, ref CONTRAST, ref SHARPNESS, ref GAMMA, ref SATURATION, mTeacherIPCam[0].DirectConnect, mTeacherIPCam[0].Wan_CameraIP);
                        if (ok)
                        {
                            break;
                        }
                        Delay(500);
                    }
                    if (ok)
                    {
                        this.wnds.VideoSourPlayerlist[0].Visible = false;
                        this.wnds.VideoSourPlayerlist[1].Visible = false;

                        this.IsTeacherCamera = false;
                        btTeacherCamera_Void();
                        this.cbPreRes.Enabled = true;
                        btCorross.Enabled = btqiaozhinsheng.Enabled = btautoqiaozhinsheng.Enabled = this.btpinjin.Enabled = btpinjinAuto.Enabled = true;
                        if (Pttp_DVS_MACHINE_TYPE_select != DVS_MACHINE_TYPE.HH5200 && selectedCam == null) { btVideoSetting.Selected = true; btVideoSetting_Click(btVideoSetting, null); this.btCameraList.Enabled = true; } else { btCameraList.Selected = true; btCameraList_Click(btCameraList, null); }
                    }
                    else
                    {
                        MsgFromToIPCamOpenFaile(137, mTeacherIPCam[0].DisplayUserName);
                    }
                }
            }
        }


        /// <summary>
        /// Delegates all the work to btSelectIPcam_Click_void.
        /// </summary>
        void btSelectIPcam_Click(object sender, EventArgs e)
        {
            btSelectIPcam_Click_void();
        }
        void btSetting_MouseEnter(object sender, EventArgs e)
        {
            // On hover the icon is loaded from the btSettingFlag path; on leave the same file name
            // is loaded from the btSettingFlag_On path.
            string VideoPageIcoPath = SetIcoPath(SetIcoPathFlag.btSettingFlag);
            this.btSetting.ImageOver = Veltetec.oTool.Rs.GetEmbeddedResourceImage(VideoPageIcoPath + "系统设置.png");
        }

        void btSetting_MouseLeave(object sender, EventArgs e)
        {
            string VideoPageIcoPath = SetIcoPath(SetIcoPathFlag.btSettingFlag_On);
            this.btSetting.ImageOver = Veltetec.oTool.Rs.GetEmbeddedResourceImage(VideoPageIcoPath + "系统设置.png");
        }

        /// <summary>
        /// Opens a user-manual PDF from the application folder through the shell "Open" verb. The
        /// file name depends on Application.ProductName, and Chinese file names are used for the
        /// two Chinese language files. Any failure, such as a missing file, is only written to the
        /// console.
        /// </summary>
        private void btDownloadHelp_Click(object sender, EventArgs e)
        {
            try
            {
                string fileName = System.Windows.Forms.Application.ProductName == "Pixit Pro" ? "Pixit User manual.pdf" : "User manual.pdf";
                if (frame.LangFileName == "0x0804.ini" || frame.LangFileName == "0x0404.ini")//id==2052 || id == 1028
                {
                    fileName = System.Windows.Forms.Application.ProductName == "Pixit Pro" ? "徕远用户指引.pdf" : "用户指引.pdf";
                }
                // BaseDirectory is joined directly to the file name, so it relies on the trailing
                // separator that BaseDirectory carries.
                string filePath = AppDomain.CurrentDomain.BaseDirectory;
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.StartInfo.FileName = filePath + fileName;
                p.StartInfo.Verb = "Open";
                p.StartInfo.CreateNoWindow = true;
                p.Start();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
            }
        }


        /// <summary>
        /// If the window held in cf is still alive, it is restored from minimized and no dialog
        /// opens. Otherwise a modal AdtSettingForm is shown.
        /// </summary>
        void FormMenumnFileSaveSetUp_Click(object sender, EventArgs e)
        {
            //打开标定窗口
            if (cf != null)
                if (!cf.IsDisposed)
                {
                    if (cf.WindowStage == WindowStage.minimize)
                        cf.WindowStage = WindowStage.normal;
                    return;
                }
            // The record-time label's font is saved before the dialog and put back afterwards, and
            // the label is shown again, only while recording.
            Font fon = lbRecordTime.Font;
            AdtSettingform = new AdtSettingForm();
            AdtSettingformInit();
            AdtSettingform.ShowDialog();
            // The field is cleared once the modal dialog returns, so it refers to a form only
            // while that form is open.
            AdtSettingform = null;
            if (is_recording_ || is_recordVideoing_)
            {
                lbRecordTime.Font = fon;
                this.lbRecordTime.Visible = true;
            }
        }


        void FormMenumnRightExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        /// <summary>
        /// If the menu would run past the right edge of the primary screen's working area, its
        /// right edge is aligned to that edge at the cursor's height. Otherwise it is centred on
        /// the cursor. Example: with width 1920 and a 200-wide menu, X = 1800 shows it at x = 1720,
        /// while X = 500 shows it at x = 400.
        /// </summary>
        void FormMenubtMenu_Click(object sender, EventArgs e)
        {
            //显示视频主菜单

            if (Control.MousePosition.X + this.FormMenu.mnbtMenu.Width > Screen.PrimaryScreen.WorkingArea.Width)
            {
                this.FormMenu.mnbtMenu.Show(Screen.PrimaryScreen.WorkingArea.Width - this.FormMenu.mnbtMenu.Width, Control.MousePosition.Y);
            }
            else
            {
                this.FormMenu.mnbtMenu.Show(Control.MousePosition.X - this.FormMenu.mnbtMenu.Width / 2, Control.MousePosition.Y - this.FormMenu.mnbtMenu.Height / 2);
            }
        }

    }
}
