/*
 * Answers HTTP requests whose raw URL names a camera parameter query or setting, a snapshot, a
 * saved picture or a QR image, and also builds that QR image and prepares several helper dialogs.
 * TaskProc receives one listener context, picks the first matching branch, and either writes
 * key=value lines from the videoParam controls or copies those values back into the controls and
 * calls their change handlers. Image branches save or locate a JPEG on disk and stream its bytes
 * into the response. Create_ImgCode shifts the text with caesar, encodes it and frames it with a
 * caption through QDcode_Image_DrawString. The remaining methods style and wire the send dialog,
 * the QR dialog and the user-switch list, where the row matching Camera_User_Info cannot be
 * deleted.
 */
using AppSetZentatoId;
using AForge.Controls;
using AForge.Video;
using KoDrawLib;
using Newtonsoft.Json;
using NPOI.HPSF;
using NPOI.HSSF.Util;
using NPOI.OpenXmlFormats;
using NPOI.SS.Util;
using NPOI.XWPF.UserModel;
using Veltetec.Properties;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Web;
using System.Windows.Forms;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;
using System.Net.Http.Headers;
using System.Numerics;
using Size = System.Drawing.Size;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Handles one listener context passed as object. Text answers go through a UTF-8
        /// StreamWriter as newline-separated key=value lines, and binary answers go straight to the
        /// response stream. Errors inside a branch are logged or ignored by that branch, and the
        /// outer catch logs anything else.
        /// </summary>
        private void TaskProc(object o)
        {
            try
            {
                HttpListenerContext context = (HttpListenerContext)o;
                // The status is set before dispatch, so a client gets 200 even when a branch
                // swallows an exception and writes nothing.
                context.Response.StatusCode = (int)HttpStatusCode.OK;

                var command = context.Request.QueryString["type"];
                string user_id1 = context.Request.QueryString["userId"];
                string user_password1 = context.Request.QueryString["password"];

                // Every branch below tests the raw URL, path and query together, so keys are
                // matched case-sensitively and values arrive without URL decoding.
                String rawurl = context.Request.RawUrl;
                String userName11 = HttpUtility.ParseQueryString(rawurl).Get("userName");

                Console.WriteLine("收到数据999:" + rawurl);
                Console.WriteLine("收到数据:" + userName11);

                Stream st = context.Request.InputStream;
                StreamReader sr = new StreamReader(st, System.Text.Encoding.UTF8);
                // The request body is read completely but is only written to the console. No
                // branch uses it, so settings must come in the URL.
                string txtPostValue = sr.ReadToEnd();
                Console.WriteLine("收到POST数据:" + HttpUtility.UrlDecode(txtPostValue));
                Console.WriteLine("解析:" + HttpUtility.ParseQueryString(txtPostValue).Get("userName"));

                // Text answers go through this writer. The image branches bypass it and write
                // bytes to OutputStream directly, which leaves the writer empty in those cases.
                using (StreamWriter writer = new StreamWriter(context.Response.OutputStream, Encoding.UTF8))
                {
                    // The branches are tested in order with Contains, and the first substring
                    // match wins. A new URL whose text contains an earlier pattern would land in
                    // that earlier branch.
                    if (rawurl.Contains("camerasetting_cgi?action=get"))
                    {
                        try
                        {
                            StringBuilder ssBuilder = new StringBuilder();
                            ssBuilder.Length = 0;
                            // AntiFog reports open or close only while the checkbox is visible,
                            // otherwise the literal text null. MirrorControl and FliprControl are
                            // always reported as close, whatever the image state.
                            if (videoParam.CkANTIFOG.Visible == true)
                            {
                                if (videoParam.CkANTIFOG.Checked == true)
                                    ssBuilder.Append("open");
                                else
                                    ssBuilder.Append("close");
                            }
                            else
                            {
                                ssBuilder.Append("null");
                            }
                            writer.Write("MirrorControl=" + "close" + "\n"
                                      + "FliprControl=" + "close" + "\n"
                                      + "AntiFog=" + ssBuilder.ToString() + "\n");
                        }
                        catch (Exception e)
                        {
                        }
                    }
                    else if (rawurl.Contains("expparam_cgi?action=get"))
                    {
                        try
                        {
                            StringBuilder _AutoExp = new StringBuilder();
                            _AutoExp.Length = 0;
                            // Exposure mode comes from the checkbox: checked reports auto and
                            // unchecked reports manual.
                            if (videoParam.CkExposure.Checked == true)
                                _AutoExp.Append("auto");
                            else
                                _AutoExp.Append("manual");

                            StringBuilder wExpTime = new StringBuilder();
                            wExpTime.Length = 0;
                            // ExpTime passes the slider position through
                            // Exposure_Value_to_wExpTimeMax. The set branch applies the inverse,
                            // Exposure_ExpTime_to_Value, so the client works in time units rather
                            // than slider steps.
                            wExpTime.Append(Exposure_Value_to_wExpTimeMax(videoParam.TeExposure.Value).ToString());

                            StringBuilder wMaxExpTime = new StringBuilder();
                            wMaxExpTime.Length = 0;
                            // MaxExpTime is the slider's Max as it stands, without the conversion
                            // applied to ExpTime.
                            wMaxExpTime.Append(videoParam.TeExposure.Max.ToString());

                            writer.Write("AutoExp=" + _AutoExp.ToString() + "\n"
                                      + "ExpTime=" + wExpTime.ToString() + "\n"
                                      + "MaxExpTime=" + wMaxExpTime.ToString());
                        }
                        catch (Exception e)
                        {

                        }
                    }
                    else if (rawurl.Contains("awbparam_cgi?action=get"))
                    {
                        try
                        {
                            StringBuilder _AutoAwb = new StringBuilder();
                            _AutoAwb.Length = 0;
                            if (videoParam.CkWb.Checked == true)
                                _AutoAwb.Append("auto");
                            else
                                _AutoAwb.Append("manual");

                            // The white-balance gains are converted from slider values by
                            // mAWBIntToUshort. AwbGreen is reported, but the set branch reads only
                            // AutoAwb, AwbRed and AwbBlue.
                            writer.Write("AutoAwb=" + _AutoAwb.ToString() + "\n"
                                     + "AwbBlue=" + mAWBIntToUshort(videoParam.TeWBB.Value).ToString() + "\n"
                                     + "AwbRed=" + mAWBIntToUshort(videoParam.TeWBR.Value).ToString() + "\n"
                                     + "AwbGreen=" + mAWBIntToUshort(videoParam.TeWBG.Value).ToString());
                        }
                        catch (Exception e)
                        {

                        }
                    }
                    else if (rawurl.Contains("videoparameter_cgi?action=get") || rawurl.Contains("allvideoparam_cgi?action=get"))
                    {
                        try
                        {
                            Console.WriteLine("test11550=");
                            // Chroma is read from the hue slider. TRCutLevel, AutoIris,
                            // InfraredLamp, Rotation and LensCorrection are fixed texts, not
                            // control values.
                            writer.Write("Chroma=" + videoParam.teHUE.Value.ToString()+ "\n"
                                              + "Brightness=" + videoParam.TeBrightness.Value.ToString() + "\n"
                                              + "TRCutLevel=" + "low" + "\n"
                                              + "Gamma=" + videoParam.TeGamma.Value.ToString() + "\n"
                                              + "Saturation=" + videoParam.TeSaturation.Value.ToString() + "\n"
                                              + "Contrast=" + videoParam.TeContrast.Value.ToString() + "\n"
                                              + "AutoIris=" + "auto" + "\n"
                                              + "Acutance=" + videoParam.TeSHARPNESS.Value.ToString() + "\n"
                                              + "InfraredLamp=" + "low" + "\n"
                                              + "Rotation=" + "Non-Rotation" + "\n"
                                              + "LensCorrection=" + "close" + "\n");
                        }
                        catch (Exception e)
                        {

                        }
                    }
                    else if (rawurl.Contains("videocoding_cgi?action=get"))
                    {
                        try
                        {
                            // Both streams report the same size, for example destWidth 1920 and
                            // destHeight 1080 give Resolution1=1920*1080 and
                            // Resolution2=1920*1080.
                            writer.Write("Resolution1=" + destWidth.ToString() + "*" + destHeight.ToString() + "\n"
                                        + "Resolution2=" + destWidth.ToString() + "*" + destHeight.ToString() + "\n");
                        }
                        catch (Exception e)
                        {
                            writeLog("errorddd");
                            writeLog(e.ToString());
                        }
                    }
                    else if (rawurl.Contains("awbparam_cgi?action=set"))//白平衡
                    {
                        try
                        {
                            // Splitting on '&' leaves the path and action=set in the first piece
                            // and one key=value in each later piece. For example
                            // ...action=set&AutoAwb=manual&AwbRed=128 gives three pieces, and the
                            // last two are acted on.
                            string[] sceContent = rawurl.Split('&');
                            for (int iCounter = 0; iCounter < sceContent.Length; iCounter++)
                            {
                                if (sceContent[iCounter].Contains("AutoAwb="))
                                {
                                    // Only manual or false, in any letter case, turn auto white
                                    // balance off. Any other value, such as auto, 1 or an empty
                                    // value, turns it on.
                                    if (sceContent[iCounter].ToLower().Contains("autoawb=manual") || sceContent[iCounter].ToLower().Contains("autoawb=false"))
                                    {
                                        videoParam.CkWb.Checked = false;
                                        // The change handler is called directly after each
                                        // assignment with null event args, so these handlers must
                                        // not dereference e.
                                        videoParam_CkWb_CheckedChanged(videoParam.CkWb, null);
                                    }
                                    else
                                    {
                                        videoParam.CkWb.Checked = true;
                                        videoParam_CkWb_CheckedChanged(videoParam.CkWb, null);
                                    }
                                }
                                else if (sceContent[iCounter].Contains("AwbRed="))
                                {
                                    string[] tempRawUrlArr = sceContent[iCounter].Split('=');
                                    int iAwbRed = 0;
                                    // A value that fails to parse becomes 0. The ushort cast wraps
                                    // in the default unchecked context, so 70000 becomes 4464 and
                                    // -1 becomes 65535 before mAWBUshortToInt maps it to a slider
                                    // value.
                                    Int32.TryParse(tempRawUrlArr[1], out iAwbRed);
                                    iAwbRed = mAWBUshortToInt((ushort)iAwbRed);
                                    videoParam.TeWBR.Value = iAwbRed;
                                    // If assigning the slider throws, for example for a value out
                                    // of its range, the catch below ends the loop and any later
                                    // keys in the same URL are not applied.
                                    videoParam_TeWBR_IPCam_TrackValueChaned(videoParam.TeWBR, null);
                                }
                                else if (sceContent[iCounter].Contains("AwbBlue="))
                                {
                                    string[] tempRawUrlArr = sceContent[iCounter].Split('=');
                                    int iAwbBlue = 0;
                                    Int32.TryParse(tempRawUrlArr[1], out iAwbBlue);
                                    iAwbBlue = mAWBUshortToInt((ushort)iAwbBlue);
                                    videoParam.TeWBB.Value = iAwbBlue;
                                    videoParam_TeWBB_IPCam_TrackValueChaned(videoParam.TeWBB, null);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                        }
                    }
                    else if (rawurl.Contains("expparam_cgi?action=set"))//曝光
                    {
                        try
                        {
                            string[] sceContent = rawurl.Split('&');
                            for (int iCounter = 0; iCounter < sceContent.Length; iCounter++)
                            {
                                if (sceContent[iCounter].Contains("AutoExp="))
                                {
                                    // Same rule as white balance: only manual or false switch to
                                    // manual exposure, and everything else selects auto.
                                    if (sceContent[iCounter].ToLower().Contains("autoexp=manual") || sceContent[iCounter].ToLower().Contains("autoexp=false"))
                                    {
                                        videoParam.CkExposure.Checked = false;
                                        videoParam_CkExposure_CheckedChanged(videoParam.CkExposure, null);
                                    }
                                    else
                                    {
                                        videoParam.CkExposure.Checked = true;
                                        videoParam_CkExposure_CheckedChanged(videoParam.CkExposure, null);
                                    }
                                }
                                else if (sceContent[iCounter].Contains("ExpTime="))
                                {
                                    string[] tempRawUrlArr = sceContent[iCounter].Split('=');
                                    int iExpTime = 0;
                                    Int32.TryParse(tempRawUrlArr[1], out iExpTime);
                                    // The time from the client is turned back into a slider
                                    // position before it is assigned, which reverses the
                                    // conversion used by the get branch.
                                    iExpTime = Exposure_ExpTime_to_Value(iExpTime);
                                    videoParam.TeExposure.Value = iExpTime;
                                    videoParam_TeExposure_TrackValueChaned(videoParam.TeExposure, null);
                                }
                            }
                        }
                        catch (Exception e)
                        {

                        }
                    }
                    else if (rawurl.Contains("videoparameter_cgi?action=set"))
                    {
                        try
                        {
                            string[] sceContent = rawurl.Split('&');
                            for (int iCounter = 0; iCounter < sceContent.Length; iCounter++)
                            {
                                // This branch matches with StartsWith, so a key counts only at the
                                // very start of its piece. The white-balance and exposure branches
                                // match with Contains anywhere in the piece.
                                if (sceContent[iCounter].StartsWith("Brightness="))
                                {
                                    string[] tempRawUrlArr = sceContent[iCounter].Split('=');
                                    int iBrightness = 0;
                                    Int32.TryParse(tempRawUrlArr[1], out iBrightness);
                                    // Values go to the sliders as parsed, with no clamping here.
                                    // An unparsable value sets the control to 0.
                                    videoParam.TeBrightness.Value = iBrightness;
                                    videoParam_TeBrightness_TrackValueChaned(videoParam.TeBrightness, null);
                                }
                                else if (sceContent[iCounter].StartsWith("Contrast="))
                                {
                                    string[] tempRawUrlArr = sceContent[iCounter].Split('=');
                                    int iContrast = 0;
                                    Int32.TryParse(tempRawUrlArr[1], out iContrast);
                                    videoParam.TeContrast.Value = iContrast;
                                    videoParam_TeContrast_TrackValueChaned(videoParam.TeContrast, null);
                                }
                                else if (sceContent[iCounter].StartsWith("Saturation="))
                                {
                                    string[] tempRawUrlArr = sceContent[iCounter].Split('=');
                                    int iSaturation = 0;
                                    Int32.TryParse(tempRawUrlArr[1], out iSaturation);
                                    videoParam.TeSaturation.Value = iSaturation;
                                    videoParam_TeSaturation_TrackValueChaned(videoParam.TeSaturation, null);
                                }
                                else if (sceContent[iCounter].StartsWith("Gamma="))
                                {
                                    string[] tempRawUrlArr = sceContent[iCounter].Split('=');
                                    int iGamma = 0;
                                    Int32.TryParse(tempRawUrlArr[1], out iGamma);
                                    videoParam.TeGamma.Value = iGamma;
                                    videoParam_TeGamma_TrackValueChaned(videoParam.TeGamma, null);
                                }
                                else if (sceContent[iCounter].StartsWith("Chroma="))
                                {
                                    string[] tempRawUrlArr = sceContent[iCounter].Split('=');
                                    int iChroma = 0;
                                    Int32.TryParse(tempRawUrlArr[1], out iChroma);
                                    // Chroma from the client drives the hue slider, mirroring the
                                    // get answer, which reports hue as Chroma.
                                    videoParam.teHUE.Value = iChroma;
                                    videoParam_TeHUE_TrackValueChaned(videoParam.teHUE, null);
                                }
                                else if (sceContent[iCounter].StartsWith("Acutance="))
                                {
                                    string[] tempRawUrlArr = sceContent[iCounter].Split('=');
                                    int iAcutance = 0;
                                    Int32.TryParse(tempRawUrlArr[1], out iAcutance);
                                    videoParam.TeSHARPNESS.Value = iAcutance;
                                    videoParam_TeSHARPNESS_TrackValueChaned(videoParam.TeSHARPNESS, null);
                                }
                            }
                        }
                        catch (Exception e)
                        {

                        }
                    }
                    else if (rawurl.Contains("camerasetting_cgi?action=set"))
                    {
                        try
                        {
                            string[] sceContent = rawurl.Split('&');
                            for (int iCounter = 0; iCounter < sceContent.Length; iCounter++)
                            {
                                if (sceContent[iCounter].Contains("AntiFog="))
                                {
                                    string[] tempRawUrlArr = sceContent[iCounter].Split('=');
                                    // AntiFog is set only by the checkbox state: open in any case
                                    // turns it on and every other value turns it off. No handler
                                    // is called here, unlike the other set branches.
                                    if (tempRawUrlArr[1].ToString().ToLower() == "open")
                                    {
                                        videoParam.CkANTIFOG.Checked = true;
                                    }
                                    else
                                    {
                                        videoParam.CkANTIFOG.Checked = false;
                                    }
                                }
                                else if (sceContent[iCounter].Contains("FliprControl="))
                                {
                                    string[] tempRawUrlArr = sceContent[iCounter].Split('=');
                                    // Open and close lead to the same call, so the value does not
                                    // pick a direction. Any other value is ignored.
                                    if (tempRawUrlArr[1].ToString().ToLower() == "open" || tempRawUrlArr[1].ToString().ToLower() == "close")
                                    {
                                        btfitFilp_Click(null, null);
                                    }
                                }
                                else if (sceContent[iCounter].Contains("MirrorControl="))
                                {
                                    string[] tempRawUrlArr = sceContent[iCounter].Split('=');
                                    if (tempRawUrlArr[1].ToString().ToLower() == "open" || tempRawUrlArr[1].ToString().ToLower() == "close")
                                    {
                                        btFitMirrow_Click(null, null);
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {

                        }
                    }
                    else if (rawurl.Contains("resetparam_cgi?action=get"))
                    {
                        try
                        {
                            writeLog("test111-5555=回复所有参数开始");
                            // The defaults are restored before the answer is built, so every value
                            // below is the value after the reset.
                            videoParam_btDefaultVideoParma_void();
                            StringBuilder _CkANTIFOG = new StringBuilder();
                            _CkANTIFOG.Length = 0;
                            // AntiFog is reported only when is_wx32 is set and the checkbox is
                            // visible, otherwise as null.
                            if (is_wx32 == true && videoParam.CkANTIFOG.Visible == true)
                            {
                                // The checkbox state goes through as bool.ToString(), that is True
                                // or False, and _Checked_to_Open turns that text into the reported
                                // word. _Checked_to_Auto does the same for the auto flags.
                                _CkANTIFOG.Append(_Checked_to_Open(videoParam.CkANTIFOG.Checked.ToString()));

                            }
                            else
                            {
                                _CkANTIFOG.Append("null");
                            }
                            writer.Write("Chroma=" + videoParam.teHUE.Value.ToString() + "\n"
                                     + "AutoAwb=" + _Checked_to_Auto(videoParam.CkWb.Checked.ToString()) + "\n"
                                     + "AwbBlue=" + mAWBIntToUshort(videoParam.TeWBB.Value).ToString() + "\n"
                                     + "AwbRed=" + mAWBIntToUshort(videoParam.TeWBR.Value).ToString() + "\n"
                                     + "AwbGreen=" + mAWBIntToUshort(videoParam.TeWBG.Value).ToString() + "\n"
                                     + "AutoExp=" + _Checked_to_Auto(videoParam.CkExposure.Checked.ToString()) + "\n"
                                     + "ExpTime=" + Exposure_Value_to_wExpTimeMax(videoParam.TeExposure.Value).ToString() + "\n"
                                     + "Brightness=" + videoParam.TeBrightness.Value.ToString() + "\n"
                                     + "Saturation=" + videoParam.TeSaturation.Value.ToString() + "\n"
                                     + "Gamma=" + videoParam.TeGamma.Value.ToString() + "\n"
                                     + "AntiFog=" + _CkANTIFOG.ToString() + "\n"
                                     + "Contrast=" + videoParam.TeContrast.Value.ToString() + "\n"
                                     + "Acutance=" + videoParam.TeSHARPNESS.Value.ToString() + "\n");
                            writeLog("test111-5555=回复所有参数结束");
                        }
                        catch (Exception e)
                        {
                            writeLog("error111-1");
                            writeLog(e.ToString());
                        }
                    }
                    else if (rawurl.Contains("allvideoparam_cgi?action=set"))
                    {
                        try
                        {
                            writeLog("test111-5555=一键设置所有APP参数开始");
                            // The whole URL is stored in a shared field and applied later, when
                            // the window handles WM_AllVideoParm. The answer is sent before the
                            // settings take effect, and a second request arriving earlier replaces
                            // the stored URL.
                            AllVideoParmSet_str = rawurl.ToString();
                            // PostMessage queues the message to this form's own window and returns
                            // at once. The actual work happens on the thread that pumps that
                            // window's messages.
                            PostMessage(this.Handle, WM_AllVideoParm, 0, "0");
                            writeLog("test111-5555=一键设置所有APP参数结束");
                        }
                        catch (Exception e)
                        {
                            writeLog("error-1-101");
                            writeLog(e.ToString());
                        }
                    }
                    else if (rawurl.Contains("images_cgi?channel=0"))
                    {
                        //获取一张图片
                        try
                        {
                            StringBuilder savePath = new StringBuilder();
                            savePath.Length = 0;
                            // The snapshot always uses the same file name in the settings folder.
                            // The old file is deleted first, so the existence check below reflects
                            // only this request's save.
                            savePath.Append(Variables.SettingIniFilePath + "\\a1.jpg");
                            if (File.Exists(savePath.ToString()))
                                File.Delete(savePath.ToString());
                            // The frame is grabbed as a GDI bitmap handle. Image.FromHbitmap makes
                            // a GDI+ copy, so the handle is still freed with DeleteObject once the
                            // JPEG is saved.
                            IntPtr hbitmap = oDshowEx.GrabberImageToHbitmap(selectedCam.DevPtr, "");
                            Image img = Image.FromHbitmap(hbitmap);
                            img.Save(savePath.ToString(), ImageFormat.Jpeg);
                            img.Dispose();
                            DeleteObject(hbitmap);
                            // If saving failed, the method returns here without the closing calls
                            // at the end. The using block still disposes the writer.
                            if (!File.Exists(savePath.ToString()))
                                return;
                            HttpListenerContext request = context;
                            request.Response.StatusCode = (int)HttpStatusCode.OK;

                            // DataLen is a shared field set from the request's content length.
                            // rawurl is overwritten with its file-name part only for the log lines
                            // that follow.
                            DataLen = Convert.ToInt32(request.Request.ContentLength64);
                            rawurl = Path.GetFileName(request.Request.RawUrl);

                            Console.WriteLine("---------------------------------------------------------------");
                            Console.WriteLine("原始url:" + request.Request.RawUrl);
                            Console.WriteLine("字符总大小:" + DataLen.ToString());
                            Console.WriteLine("客户端的IP:" + request.Request.RemoteEndPoint.ToString());
                            Console.WriteLine("上传的文件名:" + rawurl);

                            // The whole JPEG is loaded into one buffer and written in a single
                            // call. No content type or length is set in this branch, unlike the
                            // saved-picture branch.
                            using (FileStream source = new FileStream(savePath.ToString(), FileMode.Open, FileAccess.Read))
                            {
                                byte[] buffer = new byte[source.Length];
                                using (BinaryReader br = new BinaryReader(source))
                                {
                                    buffer = br.ReadBytes(Convert.ToInt32(source.Length));//读取文件
                                    request.Response.OutputStream.Write(buffer, 0, buffer.Length);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            writeLog("error_1207");
                            writeLog(e.ToString());
                        }
                    }
                    else if (rawurl.Contains("imageSendToPhone_cgi?channel=0"))
                    {
                        int fileDataLen = 0;
                        try
                        {
                            StringBuilder downLoadPath = new StringBuilder();
                            downLoadPath.Length = 0;
                            // Only the text after the last '/' or '\' of the raw URL is used as
                            // the file name. For example a URL ending in /p1.jpg selects p1.jpg in
                            // frame.PictureSavePath.
                            downLoadPath.Append(Path.GetFileName(rawurl));

                            StringBuilder savePath = new StringBuilder();
                            savePath.Length = 0;
                            savePath.Append(frame.PictureSavePath + "\\" + downLoadPath.ToString());

                            // A missing file ends the method at once, so the client gets the 200
                            // status with no image.
                            if (!File.Exists(savePath.ToString()))
                                return;
                            HttpListenerContext request = context;
                            request.Response.StatusCode = (int)HttpStatusCode.OK;

                            DataLen = Convert.ToInt32(request.Request.ContentLength64);
                            rawurl = Path.GetFileName(request.Request.RawUrl);

                            Console.WriteLine("---------------------------------------------------------------");
                            Console.WriteLine("原始url:" + request.Request.RawUrl);
                            Console.WriteLine("字符总大小:" + DataLen.ToString());
                            Console.WriteLine("客户端的IP:" + request.Request.RemoteEndPoint.ToString());
                            Console.WriteLine("上传的文件名:" + savePath.ToString());
                            using (FileStream source = new FileStream(savePath.ToString(), FileMode.Open, FileAccess.Read))
                            {
                                // The length and image/jpeg type must be set before the first byte
                                // is written, because the headers go out with the start of the
                                // body.
                                request.Response.ContentLength64 = source.Length;
                                request.Response.ContentType = "image/jpeg";
                                byte[] buffer = new byte[source.Length];
                                using (BinaryReader br = new BinaryReader(source))
                                {
                                    buffer = br.ReadBytes(Convert.ToInt32(source.Length));//读取文件
                                    request.Response.OutputStream.Write(buffer, 0, buffer.Length);
                                }
                            }
                            Console.WriteLine("---------------------------------------------------------------");
                        }
                        catch (Exception e)
                        {
                            writeLog("error_1217");
                            writeLog(e.ToString());
                        }
                    }
                    else if (rawurl.Contains("QRCode_cgi?channel=0"))
                    {
                        //获取一张图片
                        try
                        {
                            StringBuilder savePath = new StringBuilder();
                            savePath.Length = 0;
                            // The QR image shown on the form is saved under a fixed name. When
                            // PicQdCode has no image, the old file has already been deleted, so
                            // the check below ends the request without a body.
                            savePath.Append(Variables.SettingIniFilePath + "\\QRCode.jpg");
                            if (File.Exists(savePath.ToString()))
                                File.Delete(savePath.ToString());
                            if (PicQdCode.Image != null)
                            {
                                PicQdCode.Image.Save(savePath.ToString(), ImageFormat.Jpeg);
                            }
                            if (!File.Exists(savePath.ToString()))
                                return;
                            HttpListenerContext request = context;
                            request.Response.StatusCode = (int)HttpStatusCode.OK;

                            DataLen = Convert.ToInt32(request.Request.ContentLength64);
                            rawurl = Path.GetFileName(request.Request.RawUrl);

                            Console.WriteLine("---------------------------------------------------------------");
                            Console.WriteLine("原始url:" + request.Request.RawUrl);
                            Console.WriteLine("字符总大小:" + DataLen.ToString());
                            Console.WriteLine("客户端的IP:" + request.Request.RemoteEndPoint.ToString());
                            Console.WriteLine("上传的文件名:" + rawurl);

                            using (FileStream source = new FileStream(savePath.ToString(), FileMode.Open, FileAccess.Read))
                            {
                                byte[] buffer = new byte[source.Length];
                                using (BinaryReader br = new BinaryReader(source))
                                {
                                    buffer = br.ReadBytes(Convert.ToInt32(source.Length));//读取文件
                                    request.Response.OutputStream.Write(buffer, 0, buffer.Length);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            writeLog("error_1208");
                            writeLog(e.ToString());
                        }
                    }
                    // Both text and binary answers finish here, and closing the response sends
                    // whatever was written. The early returns in the image branches do not reach
                    // these lines.
                    writer.Close();
                    context.Response.Close();
                }
            }
            catch (Exception e)
            {

                // Failures outside the branch-level catches, such as a bad cast of the argument,
                // end up here and are only logged.
                writeLog("error-a01");
                writeLog(e.ToString());
            }
        }

        //加密
        public string caesar(string s, bool isEncry)
        {
            // Shifts each printable ASCII character (32 to 126) by an amount that grows with its
            // position, and wraps results back into that range with a step of 94. The sign of k
            // selects the direction: forward when isEncry is true, backward otherwise.
            int k = isEncry ? 5 : -5;
            string realRetStr = "";
            string retList = "";
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                int temp = (int)c;
                // Characters outside 32 to 126 are not shifted. The wrap checks below still apply
                // to them, so a tab (9) comes out as 103 ('g') and a code of 200 comes out as 106.
                if (c >= ' ' && c <= '~')
                {
                    if (k > 0)
                    {
                        // For encryption the shift is (5 + i) mod 94. For example 'A' (65) at
                        // index 0 becomes 70 ('F'), and at index 89 the shift is 0, so that
                        // character stays as it is.
                        temp += (k + i) % 94;
                    }
                    else
                    {
                        // For decryption, C#'s remainder keeps the sign of (-5 - i), so the shift
                        // is negative. At index 0 it is -5, which turns 'F' (70) back into 'A'.
                        temp += (k - i) % 94;
                    }
                }
                // A single add or subtract of 94 is enough, because each shift stays below 94 in
                // size. For example '~' (126) encrypted at index 0 gives 131, which wraps to 37
                // ('%').
                if (temp < 32) temp += 94;
                if (temp > 126) temp -= 94;
                int r = k > 0 ? k + i : k - i;
                realRetStr += ((char)temp) + "";
            }
            return realRetStr;
        }

        //在图片中间打上文字
        private System.Drawing.Bitmap QDcode_Image_DrawString(Bitmap bitmap)
        {
            // Draws the user's display name on a white box in the centre of the QR bitmap, then
            // places the result on a white canvas 30% larger in each direction.
            Graphics graphics = Graphics.FromImage(bitmap);
            float fontSize = 30;
            Font font = new Font("Arial", fontSize, FontStyle.Bold);
            Graphics g;
            g = PicQdCode.CreateGraphics();
            // The text is measured with a Graphics from the PicQdCode control, but drawn on the
            // bitmap in the same font, so the box fits the text as that control measures it.
            SizeF size = g.MeasureString(Camera_User_Info.DisplayUserName.ToString(), font);
            g.Dispose();
            g = null;
            float width = size.Width;
            float height = size.Height;
            // bitmap.Width / 2 is integer division and width / 2 is float. For a 201-pixel bitmap
            // and text 80 wide, the box starts at 100 - 40 = 60.
            float pointX = bitmap.Width / 2 - width / 2;
            float pointY = bitmap.Height / 2 - height / 2;
            RectangleF rect = new RectangleF(pointX, pointY, width, height);

            Brush brush = new SolidBrush(Color.Black);
            Brush brushwite = new SolidBrush(Color.White);
            // The white fill clears the QR modules under the caption, so only the error correction
            // level set by the caller lets a reader decode the covered area.
            graphics.FillRectangle(brushwite, pointX, pointY, width, height);
            graphics.DrawString(Camera_User_Info.DisplayUserName.ToString(), font, brush, rect);
            graphics.Dispose();

            // The margin is 30% of each side, truncated. For example a 200×200 code gives a
            // 260×260 canvas with the code drawn at (30, 30).
            int scard_width = bitmap.Width + ((int)(bitmap.Width * 0.3f));
            int scard_height = bitmap.Height + ((int)(bitmap.Height * 0.3f));
            Bitmap scardBitmap = new Bitmap(scard_width, scard_height);
            using (Graphics graphic = Graphics.FromImage(scardBitmap))
            {
                graphic.Clear(System.Drawing.Color.White);
                graphic.DrawImage(bitmap, new System.Drawing.Rectangle(scard_width / 2 - bitmap.Width / 2, scard_height / 2 - bitmap.Height / 2, bitmap.Width, bitmap.Height),
                    new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), System.Drawing.GraphicsUnit.Pixel);
            }
            return scardBitmap;
        }
        /// <summary>
        /// Builds the QR bitmap for the given text at a module scale of size, shifting the text
        /// with caesar first. Returns null if encoding fails.
        /// </summary>
        public Bitmap Create_ImgCode(String codeNumber, int size)
        {
            Bitmap bitmap = null;
            try
            {
                // The code holds the shifted text, not the original, so a reader has to apply
                // caesar with isEncry false to get the value back.
                codeNumber = caesar(codeNumber, true);
                ThoughtWorks.QRCode.Codec.QRCodeEncoder qrCodeEncoder = new ThoughtWorks.QRCode.Codec.QRCodeEncoder();
                //编码形式
                qrCodeEncoder.QRCodeEncodeMode = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ENCODE_MODE.BYTE;
                //二维码像素尺寸
                qrCodeEncoder.QRCodeScale = size;
                //版本(大小 v7 多)
                qrCodeEncoder.QRCodeVersion = 0;
                //纠错等级
                qrCodeEncoder.QRCodeErrorCorrect = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ERROR_CORRECTION.M;
                //生成二维码位图
                bitmap = qrCodeEncoder.Encode(codeNumber);//设置二维码数据
                // If the caption step throws, bitmap still holds the plain encoded image, so the
                // caller gets the QR code without caption or margin.
                bitmap = QDcode_Image_DrawString(bitmap);
            }
            catch (Exception ex)
            {
                writeLog("error_Q2");
                writeLog(ex.ToString());
            }
            return bitmap;
        }

        /// <summary>
        /// Copies this form's colours and current font onto the QR dialog. Mode 0 shows the QR
        /// image on PicQdCode and mode 1 shows the image from the resources; any other mode leaves
        /// the image as it was.
        /// </summary>
        public void QDCodeformInit(int ssmode)
        {
            QDCodeform.ForeColor = this.ForeColor;
            QDCodeform.BackColor = this.BackColor;
            QDCodeform.TopMost = true;
            foreach (Control c in QDCodeform.Controls)
            {
                c.Font = frame.CurFont;
                c.BackColor = this.BackColor;
                c.ForeColor = this.ForeColor;
            }
            if (ssmode == 0)
                QDCodeform.QDCodeImage.Image = PicQdCode.Image;
            else if (ssmode == 1)
                QDCodeform.QDCodeImage.Image = Veltetec.Properties.Resources.selnezo_edu_download_qrcode;
        }
        /// <summary>
        /// Localises and wires the send dialog. Mode 0 offers both the open-folder and close
        /// buttons, and mode 1 asks a question, hides the open-folder button and wires only close.
        /// </summary>
        public void snedformInit(int sendformMode)
        {
            snedform.ForeColor = this.ForeColor;
            snedform.BackColor = this.BackColor;
            snedform.TopMost = true;
            foreach (Control c in snedform.Controls)
            {
                c.Font = frame.CurFont;
                c.BackColor = this.BackColor;
                c.ForeColor = this.ForeColor;
            }
            if (sendformMode == 0)
            {
                snedform.label1.Text = oLang.oReadLangFromIni("MainForm", "Text_snedform_label1");
                snedform.btOpenFile.Text = oLang.oReadLangFromIni("MainForm", "Text_snedform_btOpenFile");
                snedform.btClose.Text = oLang.oReadLangFromIni("MainForm", "Text_snedform_btClose");
                // Removing each handler before adding it keeps exactly one subscription when the
                // same dialog instance is initialised more than once.
                snedform.btOpenFile.Click -= new EventHandler(snedform_btOpenFile_Click);
                snedform.btOpenFile.Click += new EventHandler(snedform_btOpenFile_Click);
                snedform.btClose.Click -= new EventHandler(snedform_btClose_Click);
                snedform.btClose.Click += new EventHandler(snedform_btClose_Click);
            }
            else if (sendformMode == 1)
            {
                snedform.label1.Text = oLang.oReadLangFromIni("MainForm", "Text_snedform_label1_ask");
                snedform.btOpenFile.Text = oLang.oReadLangFromIni("MainForm", "Text_snedform_btOpenFile");
                snedform.btClose.Text = oLang.oReadLangFromIni("MainForm", "Text_snedform_btClose_ask");
                snedform.btOpenFile.Visible = false;
                snedform.btClose.Click -= new EventHandler(snedform_btClose_Click);
                snedform.btClose.Click += new EventHandler(snedform_btClose_Click);
            }
        }
        /// <summary>
        /// Closes the send dialog if it is still alive, clears the field, and opens the folder that
        /// holds DownLoadFilePath in the shell. A null or unusable path makes the call throw, and
        /// the catch ignores it.
        /// </summary>
        private void snedform_btOpenFile_Click(object sender, EventArgs e)
        {
            try
            {
                if (snedform != null)
                    if (!snedform.IsDisposed)
                        snedform.Close();
                snedform = null;
                string folder = Path.GetDirectoryName(DownLoadFilePath);
                Process.Start(folder);
            }
            catch (Exception error)
            {

            }
        }

        /// <summary>
        /// Closes the dialog and clears the field. If the field is already null, Close throws, the
        /// catch ignores it and the field stays null.
        /// </summary>
        private void snedform_btClose_Click(object sender, EventArgs e)
        {
            try
            {
                snedform.Close();
                snedform = null;
            }
            catch (Exception error)
            {

            }
        }


        /// <summary>
        /// Styles the user-switch dialog, sizes its list columns evenly, makes the list
        /// owner-drawn, fills it with the saved accounts and wires its buttons and selection
        /// handler.
        /// </summary>
        public void UserChangeFormInit()
        {
            userChangeForm.Font = frame.CurFont;
            userChangeForm.Text = "";
            userChangeForm.BackColor = this.BackColor;
            userChangeForm.ForeColor = this.ForeColor;

            foreach (Control c in userChangeForm.Controls)
            {
                c.Font = frame.CurFont;
            }
            userChangeForm.TopMost = true;
            userChangeForm.BringToFront();//前端显示
            // The list width is shared equally and the remainder is dropped. For example 600
            // pixels across 5 columns gives 120 each, and a list with no columns would throw
            // DivideByZeroException, which nothing here catches.
            int width = userChangeForm.dataGV.Width / userChangeForm.dataGV.Columns.Count;
            foreach (ColumnHeader ch in userChangeForm.dataGV.Columns)
            {
                ch.Width = width;
            }
            //设置列表控件从上往下依次排列一排排列一排三排现实效果
            ImageList list = new ImageList();
            // A 1-pixel-wide, 24-pixel-high small image list makes each row at least 24 pixels
            // tall while adding almost no width.
            list.ImageSize = new Size(1, 24);
            userChangeForm.dataGV.SmallImageList = list;
            //准备重写列头和行项目的OwnerDraw事件
            userChangeForm.dataGV.OwnerDraw = true;
            // The remove-then-add pattern keeps one subscription per event across repeated calls,
            // which matters because this method rewires an existing form.
            userChangeForm.dataGV.DrawColumnHeader -= new DrawListViewColumnHeaderEventHandler(listView_DrawColumnHeader);
            userChangeForm.dataGV.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(listView_DrawColumnHeader);
            userChangeForm.dataGV.DrawItem -= new DrawListViewItemEventHandler(listView_DrawItem);
            userChangeForm.dataGV.DrawItem += new DrawListViewItemEventHandler(listView_DrawItem);

            userChangeForm.dataGV.BackColor = userChangeForm.BackColor;
            // The rows are loaded before the header step and before the selection handler is
            // attached, so filling the list does not trigger the delete-button logic.
            Read_ALLUserLoginListToUI();//读取用户账号列表
            //计算列表长度
            userChangeFormStartSetHeaderFlag();
            userChangeForm.btNew.Click -= new EventHandler(userChangeForm_btNew_Click);
            userChangeForm.btNew.Click += new EventHandler(userChangeForm_btNew_Click);
            userChangeForm.btEdit.Click -= new EventHandler(userChangeForm_btEdit_Click);
            userChangeForm.btEdit.Click += new EventHandler(userChangeForm_btEdit_Click);
            userChangeForm.btDel.Click -= new EventHandler(userChangeForm_btDel_Click);
            userChangeForm.btDel.Click += new EventHandler(userChangeForm_btDel_Click);
            userChangeForm.btOK.Click -= new EventHandler(userChangeForm_btOK_Click);
            userChangeForm.btOK.Click += new EventHandler(userChangeForm_btOK_Click);

            userChangeForm.dataGV.SelectedIndexChanged -= new EventHandler(userChangeForm_dataGV_SelectedIndexChanged);
            userChangeForm.dataGV.SelectedIndexChanged += new EventHandler(userChangeForm_dataGV_SelectedIndexChanged);

        }

        /// <summary>
        /// Disables Delete when the selected row is the account currently in use. With no
        /// selection, the button keeps its last state.
        /// </summary>
        private void userChangeForm_dataGV_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (userChangeForm.dataGV.SelectedItems.Count > 0)
            {
                bool temp_using = Is_UseSelectedItems_(userChangeForm.dataGV.SelectedItems[0].Index);
                if (temp_using)
                {
                    userChangeForm.btDel.Enabled = false;
                }
                else
                {
                    userChangeForm.btDel.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Returns true when the row's name and sub-items 1 to 4 (school, department, class, user
        /// id) all equal the current Camera_User_Info values. The comparison is ordinal and
        /// case-sensitive, and each row needs at least five sub-items or the indexing throws.
        /// </summary>
        private bool Is_UseSelectedItems_(int Index)
        {
            bool ret = false;

            // MAX_PATH is only the starting capacity of the StringBuilder, so longer cell texts
            // are still copied whole.
            StringBuilder userName = new StringBuilder(MAX_PATH);
            userName.Length = 0;
            userName.Append(userChangeForm.dataGV.Items[Index].Text.ToString());

            StringBuilder txtSchool = new StringBuilder(MAX_PATH);
            txtSchool.Length = 0;
            txtSchool.Append(userChangeForm.dataGV.Items[Index].SubItems[1].Text);

            StringBuilder txtDepartment = new StringBuilder(MAX_PATH);
            txtDepartment.Length = 0;
            txtDepartment.Append(userChangeForm.dataGV.Items[Index].SubItems[2].Text);

            StringBuilder txtClass = new StringBuilder(MAX_PATH);
            txtClass.Length = 0;
            txtClass.Append(userChangeForm.dataGV.Items[Index].SubItems[3].Text);

            StringBuilder txtUserID = new StringBuilder(MAX_PATH);
            txtUserID.Length = 0;
            txtUserID.Append(userChangeForm.dataGV.Items[Index].SubItems[4].Text);

            // All five fields must match. Two accounts sharing a name but differing in user id are
            // treated as different, so only the exact current account is protected.
            if (userName.ToString() == Camera_User_Info.StudentName
                && txtSchool.ToString() == Camera_User_Info.txtSchool
                && txtDepartment.ToString() == Camera_User_Info.txtDepartment
                && txtClass.ToString() == Camera_User_Info.txtClass
                && txtUserID.ToString() == Camera_User_Info.txtUserID)
            {
                ret = true;
            }
            return ret;
        }
    }
}
