/*
 * Handles camera setup actions for the main form: writing a serial number into a USB camera,
 * sending parameters to a networked camera over HTTP, switching a camera's work mode, and building
 * the video-parameter window. Each camera command writes a selector code to the camera's Aperture
 * value and then writes the payload to Pan or Tilt, so each pair of writes has to stay in that
 * order. Switching the work mode sends the new mode, which makes the camera restart, then polls
 * until the camera is reachable again before it refreshes the UI and closes the dialog. The
 * video-parameter window is built once and is hidden rather than disposed when closed, so the same
 * instance is reused.
 */
using System;
using System.Drawing;

using System.Net;
using System.Windows.Forms;
using System.IO;
using System.Management;
using System.Management;


using Newtonsoft.Json;
using System.Media;
using System.Threading;
using System.Linq;

using Veltetec;
using Veltetec.oComponent;
using Veltetec.oTool;
using Veltetec.videoParam;

using Veltetec.Connect;



namespace Veltetec 
{        
    public partial class MainForm : KoPaLayoutForm, IMessageFilter,IMyParentForm
    {
        /// <summary>
        /// Packs the first 32 characters of the serial into 16 two-character chunks and sends them
        /// to the selected camera. For each chunk, the Asc values of its two characters are written
        /// in hex, joined and parsed back as one integer. For example, if Asc gives 0x41 and 0x42,
        /// the string is "4142" and the value is 16706. Selector codes run 320, 330, … 390. Each
        /// code is written twice, once before a Pan write and once before a Tilt write. Returns
        /// false for a short serial or on any exception, and true once all writes finish.
        /// </summary>
        private bool Wirte_SN(string SN_)
        {
            string SN = SN_;
            string SN_H = "";
            string SN_L = "";

            // A serial shorter than 32 characters is rejected before anything is sent. The message
            // language follows the loaded language file. Characters past index 31 are never sent.
            if (SN.Length < 32)
            {
                if (frame.LangFileName == "0x0804.ini")
                {
                    System.Windows.Forms.MessageBox.Show("SN 长度不能小于32");
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("SN cannot be less than 32 bits");
                }

                return false;
            }

            // Any exception here, such as a parse failure, returns false without showing the user
            // a message. Writes already made to the camera stay in place.
            try
            {
                if (SN.Length >= 2)
                {
                    SN_H = Convert.ToString(Asc(SN.Substring(0, 1)), 16);
                    SN_L = Convert.ToString(Asc(SN.Substring(1, 1)), 16);

                    // The joined hex digits of the two character codes become the 16-bit payload
                    // for this chunk.
                    int Nu = int.Parse(SN_H + SN_L, System.Globalization.NumberStyles.HexNumber);

                    // The selector has to be written before Pan or Tilt so the camera knows which
                    // serial slot the following value belongs to.
                    selectedCam.Aperture.Val = 320;
                    selectedCam.Pan.Val = Nu;
                }

                if (SN.Length >= 4)
                {
                    SN_H = Convert.ToString(Asc(SN.Substring(2, 1)), 16);
                    SN_L = Convert.ToString(Asc(SN.Substring(3, 1)), 16);

                    int Nu = int.Parse(SN_H + SN_L, System.Globalization.NumberStyles.HexNumber);

                    selectedCam.Aperture.Val = 320;
                    selectedCam.Tilt.Val = Nu;
                }

                if (SN.Length >= 6)
                {
                    SN_H = Convert.ToString(Asc(SN.Substring(4, 1)), 16);
                    SN_L = Convert.ToString(Asc(SN.Substring(5, 1)), 16);

                    int Nu = int.Parse(SN_H + SN_L, System.Globalization.NumberStyles.HexNumber);

                    // The selector goes up by 10 every two chunks: the even chunk goes out through
                    // Pan and the odd chunk through Tilt.
                    selectedCam.Aperture.Val = 330;
                    selectedCam.Pan.Val = Nu;
                }

                if (SN.Length >= 8)
                {
                    SN_H = Convert.ToString(Asc(SN.Substring(6, 1)), 16);
                    SN_L = Convert.ToString(Asc(SN.Substring(7, 1)), 16);

                    int Nu = int.Parse(SN_H + SN_L, System.Globalization.NumberStyles.HexNumber);

                    selectedCam.Aperture.Val = 330;
                    selectedCam.Tilt.Val = Nu;
                }

                if (SN.Length >= 10)
                {
                    SN_H = Convert.ToString(Asc(SN.Substring(8, 1)), 16);
                    SN_L = Convert.ToString(Asc(SN.Substring(9, 1)), 16);

                    int Nu = int.Parse(SN_H + SN_L, System.Globalization.NumberStyles.HexNumber);

                    selectedCam.Aperture.Val = 340;
                    selectedCam.Pan.Val = Nu;
                }

                if (SN.Length >= 12)
                {
                    SN_H = Convert.ToString(Asc(SN.Substring(10, 1)), 16);
                    SN_L = Convert.ToString(Asc(SN.Substring(11, 1)), 16);

                    int Nu = int.Parse(SN_H + SN_L, System.Globalization.NumberStyles.HexNumber);

                    selectedCam.Aperture.Val = 340;
                    selectedCam.Tilt.Val = Nu;
                }

                if (SN.Length >= 14)
                {
                    SN_H = Convert.ToString(Asc(SN.Substring(12, 1)), 16);
                    SN_L = Convert.ToString(Asc(SN.Substring(13, 1)), 16);

                    int Nu = int.Parse(SN_H + SN_L, System.Globalization.NumberStyles.HexNumber);

                    selectedCam.Aperture.Val = 350;
                    selectedCam.Pan.Val = Nu;
                }

                if (SN.Length >= 16)
                {

                    SN_H = Convert.ToString(Asc(SN.Substring(14, 1)), 16);
                    SN_L = Convert.ToString(Asc(SN.Substring(15, 1)), 16);

                    int Nu = int.Parse(SN_H + SN_L, System.Globalization.NumberStyles.HexNumber);

                    selectedCam.Aperture.Val = 350;
                    selectedCam.Tilt.Val = Nu;
                }

                if (SN.Length >= 18)
                {

                    SN_H = Convert.ToString(Asc(SN.Substring(16, 1)), 16);
                    SN_L = Convert.ToString(Asc(SN.Substring(17, 1)), 16);

                    int Nu = int.Parse(SN_H + SN_L, System.Globalization.NumberStyles.HexNumber);

                    selectedCam.Aperture.Val = 360;
                    selectedCam.Pan.Val = Nu;
                }

                if (SN.Length >= 20)
                {
                    SN_H = Convert.ToString(Asc(SN.Substring(18, 1)), 16);
                    SN_L = Convert.ToString(Asc(SN.Substring(19, 1)), 16);

                    int Nu = int.Parse(SN_H + SN_L, System.Globalization.NumberStyles.HexNumber);

                    selectedCam.Aperture.Val = 360;
                    selectedCam.Tilt.Val = Nu;
                }

                if (SN.Length >= 22)
                {
                    SN_H = Convert.ToString(Asc(SN.Substring(20, 1)), 16);
                    SN_L = Convert.ToString(Asc(SN.Substring(21, 1)), 16);

                    int Nu = int.Parse(SN_H + SN_L, System.Globalization.NumberStyles.HexNumber);

                    selectedCam.Aperture.Val = 370;
                    selectedCam.Pan.Val = Nu;
                }

                if (SN.Length >= 24)
                {
                    SN_H = Convert.ToString(Asc(SN.Substring(22, 1)), 16);
                    SN_L = Convert.ToString(Asc(SN.Substring(23, 1)), 16);

                    int Nu = int.Parse(SN_H + SN_L, System.Globalization.NumberStyles.HexNumber);

                    selectedCam.Aperture.Val = 370;
                    selectedCam.Tilt.Val = Nu;
                }

                if (SN.Length >= 26)
                {
                    SN_H = Convert.ToString(Asc(SN.Substring(24, 1)), 16);
                    SN_L = Convert.ToString(Asc(SN.Substring(25, 1)), 16);

                    int Nu = int.Parse(SN_H + SN_L, System.Globalization.NumberStyles.HexNumber);

                    selectedCam.Aperture.Val = 380;
                    selectedCam.Pan.Val = Nu;
                }

                if (SN.Length >= 28)
                {
                    SN_H = Convert.ToString(Asc(SN.Substring(26, 1)), 16);
                    SN_L = Convert.ToString(Asc(SN.Substring(27, 1)), 16);

                    int Nu = int.Parse(SN_H + SN_L, System.Globalization.NumberStyles.HexNumber);

                    selectedCam.Aperture.Val = 380;
                    selectedCam.Tilt.Val = Nu;
                }

                if (SN.Length >= 30)
                {
                    SN_H = Convert.ToString(Asc(SN.Substring(28, 1)), 16);
                    SN_L = Convert.ToString(Asc(SN.Substring(29, 1)), 16);

                    int Nu = int.Parse(SN_H + SN_L, System.Globalization.NumberStyles.HexNumber);

                    selectedCam.Aperture.Val = 390;
                    selectedCam.Pan.Val = Nu;
                }
                if (SN.Length >= 32)
                {
                    SN_H = Convert.ToString(Asc(SN.Substring(30, 1)), 16);
                    SN_L = Convert.ToString(Asc(SN.Substring(31, 1)), 16);

                    int Nu = int.Parse(SN_H + SN_L, System.Globalization.NumberStyles.HexNumber);

                    selectedCam.Aperture.Val = 390;
                    selectedCam.Tilt.Val = Nu;
                }

                return true;

            }
            catch (Exception e)
            {
                return false;
            }


        }
        /// <summary>
        /// Sends two parameter=value pairs in a single GET to the camera's iris CGI, with
        /// credentials taken from Login. It then reads the Pan, Tilt and Iris values from the text
        /// reply into the NetWorkPan, NetWorkTilt and NetWorkIris fields. Returns true whenever a
        /// reply arrives, even if none of those keys appear in it. Returns false, after logging, on
        /// a timeout or any other exception.
        /// </summary>
        private bool HttpSet1200NetworkSN(string sIP, Adjvideoparameter adjparam0, int SetValue0,
            Adjvideoparameter adjparam1, string SetValue1)
        {
            try
            {
                int iTimeOut = 7000;
                string url = "";
                
                // The second value goes in as a string, so it can carry text such as a serial. The
                // first value is an integer.
                url = "http://" + sIP + "/cgi-bin/iris_cgi?action=set&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword") + "&" + adjparam0.ToString() + "=" + SetValue0.ToString() + "&" + adjparam1.ToString() + "=" + SetValue1.ToString();


                bool avl = Glabal.SetAllowUnsafeHeaderParsing(true);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "GET";
                request.ContentType = "text/html;charset=UTF-8";
                // A single HTTP/1.0 request with no keep-alive and a 7-second timeout: each call
                // opens its own connection.
                request.KeepAlive = false;
                request.ProtocolVersion = HttpVersion.Version10;
                request.Timeout = iTimeOut;


                bool avl1 = true;
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                // The true argument lets the reader pick the encoding from a byte-order mark if
                // the reply has one.
                System.IO.StreamReader sr = new System.IO.StreamReader(response.GetResponseStream(), avl1);

                string strTemp = sr.ReadToEnd();
                sr.Close();
                response.Close();

                // The reply is read as lines of key=value. Only the first '=' split part after the
                // key is used as the value.
                string[] strValues = strTemp.Split('\n');

                for (int i = 0; i < strValues.Length; i++)
                {
                    // Pan must start the line, while Tilt and Iris only need to appear somewhere
                    // in it. Each line fills at most one field because of the else-if chain.
                    if (strValues[i].StartsWith("Pan="))
                    {
                        string[] v = strValues[i].Split('=');



                        // If the value does not parse, TryParse sets the field to 0. It does not
                        // keep the old value.
                        int.TryParse(v[1], out NetWorkPan);
                    }
                    else if (strValues[i].Contains("Tilt="))
                    {
                        string[] v = strValues[i].Split('=');

                        int.TryParse(v[1], out NetWorkTilt);
                    }
                    else if (strValues[i].Contains("Iris="))
                    {
                        string[] v = strValues[i].Split('=');

                        int.TryParse(v[1], out NetWorkIris);
                    }

                }
                return true;




            }
            catch (Exception e)
            {
                writeLog("Error12308");
                writeLog(e.ToString());
                return false;
            }


        }


