/*
 * Copies labels and the defaults button's look from the main form's video-parameter panel into the
 * separate VideoParmform dialog, then fills the dialog's sliders from the selected camera object.
 * Some values are read by writing a numeric selector to Aperture.Val, pausing, and reading Pan.Val
 * or Tilt.Val back; others come straight from the camera's property Min/Max/Val. Around every
 * programmatic slider or checkbox change, the matching handler is detached and reattached, so
 * filling the UI does not send values back to the camera. Restoring defaults goes one of two ways:
 * through the selector reads when a camera object is selected, or otherwise through HTTP restore
 * calls followed by a full parameter read that refreshes the main panel. The hue and gamma
 * handlers write either to the camera object or over HTTP with one retry.
 */
using Microsoft.VisualBasic; // 加入引用 Microsoft.VisualBasic // 慎用
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ThoughtWorks.QRCode.Codec;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using Veltetec.oComponent;
using Veltetec.oTool;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using System;
using System.Drawing;
using System.Management;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using Image = System.Drawing.Image;


namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        #region Ge_VideoParm_Val_ToVideoParmFormUI
        //根据是model n颜色以后更新相机参数设置界面显示情况
        void Ge_VideoParm_Val_ToVideoParmFormUI()
        {
            // Without a selected camera nothing is updated, not even the copied label texts, so
            // the dialog keeps whatever it showed before.
            if (selectedCam == null) return;
            //根据当前参数设置界面已有的值赋予新的相机参数设置窗口的label值
            VideoParmform.ckWb.Text = this.videoParam.CkWb.Text;
            // The dialog's captions come from the main panel's labels; label1 in the dialog
            // receives the gain label's text.
            VideoParmform.lbR.Text = this.videoParam.LbR.Text;
            VideoParmform.lbB.Text = this.videoParam.LbB.Text;
            VideoParmform.ckExposure.Text = this.videoParam.CkExposure.Text;
            VideoParmform.label1.Text = this.videoParam.lbUVCGain.Text;

            VideoParmform.lbteBrightness.Text = this.videoParam.LbteBrightness.Text;
            VideoParmform.lbteContrast.Text = this.videoParam.LbteContrast.Text;
            VideoParmform.lbteSaturation.Text = this.videoParam.LbteSaturation.Text;
            
            VideoParmform.lbSHARPNESS.Text = this.videoParam.LbSHARPNESS.Text;
            VideoParmform.lbGamma.Text = this.videoParam.LbGamma.Text;
            VideoParmform.lbHUE.Text = this.videoParam.lbHUE.Text;

            // The defaults button takes its text, size and all four state images from the main
            // panel's button, so both buttons look alike.
            VideoParmform.DefaultVideoParam.Text = this.videoParam.btDefaultVideoParma.Text;
            VideoParmform.DefaultVideoParam.Size = this.videoParam.btDefaultVideoParma.Size;
            VideoParmform.DefaultVideoParam.ImageDefault = this.videoParam.btDefaultVideoParma.ImageDefault;
            VideoParmform.DefaultVideoParam.ImageOver = this.videoParam.btDefaultVideoParma.ImageOver;
            VideoParmform.DefaultVideoParam.ImageSelect = this.videoParam.btDefaultVideoParma.ImageSelect;
            VideoParmform.DefaultVideoParam.ImageDisable = this.videoParam.btDefaultVideoParma.ImageDisable;

            // Removing the handler before adding it keeps exactly one subscription however many
            // times this method runs; removing a delegate that is not attached does nothing in
            // .NET.
            VideoParmform.DefaultVideoParam.Click -= new EventHandler(VideoParmform_DefaultVideoParam_Click);
            VideoParmform.DefaultVideoParam.Click += new EventHandler(VideoParmform_DefaultVideoParam_Click);
            
            //- 自动白平衡
            VideoParmform.ckWb.CheckedChanged -= new EventHandler(VideoParmform_ckWb_CheckedChanged);
            // A Flag of 1 means automatic white balance, so the three manual sliders are disabled;
            // any other value enables them.
            if (selectedCam.WhiteBalance.Flag == 1)  //1-自動;0-手動
            {
                VideoParmform.ckWb.Checked = true;
                VideoParmform.teWBR.Enabled = VideoParmform.teWBG.Enabled = VideoParmform.teWBB.Enabled = false;
            }
            else
            {
                VideoParmform.ckWb.Checked = false;
                VideoParmform.teWBR.Enabled = VideoParmform.teWBG.Enabled = VideoParmform.teWBB.Enabled = true;
            }
            VideoParmform.ckWb.CheckedChanged += new EventHandler(VideoParmform_ckWb_CheckedChanged);
            // The white-balance handlers are detached while Min, Max and Value are assigned below,
            // so those assignments are not sent to the camera as user changes; teWBG is detached
            // but its range is not set here.
            VideoParmform.teWBR.TrackValueChaned -= new EventHandler(VideoParmform_TeWBR_IPCam_TrackValueChaned);
            VideoParmform.teWBG.TrackValueChaned -= new EventHandler(VideoParmform_TeWBG_IPCam_TrackValueChaned);
            VideoParmform.teWBB.TrackValueChaned -= new EventHandler(VideoParmform_TeWBB_IPCam_TrackValueChaned);

            //- R=pan;G;B=tilt
            selectedCam.Aperture.Val = 368680;
            // Each selector write to Aperture.Val is followed by a pause before Pan and Tilt are
            // read, and the read values are then used as slider limits.
            Delay(200);

            // The R slider takes the Pan reading and the B slider takes the Tilt reading after the
            // same selector, so one selector supplies both minimums.
            VideoParmform.teWBR.Min = selectedCam.Pan.Val;
            VideoParmform.teWBB.Min = selectedCam.Tilt.Val;
            Delay(200);

            //-----RMax
            selectedCam.Aperture.Val = 409640;
            Delay(200);

            // A second selector supplies both maximums in the same way.
            VideoParmform.teWBR.Max = selectedCam.Pan.Val;
            VideoParmform.teWBB.Max = selectedCam.Tilt.Val;
            Delay(200);

            //-----B
            selectedCam.Aperture.Val = 327720;
            Delay(200);

            // A third selector supplies the current R and B values; Min and Max are assigned
            // first, before Value.
            VideoParmform.teWBR.Value = selectedCam.Pan.Val;
            VideoParmform.teWBB.Value = selectedCam.Tilt.Val;

            VideoParmform.teWBR.TrackValueChaned += new EventHandler(VideoParmform_TeWBR_IPCam_TrackValueChaned);
            VideoParmform.teWBG.TrackValueChaned += new EventHandler(VideoParmform_TeWBG_IPCam_TrackValueChaned);
            VideoParmform.teWBB.TrackValueChaned += new EventHandler(VideoParmform_TeWBB_IPCam_TrackValueChaned);

            //自動曝光
            VideoParmform.ckExposure.CheckedChanged -= new EventHandler(VideoParmform_CkExposure_CheckedChanged);
            // Under automatic exposure the manual exposure and gain sliders are disabled and
            // brightness is enabled; under manual exposure it is the reverse.
            if (selectedCam.Exposure.Flag == 1) //1-自動;0-手動
            {
                VideoParmform.ckExposure.Checked = true;
                VideoParmform.teExposure.Enabled = false;
                VideoParmform.teBrightness.Enabled = true;
                VideoParmform.TeUVCGain.Enabled = false;
            }
            else
            {
                VideoParmform.ckExposure.Checked = false;
                VideoParmform.teExposure.Enabled = true;
                VideoParmform.teBrightness.Enabled = false;
                VideoParmform.TeUVCGain.Enabled = true;
            }
            VideoParmform.ckExposure.CheckedChanged += new EventHandler(VideoParmform_CkExposure_CheckedChanged);
            // The exposure handler stays detached through the gain block below and is reattached
            // only after the exposure range and value have been read.
            VideoParmform.teExposure.TrackValueChaned -= new EventHandler(VideoParmform_TeExposure_TrackValueChaned);

            // Only the 1200 USB camera reads a gain range and value; for other cameras both the
            // main panel's gain label and the dialog's gain slider are hidden.
            if(is_1200USBCamera)
            {
                VideoParmform.TeUVCGain.TrackValueChaned -= new EventHandler(VideoParmform_TeUVCGain_TrackValueChaned);

                Delay(200);
                // The gain reads use three selectors, read in the order minimum, maximum, then
                // current value, each preceded by a pause.
                selectedCam.Aperture.Val = 455710;

                VideoParmform.TeUVCGain.Min = selectedCam.Pan.Val;
                Delay(200);
                selectedCam.Aperture.Val = 458270;

                VideoParmform.TeUVCGain.Max = selectedCam.Pan.Val;
                Delay(200);
                selectedCam.Aperture.Val = 453150;

                VideoParmform.TeUVCGain.Value = selectedCam.Pan.Val;

                VideoParmform.TeUVCGain.Visible = true;

                VideoParmform.TeUVCGain.TrackValueChaned += new EventHandler(VideoParmform_TeUVCGain_TrackValueChaned);
            }
            else //不是1200USB相机，隐藏USB增益调节
            {
                // Hiding the label on the main panel here also affects the main form, not just the
                // dialog.
                this.videoParam.lbUVCGain.Visible = false;
                VideoParmform.TeUVCGain.Visible = false;
            }


            ////----TeExposure
            ////先设置值
            Delay(200);
            // The exposure maximum is read before the minimum, the reverse of the white-balance
            // order, and the value is read last.
            selectedCam.Aperture.Val = 409680;

            VideoParmform.teExposure.Max = selectedCam.Pan.Val;
            Delay(200);
            selectedCam.Aperture.Val = 368720;

            VideoParmform.teExposure.Min = selectedCam.Pan.Val;
            Delay(200);
            selectedCam.Aperture.Val = 327760;

            VideoParmform.teExposure.Value = selectedCam.Pan.Val;
            VideoParmform.teExposure.TrackValueChaned += new EventHandler(VideoParmform_TeExposure_TrackValueChaned);


            //-----BrightnessBlack 亮度----pan低8位      亮度是增益
            Delay(200);
            VideoParmform.teBrightness.TrackValueChaned -= new EventHandler(VideoParmform_TeBrightness_TrackValueChaned);

            // Brightness is taken directly from the camera's Gain property rather than through a
            // selector read, so the dialog's brightness slider is the gain setting.
            VideoParmform.teBrightness.Max = selectedCam.Gain.Max;
            VideoParmform.teBrightness.Min = selectedCam.Gain.Min;
            VideoParmform.teBrightness.Value = selectedCam.Gain.Val;

            VideoParmform.teBrightness.TrackValueChaned += new EventHandler(VideoParmform_TeBrightness_TrackValueChaned);

            //-----Contrast对比度  ----方波中8位      50 对比度 值小了，相机偏暗
            Delay(200);
            VideoParmform.teContrast.TrackValueChaned -= new EventHandler(VideoParmform_TeContrast_TrackValueChaned);
            // Contrast, saturation, sharpness, gamma and hue follow the same pattern: handler off,
            // Max, Min and Val copied from the camera property, handler back on, each step after a
            // pause.
            VideoParmform.teContrast.Max = selectedCam.Contrast.Max;
            VideoParmform.teContrast.Min = selectedCam.Contrast.Min;
            VideoParmform.teContrast.Value = selectedCam.Contrast.Val;
            VideoParmform.teContrast.TrackValueChaned += new EventHandler(VideoParmform_TeContrast_TrackValueChaned);

            //-----Saturation饱和度------红色增益       Q8.0  50  增加－－－相机偏紫色
            Delay(200);
            VideoParmform.teSaturation.TrackValueChaned -= new EventHandler(VideoParmform_TeSaturation_TrackValueChaned);
            VideoParmform.teSaturation.Max = selectedCam.Saturation.Max;
            VideoParmform.teSaturation.Min = selectedCam.Saturation.Min;
            VideoParmform.teSaturation.Value = selectedCam.Saturation.Val;
            VideoParmform.teSaturation.TrackValueChaned += new EventHandler(VideoParmform_TeSaturation_TrackValueChaned);

            //-----SHARPNESS对此度--------兰色增益      12  Q8.0
            Delay(200);
            VideoParmform.teSHARPNESS.TrackValueChaned -= new EventHandler(VideoParmform_TeSHARPNESS_TrackValueChaned);
            VideoParmform.teSHARPNESS.Max = selectedCam.Sharpness.Max;
            VideoParmform.teSHARPNESS.Min = selectedCam.Sharpness.Min;
            VideoParmform.teSHARPNESS.Value = selectedCam.Sharpness.Val;
            VideoParmform.teSHARPNESS.TrackValueChaned += new EventHandler(VideoParmform_TeSHARPNESS_TrackValueChaned);

            //-----Gamma范围  1~300------wb          2.0 Q4.12
            Delay(200);
            VideoParmform.teGamma.TrackValueChaned -= new EventHandler(VideoParmform_TeGamma_TrackValueChaned);
            VideoParmform.teGamma.Max = selectedCam.Gamma.Max;
            VideoParmform.teGamma.Min = selectedCam.Gamma.Min;
            VideoParmform.teGamma.Value = selectedCam.Gamma.Val;
            VideoParmform.teGamma.TrackValueChaned += new EventHandler(VideoParmform_TeGamma_TrackValueChaned);

            //-----HUE――――――Hue		//200	Q8.0 
            Delay(200);
            VideoParmform.teHUE.TrackValueChaned -= new EventHandler(VideoParmform_TeHUE_TrackValueChaned);
            VideoParmform.teHUE.Max = selectedCam.Hue.Max;
            VideoParmform.teHUE.Min = selectedCam.Hue.Min;
            VideoParmform.teHUE.Value = selectedCam.Hue.Val;
            VideoParmform.teHUE.TrackValueChaned += new EventHandler(VideoParmform_TeHUE_TrackValueChaned);

            //不是黑白相机，隐藏控件
            VideoParmform.CK_ColorToBlack.Visible = false;

            // USBCamera1200WorkMode is assigned only for the 1200 USB camera; for other cameras it
            // keeps its previous value.
            if (is_1200USBCamera) //1200USB相机，得获取相机的工作模式
            {
                Delay(200);
                selectedCam.Aperture.Val = 453140;
                USBCamera1200WorkMode = selectedCam.Pan.Val;
            } 
        }

        /// <summary>
        /// Asks for confirmation before restoring defaults and returns without changes unless the
        /// answer allows it.
        /// </summary>
        private void VideoParmform_DefaultVideoParam_Click(object sender, EventArgs e)
        {
            // A result of 1 continues, and 0, 2 and 3 return; any other value also falls out of
            // the switch and reaches the restore call.
            switch (MsgFromIni2(111))
            {
                case 1:  //使用默认值
                    break;

                case 0: //不使用默认值
                case 2: //返回
                case 3: //登出
                    return;
            }
            VideoParmform_DefaultVideoParam_void();
        }


        /// <summary>
        /// Restores default video parameters. With a selected camera object it updates the dialog
        /// and the camera's properties; otherwise it asks a network camera over HTTP to restore
        /// defaults and reloads the main panel's controls from the values read back.
        /// </summary>
        void VideoParmform_DefaultVideoParam_void()
        {
            Delay(200);
            // The branch depends only on whether a camera object is selected; the network path
            // below uses Pttp_IP_select and the first teacher camera entry.
            if (selectedCam != null)
            {
                //- 自动白平衡
                VideoParmform.ckWb.CheckedChanged -= new EventHandler(VideoParmform_ckWb_CheckedChanged);
                // The checkbox is checked while its handler is detached, and Flag is set to 1
                // directly, so automatic white balance is set without going through the handler.
                VideoParmform.ckWb.Checked = true;
                selectedCam.WhiteBalance.Flag = 1;
                VideoParmform.ckWb.CheckedChanged += new EventHandler(VideoParmform_ckWb_CheckedChanged);

                VideoParmform.teWBR.Enabled = false;
                VideoParmform.teWBR.TrackValueChaned -= new EventHandler(VideoParmform_TeWBR_IPCam_TrackValueChaned);
                // The three white-balance sliders are set to 128 and disabled with their handlers
                // detached, so only the dialog shows these values.
                VideoParmform.teWBR.Value = 128;
                VideoParmform.teWBR.TrackValueChaned += new EventHandler(VideoParmform_TeWBR_IPCam_TrackValueChaned);

                VideoParmform.teWBG.Enabled = false;
                VideoParmform.teWBG.TrackValueChaned -= new EventHandler(VideoParmform_TeWBG_IPCam_TrackValueChaned);
                VideoParmform.teWBG.Value = 128;
                VideoParmform.teWBG.TrackValueChaned += new EventHandler(VideoParmform_TeWBG_IPCam_TrackValueChaned);

                VideoParmform.teWBB.Enabled = false;
                VideoParmform.teWBB.TrackValueChaned -= new EventHandler(VideoParmform_TeWBB_IPCam_TrackValueChaned);
                VideoParmform.teWBB.Value = 128;
                VideoParmform.teWBB.TrackValueChaned += new EventHandler(VideoParmform_TeWBB_IPCam_TrackValueChaned);

                VideoParmform.teExposure.Enabled = false;
                VideoParmform.teExposure.TrackValueChaned -= new EventHandler(VideoParmform_TeExposure_TrackValueChaned);
                // The exposure slider is set to 12 and disabled without notifying the camera.
                VideoParmform.teExposure.Value = 12;
                VideoParmform.teExposure.TrackValueChaned += new EventHandler(VideoParmform_TeExposure_TrackValueChaned);

                // Setting the box to false with the handler detached, then to true with it
                // attached, makes the final assignment a real change, so the auto-exposure handler
                // can run even if the box was already checked.
                VideoParmform.ckExposure.CheckedChanged -= new EventHandler(VideoParmform_CkExposure_CheckedChanged);

                VideoParmform.ckExposure.Checked = false;
                VideoParmform.ckExposure.CheckedChanged += new EventHandler(VideoParmform_CkExposure_CheckedChanged);
                VideoParmform.ckExposure.Checked = true;

                // All six image sliders are detached here and reattached together after the USB
                // block, whichever branch was taken.
                VideoParmform.teBrightness.TrackValueChaned -= new EventHandler(VideoParmform_TeBrightness_TrackValueChaned);

                VideoParmform.teContrast.TrackValueChaned -= new EventHandler(VideoParmform_TeContrast_TrackValueChaned);

                VideoParmform.teSaturation.TrackValueChaned -= new EventHandler(VideoParmform_TeSaturation_TrackValueChaned);

                VideoParmform.teSHARPNESS.TrackValueChaned -= new EventHandler(VideoParmform_TeSHARPNESS_TrackValueChaned);

                VideoParmform.teGamma.TrackValueChaned -= new EventHandler(VideoParmform_TeGamma_TrackValueChaned);

                VideoParmform.teHUE.TrackValueChaned -= new EventHandler(VideoParmform_TeHUE_TrackValueChaned);
                // Only the 1200 USB camera reads default values back; for other selected cameras
                // these six sliders keep their current values.
                if (is_1200USBCamera) //1200USB相机
                {
                    Delay(VERTRES);
                    selectedCam.Aperture.Val = 494140;
                    Delay(VERTRES);
                    // The Pan reading is stored in Gain.Val and then shown on the brightness
                    // slider, matching the initial load where brightness mirrors Gain.
                    VideoParmform.teBrightness.Value = selectedCam.Gain.Val = selectedCam.Pan.Val;

                    Delay(VERTRES);
                    // Each remaining default is read the same way: pause, selector write, pause,
                    // then Pan copied into the camera property and the slider.
                    selectedCam.Aperture.Val = 494090;
                    Delay(VERTRES);
                    VideoParmform.teContrast.Value = selectedCam.Contrast.Val = selectedCam.Pan.Val;

                    Delay(VERTRES);
                    selectedCam.Aperture.Val = 494100;
                    Delay(VERTRES);
                    VideoParmform.teHUE.Value = selectedCam.Hue.Val = selectedCam.Pan.Val;

                    Delay(VERTRES);
                    selectedCam.Aperture.Val = 494110;
                    Delay(VERTRES);
                    VideoParmform.teSaturation.Value = selectedCam.Saturation.Val = selectedCam.Pan.Val;

                    Delay(VERTRES);
                    selectedCam.Aperture.Val = 494120;
                    Delay(VERTRES);
                    VideoParmform.teSHARPNESS.Value = selectedCam.Sharpness.Val = selectedCam.Pan.Val;

                    Delay(VERTRES);
                    selectedCam.Aperture.Val = 494130;
                    Delay(VERTRES);
                    // Gamma is written to this dialog's slider. The
                    // camera's Gamma property is assigned only when it differs from the value
                    // read.
                    int val2 = selectedCam.Pan.Val;
                    if (val2 != selectedCam.Gamma.Val)
                    {
                        VideoParmform.teGamma.Value = selectedCam.Gamma.Val = val2;
                    }
                    else
                    {
                        VideoParmform.teGamma.Value = val2;
                    }
                }

                VideoParmform.teBrightness.TrackValueChaned += new EventHandler(VideoParmform_TeBrightness_TrackValueChaned);

                VideoParmform.teContrast.TrackValueChaned += new EventHandler(VideoParmform_TeContrast_TrackValueChaned);

                VideoParmform.teSaturation.TrackValueChaned += new EventHandler(VideoParmform_TeSaturation_TrackValueChaned);

                VideoParmform.teSHARPNESS.TrackValueChaned += new EventHandler(VideoParmform_TeSHARPNESS_TrackValueChaned);

                VideoParmform.teGamma.TrackValueChaned += new EventHandler(VideoParmform_TeGamma_TrackValueChaned);

                VideoParmform.teHUE.TrackValueChaned += new EventHandler(VideoParmform_TeHUE_TrackValueChaned);
            }
            else
            {
                // Without a camera object, these three machine types use the app-style restore
                // call, and every other type uses the older restore call.
                if (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.G34K ||     //
                    Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200Network ||
                    Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.IMX678) //新使用app相机参数恢复出厂设置
                {
                    // The ref arguments receive the parameter values, and the last argument comes
                    // from the first teacher camera, so mTeacherIPCam must hold at least one
                    // entry.
                    bool bResult = HttpSetAppCameraParamsAll_To_Defulat(
                    Pttp_IP_select,
                    Pttp_DVS_MACHINE_TYPE_select,
                    ref isAec,
                    ref expValue,
                    ref wExpTimeMax,
                    ref isAwb,
                    ref wbR,
                    ref wbG,
                    ref wbB,
                    ref BRIGHTNESS,
                    ref HUE,
                    ref CONTRAST,
                    ref SHARPNESS,
                    ref GAMMA,
                    ref SATURATION,
                    ref AUTOBLC,
                    ref BLCLEVEL,
                    ref ANTIFOG,
                    ref AGCLEVEL,
                    mTeacherIPCam[0].Wan_CameraIP); //无公网直连时必须返回、h3本地连接过程中此项为true

                    Delay(VERTRES);

                    // A failed restore is retried once, and the result of the retry is not
                    // checked.
                    if (!bResult)
                    {
                        HttpSetAppCameraParamsAll_To_Defulat(
                        Pttp_IP_select,
                        Pttp_DVS_MACHINE_TYPE_select,
                        ref isAec,
                        ref expValue,
                        ref wExpTimeMax,
                        ref isAwb,
                        ref wbR,
                        ref wbG,
                        ref wbB,
                        ref BRIGHTNESS,
                        ref HUE,
                        ref CONTRAST,
                        ref SHARPNESS,
                        ref GAMMA,
                        ref SATURATION,
                        ref AUTOBLC,
                        ref BLCLEVEL,
                        ref ANTIFOG,
                        ref AGCLEVEL,
                        mTeacherIPCam[0].Wan_CameraIP);
                    }
                }
                else    //老使用版相机参数恢复出厂设置
                {
                    // For older camera types only the camera IP is passed, and no success result
                    // is checked.
                    HttpSetVideoParamsAll_To_Defulat(Pttp_IP_select);
                    Delay(1);
                }

                // After either restore call, all parameters are read back into the shared fields,
                // and the main panel's controls below are set from those fields, not from the
                // restore call's ref values.
                GetVideoParamsAll(mServerHandle, ref isAec, ref expValue, ref wExpTimeMax, ref isAwb, ref wbR, ref wbG, ref wbB,
                                                    ref BRIGHTNESS, ref MaxBrightness, ref HUE, ref CONTRAST, ref SHARPNESS, ref GAMMA, ref SATURATION, ref AUTOBLC, ref BLCLEVEL, ref ANTIFOG, ref AGCLEVEL,
                                                    ref G3MaxExpTime, ref ExpTimeS, ref GAIN, mTeacherIPCam[0].DirectConnect, mTeacherIPCam[0].Wan_CameraIP);

                //H3圆板系统支持1200USB相机读参数
                this.videoParam.TeUVCGain.TrackValueChaned -= new EventHandler(videoParam_TeUVCGain_TrackValueChaned);
                // The main panel's gain slider takes its range from MinGain and MaxGain and its
                // value from GAIN, which was just read.
                this.videoParam.TeUVCGain.Min = MinGain;
                this.videoParam.TeUVCGain.Max = MaxGain;
                this.videoParam.TeUVCGain.Value = GAIN;

                this.videoParam.TeUVCGain.TrackValueChaned += new EventHandler(videoParam_TeUVCGain_TrackValueChaned);

                // Both TeBLCLEVEL and TeBacklightComp receive BLCLEVEL and share the same
                // backlight handler; each is set with that handler detached.
                this.videoParam.TeBLCLEVEL.TrackValueChaned -= new EventHandler(videoParam_TeBacklightComp_TrackValueChaned);
                videoParam.TeBLCLEVEL.Value = BLCLEVEL;
                this.videoParam.TeBLCLEVEL.TrackValueChaned += new EventHandler(videoParam_TeBacklightComp_TrackValueChaned);


                this.videoParam.CkANTIFOG.CheckedChanged -= new EventHandler(videoParam_RdANTIFOG0_CheckedChanged);
                //只有新型号相机才能设置抗闪烁
                if (ANTIFOG == 99) this.videoParam.CkANTIFOG.Visible = false;
                else this.videoParam.CkANTIFOG.Visible = true;

                // Any non-zero ANTIFOG, whether 1 or 2, counts as on.
                if (ANTIFOG == 0) //0-关，50hz-1，60Hz-2
                {
                    this.videoParam.CkANTIFOG.Checked = false;
                }
                else
                {
                    this.videoParam.CkANTIFOG.Checked = true;
                }
                this.videoParam.CkANTIFOG.CheckedChanged += new EventHandler(videoParam_RdANTIFOG0_CheckedChanged);


                // The colour/black query is skipped for these three types, which are not the same
                // set as the app-restore types above; for skipped types the checkbox keeps its
                // current state.
                this.videoParam.CK_ColorToBlack.CheckedChanged -= new EventHandler(CK_ColorToBlack_CheckedChanged);
                //----IPCAM彩色转黑白
                if(Pttp_DVS_MACHINE_TYPE_select != DVS_MACHINE_TYPE.G34K && 
                    Pttp_DVS_MACHINE_TYPE_select != DVS_MACHINE_TYPE.USBCamer1200APP &&
                    Pttp_DVS_MACHINE_TYPE_select != DVS_MACHINE_TYPE.USBCamer1200Network)
                {
                    // The request URL embeds the camera user and password obtained from Login.
                    StringBuilder rep1 = new StringBuilder();
                    StringBuilder getState1 = new StringBuilder();
                    rep1.Length = 0;
                    //CMD = /set?r=ImgMode&t=[2000]	//图像模式 彩色 or 黑白		//彩色 0 黑白 1	
                    rep1.Append("http://" + Pttp_IP_select + "/cgi-bin/camerasetting_cgi?action=get&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword"));
                    GetIPCam_ColorAndBlack(rep1, 2000, ref getState1);
                    // The reply is compared to "black" case-insensitively; any other text,
                    // including an empty reply, leaves the box unchecked.
                    if (getState1.ToString().ToLower() == "black") this.videoParam.CK_ColorToBlack.Checked = true;
                    else this.videoParam.CK_ColorToBlack.Checked = false;
                }
                this.videoParam.CK_ColorToBlack.CheckedChanged += new EventHandler(CK_ColorToBlack_CheckedChanged);


                this.videoParam.CkExposure.CheckedChanged -= new EventHandler(videoParam_CkExposure_CheckedChanged);
                // In these HTTP results 0 means automatic, so the checkbox is checked at 0, the
                // opposite of the Flag == 1 test used for the camera object above.
                if (isAec == 0)
                {
                    this.videoParam.CkExposure.Checked = true;
                    videoParam.TeExposure.Enabled = false;
                    videoParam.TeUVCGain.Enabled = false;
                    videoParam.TeBrightness.Enabled = true;
                }
                else
                {
                    this.videoParam.CkExposure.Checked = false;
                    videoParam.TeExposure.Enabled = true;
                    videoParam.TeUVCGain.Enabled = true;
                    videoParam.TeBrightness.Enabled = false;
                }
                this.videoParam.CkExposure.CheckedChanged += new EventHandler(videoParam_CkExposure_CheckedChanged);

                this.videoParam.TeExposure.TrackValueChaned -= new EventHandler(videoParam_TeExposure_TrackValueChaned);
                // expValue is cast to int before it is shown.
                this.videoParam.TeExposure.Value = (int)expValue;
                this.videoParam.TeExposure.TrackValueChaned += new EventHandler(videoParam_TeExposure_TrackValueChaned);


                this.videoParam.CkWb.CheckedChanged -= new EventHandler(videoParam_CkWb_CheckedChanged);
                // As with exposure, an isAwb value of 0 checks automatic white balance and
                // disables the three manual sliders.
                if (isAwb == 0)
                {
                    this.videoParam.CkWb.Checked = true;
                    videoParam.TeWBR.Enabled = videoParam.TeWBG.Enabled = videoParam.TeWBB.Enabled = false;
                }
                else
                {
                    this.videoParam.CkWb.Checked = false;
                    videoParam.TeWBR.Enabled = videoParam.TeWBG.Enabled = videoParam.TeWBB.Enabled = true;
                }
                this.videoParam.CkWb.CheckedChanged += new EventHandler(videoParam_CkWb_CheckedChanged);

                this.videoParam.TeWBR.TrackValueChaned -= new EventHandler(videoParam_TeWBR_IPCam_TrackValueChaned);
                // The raw white-balance values are converted by mAWBUshortToInt before being shown
                // on the sliders.
                int wbr_int = this.mAWBUshortToInt(wbR);
                this.videoParam.TeWBR.Value = wbr_int;
                this.videoParam.TeWBR.TrackValueChaned += new EventHandler(videoParam_TeWBR_IPCam_TrackValueChaned);
                this.videoParam.TeWBR.Refresh();

                // The green label and slider are hidden on the main panel, but the green value is
                // still loaded into the slider.
                this.videoParam.LbG.Visible = this.videoParam.TeWBG.Visible = false;
                this.videoParam.TeWBG.TrackValueChaned -= new EventHandler(videoParam_TeWBG_IPCam_TrackValueChaned);
                int wbg_int = this.mAWBUshortToInt(wbG);
                this.videoParam.TeWBG.Value = wbg_int;
                this.videoParam.TeWBG.TrackValueChaned += new EventHandler(videoParam_TeWBG_IPCam_TrackValueChaned);

                this.videoParam.TeWBB.TrackValueChaned -= new EventHandler(videoParam_TeWBB_IPCam_TrackValueChaned);
                int wbb_int = mAWBUshortToInt(wbB);
                this.videoParam.TeWBB.Value = wbb_int;
                this.videoParam.TeWBB.TrackValueChaned += new EventHandler(videoParam_TeWBB_IPCam_TrackValueChaned);

                //---------联动 brightness 亮度
                this.videoParam.TeBrightness.TrackValueChaned -= new EventHandler(videoParam_TeBrightness_TrackValueChaned);
                // Only brightness receives a new maximum from the read results, and it is set
                // before the value; the other sliders keep their existing ranges.
                this.videoParam.TeBrightness.Max = (int)MaxBrightness;
                this.videoParam.TeBrightness.Value = (int)BRIGHTNESS;
                this.videoParam.TeBrightness.TrackValueChaned += new EventHandler(videoParam_TeBrightness_TrackValueChaned);
                //--------end


                this.videoParam.TeContrast.TrackValueChaned -= new EventHandler(videoParam_TeContrast_TrackValueChaned);
                this.videoParam.TeContrast.Value = (int)CONTRAST;
                this.videoParam.TeContrast.TrackValueChaned += new EventHandler(videoParam_TeContrast_TrackValueChaned);

                this.videoParam.TeSaturation.TrackValueChaned -= new EventHandler(videoParam_TeSaturation_TrackValueChaned);
                this.videoParam.TeSaturation.Value = (int)SATURATION;
                this.videoParam.TeSaturation.TrackValueChaned += new EventHandler(videoParam_TeSaturation_TrackValueChaned);

                this.videoParam.TeSHARPNESS.TrackValueChaned -= new EventHandler(videoParam_TeSHARPNESS_TrackValueChaned);
                this.videoParam.TeSHARPNESS.Value = (int)SHARPNESS;
                this.videoParam.TeSHARPNESS.TrackValueChaned += new EventHandler(videoParam_TeSHARPNESS_TrackValueChaned);

                this.videoParam.TeGamma.TrackValueChaned -= new EventHandler(videoParam_TeGamma_TrackValueChaned);
                this.videoParam.TeGamma.Value = (int)GAMMA;
                this.videoParam.TeGamma.TrackValueChaned += new EventHandler(videoParam_TeGamma_TrackValueChaned);

                this.videoParam.teHUE.TrackValueChaned -= new EventHandler(videoParam_TeHUE_TrackValueChaned);
                // HUE is assigned without a cast, unlike the other read values.
                this.videoParam.teHUE.Value = HUE;
                this.videoParam.teHUE.TrackValueChaned += new EventHandler(videoParam_TeHUE_TrackValueChaned);

                this.videoParam.TeBacklightComp.TrackValueChaned -= new EventHandler(videoParam_TeBacklightComp_TrackValueChaned);
                this.videoParam.TeBacklightComp.Value = (int)BLCLEVEL;
                this.videoParam.TeBacklightComp.TrackValueChaned += new EventHandler(videoParam_TeBacklightComp_TrackValueChaned);
            }
        }


        /// <summary>
        /// Applies a hue slider change after a pause of MAX_PULL_ADDR_NUM, either to the selected
        /// camera object or to the network camera over HTTP.
        /// </summary>
        void VideoParmform_TeHUE_TrackValueChaned(object sender, EventArgs e)
        {
            Delay(MAX_PULL_ADDR_NUM);
            
            Veltetec.oComponent.TrackEditBarEx track = sender as Veltetec.oComponent.TrackEditBarEx;
            if (selectedCam != null)
            {
                // If the camera already holds the slider value, nothing is written.
                if (selectedCam.Hue.Val == (sender as oComponent.TrackEditBarEx).Value) return;

                selectedCam.Hue.Val = track.Value;
            }
            else
            {
                // Without a camera object, before_TeHUE_Value stops repeated HTTP sends of an
                // unchanged value. It is updated even when both attempts fail, so the same value
                // is not retried later.
                if (before_TeHUE_Value == track.Value) return;
                // The (byte) cast keeps only the low 8 bits; for example, a slider value of 300 is
                // sent as 44. A failed send is retried once.
                bool bResult = HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Chroma, (int)(byte)track.Value);
                if (!bResult)
                    HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Chroma, (int)(byte)track.Value);
                before_TeHUE_Value = track.Value;
            }
        }

        /// <summary>
        /// Same flow as the hue handler, but it writes Gamma on the camera object, or sends
        /// Adjvideoparameter.Gamma over HTTP.
        /// </summary>
        void VideoParmform_TeGamma_TrackValueChaned(object sender, EventArgs e)
        {
            Delay(MAX_PULL_ADDR_NUM);
            
            Veltetec.oComponent.TrackEditBarEx track = sender as Veltetec.oComponent.TrackEditBarEx;
            if (selectedCam != null)
            {
                if (selectedCam.Gamma.Val == (sender as oComponent.TrackEditBarEx).Value) return;

                selectedCam.Gamma.Val = track.Value;
            }
            else
            {
                // before_TeGamma_Value records the last value sent over HTTP and is updated
                // whether or not either attempt succeeded.
                if (before_TeGamma_Value == track.Value) return;
                // Values above 255 wrap through the byte cast; for example, 256 is sent as 0.
                bool bResult = HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Gamma, (int)(byte)track.Value);
                if (!bResult)
                    HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Gamma, (int)(byte)track.Value);
                before_TeGamma_Value = track.Value;
            }
        }

        #endregion
    }
}
