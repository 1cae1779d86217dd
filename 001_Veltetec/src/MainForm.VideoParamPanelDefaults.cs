/*
 * Restores the selected camera's video settings to defaults and copies the resulting values into
 * the videoParam panel's controls. The click handler first checks the setting returned by
 * MsgFromIni2(111), then calls the worker method. The worker takes one of three paths. An IMX678
 * camera has the PUcurCameraParameter array applied to it. Other USB cameras have their values
 * read from the device, or set from fixed per-work-mode constants, and are then saved to the INI.
 * When no camera is selected, the network device is reset and its values are read back with
 * GetVideoParamsAll. Most control writes are wrapped so the control's change handler is detached
 * first and reattached after, so filling the panel does not push the same values straight back to
 * the device. SetVideoParamsANTIFOG sends the anti-fog value over HTTP and retries once.
 */
using static csPublish.HHSDK;
using Microsoft.Win32;
using NPOI.HSSF.Util;
using NPOI.XSSF.UserModel;
using Veltetec.oComponent;
using System;
using System.Data.SqlTypes;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using ThoughtWorks.QRCode.Codec;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm
    {


        /// <summary>
        /// Resets the current camera to defaults and refreshes every slider and checkbox on the
        /// videoParam panel from the values the camera or device reports afterwards.
        /// </summary>
        private void videoParam_btDefaultVideoParma_void()
        {

            // The camera is captured before the Delay below, so the null check and the USB path
            // work on the camera that was selected when the method started.
            oUvc mSelectedCam = selectedCam;
            // The wait depends on hudong_mode: 20 when it is 0, and 200 for any other value.
            if (hudong_mode == 0)
                Delay(20);
            else
                Delay(200);
            if (mSelectedCam != null)
            {
                bool bTime = false;
                // The panel is disabled and the overlay is docked over it to block input while
                // defaults are applied. The IMX678 branch undoes this at its end, and the other
                // USB cameras undo it near the bottom of the USB path.
                videoParam.Enabled = false;
                videoParam.transparentPanel1.BringToFront();
                videoParam.transparentPanel1.Dock = DockStyle.Fill;
                videoParam.transparentPanel1.Visible = true;
                // For IMX678 the stored parameter array is applied, and the controls are then
                // filled from fixed indices: 12 brightness source, 13 exposure mode, 15 exposure,
                // 16 white-balance flag, and 19 to 23 contrast, hue, saturation, sharpness and
                // gamma.
                if (mSelectedCam.ExpType == DVS_MACHINE_TYPE.IMX678)
                {
                    mSelectedCam.SetCameraParameter(PUcurCameraParameter, true);
                    videoParam.Enabled = true;
                    videoParam.transparentPanel1.Visible = false;

                    // StopSyncDevice is raised before the control writes in this branch and
                    // lowered after them. Unlike the other paths, this branch does not detach any
                    // change handlers.
                    selectedCam.StopSyncDevice = true;
                    // Example: if index 13 holds 8, isAuto is true. CkExposure is checked, the
                    // brightness slider is enabled, and the exposure and gain sliders are
                    // disabled. Any other value reverses those states.
                    bool isAuto = PUcurCameraParameter[13] == 8;
                    // GetBrightnessKeyForUsb converts the raw value at index 12 into the value the
                    // brightness slider shows.
                    videoParam.TeBrightness.Value = Glabal.GetBrightnessKeyForUsb(mSelectedCam, PUcurCameraParameter[12]);
                    videoParam.TeBrightness.Enabled = isAuto;

                    videoParam.CkExposure.Checked = isAuto;
                    videoParam.TeExposure.Value = PUcurCameraParameter[15];
                    videoParam.TeExposure.Enabled = isAuto ? false : true;

                    videoParam.TeUVCGain.Enabled = isAuto ? false : true;
                    // Index 16 equal to 1 checks CkWb. The red and blue sliders are then set to
                    // 128 whatever the array holds, and they are enabled only when the box ends up
                    // unchecked.
                    bool isCktrueuv = PUcurCameraParameter[16] == 1;
                    videoParam.CkWb.Checked = isCktrueuv;
                    videoParam.TeWBR.Value = 128;
                    videoParam.TeWBR.Enabled = !isCktrueuv;
                    videoParam.TeWBB.Value = 128;
                    videoParam.TeWBB.Enabled = !isCktrueuv;
                    videoParam.TeContrast.Value = PUcurCameraParameter[19];
                    videoParam.teHUE.Value = PUcurCameraParameter[20];
                    videoParam.TeSaturation.Value = PUcurCameraParameter[21];
                    videoParam.TeSHARPNESS.Value = PUcurCameraParameter[22];
                    videoParam.TeGamma.Value = PUcurCameraParameter[23];


                    selectedCam.StopSyncDevice = false;
                }
                else
                {
                    int dwOption = 0;
                    int dwFlags = 1;
                    // USB cameras that take this branch have their defaults read back from the
                    // device; those that do not take it fall into the fixed-value path further
                    // down.
                    if (is_1200USBCamera)
                    {
                        // An IMX174_1 camera skips the white-balance default step completely; only
                        // the exposure and picture steps below run for it.
                        if (mSelectedCam.ExpType == DVS_MACHINE_TYPE.IMX174_1)
                        {

                        }
                        else
                        {
                            dwFlags = mSelectedCam.Exposure.Flag;
                            int valB = 0;
                            int valA = 0;
                            int OuPut2postion = 0, OuPut2postion2 = 0;
                            // Reads the device's standard default for property 7 into valB and
                            // valA. Any valA other than 2 makes bTime true.
                            oDshowEx.GetDeviceStandardDefaultPropty(mSelectedCam.DevPtr, 0, 7, ref OuPut2postion2, ref OuPut2postion, ref valB, ref valA, String.Empty);
                            bTime = valA != 2;
                            // The CkWb handler is detached around the Checked write so that only
                            // this code, not the handler, talks to the device here.
                            videoParam.CkWb.CheckedChanged -= videoParam_CkWb_CheckedChanged;
                            // Writes valB back with mode 1 when bTime is true, and 2 otherwise.
                            // Example: if valA is 2, bTime is false, mode 2 is written, CkWb is
                            // unchecked, and the red and blue sliders are enabled and loaded with
                            // device defaults.
                            oDshowEx.SetDeviceStandardProperty(mSelectedCam.DevPtr, 0, 7, valB, bTime ? 1 : 2, String.Empty);
                            videoParam.CkWb.Checked = bTime;
                            videoParam.CkWb.CheckedChanged += videoParam_CkWb_CheckedChanged;

                            videoParam.TeWBR.TrackValueChaned -= videoParam_TeWBR_IPCam_TrackValueChaned;
                            if (!bTime)
                            {
                                // For channel 108, the "defaultval" entry is copied into "val" and
                                // shown on the red slider. This runs only when bTime is false.
                                int tmpR = mSelectedCam.GetComData(0, 108, "defaultval");
                                mSelectedCam.SetComData(0, 108, tmpR, "val");
                                videoParam.TeWBR.Value = tmpR;
                            }
                            videoParam.TeWBR.TrackValueChaned += videoParam_TeWBR_IPCam_TrackValueChaned;
                            videoParam.TeWBR.Enabled = !bTime;
                            videoParam.TeWBB.TrackValueChaned -= videoParam_TeWBB_IPCam_TrackValueChaned;

                            if (!bTime)
                            {

                                // This is the same default-to-current copy as the red channel
                                // above, using channel 110 for the blue slider.
                                int tmpB = mSelectedCam.GetComData(0, 110, "defaultval");
                                mSelectedCam.SetComData(0, 110, tmpB, "val");
                                videoParam.TeWBB.Value = tmpB;
                            }
                            videoParam.TeWBB.TrackValueChaned += videoParam_TeWBB_IPCam_TrackValueChaned;
                            videoParam.TeWBB.Enabled = !bTime;

                        }

                        int outPos = 0, outPor = 0;
                        // Reads standard property 4 of group 1. Any outPor other than 1 checks
                        // CkExposure; this happens before the exposure handler is detached below.
                        oDshowEx.GetDeviceStandardProperty(mSelectedCam.DevPtr, 1, 4, ref outPos, ref outPor, "");
                        if (outPor != 1)
                        {
                            videoParam.CkExposure.Checked = true;
                        }

                        // If the camera object's exposure flag is not 1, it is set to 1,
                        // brightness is enabled and gain is disabled. The checks below then read
                        // the flag back from the camera object.
                        if (mSelectedCam.Exposure.Flag != 1)
                        {
                            mSelectedCam.Exposure.Flag = 1;
                            videoParam.TeBrightness.Enabled = true;
                            videoParam.TeUVCGain.Enabled = false;
                        }
                        if (mSelectedCam.Exposure.Flag == 1)
                            videoParam.CkExposure.Checked = true;
                        else
                            videoParam.CkExposure.Checked = false;
                        // Removing the handler before adding it leaves it attached once, whether
                        // or not it was attached before.
                        videoParam.CkExposure.CheckedChanged -= videoParam_CkExposure_CheckedChanged;
                        videoParam.CkExposure.CheckedChanged += videoParam_CkExposure_CheckedChanged;

                        videoParam.TeExposure.TrackValueChaned -= videoParam_TeExposure_TrackValueChaned;
                        // When the flag is 1, the exposure slider is disabled and shows 12.
                        // Otherwise, the code 327760 is written to Aperture.Val and Pan.Val is
                        // read as the exposure value.
                        if (mSelectedCam.Exposure.Flag == 1)
                        {
                            videoParam.TeExposure.Enabled = false;
                            videoParam.TeExposure.Value = 12;
                        }
                        else
                        {
                            videoParam.TeExposure.Enabled = true;
                            mSelectedCam.Aperture.Val = 327760;
                            videoParam.TeExposure.Value = mSelectedCam.Pan.Val;
                        }
                        videoParam.TeExposure.TrackValueChaned += videoParam_TeExposure_TrackValueChaned;
                    }
                    else
                    {
                        // For USB cameras outside the branch above, the white-balance flag is
                        // forced to 1 with the CkWb handler detached, and the checkbox is then set
                        // from the flag read back.
                        writeLog("test111-回复参数设置白平衡开始");
                        videoParam.CkWb.CheckedChanged -= videoParam_CkWb_CheckedChanged;
                        videoParam.CkWb.Checked = true;
                        mSelectedCam.WhiteBalance.Flag = 1;
                        if (mSelectedCam.WhiteBalance.Flag == 1)
                            videoParam.CkWb.Checked = true;
                        else
                            videoParam.CkWb.Checked = false;
                        videoParam.CkWb.CheckedChanged += videoParam_CkWb_CheckedChanged;
                        writeLog("test111-回复参数设置白平衡结束");


                        writeLog("test111-回复参数设置白平衡值开始");
                        // When the white-balance flag is 1, all three channel sliders are disabled
                        // and reset to 128 with their handlers detached.
                        if (mSelectedCam.WhiteBalance.Flag == 1)
                        {
                            videoParam.TeWBR.Enabled = false;
                            videoParam.TeWBR.TrackValueChaned -= videoParam_TeWBR_IPCam_TrackValueChaned;
                            videoParam.TeWBR.Value = 128;
                            videoParam.TeWBR.TrackValueChaned += videoParam_TeWBR_IPCam_TrackValueChaned;
                            videoParam.TeWBG.Enabled = false;
                            videoParam.TeWBG.TrackValueChaned -= videoParam_TeWBG_IPCam_TrackValueChaned;
                            videoParam.TeWBG.Value = 128;
                            videoParam.TeWBG.TrackValueChaned += videoParam_TeWBG_IPCam_TrackValueChaned;
                            videoParam.TeWBB.Enabled = false;
                            videoParam.TeWBB.TrackValueChaned -= videoParam_TeWBB_IPCam_TrackValueChaned;
                            videoParam.TeWBB.Value = 128;
                            videoParam.TeWBB.TrackValueChaned += videoParam_TeWBB_IPCam_TrackValueChaned;

                        }
                        else
                        {
                            videoParam.TeWBR.Enabled = videoParam.TeWBG.Enabled = videoParam.TeWBB.Enabled = true;
                            videoParam.TeWBR.TrackValueChaned -= videoParam_TeWBR_IPCam_TrackValueChaned;
                            videoParam.TeWBG.TrackValueChaned -= videoParam_TeWBG_IPCam_TrackValueChaned;
                            videoParam.TeWBB.TrackValueChaned -= videoParam_TeWBB_IPCam_TrackValueChaned;
                            // Each write to Aperture.Val changes what Pan.Val and Tilt.Val return
                            // next. The order must therefore stay as it is: 368680 gives the red
                            // and blue minimums, 409640 the maximums, and 327720 the current
                            // values.
                            mSelectedCam.Aperture.Val = 368680;
                            videoParam.TeWBR.Min = mSelectedCam.Pan.Val;
                            videoParam.TeWBB.Min = mSelectedCam.Tilt.Val;
                            mSelectedCam.Aperture.Val = 409640;
                            videoParam.TeWBR.Max = mSelectedCam.Pan.Val;
                            videoParam.TeWBB.Max = mSelectedCam.Tilt.Val;
                            mSelectedCam.Aperture.Val = 327720;
                            videoParam.TeWBR.Value = mSelectedCam.Pan.Val;
                            videoParam.TeWBB.Value = mSelectedCam.Tilt.Val;


                            videoParam.TeWBR.TrackValueChaned += videoParam_TeWBR_IPCam_TrackValueChaned;
                            videoParam.TeWBG.TrackValueChaned += videoParam_TeWBG_IPCam_TrackValueChaned;
                            videoParam.TeWBB.TrackValueChaned += videoParam_TeWBB_IPCam_TrackValueChaned;
                        }

                        writeLog("test111-回复参数设置白平衡值结束");

                        writeLog("test111-回复参数设置曝光开始");
                        // Within the detached section, CkExposure simply mirrors the exposure
                        // flag.
                        videoParam.CkExposure.CheckedChanged -= videoParam_CkExposure_CheckedChanged;

                        videoParam.CkExposure.Checked = false;
                        if (mSelectedCam.Exposure.Flag == 1)
                            videoParam.CkExposure.Checked = true;
                        else
                            videoParam.CkExposure.Checked = false;
                        videoParam.CkExposure.CheckedChanged += videoParam_CkExposure_CheckedChanged;
                        // Because the handler is reattached first, this write raises
                        // CheckedChanged only when the box was left unchecked by the lines above.
                        videoParam.CkExposure.Checked = true;
                        writeLog("test111-回复参数设置曝光结束");
                        writeLog("test111-回复参数设置曝值光开始");

                        videoParam.TeExposure.TrackValueChaned -= videoParam_TeExposure_TrackValueChaned;
                        if (mSelectedCam.Exposure.Flag == 1)
                        {
                            videoParam.TeExposure.Enabled = false;
                            videoParam.TeExposure.Value = 12;
                        }
                        else
                        {
                            videoParam.TeExposure.Enabled = true;
                            // This is the same code-then-read pattern as the exposure branch
                            // above: write 327760, then read the exposure value from Pan.Val.
                            mSelectedCam.Aperture.Val = 327760;
                            videoParam.TeExposure.Value = mSelectedCam.Pan.Val;
                        }
                        videoParam.TeExposure.TrackValueChaned += videoParam_TeExposure_TrackValueChaned;
                        writeLog("test111-回复参数设置曝值光结束");

                    }

                    writeLog("test111-回复参数设置其它参数开始");
                    // The six picture-slider handlers are detached before either USB branch writes
                    // values, and they are reattached together after both branches.
                    videoParam.TeBrightness.TrackValueChaned -= videoParam_TeBrightness_TrackValueChaned;
                    videoParam.TeContrast.TrackValueChaned -= videoParam_TeContrast_TrackValueChaned;
                    videoParam.TeSaturation.TrackValueChaned -= videoParam_TeSaturation_TrackValueChaned;
                    videoParam.TeSHARPNESS.TrackValueChaned -= videoParam_TeSHARPNESS_TrackValueChaned;
                    videoParam.TeGamma.TrackValueChaned -= videoParam_TeGamma_TrackValueChaned;
                    videoParam.teHUE.TrackValueChaned -= videoParam_TeHUE_TrackValueChaned;
                    if (is_1200USBCamera)
                    {
                        // Each step writes a code to Aperture.Val and then reads Pan.Val, with
                        // Delay(MAX_PULL_ADDR_NUM) around the steps so that each read follows its
                        // own write.
                        Delay(MAX_PULL_ADDR_NUM);
                        mSelectedCam.Aperture.Val = 453170;
                        Delay(MAX_PULL_ADDR_NUM);
                        int iGainVal = mSelectedCam.Pan.Val;
                        Delay(MAX_PULL_ADDR_NUM);
                        mSelectedCam.Aperture.Val = 453170;
                        iGainVal = mSelectedCam.Pan.Val;
                        Delay(MAX_PULL_ADDR_NUM);
                        // With code 494140 the value read is stored as the camera's gain, then
                        // shown on the brightness slider after conversion by
                        // GetBrightnessKeyForUsb.
                        mSelectedCam.Aperture.Val = 494140;
                        Delay(MAX_PULL_ADDR_NUM);
                        mSelectedCam.Gain.Val = mSelectedCam.Pan.Val;
                        int tmpGain = Glabal.GetBrightnessKeyForUsb(mSelectedCam, mSelectedCam.Gain.Val);
                        videoParam.TeBrightness.Value = tmpGain;
                        videoParam.TeBrightness.Refresh();

                        Delay(MAX_PULL_ADDR_NUM);
                        // Code 494090 gives contrast. The value read is written to both the camera
                        // object and the slider in one chained assignment.
                        mSelectedCam.Aperture.Val = 494090;
                        Delay(MAX_PULL_ADDR_NUM);
                        videoParam.TeContrast.Value = mSelectedCam.Contrast.Val = mSelectedCam.Pan.Val;

                        // An IMX174_1 camera skips the hue step (494100) and the saturation step
                        // (494110); its sliders keep their previous values.
                        if (mSelectedCam.ExpType == DVS_MACHINE_TYPE.IMX174_1)
                        {

                        }
                        else
                        {
                            Delay(MAX_PULL_ADDR_NUM);
                            mSelectedCam.Aperture.Val = 494100;
                            Delay(MAX_PULL_ADDR_NUM);
                            videoParam.teHUE.Value = mSelectedCam.Hue.Val = mSelectedCam.Pan.Val;
                            Delay(MAX_PULL_ADDR_NUM);
                            mSelectedCam.Aperture.Val = 494110;
                            Delay(MAX_PULL_ADDR_NUM);
                            videoParam.TeSaturation.Value = mSelectedCam.Saturation.Val = mSelectedCam.Pan.Val;
                        }

                        Delay(MAX_PULL_ADDR_NUM);
                        // Code 494120 gives sharpness, and 494130 gives gamma.
                        mSelectedCam.Aperture.Val = 494120;
                        Delay(MAX_PULL_ADDR_NUM);
                        videoParam.TeSHARPNESS.Value = mSelectedCam.Sharpness.Val = mSelectedCam.Pan.Val;
                        Delay(MAX_PULL_ADDR_NUM);
                        mSelectedCam.Aperture.Val = 494130;
                        Delay(MAX_PULL_ADDR_NUM);
                        int tmpGamma = mSelectedCam.Pan.Val;
                        // The camera's gamma is written only when the value read differs from it.
                        // The slider is updated in either case.
                        if (tmpGamma != mSelectedCam.Gamma.Val)
                            mSelectedCam.Gamma.Val = tmpGamma;
                        videoParam.TeGamma.Value = tmpGamma;
                        // The overlay is hidden here and again after the handlers are reattached;
                        // both sets of lines have the same effect.
                        videoParam.transparentPanel1.Visible = false;
                        videoParam.transparentPanel1.Dock = DockStyle.None;
                        videoParam.transparentPanel1.SendToBack();
                        videoParam.Enabled = true;
                    }
                    else
                    {
                        // Anti-fog is cleared before the defaults are applied. Its handler stays
                        // attached, so unchecking the box raises CheckedChanged.
                        if (videoParam.CkANTIFOG.Checked)
                        {
                            videoParam.CkANTIFOG.Checked = false;
                        }
                        // Code 327770 makes Pan.Val return the work mode, which is stored in the
                        // shared workmod_Val field. Modes 0, 1 and 2 each select a set of
                        // constants; any other mode leaves the sliders and the camera as they
                        // were.
                        mSelectedCam.Aperture.Val = 327770;
                        workmod_Val = mSelectedCam.Pan.Val;
                        if (workmod_Val == 0)
                        {
                            // Each chained assignment sets the camera property and the slider to
                            // the same constant.
                            videoParam.teHUE.Value = mSelectedCam.Hue.Val = G3_GongYe_Hue_DefalutVal;
                            videoParam.TeBrightness.Value = mSelectedCam.Gain.Val = G3_GongYe_Gain_DefalutVal;

                            videoParam.TeContrast.Value = mSelectedCam.Contrast.Val = G3_GongYe_Contrast_DefalutVal;
                            videoParam.TeSaturation.Value = mSelectedCam.Saturation.Val = G3_GongYe_Saturation_DefalutVal;
                            videoParam.TeSHARPNESS.Value = mSelectedCam.Sharpness.Val = G3_GongYe_Sharpness_DefalutVal;
                            videoParam.TeGamma.Value = mSelectedCam.Gamma.Val = G3_GongYe_Gamma_DefalutVal;
                        }
                        else if (workmod_Val == 1)
                        {
                            videoParam.teHUE.Value = mSelectedCam.Hue.Val = G3_ShenWu_Hue_DefalutVal;
                            videoParam.TeBrightness.Value = mSelectedCam.Gain.Val = G3_ShenWu_Gain_DefalutVal;

                            videoParam.TeContrast.Value = mSelectedCam.Contrast.Val = G3_ShenWu_Contrast_DefalutVal;
                            videoParam.TeSaturation.Value = mSelectedCam.Saturation.Val = G3_ShenWu_Saturation_DefalutVal;
                            videoParam.TeSHARPNESS.Value = mSelectedCam.Sharpness.Val = G3_ShenWu_Sharpness_DefalutVal;
                            videoParam.TeGamma.Value = mSelectedCam.Gamma.Val = G3_ShenWu_Gamma_DefalutVal;
                        }
                        else if (workmod_Val == 2)
                        {
                            videoParam.teHUE.Value = mSelectedCam.Hue.Val = G3_ShenWu_2_Hue_DefalutVal;
                            videoParam.TeBrightness.Value = mSelectedCam.Gain.Val = G3_ShenWu_2_Gain_DefalutVal;

                            videoParam.TeContrast.Value = mSelectedCam.Contrast.Val = G3_ShenWu_2_Contrast_DefalutVal;
                            videoParam.TeSaturation.Value = mSelectedCam.Saturation.Val = G3_ShenWu_2_Saturation_DefalutVal;
                            videoParam.TeSHARPNESS.Value = mSelectedCam.Sharpness.Val = G3_ShenWu_2_Sharpness_DefalutVal;
                            videoParam.TeGamma.Value = mSelectedCam.Gamma.Val = G3_ShenWu_2_Gamma_DefalutVal;
                        }
                    }
                    videoParam.TeSHARPNESS.TrackValueChaned += videoParam_TeSHARPNESS_TrackValueChaned;
                    videoParam.TeSaturation.TrackValueChaned += videoParam_TeSaturation_TrackValueChaned;

                    videoParam.TeBrightness.TrackValueChaned += videoParam_TeBrightness_TrackValueChaned;
                    videoParam.TeContrast.TrackValueChaned += videoParam_TeContrast_TrackValueChaned;
                    videoParam.TeGamma.TrackValueChaned += videoParam_TeGamma_TrackValueChaned;
                    videoParam.teHUE.TrackValueChaned += videoParam_TeHUE_TrackValueChaned;
                    writeLog("test111-回复参数设置其它参数结束");
                    // The values are saved to the INI only after every slider has been updated;
                    // this path is not used for IMX678 cameras.
                    Write_UsbCameraAllParm_To_INI();
                    videoParam.transparentPanel1.Visible = false;
                    videoParam.transparentPanel1.Dock = DockStyle.None;
                    videoParam.transparentPanel1.SendToBack();
                    videoParam.Enabled = true;

                }
            }
            else //wifi设备
            {
                // With no USB camera selected, the network device is reset, and GetVideoParamsAll
                // then fills the shared fields through ref parameters, using the connection
                // details of the first entry in mTeacherIPCam.
                ResetDefaultParametersForWifiDevice();
                GetVideoParamsAll(mServerHandle, ref isAec, ref expValue, ref wExpTimeMax, ref isAwb, ref wbR, ref wbG, ref wbB, ref BRIGHTNESS, ref MaxBrightness, ref HUE, ref CONTRAST, ref SHARPNESS, ref GAMMA, ref SATURATION, ref AUTOBLC, ref BLCLEVEL, ref ANTIFOG, ref AGCLEVEL, ref G3MaxExpTime, ref ExpTimeS, ref GAIN, mTeacherIPCam[0].DirectConnect, mTeacherIPCam[0].Wan_CameraIP);
                videoParam.TeUVCGain.TrackValueChaned -= videoParam_TeUVCGain_TrackValueChaned;
                // The gain range is set before the value, so the value is placed within the
                // device's reported limits.
                videoParam.TeUVCGain.Min = MinGain;
                videoParam.TeUVCGain.Max = MaxGain;
                videoParam.TeUVCGain.Value = (int)GAIN;
                videoParam.TeUVCGain.TrackValueChaned += videoParam_TeUVCGain_TrackValueChaned;

                videoParam.TeBLCLEVEL.TrackValueChaned -= videoParam_TeBacklightComp_TrackValueChaned;
                // BLCLEVEL is also shown on TeBacklightComp at the end, which uses the same
                // handler.
                videoParam.TeBLCLEVEL.Value = (int)BLCLEVEL;
                videoParam.TeBLCLEVEL.TrackValueChaned += videoParam_TeBacklightComp_TrackValueChaned;

                videoParam.CkANTIFOG.CheckedChanged -= videoParam_RdANTIFOG0_CheckedChanged;
                // An ANTIFOG value of 99 hides the checkbox. The box is unchecked only for 0 and
                // checked for any other value, including 99.
                if (ANTIFOG == 99)
                    videoParam.CkANTIFOG.Visible = false;
                else
                    videoParam.CkANTIFOG.Visible = true;

                if (ANTIFOG == 0)
                {
                    videoParam.CkANTIFOG.Checked = false;
                }
                else
                {
                    videoParam.CkANTIFOG.Checked = true;
                }


                videoParam.CkANTIFOG.CheckedChanged += videoParam_RdANTIFOG0_CheckedChanged;
                videoParam.CK_ColorToBlack.CheckedChanged -= CK_ColorToBlack_CheckedChanged;
                // The colour or black-and-white query is skipped for G34K and the two USBCamer1200
                // types. For all other types, the camera's CGI is queried with credentials from
                // Login and a timeout argument of 2000.
                if (Pttp_DVS_MACHINE_TYPE_select != DVS_MACHINE_TYPE.G34K && Pttp_DVS_MACHINE_TYPE_select != DVS_MACHINE_TYPE.USBCamer1200APP && Pttp_DVS_MACHINE_TYPE_select != DVS_MACHINE_TYPE.USBCamer1200Network)
                {
                    StringBuilder url = new StringBuilder();
                    StringBuilder responseColorOrBlack = new StringBuilder();
                    url.Length = 0;
                    url.Append("http://" + Pttp_IP_select + "/cgi-bin/camerasetting_cgi?action=get&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword"));
                    GetIPCam_ColorAndBlack(url, 2000, ref responseColorOrBlack);
                    // Only a case-insensitive "black" reply checks the box. Any other reply,
                    // including an empty one, unchecks it.
                    if (responseColorOrBlack.ToString().ToLower() == "black")
                        videoParam.CK_ColorToBlack.Checked = true;
                    else
                        videoParam.CK_ColorToBlack.Checked = false;
                }
                videoParam.CK_ColorToBlack.CheckedChanged += CK_ColorToBlack_CheckedChanged;

                videoParam.CkExposure.CheckedChanged -= videoParam_CkExposure_CheckedChanged;
                // An isAec value of 0 means the box is checked: exposure and gain are disabled and
                // brightness is enabled. Any nonzero value reverses all three states.
                if (isAec == 0)
                {
                    videoParam.CkExposure.Checked = true;
                    videoParam.TeExposure.Enabled = false;
                    videoParam.TeUVCGain.Enabled = false;
                    videoParam.TeBrightness.Enabled = true;

                }
                else
                {
                    videoParam.CkExposure.Checked = false;
                    videoParam.TeExposure.Enabled = true;
                    videoParam.TeUVCGain.Enabled = true;
                    videoParam.TeBrightness.Enabled = false;
                }
                videoParam.CkExposure.CheckedChanged += videoParam_CkExposure_CheckedChanged;
                videoParam.TeExposure.TrackValueChaned -= videoParam_TeExposure_TrackValueChaned;
                videoParam.TeExposure.Value = (int)expValue;
                videoParam.TeExposure.TrackValueChaned += videoParam_TeExposure_TrackValueChaned;

                videoParam.CkWb.CheckedChanged -= videoParam_CkWb_CheckedChanged;
                // As with exposure, an isAwb value of 0 checks CkWb and disables the three channel
                // sliders; any nonzero value unchecks the box and enables them.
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
                // Each raw white-balance value is converted by mAWBUshortToInt before it is shown
                // on its slider.
                int wb_R = mAWBUshortToInt(wbR);
                videoParam.TeWBR.Value = wb_R;
                videoParam.TeWBR.TrackValueChaned += videoParam_TeWBR_IPCam_TrackValueChaned;
                videoParam.TeWBR.Refresh();

                // The green slider and its label are hidden in this path, but the slider is still
                // loaded with the converted green value.
                videoParam.TeWBG.Visible = videoParam.LbG.Visible = false;
                videoParam.TeWBG.TrackValueChaned -= videoParam_TeWBG_IPCam_TrackValueChaned;
                int wb_G = mAWBUshortToInt(wbG);
                videoParam.TeWBG.Value = wb_G;
                videoParam.TeWBG.TrackValueChaned += videoParam_TeWBG_IPCam_TrackValueChaned;

                videoParam.TeWBB.TrackValueChaned -= videoParam_TeWBB_IPCam_TrackValueChaned;
                int wb_B = mAWBUshortToInt(wbB);
                videoParam.TeWBB.Value = wb_B;
                videoParam.TeWBB.TrackValueChaned += videoParam_TeWBB_IPCam_TrackValueChaned;

                videoParam.TeBrightness.TrackValueChaned -= videoParam_TeBrightness_TrackValueChaned;
                // The brightness value is derived from the player for the selected window, the raw
                // BRIGHTNESS and MaxBrightness.
                int brightnessKey = Glabal.GetBrightnessKeyForWifi(hw_Players[wnds.SelectedWindowIndex], BRIGHTNESS, MaxBrightness);
                videoParam.TeBrightness.Value = brightnessKey;
                videoParam.TeBrightness.TrackValueChaned += videoParam_TeBrightness_TrackValueChaned;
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
                videoParam.teHUE.TrackValueChaned -= videoParam_TeHUE_TrackValueChaned;

                videoParam.teHUE.Value = HUE;
                videoParam.teHUE.TrackValueChaned += videoParam_TeHUE_TrackValueChaned;


                videoParam.TeBacklightComp.TrackValueChaned -= videoParam_TeBacklightComp_TrackValueChaned;
                videoParam.TeBacklightComp.Value = (int)BLCLEVEL;
                videoParam.TeBacklightComp.TrackValueChaned += videoParam_TeBacklightComp_TrackValueChaned;

            }
        }

        /// <summary>
        /// 恢复默认参数
        /// </summary>

        private void videoParam_btDefaultVideoParma_Click(object sender, EventArgs e)
        {
            // The reset runs only when MsgFromIni2(111) returns 1 or a value other than 0, 2 or 3.
            // Those three values return without any change.
            switch (MsgFromIni2(111))
            {
                case 0:
                case 2:
                case 3:
                    return;
                case 1:
                default:
                    break;
            }
            videoParam_btDefaultVideoParma_void();
        }


        /// <summary>
        /// Sends the anti-fog value to the camera at Pttp_IP_select over HTTP. If the first attempt
        /// returns false, it tries exactly once more, and the result of that second attempt is
        /// returned.
        /// </summary>
        bool SetVideoParamsANTIFOG(int mServerHandle, byte ANTIFOG)
        {

            bool bRes = false;

            bRes = HttpSetCameraSetting(Pttp_IP_select, AdjCameraSetting.AntiFog, ANTIFOG);
            if (bRes == false)
                bRes = HttpSetCameraSetting(Pttp_IP_select, AdjCameraSetting.AntiFog, ANTIFOG);
            return bRes;
        }
    }
}