        /// <summary>
        /// Applies the work mode picked in the dialog. The checked radio button's TabIndex is the
        /// mode number and its Tag is the aperture value merged into the saved state. A USB camera
        /// is driven through its UVC values, and a network camera through HTTP. In both cases the
        /// handler disables the OK button, sends the new mode, which restarts the camera, and waits
        /// up to about two minutes for it to come back before closing the dialog.
        /// </summary>
        public void USB120CameraWorkModeSetform_btAdSetOK_Click(object sender, EventArgs e)
        {

            USB120CameraWorkModeSetform.lbMessage.Text = "";


            int iWorkMode = 0;

            bool CheckOK = false;

            int aperture = 0;
            // Only the first checked button counts. Tag has to hold a boxed int, or the cast
            // throws. If nothing is checked, the handler returns without changing anything.
            foreach (RadioButton ctl in USB120CameraWorkModeSetForm.AllButtonArray)
            {
                if (ctl.Checked)
                {
                    iWorkMode = ctl.TabIndex;
                    aperture = (int)ctl.Tag;

                    CheckOK = true;
                    break;
                }
            }
            if (!CheckOK) return;

            if (selectedCam != null && TeacherCameraType == DVS_MACHINE_TYPE.TeacherCameraUSB1200)
            {
                bool IsSendOK = true;

                // A temporary UVC device takes priority. The selected camera is used only when
                // none is set.
                oUvc uvc = tempUvc;

                if (uvc == null) uvc = selectedCam;

                if (!IsSendOK)
                {
                    return;
                }

                // Selector 10 is written before Pan is read, so Pan gives back the camera's saved
                // state, which is then merged with the chosen aperture.
                uvc.Aperture.Val = 10;
                string InputValue;
                int PresaveData = 0;

                PresaveData = uvc.Pan.Val;
                int iValue = Veltetec.videoParam.CamParams.setWorkModeSaveStateAndType(PresaveData, aperture);
                string hex = iValue.ToString("x8");

                // Selector 0x5000A tells the camera that the next Pan write is the merged
                // save-state value. Support is set to 1 before the write.
                uvc.Aperture.Val = 0x5000A;
                uvc.Pan.Support = 1;
                uvc.Pan.Val = iValue;






                if (frame.LangFileName == "0x0804.ini")
                {
                    USB120CameraWorkModeSetform.lbMessage.Text = "等待相机重启，请不要关闭。";
                }
                else
                {
                    USB120CameraWorkModeSetform.lbMessage.Text = "wait for the camera restart, please don't close.";
                }


                USB120CameraWorkModeSetform.lbMessage.Visible = true;
                // The form and label are repainted by hand so the wait message shows before the
                // blocking delays below.
                USB120CameraWorkModeSetform.Refresh();
                USB120CameraWorkModeSetform.lbMessage.Refresh();
                USB120CameraWorkModeSetform.btAdSetOK.Enabled = false;

                InputValue = Get_SN();

                // Embedded NUL characters are stripped from the serial read back from the camera.
                InputValue = InputValue.Replace("\0", "");

                // The restart selector comes first, then the new mode goes through Pan. The camera
                // applies the mode as it restarts.
                uvc.Aperture.Val = 0x70814; //重启
                uvc.Pan.Val = iWorkMode;




                // Records the new mode on the form before the camera is back.
                USBCamera1200WorkMode = iWorkMode;

                DelaySeconds(3);

                // Polls once a second for up to 120 seconds, stopping as soon as a selected camera
                // exists again. If none appears, the dialog stays open with the OK button
                // disabled.
                for (int iTimeOut = 0; iTimeOut < 120; iTimeOut++)
                {
                    DelaySeconds(1);
                    if (selectedCam != null)
                    {
                        break;
                    }
                }



                if (selectedCam != null)
                {
                    DelaySeconds(3);


                    if (frame.LangFileName == "0x0804.ini")
                    {
                        USB120CameraWorkModeSetform.lbMessage.Text = "切换完成，可以关闭。";
                    }
                    else
                    {
                        USB120CameraWorkModeSetform.lbMessage.Text = "The switch is completed and can be closed.";
                    }
                    if (USB120CameraWorkModeSetform != null)
                        if (!USB120CameraWorkModeSetform.IsDisposed)
                            USB120CameraWorkModeSetform.Close();
                }



            }
            else if (mTeacherIPCam.Count > 0 && (TeacherCameraType == DVS_MACHINE_TYPE.USBCamer1200Network ||
                TeacherCameraType == DVS_MACHINE_TYPE.IMX678))
            {
                // The temporary IP camera is used if set, otherwise the first teacher camera. The
                // branch condition makes sure that list is not empty.
                IPCam WorkCamera = tempIPCam;

                if (tempIPCam == null) WorkCamera = mTeacherIPCam[0];

                bool IsSendOK = true;


                if (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200Network ||
                    Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.IMX678)
                {


                    int PresaveData;
                    // A negative stored value means no saved state is known, so the panorama6 data
                    // type is used as the base before the aperture is merged in. The result is
                    // stored on the camera object and sent to the camera.
                    PresaveData = WorkCamera.presaveData >= 0 ? WorkCamera.presaveData : Veltetec.videoParam.VideoDataType.panorama6Data;

                    PresaveData = Veltetec.videoParam.CamParams.setWorkModeSaveStateAndType(PresaveData, aperture);

                    WorkCamera.presaveData = PresaveData;

                    HttpTools.HttpSet1200NetworkPanValue(WorkCamera.szIp, PresaveData);
                }
                if (frame.LangFileName == "0x0804.ini")
                {
                    USB120CameraWorkModeSetform.lbMessage.Text = "等待相机重启，请不要关闭。";
                }
                else
                {
                    USB120CameraWorkModeSetform.lbMessage.Text = "wait for the camera restart, please don't close.";
                }

                USB120CameraWorkModeSetform.lbMessage.Visible = true;
                USB120CameraWorkModeSetform.lbMessage.Refresh();
                USB120CameraWorkModeSetform.btAdSetOK.Enabled = false;


                string InputValue = WorkCamera.FWSN;


                // 0xb402 is the Iris command that carries the new work mode in Pan. The request is
                // sent once more if the first attempt fails, and the result is not checked after
                // that.
                int iValue = 0xb402;
                NetWorkCamera1200WorkMode = iWorkMode;


                IsSendOK = HttpSet1200NetworkSliceMode(WorkCamera.szIp,
                Adjvideoparameter.Iris, iValue,
                Adjvideoparameter.Pan, NetWorkCamera1200WorkMode);

                if (!IsSendOK)
                    IsSendOK = HttpSet1200NetworkSliceMode(WorkCamera.szIp,
                    Adjvideoparameter.Iris, iValue,
                    Adjvideoparameter.Pan, NetWorkCamera1200WorkMode);



                // After a 5-second wait, the camera is queried once a second for up to 120 rounds.
                // The SN field is cleared before each query, so the loop stops only when a reply
                // in that same round leaves it non-empty.
                DelaySeconds(5);

                for (int iTimeOut = 0; iTimeOut < 120; iTimeOut++)
                {
                    DelaySeconds(1);


                    NetWorkCamera1200_SN = "";

                    if (HttpGet1200NetworkVideoParameter(
                        WorkCamera.szIp, Adjvideoparameter.Iris, 0x10, WorkCamera.DirectConnect, WorkCamera.Wan_CameraIP))
                    {
                        if (NetWorkCamera1200_SN != "")
                        {
                            break;
                        }
                    }


                }

                // If the camera never answers, the dialog stays open with the wait message and the
                // OK button disabled.
                if (NetWorkCamera1200_SN != "")
                {
                    DelaySeconds(3);
                    if (frame.LangFileName == "0x0804.ini")
                    {
                        USB120CameraWorkModeSetform.lbMessage.Text = "切换完成，可以关闭。";
                    }
                    else
                    {
                        USB120CameraWorkModeSetform.lbMessage.Text = "The switch is completed and can be closed.";
                    }

                    // On a single screen, the channel controls are shown only for camera types
                    // that support them and hidden for all others.
                    if (wnds.ScreenNumber == 1)
                    {
                        if (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200Network ||
                            Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200APP ||
                            Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.IMX678)
                        {
                            videoParam.LbChRd1_BF_RD_GD.Visible = true;
                            videoParam.PlChRd1_BF_RD_GD.Visible = true;
                            videoParam.lbRBChannel.Visible = false;
                            videoParam.lbUVCGain.Visible = true;
                            videoParam.TeUVCGain.Visible = true;



                            // Each handler is removed before it is added, so running this again
                            // does not attach it twice.
                            videoParam.ChRd1_BF_RD_GD.MouseEnter -= new EventHandler(videoParam_ChRd1_BF_RD_GD_MouseEnter);
                            videoParam.ChRd1_BF_RD_GD.MouseEnter += new EventHandler(videoParam_ChRd1_BF_RD_GD_MouseEnter);
                            videoParam.ChRd1_BF_RD_GD.MouseLeave -= new EventHandler(videoParam_ChRd3_DF_MouseLeave);
                            videoParam.ChRd1_BF_RD_GD.MouseLeave += new EventHandler(videoParam_ChRd3_DF_MouseLeave);
                            videoParam.pictureBox1.MouseLeave -= new EventHandler(videoParam_ChRd3_DF_MouseLeave);
                            videoParam.pictureBox1.MouseLeave += new EventHandler(videoParam_ChRd3_DF_MouseLeave);

                            videoParam.ChRd2_BF_GN.MouseEnter -= new EventHandler(videoParam_ChRd2_BF_GN_MouseEnter);
                            videoParam.ChRd2_BF_GN.MouseEnter += new EventHandler(videoParam_ChRd2_BF_GN_MouseEnter);
                            videoParam.ChRd2_BF_GN.MouseLeave -= new EventHandler(videoParam_ChRd3_DF_MouseLeave);
                            videoParam.ChRd2_BF_GN.MouseLeave += new EventHandler(videoParam_ChRd3_DF_MouseLeave);
                            videoParam.pictureBox2.MouseLeave -= new EventHandler(videoParam_ChRd3_DF_MouseLeave);
                            videoParam.pictureBox2.MouseLeave += new EventHandler(videoParam_ChRd3_DF_MouseLeave);


                            videoParam.ChRd3_DF.MouseEnter -= new EventHandler(videoParam_ChRd3_DF_MouseEnter);
                            videoParam.ChRd3_DF.MouseEnter += new EventHandler(videoParam_ChRd3_DF_MouseEnter);
                            videoParam.ChRd3_DF.MouseLeave -= new EventHandler(videoParam_ChRd3_DF_MouseLeave);
                            videoParam.ChRd3_DF.MouseLeave += new EventHandler(videoParam_ChRd3_DF_MouseLeave);
                            videoParam.pictureBox3.MouseLeave -= new EventHandler(videoParam_ChRd3_DF_MouseLeave);

                            videoParam.pictureBox3.MouseLeave += new EventHandler(videoParam_ChRd3_DF_MouseLeave);



                            // The CheckedChanged handlers are detached while the display is
                            // refreshed from the camera, so setting the radio buttons in code does
                            // not send commands back. They are reattached afterwards.
                            videoParam.ChRd1_BF_RD_GD.CheckedChanged -= new EventHandler(this.ChRd1_BF_RD_GD_CheckedChanged);
                            videoParam.ChRd2_BF_GN.CheckedChanged -= new EventHandler(this.ChRd2_BF_GN_CheckedChanged);
                            videoParam.ChRd3_DF.CheckedChanged -= new EventHandler(this.ChRd3_DF_CheckedChanged);


                            int iOrValue;

                            // Queries the current work mode. The APP type uses the generic setter
                            // and the network types use the 1200 network getter, each retried once
                            // on failure.
                            iOrValue = CAMERA_IRIS_CMD.GET_WORK_MODE.RtspValue();

                            if (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200APP)
                            {


                                IsSendOK = HttpSetVideoParameter(Pttp_IP_select,
                                Adjvideoparameter.Iris, iOrValue);
                                if (!IsSendOK)
                                    IsSendOK = HttpSetVideoParameter(Pttp_IP_select,
                                    Adjvideoparameter.Iris, iOrValue);
                            }
                            else if (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200Network ||
                                Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.IMX678)
                            {
                                IsSendOK = HttpGet1200NetworkVideoParameter(Pttp_IP_select,
                                Adjvideoparameter.Iris, iOrValue, WorkCamera.DirectConnect, WorkCamera.Wan_CameraIP);

                                if (!IsSendOK)
                                    IsSendOK = HttpGet1200NetworkVideoParameter(Pttp_IP_select,
                                    Adjvideoparameter.Iris, iOrValue, WorkCamera.DirectConnect, WorkCamera.Wan_CameraIP);
                            }
                            // NetWorkPan is taken as the mode the camera now reports. It then
                            // drives the channel display update on the next line.
                            NetWorkCamera1200WorkMode = NetWorkPan;

                            ssss_NetWorkCamer12000APP_chdisplay_value();

                            videoParam.ChRd1_BF_RD_GD.CheckedChanged += new EventHandler(this.ChRd1_BF_RD_GD_CheckedChanged);
                            videoParam.ChRd2_BF_GN.CheckedChanged += new EventHandler(this.ChRd2_BF_GN_CheckedChanged);
                            videoParam.ChRd3_DF.CheckedChanged += new EventHandler(this.ChRd3_DF_CheckedChanged);

                        }
                        else
                        {
                            videoParam.LbChRd1_BF_RD_GD.Visible = false;
                            videoParam.PlChRd1_BF_RD_GD.Visible = false;
                            videoParam.lbRBChannel.Visible = false;
                            videoParam.lbUVCGain.Visible = false;
                            videoParam.TeUVCGain.Visible = false;
                        }

                    }


                    // The old parameter-polling thread is aborted before a new background one
                    // starts, so only one runs at a time and it does not keep the process alive.
                    if (mn1Screen_GetVideoParamsAll_oThread != null) mn1Screen_GetVideoParamsAll_oThread.Abort();
                    mn1Screen_GetVideoParamsAll_oThread = new Thread(mn1Screen_GetVideoParamsAll_void);
                    mn1Screen_GetVideoParamsAll_oThread.IsBackground = true;
                    mn1Screen_GetVideoParamsAll_oThread.Start();


                    if (USB120CameraWorkModeSetform != null)
                        if (!USB120CameraWorkModeSetform.IsDisposed)
                            USB120CameraWorkModeSetform.Close();
                }
            }

        }


