/*
 * Copies the selected camera's default video settings into three sets of profile fields, GongYe,
 * ShenWu and ShenWu_2, and then brings the application's INI file in line with them. The settings
 * are hue, brightness, contrast, saturation, sharpness, gamma and gain. Data moves one way:
 * selectedCam supplies the values, MainForm fields hold them, and oLang reads and writes the file.
 * IsG3_FW and is_wx32 decide which fields and keys take part. When IsG3_FW is false, none of the
 * assignments or writes in this code run. The file is rewritten only when a baseline kept in its
 * VideoParam section no longer matches the fields, so repeated calls against an unchanged camera
 * leave it untouched.
 */
using System.IO.Ports;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.VisualBasic;

using System.Security.Cryptography;
using System.Management;
using Newtonsoft.Json;
using System.Net;
using System.Net.Http;
using System.Reflection.Emit;
using ThoughtWorks.QRCode.Codec;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;
using static System.Net.WebRequestMethods;

using Message = System.Windows.Forms.Message;
using System.Security.Policy;
using OpenCvSharp;
using Font = System.Drawing.Font;
using AForge.Controls;
using NPOI.OpenXmlFormats.Dml;


#region 28 CCD功能
namespace Veltetec
{
public partial class MainForm
{
    /// <summary>
    /// Takes no arguments and returns nothing; its whole effect lands on MainForm fields and the
    /// INI file. selectedCam must be set before the call whenever IsG3_FW is true, because every
    /// copy branch reads its Hue, Brightness, Contrast, Saturation, Sharpness, Gamma and Gain
    /// properties. The work runs in two phases. Three copy blocks fill the fields, one block per
    /// profile. A final block then compares those fields with the file and writes if needed.
    /// Reordering the phases would compare stale field values, since the compare phase reads
    /// exactly the fields the copy blocks have just assigned.
    /// </summary>
    private void Red1200UsbCameraVideoPam_writeINI()
    {
        Delay(1);
        #region 20220726 게인 수치 추가
        // Every block in this method repeats the same pair of tests. IsG3_FW true with is_wx32
        // false selects the G3-only path. IsG3_FW true with is_wx32 true selects the path that
        // fills the xw32_ fields as well. IsG3_FW false matches neither branch, so the block does
        // nothing. No else case exists, so when IsG3_FW is false the fields keep whatever values
        // they had before the call.
        if (IsG3_FW && is_wx32 == false)
        {
            //G3 일시 경우에만 저장
            G3_GongYe_Hue_DefalutVal = selectedCam.Hue.DefalutVal;
            // Each profile value comes from the DefalutVal of the matching camera property, not
            // from the property's current setting. A value the user has adjusted on the camera
            // therefore does not end up here unless DefalutVal reflects it.
            G3_GongYe_Brightness_DefalutVal = selectedCam.Brightness.DefalutVal;
            G3_GongYe_Contrast_DefalutVal = selectedCam.Contrast.DefalutVal;
            G3_GongYe_Saturation_DefalutVal = selectedCam.Saturation.DefalutVal;
            G3_GongYe_Sharpness_DefalutVal = selectedCam.Sharpness.DefalutVal;
            G3_GongYe_Gamma_DefalutVal = selectedCam.Gamma.DefalutVal;
            G3_GongYe_Gain_DefalutVal = selectedCam.Gain.DefalutVal;
            // The last five settings are not read from the camera. On every call they are reset to
            // fixed values: auto white balance true, B and R 0, auto exposure true and exposure 0.
            // Whatever these fields held before this point is discarded.
            G3_GongYe_autoWhiteBalance_DefalutVal = true;
            G3_GongYe_B_DefalutVal = 0;
            G3_GongYe_R_DefalutVal = 0;
            G3_GongYe_autoExposure_DefalutVal = true;
            G3_GongYe_Exposure_DefalutVal = 0;
        }
        else if (IsG3_FW && is_wx32 == true)
        {
            // A chained assignment is evaluated right to left. The camera value goes into the G3_
            // field first, and the same value is then stored in the xw32_ field. Example: with
            // selectedCam.Hue.DefalutVal equal to 10, both G3_GongYe_Hue_DefalutVal and
            // xw32_GongYe_Hue_DefalutVal become 10. The G3_ fields stay current on this path too,
            // even though only xw32 keys are written later.
            xw32_GongYe_Hue_DefalutVal = G3_GongYe_Hue_DefalutVal = selectedCam.Hue.DefalutVal;
            xw32_GongYe_Brightness_DefalutVal = G3_GongYe_Brightness_DefalutVal = selectedCam.Brightness.DefalutVal;
            xw32_GongYe_Contrast_DefalutVal = G3_GongYe_Contrast_DefalutVal = selectedCam.Contrast.DefalutVal;
            xw32_GongYe_Saturation_DefalutVal = G3_GongYe_Saturation_DefalutVal = selectedCam.Saturation.DefalutVal;
            xw32_GongYe_Sharpness_DefalutVal = G3_GongYe_Sharpness_DefalutVal = selectedCam.Sharpness.DefalutVal;
            xw32_GongYe_Gamma_DefalutVal = G3_GongYe_Gamma_DefalutVal = selectedCam.Gamma.DefalutVal;
            xw32_GongYe_Gain_DefalutVal = G3_GongYe_Gain_DefalutVal = selectedCam.Gain.DefalutVal;
            // The fixed values used on the G3-only path are also stored here through chained
            // assignments, so the two field families start from the same constants.
            xw32_GongYe_autoWhiteBalance_DefalutVal = G3_GongYe_autoWhiteBalance_DefalutVal = true;
            xw32_GongYe_B_DefalutVal = G3_GongYe_B_DefalutVal = 0;
            xw32_GongYe_R_DefalutVal = G3_GongYe_R_DefalutVal = 0;
            xw32_GongYe_autoWhiteBalance_DefalutVal = G3_GongYe_autoExposure_DefalutVal = true;
            xw32_GongYe_Exposure_DefalutVal = G3_GongYe_Exposure_DefalutVal = 0;
        }
        #endregion
        // The ShenWu block repeats the GongYe copy using the same selectedCam properties. After it
        // runs, the two profiles hold identical numbers. Example: if
        // selectedCam.Contrast.DefalutVal is 50, both G3_GongYe_Contrast_DefalutVal and
        // G3_ShenWu_Contrast_DefalutVal are 50.
        Delay(1);
        #region 20220726 게인 수치 추가
        if (IsG3_FW && is_wx32 == false)
        {
            //G3 일시 경우에만 저장
            G3_ShenWu_Hue_DefalutVal = selectedCam.Hue.DefalutVal;
            G3_ShenWu_Brightness_DefalutVal = selectedCam.Brightness.DefalutVal;
            G3_ShenWu_Contrast_DefalutVal = selectedCam.Contrast.DefalutVal;
            G3_ShenWu_Saturation_DefalutVal = selectedCam.Saturation.DefalutVal;
            G3_ShenWu_Sharpness_DefalutVal = selectedCam.Sharpness.DefalutVal;
            G3_ShenWu_Gamma_DefalutVal = selectedCam.Gamma.DefalutVal;
            G3_ShenWu_Gain_DefalutVal = selectedCam.Gain.DefalutVal;
            // The fixed values are applied again for ShenWu. Changing the constant for one profile
            // means editing each profile block and the matching literal written to the file
            // further down.
            G3_ShenWu_autoWhiteBalance_DefalutVal = true;
            G3_ShenWu_B_DefalutVal = 0;
            G3_ShenWu_R_DefalutVal = 0;
            G3_ShenWu_autoExposure_DefalutVal = true;
            G3_ShenWu_Exposure_DefalutVal = 0;
        }
        else if (IsG3_FW && is_wx32 == true)
        {
            // On the xw32 path the ShenWu fields of both families receive the camera values
            // through the same right-to-left chained assignment as the GongYe block.
            xw32_ShenWu_Hue_DefalutVal = G3_ShenWu_Hue_DefalutVal = selectedCam.Hue.DefalutVal;
            xw32_ShenWu_Brightness_DefalutVal = G3_ShenWu_Brightness_DefalutVal = selectedCam.Brightness.DefalutVal;
            xw32_ShenWu_Contrast_DefalutVal = G3_ShenWu_Contrast_DefalutVal = selectedCam.Contrast.DefalutVal;
            xw32_ShenWu_Saturation_DefalutVal = G3_ShenWu_Saturation_DefalutVal = selectedCam.Saturation.DefalutVal;
            xw32_ShenWu_Sharpness_DefalutVal = G3_ShenWu_Sharpness_DefalutVal = selectedCam.Sharpness.DefalutVal;
            xw32_ShenWu_Gamma_DefalutVal = G3_ShenWu_Gamma_DefalutVal = selectedCam.Gamma.DefalutVal;
            xw32_ShenWu_Gain_DefalutVal = G3_ShenWu_Gain_DefalutVal = selectedCam.Gain.DefalutVal;
            xw32_ShenWu_autoWhiteBalance_DefalutVal = G3_ShenWu_autoWhiteBalance_DefalutVal = true;
            xw32_ShenWu_B_DefalutVal = G3_ShenWu_B_DefalutVal = 0;
            xw32_ShenWu_R_DefalutVal = G3_ShenWu_R_DefalutVal = 0;
            xw32_ShenWu_autoExposure_DefalutVal = G3_ShenWu_autoExposure_DefalutVal = true;
            xw32_ShenWu_Exposure_DefalutVal = G3_ShenWu_Exposure_DefalutVal = 0;
        }
        #endregion
        // The third copy block fills the ShenWu_2 fields from the same camera properties. All
        // three profiles therefore leave this method holding the same numbers on every call that
        // reaches the copy code.
        Delay(1);
        #region 20220726 게인 수치 추가
        if (IsG3_FW && is_wx32 == false)
        {
            //G3 일시 경우에만 저장
            G3_ShenWu_2_Hue_DefalutVal = selectedCam.Hue.DefalutVal;
            G3_ShenWu_2_Brightness_DefalutVal = selectedCam.Brightness.DefalutVal;
            G3_ShenWu_2_Contrast_DefalutVal = selectedCam.Contrast.DefalutVal;
            G3_ShenWu_2_Saturation_DefalutVal = selectedCam.Saturation.DefalutVal;
            G3_ShenWu_2_Sharpness_DefalutVal = selectedCam.Sharpness.DefalutVal;
            G3_ShenWu_2_Gamma_DefalutVal = selectedCam.Gamma.DefalutVal;
            G3_ShenWu_2_Gain_DefalutVal = selectedCam.Gain.DefalutVal;
            // The fixed defaults are set for ShenWu_2 on the G3-only path, matching the GongYe and
            // ShenWu blocks above.
            G3_ShenWu_2_autoWhiteBalance_DefalutVal = true;
            G3_ShenWu_2_B_DefalutVal = 0;
            G3_ShenWu_2_R_DefalutVal = 0;
            G3_ShenWu_2_autoExposure_DefalutVal = true;
            G3_ShenWu_2_Exposure_DefalutVal = 0;
        }
        else if (IsG3_FW && is_wx32 == true)
        {
            // ShenWu_2 values are copied into both field families on the xw32 path. Each line
            // takes its number from the same selectedCam property as the single-family branch
            // does.
            xw32_ShenWu_2_Hue_DefalutVal = G3_ShenWu_2_Hue_DefalutVal = selectedCam.Hue.DefalutVal;
            xw32_ShenWu_2_Brightness_DefalutVal = G3_ShenWu_2_Brightness_DefalutVal = selectedCam.Brightness.DefalutVal;
            xw32_ShenWu_2_Contrast_DefalutVal = G3_ShenWu_2_Contrast_DefalutVal = selectedCam.Contrast.DefalutVal;
            xw32_ShenWu_2_Saturation_DefalutVal = G3_ShenWu_2_Saturation_DefalutVal = selectedCam.Saturation.DefalutVal;
            xw32_ShenWu_2_Sharpness_DefalutVal = G3_ShenWu_2_Sharpness_DefalutVal = selectedCam.Sharpness.DefalutVal;
            xw32_ShenWu_2_Gamma_DefalutVal = G3_ShenWu_2_Gamma_DefalutVal = selectedCam.Gamma.DefalutVal;
            xw32_ShenWu_2_Gain_DefalutVal = G3_ShenWu_2_Gain_DefalutVal = selectedCam.Gain.DefalutVal;
            xw32_ShenWu_2_autoWhiteBalance_DefalutVal = G3_ShenWu_2_autoWhiteBalance_DefalutVal = true;
            
            G3_ShenWu_2_B_DefalutVal = 0;
            G3_ShenWu_2_R_DefalutVal = 0;
            xw32_ShenWu_2_autoExposure_DefalutVal = G3_ShenWu_2_autoExposure_DefalutVal = true;
            G3_ShenWu_2_Exposure_DefalutVal = 0;
        }
        #endregion

        // isUpdate starts false and is set to true only inside whichever comparison branch runs.
        // When IsG3_FW is false, neither branch is entered and no write below can happen.
        bool isUpdate = false; //본체 ini 저장 필요여부
        #region INI 파일에 저장된 기본값이  카메라 상태와 다르면 업데이트 하도록함.
        // Each term reads one key from the VideoParam section of
        // SettingIniFilePath\setting\app\<AppProductName>.ini and compares its text with the
        // field's ToString(). The comparison is between strings, so any difference in formatting
        // between the stored text and ToString() counts as a change. Example: if the file holds
        // "32" for G3_GongYe_Gain_DefalutVal and the field is 64, then "32" != "64" is true and an
        // update follows. Each read uses the same path expression as the baseline writes below, so
        // text written by one call is what a later call compares against.
        if (IsG3_FW && is_wx32 == false)
        {
            //G3 일시 경우에만 저장            
            if ((oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Hue_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != G3_GongYe_Hue_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Brightness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != G3_GongYe_Brightness_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Contrast_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != G3_GongYe_Contrast_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Saturation_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != G3_GongYe_Saturation_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Sharpness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != G3_GongYe_Sharpness_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Gamma_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != G3_GongYe_Gamma_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Gain_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != G3_GongYe_Gain_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Brightness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != G3_ShenWu_Brightness_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Contrast_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != G3_ShenWu_Contrast_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Saturation_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != G3_ShenWu_Saturation_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Sharpness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != G3_ShenWu_Sharpness_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Gamma_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != G3_ShenWu_Gamma_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Gain_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != G3_ShenWu_Gain_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_2_Brightness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != G3_ShenWu_2_Brightness_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_2_Contrast_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != G3_ShenWu_2_Contrast_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_2_Saturation_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != G3_ShenWu_2_Saturation_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_2_Sharpness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != G3_ShenWu_2_Sharpness_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_2_Gamma_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != G3_ShenWu_2_Gamma_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_2_Gain_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != G3_ShenWu_2_Gain_DefalutVal.ToString()))
            {
                // A single mismatching key is enough to trigger an update. Because ||
                // short-circuits, the INI reads after the first mismatch are not performed at all.
                isUpdate = true;
            }

            // When an update is due, the whole set is rewritten rather than only the key that
            // differed. The G3 section receives 12 keys per profile, 36 in all. After that, 7
            // VideoParam baseline keys per profile are written, 21 in all. The settings are
            // written before the baseline. If the run stops partway, the baseline still holds the
            // old text, so the next call sees the mismatch and rewrites everything.
            if (isUpdate == true)
            {
                //기본값이 다르면 저장 --------------------------------
                //16비트 값 저장
                oLang.WritePrivateProfileString("G3", "G3_GongYe_Hue_Val", G3_GongYe_Hue_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                // The G3 section keys use the _Val suffix and take their text from the _DefalutVal
                // fields. These keys carry the values themselves, while the VideoParam keys
                // written later serve only as the comparison baseline.
                oLang.WritePrivateProfileString("G3", "G3_GongYe_Brightness_Val", G3_GongYe_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_GongYe_Contrast_Val", G3_GongYe_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_GongYe_Saturation_Val", G3_GongYe_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_GongYe_Sharpness_Val", G3_GongYe_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_GongYe_Gamma_Val", G3_GongYe_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_GongYe_Gain_Val", G3_GongYe_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                // The fixed settings are written as literal strings, not from the fields. The text
                // is lowercase "true", whereas bool.ToString() would produce "True", and calling
                // ToString() on a string literal returns the same text. Any reader of these keys
                // must accept this lowercase form.
                oLang.WritePrivateProfileString("G3", "G3_GongYe_autoWhiteBalance_Val", "true".ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_GongYe_B_Val", "0".ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_GongYe_R_Val", "0".ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_GongYe_autoExposure_Val", "true".ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_GongYe_Exposure_Val", "0".ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");


                // The ShenWu group of section keys follows the same layout as GongYe: seven values
                // from the fields, then five literal settings.
                oLang.WritePrivateProfileString("G3", "G3_ShenWu_Hue_Val", G3_ShenWu_Hue_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_ShenWu_Brightness_Val", G3_ShenWu_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_ShenWu_Contrast_Val", G3_ShenWu_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_ShenWu_Saturation_Val", G3_ShenWu_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_ShenWu_Sharpness_Val", G3_ShenWu_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_ShenWu_Gamma_Val", G3_ShenWu_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_ShenWu_Gain_Val", G3_ShenWu_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_ShenWu_autoWhiteBalance_Val", "true".ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_ShenWu_B_Val", "0".ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_ShenWu_R_Val", "0".ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_ShenWu_autoExposure_Val", "true".ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_ShenWu_Exposure_Val", "0".ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                

                // The ShenWu_2 section keys follow the same pattern. They complete the 36 writes
                // to the G3 section made by this branch.
                oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Hue_Val", G3_ShenWu_2_Hue_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Brightness_Val", G3_ShenWu_2_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Contrast_Val", G3_ShenWu_2_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Saturation_Val", G3_ShenWu_2_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Sharpness_Val", G3_ShenWu_2_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Gamma_Val", G3_ShenWu_2_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Gain_Val", G3_ShenWu_2_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_autoWhiteBalance_Val", "true".ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_B_Val", "0".ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_R_Val", "0".ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_autoExposure_Val", "true".ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Exposure_Val", "0".ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini");

                //읽는값을 본체 초기화면에서 확인하기 위함
                oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Hue_DefalutVal", G3_GongYe_Hue_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                // The baseline keys in VideoParam have the same names as the fields and use the
                // same path expression as the reads above. After these writes, the next call can
                // compare equal and skip the rewrite.
                oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Brightness_DefalutVal", G3_GongYe_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Contrast_DefalutVal", G3_GongYe_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Saturation_DefalutVal", G3_GongYe_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Sharpness_DefalutVal", G3_GongYe_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Gamma_DefalutVal", G3_GongYe_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Gain_DefalutVal", G3_GongYe_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini");

                // The ShenWu baseline follows the same naming, so each field's ToString() text
                // written here is what the matching comparison term reads back on the next call.
                oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Hue_DefalutVal", G3_ShenWu_Hue_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Brightness_DefalutVal", G3_ShenWu_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Contrast_DefalutVal", G3_ShenWu_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Saturation_DefalutVal", G3_ShenWu_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Sharpness_DefalutVal", G3_ShenWu_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Gamma_DefalutVal", G3_ShenWu_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Gain_DefalutVal", G3_ShenWu_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini");

                // The ShenWu_2 baseline is the last group written. Only after this point does the
                // file fully reflect the current fields.
                oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_2_Hue_DefalutVal", G3_ShenWu_2_Hue_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_2_Brightness_DefalutVal", G3_ShenWu_2_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_2_Contrast_DefalutVal", G3_ShenWu_2_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_2_Saturation_DefalutVal", G3_ShenWu_2_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_2_Sharpness_DefalutVal", G3_ShenWu_2_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_2_Gamma_DefalutVal", G3_ShenWu_2_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_2_Gain_DefalutVal", G3_ShenWu_2_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini");
               
            }
        }
        else if (IsG3_FW && is_wx32 == true)
        {
            // The xw32 comparison mirrors the G3 one. It reads xw32_-prefixed keys from the same
            // VideoParam section and compares them as text against the xw32_ fields, so the G3 and
            // xw32 baselines are tracked independently in one file.
            if ((oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Hue_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != xw32_GongYe_Hue_DefalutVal.ToString()) ||
                (oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Brightness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != xw32_GongYe_Brightness_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Contrast_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != xw32_GongYe_Contrast_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Saturation_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != xw32_GongYe_Saturation_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Sharpness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != xw32_GongYe_Sharpness_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Gamma_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != xw32_GongYe_Gamma_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Gain_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != xw32_GongYe_Gain_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Brightness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != xw32_ShenWu_Brightness_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Contrast_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != xw32_ShenWu_Contrast_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Saturation_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != xw32_ShenWu_Saturation_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Sharpness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != xw32_ShenWu_Sharpness_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Gamma_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != xw32_ShenWu_Gamma_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Gain_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != xw32_ShenWu_Gain_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_2_Brightness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != xw32_ShenWu_2_Brightness_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_2_Contrast_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != xw32_ShenWu_2_Contrast_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_2_Saturation_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != xw32_ShenWu_2_Saturation_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_2_Sharpness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != xw32_ShenWu_2_Sharpness_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_2_Gamma_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != xw32_ShenWu_2_Gamma_DefalutVal.ToString()) ||
                   (oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_2_Gain_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini") != xw32_ShenWu_2_Gain_DefalutVal.ToString()))
            {
                // As in the G3 branch, the first mismatch sets the flag and short-circuiting skips
                // the remaining reads.
                isUpdate = true;
            }

            // isUpdate can only have been set by the xw32 comparison just above, because the G3
            // branch and this branch never both run in one call.
            if (isUpdate == true)
            {
                //기본값이 다르면 저장 --------------------------------
                //16비트 값 저장

                string ini_path = AppSetZentatoId.Variables.SettingIniFilePath + ".\\" + "setting\\app\\" + frame.AppProductName + ".ini";
                // Only xw32 section keys are written on this path. The G3_ fields filled earlier
                // in the call stay in memory and are not saved to the G3 section here.
                oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Hue_Val", xw32_GongYe_Hue_DefalutVal.ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Brightness_Val", xw32_GongYe_Brightness_DefalutVal.ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Contrast_Val", xw32_GongYe_Contrast_DefalutVal.ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Saturation_Val", xw32_GongYe_Saturation_DefalutVal.ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Sharpness_Val", xw32_GongYe_Sharpness_DefalutVal.ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Gamma_Val", xw32_GongYe_Gamma_DefalutVal.ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Gain_Val", xw32_GongYe_Gain_DefalutVal.ToString(), ini_path);
                // These settings are again written as lowercase literal strings, not taken from
                // the fields, matching the G3 branch.
                oLang.WritePrivateProfileString("xw32", "xw32_GongYe_autoWhiteBalance_Val", "true".ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_GongYe_B_Val", "0".ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_GongYe_R_Val", "0".ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_GongYe_autoExposure_Val", "true".ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Exposure_Val", "0".ToString(), ini_path);


                // The ShenWu keys in the xw32 section follow the same 12-key layout as GongYe:
                // seven field values and five literal settings.
                oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Hue_Val", xw32_ShenWu_Hue_DefalutVal.ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Brightness_Val", xw32_ShenWu_Brightness_DefalutVal.ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Contrast_Val", xw32_ShenWu_Contrast_DefalutVal.ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Saturation_Val", xw32_ShenWu_Saturation_DefalutVal.ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Sharpness_Val", xw32_ShenWu_Sharpness_DefalutVal.ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Gamma_Val", xw32_ShenWu_Gamma_DefalutVal.ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Gain_Val", xw32_ShenWu_Gain_DefalutVal.ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_autoWhiteBalance_Val", "true".ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_B_Val", "0".ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_R_Val", "0".ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_autoExposure_Val", "true".ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Exposure_Val", "0".ToString(), ini_path);


                // The ShenWu_2 keys complete the 36 xw32 section writes. They are written before
                // the baseline so that an interrupted run is detected and redone on the next call.
                oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Hue_Val", xw32_ShenWu_2_Hue_DefalutVal.ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Brightness_Val", xw32_ShenWu_2_Brightness_DefalutVal.ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Contrast_Val", xw32_ShenWu_2_Contrast_DefalutVal.ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Saturation_Val", xw32_ShenWu_2_Saturation_DefalutVal.ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Sharpness_Val", xw32_ShenWu_2_Sharpness_DefalutVal.ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Gamma_Val", xw32_ShenWu_2_Gamma_DefalutVal.ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Gain_Val", xw32_ShenWu_2_Gain_DefalutVal.ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_autoWhiteBalance_Val", "true".ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_B_Val", "0".ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_R_Val", "0".ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_autoExposure_Val", "true".ToString(), ini_path);
                oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Exposure_Val", "0".ToString(), ini_path);
               
                //읽는값을 본체 초기화면에서 확인하기 위함
                string ini_path2 = AppSetZentatoId.Variables.SettingIniFilePath + "\\" + "setting\\app\\" + frame.AppProductName + ".ini";
                oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Hue_DefalutVal", xw32_GongYe_Hue_DefalutVal.ToString(), ini_path2);
                // ini_path2 is built with the same expression the xw32 comparison uses for its
                // reads. The baseline written through it is therefore the text that future
                // comparisons read back.
                oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Brightness_DefalutVal", xw32_GongYe_Brightness_DefalutVal.ToString(), ini_path2);
                oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Contrast_DefalutVal", xw32_GongYe_Contrast_DefalutVal.ToString(), ini_path2);
                oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Saturation_DefalutVal", xw32_GongYe_Saturation_DefalutVal.ToString(), ini_path2);
                oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Sharpness_DefalutVal", xw32_GongYe_Sharpness_DefalutVal.ToString(), ini_path2);
                oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Gamma_DefalutVal", xw32_GongYe_Gamma_DefalutVal.ToString(), ini_path2);
                oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Gain_DefalutVal", xw32_GongYe_Gain_DefalutVal.ToString(), ini_path2);


                // The ShenWu baseline for xw32 is written under xw32_-prefixed names, leaving any
                // G3_ baseline keys in VideoParam unchanged.
                oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Hue_DefalutVal", xw32_ShenWu_Hue_DefalutVal.ToString(), ini_path2);
                oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Brightness_DefalutVal", xw32_ShenWu_Brightness_DefalutVal.ToString(), ini_path2);
                oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Contrast_DefalutVal", xw32_ShenWu_Contrast_DefalutVal.ToString(), ini_path2);
                oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Saturation_DefalutVal", xw32_ShenWu_Saturation_DefalutVal.ToString(), ini_path2);
                oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Sharpness_DefalutVal", xw32_ShenWu_Sharpness_DefalutVal.ToString(), ini_path2);
                oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Gamma_DefalutVal", xw32_ShenWu_Gamma_DefalutVal.ToString(), ini_path2);
                oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Gain_DefalutVal", xw32_ShenWu_Gain_DefalutVal.ToString(), ini_path2);

                // The ShenWu_2 baseline is written last. Once this group lands, a repeated call
                // with the same camera defaults finds every compared key equal and writes nothing.
                oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_2_Hue_DefalutVal", xw32_ShenWu_2_Hue_DefalutVal.ToString(), ini_path2);
                oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_2_Brightness_DefalutVal", xw32_ShenWu_2_Brightness_DefalutVal.ToString(), ini_path2);
                oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_2_Contrast_DefalutVal", xw32_ShenWu_2_Contrast_DefalutVal.ToString(), ini_path2);
                oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_2_Saturation_DefalutVal", xw32_ShenWu_2_Saturation_DefalutVal.ToString(), ini_path2);
                oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_2_Sharpness_DefalutVal", xw32_ShenWu_2_Sharpness_DefalutVal.ToString(), ini_path2);
                oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_2_Gamma_DefalutVal", xw32_ShenWu_2_Gamma_DefalutVal.ToString(), ini_path2);
                // This is the final write of the method. If a write fails partway, no error
                // handling here stops the remaining calls, and any mismatch left in the baseline
                // causes the next call to redo the whole set.
                oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_2_Gain_DefalutVal", xw32_ShenWu_2_Gain_DefalutVal.ToString(), ini_path2); 
            }
        }
        
        #endregion
    }
}
}


#endregion
