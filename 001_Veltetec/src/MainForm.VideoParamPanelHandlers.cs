/*
 * Handles the video-parameter panel, sending slider and checkbox changes either to a locally
 * previewed USB camera through selectedCam or to a network device over HTTP or the mOnvifLib SDK.
 * A non-null selectedCam picks the USB path; otherwise Pttp_IP_select, mServerHandle and
 * Pttp_DVS_MACHINE_TYPE_select decide where a request goes. Each label click reads a default or
 * saved value and puts it on its slider. On the HTTP paths the slider's TrackValueChaned handler
 * is detached around that assignment so it does not write back. The before_*_Value fields hold the
 * last value sent, which lets handlers skip repeats. Hover handlers place the shared lb_ffff label
 * near the cursor as a tooltip.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using Veltetec.oTool;
using Veltetec.oComponent;
using SmartRelayDemo;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Sends a GET to picUrl and scans the text reply line by line for "ColorToBlack". It
        /// writes the text after the first '=' into ColorToBlack. For a reply line
        /// "ColorToBlack=Black\r", Split('=') gives ["ColorToBlack", "Black\r"], and the buffer
        /// receives "Black". It returns true once the body is read. A matching line with no '='
        /// sets false, and later lines never set it back to true. Any exception, including a
        /// timeout of timeOut milliseconds, returns the value held at that point.
        /// </summary>
        public bool GetIPCam_ColorAndBlack(StringBuilder picUrl, int timeOut, ref StringBuilder ColorToBlack)
        {
            bool retValue = false;
            try
            {
                // The result of this call is not checked; the request goes ahead either way.
                bool isok = Glabal.SetAllowUnsafeHeaderParsing(true);
                HttpWebRequest http = (HttpWebRequest)WebRequest.Create(picUrl.ToString());
                http.Method = "GET";
                http.ContentType = "text/html;charset=UTF-8";
                http.KeepAlive = false;
                // HTTP/1.0 with KeepAlive off asks for a fresh connection on every request.
                http.ProtocolVersion = HttpVersion.Version10;
                http.Timeout = timeOut;
                const Boolean _ComplexName = true;

                HttpWebResponse webResponse = (HttpWebResponse)http.GetResponse();
                // The true argument is detectEncodingFromByteOrderMarks, so a byte-order mark in
                // the reply picks the decoding.
                StreamReader responseReader = new StreamReader(webResponse.GetResponseStream(), _ComplexName);
                string responseText = responseReader.ReadToEnd();

                // Splitting on '\n' alone leaves a trailing '\r' on each line when the reply uses
                // CRLF.
                var cont = responseText.Split('\n');
                retValue = true;
                for (int i = 0; i < cont.Length; i++)
                {
                    // Every line is checked and nothing breaks out of the loop, so when several
                    // lines match, the last one with '=' decides the buffer contents.
                    if (cont[i].ToString().Contains("ColorToBlack"))
                    {
                        var s = cont[i].ToString().Split('=');
                        if (s.Length >= 2)
                        {
                            // The buffer is cleared before appending, so the caller sees only the
                            // newly read value and not old text; a CRLF reply's '\r' is dropped.
                            ColorToBlack.Length = 0;
                            ColorToBlack.Append(s[1].ToString().TrimEnd('\r'));
                        }
                        else
                        {
                            retValue = false;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                return retValue;
            }
            return retValue;
        }

        /// <summary>
        /// Sends a setting request as a plain GET whose parameters are all in picUrl, and reads the
        /// reply body to the end. The body is not parsed. Exceptions such as a timeout are caught,
        /// and no error is shown to the user.
        /// </summary>
        public bool SetIPCam_ColorAndBlack(StringBuilder picUrl, int timeOut)
        {
            bool retValue = false;
            try
            {
                bool isok = Glabal.SetAllowUnsafeHeaderParsing(true);
                HttpWebRequest http = (HttpWebRequest)WebRequest.Create(picUrl.ToString());
                http.Method = "GET";
                http.ContentType = "text/html;charset=UTF-8";
                http.KeepAlive = false;
                http.ProtocolVersion = HttpVersion.Version10;
                http.Timeout = timeOut;
                const Boolean _ComplexName = true;

                HttpWebResponse webResponse = (HttpWebResponse)http.GetResponse();
                StreamReader responseReader = new StreamReader(webResponse.GetResponseStream(), _ComplexName);
                string responseText = responseReader.ReadToEnd();

            }
            catch (Exception ex)
            {
                return retValue;
            }
            return retValue;
        }

        /// <summary>
        /// 控制ipcam的黑白色的
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CK_ColorToBlack_CheckedChanged(object sender, EventArgs e)
        {
            // The cast with as gives null for a sender that is not a CheckBox; this handler
            // expects only the checkbox.
            var s = sender as System.Windows.Forms.CheckBox;
            if (s.Checked)
            {
                StringBuilder picUrl = new StringBuilder();
                picUrl.Length = 0;
                // Checked asks the camera for ColorToBlack=Black, and unchecked asks for Color.
                // The user and pwd query values come from Login, and the request has a 5000 ms
                // timeout.
                picUrl.Append("http://" + Pttp_IP_select + "/cgi-bin/camerasetting_cgi?action=set&ColorToBlack=Black&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword"));
                SetIPCam_ColorAndBlack(picUrl, 5000);
            }
            else
            {
                StringBuilder picUrl = new StringBuilder();
                picUrl.Length = 0;
                picUrl.Append("http://" + Pttp_IP_select + "/cgi-bin/camerasetting_cgi?action=set&ColorToBlack=Color&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword"));
                SetIPCam_ColorAndBlack(picUrl, 5000);
            }

        }


        //宽动态监听
        private void videoParam_RdANTIFOG0_CheckedChanged(Object sender, EventArgs e)
        {
            // Both checked branches below run the same restart sequence. They differ only in the
            // value written to Pan after Aperture is set to 150: 1 when checked, 0 when unchecked.
            var s = sender as System.Windows.Forms.CheckBox;

            bool IspPreViewing = IsUSBCamera_Previewing();
            // The USB path runs only when a USB camera is previewing, a camera is selected, and
            // the selected player window is visible. In every other case the setting goes to the
            // network device through mServerHandle.
            if (IspPreViewing && selectedCam != null && wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible)
            {
                if (s.Checked)
                {
                    // The background file thread is aborted before the graph is torn down, and it
                    // is started again after the push restarts.
                    if (oThrea_ddd_FromFile != null)
                        oThrea_ddd_FromFile.Abort();

                    bool BUnload_Grabber = false;

                    // The grabber is closed only if its form is open and not disposed. The same
                    // flag reopens it at the end, so the open or closed state of the grabber is
                    // kept.
                    if (grabberform != null && !grabberform.IsDisposed)
                        BUnload_Grabber = true;

                    if (BUnload_Grabber)
                    {
                        Close_grabberThread();                //Unload仪表盘质量统计内容
                    }
                    selectedCam.Aperture.Val = 150;
                    Delay(10);
                    selectedCam.Pan.Val = 1;
                    // Setting Stoping, tearing down the graph, and then setting Previewing
                    // restarts the preview, so the camera value just written takes effect.
                    selectedCam.VideoStatus = VideoStatus.Stoping;
                    selectedCam.TearDownGraph();
                    Delay(10);
                    selectedCam.VideoStatus = VideoStatus.Previewing;

                    // On G3 firmware with auto white balance unchecked, the manual red and blue
                    // values from the sliders are written again after the restart. Red goes to Pan
                    // and blue goes to Tilt, each after Aperture is set to 40.
                    if (IsG3_FW && !videoParam.CkWb.Checked)
                    {
                        selectedCam.Aperture.Val = 40;
                        selectedCam.Pan.Val = videoParam.TeWBR.Value;
                        Delay(1);
                        selectedCam.Aperture.Val = 40;
                        selectedCam.Tilt.Val = videoParam.TeWBB.Value;
                    }
                    Delay(200);
                    // Gamma is applied again from its slider after a 200 ms wait.
                    selectedCam.Gamma.Val = videoParam.TeGamma.Value;


                    if (BUnload_Grabber)
                        wnds.VideoSourPlayerlist[0].BringToFront();

                    // When hudong_mode is 0, the USB stream push is restarted into player window
                    // 0. A 16:9 preview resolution uses 1920x1080, and any other resolution uses
                    // 1280x960.
                    if (hudong_mode == 0)
                    {
                        bool bIs16jiu = Is16Ratio9(cbPreRes.SelectedItem.ToString());
                        if (bIs16jiu)
                        {
                            destWidth = 1920;
                            destHeight = 1080;
                        }
                        else
                        {
                            destWidth = 1280;
                            destHeight = 960;
                        }
                        nt_stream_relay_wrapper oUsbCamera_Pusher = UsbCamera_Pusher_[0];
                        oUsbCamera_Pusher.UsbCameraStopPush();
                        // The push stops, then there is a wait of VERTRES, and only after that
                        // does the push start again.
                        Delay(VERTRES);
                        oUsbCamera_Pusher.UsbCameraPush(
                            wnds.VideoSourPlayerlist[0].Handle,
                            destWidth,
                            destHeight
                           );
                        if (oThrea_ddd_FromFile != null)
                            oThrea_ddd_FromFile.Abort();

                        oThrea_ddd_FromFile = new System.Threading.Thread(ddd_FromFile_void);
                        oThrea_ddd_FromFile.IsBackground = true;
                        oThrea_ddd_FromFile.Start();
                    }

                    if (BUnload_Grabber)
                    {
                        Open_grabberThread();                 //Load仪表盘质量统计内容
                    }

                }

                else
                {

                    if (oThrea_ddd_FromFile != null)
                        oThrea_ddd_FromFile.Abort();

                    bool BUnload_Grabber = false;

                    if (grabberform != null && !grabberform.IsDisposed)
                        BUnload_Grabber = true;

                    if (BUnload_Grabber)
                    {
                        Close_grabberThread();                //Unload仪表盘质量统计内容
                    }
                    selectedCam.Aperture.Val = 150;
                    Delay(10);
                    selectedCam.Pan.Val = 0;
                    selectedCam.VideoStatus = VideoStatus.Stoping;
                    selectedCam.TearDownGraph();
                    Delay(10);
                    selectedCam.VideoStatus = VideoStatus.Previewing;

                    if (IsG3_FW && !videoParam.CkWb.Checked)
                    {
                        selectedCam.Aperture.Val = 40;
                        selectedCam.Pan.Val = videoParam.TeWBR.Value;
                        Delay(1);
                        selectedCam.Aperture.Val = 40;
                        selectedCam.Tilt.Val = videoParam.TeWBB.Value;
                    }
                    Delay(200);
                    selectedCam.Gamma.Val = videoParam.TeGamma.Value;



                    if (BUnload_Grabber)
                        wnds.VideoSourPlayerlist[0].BringToFront();

                    if (hudong_mode == 0)
                    {
                        bool bIs16jiu = Is16Ratio9(cbPreRes.SelectedItem.ToString());
                        if (bIs16jiu)
                        {
                            destWidth = 1920;
                            destHeight = 1080;
                        }
                        else
                        {
                            destWidth = 1280;
                            destHeight = 960;
                        }
                        nt_stream_relay_wrapper oUsbCamera_Pusher = UsbCamera_Pusher_[0];
                        oUsbCamera_Pusher.UsbCameraStopPush();
                        Delay(VERTRES);
                        oUsbCamera_Pusher.UsbCameraPush(
                            wnds.VideoSourPlayerlist[0].Handle,
                            destWidth,
                            destHeight
                           );
                        if (oThrea_ddd_FromFile != null)
                            oThrea_ddd_FromFile.Abort();

                        oThrea_ddd_FromFile = new System.Threading.Thread(ddd_FromFile_void);
                        oThrea_ddd_FromFile.IsBackground = true;
                        oThrea_ddd_FromFile.Start();

                    }

                    if (BUnload_Grabber)
                    {
                        Open_grabberThread();                 //Load仪表盘质量统计内容
                    }
                }
            }
            else
            {
                if (s.Checked)
                {
                    // Network path: 1 when checked and 0 when unchecked, passed with the current
                    // mServerHandle.
                    SetVideoParamsANTIFOG(mServerHandle, 1);
                }
                else
                {
                    SetVideoParamsANTIFOG(mServerHandle, 0);

                }
            }



        }
        //自动电力线

        public void videoParam_LbcbPowerline_Click(object sender, System.EventArgs e)
        {
        }

        //色度
        public void videoParam_lbHUE_Click(object sender, System.EventArgs e)
        {
            // Resets hue to its default. For a 1200 USB camera, a fixed value is written to
            // Aperture and the default is read back from Pan. The slider is set to it, and the
            // track handler is called by hand so the value reaches the camera. A selected camera
            // that is not a 1200 does nothing here.
            if (selectedCam != null)
            {
                if (is_1200USBCamera)
                {
                    selectedCam.Aperture.Val = 494100;
                    videoParam.teHUE.Value = selectedCam.Pan.Val;
                    videoParam_TeHUE_TrackValueChaned(videoParam.teHUE, null);
                }
            }
            else
            {
                int tmpValue = 0;
                //check is wifi or not
                bool isok = HttpSetVideoParams_To_Defulat(Pttp_IP_select, CHROMA_ID, ref tmpValue);
                if (!isok) isok = HttpSetVideoParams_To_Defulat(Pttp_IP_select, CHROMA_ID, ref tmpValue);

                if (!isok) isok = HttpSetVideoParams_IPCam_To_Defulat(Pttp_IP_select, CHROMA_ID, ref tmpValue);

                // The handler is detached while Value changes, so the default only moves the
                // slider and no set request goes back to the device.
                videoParam.teHUE.TrackValueChaned -= videoParam_TeHUE_TrackValueChaned;
                videoParam.teHUE.Value = tmpValue;
                videoParam.teHUE.TrackValueChaned += videoParam_TeHUE_TrackValueChaned;
            }

        }
        //伽玛--设为默认值控制
        public void videoParam_LbGamma_Click(Object sender, EventArgs e)
        {
            // Same default flow as hue. The USB path uses its own fixed Aperture value, and the
            // network path uses GAMMA_ID.
            if (selectedCam != null)
            {
                if (is_1200USBCamera)
                {
                    selectedCam.Aperture.Val = 494130;
                    videoParam.TeGamma.Value = selectedCam.Pan.Val;
                    videoParam_TeGamma_TrackValueChaned(videoParam.TeGamma, null);

                }
            }
            else
            {
                int tmpValue = 0;
                //check is wifi or not
                bool isok = HttpSetVideoParams_To_Defulat(Pttp_IP_select, GAMMA_ID, ref tmpValue);
                if (!isok) isok = HttpSetVideoParams_To_Defulat(Pttp_IP_select, GAMMA_ID, ref tmpValue);
                if (!isok) isok = HttpSetVideoParams_IPCam_To_Defulat(Pttp_IP_select, GAMMA_ID, ref tmpValue);

                videoParam.TeGamma.TrackValueChaned -= videoParam_TeGamma_TrackValueChaned;
                videoParam.TeGamma.Value = tmpValue;
                videoParam.TeGamma.TrackValueChaned += videoParam_TeGamma_TrackValueChaned;
            }

        }
        //清晰度--设为默认值控制
        public void videoParam_LbSHARPNESS_Click(Object sender, EventArgs e)
        {
            // Same default flow as hue. The USB path uses its own Aperture value, and the network
            // path uses ACUTANCE_ID.
            if (selectedCam != null)
            {
                if (is_1200USBCamera)
                {
                    selectedCam.Aperture.Val = 494120;
                    videoParam.TeSHARPNESS.Value = selectedCam.Pan.Val;
                    videoParam_TeSHARPNESS_TrackValueChaned(videoParam.TeSHARPNESS, null);
                }
            }
            else
            {
                int tmpValue = 0;
                //check is wifi or not
                bool isok = HttpSetVideoParams_To_Defulat(Pttp_IP_select, ACUTANCE_ID, ref tmpValue);
                if (!isok) isok = HttpSetVideoParams_To_Defulat(Pttp_IP_select, ACUTANCE_ID, ref tmpValue);
                if (!isok) isok = HttpSetVideoParams_IPCam_To_Defulat(Pttp_IP_select, ACUTANCE_ID, ref tmpValue);

                videoParam.TeSHARPNESS.TrackValueChaned -= videoParam_TeSHARPNESS_TrackValueChaned;
                videoParam.TeSHARPNESS.Value = tmpValue;
                videoParam.TeSHARPNESS.TrackValueChaned += videoParam_TeSHARPNESS_TrackValueChaned;
            }
        }
        //自动增益--设为默认值控制
        public void videoParam_lbUVCGain_Click(object sender, EventArgs e)
        {
            // Restores the gain saved in save_TeUVCGain, not a value read from the device. On the
            // USB path, -1 means nothing is saved and the click does nothing.
            if (selectedCam != null)
            {
                if (is_1200USBCamera)
                {
                    if (save_TeUVCGain != -1)
                    {
                        videoParam.TeUVCGain.Value = save_TeUVCGain;
                        videoParam_TeUVCGain_TrackValueChaned(videoParam.TeUVCGain, null);
                    }
                }
            }
            else
            {
                videoParam.TeUVCGain.TrackValueChaned -= videoParam_TeUVCGain_TrackValueChaned;

                // The network path sends the saved gain cast to byte, with one retry on failure.
                // The cast keeps only the low 8 bits, so -1 is sent as 255.
                bool isok = HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Gain, (byte)save_TeUVCGain);
                if (!isok) isok = HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Gain, (byte)save_TeUVCGain);

                videoParam.TeUVCGain.Value = save_TeUVCGain;

                videoParam.TeUVCGain.TrackValueChaned += videoParam_TeUVCGain_TrackValueChaned;
            }
        }
        //饱和度--设为默认值控制
        public void videoParam_LbteSaturation_Click(Object sender, EventArgs e)
        {
            // Same default flow as hue. The USB path uses its own Aperture value, and the network
            // path uses SATURATION_ID.
            if (selectedCam != null)
            {
                if (is_1200USBCamera)
                {
                    selectedCam.Aperture.Val = 494110;
                    videoParam.TeSaturation.Value = selectedCam.Pan.Val;
                    videoParam_TeSaturation_TrackValueChaned(videoParam.TeSaturation, null);
                }
            }
            else
            {
                int tmpValue = 0;
                //check is wifi or not
                bool isok = HttpSetVideoParams_To_Defulat(Pttp_IP_select, SATURATION_ID, ref tmpValue);
                if (!isok) isok = HttpSetVideoParams_To_Defulat(Pttp_IP_select, SATURATION_ID, ref tmpValue);
                if (!isok) isok = HttpSetVideoParams_IPCam_To_Defulat(Pttp_IP_select, SATURATION_ID, ref tmpValue);

                videoParam.TeSaturation.TrackValueChaned -= videoParam_TeSaturation_TrackValueChaned;
                videoParam.TeSaturation.Value = tmpValue;
                videoParam.TeSaturation.TrackValueChaned += videoParam_TeSaturation_TrackValueChaned;
            }
        }
        //对比度--设为默认值控制
        public void videoParam_LbteContrast_Click(Object sender, EventArgs e)
        {
            // Same default flow as hue. The USB path uses its own Aperture value, and the network
            // path uses CONTRAST_ID.
            if (selectedCam != null)
            {
                if (is_1200USBCamera)
                {
                    selectedCam.Aperture.Val = 494090;
                    videoParam.TeContrast.Value = selectedCam.Pan.Val;
                    videoParam_TeContrast_TrackValueChaned(videoParam.TeContrast, null);
                }
            }
            else
            {
                int tmpValue = 0;
                //check is wifi or not
                bool isok = HttpSetVideoParams_To_Defulat(Pttp_IP_select, CONTRAST_ID, ref tmpValue);
                if (!isok) isok = HttpSetVideoParams_To_Defulat(Pttp_IP_select, CONTRAST_ID, ref tmpValue);
                if (!isok) isok = HttpSetVideoParams_IPCam_To_Defulat(Pttp_IP_select, CONTRAST_ID, ref tmpValue);

                videoParam.TeContrast.TrackValueChaned -= videoParam_TeContrast_TrackValueChaned;
                videoParam.TeContrast.Value = tmpValue;
                videoParam.TeContrast.TrackValueChaned += videoParam_TeContrast_TrackValueChaned;
            }
        }
        //亮度--设为默认值控制
        public void videoParam_LbteBrightness_Click(Object sender, EventArgs e)
        {
            // Brightness reads back a raw device value and turns it into a slider key through the
            // Glabal helpers. For the USB path, that helper works from selectedCam and the value
            // read from Pan.
            if (selectedCam != null)
            {
                int testValiue = selectedCam.Pan.Val;
                if (is_1200USBCamera)
                {
                    testValiue = selectedCam.Pan.Val;
                    selectedCam.Aperture.Val = 494140;
                    testValiue = selectedCam.Pan.Val;
                    videoParam.TeBrightness.Value = Glabal.GetBrightnessKeyForUsb(selectedCam, selectedCam.Pan.Val);
                    videoParam_TeBrightness_TrackValueChaned(videoParam.TeBrightness, null);
                }
            }
            else
            {
                // The 1200 network and IMX678 types query the device with a fixed Iris value. The
                // key is then computed from NetWorkPan and MaxBrightness for the selected window's
                // player.
                if (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200Network
                    || Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.IMX678)
                {
                    int tmpValue1200 = 49414;
                    bool isok = HttpGet1200NetworkVideoParameter(Pttp_IP_select,
                        Adjvideoparameter.Iris, tmpValue1200,
                        mTeacherIPCam[0].DirectConnect, mTeacherIPCam[0].Wan_CameraIP);
                    int keyvalue = Glabal.GetBrightnessKeyForWifi(hw_Players[wnds.SelectedWindowIndex], NetWorkPan, MaxBrightness);

                    // The handler stays attached here, and it is also called directly, so the new
                    // key is sent to the device.
                    videoParam.TeBrightness.Value = keyvalue;
                    videoParam_TeBrightness_TrackValueChaned(videoParam.TeBrightness, null);

                }
                else
                {
                    int tmpValue = 0;
                    //check is wifi or not
                    bool isok = HttpSetVideoParams_To_Defulat(Pttp_IP_select, BRIGHTNESS_ID, ref tmpValue);
                    if (!isok) isok = HttpSetVideoParams_To_Defulat(Pttp_IP_select, BRIGHTNESS_ID, ref tmpValue);

                    if (!isok) isok = HttpSetVideoParams_IPCam_To_Defulat(Pttp_IP_select, BRIGHTNESS_ID, ref tmpValue);

                    videoParam.TeBrightness.TrackValueChaned -= videoParam_TeBrightness_TrackValueChaned;

                    // Other devices use the default query chain shared with hue. The returned raw
                    // value is turned into a key for the selected window before it is shown.
                    tmpValue = Glabal.GetBrightnessKeyForWifi(hw_Players[wnds.SelectedWindowIndex], tmpValue, MaxBrightness);

                    videoParam.TeBrightness.Value = tmpValue;
                    videoParam.TeBrightness.TrackValueChaned += videoParam_TeBrightness_TrackValueChaned;
                }
            }

        }

        //白平衡--蓝tone
        public void videoParam_LbB_Click(object sender, EventArgs e)
        {
            // The blue slider is left alone while auto white balance is checked. A saved value of
            // 9999 counts as nothing saved, and 128 is used instead.
            if (videoParam.CkWb.Checked)
                return;
            if (SaveAutoWbTo_B == 9999)
                videoParam.TeWBB.Value = 128;
            else
                videoParam.TeWBB.Value = SaveAutoWbTo_B;
        }

        //白平衡--红tone
        public void videoParam_LbR_Click(object sender, EventArgs e)
        {
            // Same rule as the blue tone, applied to the red slider and SaveAutoWbTo_R.
            if (videoParam.CkWb.Checked)
                return;
            if (SaveAutoWbTo_R == 9999)
                videoParam.TeWBR.Value = 128;
            else
                videoParam.TeWBR.Value = SaveAutoWbTo_R;
        }

        //鼠标滑过时提示
        private void videoParam_ChRd1_BF_RD_GD_MouseEnter(object sender, EventArgs e)
        {
            // The tooltip text comes from the language ini file under the MainForm section, so the
            // shown text follows the current language.
            lb_ffff.Text = oLang.oReadLangFromIni("MainForm", "Text_ChRd1_BF_RD_GD");

            Point pt = new Point(Cursor.Position.X, Cursor.Position.Y);
            // The screen cursor position is turned into coordinates of the label's parent, so
            // Location lines up with the cursor.
            pt = lb_ffff.Parent.PointToClient(pt);
            // A label wider than the panel minus 10 loses AutoSize and gets a fixed size of the
            // panel width minus 15 by 100.
            if (lb_ffff.Width > this.videoParam.Width - 10)
            {
                lb_ffff.AutoSize = false;
                lb_ffff.Size = new Size(this.videoParam.Width - 15, 100);
            }
            // This keeps the tip inside the right edge. With a panel 300 wide, a label 120 wide
            // and a cursor at x 250, 250+120 is over 300, so x becomes 170. The label then sits at
            // 175, 25 below the cursor.
            if (pt.X + lb_ffff.Width > this.videoParam.Width)
            {
                pt.X = this.videoParam.Width - lb_ffff.Width - 10;
            }

            lb_ffff.Location = new Point(pt.X + 5, pt.Y + 25);
            lb_ffff.BackColor = this.BackColor;
            lb_ffff.Visible = true;
            lb_ffff.BringToFront();
        }

        private void videoParam_ChRd2_BF_GN_MouseEnter(object sender, EventArgs e)
        {
            // Same placement as the first tooltip handler, with the Text_ChRd2_BF_GN text.
            lb_ffff.Text = oLang.oReadLangFromIni("MainForm", "Text_ChRd2_BF_GN");

            Point pt = new Point(Cursor.Position.X, Cursor.Position.Y);
            pt = lb_ffff.Parent.PointToClient(pt);
            if (lb_ffff.Width > this.videoParam.Width - 10)
            {
                lb_ffff.AutoSize = false;
                lb_ffff.Size = new Size(this.videoParam.Width - 15, 100);
            }
            if (pt.X + lb_ffff.Width > this.videoParam.Width)
            {
                pt.X = this.videoParam.Width - lb_ffff.Width - 10;
            }

            lb_ffff.Location = new Point(pt.X + 5, pt.Y + 25);
            lb_ffff.BackColor = this.BackColor;
            lb_ffff.Visible = true;
            lb_ffff.BringToFront();
        }

        private void videoParam_ChRd3_DF_MouseEnter(object sender, EventArgs e)
        {
            // Same placement as the first tooltip handler, with the Text_ChRd3_DF text.
            lb_ffff.Text = oLang.oReadLangFromIni("MainForm", "Text_ChRd3_DF");

            Point pt = new Point(Cursor.Position.X, Cursor.Position.Y);
            pt = lb_ffff.Parent.PointToClient(pt);
            if (lb_ffff.Width > this.videoParam.Width - 10)
            {
                lb_ffff.AutoSize = false;
                lb_ffff.Size = new Size(this.videoParam.Width - 15, 100);
            }
            if (pt.X + lb_ffff.Width > this.videoParam.Width)
            {
                pt.X = this.videoParam.Width - lb_ffff.Width - 10;
            }
            lb_ffff.Location = new Point(pt.X + 5, pt.Y + 25);
            lb_ffff.BackColor = this.BackColor;
            lb_ffff.Visible = true;
            lb_ffff.BringToFront();
        }

        private void TopMsgText_MouseEnter(object sender, EventArgs e)
        {
            lb_ffff.Text = oLang.oReadLangFromIni("MainForm", "Text_TopMsgText");

            Label l = sender as Label;
            // The hovered label is shaded to 99,99,99 while the mouse is over it.
            // TopMsgText_MouseLeave sets it back to the form colour.
            l.BackColor = Color.FromArgb(99, 99, 99);

            Point pt = new Point(Cursor.Position.X, Cursor.Position.Y);
            pt = lb_ffff.Parent.PointToClient(pt);

            //  Word换行太多太麻烦，几个字的提示内容用AutoSize
            lb_ffff.AutoSize = true;

            // Only the right edge is clamped here, and the tip sits 5 below the cursor rather than
            // 25.
            if (pt.X + lb_ffff.Width > this.videoParam.Width)
            {
                pt.X = this.videoParam.Width - lb_ffff.Width - 10;
            }

            lb_ffff.Location = new Point(pt.X + 5, pt.Y + 5);
            lb_ffff.BackColor = this.BackColor;
            lb_ffff.Visible = true;
            lb_ffff.BringToFront();
            // After DelaySeconds(2) the tip is hidden again, even if the mouse is still over the
            // label.
            DelaySeconds(2);
            lb_ffff.Visible = false;
        }

        private void videoParam_ChRd3_DF_MouseLeave(object sender, EventArgs e)
        {
            // The guards let this run during teardown, when lb_ffff may be null or already
            // disposed.
            if (lb_ffff != null)
                if (!lb_ffff.IsDisposed)
                    lb_ffff.Visible = false;
            TopMsgText.Visible = false;
        }

        private void TopMsgText_MouseLeave(object sender, EventArgs e)
        {
            Label l = sender as Label;
            l.BackColor = this.BackColor;
            if (lb_ffff != null)
                if (!lb_ffff.IsDisposed)
                    lb_ffff.Visible = false;
            TopMsgText.Visible = false;
        }
        /// <summary>
        /// A zero mServerHandle means no SDK connection, and nothing happens. Otherwise the sensor
        /// settings are read from the device, and the BLC slider is set to the byBlcLevelDefault
        /// field of that struct.
        /// </summary>
        public void videoParam_LbBLCLEVEL_Click(Object sender, EventArgs e)
        {
            if (mServerHandle == 0)
            {
                return;
            }
            else
            {
                HHSDK.VIDEO_IN_SENSOR_S test;
                test = new HHSDK.VIDEO_IN_SENSOR_S();

                uint dataLen = (uint)Marshal.SizeOf(test);
                uint receiveLen = 0;
                object receiveData = new object();

                // dataLen goes in as the struct size and may be changed by the call. The reply
                // comes back as an object that should hold a byte array.
                mOnvifLib.GetServerConfig(mServerHandle, (uint)HHSDK.HH_SDK_RX_TX_CMD_IDX_E.RCO_VIDEO_IN_REGISTERR_PARAM, ref dataLen, ref receiveLen, out receiveData);

                byte[] structBytes = receiveData as byte[];
                // The function returns if the reply is not a byte array, is shorter than the
                // struct, or has fewer bytes than dataLen reports. Marshal.Copy would fail on any
                // of these.
                if (structBytes == null || (int)dataLen < Marshal.SizeOf(typeof(HHSDK.VIDEO_IN_SENSOR_S)) || structBytes.Length < (int)dataLen) { return; }
                // The bytes are copied into unmanaged memory so PtrToStructure can build the
                // struct. The memory is freed straight after.
                IntPtr serverConfig = Marshal.AllocHGlobal((int)dataLen);

                Marshal.Copy(structBytes, 0, serverConfig, (int)dataLen);
                test = (HHSDK.VIDEO_IN_SENSOR_S)Marshal.PtrToStructure(serverConfig, typeof(HHSDK.VIDEO_IN_SENSOR_S));

                Marshal.FreeHGlobal(serverConfig);

                //清空内存数据
                serverConfig = IntPtr.Zero;
                receiveData = null;

                videoParam.TeBLCLEVEL.Value = test.byBlcLevelDefault;

            }
        }
        private void videoParam_TeGain_TrackValueChaned(Object sender, EventArgs e)
        {
            // The AGC level is sent only when an SDK connection exists. The slider value is cast
            // to byte after a 100 ms delay.
            if (mServerHandle == 0)
            {
                return;
            }
            Delay(100);
            var s = sender as Veltetec.oComponent.TrackEditBarEx;
            SetVideoParamsAGCLEVEL(mServerHandle, (byte)s.Value);
        }
        private void videoParam_TeBacklightComp_TrackValueChaned(Object sender, EventArgs e)
        {
            var s = sender as Veltetec.oComponent.TrackEditBarEx;
            // A value equal to the last one sent is skipped. The send is retried once, and
            // before_BLC_Value is updated even when both attempts fail.
            if (before_BLC_Value == s.Value)
                return;

            bool isok = HttpSetCameraSetting(Pttp_IP_select, AdjCameraSetting.BLC, (byte)s.Value);
            if (!isok) isok = HttpSetCameraSetting(Pttp_IP_select, AdjCameraSetting.BLC, (byte)s.Value);

            before_BLC_Value = s.Value; //最终取值
        }
        private void videoParam_TeGamma_TrackValueChaned(Object sender, EventArgs e)
        {
            Delay(100);
            var s = sender as Veltetec.oComponent.TrackEditBarEx;

            // USB path: nothing is written while StopSyncDevice is set or when the camera's gamma
            // already equals the slider value.
            if (selectedCam != null)
            {
                if (selectedCam.StopSyncDevice) return;
                if (selectedCam.Gamma.Val == (sender as TrackEditBarEx).Value) return;
                selectedCam.Gamma.Val = s.Value;

            }
            else
            {
                // HTTP path: repeats are skipped by comparing with before_TeGamma_Value. That
                // field is updated after the send whether or not the send worked.
                if (before_TeGamma_Value == s.Value)
                    return;

                bool isok = HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Gamma, (byte)s.Value);
                if (!isok) isok = HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Gamma, (byte)s.Value);

                before_TeGamma_Value = s.Value; //最终取值
            }
        }
        /// <summary>
        /// Read-modify-write of the sensor struct through the SDK. The current settings are read,
        /// gamma is changed, and the whole struct is written back. The function returns true both
        /// when gamma already matches and after the write.
        /// </summary>
        private bool SetVideoParamsGamma(int mServerHandle, byte Gamma)
        {
            HHSDK.VIDEO_IN_SENSOR_S serverConfig;

            serverConfig = new HHSDK.VIDEO_IN_SENSOR_S();

            uint dataLen = (uint)Marshal.SizeOf(serverConfig);
            uint receiveLen = 0;
            object receiveData = new object();

            // As in the BLC handler, dataLen starts at the struct size and the reply arrives as a
            // byte array.
            mOnvifLib.GetServerConfig(mServerHandle, (uint)HHSDK.HH_SDK_RX_TX_CMD_IDX_E.RCO_VIDEO_IN_REGISTERR_PARAM, ref dataLen, ref receiveLen, out receiveData);

            byte[] structBytes = (byte[])receiveData;
            IntPtr pServerConfig = Marshal.AllocHGlobal((int)dataLen);

            Marshal.Copy(structBytes, 0, pServerConfig, (int)dataLen);
            serverConfig = (HHSDK.VIDEO_IN_SENSOR_S)Marshal.PtrToStructure(pServerConfig, typeof(HHSDK.VIDEO_IN_SENSOR_S));

            Marshal.FreeHGlobal(pServerConfig);

            //清空内存数据
            pServerConfig = IntPtr.Zero;
            receiveData = null;
            //-------------------------生成sdk的新数据模式

            serverConfig.eValidSetting = HHSDK.VIDEO_IN_SENSOR_E.VCT_GAMMA;

            if (serverConfig.byGamma == Gamma)
                return true;
            else
            {
                serverConfig.byGamma = Gamma;

                // The changed struct is turned back into bytes through unmanaged memory, because
                // SetServerConfig takes a byte array passed as object.
                dataLen = (uint)Marshal.SizeOf(serverConfig);
                IntPtr saveConfig = Marshal.AllocHGlobal((int)dataLen);

                Marshal.StructureToPtr(serverConfig, saveConfig, false);

                byte[] testValue = new byte[(int)dataLen];
                Marshal.Copy(saveConfig, testValue, 0, (int)dataLen);

                object beforTestValue = testValue;

                // receiveLen still holds the value that GetServerConfig left in it.
                mOnvifLib.SetServerConfig(mServerHandle, (uint)HHSDK.HH_SDK_RX_TX_CMD_IDX_E.WCO_VIDEO_IN_REGISTERR_PARAM, beforTestValue, dataLen, receiveLen);
                beforTestValue = null;
                testValue = null;

                Marshal.FreeHGlobal(saveConfig);

                return true;

            }
        }
        private void videoParam_TeUVCGain_TrackValueChaned(Object sender, EventArgs e)
        {
            // Gain follows several device-specific routes. The USB routes save the value to the
            // ini file under the slider's control name.
            Delay(10);
            var s = sender as Veltetec.oComponent.TrackEditBarEx;

            if (selectedCam != null)
            {
                if (is_1200USBCamera)
                {
                    // With backlight compensation on, the writes are batched. The first call holds
                    // IsTeUVCGain_Running and repeats the send until no newer value came in during
                    // the 2-second wait. Calls made while it is running only record
                    // TeUVCGain_NewValue.
                    if (selectedCam.IsBacklightCompensation)
                    {
                        if (!IsTeUVCGain_Running)
                        {
                            IsTeUVCGain_Running = true;
                            TeUVCGain_NewValue = s.Value;
                            while (true)
                            {
                                // For example, the slider is at 50, so New=50 and Run=50, and 50
                                // is sent. During the wait the slider moves to 70, which sets
                                // New=70. Run 50 is not equal to New 70, so the loop sends 70.
                                // Then Run equals New and the loop ends.
                                TeUVCGain_RunValue = s.Value;
                                Console.WriteLine("test111-1=执行中" + TeUVCGain_RunValue.ToString());
                                // With the serial port open, the value goes out through Aperture
                                // and Pan. Otherwise it goes through the DirectShow device
                                // property call with fixed arguments.
                                if (selectedCam.comport != null && selectedCam.comport.IsOpen)
                                {
                                    selectedCam.Aperture.Val = 460830;
                                    selectedCam.Pan.Val = s.Value;
                                }
                                else
                                {
                                    oDshowEx.SetDeviceProperty(selectedCam.DevPtr, 0, 10, s.Value, 2, "");
                                }

                                DelaySeconds(2);
                                if (TeUVCGain_RunValue == TeUVCGain_NewValue)
                                {
                                    break;
                                }
                                Console.WriteLine("test111-1=redo");
                            }
                            IsTeUVCGain_Running = false;
                        }
                        else
                        {
                            TeUVCGain_NewValue = s.Value;
                            Console.WriteLine("test111-1=新的点击值" + TeUVCGain_NewValue.ToString());
                        }

                    }
                    else
                    {
                        // The slider is disabled during the write so it cannot change midway. When
                        // exposure is above 100, there is an extra 50 ms pause on each side of the
                        // Pan write.
                        s.Enabled = false;
                        selectedCam.Aperture.Val = 460830;
                        if (videoParam.TeExposure.Value > 100)
                            Delay(50);
                        selectedCam.Pan.Val = s.Value;
                        if (videoParam.TeExposure.Value > 100)
                            Delay(50);
                        s.Enabled = true;
                    }
                }

                // This runs for every selected USB camera, including non-1200 models that write
                // nothing here, so the ini file always holds the latest slider value.
                WriteUSBCameraParmToINI(((Control)s).Name.ToString(), s.Value.ToString());

            }
            else
            {
                Delay(10);

                int tmpValue1200 = 46083;
                // Network devices are handled by machine type. Each branch retries once if the
                // first call returns false.
                if (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200APP)
                {
                    bool isok = HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Iris, tmpValue1200);
                    if (!isok) isok = HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Iris, tmpValue1200);
                }
                else if (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200Network
                    || Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.IMX678)
                {
                    // The 1200 network and IMX678 types get a fixed Iris value and the slider
                    // value as Pan in one slice-mode request.
                    bool isok = HttpSet1200NetworkSliceMode(Pttp_IP_select,
                        Adjvideoparameter.Iris, tmpValue1200,
                        Adjvideoparameter.Pan, s.Value);
                    if (!isok)
                    {
                        isok = HttpSet1200NetworkSliceMode(Pttp_IP_select,
                        Adjvideoparameter.Iris, tmpValue1200,
                        Adjvideoparameter.Pan, s.Value);
                    }

                }
                else
                {
                    bool isok = HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Gain, (byte)s.Value);
                    if (!isok) isok = HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Gain, (byte)s.Value);
                }

                // This is recorded as the last sent gain for every network type, whether or not
                // the requests worked.
                before_TeUVCGain_Value = s.Value; //最终取值
            }

        }
        private void videoParam_TeSHARPNESS_TrackValueChaned(Object sender, EventArgs e)
        {
            Delay(100);
            var s = sender as Veltetec.oComponent.TrackEditBarEx;

            // Same rules as gamma: on the USB path, StopSyncDevice or an unchanged camera value
            // skips the write.
            if (selectedCam != null)
            {
                if (selectedCam.StopSyncDevice) return;
                if (selectedCam.Sharpness.Val == (sender as TrackEditBarEx).Value) return;
                selectedCam.Sharpness.Val = s.Value;
            }
            else
            {
                // On the HTTP path the value goes out as Acutance, cast to byte and retried once.
                // It is then recorded in before_TeSHARPNESS_Value so the next identical value is
                // skipped.
                if (before_TeSHARPNESS_Value == s.Value)
                    return;

                bool isok = HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Acutance, (byte)s.Value);
                if (!isok) isok = HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Acutance, (byte)s.Value);

                before_TeSHARPNESS_Value = s.Value; //最终取值
            }
        }

    }
}