        /// <summary>
        /// Styles the video-parameter window from the main form and sizes it to the primary screen:
        /// 350 wide, and 1150 tall on screens wider than 1920 pixels, otherwise 800. It then docks
        /// the parameter panel inside below the title bar. Event handlers are removed before being
        /// added, so calling this more than once does not subscribe them twice.
        /// </summary>
        public void VideoParamForm1Init()
        {
            VideoParmform.ForeColor = this.ForeColor;
            VideoParmform.BackColor = this.BackColor;
            VideoParmform.TopMost = true;
            VideoParmform.Icon = this.Icon;
            VideoParmform.Text = "";
            VideoParmform.Font = frame.CurFont;
            // Only the window's direct child controls get the font and colours. Nested controls
            // keep their own.
            foreach (Control ctl in VideoParmform.Controls)
            {
                ctl.Font = frame.CurFont;
                ctl.ForeColor = VideoParmform.ForeColor;
                ctl.BackColor = VideoParmform.BackColor;
            }

            VideoParmform.Width = 350;

            int ScreenWidth;

            ScreenWidth = Screen.PrimaryScreen.Bounds.Width;//显示器宽度



            if (ScreenWidth > 1920)
            {
                VideoParmform.Height = 1150;
            }
            else
                VideoParmform.Height = 800;



            VideoParmform.Controls.Add(videoParam);

            videoParam.Dock = DockStyle.None;
            // Docking is turned off so the panel can be placed by hand: 10 pixels in from the left
            // and 5 pixels below the title bar.
            videoParam.Location = new Point(10, VideoParmform.TitleBarHeight + 5);


            // Leaves a 20-pixel margin at the bottom and 10 pixels on each side. For example, with
            // a 30-pixel title bar and an 800-pixel window, the panel starts at y = 35 and is 745
            // by 330.
            videoParam.Height = VideoParmform.Height - (videoParam.Location.Y + 20);
            videoParam.Width = VideoParmform.Width - 20;
            videoParam.Visible = true;
            videoParam.BringToFront();
            videoParam.btDefaultVideoParma.ForeColor = System.Drawing.Color.White;
            VideoParmform.button1.Click -= VideoParmform_button1_Click;
            VideoParmform.button1.Click += VideoParmform_button1_Click;


            Point y = new Point(0, 0);
            // Scrolls the parameter panel back to the top each time the window is set up.
            videoParam.fpnVideoParam.AutoScrollPosition = y;


            VideoParmform.FormClosing -= VideoParmform_FormClosing;
            VideoParmform.FormClosing += VideoParmform_FormClosing;
        }

        public void VideoParmform_button1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Every close request is cancelled and the window is only hidden, so the same instance and
        /// its controls are reused the next time it opens. The close button's look is reset to
        /// normal so it does not stay highlighted.
        /// </summary>
        private void VideoParmform_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (VideoParmform != null)
                if (!VideoParmform.IsDisposed)
                {
                    VideoParmform.Visible = false;
                    VideoParmform.CloseButtonStatus = Veltetec.oComponent.ButtonStatus.Normal;
                }

            e.Cancel = true;
        }

    }

}
