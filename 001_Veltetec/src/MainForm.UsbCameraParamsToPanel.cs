/*
 * Fills the camera video-parameter panel (videoParam) from the selected camera.
 * Ge_VideoParm_Val_and_QDCodeToUI is the entry point: it reads the serial number, hands IMX678
 * cameras to IMX678_GetUI and returns, and handles every other model inline. Both paths read
 * ranges and current values by writing a fixed code to selectedCam.Aperture.Val and then reading
 * selectedCam.Pan.Val or Tilt.Val, so each write and the reads after it must stay together and in
 * that order. Around each slider update the control's change handler is detached and reattached,
 * so values set here are not passed to the handlers. Both paths end by recording the 1200 USB work
 * mode when is_1200USBCamera is set and re-enabling btVideoSetting and the panel.
 */
#region

using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Newtonsoft.Json.Linq;
using Veltetec.tools;
using Veltetec.videoParam;
using Control = System.Windows.Forms.Control;

#endregion


namespace Veltetec
{
    /// 为了兼容多种设备型号，进行二次封装
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        #region 参数设置

        /// <summary>
        /// Configures the panel for an IMX678 camera. Slider ranges come from the camera. When
        /// ckSaveVideoParam is checked, slider values come from PUcurCameraParameter; when it is
        /// not, that list is pushed to the camera instead.
        /// </summary>
        private void IMX678_GetUI()
        {
            try
            {
              
                // The white-balance handlers are removed here and added back after the R/B ranges
                // and values are set, so these programmatic changes do not reach them.
                videoParam.TeWBR.TrackValueChaned -= videoParam_TeWBR_IPCam_TrackValueChaned;
                videoParam.TeWBG.TrackValueChaned -= videoParam_TeWBG_IPCam_TrackValueChaned;
                videoParam.TeWBB.TrackValueChaned -= videoParam_TeWBB_IPCam_TrackValueChaned;
                //亮度
                if (selectedCam.Gain.Max == 255)
                {
                    //1200只有21亮度数值，开放精度，防止页面展示不正确
                    videoParam.TeBrightness.Max = 63;
                    videoParam.TeBrightness.Min = 0;
                }
                else
                {
                    videoParam.TeBrightness.Max = selectedCam.Gain.Max;
                    videoParam.TeBrightness.Min = selectedCam.Gain.Min;
                }

                // Each code written to Aperture.Val is followed by reads of Pan.Val (R) and
                // Tilt.Val (B); this pair gives the minimum, the next two give the maximum and the
                // current value.
                selectedCam.Aperture.Val = 368680;
                videoParam.TeWBR.Min = selectedCam.Pan.Val;
                videoParam.TeWBB.Min = selectedCam.Tilt.Val;

                selectedCam.Aperture.Val = 409640;
                videoParam.TeWBR.Max = selectedCam.Pan.Val;
                videoParam.TeWBB.Max = selectedCam.Tilt.Val;

                selectedCam.Aperture.Val = 327720;
                videoParam.TeWBR.Value = selectedCam.Pan.Val;
                videoParam.TeWBB.Value = selectedCam.Tilt.Val;

                videoParam.TeWBR.TrackValueChaned += videoParam_TeWBR_IPCam_TrackValueChaned;
                videoParam.TeWBG.TrackValueChaned += videoParam_TeWBG_IPCam_TrackValueChaned;
                videoParam.TeWBB.TrackValueChaned += videoParam_TeWBB_IPCam_TrackValueChaned;

                //曝光
                videoParam.TeExposure.TrackValueChaned -= videoParam_TeExposure_TrackValueChaned;

                //1200USB模式
                if (is_1200USBCamera)
                {
                    //1200USB
                    videoParam.TeUVCGain.TrackValueChaned -= videoParam_TeUVCGain_TrackValueChaned;
                    // The gain slider's limits are read with the same write-then-read sequence.
                    // The current gain value is not read from the camera on this path.
                    selectedCam.Aperture.Val = 455710;
                    videoParam.TeUVCGain.Min = selectedCam.Pan.Val;

                    selectedCam.Aperture.Val = 458270;
                    videoParam.TeUVCGain.Max = selectedCam.Pan.Val;
             
                    // A label list is chosen when the slider's Max equals that list's last index.
                    // With a list of N entries, Max must be N-1, so each position 0..Max has a
                    // label. If neither list matches, ValueTextDic is left unchanged.
                    if (videoParam.TeUVCGain.Max == CamParams.UVCGainListFor678_16.Count - 1)
                    {
                        videoParam.TeUVCGain.ValueTextDic = CamParams.UVCGainListFor678_16;
                    }
                    else if(videoParam.TeUVCGain.Max == CamParams.UVCGainListFor678_14.Count - 1)
                    {
                        videoParam.TeUVCGain.ValueTextDic = CamParams.UVCGainListFor678_14;
                    }

                    videoParam.TeUVCGain.Visible = true;
                    videoParam.TeUVCGain.TrackValueChaned += videoParam_TeUVCGain_TrackValueChaned;
                }
                else
                {
                    videoParam.lbUVCGain.Visible = false;
                    videoParam.TeUVCGain.Visible = false;
                }

                // Max is read before Min; the exposure value itself is set only in the
                // saved-parameter branch below.
                selectedCam.Aperture.Val = 409680;
                videoParam.TeExposure.Max = selectedCam.Pan.Val;

                selectedCam.Aperture.Val = 368720;
                videoParam.TeExposure.Min = selectedCam.Pan.Val;

                // Exptype is the model's enum value cast to int.
                videoParam.TeExposure.Exptype = (int)selectedCam.ExpType;

                videoParam.TeExposure.TrackValueChaned += videoParam_TeExposure_TrackValueChaned;

                //对比度
                videoParam.TeContrast.TrackValueChaned -= videoParam_TeContrast_TrackValueChaned;
                videoParam.TeContrast.Max = selectedCam.Contrast.Max;
                videoParam.TeContrast.Min = selectedCam.Contrast.Min;
                videoParam.TeContrast.TrackValueChaned += videoParam_TeContrast_TrackValueChaned;


                //色彩
                videoParam.TeSaturation.TrackValueChaned -= videoParam_TeSaturation_TrackValueChaned;
                videoParam.TeSaturation.Max = selectedCam.Saturation.Max;
                videoParam.TeSaturation.Min = selectedCam.Saturation.Min;
                videoParam.TeSaturation.TrackValueChaned += videoParam_TeSaturation_TrackValueChaned;

                //色度
                videoParam.teHUE.TrackValueChaned -= videoParam_TeHUE_TrackValueChaned;
                videoParam.teHUE.Max = selectedCam.Hue.Max;
                videoParam.teHUE.Min = selectedCam.Hue.Min;
                // For any Hue.Max other than 255, the camera's Max is passed to
                // GetChromaListFor678 before being overwritten. The slider then spans Min..Count-1
                // and shows the list entries as labels.
                if (!(videoParam.teHUE.Max == 255))
                {
                    var chroma_list = CamParams.GetChromaListFor678(videoParam.teHUE.Max);
                    //创建范围0-chroma_list.count  的list 进行展示


                    videoParam.teHUE.Max = chroma_list.Count - 1;

                    videoParam.teHUE.ValueTextDic = chroma_list;
                }

                videoParam.teHUE.TrackValueChaned += videoParam_TeHUE_TrackValueChaned;


                //锐度
                videoParam.TeSHARPNESS.TrackValueChaned -= videoParam_TeSHARPNESS_TrackValueChaned;
                videoParam.TeSHARPNESS.Max = selectedCam.Sharpness.Max;
                videoParam.TeSHARPNESS.Min = selectedCam.Sharpness.Min;
                videoParam.TeSHARPNESS.TrackValueChaned += videoParam_TeSHARPNESS_TrackValueChaned;


                //Gamma

                videoParam.TeGamma.TrackValueChaned -= videoParam_TeGamma_TrackValueChaned;
                videoParam.TeGamma.Max = selectedCam.Gamma.Max;
                videoParam.TeGamma.Min = selectedCam.Gamma.Min;
                // Unlike hue, gamma keeps the camera's Max and only gains labels from
                // GetGammaListFor678.
                if (! (videoParam.TeGamma.Max == 255))
                {
                    videoParam.TeGamma.ValueTextDic = CamParams.GetGammaListFor678(videoParam.TeGamma.Max);
                }
                videoParam.TeGamma.TrackValueChaned += videoParam_TeGamma_TrackValueChaned;



                //保存参数
                if (videoParam.ckSaveVideoParam.Checked)
                {
                    // The index reads below go up to [11], so the list needs at least twelve
                    // entries. If it is null or empty, it is logged and refilled from the camera.
                    if (PUcurCameraParameter == null || PUcurCameraParameter.Count == 0)
                    {
                        LogHelper.WriteConsoleAndLogInfo("PUcurCameraParameter == null || PUcurCameraParameter.Count == 0");
                        PUcurCameraParameter = selectedCam.GetCameraParameter();
                    }

                    int cur_exposuretype = 1;
                    // The value 8 at index 1 selects mode 1: auto exposure is checked, and the
                    // exposure and gain sliders are disabled. Any other value selects mode 2:
                    // brightness is disabled, and exposure and gain are enabled and loaded from
                    // indexes 2 and 3.
                    if (PUcurCameraParameter[1] == 8)
                    {
                        cur_exposuretype = 1;
                    }
                    else
                    {
                        cur_exposuretype = 2;
                    }

                    if (cur_exposuretype == 1)
                    {
                    videoParam.CkExposure.Checked = true;
                        videoParam.TeExposure.Enabled = false;
                        videoParam.TeUVCGain.Enabled = false;
                    }
                    else
                    {
                        videoParam.TeBrightness.Enabled = false;
                        videoParam.CkExposure.Checked = false;
                        videoParam.TeExposure.Enabled = true;
                        videoParam.TeUVCGain.Enabled = true;

                        videoParam.TeExposure.Value = PUcurCameraParameter[2];                 //保存参数中的曝光时间  
                        videoParam.TeUVCGain.Value = PUcurCameraParameter[3];                  //保存参数中的增益大小
                    }
                 
                    // Removing and then adding the handler leaves exactly one subscription,
                    // whether it was attached zero times or once before.
                    videoParam.CkExposure.CheckedChanged -= videoParam_CkExposure_CheckedChanged;
                    videoParam.CkExposure.CheckedChanged += videoParam_CkExposure_CheckedChanged;

                    videoParam.TeExposure.TrackValueChaned -= videoParam_TeExposure_TrackValueChaned;
                    videoParam.TeExposure.TrackValueChaned += videoParam_TeExposure_TrackValueChaned;

                    //C399白平衡开关 4
                    var flag = true;
                    // Index 4 is the white-balance switch. Zero leaves CkWb unchecked and the R/B
                    // sliders enabled; any other value checks it and disables them.
                    if (PUcurCameraParameter[4] == 0) flag = false;
                    else flag = true;
                    // The checkbox handler is detached while Checked is set, so the restored state
                    // is not handled as a user change.
                    videoParam.CkWb.CheckedChanged -= videoParam_CkWb_CheckedChanged;
                    videoParam.CkWb.Checked = flag;
                    videoParam.CkWb.CheckedChanged += videoParam_CkWb_CheckedChanged;

                    videoParam.TeWBR.TrackValueChaned -= videoParam_TeWBR_IPCam_TrackValueChaned;
                    videoParam.TeWBB.TrackValueChaned -= videoParam_TeWBB_IPCam_TrackValueChaned;
                    videoParam.TeWBR.Value = PUcurCameraParameter[5];                             //保存参数中的白平衡R
                    videoParam.TeWBB.Value = PUcurCameraParameter[6];                             //保存参数中的白平衡B
                    videoParam.TeWBR.TrackValueChaned += videoParam_TeWBR_IPCam_TrackValueChaned;
                    videoParam.TeWBB.TrackValueChaned += videoParam_TeWBB_IPCam_TrackValueChaned;

                    videoParam.TeWBR.Enabled = !flag;
                    videoParam.TeWBB.Enabled = !flag;


                    // All remaining value handlers are detached before saved values are written,
                    // then reattached together once every slider holds its saved value.
                    videoParam.TeBrightness.TrackValueChaned -= videoParam_TeBrightness_TrackValueChaned;
                    videoParam.TeContrast.TrackValueChaned -= videoParam_TeContrast_TrackValueChaned;
                    videoParam.TeSaturation.TrackValueChaned -= videoParam_TeSaturation_TrackValueChaned;
                    videoParam.TeSHARPNESS.TrackValueChaned -= videoParam_TeSHARPNESS_TrackValueChaned;
                    videoParam.TeGamma.TrackValueChaned -= videoParam_TeGamma_TrackValueChaned;
                    videoParam.teHUE.TrackValueChaned -= videoParam_TeHUE_TrackValueChaned;


                    //BrightnessKey //保存参数中的0-63之间的值 


                    // 针对363 做转化
 
                    if (selectedCam.Gain.Max == 255)
                    {
                        // For a camera whose Gain.Max is 255, the stored brightness is converted
                        // to a position on the 0..63 slider; for other cameras it is used as is.
                        videoParam.TeBrightness.Value = Glabal.GetBrightnessKeyForUsb(selectedCam, PUcurCameraParameter[0]);

                    }
                    else
                    {
                        videoParam.TeBrightness.Value =   PUcurCameraParameter[0];
                    }
  


                    videoParam.TeContrast.Value = PUcurCameraParameter[7];                       //保存参数中的对比度
                    videoParam.teHUE.Value = PUcurCameraParameter[8];                            //保存参数中的色度
                    videoParam.TeSaturation.Value = PUcurCameraParameter[9];                     //保存参数中的饱和度
                    videoParam.TeSHARPNESS.Value = PUcurCameraParameter[10];                   //保存参数中的锐度
                    videoParam.TeGamma.Value = PUcurCameraParameter[11];                          //保存参数中的Gamma

                    videoParam.TeBrightness.TrackValueChaned += videoParam_TeBrightness_TrackValueChaned;
                    videoParam.TeContrast.TrackValueChaned += videoParam_TeContrast_TrackValueChaned;
                    videoParam.TeSaturation.TrackValueChaned += videoParam_TeSaturation_TrackValueChaned;
                    videoParam.TeSHARPNESS.TrackValueChaned += videoParam_TeSHARPNESS_TrackValueChaned;
                    videoParam.TeGamma.TrackValueChaned += videoParam_TeGamma_TrackValueChaned;
                    videoParam.teHUE.TrackValueChaned += videoParam_TeHUE_TrackValueChaned;
                }
                else
                {
                    // When saving is off, the gain slider's enabled state follows the
                    // auto-exposure checkbox, and the current list is written to the camera
                    // through SetCameraParameter with true as its second argument.
                    videoParam.TeUVCGain.Enabled = !videoParam.CkExposure.Checked;

                    selectedCam.SetCameraParameter(PUcurCameraParameter, true);
                }

                //防雾功能
                videoParam.CkANTIFOG.CheckedChanged -= videoParam_RdANTIFOG0_CheckedChanged;
                videoParam.CkANTIFOG.Visible = false;
                videoParam.CkANTIFOG.CheckedChanged += videoParam_RdANTIFOG0_CheckedChanged;

                videoParam.LbBLCLEVEL.Visible = false;
                videoParam.TeBLCLEVEL.Visible = false;

                videoParam.CK_ColorToBlack.Visible = false;
                videoParam.TeBacklightComp.Visible = false;


                //1200USB模式
                if (is_1200USBCamera == true)
                {
                    //读取工作模式
                    selectedCam.Aperture.Val = 453140;
                    // The work mode read from the camera is kept in USBCamera1200WorkMode and
                    // written to the INI file under the same name. WM_GetWorkMomde_ToOK is then
                    // posted to this form's own handle.
                    USBCamera1200WorkMode = selectedCam.Pan.Val;

                    WriteUSBCameraParmToINI("USBCamera1200WorkMode", USBCamera1200WorkMode.ToString());

                    PostMessage(Handle, WM_GetWorkMomde_ToOK, 0, "0");
                }

                if (selectedCam != null)
                {
                    // A chained assignment enables both the settings button and the panel. It
                    // undoes the disable applied when two cameras are selected.
                    btVideoSetting.Enabled = videoParam.Enabled = true;
                    Console.WriteLine("test111-2=把btVideoSetting.Enabled = videoParam.Enabled = true");
                }
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                // Exceptions are logged with their stack trace and not rethrown. The steps after
                // the failing one are skipped, so the caller continues with the panel as far as it
                // got.
                LogHelper.Info("Exception happened: " + ex.Message + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// 获取camera 里面的参数值并展示到互动界面的参数项目里面；同时获取二维码里面的内容
        /// </summary>
        private void Ge_VideoParm_Val_and_QDCodeToUI()
        {
            // Nothing is read without a selected camera; the later null checks in this method
            // therefore always find a camera.
            if (selectedCam == null) return;
       
   

            // With a second camera also selected, the button and panel are disabled here. They are
            // re-enabled at the end of this method or of IMX678_GetUI.
            if (selectedCam != null && TwoselectedCam != null)
            {
               btVideoSetting.Enabled = videoParam.Enabled = false;
            }
            // Only a missing or closed serial port causes a one-second wait; the method then
            // continues without checking the port again.
            if (selectedCam != null && selectedCam.comport != null && selectedCam.comport.IsOpen)
            {   
            }
            else
            {
                //如果COM口已经关闭，则等待一秒，等待打开
                DelaySeconds(1);
            }

            LogHelper.Info("selectedCam 是否为空2： " + selectedCam?.ToString());
            // The serial number is read before the model branches, so it is refreshed for every
            // model, including IMX678, which returns early.
            CameraSN = Get_SN();
            // IMX174_1 skips white-balance setup. IMX678 is handled entirely by IMX678_GetUI, so
            // nothing below runs for it. All other models take the white-balance setup that
            // follows.
            if (selectedCam != null && selectedCam.ExpType == DVS_MACHINE_TYPE.IMX174_1)
            {  

            }
            else if (selectedCam != null)
            {

                if (selectedCam.ExpType == DVS_MACHINE_TYPE.IMX678)
                {

                    IMX678_GetUI();

                    return;
                }

                videoParam.CkWb.CheckedChanged -= videoParam_CkWb_CheckedChanged;

                // A WhiteBalance.Flag of 1 checks auto white balance and disables the R, G and B
                // sliders; any other flag unchecks it and enables them.
                if (selectedCam.WhiteBalance.Flag == 1)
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
                videoParam.TeWBG.TrackValueChaned -= videoParam_TeWBG_IPCam_TrackValueChaned;
                videoParam.TeWBB.TrackValueChaned -= videoParam_TeWBB_IPCam_TrackValueChaned;


                // This is the same write-then-read sequence as in IMX678_GetUI: minimum, maximum,
                // then current value for R (Pan) and B (Tilt).
                selectedCam.Aperture.Val = 368680;
                videoParam.TeWBR.Min = selectedCam.Pan.Val;
                videoParam.TeWBB.Min = selectedCam.Tilt.Val;


                selectedCam.Aperture.Val = 409640;
                videoParam.TeWBR.Max = selectedCam.Pan.Val;
                videoParam.TeWBB.Max = selectedCam.Tilt.Val;

                selectedCam.Aperture.Val = 327720;
                videoParam.TeWBR.Value = selectedCam.Pan.Val;
                videoParam.TeWBB.Value = selectedCam.Tilt.Val;

                videoParam.TeWBR.TrackValueChaned += videoParam_TeWBR_IPCam_TrackValueChaned;
                videoParam.TeWBG.TrackValueChaned += videoParam_TeWBG_IPCam_TrackValueChaned;
                videoParam.TeWBB.TrackValueChaned += videoParam_TeWBB_IPCam_TrackValueChaned;
            }


         

            videoParam.CkExposure.CheckedChanged -= videoParam_CkExposure_CheckedChanged;
            // This runs for IMX174_1 as well. A flag of 1 enables brightness and disables exposure
            // and gain; any other flag does the reverse.
            if (selectedCam.Exposure.Flag == 1)  //自动曝光
            {
                videoParam.CkExposure.Checked = true;
                videoParam.TeExposure.Enabled = false;
                videoParam.TeBrightness.Enabled = true;

                videoParam.TeUVCGain.Enabled = false;
         
            }
            else
            {
                videoParam.CkExposure.Checked = false;
                videoParam.TeExposure.Enabled = true;

                videoParam.TeBrightness.Enabled = false;
                videoParam.TeUVCGain.Enabled = true;
            }
            videoParam.CkExposure.CheckedChanged += videoParam_CkExposure_CheckedChanged;



            videoParam.TeExposure.TrackValueChaned -= videoParam_TeExposure_TrackValueChaned;

            //1200USB模式
            if (is_1200USBCamera)
            {
                //1200USB
                videoParam.TeUVCGain.TrackValueChaned -= videoParam_TeUVCGain_TrackValueChaned;
                // Unlike the IMX678 path, this path also reads the current gain value, and it
                // always labels the slider with CamParams.UVCGainList.
                selectedCam.Aperture.Val = 455710;
                videoParam.TeUVCGain.Min = selectedCam.Pan.Val;

                selectedCam.Aperture.Val = 458270;
                videoParam.TeUVCGain.Max = selectedCam.Pan.Val;


                selectedCam.Aperture.Val = 453150;
                videoParam.TeUVCGain.Value = selectedCam.Pan.Val;
                //加载古怪变态的表值
                videoParam.TeUVCGain.ValueTextDic = CamParams.UVCGainList;
                videoParam.TeUVCGain.Visible = true;
                videoParam.TeUVCGain.TrackValueChaned += videoParam_TeUVCGain_TrackValueChaned;
            }
            else
            {
                videoParam.lbUVCGain.Visible = false;
                videoParam.TeUVCGain.Visible = false;
            }

            selectedCam.Aperture.Val = 409680;
            videoParam.TeExposure.Max = selectedCam.Pan.Val;

            selectedCam.Aperture.Val = 368720;
            videoParam.TeExposure.Min = selectedCam.Pan.Val;

            // Here the current exposure value is read from the camera; the IMX678 path sets it
            // only from saved parameters.
            selectedCam.Aperture.Val = 327760;
            videoParam.TeExposure.Value = selectedCam.Pan.Val;
            // IMX174_1 derives Exptype from the frame rate: at 30 fps it gets 8192, at 60 fps it
            // gets 88. Other models use their enum value.
            if(selectedCam.ExpType == DVS_MACHINE_TYPE.IMX174_1)
            {
                if (selectedCam.Get_pFps <= 31)
                    videoParam.TeExposure.Exptype = 8192;
                else
                    videoParam.TeExposure.Exptype = 88;
            }
            else
                videoParam.TeExposure.Exptype = (int)selectedCam.ExpType;
            
            videoParam.TeExposure.TrackValueChaned += videoParam_TeExposure_TrackValueChaned;

            videoParam.TeContrast.TrackValueChaned -= videoParam_TeContrast_TrackValueChaned;
            videoParam.TeContrast.Max = selectedCam.Contrast.Max;
            videoParam.TeContrast.Min = selectedCam.Contrast.Min;
            videoParam.TeContrast.Value = selectedCam.Contrast.Val;
            videoParam.TeContrast.TrackValueChaned += videoParam_TeContrast_TrackValueChaned;

            // IMX174_1 leaves the saturation and hue sliders as they were; every other model gets
            // range and current value from the camera.
            if (selectedCam.ExpType == DVS_MACHINE_TYPE.IMX174_1)
            {
         
            }
            else
            {
                videoParam.TeSaturation.TrackValueChaned -= videoParam_TeSaturation_TrackValueChaned;
                videoParam.TeSaturation.Max = selectedCam.Saturation.Max;
                videoParam.TeSaturation.Min = selectedCam.Saturation.Min;
                videoParam.TeSaturation.Value = selectedCam.Saturation.Val;
                videoParam.TeSaturation.TrackValueChaned += videoParam_TeSaturation_TrackValueChaned;


                videoParam.teHUE.TrackValueChaned -= videoParam_TeHUE_TrackValueChaned;
                videoParam.teHUE.Max = selectedCam.Hue.Max;
                videoParam.teHUE.Min = selectedCam.Hue.Min;
                videoParam.teHUE.Value = selectedCam.Hue.Val;
                videoParam.teHUE.TrackValueChaned += videoParam_TeHUE_TrackValueChaned;

            }


            // Sharpness and gamma take range and current value straight from the camera, with no
            // label lists on this path.
            videoParam.TeSHARPNESS.TrackValueChaned -= videoParam_TeSHARPNESS_TrackValueChaned;
            videoParam.TeSHARPNESS.Max = selectedCam.Sharpness.Max;
            videoParam.TeSHARPNESS.Min = selectedCam.Sharpness.Min;
            videoParam.TeSHARPNESS.Value = selectedCam.Sharpness.Val;
            videoParam.TeSHARPNESS.TrackValueChaned += videoParam_TeSHARPNESS_TrackValueChaned;


            videoParam.TeGamma.TrackValueChaned -= videoParam_TeGamma_TrackValueChaned;
            videoParam.TeGamma.Max = selectedCam.Gamma.Max;
            videoParam.TeGamma.Min = selectedCam.Gamma.Min;
            videoParam.TeGamma.Value = selectedCam.Gamma.Val;
            videoParam.TeGamma.TrackValueChaned += videoParam_TeGamma_TrackValueChaned;


            //防雾功能
            videoParam.CkANTIFOG.CheckedChanged -= videoParam_RdANTIFOG0_CheckedChanged;
            // Anti-fog is shown only when is_wx32 is set and PreviewRes equals exactly "3840×2160"
            // with the multiplication sign; a string written with the letter x does not match.
            if ( is_wx32 && selectedCam.PreviewRes == "3840×2160")
            {
                videoParam.CkANTIFOG.Visible = true;
                // After the code is written, Delay(1) runs before Pan.Val is read. Zero unchecks
                // anti-fog and any other value checks it, with the handler detached so this does
                // not reach it.
                selectedCam.Aperture.Val = 327830;
                Delay(1);
                var ANTIFOG = selectedCam.Pan.Val;  //读取防雾功能是否开启
                if (ANTIFOG == 0)
                {
                    videoParam.CkANTIFOG.Checked = false;
                }
                else
                {
                    videoParam.CkANTIFOG.Checked = true;
                }
            }
            else
            {
                videoParam.CkANTIFOG.Visible = false;
            }
            videoParam.CkANTIFOG.CheckedChanged += videoParam_RdANTIFOG0_CheckedChanged;





            videoParam.LbBLCLEVEL.Visible = false;
            videoParam.TeBLCLEVEL.Visible = false;

            videoParam.CK_ColorToBlack.Visible = false;
            videoParam.TeBacklightComp.Visible = false;


            //1200USB模式
            if (is_1200USBCamera == true)
            {
                //读取工作模式
                selectedCam.Aperture.Val = 453140;
                // The work mode is recorded exactly as on the IMX678 path.
                USBCamera1200WorkMode = selectedCam.Pan.Val;

                WriteUSBCameraParmToINI("USBCamera1200WorkMode", USBCamera1200WorkMode.ToString());

                PostMessage(Handle, WM_GetWorkMomde_ToOK, 0, "0");
            }

            if (selectedCam != null)
            { 
                btVideoSetting.Enabled = videoParam.Enabled = true;
                Console.WriteLine("test111-2=把btVideoSetting.Enabled = videoParam.Enabled = true");
            }
      

            Delay(100);
            // The brightness handler is detached until the range and value below are set, and
            // reattached on the final line.
            videoParam.TeBrightness.TrackValueChaned -= videoParam_TeBrightness_TrackValueChaned;
         
             LogHelper.Info("selectedCam 是否为空： " + selectedCam?.ToString());
           
            if (selectedCam != null)
            {
                selectedCam.Aperture.Val = 453140;
                var v = selectedCam.Pan.Val;


         

                // GetBrightnessAreaForUsb turns the camera's gain range into the slider range,
                // with Item1 as Min and Item2 as Max. GetBrightnessKeyForUsb then maps the current
                // Gain.Val to a slider position.
                var arr =   Glabal.GetBrightnessAreaForUsb(selectedCam, selectedCam.Gain.Min, selectedCam.Gain.Max)  ;

            
                
                videoParam.TeBrightness.Max = arr.Item2;
                videoParam.TeBrightness.Min = arr.Item1;
              var key=  Glabal.GetBrightnessKeyForUsb(selectedCam, selectedCam.Gain.Val);
                videoParam.TeBrightness.Value = key;

            }
            
        


            videoParam.TeBrightness.TrackValueChaned += videoParam_TeBrightness_TrackValueChaned;
        }

        
        #endregion
    }
}
