/*
 * Saves the active camera's video parameters to an INI file. It also applies a batch of
 * parameters, sent as one ampersand-joined string, to the selected USB camera. Saving takes one of
 * two paths. With a USB camera previewing in a visible window, it reads the videoParam panel's
 * controls. Otherwise it first fills shared fields from the IP camera through GetVideoParamsAll.
 * Every key goes under the VideoParam section and is written only when its control is visible, so
 * settings the current camera hides are simply not written.
 */
using System;
using System.Windows.Forms;
using Veltetec.oTool;
using System.Management;
using System.Net.Sockets;
using OpenCvSharp.Extensions;
using OpenCvSharp;
using System.Drawing.Drawing2D;
using ThoughtWorks.QRCode.Codec;
using System.Drawing.Imaging;
using System.Web;
using Microsoft.VisualBasic;
using System.Timers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using AForge.Video;
using System.Linq;


namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
         /// <summary>
         /// Writes one key per visible setting. Each write stands alone: if an exception is thrown
         /// partway, keys written before it stay in the file, the rest are skipped, and only a log
         /// entry shows it.
         /// </summary>
         private void SaveParamFile( string saveFilePaht)
         {
             try
             {
                 bool isStartUSBCam = IsUSBCamera_Previewing();
                 // The USB path needs all three conditions: a previewing camera, a non-null
                 // selectedCam, and a visible player at SelectedWindowIndex. If any one fails, the
                 // IP-camera path below runs instead, even when a USB camera is attached.
                 if (isStartUSBCam && selectedCam != null && wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible)
                 {
                     // is_1200USBCamera forces SliceMode to be saved even when the slice radio
                     // panel is hidden; the same flag forces the white balance block below.
                     if (videoParam.PlChRd1_BF_RD_GD.Visible || is_1200USBCamera)
                     {
                         if (selectedCam != null)
                         {
                             // Aperture is set before Pan is read, so the value stored under
                             // SliceMode is the one Pan reports after that write; keep the two
                             // statements in this order.
                             selectedCam.Aperture.Val = 453170;
                             oLang.WritePrivateProfileString("VideoParam", "SliceMode", selectedCam.Pan.Val.ToString(), saveFilePaht);
                         }
                     }
                     if (videoParam.CkExposure.Visible)
                     {
                         oLang.WritePrivateProfileString("VideoParam", "CkExposure", videoParam.CkExposure.Checked.ToString(), saveFilePaht);
                         oLang.WritePrivateProfileString("VideoParam", "TeExposure", this.videoParam.TeExposure.Value.ToString(), saveFilePaht);
                     }
                     // Only the red and blue gains are saved on this path; the IP-camera path also
                     // saves TeWBG.
                     if (videoParam.CkWb.Visible || is_1200USBCamera)
                     {
                         oLang.WritePrivateProfileString("VideoParam", "CkWb", videoParam.CkWb.Checked.ToString(), saveFilePaht);
                         oLang.WritePrivateProfileString("VideoParam", "TeWBR", this.videoParam.TeWBR.Value.ToString(), saveFilePaht);
                         oLang.WritePrivateProfileString("VideoParam", "TeWBB", this.videoParam.TeWBB.Value.ToString(), saveFilePaht);
                     }
                     // The remaining USB settings all come straight from the panel controls, so
                     // the file reflects what the panel shows rather than a fresh read from the
                     // device.
                     if (videoParam.TeBrightness.Visible)
                         oLang.WritePrivateProfileString("VideoParam", "TeBrightness", this.videoParam.TeBrightness.Value.ToString(), saveFilePaht);
                     if (this.videoParam.TeContrast.Visible)
                         oLang.WritePrivateProfileString("VideoParam", "TeContrast", this.videoParam.TeContrast.Value.ToString(), saveFilePaht);
                     if (this.videoParam.TeSaturation.Visible)
                         oLang.WritePrivateProfileString("VideoParam", "TeSaturation", this.videoParam.TeSaturation.Value.ToString(), saveFilePaht);
                     if (this.videoParam.TeSHARPNESS.Visible)
                         oLang.WritePrivateProfileString("VideoParam", "TeSHARPNESS", this.videoParam.TeSHARPNESS.Value.ToString(), saveFilePaht);
                     if (this.videoParam.TeGamma.Visible)
                         oLang.WritePrivateProfileString("VideoParam", "TeGamma", this.videoParam.TeGamma.Value.ToString(), saveFilePaht);
                     if (this.videoParam.teHUE.Visible)
                         oLang.WritePrivateProfileString("VideoParam", "TeHue", this.videoParam.teHUE.Value.ToString(), saveFilePaht);
                     if (this.videoParam.TeUVCGain.Visible)
                         oLang.WritePrivateProfileString("VideoParam", "TeUVCGain", this.videoParam.TeUVCGain.Value.ToString(), saveFilePaht);
                     if (videoParam.CkANTIFOG.Visible)
                     {
                         oLang.WritePrivateProfileString("VideoParam", "CkANTIFOG", videoParam.CkANTIFOG.Checked.ToString(), saveFilePaht);
                     }

                 }
                 else
                 {
                     // Fills the shared fields (CONTRAST, GAIN, BLCLEVEL, ANTIFOG, wExpTimeMax and
                     // the rest) from the first teacher IP camera before any key is written. If
                     // mTeacherIPCam is empty, the indexing throws, the catch logs it and nothing
                     // is saved.
                     GetVideoParamsAll(mServerHandle, ref isAec, ref expValue, ref wExpTimeMax, ref isAwb, ref wbR, ref wbG, ref wbB, ref BRIGHTNESS, ref MaxBrightness, ref HUE, ref CONTRAST, ref SHARPNESS,
                        ref GAMMA, ref SATURATION, ref AUTOBLC, ref BLCLEVEL, ref ANTIFOG, ref AGCLEVEL, ref G3MaxExpTime, ref ExpTimeS, ref GAIN, mTeacherIPCam[0].DirectConnect, mTeacherIPCam[0].Wan_CameraIP);
                     // An Rtsp_SliceMode of -1 is skipped, so no SliceMode key is written in that
                     // case.
                     if (this.videoParam.PlChRd1_BF_RD_GD.Visible && Rtsp_SliceMode != -1)
                     {
                         oLang.WritePrivateProfileString("VideoParam", "SliceMode", Rtsp_SliceMode.ToString(), saveFilePaht);
                     }
                     if (videoParam.CkExposure.Visible)
                     {
                         oLang.WritePrivateProfileString("VideoParam", "CkExposure", videoParam.CkExposure.Checked.ToString(), saveFilePaht);
                         oLang.WritePrivateProfileString("VideoParam", "TeExposure", this.videoParam.TeExposure.Value.ToString(), saveFilePaht);
                         // Only this path records the maximum exposure time alongside the exposure
                         // value.
                         oLang.WritePrivateProfileString("VideoParam", "TeExposure_wExpTimeMax", wExpTimeMax.ToString(), saveFilePaht);
                     }
                     if (videoParam.CkWb.Visible)
                     {
                         oLang.WritePrivateProfileString("VideoParam", "CkWb", videoParam.CkWb.Checked.ToString(), saveFilePaht);
                         oLang.WritePrivateProfileString("VideoParam", "TeWBR", this.videoParam.TeWBR.Value.ToString(), saveFilePaht);
                         oLang.WritePrivateProfileString("VideoParam", "TeWBB", this.videoParam.TeWBB.Value.ToString(), saveFilePaht);
                         oLang.WritePrivateProfileString("VideoParam", "TeWBG", this.videoParam.TeWBG.Value.ToString(), saveFilePaht);
                     }
                     if (videoParam.TeBrightness.Visible)
                         oLang.WritePrivateProfileString("VideoParam", "TeBrightness", this.videoParam.TeBrightness.Value.ToString(), saveFilePaht);
                     // From here on, contrast, saturation, sharpness, gamma and gain come from the
                     // values just fetched, while brightness, hue and the checkboxes still come
                     // from the panel. The keys keep the USB path's names, so both paths write the
                     // shared settings under the same keys.
                     if (this.videoParam.TeContrast.Visible)
                         oLang.WritePrivateProfileString("VideoParam", "TeContrast", CONTRAST.ToString(), saveFilePaht);
                     if (this.videoParam.TeSaturation.Visible)
                         oLang.WritePrivateProfileString("VideoParam", "TeSaturation", SATURATION.ToString(), saveFilePaht);
                     if (this.videoParam.TeSHARPNESS.Visible)
                         oLang.WritePrivateProfileString("VideoParam", "TeSHARPNESS", SHARPNESS.ToString(), saveFilePaht);
                     if (this.videoParam.TeGamma.Visible)
                         oLang.WritePrivateProfileString("VideoParam", "TeGamma", GAMMA.ToString(), saveFilePaht);
                     if (this.videoParam.teHUE.Visible)
                         oLang.WritePrivateProfileString("VideoParam", "TeHue", this.videoParam.teHUE.Value.ToString(), saveFilePaht);
                     if (this.videoParam.TeUVCGain.Visible)
                         oLang.WritePrivateProfileString("VideoParam", "TeUVCGain", GAIN.ToString(), saveFilePaht);
                     // Backlight level is saved under the key TeBacklightComp, not under the
                     // control's own name.
                     if (this.videoParam.TeBLCLEVEL.Visible)
                         oLang.WritePrivateProfileString("VideoParam", "TeBacklightComp", BLCLEVEL.ToString(), saveFilePaht);
                     if (this.videoParam.CK_ColorToBlack.Visible)
                         oLang.WritePrivateProfileString("VideoParam", "CK_ColorToBlack", this.videoParam.CK_ColorToBlack.Checked.ToString(), saveFilePaht);
                     if (videoParam.CkANTIFOG.Visible)
                     {
                         oLang.WritePrivateProfileString("VideoParam", "CkANTIFOG", videoParam.CkANTIFOG.Checked.ToString(), saveFilePaht);
                         // The anti-fog value fetched from the camera is saved next to the
                         // checkbox state.
                         oLang.WritePrivateProfileString("VideoParam", "CkANTIFOG_byAntiFog", ANTIFOG.ToString(), saveFilePaht);
                     }

                 }
             }
             catch (Exception ex)
             {
                 // Error91 is the label for this method's failures in the log; the full exception
                 // follows as a second entry.
                 writeLog("Error91");
                 writeLog(ex.ToString());
             }
         }
        #region 视频参数  前端QDE码
        /// <summary>
        /// 解析前端传过来的视频参数并更新视频窗口
        /// </summary>
        private void videoParam_btSetAllVideoParma_void()
        {
            //白平衡、曝光、亮度、对比度、饱和度、伽玛、色度、清晰度
            try
            {
                Delay(200);//延迟200毫秒
                string AllVideoParmSet_str1 = AllVideoParmSet_str.ToString();
                // Tokens have the form Key=value. Keys are matched by case-sensitive prefix, so
                // awbred=5 is ignored, while the auto on/off values below are compared in lower
                // case.
                string[] strPath = AllVideoParmSet_str1.Split('&');
                for (int i = 0; i < strPath.Length; i++)
                {

                    if (strPath[i].StartsWith("AutoAwb="))//自动白平衡
                    {
                        // Only manual or false, in any case, switch white balance to manual: flag
                        // 2, with CkWb saved as False. Any other value, including an empty one,
                        // selects flag 1 and saves True.
                        if (strPath[i].ToLower().Contains("autoawb=manual") || strPath[i].ToLower().Contains("autoawb=false"))
                        {
                            writeLog("test111-1=白平衡设为手动开始");
                            selectedCam.WhiteBalance.Flag = 2;
                            WriteUSBCameraParmToINI(this.videoParam.CkWb.Name.ToString(), "False");
                            writeLog("test111-1=白平衡设为手动结束");
                        }
                        else 
                        {
                            selectedCam.WhiteBalance.Flag = 1;
                            WriteUSBCameraParmToINI(this.videoParam.CkWb.Name.ToString(), "True");
                        }

                    }
                    else if (strPath[i].StartsWith("AwbRed="))//红色
                    {
                        writeLog("test111-1=白平衡设为R值开始");
                        // The matched prefix guarantees an '=', so value[1] exists. An empty or
                        // non-numeric value parses to 0. The int is cast to ushort before
                        // conversion, which wraps out-of-range input in the default unchecked
                        // context: 70000 becomes 4464 and -1 becomes 65535.
                        var value = strPath[i].Split('=');
                        int colorvalue = 0;
                        int.TryParse(value[1],out colorvalue);
                        colorvalue = mAWBUshortToInt((ushort)colorvalue);
                        this.videoParam.TeWBR.Value = colorvalue;
                        videoParam_TeWBR_void();
                        writeLog("test111-1=白平衡设为R值结束");
                    }
                    else if (strPath[i].StartsWith("AwbBlue="))//蓝色
                    {
                        writeLog("test111-1=白平衡设为B值开始");
                        // Blue follows the same parse, ushort cast and mAWBUshortToInt conversion
                        // as red, then goes to TeWBB and videoParam_TeWBB_void.
                        var value = strPath[i].Split('=');
                        int colorvalue = 0;
                        int.TryParse(value[1], out colorvalue);
                        colorvalue = mAWBUshortToInt((ushort)colorvalue);
                        this.videoParam.TeWBB.Value = colorvalue;
                        videoParam_TeWBB_void();
                        writeLog("test111-1=白平衡设为B值结束");
                    }
                    else if (strPath[i].StartsWith("AutoExp="))//自动曝光
                    {
                        // Uses the same manual/false test as white balance. The device property
                        // gets 2 for manual and 1 otherwise, the same pair used for
                        // WhiteBalance.Flag.
                        if (strPath[i].ToLower().Contains("autoexp=manual") || strPath[i].ToLower().Contains("autoexp=false"))
                        {
                            writeLog("test111-1=曝光开始");
                            oDshowEx.SetDeviceProperty(selectedCam.DevPtr, 1, 4, 12, 2, "");
                            writeLog("test111-1=曝光结束");
                        }
                        else 
                        { 
                        oDshowEx.SetDeviceProperty(selectedCam.DevPtr, 1, 4, 12, 1, "");
                        }

                    }
                    else if (strPath[i].StartsWith("ExpTime="))//曝光时间
                    {
                        writeLog("test111-1=曝光值开始");
                        var value = strPath[i].Split('=');
                        int expvalue = 0;
                        int.TryParse(value[1],out expvalue);
                        // The incoming exposure time is converted by Exposure_ExpTime_to_Value
                        // before it reaches the control, so the panel holds the converted value,
                        // not the raw one.
                        expvalue = Exposure_ExpTime_to_Value(expvalue);
                        this.videoParam.TeExposure.Value = expvalue;
                        // Aperture is set first. After a 20 ms wait, Pan receives the value read
                        // back from TeExposure rather than expvalue itself.
                        selectedCam.Aperture.Val = 80;
                        Delay(20);
                        selectedCam.Pan.Val = this.videoParam.TeExposure.Value;
                        writeLog("test111-1=曝光值结束");
                    }
                    else if (strPath[i].StartsWith("Brightness="))//亮度
                    {
                        writeLog("test111-1=亮度值开始");
                        var value = strPath[i].Split('=');
                        int brivalue = 0;
                        int.TryParse(value[1],out brivalue);
                        writeLog("test111-1=亮度值开始0");
                        this.videoParam.TeBrightness.Value = brivalue;
                        // The control keeps the received brightness, but a 0 is raised to 1 before
                        // it goes to the camera's Gain property. So Brightness=0 shows 0 on the
                        // panel and writes 1 to Gain.
                        if (brivalue == 0)
                            brivalue = 1;
                        selectedCam.Gain.Val = brivalue;
                        writeLog("test111-1=亮度值开始1");
                        writeLog("test111-1=亮度值开始3");
                        writeLog("test111-1=亮度值开始4");
                        writeLog("test111-1=亮度值结束");
                    }
                    else if (strPath[i].StartsWith("Contrast="))//对比度
                    {
                        writeLog("test111-1=对比度值开始");
                        var value = strPath[i].Split('=');
                        int colorvalue = 0;
                        int.TryParse(value[1], out colorvalue);
                        this.videoParam.TeContrast.Value = colorvalue;
                        // Contrast, saturation and gamma each go unchanged to both the panel
                        // control and the matching camera property, with no range check here.
                        selectedCam.Contrast.Val = colorvalue;
                        writeLog("test111-1=对比度值结束");
                    }
                    else if (strPath[i].StartsWith("Saturation="))//饱和度
                    {
                        writeLog("test111-1=饱和度值开始");
                        var value = strPath[i].Split('=');
                        int colorvalue = 0;
                        int.TryParse(value[1], out colorvalue);
                        this.videoParam.TeSaturation.Value = colorvalue;
                        selectedCam.Saturation.Val = colorvalue;
                        writeLog("test111-1=饱和度值结束");
                    }
                    else if (strPath[i].StartsWith("Gamma="))
                    {
                        writeLog("test111-1=伽玛值开始");
                        var value = strPath[i].Split('=');
                        int colorvalue = 0;
                        int.TryParse(value[1], out colorvalue);
                        this.videoParam.TeGamma.Value = colorvalue;
                        selectedCam.Gamma.Val = colorvalue;
                        writeLog("test111-1=伽玛值结束");
                    }
                    else if (strPath[i].StartsWith("Chroma="))//色度
                    {
                        writeLog("test111-1=色度值开始");
                        var value = strPath[i].Split('=');
                        int colorvalue = 0;
                        int.TryParse(value[1], out colorvalue);
                        // Chroma is applied to the Hue property and the teHUE control; Acutance
                        // below goes to Sharpness.
                        this.videoParam.teHUE.Value = colorvalue;
                        selectedCam.Hue.Val = colorvalue;
                        writeLog("test111-1=色度值结束");
                    }
                    else if (strPath[i].StartsWith("Acutance="))//清晰度
                    {
                        writeLog("test111-1=清晰度值开始");
                        var value = strPath[i].Split('=');
                        int colorvalue = 0;
                        int.TryParse(value[1], out colorvalue);
                        this.videoParam.TeSHARPNESS.Value = colorvalue;
                        selectedCam.Sharpness.Val = colorvalue;
                        writeLog("test111-1=清晰度值结束");
                    }
                    // Waits VERTRES after every token, including empty or unrecognised ones, so a
                    // trailing '&' still costs one wait.
                    Delay(VERTRES);
                }
                Delay(20);
                // When the panel is visible, the camera values are re-read and re-encoded at once
                // and the flag is cleared. When the panel is hidden, the flag is set to record
                // that this refresh was not done here.
                if (videoParam.Visible == true)
                {
                    isGe_VideoParm_Val_and_QDCodeToUI = false;
                    Ge_VideoParm_Val_and_QDCodeToUI();//重新获取参数值，并转为前端的QDE码
                }else
                {
                    isGe_VideoParm_Val_and_QDCodeToUI = true;
                }
                
            }
            catch (Exception ex)
            {
                // A null selectedCam or any failing call ends the loop here. Tokens before it
                // remain applied, later ones are not, and the final refresh step is skipped.
                writeLog("error1_111-1");
                writeLog(ex.ToString());
            }
        }


        #endregion 视频参数 前端QDE码
    }
}
