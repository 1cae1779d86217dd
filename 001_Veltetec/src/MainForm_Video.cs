/*
 * Applies a set of stored video parameters (the DX_ fields) to the camera and to the videoParam
 * controls, and handles the buttons that import and export those parameters as .dat files.
 * Setdat_videoParm takes one of two paths. When a USB camera is previewing in the selected,
 * visible window, it writes through selectedCam properties. Otherwise it sends each value to the
 * network camera at Pttp_IP_select through HTTP helpers, retrying once. In every section the
 * control's event handlers are detached before its value is set and reattached afterwards, so the
 * changes made here never reach those handlers. Import reads the chosen file, runs
 * Setdat_videoParm, then SendToAPPReadVideoParm, in that order.
 */
using Newtonsoft.Json;
using Veltetec.oTool;
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using static System.Net.WebRequestMethods;
using static Veltetec.MainForm;
using oTool = Veltetec.oTool;

namespace Veltetec
{
    public partial class MainForm
    {
        #region ------------参数存储------------
        //dat参数文件使用
        private bool Setdat_videoParm()
        {
            // Any exception in either path is logged and turns the result into false. Camera
            // writes that still fail after their one retry do not change the result, so true only
            // means no exception was thrown.
            try
            {
                // The direct USB path needs three things at once: a running USB preview, a
                // non-null selectedCam, and a visible player in the selected window. If any one is
                // missing, every setting goes to the network branch instead.
                bool IsPlayerExcute = IsUSBCamera_Previewing();
                if (IsPlayerExcute && (selectedCam != null)
                    && wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible)
                {
                    #region ------------ch偏振-------------
                    // This section runs for 1200 USB cameras, or whenever the radio panel is
                    // shown. Inside, it is skipped when DX_SliceMode is -1 or the camera type is
                    // IMX174_1, so those cases leave the radios and the camera untouched.
                    if ((is_1200USBCamera) || videoParam.PlChRd1_BF_RD_GD.Visible)
                    {
                        if ((DX_SliceMode != -1) && (selectedCam.ExpType != DVS_MACHINE_TYPE.IMX174_1))
                        {
                            // All three radio handlers are detached before the camera write and
                            // the ssss_chdisplay_value refresh. Radio changes made during the
                            // refresh therefore do not run those handlers, and the handlers are
                            // reattached afterwards in the same order.
                            videoParam.ChRd1_BF_RD_GD.CheckedChanged -= new System.EventHandler(this.ChRd1_BF_RD_GD_CheckedChanged);
                            videoParam.ChRd2_BF_GN.CheckedChanged -= new System.EventHandler(this.ChRd2_BF_GN_CheckedChanged);
                            videoParam.ChRd3_DF.CheckedChanged -= new System.EventHandler(this.ChRd3_DF_CheckedChanged);
                            // The value goes to Aperture first and the stored slice mode to Pan
                            // next. The 200 ms delay comes before ssss_chdisplay_value rebuilds
                            // the radio display from the camera.
                            selectedCam.Aperture.Val = 460850;
                            selectedCam.Pan.Val = DX_SliceMode;
                            Delay(200);
                            ssss_chdisplay_value();
                            videoParam.ChRd1_BF_RD_GD.CheckedChanged += new System.EventHandler(this.ChRd1_BF_RD_GD_CheckedChanged);
                            videoParam.ChRd2_BF_GN.CheckedChanged += new System.EventHandler(this.ChRd2_BF_GN_CheckedChanged);
                            videoParam.ChRd3_DF.CheckedChanged += new System.EventHandler(this.ChRd3_DF_CheckedChanged);
                        }
                    }
                    #endregion

                    #region ------------曝光------------
                    // Both the exposure slider handler and the auto-exposure checkbox handler are
                    // removed. Setting Checked and Value below therefore does not send anything a
                    // second time.
                    if (videoParam.CkExposure.Visible)
                    {
                        videoParam.TeExposure.TrackValueChaned -= new System.EventHandler(videoParam_TeExposure_TrackValueChaned);
                        videoParam.CkExposure.CheckedChanged -= new System.EventHandler(videoParam_CkExposure_CheckedChanged);
                        // In auto mode only Exposure.Flag is written to the camera; DX_TeExposure
                        // is only shown on the disabled slider. In manual mode the stored exposure
                        // is also pushed through the Aperture-then-Pan pair.
                        if (DX_CkExposure)
                        {
                            // 自动曝光选中状态
                            selectedCam.Exposure.Flag = 1;
                            videoParam.TeExposure.Value = DX_TeExposure;
                            videoParam.CkExposure.Checked = true;
                            videoParam.TeExposure.Enabled = false;
                            videoParam.TeUVCGain.Enabled = false;
                            videoParam.TeBrightness.Enabled = true;
                        }
                        else
                        {
                            // 手动曝光选中状态
                            selectedCam.Exposure.Flag = 2;
                            selectedCam.Aperture.Val = 80;
                            selectedCam.Pan.Val = DX_TeExposure;
                            videoParam.TeExposure.Value = DX_TeExposure;
                            videoParam.CkExposure.Checked = false;
                            videoParam.TeExposure.Enabled = true;
                            videoParam.TeUVCGain.Enabled = true;
                            videoParam.TeBrightness.Enabled = false;
                            videoParam.TeUVCGain.Value = DX_UVCGain;
                            // The gain slider's handler was never detached. After the slider holds
                            // DX_UVCGain, it is called directly with null event args.
                            videoParam_TeUVCGain_TrackValueChaned(videoParam.TeUVCGain, null);
                        }
                        videoParam.TeExposure.TrackValueChaned += new System.EventHandler(videoParam_TeExposure_TrackValueChaned);
                        videoParam.CkExposure.CheckedChanged += new System.EventHandler(videoParam_CkExposure_CheckedChanged);
                    }
                    #endregion

                    #region ---------------------白平衡---------------------
                    // This section also runs for 1200 USB cameras when the checkbox is hidden. All
                    // four white-balance handlers are detached so the slider and checkbox updates
                    // stay local.
                    if (videoParam.CkWb.Visible || is_1200USBCamera)
                    {
                        videoParam.CkWb.CheckedChanged -= new System.EventHandler(videoParam_CkWb_CheckedChanged);
                        videoParam.TeWBR.TrackValueChaned -= new System.EventHandler(videoParam_TeWBR_IPCam_TrackValueChaned);
                        videoParam.TeWBG.TrackValueChaned -= new System.EventHandler(videoParam_TeWBG_IPCam_TrackValueChaned);
                        videoParam.TeWBB.TrackValueChaned -= new System.EventHandler(videoParam_TeWBB_IPCam_TrackValueChaned);
                        // Auto mode sets Flag 1 and shows the stored R and G on disabled sliders.
                        // Manual mode sets Flag 2 and sends only R (through Pan) and B (through
                        // Tilt), each preceded by a MAX_PUSH_NUM write to Aperture. The G value is
                        // not sent or shown in manual mode.
                        if (DX_CkWb)
                        {
                            // 自动白平衡选中状态
                            selectedCam.WhiteBalance.Flag = 1;
                            videoParam.CkWb.Checked = true;
                            videoParam.TeWBR.Value = DX_TeWBR;
                            videoParam.TeWBR.Enabled = false;
                            videoParam.TeWBG.Value = DX_TeWBG;
                            videoParam.TeWBG.Enabled = false;
                        }
                        else
                        {
                            // 手动白平衡选中状态
                            selectedCam.WhiteBalance.Flag = 2;
                            selectedCam.Aperture.Val = MAX_PUSH_NUM;
                            selectedCam.Pan.Val = DX_TeWBR;
                            selectedCam.Aperture.Val = MAX_PUSH_NUM;
                            selectedCam.Tilt.Val = DX_TeWBB;
                            videoParam.CkWb.Checked = false;
                            videoParam.TeWBR.Enabled = true;
                            videoParam.TeWBR.Value = DX_TeWBR;
                            videoParam.TeWBB.Enabled = true;
                            videoParam.TeWBB.Value = DX_TeWBB;
                        }
                        videoParam.CkWb.CheckedChanged += new System.EventHandler(videoParam_CkWb_CheckedChanged);
                        videoParam.TeWBR.TrackValueChaned += new System.EventHandler(videoParam_TeWBR_IPCam_TrackValueChaned);
                        videoParam.TeWBG.TrackValueChaned += new System.EventHandler(videoParam_TeWBG_IPCam_TrackValueChaned);
                        videoParam.TeWBB.TrackValueChaned += new System.EventHandler(videoParam_TeWBB_IPCam_TrackValueChaned);
                    }
                    #endregion

                    #region------------亮度------------
                    if (videoParam.TeBrightness.Visible)
                    {
                        videoParam.TeBrightness.TrackValueChaned -= new System.EventHandler(videoParam_TeBrightness_TrackValueChaned);

                        // The camera receives the stored brightness after conversion by
                        // GetBrightnessValueForUsb. The slider on the next lines gets the
                        // unconverted DX_TeBrightness, so the two can be in different scales.
                        selectedCam.Gain.Val = Veltetec.Glabal.GetBrightnessValueForUsb(selectedCam, DX_TeBrightness);
                        int val = DX_TeBrightness;
                        videoParam.TeBrightness.Value = val;
                        videoParam.TeBrightness.TrackValueChaned += new System.EventHandler(videoParam_TeBrightness_TrackValueChaned);
                    }
                    #endregion

                    #region -------------对比度-------------
                    if (videoParam.TeContrast.Visible)
                    {
                        videoParam.TeContrast.TrackValueChaned -= new System.EventHandler(videoParam_TeContrast_TrackValueChaned);
                        // Contrast, saturation, sharpness and gamma below all follow the same
                        // pattern on the USB path: the stored value goes unchanged to both the
                        // camera property and the slider.
                        selectedCam.Contrast.Val = DX_TeContrast;
                        videoParam.TeContrast.Value = DX_TeContrast;
                        videoParam.TeContrast.TrackValueChaned += new System.EventHandler(videoParam_TeContrast_TrackValueChaned);
                    }
                    #endregion

                    #region -------------饱和度-------------
                    if (videoParam.TeSaturation.Visible)
                    {
                        videoParam.TeSaturation.TrackValueChaned -= new System.EventHandler(videoParam_TeSaturation_TrackValueChaned);
                        selectedCam.Saturation.Val = DX_TeSaturation;
                        videoParam.TeSaturation.Value = DX_TeSaturation;
                        videoParam.TeSaturation.TrackValueChaned += new System.EventHandler(videoParam_TeSaturation_TrackValueChaned);
                    }
                    #endregion

                    #region -------------锐度-------------
                    if (videoParam.TeSHARPNESS.Visible)
                    {

                        videoParam.TeSHARPNESS.TrackValueChaned -= new System.EventHandler(videoParam_TeSHARPNESS_TrackValueChaned);
                        selectedCam.Sharpness.Val = DX_TeSHARPNESS;
                        videoParam.TeSHARPNESS.Value = DX_TeSHARPNESS;
                        videoParam.TeSHARPNESS.TrackValueChaned += new System.EventHandler(videoParam_TeSHARPNESS_TrackValueChaned);
                    }
                    #endregion

                    #region -------------伽玛-------------
                    if (videoParam.TeGamma.Visible)
                    {
                        videoParam.TeGamma.TrackValueChaned -= new System.EventHandler(videoParam_TeGamma_TrackValueChaned);
                        selectedCam.Gamma.Val = DX_TeGamma;
                        videoParam.TeGamma.Value = DX_TeGamma;
                        videoParam.TeGamma.TrackValueChaned += new System.EventHandler(videoParam_TeGamma_TrackValueChaned);
                    }
                    #endregion

                    #region -------------色度-------------
                    if (videoParam.teHUE.Visible)
                    {
                        videoParam.teHUE.TrackValueChaned -= new System.EventHandler(videoParam_TeHUE_TrackValueChaned);
                        // The slider is set before the IMX678 adjustment below, so it keeps the
                        // stored value while the camera may get one less.
                        videoParam.teHUE.Value = DX_TeHue;

                        // For IMX678, a stored hue equal to the last key in ValueTextDic is
                        // lowered by one before it is written. Example: last key 10 and DX_TeHue
                        // 10 gives a slider at 10, and the camera and DX_TeHue both become 9. An
                        // empty dictionary makes Last() throw, which ends the method with false.
                        if(selectedCam.ExpType == DVS_MACHINE_TYPE.IMX678 && videoParam.teHUE.ValueTextDic != null && DX_TeHue == videoParam.teHUE.ValueTextDic.Last().Key)
                        {
                            DX_TeHue--;
                        }
                        selectedCam.Hue.Val = DX_TeHue;
                        videoParam.teHUE.TrackValueChaned += new System.EventHandler(videoParam_TeHUE_TrackValueChaned);
                    }
                    #endregion

                    #region -------------抗反光-------------
                    if (videoParam.CkANTIFOG.Visible)
                    {
                        videoParam.CkANTIFOG.CheckedChanged -= new System.EventHandler(videoParam_RdANTIFOG0_CheckedChanged);
                        // The current anti-fog state is read back from Pan after this Aperture
                        // write. The camera is only changed when that state differs from
                        // DX_CkANTIFOG.
                        selectedCam.Aperture.Val = 327830;
                        bool ss_state = (selectedCam.Pan.Val == 1);
                        if (ss_state != DX_CkANTIFOG)
                        {
                            // Both directions write 150 to Aperture, wait 10 ms, then set Pan to 1
                            // or 0. Video status is then set to Stoping, the graph is torn down,
                            // and after another 10 ms the status goes back to Previewing.
                            if (DX_CkANTIFOG)
                            {
                                selectedCam.Aperture.Val = 150;
                                Delay(10);
                                selectedCam.Pan.Val = 1;
                                //外部触发杆屏幕花屏
                                selectedCam.VideoStatus = Veltetec.VideoStatus.Stoping;
                                selectedCam.TearDownGraph();
                                Delay(10);
                                selectedCam.VideoStatus = Veltetec.VideoStatus.Previewing;
                            }
                            else
                            {
                                selectedCam.Aperture.Val = 150;
                                Delay(10);
                                selectedCam.Pan.Val = 0;
                                selectedCam.VideoStatus = Veltetec.VideoStatus.Stoping;
                                selectedCam.TearDownGraph();
                                Delay(10);
                                selectedCam.VideoStatus = Veltetec.VideoStatus.Previewing;
                            }
                            //WM2021 反射集积不反映 20220720
                            if (IsG3_FW && !videoParam.CkWb.Checked)
                            {
                                selectedCam.Aperture.Val = MAX_PUSH_NUM;
                                selectedCam.Pan.Val = videoParam.TeWBR.Value;
                                Delay(1);
                                selectedCam.Aperture.Val = MAX_PUSH_NUM;
                                selectedCam.Tilt.Val = videoParam.TeWBB.Value;
                            }

                            // The checkbox is only updated when the state changed. When the camera
                            // already matched, the checkbox keeps whatever it showed.
                            videoParam.CkANTIFOG.Checked = DX_CkANTIFOG;
                        }
                        videoParam.CkANTIFOG.CheckedChanged += new System.EventHandler(videoParam_RdANTIFOG0_CheckedChanged);
                    }
                    #endregion

                    #region------------颜色灰度---------
                    // Colour/greyscale goes over HTTP even on the USB path. It uses the same
                    // request as the network branch, built from the selected IP and the CameraUser
                    // and CameraPassword values returned by Login.
                    if (videoParam.CK_ColorToBlack.Visible)
                    {
                        videoParam.CK_ColorToBlack.CheckedChanged -= new System.EventHandler(this.CK_ColorToBlack_CheckedChanged);
                        if (DX_CK_ColorToBlack)
                        {
                            StringBuilder url = new StringBuilder();
                            url.Length = 0;
                            url.Append("http://" + Pttp_IP_select + "/cgi-bin/camerasetting_cgi?action=set&ColorToBlack=Black&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword"));
                            // The URL choice (Black versus Color) is the only difference between
                            // the two cases. 2000 is passed through to SetIPCam_ColorAndBlack
                            // unchanged.
                            SetIPCam_ColorAndBlack(url, 2000);
                            videoParam.CK_ColorToBlack.Checked = true;
                        }
                        else
                        {
                            StringBuilder url = new StringBuilder();
                            url.Length = 0;
                            url.Append("http://" + Pttp_IP_select + "/cgi-bin/camerasetting_cgi?action=set&ColorToBlack=Color&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword"));
                            SetIPCam_ColorAndBlack(url, 2000);
                            videoParam.CK_ColorToBlack.Checked = false;
                        }

                        videoParam.CK_ColorToBlack.CheckedChanged += new System.EventHandler(this.CK_ColorToBlack_CheckedChanged);
                    }
                    #endregion
                }
                else
                {
                    #region --------IP曝光--------
                    // Network path: each setting whose control is visible is sent to
                    // Pttp_IP_select. A false result from a helper triggers exactly one repeat of
                    // the same call.
                    if (videoParam.CkExposure.Visible)
                    {
                        videoParam.TeExposure.TrackValueChaned -= new System.EventHandler(videoParam_TeExposure_TrackValueChaned);
                        videoParam.CkExposure.CheckedChanged -= new System.EventHandler(videoParam_CkExposure_CheckedChanged);
                        if (DX_CkExposure)
                        {
                            // Auto exposure clears the isAec field and sends it with a value of 0.
                            // The stored exposure is only shown on the disabled slider.
                            isAec = 0;
                            bool self_result = HttpSetExp(Pttp_IP_select, isAec, 0);
                            if (!self_result)
                                self_result = HttpSetExp(Pttp_IP_select, isAec, 0);
                            videoParam.TeExposure.Value = DX_TeExposure;
                            videoParam.CkExposure.Checked = true;
                            videoParam.TeExposure.Enabled = false;
                            videoParam.TeUVCGain.Enabled = false;
                            videoParam.TeBrightness.Enabled = true;
                        }
                        else
                        {
                            // Manual exposure first sends 999999 with mode 1. After 20 ms it sends
                            // the stored exposure, and each send has its own single retry.
                            bool self_result = HttpSetExp(Pttp_IP_select, 1, 999999);
                            if (!self_result)
                                self_result = HttpSetExp(Pttp_IP_select, 1, 999999);
                            Delay(20);
                            // The cast keeps only the low 16 bits of DX_TeExposure, for example
                            // 70000 becomes 4464 (70000 - 65536).
                            self_result = HttpSetExp(Pttp_IP_select, 1, (ushort)DX_TeExposure);
                            if (!self_result)
                                self_result = HttpSetExp(Pttp_IP_select, 1, (ushort)DX_TeExposure);
                            videoParam.TeExposure.Value = DX_TeExposure;
                            videoParam.CkExposure.Checked = false;
                            videoParam.TeExposure.Enabled = true;
                            videoParam.TeUVCGain.Enabled = true;
                            videoParam.TeBrightness.Enabled = false;
                            videoParam.TeUVCGain.Value = DX_UVCGain;
                            // As on the USB path, the gain slider's handler is called directly
                            // after the slider is set to DX_UVCGain.
                            this.videoParam_TeUVCGain_TrackValueChaned(videoParam.TeUVCGain, null);
                        }
                        videoParam.TeExposure.TrackValueChaned += new System.EventHandler(videoParam_TeExposure_TrackValueChaned);
                        videoParam.CkExposure.CheckedChanged += new System.EventHandler(videoParam_CkExposure_CheckedChanged);
                    }
                    #endregion

                    #region --------WB--------
                    if (videoParam.CkWb.Visible)
                    {
                        videoParam.CkWb.CheckedChanged -= new System.EventHandler(videoParam_CkWb_CheckedChanged);
                        videoParam.TeWBR.TrackValueChaned -= new System.EventHandler(videoParam_TeWBR_IPCam_TrackValueChaned);
                        videoParam.TeWBG.TrackValueChaned -= new System.EventHandler(videoParam_TeWBG_IPCam_TrackValueChaned);
                        videoParam.TeWBB.TrackValueChaned -= new System.EventHandler(videoParam_TeWBB_IPCam_TrackValueChaned);
                        // The HTTP white-balance mode is 0 for auto and 1 for manual, unlike Flag
                        // 1 and 2 on the USB path. Manual mode then sends R and B separately, each
                        // with one retry, and does not send G.
                        if (DX_CkWb)
                        {
                            bool self_result = HttpSetAutoWb(Pttp_IP_select, 0);
                            if (!self_result)
                                self_result = HttpSetAutoWb(Pttp_IP_select, 0);
                            videoParam.CkWb.Checked = true;
                            videoParam.TeWBR.Value = DX_TeWBR;
                            videoParam.TeWBR.Enabled = false;
                            videoParam.TeWBG.Value = DX_TeWBG;
                            videoParam.TeWBG.Enabled = false;
                        }
                        else
                        {
                            bool self_result = HttpSetAutoWb(Pttp_IP_select, 1);
                            if (!self_result)
                                self_result = HttpSetAutoWb(Pttp_IP_select, 1);
                            self_result = HttpSetManualWb_Adj(Pttp_IP_select, AdjWb_Mode.WB_R, (int)DX_TeWBR);
                            if (!self_result)
                                self_result = HttpSetManualWb_Adj(Pttp_IP_select, AdjWb_Mode.WB_R, (int)DX_TeWBR);
                            self_result = HttpSetManualWb_Adj(Pttp_IP_select, AdjWb_Mode.WB_B, (int)DX_TeWBB);
                            if (!self_result)
                                self_result = HttpSetManualWb_Adj(Pttp_IP_select, AdjWb_Mode.WB_B, (int)DX_TeWBB);
                            videoParam.CkWb.Checked = false;
                            videoParam.TeWBR.Enabled = true;
                            videoParam.TeWBR.Value = DX_TeWBR;
                            videoParam.TeWBB.Enabled = true;
                            videoParam.TeWBB.Value = DX_TeWBB;
                        }
                        videoParam.CkWb.CheckedChanged += new System.EventHandler(videoParam_CkWb_CheckedChanged);
                        videoParam.TeWBR.TrackValueChaned += new System.EventHandler(videoParam_TeWBR_IPCam_TrackValueChaned);
                        videoParam.TeWBG.TrackValueChaned += new System.EventHandler(videoParam_TeWBG_IPCam_TrackValueChaned);
                        videoParam.TeWBB.TrackValueChaned += new System.EventHandler(videoParam_TeWBB_IPCam_TrackValueChaned);
                    }
                    #endregion

                    #region--------亮度--------
                    if (videoParam.TeBrightness.Visible)
                    {
                        videoParam.TeBrightness.TrackValueChaned -= new System.EventHandler(videoParam_TeBrightness_TrackValueChaned);
                        int val = DX_TeBrightness;
                        // A slider maximum of 63 selects a conversion through
                        // GetBrightnessValueForWifi, using the player of the selected window and
                        // 0. Any other maximum sends DX_TeBrightness unchanged.
                        if (videoParam.TeBrightness.Max == 63)
                        {
                            val = Glabal.GetBrightnessValueForWifi(hw_Players[wnds.SelectedWindowIndex], DX_TeBrightness, 0);
                        }
                        // USBCamer1200Network and IMX678 receive the value as SubjectBrightness,
                        // and all other types as Brightness. The slider below always shows the
                        // unconverted stored value.
                        if (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200Network || Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.IMX678)
                        {
                            bool self_result = HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.SubjectBrightness, (int)val);
                            if (!self_result)
                                self_result = HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.SubjectBrightness, (int)val);

                        }
                        else
                        {
                            bool self_result = HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Brightness, (int)val);
                            if (!self_result)
                                self_result = HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Brightness, (int)val);
                        }
                        videoParam.TeBrightness.Value = DX_TeBrightness;
                        videoParam.TeBrightness.TrackValueChaned += new System.EventHandler(videoParam_TeBrightness_TrackValueChaned);
                    }
                    #endregion

                    #region --------对比度--------
                    if (videoParam.TeContrast.Visible)
                    {
                        videoParam.TeContrast.TrackValueChaned -= new System.EventHandler(videoParam_TeContrast_TrackValueChaned);
                        // Contrast, saturation, sharpness (sent as Acutance), gamma and backlight
                        // compensation are cast to byte, so stored values above 255 wrap, for
                        // example 300 becomes 44. Hue is passed without a cast.
                        bool self_result = HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Contrast, (byte)DX_TeContrast);
                        if (!self_result)
                            self_result = HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Contrast, (byte)DX_TeContrast);
                        videoParam.TeContrast.Value = DX_TeContrast;
                        videoParam.TeContrast.TrackValueChaned += new System.EventHandler(videoParam_TeContrast_TrackValueChaned);
                    }
                    #endregion

                    #region --------饱和度--------
                    if (videoParam.TeSaturation.Visible)
                    {
                        videoParam.TeSaturation.TrackValueChaned -= new System.EventHandler(videoParam_TeSaturation_TrackValueChaned);
                        bool self_result = HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Saturation, (byte)DX_TeSaturation);
                        if (!self_result)
                            self_result = HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Saturation, (byte)DX_TeSaturation);
                        videoParam.TeSaturation.Value = DX_TeSaturation;
                        videoParam.TeSaturation.TrackValueChaned += new System.EventHandler(videoParam_TeSaturation_TrackValueChaned);
                    }
                    #endregion

                    #region --------锐度--------
                    if (videoParam.TeSHARPNESS.Visible)
                    {
                        videoParam.TeSHARPNESS.TrackValueChaned -= new System.EventHandler(videoParam_TeSHARPNESS_TrackValueChaned);
                        bool self_result = HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Acutance, (byte)DX_TeSHARPNESS);
                        if (!self_result)
                            self_result = HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Acutance, (byte)DX_TeSHARPNESS);
                        videoParam.TeSHARPNESS.Value = DX_TeSHARPNESS;
                        videoParam.TeSHARPNESS.TrackValueChaned += new System.EventHandler(videoParam_TeSHARPNESS_TrackValueChaned);
                    }
                    #endregion

                    #region --------伽玛--------
                    if (videoParam.TeGamma.Visible)
                    {
                        videoParam.TeGamma.TrackValueChaned -= new System.EventHandler(videoParam_TeGamma_TrackValueChaned);
                        bool self_result = HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Gamma, (byte)DX_TeGamma);
                        if (!self_result)
                            self_result = HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Gamma, (byte)DX_TeGamma);
                        videoParam.TeGamma.Value = DX_TeGamma;
                        videoParam.TeGamma.TrackValueChaned += new System.EventHandler(videoParam_TeGamma_TrackValueChaned);
                    }
                    #endregion

                    #region --------色度--------
                    if (videoParam.teHUE.Visible)
                    {
                        videoParam.teHUE.TrackValueChaned -= new System.EventHandler(videoParam_TeHUE_TrackValueChaned);
                        videoParam.teHUE.Value = DX_TeHue;

                        // This is the same last-key adjustment as the USB hue section. Here it is
                        // keyed on Pttp_DVS_MACHINE_TYPE_select instead of selectedCam.ExpType,
                        // and it also lowers DX_TeHue itself.
                        if (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.IMX678 && videoParam.teHUE.ValueTextDic != null && DX_TeHue == videoParam.teHUE.ValueTextDic.Last().Key)
                        {
                            DX_TeHue--;
                        }
                        bool self_result = HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Chroma, DX_TeHue);
                        if (!self_result)
                            self_result = HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Chroma, DX_TeHue);
                        videoParam.teHUE.TrackValueChaned += new System.EventHandler(videoParam_TeHUE_TrackValueChaned);
                    }
                    #endregion

                    #region --------逆光修正--------
                    // Backlight compensation is handled only on the network path. It is sent as a
                    // camera setting (AdjCameraSetting.BLC) rather than a video parameter.
                    if (videoParam.TeBLCLEVEL.Visible)
                    {
                        videoParam.TeBLCLEVEL.TrackValueChaned -= new System.EventHandler(videoParam_TeBacklightComp_TrackValueChaned);
                        bool self_result = HttpSetCameraSetting(Pttp_IP_select, AdjCameraSetting.BLC, (byte)DX_TeBacklightComp);
                        if (!self_result)
                            self_result = HttpSetCameraSetting(Pttp_IP_select, AdjCameraSetting.BLC, (byte)DX_TeBacklightComp);
                        videoParam.TeBLCLEVEL.Value = DX_TeBacklightComp;
                        videoParam.TeBLCLEVEL.TrackValueChaned += new System.EventHandler(videoParam_TeBacklightComp_TrackValueChaned);
                    }
                    #endregion

                    #region --------抗反光--------
                    if (videoParam.CkANTIFOG.Visible)
                    {
                        videoParam.CkANTIFOG.CheckedChanged -= new System.EventHandler(videoParam_RdANTIFOG0_CheckedChanged);
                        // Network anti-fog goes through SetVideoParamsANTIFOG on mServerHandle
                        // rather than HTTP. Unlike the USB path, it is sent every time, without
                        // comparing with the camera's current state.
                        if (DX_CkANTIFOG)
                        {
                            SetVideoParamsANTIFOG(mServerHandle, 1);
                            videoParam.CkANTIFOG.Checked = true;
                        }
                        else
                        {
                            SetVideoParamsANTIFOG(mServerHandle, 0);
                            videoParam.CkANTIFOG.Checked = false;
                        }
                        videoParam.CkANTIFOG.CheckedChanged += new System.EventHandler(videoParam_RdANTIFOG0_CheckedChanged);
                    }
                    #endregion

                    #region------redblue--------
                    // This is the same colour/greyscale HTTP request as in the USB branch.
                    if (videoParam.CK_ColorToBlack.Visible)
                    {
                        videoParam.CK_ColorToBlack.CheckedChanged -= new System.EventHandler(this.CK_ColorToBlack_CheckedChanged);
                        if (DX_CK_ColorToBlack)
                        {
                            StringBuilder url = new StringBuilder();
                            url.Length = 0;
                            url.Append("http://" + Pttp_IP_select + "/cgi-bin/camerasetting_cgi?action=set&ColorToBlack=Black&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword"));
                            SetIPCam_ColorAndBlack(url, 2000);
                            videoParam.CK_ColorToBlack.Checked = true;
                        }
                        else
                        {
                            StringBuilder url = new StringBuilder();
                            url.Length = 0;
                            url.Append("http://" + Pttp_IP_select + "/cgi-bin/camerasetting_cgi?action=set&ColorToBlack=Color&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword"));
                            SetIPCam_ColorAndBlack(url, 2000);
                            videoParam.CK_ColorToBlack.Checked = false;
                        }

                        videoParam.CK_ColorToBlack.CheckedChanged += new System.EventHandler(this.CK_ColorToBlack_CheckedChanged);
                    }
                    #endregion
                }
                // Reached after either branch finishes without an exception, whatever the helper
                // calls returned.
                return true;
            }
            catch (Exception ex)
            {
                // The fixed tag is logged first, then the full exception text including its stack
                // trace.
                writeLog("Error89");
                writeLog(ex.ToString());
                return false;
            }
        }
        #endregion






        //视频参数调整控件控制
        private void videoParam_btInputParm_Click(object sender, EventArgs e)
        {
            // Any exception during import ends the handler without a message or log entry.
            try
            {
                // Only .dat files are offered, starting on the desktop, and the file name is
                // cleared so no earlier choice is preselected. Cancelling the dialog ends the
                // handler with nothing changed.
                openFileDialog1.Filter = "*.dat|*.dat";
                openFileDialog1.FileName = "";
                openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                if (openFileDialog1.ShowDialog() != DialogResult.OK) return;
                // When reading fails, message 123 from MsgFromIni2 is shown and the method
                // returns. Neither the camera nor the device storage is touched in that case.
                bool read_result = Getdat_videoParm(openFileDialog1.FileName);
                if (!read_result)
                {
                    MsgFromIni2(123);
                    return;
                }
                // Setdat_videoParm returns false on an exception, but that result is not checked
                // here. SendToAPPReadVideoParm runs either way, after the settings have been
                // applied.
                Setdat_videoParm();//修改软件内参数
                                   //写入机内存储区域
                SendToAPPReadVideoParm();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Export only picks a .dat path on the desktop directory and hands it to SaveParamFile.
        /// Cancelling the dialog writes nothing.
        /// </summary>
        private void videoParam_btOutPutPam_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            sfd.Filter = "*.dat|*.dat";
            sfd.FilterIndex = 1;
            sfd.Title = "请选择要保存的参数文件（最多40个数值）";
            sfd.FileName = "";
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                SaveParamFile(sfd.FileName);
            }
        }
    }


}
