/*
 * Brings the video-parameter panel and the camera's properties back into line after a reset to
 * defaults. It also provides a helper that sets or clears a window's disabled style through Win32.
 * When selectedCam is set, each value comes either from one GetCameraParameter snapshot (IMX678
 * with a non-empty list) or from a per-value read, where a number is written to Aperture.Val and
 * the result is read back from Pan.Val or Tilt.Val. That path then writes the values to the INI.
 * Otherwise the wifi device is reset and read back with GetVideoParamsAll into form fields, which
 * feed the controls. Each control's change handler is detached before code sets its value and
 * reattached after, so refreshing the panel does not invoke those handlers.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using OpenCvSharp;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;
using System.Management;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Windows.Forms;

namespace Veltetec
{
    /// <summary>
    /// MainForm 主form
    /// </summary>
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// 恢复摄像机默认参数
        /// </summary>
        private void GuoZhan_btDefaultVideoParma_void()
        {
            // Waits before the first camera read; later Delay calls sit on both sides of each
            // Aperture.Val write in the per-value read path.
            Delay(200);
            // A non-null selectedCam takes the USB path that ends with the INI write; null takes
            // the wifi path in the else branch, which reads through mServerHandle and
            // mTeacherIPCam[0] instead.
            if (selectedCam != null)
            {
                // Reset to an empty list so that, for every type except IMX678, each later
                // PUcurCameraParameter?.Count > 0 test is false and the per-value reads run.
                PUcurCameraParameter = new List<int>();
                // For IMX174_1 the whole white-balance block is skipped, so its checkbox and three
                // sliders keep whatever they showed before.
                if (selectedCam.ExpType == DVS_MACHINE_TYPE.IMX174_1)
                {
                }
                else
                {
                    if (selectedCam.ExpType == DVS_MACHINE_TYPE.IMX678)
                    {
                        // One snapshot serves all later IMX678 branches, which index into it: 16
                        // white balance, 13 exposure, 12 brightness, 19 contrast, 20 hue, 21
                        // saturation, 22 sharpness, 23 gamma. If it returns null or an empty list,
                        // the null-conditional Count test fails and the per-value reads run as for
                        // other types.
                        PUcurCameraParameter = selectedCam.GetCameraParameter();
                    }
                    /// 白平衡初始化
                    this.videoParam.CkWb.CheckedChanged -= videoParam_CkWb_CheckedChanged;
                    int auto_wb = 0;
                    if (selectedCam.ExpType == DVS_MACHINE_TYPE.IMX678 && PUcurCameraParameter?.Count > 0)
                    {
                        auto_wb = PUcurCameraParameter[16];
                    }
                    else
                    {
                        // In both sources a value of 1 means auto white balance; any other value
                        // shows manual.
                        auto_wb = selectedCam.WhiteBalance.Flag;
                    }

                    if (auto_wb == 1)
                        this.videoParam.CkWb.Checked = true;
                    else
                        this.videoParam.CkWb.Checked = false;
                    // Because the handler is detached only around the Checked assignment, setting
                    // the checkbox above does not run videoParam_CkWb_CheckedChanged.
                    this.videoParam.CkWb.CheckedChanged += videoParam_CkWb_CheckedChanged;
                    // In auto mode the three sliders are disabled and parked at 128; only Value
                    // changes, so their Min and Max stay as they were.
                    if (auto_wb == 1)
                    {
                        this.videoParam.TeWBR.Enabled = false;
                        // Removing a new EventHandler built from the same instance method removes
                        // the existing subscription, since delegates compare equal by target and
                        // method; it matches the method-group form used elsewhere.
                        this.videoParam.TeWBR.TrackValueChaned -= new System.EventHandler(this.videoParam_TeWBR_IPCam_TrackValueChaned);
                        this.videoParam.TeWBR.Value = 128;
                        this.videoParam.TeWBR.TrackValueChaned += new System.EventHandler(this.videoParam_TeWBR_IPCam_TrackValueChaned);
                        this.videoParam.TeWBG.Enabled = false;
                        this.videoParam.TeWBG.TrackValueChaned -= new System.EventHandler(this.videoParam_TeWBG_IPCam_TrackValueChaned);
                        this.videoParam.TeWBG.Value = 128;
                        this.videoParam.TeWBG.TrackValueChaned += new System.EventHandler(this.videoParam_TeWBG_IPCam_TrackValueChaned);
                        this.videoParam.TeWBB.Enabled = false;
                        this.videoParam.TeWBB.TrackValueChaned -= new System.EventHandler(this.videoParam_TeWBB_IPCam_TrackValueChaned);
                        this.videoParam.TeWBB.Value = 128;
                        this.videoParam.TeWBB.TrackValueChaned += new System.EventHandler(this.videoParam_TeWBB_IPCam_TrackValueChaned);
                    }
                    else
                    {
                        // Manual mode: the R and B sliders get range and value from the camera,
                        // while the G slider is only re-enabled and keeps its current range and
                        // value.
                        this.videoParam.TeWBR.Enabled = this.videoParam.TeWBG.Enabled = this.videoParam.TeWBB.Enabled = true;
                        this.videoParam.TeWBR.TrackValueChaned -= videoParam_TeWBR_IPCam_TrackValueChaned;
                        this.videoParam.TeWBG.TrackValueChaned -= videoParam_TeWBG_IPCam_TrackValueChaned;
                        this.videoParam.TeWBB.TrackValueChaned -= videoParam_TeWBB_IPCam_TrackValueChaned;
                        // Each Aperture.Val write is followed by reads of Pan.Val and Tilt.Val for
                        // R and B together: the first pair sets Min, the second Max, the third
                        // Value. Keep each read after the write it follows, and keep Min and Max
                        // assigned before Value.
                        selectedCam.Aperture.Val = 368680;
                        this.videoParam.TeWBR.Min = selectedCam.Pan.Val;
                        this.videoParam.TeWBB.Min = selectedCam.Tilt.Val;
                        selectedCam.Aperture.Val = 409640;
                        this.videoParam.TeWBR.Max = selectedCam.Pan.Val;
                        this.videoParam.TeWBB.Max = selectedCam.Tilt.Val;
                        selectedCam.Aperture.Val = 327720;
                        this.videoParam.TeWBR.Value = selectedCam.Pan.Val;
                        this.videoParam.TeWBB.Value = selectedCam.Tilt.Val;
                        this.videoParam.TeWBR.TrackValueChaned += new System.EventHandler(this.videoParam_TeWBR_IPCam_TrackValueChaned);
                        this.videoParam.TeWBG.TrackValueChaned += new System.EventHandler(this.videoParam_TeWBG_IPCam_TrackValueChaned);
                        this.videoParam.TeWBB.TrackValueChaned += new System.EventHandler(this.videoParam_TeWBB_IPCam_TrackValueChaned);
                    }
                }



                /// 曝光初始化
                this.videoParam.CkExposure.CheckedChanged -= videoParam_CkExposure_CheckedChanged;
                // auto_explosure uses 1 for auto and anything else for manual; the IMX678 snapshot
                // stores the opposite sense at index 13, so 1 there maps to 2 and any other value
                // maps to 1.
                int auto_explosure = 1;
                if (selectedCam.ExpType == DVS_MACHINE_TYPE.IMX678 && PUcurCameraParameter?.Count > 0)
                {
                    if (PUcurCameraParameter[13] == 1)
                    {
                        //自动曝光不选中
                        auto_explosure = 2;
                    }
                    else
                    {
                        //自动曝光选中
                        auto_explosure = 1;
                    }
                }
                else
                {
                    // Non-IMX678 cameras, and IMX678 without a snapshot, use Exposure.Flag
                    // directly, where 1 is auto.
                    auto_explosure = selectedCam.Exposure.Flag;
                }

                if (auto_explosure == 1)
                    this.videoParam.CkExposure.Checked = true;
                else
                    this.videoParam.CkExposure.Checked = false;
                this.videoParam.CkExposure.CheckedChanged += videoParam_CkExposure_CheckedChanged;
                // Detached before the branch so both the fixed value and the camera-read value are
                // set without running the exposure slider handler.
                this.videoParam.TeExposure.TrackValueChaned -= new System.EventHandler(this.videoParam_TeExposure_TrackValueChaned);
                if (auto_explosure == 1)
                {
                    this.videoParam.TeExposure.Enabled = false;
                    // Auto exposure disables the slider and shows the fixed value 12 instead of
                    // reading the camera.
                    this.videoParam.TeExposure.Value = 12;
                }
                else
                {
                    this.videoParam.TeExposure.Enabled = true;
                    // Manual exposure reads its value through the same Aperture.Val then Pan.Val
                    // sequence.
                    selectedCam.Aperture.Val = 327760;
                    this.videoParam.TeExposure.Value = selectedCam.Pan.Val;
                }
                this.videoParam.TeExposure.TrackValueChaned += new System.EventHandler(this.videoParam_TeExposure_TrackValueChaned);



                // All six image sliders are detached together here and reattached together after
                // both the 1200 and non-1200 branches, so no assignment in between runs their
                // handlers.
                this.videoParam.TeBrightness.TrackValueChaned -= new System.EventHandler(this.videoParam_TeBrightness_TrackValueChaned);
                this.videoParam.TeContrast.TrackValueChaned -= new System.EventHandler(this.videoParam_TeContrast_TrackValueChaned);
                this.videoParam.TeSaturation.TrackValueChaned -= new System.EventHandler(this.videoParam_TeSaturation_TrackValueChaned);
                this.videoParam.TeSHARPNESS.TrackValueChaned -= new System.EventHandler(this.videoParam_TeSHARPNESS_TrackValueChaned);
                this.videoParam.TeGamma.TrackValueChaned -= new System.EventHandler(this.videoParam_TeGamma_TrackValueChaned);
                this.videoParam.teHUE.TrackValueChaned -= new System.EventHandler(this.videoParam_TeHUE_TrackValueChaned);
                // is_1200USBCamera cameras read each current value from the camera or the IMX678
                // snapshot; other USB cameras instead get fixed defaults chosen by their work
                // mode.
                if (is_1200USBCamera)
                {
                    if (selectedCam.ExpType == DVS_MACHINE_TYPE.IMX678 && PUcurCameraParameter?.Count > 0)
                    {
                        // The brightness slider shows a key computed by
                        // Glabal.GetBrightnessKeyForUsb from a gain value, here snapshot index 12,
                        // not the raw gain.
                        this.videoParam.TeBrightness.Value = Glabal.GetBrightnessKeyForUsb(selectedCam, PUcurCameraParameter[12]);
                    }
                    else
                    {
                        // The gain read back from Pan.Val is stored into Gain.Val first, then
                        // converted to the slider key from that property.
                        Delay(10);
                        selectedCam.Aperture.Val = 494140;
                        Delay(10);
                        selectedCam.Gain.Val = selectedCam.Pan.Val;
                        this.videoParam.TeBrightness.Value = Glabal.GetBrightnessKeyForUsb(selectedCam, selectedCam.Gain.Val);
                    }
                    

                    if (selectedCam.ExpType == DVS_MACHINE_TYPE.IMX678 && PUcurCameraParameter?.Count > 0)
                    {
                        int v = 0;
                        // Assignment is right-associative: the snapshot value is written to
                        // Contrast.Val, and the value of that assignment (the same number, not a
                        // re-read of the property) goes to v and then to the slider. The same
                        // chain form is used for every value below.
                        this.videoParam.TeContrast.Value = v = selectedCam.Contrast.Val = PUcurCameraParameter[19];
                    }
                    else
                    {
                        // Each per-value read repeats one sequence with its own Aperture.Val
                        // number and a Delay on each side of the write; keep that order when
                        // adding a value.
                        Delay(10);
                        selectedCam.Aperture.Val = 494090;
                        Delay(10);
                        int v = 0;
                        this.videoParam.TeContrast.Value = v = selectedCam.Contrast.Val = selectedCam.Pan.Val;
                    }
                    

                    // Hue and saturation are skipped for IMX174_1, leaving those two sliders as
                    // they were.
                    if (selectedCam.ExpType != DVS_MACHINE_TYPE.IMX174_1)
                    {
                        if (selectedCam.ExpType == DVS_MACHINE_TYPE.IMX678 && PUcurCameraParameter?.Count > 0)
                        {
                            int v = 0;
                            this.videoParam.teHUE.Value = v = selectedCam.Hue.Val = PUcurCameraParameter[20];
                        }
                        else
                        {
                            Delay(10);
                            selectedCam.Aperture.Val = 494100;
                            Delay(10);
                            int v = 0;
                            this.videoParam.teHUE.Value = v = selectedCam.Hue.Val = selectedCam.Pan.Val;
                        }


                        if (selectedCam.ExpType == DVS_MACHINE_TYPE.IMX678 && PUcurCameraParameter?.Count > 0)
                        {
                            int v = 0;
                            this.videoParam.TeSaturation.Value = v = selectedCam.Saturation.Val = PUcurCameraParameter[21];
                        }
                        else
                        {
                            Delay(10);
                            selectedCam.Aperture.Val = 494110;
                            Delay(10);
                            int v = 0;
                            this.videoParam.TeSaturation.Value = v = selectedCam.Saturation.Val = selectedCam.Pan.Val;
                        }
                    }

                    if (selectedCam.ExpType == DVS_MACHINE_TYPE.IMX678 && PUcurCameraParameter?.Count > 0)
                    {
                        int v = 0;
                        this.videoParam.TeSHARPNESS.Value = v = selectedCam.Sharpness.Val = PUcurCameraParameter[22];
                    }
                    else
                    {
                        Delay(10);
                        selectedCam.Aperture.Val = 494120;
                        Delay(10);
                        int v = 0;
                        this.videoParam.TeSHARPNESS.Value = v = selectedCam.Sharpness.Val = selectedCam.Pan.Val;
                    }


                    if (selectedCam.ExpType == DVS_MACHINE_TYPE.IMX678 && PUcurCameraParameter?.Count > 0)
                    {
                        int v = 0;
                        this.videoParam.TeGamma.Value = v = selectedCam.Gamma.Val = PUcurCameraParameter[23];
                    }
                    else
                    {
                        Delay(10);
                        selectedCam.Aperture.Val = 494130;
                        Delay(10);
                        int temp = selectedCam.Pan.Val;
                        // When the value read equals Gamma.Val, only the slider is updated and
                        // Gamma.Val is not assigned again; otherwise both are set. For example, a
                        // read of 100 with Gamma.Val already 100 leaves the camera property
                        // untouched.
                        if (temp == selectedCam.Gamma.Val)
                        {
                            this.videoParam.TeGamma.Value = temp;
                        }
                        else
                        {
                            int v = 0;
                            this.videoParam.TeGamma.Value = v = selectedCam.Gamma.Val = temp;
                        }
                    }
                    
                }
                else
                {
                    // The CkANTIFOG handler is not detached anywhere in this USB path, so clearing
                    // the box here runs any CheckedChanged subscriber; it is only cleared when it
                    // was checked.
                    if (this.videoParam.CkANTIFOG.Checked == true)
                    {
                        this.videoParam.CkANTIFOG.Checked = false;
                    }
                    // The work mode is read through the Aperture.Val then Pan.Val sequence and
                    // kept in the workmod_Val field.
                    selectedCam.Aperture.Val = 327770;
                    workmod_Val = selectedCam.Pan.Val;
                    // Modes 0, 1 and 2 each have their own six default constants, written to both
                    // the camera property and the slider; any other mode leaves all six untouched.
                    if (workmod_Val == 0)//工业
                    {
                        int v = 0;
                        this.videoParam.teHUE.Value = v = selectedCam.Hue.Val = G3_GongYe_Hue_DefalutVal;
                        this.videoParam.TeBrightness.Value = v = selectedCam.Gain.Val = G3_GongYe_Gain_DefalutVal;
                        this.videoParam.TeContrast.Value = v = selectedCam.Contrast.Val = G3_GongYe_Contrast_DefalutVal;
                        this.videoParam.TeSaturation.Value = v = selectedCam.Saturation.Val = G3_GongYe_Saturation_DefalutVal;
                        this.videoParam.TeSHARPNESS.Value = v = selectedCam.Sharpness.Val = G3_GongYe_Sharpness_DefalutVal;
                        this.videoParam.TeGamma.Value = v = selectedCam.Gamma.Val = G3_GongYe_Gamma_DefalutVal;
                    }
                    else if (workmod_Val == 1)//声物
                    {
                        int v = 0;
                        this.videoParam.teHUE.Value = v = selectedCam.Hue.Val = G3_ShenWu_Hue_DefalutVal;
                        this.videoParam.TeBrightness.Value = v = selectedCam.Gain.Val = G3_ShenWu_Gain_DefalutVal;
                        this.videoParam.TeContrast.Value = v = selectedCam.Contrast.Val = G3_ShenWu_Contrast_DefalutVal;
                        this.videoParam.TeSaturation.Value = v = selectedCam.Saturation.Val = G3_ShenWu_Saturation_DefalutVal;
                        this.videoParam.TeSHARPNESS.Value = v = selectedCam.Sharpness.Val = G3_ShenWu_Sharpness_DefalutVal;
                        this.videoParam.TeGamma.Value = v = selectedCam.Gamma.Val = G3_ShenWu_Gamma_DefalutVal;
                    }
                    else if (workmod_Val == 2)//夜景
                    {
                        int v = 0;
                        this.videoParam.teHUE.Value = v = selectedCam.Hue.Val = G3_ShenWu_2_Hue_DefalutVal;
                        this.videoParam.TeBrightness.Value = v = selectedCam.Gain.Val = G3_ShenWu_2_Gain_DefalutVal;
                        this.videoParam.TeContrast.Value = v = selectedCam.Contrast.Val = G3_ShenWu_2_Contrast_DefalutVal;
                        this.videoParam.TeSaturation.Value = v = selectedCam.Saturation.Val = G3_ShenWu_2_Saturation_DefalutVal;
                        this.videoParam.TeSHARPNESS.Value = v = selectedCam.Sharpness.Val = G3_ShenWu_2_Sharpness_DefalutVal;
                        this.videoParam.TeGamma.Value = v = selectedCam.Gamma.Val = G3_ShenWu_2_Gamma_DefalutVal;
                    }
                }

                this.videoParam.TeSHARPNESS.TrackValueChaned += new System.EventHandler(this.videoParam_TeSHARPNESS_TrackValueChaned);
                this.videoParam.TeSaturation.TrackValueChaned += new System.EventHandler(this.videoParam_TeSaturation_TrackValueChaned);
                this.videoParam.TeBrightness.TrackValueChaned += new System.EventHandler(this.videoParam_TeBrightness_TrackValueChaned);
                this.videoParam.TeContrast.TrackValueChaned += new System.EventHandler(this.videoParam_TeContrast_TrackValueChaned);
                this.videoParam.TeGamma.TrackValueChaned += new System.EventHandler(this.videoParam_TeGamma_TrackValueChaned);
                this.videoParam.teHUE.TrackValueChaned += new System.EventHandler(this.videoParam_TeHUE_TrackValueChaned);
                ///写入INI文件
                this.Write_UsbCameraAllParm_To_INI();
            }
            else
            {
                // The device is reset first and only then read back, so GetVideoParamsAll fills
                // the form fields (isAec, expValue, wbR and the rest) with post-reset values that
                // every control below is set from.
                ResetDefaultParametersForWifiDevice();
                // Connection details come from mTeacherIPCam[0], so this path needs at least one
                // entry in that array.
                GetVideoParamsAll(mServerHandle, ref this.isAec, ref this.expValue, ref this.wExpTimeMax, ref this.isAwb, ref this.wbR, ref this.wbG, ref this.wbB, ref this.BRIGHTNESS, ref this.MaxBrightness, ref this.HUE, ref this.CONTRAST, ref this.SHARPNESS, ref this.GAMMA, ref this.SATURATION, ref this.AUTOBLC, ref this.BLCLEVEL, ref this.ANTIFOG, ref this.AGCLEVEL
                ,ref G3MaxExpTime,ref ExpTimeS, ref this.GAIN, mTeacherIPCam[0].DirectConnect, mTeacherIPCam[0].Wan_CameraIP);

                /// 增益初始化
                this.videoParam.TeUVCGain.TrackValueChaned -= new System.EventHandler(this.videoParam_TeUVCGain_TrackValueChaned);
                // Min and Max are assigned before Value, the same order used for the R and B
                // sliders; GAIN comes from the GetVideoParamsAll call above.
                videoParam.TeUVCGain.Min = MinGain;
                videoParam.TeUVCGain.Max = MaxGain;
                this.videoParam.TeUVCGain.Value = (int)GAIN;
                this.videoParam.TeUVCGain.TrackValueChaned += new System.EventHandler(this.videoParam_TeUVCGain_TrackValueChaned);
                // TeBLCLEVEL and TeBacklightComp are both set from BLCLEVEL and share the
                // videoParam_TeBacklightComp_TrackValueChaned handler.
                this.videoParam.TeBLCLEVEL.TrackValueChaned -= videoParam_TeBacklightComp_TrackValueChaned;
                this.videoParam.TeBLCLEVEL.Value = (int)BLCLEVEL;
                this.videoParam.TeBLCLEVEL.TrackValueChaned += videoParam_TeBacklightComp_TrackValueChaned;
                //透雾
                this.videoParam.CkANTIFOG.CheckedChanged -= new System.EventHandler(this.videoParam_RdANTIFOG0_CheckedChanged);
                // 99 hides the anti-fog box; 0 unchecks it and any other value, 99 included,
                // checks it. For example, ANTIFOG = 99 gives a hidden but checked box.
                if (ANTIFOG == 99)
                    this.videoParam.CkANTIFOG.Visible = false;
                else
                    this.videoParam.CkANTIFOG.Visible = true;
                if (ANTIFOG == 0)
                {
                    this.videoParam.CkANTIFOG.Checked = false;
                }
                else
                {
                    this.videoParam.CkANTIFOG.Checked = true;
                }
                this.videoParam.CkANTIFOG.CheckedChanged += new System.EventHandler(this.videoParam_RdANTIFOG0_CheckedChanged);


                this.videoParam.CK_ColorToBlack.CheckedChanged -= CK_ColorToBlack_CheckedChanged;
                // The color-to-black state is fetched over HTTP only for types other than G34K,
                // USBCamer1200APP and USBCamer1200Network; for those three the checkbox keeps its
                // current state.
                if (Pttp_DVS_MACHINE_TYPE_select != DVS_MACHINE_TYPE.G34K && Pttp_DVS_MACHINE_TYPE_select != DVS_MACHINE_TYPE.USBCamer1200APP && Pttp_DVS_MACHINE_TYPE_select != DVS_MACHINE_TYPE.USBCamer1200Network)
                {
                    StringBuilder post_url = new StringBuilder();
                    StringBuilder ck_colorToblack = new StringBuilder();
                    post_url.Length = 0;
                    // The URL carries the camera user name and password from Login as query
                    // parameters. The reply is compared with "black" after ToLower, so any casing
                    // of black checks the box and any other reply, empty included, clears it.
                    post_url.Append("http://" + Pttp_IP_select + "/cgi-bin/camerasetting_cgi" + "?action=get&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword"));
                    GetIPCam_ColorAndBlack(post_url, 2000, ref ck_colorToblack);
                    if (ck_colorToblack.ToString().ToLower() == "black")
                        this.videoParam.CK_ColorToBlack.Checked = true;
                    else
                        this.videoParam.CK_ColorToBlack.Checked = false;
                }
                this.videoParam.CK_ColorToBlack.CheckedChanged += CK_ColorToBlack_CheckedChanged;
                /// 曝光初始化
                this.videoParam.CkExposure.CheckedChanged -= videoParam_CkExposure_CheckedChanged;
                // In this path isAec == 0 means auto exposure, the opposite of the USB Flag of 1.
                // Auto disables the exposure and gain sliders and enables brightness; manual does
                // the reverse.
                if (this.isAec == 0)
                {
                    this.videoParam.CkExposure.Checked = true;
                    this.videoParam.TeExposure.Enabled = this.videoParam.TeUVCGain.Enabled = false;
                    this.videoParam.TeBrightness.Enabled = true;
                }
                else
                {
                    this.videoParam.CkExposure.Checked = false;
                    this.videoParam.TeExposure.Enabled = this.videoParam.TeUVCGain.Enabled = true;
                    this.videoParam.TeBrightness.Enabled = false;
                }
                this.videoParam.CkExposure.CheckedChanged += videoParam_CkExposure_CheckedChanged;
                this.videoParam.TeExposure.TrackValueChaned -= new System.EventHandler(this.videoParam_TeExposure_TrackValueChaned);
                // The exposure value is shown in both modes; only the Enabled state set above
                // differs.
                videoParam.TeExposure.Value = (int)expValue;
                this.videoParam.TeExposure.TrackValueChaned += new System.EventHandler(this.videoParam_TeExposure_TrackValueChaned);
                /// 白平衡初始化
                this.videoParam.CkWb.CheckedChanged -= videoParam_CkWb_CheckedChanged;
                // isAwb == 0 also means auto here, and then all three balance sliders are
                // disabled.
                if (this.isAwb == 0)
                {
                    this.videoParam.CkWb.Checked = true;
                    this.videoParam.TeWBR.Enabled = this.videoParam.TeWBG.Enabled = this.videoParam.TeWBB.Enabled = false;
                }
                else
                {
                    this.videoParam.CkWb.Checked = false;
                    this.videoParam.TeWBR.Enabled = this.videoParam.TeWBG.Enabled = this.videoParam.TeWBB.Enabled = true;
                }
                this.videoParam.CkWb.CheckedChanged += videoParam_CkWb_CheckedChanged;
                this.videoParam.TeWBR.TrackValueChaned -= new System.EventHandler(this.videoParam_TeWBR_IPCam_TrackValueChaned);
                // Device white-balance values pass through mAWBUshortToInt before they are shown.
                int R_Val = mAWBUshortToInt(wbR);
                this.videoParam.TeWBR.Value = R_Val;
                this.videoParam.TeWBR.TrackValueChaned += new System.EventHandler(this.videoParam_TeWBR_IPCam_TrackValueChaned);
                this.videoParam.TeWBR.Refresh();
                // The G label and slider are hidden in this path, yet G1_Val is still written to
                // the hidden slider.
                this.videoParam.LbG.Visible = this.videoParam.TeWBG.Visible = false;
                this.videoParam.TeWBG.TrackValueChaned -= new System.EventHandler(this.videoParam_TeWBG_IPCam_TrackValueChaned);
                int G1_Val = mAWBUshortToInt(wbG);
                this.videoParam.TeWBG.Value = G1_Val;
                this.videoParam.TeWBG.TrackValueChaned += new System.EventHandler(this.videoParam_TeWBG_IPCam_TrackValueChaned);
                this.videoParam.TeWBB.TrackValueChaned -= new System.EventHandler(this.videoParam_TeWBB_IPCam_TrackValueChaned);
                int B_Val = mAWBUshortToInt(wbB);
                this.videoParam.TeWBB.Value = B_Val;
                this.videoParam.TeWBB.TrackValueChaned += new System.EventHandler(this.videoParam_TeWBB_IPCam_TrackValueChaned);

                this.videoParam.TeBrightness.TrackValueChaned -= new System.EventHandler(this.videoParam_TeBrightness_TrackValueChaned);

                // Max is set before Value, and the key comes from Glabal.GetBrightnessKeyForWifi
                // using the player of the selected window together with BRIGHTNESS and
                // MaxBrightness.
                this.videoParam.TeBrightness.Max = MaxBrightness;
                this.videoParam.TeBrightness.Value = Glabal.GetBrightnessKeyForWifi(hw_Players[wnds.SelectedWindowIndex], this.BRIGHTNESS, this.MaxBrightness);
                this.videoParam.TeBrightness.TrackValueChaned += new System.EventHandler(this.videoParam_TeBrightness_TrackValueChaned);

                /// 对比度初始化
                this.videoParam.TeContrast.TrackValueChaned -= new System.EventHandler(this.videoParam_TeContrast_TrackValueChaned);
                // Contrast, saturation, sharpness, gamma and hue are each shown as the device
                // value cast to int, with the handler detached around the assignment.
                this.videoParam.TeContrast.Value = (int)CONTRAST; ;
                this.videoParam.TeContrast.TrackValueChaned += new System.EventHandler(this.videoParam_TeContrast_TrackValueChaned);

                /// 饱和度初始化
                this.videoParam.TeSaturation.TrackValueChaned -= new System.EventHandler(this.videoParam_TeSaturation_TrackValueChaned);
                this.videoParam.TeSaturation.Value = (int)SATURATION;
                this.videoParam.TeSaturation.TrackValueChaned += new System.EventHandler(this.videoParam_TeSaturation_TrackValueChaned);

                /// 锐度初始化
                this.videoParam.TeSHARPNESS.TrackValueChaned -= new System.EventHandler(this.videoParam_TeSHARPNESS_TrackValueChaned);
                this.videoParam.TeSHARPNESS.Value = (int)SHARPNESS;
                this.videoParam.TeSHARPNESS.TrackValueChaned += new System.EventHandler(this.videoParam_TeSHARPNESS_TrackValueChaned);

                /// 伽马初始化
                this.videoParam.TeGamma.TrackValueChaned -= new System.EventHandler(this.videoParam_TeGamma_TrackValueChaned);
                this.videoParam.TeGamma.Value = (int)GAMMA;
                this.videoParam.TeGamma.TrackValueChaned += new System.EventHandler(this.videoParam_TeGamma_TrackValueChaned);
                /// 色调初始化
                this.videoParam.teHUE.TrackValueChaned -= new System.EventHandler(this.videoParam_TeHUE_TrackValueChaned);
                this.videoParam.teHUE.Value = (int)HUE;
                this.videoParam.teHUE.TrackValueChaned += new System.EventHandler(this.videoParam_TeHUE_TrackValueChaned);
                //背光补偿
                this.videoParam.TeBacklightComp.TrackValueChaned -= videoParam_TeBacklightComp_TrackValueChaned;
                this.videoParam.TeBacklightComp.Value = (int)BLCLEVEL;
                this.videoParam.TeBacklightComp.TrackValueChaned += videoParam_TeBacklightComp_TrackValueChaned;

            }
        }

        /// <summary>
        /// Sets or clears only the WS_DISABLED bit of the control's native window style through
        /// GetWindowLong and SetWindowLong, keeping every other bit as read. It works on the native
        /// window rather than through Control.Enabled, and reading c.Handle creates the handle if
        /// the control has none yet.
        /// </summary>
        public static void SetControlEnabled(Control c, bool enabled)
        {
            if (enabled)
            {
                // ANDing with the complement of WS_DISABLED clears that one bit, so on a window
                // that is already enabled the style is written back unchanged.
                SetWindowLong(c.Handle, MainForm.GWL_STYLE, ~MainForm.WS_DISABLED & (int)MainForm.GetWindowLong(c.Handle, MainForm.GWL_STYLE));
            }
            else
            {
                // Disabling sets the WS_DISABLED bit and keeps all other style bits, so calling it
                // on a window that is already disabled leaves the style
                // unchanged.
                SetWindowLong(c.Handle, MainForm.GWL_STYLE, MainForm.WS_DISABLED | (int)MainForm.GetWindowLong(c.Handle, MainForm.GWL_STYLE));
            }
        }
    }
}
