using AForge.Video;


using KoDrawLib;


using Microsoft.Office.Interop.Excel;

using Newtonsoft.Json;


using Veltetec.Properties;


using System.Drawing.Imaging;
using System.IO.Ports;
using System.Management;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;
using ThoughtWorks.QRCode.Codec;

//opencv
using OpenCvSharp;
using OpenCvSharp.Extensions;
using log4net;
using log4net.Config;
using System.Diagnostics.Eventing.Reader;
using System.ComponentModel.Design;
using Microsoft.VisualBasic;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
{
        void GetWordMode_VideoParm_Def()
        {
            //工作模式，白底黑字（0）/ 黑底白字（1）
            if (is_1200USBCamera)
            {
                workmod_Val = 1;
                return;
            }
            // Every Pan write in this method is preceded by a write to Aperture; the shown
            // sequence keeps that pairing, so keep it when adding or moving a mode switch.
            selectedCam.Aperture.Val = 327770;
            // The current Pan value is taken as the working mode before any switching, and is
            // written back at the end of the reading sequence, so it must be read here, before Pan
            // is touched.
            workmod_Val = selectedCam.Pan.Val;
            // In mode 0 the camera is switched to 1 and then back to 0 with a wait in between; in
            // any other mode it is set straight to 0. In both cases the GongYe values are then
            // read with Pan at 0.
            if (workmod_Val == 0)
            {
                selectedCam.Aperture.Val = LOGPIXELSY;
                selectedCam.Pan.Val = 1;
                Delay(MAX_PULL_ADDR_NUM);
                selectedCam.Aperture.Val = LOGPIXELSY;
                selectedCam.Pan.Val = 0;
            }
            else
            {
                selectedCam.Aperture.Val = LOGPIXELSY;
                selectedCam.Pan.Val = 0;
            }

            // Short wait so the camera settles on the new pattern before its image settings are
            // read back.
            Delay(1);

            //1. 读取工业镜头目前图像设定值。
            if (IsG3_FW && this.is_wx32==false)
            {
                G3_GongYe_Hue_DefalutVal = selectedCam.Hue.Val;
                G3_GongYe_Brightness_DefalutVal = selectedCam.Brightness.Val;
                G3_GongYe_Contrast_DefalutVal = selectedCam.Contrast.Val;
                G3_GongYe_Saturation_DefalutVal = selectedCam.Saturation.Val;
                G3_GongYe_Sharpness_DefalutVal = selectedCam.Sharpness.Val;
                G3_GongYe_Gamma_DefalutVal = selectedCam.Gamma.Val;
                G3_GongYe_Gain_DefalutVal = selectedCam.Gain.Val;
                // Auto white balance, auto exposure, B, R and exposure are not read from the
                // camera; they are fixed at true and 0 for every pattern.
                G3_GongYe_autoWhiteBalance_DefalutVal = true;
                G3_GongYe_B_DefalutVal = 0;
                G3_GongYe_R_DefalutVal = 0;
                G3_GongYe_autoExposure_DefalutVal = true;
                G3_GongYe_Exposure_DefalutVal = 0;
            }
            else if (IsG3_FW && this.is_wx32)
            {
                xw32_GongYe_Hue_DefalutVal = G3_GongYe_Hue_DefalutVal = selectedCam.Hue.Val;
                xw32_GongYe_Brightness_DefalutVal = G3_GongYe_Brightness_DefalutVal = selectedCam.Brightness.Val;
                xw32_GongYe_Contrast_DefalutVal = G3_GongYe_Contrast_DefalutVal = selectedCam.Contrast.Val;
                xw32_GongYe_Saturation_DefalutVal = G3_GongYe_Saturation_DefalutVal = selectedCam.Saturation.Val;
                xw32_GongYe_Sharpness_DefalutVal = G3_GongYe_Sharpness_DefalutVal = selectedCam.Sharpness.Val;
                xw32_GongYe_Gamma_DefalutVal = G3_GongYe_Gamma_DefalutVal = selectedCam.Gamma.Val;
                xw32_GongYe_Gain_DefalutVal = G3_GongYe_Gain_DefalutVal = selectedCam.Gain.Val;
                xw32_GongYe_autoWhiteBalance_DefalutVal = G3_GongYe_autoWhiteBalance_DefalutVal = true;
                xw32_GongYe_B_DefalutVal = G3_GongYe_B_DefalutVal = 0;
                xw32_GongYe_R_DefalutVal = G3_GongYe_R_DefalutVal = 0;
                xw32_GongYe_autoWhiteBalance_DefalutVal = G3_GongYe_autoExposure_DefalutVal = true;
                xw32_GongYe_Exposure_DefalutVal = G3_GongYe_Exposure_DefalutVal = 0;
            }

            // The longer wait comes before each Pan change and the one-unit wait after it; each
            // light pattern follows the same wait, Aperture, Pan, wait order.
            Delay(MAX_PULL_ADDR_NUM);
            selectedCam.Aperture.Val = LOGPIXELSY;
            // Pan 1 selects the reflected-light pattern that the ShenWu values belong to; the
            // reads that follow depend on this switch having taken effect.
            selectedCam.Pan.Val = 1;//‘被测面”_反光

            //2. 读取【光线反射：被测物体_反光_Illumination Ring Light照射】图像设定值
            Delay(1);
            if (IsG3_FW && this.is_wx32==false)
            {
                G3_ShenWu_Hue_DefalutVal = selectedCam.Hue.Val;
                G3_ShenWu_Brightness_DefalutVal = selectedCam.Brightness.Val;
                G3_ShenWu_Contrast_DefalutVal = selectedCam.Contrast.Val;
                G3_ShenWu_Saturation_DefalutVal = selectedCam.Saturation.Val;
                G3_ShenWu_Sharpness_DefalutVal = selectedCam.Sharpness.Val;
                G3_ShenWu_Gamma_DefalutVal = selectedCam.Gamma.Val;
                G3_ShenWu_Gain_DefalutVal = selectedCam.Gain.Val;
                G3_ShenWu_autoWhiteBalance_DefalutVal = true;
                G3_ShenWu_B_DefalutVal = 0;
                G3_ShenWu_R_DefalutVal = 0;
                G3_ShenWu_autoExposure_DefalutVal = true;
                G3_ShenWu_Exposure_DefalutVal = 0;
            }
            else if (IsG3_FW && this.is_wx32)
            {
                xw32_ShenWu_Hue_DefalutVal = G3_ShenWu_Hue_DefalutVal = selectedCam.Hue.Val;
                xw32_ShenWu_Brightness_DefalutVal = G3_ShenWu_Brightness_DefalutVal = selectedCam.Brightness.Val;
                xw32_ShenWu_Contrast_DefalutVal = G3_ShenWu_Contrast_DefalutVal = selectedCam.Contrast.Val;
                xw32_ShenWu_Saturation_DefalutVal= G3_ShenWu_Saturation_DefalutVal = selectedCam.Saturation.Val;
                xw32_ShenWu_Sharpness_DefalutVal= G3_ShenWu_Sharpness_DefalutVal = selectedCam.Sharpness.Val;
                xw32_ShenWu_Gamma_DefalutVal= G3_ShenWu_Gamma_DefalutVal = selectedCam.Gamma.Val;
                xw32_ShenWu_Gain_DefalutVal = G3_ShenWu_Gain_DefalutVal = selectedCam.Gain.Val;
                xw32_ShenWu_autoWhiteBalance_DefalutVal= G3_ShenWu_autoWhiteBalance_DefalutVal = true;
                xw32_ShenWu_B_DefalutVal = G3_ShenWu_B_DefalutVal = 0;
                xw32_ShenWu_R_DefalutVal = G3_ShenWu_R_DefalutVal = 0;
                xw32_ShenWu_autoExposure_DefalutVal = G3_ShenWu_autoExposure_DefalutVal = true;
                xw32_ShenWu_Exposure_DefalutVal = G3_ShenWu_Exposure_DefalutVal = 0;
            }

            Delay(MAX_PULL_ADDR_NUM);
            selectedCam.Aperture.Val = LOGPIXELSY;
            // Pan 2 selects the second reflected pattern; its values go into the ShenWu_2 fields.
            selectedCam.Pan.Val = 2;//‘被测面”_反光2（Faint Low Angle Ring Light pattern）

            //3. 读取【光线反射：被测物体_反光_Faint Low Angle Ring Light pattern 照射】图像设定值
            Delay(1);
            if (IsG3_FW && this.is_wx32==false)
            {
                G3_ShenWu_2_Hue_DefalutVal = selectedCam.Hue.Val;
                G3_ShenWu_2_Brightness_DefalutVal = selectedCam.Brightness.Val;
                G3_ShenWu_2_Contrast_DefalutVal = selectedCam.Contrast.Val;
                G3_ShenWu_2_Saturation_DefalutVal = selectedCam.Saturation.Val;
                G3_ShenWu_2_Sharpness_DefalutVal = selectedCam.Sharpness.Val;
                G3_ShenWu_2_Gamma_DefalutVal = selectedCam.Gamma.Val;
                G3_ShenWu_2_Gain_DefalutVal = selectedCam.Gain.Val;
                G3_ShenWu_2_autoWhiteBalance_DefalutVal = true;
                G3_ShenWu_2_B_DefalutVal = 0;
                G3_ShenWu_2_R_DefalutVal = 0;
                G3_ShenWu_2_autoExposure_DefalutVal = true;
                G3_ShenWu_2_Exposure_DefalutVal = 0;
            }
            else if (IsG3_FW && this.is_wx32)
            {
                xw32_ShenWu_2_Hue_DefalutVal = G3_ShenWu_2_Hue_DefalutVal = selectedCam.Hue.Val;
                xw32_ShenWu_2_Brightness_DefalutVal = G3_ShenWu_2_Brightness_DefalutVal = selectedCam.Brightness.Val;
                xw32_ShenWu_2_Contrast_DefalutVal = G3_ShenWu_2_Contrast_DefalutVal = selectedCam.Contrast.Val;
                xw32_ShenWu_2_Saturation_DefalutVal = G3_ShenWu_2_Saturation_DefalutVal = selectedCam.Saturation.Val;
                xw32_ShenWu_2_Sharpness_DefalutVal = G3_ShenWu_2_Sharpness_DefalutVal = selectedCam.Sharpness.Val;
                xw32_ShenWu_2_Gamma_DefalutVal = G3_ShenWu_2_Gamma_DefalutVal = selectedCam.Gamma.Val;
                xw32_ShenWu_2_Gain_DefalutVal = G3_ShenWu_2_Gain_DefalutVal = selectedCam.Gain.Val;
                xw32_ShenWu_2_autoWhiteBalance_DefalutVal = G3_ShenWu_2_autoWhiteBalance_DefalutVal = true;
                G3_ShenWu_2_B_DefalutVal = 0;
                G3_ShenWu_2_R_DefalutVal = 0;
                xw32_ShenWu_2_autoExposure_DefalutVal = G3_ShenWu_2_autoExposure_DefalutVal = true;
                G3_ShenWu_2_Exposure_DefalutVal = 0;
            }

            Delay(MAX_PULL_ADDR_NUM);
            selectedCam.Aperture.Val = LOGPIXELSY;
            // Puts the camera back into the working mode captured at the start, before anything is
            // written to disk, so a slow or failing file write cannot leave the camera on a test
            // pattern.
            selectedCam.Pan.Val = workmod_Val;//‘恢复初始值”

            //save to ini file
            bool isEqual= false;
            if (IsG3_FW && this.is_wx32==false)
            {
                string videoCam_G3_GongYe_Hue_DefalutVal;
                string videoCam_G3_GongYe_Brightness_DefalutVal;
                string videoCam_G3_GongYe_Contrast_DefalutVal;
                string videoCam_G3_GongYe_Saturation_DefalutVal;
                string videoCam_G3_GongYe_Sharpness_DefalutVal;
                string videoCam_G3_GongYe_Gamma_DefalutVal;
                string videoCam_G3_GongYe_Gain_DefalutVal;

                string videoCam_G3_ShenWu_Hue_DefalutVal;
                string videoCam_G3_ShenWu_Brightness_DefalutVal;
                string videoCam_G3_ShenWu_Contrast_DefalutVal;
                string videoCam_G3_ShenWu_Saturation_DefalutVal;
                string videoCam_G3_ShenWu_Sharpness_DefalutVal;
                string videoCam_G3_ShenWu_Gamma_DefalutVal;
                string videoCam_G3_ShenWu_Gain_DefalutVal;

                string videoCam_G3_ShenWu_2_Hue_DefalutVal;
                string videoCam_G3_ShenWu_2_Brightness_DefalutVal;
                string videoCam_G3_ShenWu_2_Contrast_DefalutVal;
                string videoCam_G3_ShenWu_2_Saturation_DefalutVal;
                string videoCam_G3_ShenWu_2_Sharpness_DefalutVal;
                string videoCam_G3_ShenWu_2_Gamma_DefalutVal;
                string videoCam_G3_ShenWu_2_Gain_DefalutVal;

                // All defaults live in the product's own file under the setting\app folder, named
                // after AppProductName, in the VideoParam section.
                videoCam_G3_GongYe_Hue_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Hue_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_G3_GongYe_Brightness_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Brightness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_G3_GongYe_Contrast_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Contrast_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_G3_GongYe_Saturation_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Saturation_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_G3_GongYe_Sharpness_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Sharpness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_G3_GongYe_Gamma_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Gamma_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_G3_GongYe_Gain_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Gain_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");

                videoCam_G3_ShenWu_Hue_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Hue_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_G3_ShenWu_Brightness_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Brightness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_G3_ShenWu_Contrast_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Contrast_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_G3_ShenWu_Saturation_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Saturation_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_G3_ShenWu_Sharpness_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Sharpness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_G3_ShenWu_Gamma_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Gamma_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_G3_ShenWu_Gain_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Gain_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");

                videoCam_G3_ShenWu_2_Hue_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_2_Hue_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_G3_ShenWu_2_Brightness_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_2_Brightness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_G3_ShenWu_2_Contrast_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_2_Contrast_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_G3_ShenWu_2_Saturation_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_2_Saturation_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_G3_ShenWu_2_Sharpness_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_2_Sharpness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_G3_ShenWu_2_Gamma_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_2_Gamma_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_G3_ShenWu_2_Gain_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_2_Gain_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");


                // isEqual ends up true when any compared camera value differs from its stored
                // text, or when the ShenWu_2 gain differs; it does not mean the values match. Both
                // Hue values for ShenWu and ShenWu_2 are left out of this comparison, so a change
                // in only those two never triggers the rewrite by itself.
                if (!(!(videoCam_G3_GongYe_Hue_DefalutVal != G3_GongYe_Hue_DefalutVal.ToString()) && !(videoCam_G3_GongYe_Brightness_DefalutVal != G3_GongYe_Brightness_DefalutVal.ToString()) && !(videoCam_G3_GongYe_Contrast_DefalutVal != G3_GongYe_Contrast_DefalutVal.ToString()) && !(videoCam_G3_GongYe_Saturation_DefalutVal != G3_GongYe_Saturation_DefalutVal.ToString()) && !(videoCam_G3_GongYe_Sharpness_DefalutVal != G3_GongYe_Sharpness_DefalutVal.ToString()) && !(videoCam_G3_GongYe_Gamma_DefalutVal != G3_GongYe_Gamma_DefalutVal.ToString()) && !(videoCam_G3_GongYe_Gain_DefalutVal != G3_GongYe_Gain_DefalutVal.ToString()) && !(videoCam_G3_ShenWu_Brightness_DefalutVal != G3_ShenWu_Brightness_DefalutVal.ToString()) && !(videoCam_G3_ShenWu_Contrast_DefalutVal != G3_ShenWu_Contrast_DefalutVal.ToString()) && !(videoCam_G3_ShenWu_Saturation_DefalutVal != G3_ShenWu_Saturation_DefalutVal.ToString()) && !(videoCam_G3_ShenWu_Sharpness_DefalutVal != G3_ShenWu_Sharpness_DefalutVal.ToString()) && !(videoCam_G3_ShenWu_Gamma_DefalutVal != G3_ShenWu_Gamma_DefalutVal.ToString()) && !(videoCam_G3_ShenWu_Gain_DefalutVal != G3_ShenWu_Gain_DefalutVal.ToString()) && !(videoCam_G3_ShenWu_2_Brightness_DefalutVal != G3_ShenWu_2_Brightness_DefalutVal.ToString()) && !(videoCam_G3_ShenWu_2_Contrast_DefalutVal != G3_ShenWu_2_Contrast_DefalutVal.ToString()) && !(videoCam_G3_ShenWu_2_Saturation_DefalutVal != G3_ShenWu_2_Saturation_DefalutVal.ToString()) && !(videoCam_G3_ShenWu_2_Sharpness_DefalutVal != G3_ShenWu_2_Sharpness_DefalutVal.ToString()) && !(videoCam_G3_ShenWu_2_Gamma_DefalutVal != G3_ShenWu_2_Gamma_DefalutVal.ToString())) || videoCam_G3_ShenWu_2_Gain_DefalutVal != G3_ShenWu_2_Gain_DefalutVal.ToString())
                {
                    isEqual = true;

                }
                // When raised, the live "_Val" settings in section G3 are overwritten with the
                // freshly read values, and the VideoParam defaults are updated too, so the next
                // run compares against what was just read.
                if (isEqual)
                {
                    oLang.WritePrivateProfileString("G3", "G3_GongYe_Hue_Val", G3_GongYe_Hue_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("G3", "G3_GongYe_Brightness_Val", G3_GongYe_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("G3", "G3_GongYe_Contrast_Val", G3_GongYe_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("G3", "G3_GongYe_Saturation_Val", G3_GongYe_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("G3", "G3_GongYe_Sharpness_Val", G3_GongYe_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("G3", "G3_GongYe_Gamma_Val", G3_GongYe_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("G3", "G3_GongYe_Gain_Val", G3_GongYe_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");

                    // The fixed automatic and zero values are written as plain text to match the
                    // constants assigned when the patterns were read.
                    oLang.WritePrivateProfileString("G3", "G3_GongYe_autoWhiteBalance_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("G3", "G3_GongYe_B_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("G3", "G3_GongYe_R_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("G3", "G3_GongYe_autoExposure_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("G3", "G3_GongYe_Exposure_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");

                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_Hue_Val", G3_ShenWu_Hue_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_Brightness_Val", G3_ShenWu_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_Contrast_Val", G3_ShenWu_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_Saturation_Val", G3_ShenWu_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_Sharpness_Val", G3_ShenWu_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_Gamma_Val", G3_ShenWu_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_Gain_Val", G3_ShenWu_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");

                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_autoWhiteBalance_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_B_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_R_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_autoExposure_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_Exposure_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");

                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Hue_Val", G3_ShenWu_2_Hue_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Brightness_Val", G3_ShenWu_2_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Contrast_Val", G3_ShenWu_2_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Saturation_Val", G3_ShenWu_2_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Sharpness_Val", G3_ShenWu_2_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Gamma_Val", G3_ShenWu_2_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Gain_Val", G3_ShenWu_2_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");

                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_autoWhiteBalance_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_B_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_R_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_autoExposure_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Exposure_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");


                    // The VideoParam keys written here are the same keys read back above for the
                    // comparison on the next start.
                    oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Hue_DefalutVal", G3_GongYe_Hue_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Brightness_DefalutVal", G3_GongYe_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Contrast_DefalutVal", G3_GongYe_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Saturation_DefalutVal", G3_GongYe_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Sharpness_DefalutVal", G3_GongYe_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Gamma_DefalutVal", G3_GongYe_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Gain_DefalutVal", G3_GongYe_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");

                    oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Hue_DefalutVal", G3_ShenWu_Hue_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Brightness_DefalutVal", G3_ShenWu_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Contrast_DefalutVal", G3_ShenWu_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Saturation_DefalutVal", G3_ShenWu_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Sharpness_DefalutVal", G3_ShenWu_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Gamma_DefalutVal", G3_ShenWu_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Gain_DefalutVal", G3_ShenWu_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");

                    oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_2_Hue_DefalutVal", G3_ShenWu_2_Hue_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_2_Brightness_DefalutVal", G3_ShenWu_2_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_2_Contrast_DefalutVal", G3_ShenWu_2_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_2_Saturation_DefalutVal", G3_ShenWu_2_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_2_Sharpness_DefalutVal", G3_ShenWu_2_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_2_Gamma_DefalutVal", G3_ShenWu_2_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_2_Gain_DefalutVal", G3_ShenWu_2_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                }
            }
            else if (IsG3_FW && this.is_wx32)
            {

                string videoCam_XW32_GongYe_Hue_DefalutVal;
                string videoCam_XW32_GongYe_Brightness_DefalutVal;
                string videoCam_XW32_GongYe_Contrast_DefalutVal;
                string videoCam_XW32_GongYe_Saturation_DefalutVal;
                string videoCam_XW32_GongYe_Sharpness_DefalutVal;
                string videoCam_XW32_GongYe_Gamma_DefalutVal;
                string videoCam_XW32_GongYe_Gain_DefalutVal;

                string videoCam_XW32_ShenWu_Hue_DefalutVal;
                string videoCam_XW32_ShenWu_Brightness_DefalutVal;
                string videoCam_XW32_ShenWu_Contrast_DefalutVal;
                string videoCam_XW32_ShenWu_Saturation_DefalutVal;
                string videoCam_XW32_ShenWu_Sharpness_DefalutVal;
                string videoCam_XW32_ShenWu_Gamma_DefalutVal;
                string videoCam_XW32_ShenWu_Gain_DefalutVal;

                string videoCam_XW32_ShenWu_2_Hue_DefalutVal;
                string videoCam_XW32_ShenWu_2_Brightness_DefalutVal;
                string videoCam_XW32_ShenWu_2_Contrast_DefalutVal;
                string videoCam_XW32_ShenWu_2_Saturation_DefalutVal;
                string videoCam_XW32_ShenWu_2_Sharpness_DefalutVal;
                string videoCam_XW32_ShenWu_2_Gamma_DefalutVal;
                string videoCam_XW32_ShenWu_2_Gain_DefalutVal;

                // The xw32 defaults are kept under their own keys in the VideoParam section,
                // separate from the G3 keys, even though both sets of fields were filled with the
                // same readings.
                videoCam_XW32_GongYe_Hue_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Hue_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_XW32_GongYe_Brightness_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Brightness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_XW32_GongYe_Contrast_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Contrast_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_XW32_GongYe_Saturation_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Saturation_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_XW32_GongYe_Sharpness_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Sharpness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_XW32_GongYe_Gamma_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Gamma_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_XW32_GongYe_Gain_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Gain_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");

                videoCam_XW32_ShenWu_Hue_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Hue_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_XW32_ShenWu_Brightness_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Brightness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_XW32_ShenWu_Contrast_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Contrast_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_XW32_ShenWu_Saturation_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Saturation_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_XW32_ShenWu_Sharpness_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Sharpness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_XW32_ShenWu_Gamma_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Gamma_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_XW32_ShenWu_Gain_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Gain_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");

                videoCam_XW32_ShenWu_2_Hue_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_2_Hue_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_XW32_ShenWu_2_Brightness_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_2_Brightness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_XW32_ShenWu_2_Contrast_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_2_Contrast_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_XW32_ShenWu_2_Saturation_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_2_Saturation_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_XW32_ShenWu_2_Sharpness_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_2_Sharpness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_XW32_ShenWu_2_Gamma_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_2_Gamma_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                videoCam_XW32_ShenWu_2_Gain_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_2_Gain_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");

                // Same rule as the G3 branch: the flag is raised on any difference, and the ShenWu
                // and ShenWu_2 hue values take no part in deciding it. The comparison is text
                // against the integer's ToString(), so a stored "050" and a camera value of 50
                // count as different.
                if (!(!(videoCam_XW32_GongYe_Hue_DefalutVal != xw32_GongYe_Hue_DefalutVal.ToString()) && !(videoCam_XW32_GongYe_Brightness_DefalutVal != xw32_GongYe_Brightness_DefalutVal.ToString()) && !(videoCam_XW32_GongYe_Contrast_DefalutVal != xw32_GongYe_Contrast_DefalutVal.ToString()) && !(videoCam_XW32_GongYe_Saturation_DefalutVal != xw32_GongYe_Saturation_DefalutVal.ToString()) && !(videoCam_XW32_GongYe_Sharpness_DefalutVal != xw32_GongYe_Sharpness_DefalutVal.ToString()) && !(videoCam_XW32_GongYe_Gamma_DefalutVal != xw32_GongYe_Gamma_DefalutVal.ToString()) && !(videoCam_XW32_GongYe_Gain_DefalutVal != xw32_GongYe_Gain_DefalutVal.ToString()) && !(videoCam_XW32_ShenWu_Brightness_DefalutVal != xw32_ShenWu_Brightness_DefalutVal.ToString()) && !(videoCam_XW32_ShenWu_Contrast_DefalutVal != xw32_ShenWu_Contrast_DefalutVal.ToString()) && !(videoCam_XW32_ShenWu_Saturation_DefalutVal != xw32_ShenWu_Saturation_DefalutVal.ToString()) && !(videoCam_XW32_ShenWu_Sharpness_DefalutVal != xw32_ShenWu_Sharpness_DefalutVal.ToString()) && !(videoCam_XW32_ShenWu_Gamma_DefalutVal != xw32_ShenWu_Gamma_DefalutVal.ToString()) && !(videoCam_XW32_ShenWu_Gain_DefalutVal != xw32_ShenWu_Gain_DefalutVal.ToString()) && !(videoCam_XW32_ShenWu_2_Brightness_DefalutVal != xw32_ShenWu_2_Brightness_DefalutVal.ToString()) && !(videoCam_XW32_ShenWu_2_Contrast_DefalutVal != xw32_ShenWu_2_Contrast_DefalutVal.ToString()) && !(videoCam_XW32_ShenWu_2_Saturation_DefalutVal != xw32_ShenWu_2_Saturation_DefalutVal.ToString()) && !(videoCam_XW32_ShenWu_2_Sharpness_DefalutVal != xw32_ShenWu_2_Sharpness_DefalutVal.ToString()) && !(videoCam_XW32_ShenWu_2_Gamma_DefalutVal != xw32_ShenWu_2_Gamma_DefalutVal.ToString())) || videoCam_XW32_ShenWu_2_Gain_DefalutVal != xw32_ShenWu_2_Gain_DefalutVal.ToString())
                {
                    isEqual = true;

                }

                // Rewrites the xw32 section and the xw32 VideoParam defaults in the same order as
                // the G3 branch, working values first and defaults after.
                if (isEqual)
                {
                    oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Hue_Val", xw32_GongYe_Hue_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Brightness_Val", xw32_GongYe_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Contrast_Val", xw32_GongYe_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Saturation_Val", xw32_GongYe_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Sharpness_Val", xw32_GongYe_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Gamma_Val", xw32_GongYe_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Gain_Val", xw32_GongYe_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");

                    oLang.WritePrivateProfileString("xw32", "xw32_GongYe_autoWhiteBalance_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("xw32", "xw32_GongYe_B_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("xw32", "xw32_GongYe_R_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("xw32", "xw32_GongYe_autoExposure_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Exposure_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");

                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Hue_Val", xw32_ShenWu_Hue_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Brightness_Val", xw32_ShenWu_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Contrast_Val", xw32_ShenWu_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Saturation_Val", xw32_ShenWu_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Sharpness_Val", xw32_ShenWu_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Gamma_Val", xw32_ShenWu_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Gain_Val", xw32_ShenWu_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");

                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_autoWhiteBalance_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_B_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_R_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_autoExposure_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Exposure_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");

                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Hue_Val", xw32_ShenWu_2_Hue_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Brightness_Val", xw32_ShenWu_2_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Contrast_Val", xw32_ShenWu_2_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Saturation_Val", xw32_ShenWu_2_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Sharpness_Val", xw32_ShenWu_2_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Gamma_Val", xw32_ShenWu_2_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Gain_Val", xw32_ShenWu_2_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");

                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_autoWhiteBalance_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_B_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_R_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_autoExposure_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Exposure_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini");


                    oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Hue_DefalutVal", xw32_GongYe_Hue_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Brightness_DefalutVal", xw32_GongYe_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Contrast_DefalutVal", xw32_GongYe_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Saturation_DefalutVal", xw32_GongYe_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Sharpness_DefalutVal", xw32_GongYe_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Gamma_DefalutVal", xw32_GongYe_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Gain_DefalutVal", xw32_GongYe_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");

                    oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Hue_DefalutVal", xw32_ShenWu_Hue_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Brightness_DefalutVal", xw32_ShenWu_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Contrast_DefalutVal", xw32_ShenWu_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Saturation_DefalutVal", xw32_ShenWu_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Sharpness_DefalutVal", xw32_ShenWu_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Gamma_DefalutVal", xw32_ShenWu_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Gain_DefalutVal", xw32_ShenWu_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");

                    oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_2_Hue_DefalutVal", xw32_ShenWu_2_Hue_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_2_Brightness_DefalutVal", xw32_ShenWu_2_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_2_Contrast_DefalutVal", xw32_ShenWu_2_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_2_Saturation_DefalutVal", xw32_ShenWu_2_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_2_Sharpness_DefalutVal", xw32_ShenWu_2_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_2_Gamma_DefalutVal", xw32_ShenWu_2_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                    oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_2_Gain_DefalutVal", xw32_ShenWu_2_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini");
                }
            }
            // The white balance and exposure flags are set after the files are handled and apply
            // no matter which branch ran, including when nothing was written.
            selectedCam.WhiteBalance.Flag = 1;


            selectedCam.Exposure.Flag = 1;


            // Only the wx32 camera gets this extra step: it is switched again, and if Pan then
            // reads 1 it is set back to 0 after a wait.
            if (is_wx32)
            {
                selectedCam.Aperture.Val = 327830;//工业模式
                Delay(1);
                // Pan is read back after the one-unit wait, so the check sees the value the camera
                // reports after the Aperture write.
                int defaultPan= selectedCam.Pan.Val;
                if (defaultPan == 1)
                {
                    selectedCam.Aperture.Val = 150;
                    // This wait between the Aperture write and the Pan write uses VERTRES instead
                    // of the longer delay used earlier.
                    Delay(VERTRES);
                    selectedCam.Pan.Val = 0;
                }
            }
        }
}
}
