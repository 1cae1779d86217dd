/*
 * Runs the advanced settings dialog that MainForm hosts. It switches between the settings page and
 * an about panel, and shows firmware, MCU version and serial number read from the camera. It also
 * resets defaults, picks save folders and opens the motor-position form. Device data takes one of
 * two routes: a serial port or DirectShow when a USB camera is selected (selectedCam not null), or
 * TCP and HTTP calls to the network camera when selectedCam is null. GetSerialComData is the
 * request/reply step that the SN, name and GetIrisToPanTiltVal queries build on. GetDriverVersion
 * feeds both the about page and GetFirmwareVersion through shared MainForm fields such as
 * selectedCam, is_1200USBCamera, MCUVersion and CameraSN.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using System.Windows.Forms.VisualStyles;
using System.Diagnostics;
using Veltetec.oComponent;
using System.IO.Ports;
using System.Management;
using AppSetZentatoId;
using static AppSetZentatoId.Variables;
using System.Runtime.InteropServices;
using System.Net.Sockets;
using Veltetec.Motor;
using Veltetec.oTool;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using oDshowns;
using Veltetec.tools;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        #region AdtSettingform相关事件
        #region 默认值
        /// <summary>
        /// Each click raises currentCount. Only a click that finds threadTimer null resets
        /// TimerUp_count and creates the timer. The timer is created stopped (due time
        /// Timeout.Infinite) and then started at once with period VERTRES. Later clicks only raise
        /// currentCount while threadTimer stays non-null.
        /// </summary>
        public void AdtSettingform_lbDefaultSystemSetUp_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            currentCount++;
            if (threadTimer == null)
            {
                TimerUp_count = 0;
                threadTimer = new System.Threading.Timer(WM_CameraSetformTimerUp, null, Timeout.Infinite, VERTRES);
                //启用定时器
                threadTimer.Change(0, VERTRES);
            }
        }
        #endregion 
        private void AdtSettingform_FormClosing(object sender, FormClosingEventArgs e)
        {
        }
        /// <summary>
        /// 关于pichi网址
        /// </summary>
        private void AdtSettingform_about_Puc6_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The label's own text is handed to Process.Start, so that text must be the address to
            // open.
            AdtSettingform.about_Puc6.LinkVisited = true;
            // Navigate to a URL.
            System.Diagnostics.Process.Start(AdtSettingform.about_Puc6.Text);
        }
        /// <summary>
        /// 设置页
        /// </summary>
        public void AdtSettingform_btPage_Setting_Click(object sender, System.EventArgs e)
        {
            ((oButton)AdtSettingform.btPage_About).Selected = false;
            ((oButton)AdtSettingform.btPage_Setting).Selected = true;
            // The settings page is whatever stays visible once the about panel and the two bottom
            // labels that the about handler may reveal are hidden. OK is shown again because the
            // about page hides it.
            AdtSettingform.lbMCUVersion.Visible = AdtSettingform.fp_About.Visible = AdtSettingform.lbSN.Visible = false;
            AdtSettingform.btAdSetOK.Visible = true;
        }
        /// <summary>
        /// 按下关于标题
        /// </summary>
        public void AdtSettingform_btPage_About_Click(object sender, System.EventArgs e)
        {
            ((oButton)AdtSettingform.btPage_Setting).Selected = false;
            ((oButton)AdtSettingform.btPage_About).Selected = true;
            // The about panel sits 20 px below the settings tab button. Its width is the form
            // width less twice the left offset of lbAdSnapPicPath, giving equal side margins; for
            // example a 600 px form with that label at x=30 gives 540 px. Its height runs down to
            // the top of the OK button.
            AdtSettingform.fp_About.Location = new Point(AdtSettingform.btPage_Setting.Location.X, AdtSettingform.btPage_Setting.Location.Y + AdtSettingform.btPage_Setting.Height + 20);
            AdtSettingform.fp_About.Size = new Size(AdtSettingform.Width - AdtSettingform.lbAdSnapPicPath.Location.X * 2, AdtSettingform.btAdSetOK.Location.Y - AdtSettingform.fp_About.Location.Y);
            AdtSettingform.about_Logo.Width = AdtSettingform.fp_About.Width;
            // The logo is 200 px tall for two exact product names and 80 px for any other.
            if (Application.ProductName == "Pixit Pro_64bit" || Application.ProductName == "Pixit Pro") AdtSettingform.about_Logo.Height = 200;
            else AdtSettingform.about_Logo.Height = 80;

            // Each of these lines centres a label in the flow panel by setting its left margin to
            // half the panel width minus half the label width. For example, a 540 px panel and a
            // 200 px label give a left margin of 170. The top, right and bottom margins are kept.
            AdtSettingform.about_Puc1.Margin = new Padding((AdtSettingform.fp_About.Width / 2) - (AdtSettingform.about_Puc1.Width / 2), AdtSettingform.about_Puc1.Margin.Top, AdtSettingform.about_Puc1.Margin.Right, AdtSettingform.about_Puc1.Margin.Bottom);
            AdtSettingform.about_Puc2.Margin = new Padding((AdtSettingform.fp_About.Width / 2) - (AdtSettingform.about_Puc2.Width / 2), AdtSettingform.about_Puc2.Margin.Top, AdtSettingform.about_Puc2.Margin.Right, AdtSettingform.about_Puc2.Margin.Bottom);
            AdtSettingform.about_FWver.Margin = new Padding((AdtSettingform.fp_About.Width / 2) - (AdtSettingform.about_FWver.Width / 2), AdtSettingform.about_FWver.Margin.Top, AdtSettingform.about_FWver.Margin.Right, AdtSettingform.about_FWver.Margin.Bottom);
            AdtSettingform.about_Puc3.Margin = new Padding((AdtSettingform.fp_About.Width / 2) - (AdtSettingform.about_Puc3.Width / 2), AdtSettingform.about_Puc3.Margin.Top, AdtSettingform.about_Puc3.Margin.Right, AdtSettingform.about_Puc3.Margin.Bottom);
            AdtSettingform.about_Puc4.Margin = new Padding((AdtSettingform.fp_About.Width / 2) - (AdtSettingform.about_Puc4.Width / 2), AdtSettingform.about_Puc4.Margin.Top, AdtSettingform.about_Puc4.Margin.Right, AdtSettingform.about_Puc4.Margin.Bottom);
            AdtSettingform.about_Puc5.Margin = new Padding((AdtSettingform.fp_About.Width / 2) - (AdtSettingform.about_Puc5.Width / 2), AdtSettingform.about_Puc5.Margin.Top, AdtSettingform.about_Puc5.Margin.Right, AdtSettingform.about_Puc5.Margin.Bottom);
            AdtSettingform.about_Puc6.Margin = new Padding((AdtSettingform.fp_About.Width / 2) - (AdtSettingform.about_Puc6.Width / 2), AdtSettingform.about_Puc6.Margin.Top, AdtSettingform.about_Puc6.Margin.Right, AdtSettingform.about_Puc6.Margin.Bottom);
            AdtSettingform.fp_About.BringToFront();
            AdtSettingform.fp_About.Visible = true;
            AdtSettingform.btAdSetOK.Visible = false;
            // The panel is repainted here, before the device queries below, which can each poll
            // for up to about a second.
            AdtSettingform.Refresh();
            // An empty string here means that part is left out of the version text assembled
            // below.
            string exposureStr = "";
            string deviceStr = "";
            if (is_1200USBCamera && selectedCam != null)
            {
                // On a 1200 USB camera a fixed Aperture value is written and then Pan is read. A
                // one-digit result is zero-padded, so 7 becomes "07".
                selectedCam.Aperture.Val = 0x6EA32;
                exposureStr = selectedCam.Pan.Val.ToString();
                if (exposureStr.Length == 1)
                {
                    exposureStr = "0" + exposureStr;
                }
            }
            else if (selectedCam != null)
            {
                selectedCam.Aperture.Val = 350;
                // Any other USB camera reports Pan as lowercase hex with no padding, so 171
                // becomes "ab".
                int val = selectedCam.Pan.Val;
                deviceStr= Convert.ToString(val, 16).ToString();//十进制变为16进制
            }
            string driver1200_ = "";
            if (selectedCam != null && is_1200USBCamera)
            {
                driver1200_ = GetDriverVersion();
                // A driver version of at least four characters is rebuilt as the two-digit work
                // mode plus its characters 2–3. For example, mode 3 and "0512" give "0312". A
                // shorter result is used as it is.
                if (driver1200_.Length >= 4) driver1200_ = string.Format("{0:d2}", USBCamera1200WorkMode) + driver1200_.Substring(2, 2);
            }

            // The parts are joined with underscores in the order driver, device, exposure. For
            // example, "0312" and exposure "07" give "0312_07", and a lone deviceStr "ab" gives
            // "_ab".
            string verinfo = "";
            if (driver1200_ != "") verinfo = driver1200_;
            if (deviceStr != "") verinfo = verinfo + "_" + deviceStr.ToString();
            if (exposureStr != "") verinfo = verinfo + "_" + exposureStr.ToString();

            if (selectedCam == null)
            {
                // With no USB camera, the player in the selected window supplies the data, and
                // only when it has a non-empty FWver.
                if (hw_Players[wnds.SelectedWindowIndex] != null && hw_Players[wnds.SelectedWindowIndex].FWver != "")
                {
                    // The whole version text is replaced by work mode, FWver characters 2–3 and
                    // slice mode, each mode padded to two digits. For example, 1, "0205" and 2
                    // give "0120_02". This needs FWver to be at least four characters long.
                    verinfo = string.Format("{0:d2}", NetWorkCamera1200WorkMode) + hw_Players[wnds.SelectedWindowIndex].FWver.Substring(2, 2) + "_" + string.Format("{0:d2}", Rtsp_SliceMode);
                    AdtSettingform.about_FWver.Visible = true;

                    // The HTTP query goes first to the player's IP. If that returns false it is
                    // repeated once against Pttp_IP_select. Afterwards CameraSN and the player's
                    // FWSN both take NetWorkCamera1200_SN.
                    bool re = HttpGet1200NetworkVideoParameter(hw_Players[wnds.SelectedWindowIndex].IP, Adjvideoparameter.Iris, 16, hw_Players[wnds.SelectedWindowIndex].DirectConnect, hw_Players[wnds.SelectedWindowIndex].Wan_CameraIP);
                    if (!re) HttpGet1200NetworkVideoParameter(Pttp_IP_select, Adjvideoparameter.Iris, 16, hw_Players[wnds.SelectedWindowIndex].DirectConnect, hw_Players[wnds.SelectedWindowIndex].Wan_CameraIP);
                    CameraSN = hw_Players[wnds.SelectedWindowIndex].FWSN = NetWorkCamera1200_SN;
                }
                else
                {
                    // The firmware line is shown for a network camera with firmware text and for a
                    // 1200 USB camera, and hidden for other USB cameras and for a network player
                    // without firmware.
                    AdtSettingform.about_FWver.Visible = false;
                }
            }
            else if (is_1200USBCamera && selectedCam != null)
            {
                AdtSettingform.about_FWver.Visible = true;
            }
            else if (!is_1200USBCamera && selectedCam != null)
            {
                AdtSettingform.about_FWver.Visible = false;
            }
            AdtSettingform.about_FWver.Text = oLang.oReadLangFromIni("AboutForm", "Text_FWver") + ": " + verinfo.ToString();
            // The label is centred again because the new text can change its width.
            AdtSettingform.about_FWver.Margin = new Padding((AdtSettingform.fp_About.Width / 2) - (AdtSettingform.about_FWver.Width / 2), AdtSettingform.about_FWver.Margin.Top, AdtSettingform.about_FWver.Margin.Right, AdtSettingform.about_FWver.Margin.Bottom);
            // MCUVersion keeps the last non-empty answer, so an empty query does not clear a
            // version read earlier.
            string mcuVersion = GetMCUVersion();
            if (!string.IsNullOrEmpty(mcuVersion))
            {
                MCUVersion = mcuVersion;
            }
            if (!string.IsNullOrEmpty(MCUVersion))
            {
                AdtSettingform.lbMCUVersion.Text = "MCU Version: " + MCUVersion;
                // The MCU label goes to the bottom-left corner, 10 px from the left and bottom
                // edges.
                AdtSettingform.lbMCUVersion.Location = new Point(10, AdtSettingform.Height - AdtSettingform.lbMCUVersion.Height - 10);
                AdtSettingform.lbMCUVersion.Visible = true;
                AdtSettingform.lbMCUVersion.BringToFront();
            }
            // The serial label appears only for a CameraSN starting with "XW". It stacks above the
            // MCU label when that is present, otherwise it sits at the bottom. For example, with a
            // 400 px form and 20 px labels, MCU is at y=370 and SN at y=340.
            if (CameraSN.StartsWith("XW"))
            {
                AdtSettingform.lbSN.Text = CameraSN;
                AdtSettingform.lbSN.Location = new Point(10, string.IsNullOrEmpty(MCUVersion) ? AdtSettingform.Height - AdtSettingform.lbSN.Height - 10 : AdtSettingform.lbMCUVersion.Location.Y - AdtSettingform.lbSN.Height - 10);
                AdtSettingform.lbSN.Visible = true;
                AdtSettingform.lbSN.BringToFront();
            }
        }
        /// <summary>
        /// Sends one fixed command and polls the reply up to 50 times, 20 ms apart, until a chunk
        /// holds "Revision:" followed by digits and dots. It then returns just that number, so
        /// "...Revision:1.2.3" gives "1.2.3". It returns "" for the two-camera case, when nothing
        /// matches, or when an exception is caught.
        /// </summary>
        private string GetMCUVersion()
        {
            if (IsTwoCameraVoid())
                return "";
            string data = ""; //返回的版本号
            // These command bytes go out unchanged on both the TCP and the serial route.
            byte[] camCommand = { 0x48, 0x4C, 0x42, 0x59, 0x50, 0x41, 0x53, 0x53, 0x01, 0x00, 0x41, 0xF1, 0x43 };
            string pattern = @"Revision:([0-9.]+)";
            try
            {
                if (selectedCam == null)
                {
                    // The network route opens a new connection to port 8806 of the first teacher
                    // camera on every call, and the using block closes it.
                    using (TcpClient client = new TcpClient(mTeacherIPCam[0].szIp, 8806))
                    {
                        NetworkStream netStream2 = client.GetStream();
                        netStream2.Write(camCommand, 0, camCommand.Length);
                        string message = "";
                        for (int retry = 0; retry < 50; retry++)
                        {
                            Delay(20);
                            Byte[] recvBytes = new Byte[256];
                            // A read that gets no data within 50 ms throws, which ends the whole
                            // query through the catch below with an empty result.
                            netStream2.ReadTimeout = 50;
                            int bytes = netStream2.Read(recvBytes, 0, recvBytes.Length);
                            // message holds only the bytes from the latest read, so the version
                            // text must arrive within a single read of up to 256 bytes.
                            message = Encoding.UTF8.GetString(recvBytes, 0, bytes);
                            Match m = Regex.Match(message, pattern);//正则匹配
                            if (m.Success)
                            {
                                break; //匹配到版本号，跳出循环
                            }
                        }
                        data = message;
                    }
                }
                else
                {
                    SerialPort comport2 = selectedCam.comport;
                    // Pending serial input is read off before the write, so earlier output is not
                    // mistaken for this reply.
                    string readData = comport2.ReadExisting();
                    comport2.Write(camCommand, 0, camCommand.Length);
                    for (int retry = 0; retry < 50; retry++)
                    {
                        Delay(20);
                        comport2.ReadTimeout = 50;
                        // readData is replaced on each poll, not appended to, so only the latest
                        // chunk is matched.
                        readData = comport2.ReadExisting();
                        Match m = Regex.Match(readData, pattern);//正则匹配
                        if (m.Success)
                        {
                            break; //匹配到版本号，跳出循环
                        }
                    }
                    data = readData;
                }
                // The last chunk read is matched once more. Group 1 holds only the digits and
                // dots.
                Match m2 = System.Text.RegularExpressions.Regex.Match(data, pattern);//正则匹配
                if (m2.Success)
                {
                    data = m2.Groups[1].Value;
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
            return data;
        }
        /// <summary>
        /// 获取MCU能力集
        /// </summary>
        /// <returns></returns>
        private MCUCapabilities GetMCUCapabilities()
        {
            // Flags start false and stay false for the two-camera case, a network camera, a
            // missing reply or an error. Only the serial route asks. The reply string is turned
            // back into UTF-8 bytes, and 0x01 at byte 15, 16 or 20 sets AutoFocus, Lighting or
            // Reverse.
            var capabilities = new MCUCapabilities();
            if (IsTwoCameraVoid())
                return capabilities;
            byte[] camCommand = { 0x48, 0x4C, 0x42, 0x59, 0x50, 0x41, 0x53, 0x53, 0x02, 0x00, 0xB3, 0x9D, 0x46, 0x52 };
            try
            {
                if (selectedCam != null)
                {
                    SerialPort comport2 = selectedCam.comport;
                    string readData = comport2.ReadExisting();
                    comport2.Write(camCommand, 0, camCommand.Length);
                    for (int retry = 0; retry < 50; retry++)
                    {
                        Delay(20);
                        comport2.ReadTimeout = 50;
                        readData = comport2.ReadExisting();
                        // Chunks ending in "OK!\n" are passed over. The first other non-empty
                        // chunk is taken as the whole reply, and the length checks leave flags
                        // false when that reply is short.
                        if (!string.IsNullOrEmpty(readData) && !readData.EndsWith("OK!\n"))
                        {
                            var cmdbuff = Encoding.UTF8.GetBytes(readData);
                            capabilities.AutoFocus = cmdbuff.Length > 15 && cmdbuff[15] == 0x01;
                            capabilities.Lighting = cmdbuff.Length > 16 && cmdbuff[16] == 0x01;
                            capabilities.Reverse = cmdbuff.Length > 20 && cmdbuff[20] == 0x01;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
            return capabilities;
        }
        private void lbMCUVersion_MouseDown(object sender, EventArgs e)
        {
            InitClickTimer(MCUVersionTimer_Tick);
        }
        private void MCUVersionTimer_Tick(object sender, EventArgs e)
        {
            // Reaching ten entries clears ClickCount and stops ClickTimer before the form opens,
            // so one burst of clicks opens it only once. Because the sender is a WinForms Timer
            // here, OpenSetMotorPosForm passes isTimer as true.
            if (ClickCount.Count >= 10)
            {
                ClickCount.Clear();
                ClickTimer.Stop();
                OpenSetMotorPosForm(sender, e);
            }
        }
        /// <summary>
        /// 发送串口命令并读取返回数据
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        private string GetSerialComData(SerialPort com, object command, bool isByteCommand = false)
        {
            // Clears pending input and sends the command: a byte array as it is, a string with a
            // trailing CR. It then polls every 20 ms, up to 250 times, for a chunk containing
            // "OK". It returns the trimmed text that MidStrEx_New yields between "OK" and CR, or
            // "" if no such text arrives or an error is caught.
            string data = ""; //返回的数据
            // This first read is outside the try, so a port error here goes back to the caller.
            string readData = com.ReadExisting();
            if (isByteCommand)
            {
                com.Write((byte[])command, 0, ((byte[])command).Length);
            }
            else
            {
                com.Write((string)command + "\r");
            }

            try
            {
                readData = "";
                for (int retry = 0; retry < 250; retry++)
                {
                    Delay(20);
                    readData = com.ReadExisting();
                    if (readData.Contains("OK"))
                    {
                        // Newlines are removed before extraction. For example, "OK 1A2B\r\n"
                        // becomes "OK 1A2B\r" and yields "1A2B".
                        readData = readData.Replace("\n", "");
                        string matchStr = MidStrEx_New(readData, "OK", "\r");
                        if (matchStr == "")
                        {
                            // When nothing lies between the markers, a CR is appended and the
                            // extraction is tried once more, which covers a reply without a
                            // closing CR.
                            readData += "\r";
                            matchStr = MidStrEx_New(readData, "OK", "\r");
                        }
                        if (!string.IsNullOrWhiteSpace(matchStr))
                        {
                            data = matchStr.Trim();
                            break;
                        }
                    }
                    else
                    {
                        // A poll without "OK" resends the command at retries 5 and 10 and then at
                        // every multiple of 30 (30, 60 … 240), ten resends in all.
                        if (retry == 5 || retry == 10 || (retry > 0 && retry % 30 == 0))
                        {
                            if (isByteCommand)
                            {
                                com.Write((byte[])command, 0, ((byte[])command).Length);
                            }
                            else
                            {
                                com.Write((string)command + "\r");
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                LogHelper.Error(string.Format("GetSerialComData: {0}", exception));
            }
            return data;
        }
        /// <summary>
        /// 获取SN
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        private string GetDataReceivedSN(SerialPort com)
        {
            // The command goes out as text followed by CR, because isByteCommand is left false.
            return GetSerialComData(com, "0x81011A");
        }
        /// <summary>
        /// 获取摄像头名称
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        private string GetDataReceivedCameraName(SerialPort com)
        {
            return GetSerialComData(com, "0x810119");
        }
        /// <summary>
        /// 获取备用镜头选项状态
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        private int GetIrisToPanTiltVal(SerialPort com1, int iris_, string str_d)
        {
            // Chooses a serial query from iris_/10 written as four lowercase hex digits together
            // with the direction word, then parses the reply as hex. It returns -1 when no pair
            // matches, for the 0x0004/pan pair that sends nothing, or when the send or parse
            // throws; an empty reply makes Convert.ToInt32 throw.
            int val = -1;
            try
            {
                // Integer division drops the last digit. For example, 500 becomes 50, which
                // formats as "0x0032" and with "pan&tilt" selects the 0x81011B query.
                iris_ = iris_ / 10;
                string strcmd = "0x" + iris_.ToString("x4").ToLower();
                if (strcmd == "0x8004" && str_d.ToLower() == "pan")
                {
                    val = Convert.ToInt32(GetSerialComData(com1, "0x810114"), 16);
                }
                else if (strcmd == "0x9004" && str_d.ToLower() == "pan")
                {
                    val = Convert.ToInt32(GetSerialComData(com1, "0x820114"), 16);
                }
                else if (strcmd == "0xa004" && str_d.ToLower() == "pan")
                {
                    val = Convert.ToInt32(GetSerialComData(com1, "0x830114"), 16);
                }
                else if (strcmd == "0x0004" && str_d.ToLower() == "pan")
                {
                    
                }
                else if (strcmd == "0x0032" && str_d.ToLower() == "pan&tilt")
                {
                    val = Convert.ToInt32(GetSerialComData(com1, "0x81011B"), 16);
                    // The hex value is written back as hex text and read as decimal, so a reply
                    // "0512" becomes 0x512 and then 512. This keeps the digits as they were sent.
                    val = int.Parse(val.ToString("x4"));
                }
                else if (strcmd == "0x8004" && str_d.ToLower() == "tilt")
                {
                    val = Convert.ToInt32(GetSerialComData(com1, "0x810116"), 16);
                }
                else if (strcmd == "0xb601" && str_d.ToLower() == "pan")
                {
                    val = Convert.ToInt32(GetSerialComData(com1, "0x810118"), 16);
                }
                else if (strcmd == "0xb500" && str_d.ToLower() == "pan")
                {
                    val = Convert.ToInt32(GetSerialComData(com1, "0x810117"), 16);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.ToString());
            }
            return val;
        }
        private string GetDriverVersion()
        {
            string driverVersion = "";
            try
            {
                // Only a 1200 USB camera with IsBacklightCompensation set is asked directly. Every
                // other case, including a network camera, falls through to the driver search
                // below. Any exception returns whatever driverVersion held at that point.
                if (selectedCam != null && is_1200USBCamera && selectedCam.IsBacklightCompensation)
                {
                    int val = -1;
                    int itemp1 = 1;
                    int val2 = -1;
                    int itemp2 = 1;

                    if (selectedCam.comport != null && selectedCam.comport.IsOpen)
                    {
                        // On an open serial port the version is the "pan&tilt" reply padded to
                        // four digits, so 512 becomes "0512".
                        int val3 = GetIrisToPanTiltVal(selectedCam.comport, 500, "pan&tilt");
                        driverVersion = String.Format("{0:d4}", val3);
                    }
                    else
                    {
                        // Without a port, Aperture is set through DirectShow and then read back
                        // twice. The current value and the minimum, each padded to two digits, are
                        // joined, so 5 and 12 give "0512". The order matters: the set comes before
                        // both reads.
                        oDshowEx.SetDeviceProperty(selectedCam.DevPtr, (int)oDsCameraControlProperty.Aperture, 5, 500, 2, "");
                        oDshowEx.GetDeviceProperty(selectedCam.DevPtr, (int)oDsCameraControlProperty.Aperture, (int)eDShowCtrlValueType.Value, ref val, ref itemp1, "");
                        oDshowEx.GetDeviceProperty(selectedCam.DevPtr, (int)oDsCameraControlProperty.Aperture, (int)eDShowCtrlValueType.Min, ref val2, ref itemp2, "");
                        driverVersion = String.Format("{0:d2}", val) + String.Format("{0:d2}", val2);
                    }
                }
                else
                {
                    // Signed PnP drivers are scanned for a hardware ID holding a fixed vendor
                    // fragment, one of two product fragments and interface "&MI_00". Only the
                    // first match that passes the check below is used.
                    string cmd = "SELECT HardwareID, Description, DeviceID FROM Win32_PnPSignedDriver";
                    SelectQuery wmiQuery = new SelectQuery(cmd);
                    ManagementObjectSearcher searchProcedure = new ManagementObjectSearcher(wmiQuery);
                    foreach (ManagementObject item in searchProcedure.Get())
                    {
                        object HardwareId = item["HardwareID"];
                        object Description = item["Description"];
                        object DeviceId = item["DeviceID"];
                        if (
                            HardwareId != null 
                            && 
                            ((HardwareId.ToString().ToLower().Contains("1bcf") && HardwareId.ToString().ToLower().Contains("2cc2"))
                            || (HardwareId.ToString().ToLower().Contains("1bcf") && HardwareId.ToString().ToLower().Contains("2cc1")))
                            && 
                            HardwareId.ToString().Contains("&MI_00")
                            )
                        {
                            //HardwareId:USB\VID_1bcf&PID_2cc1&REV_0100&MI_00
                            string[] ds = DeviceId.ToString().Split(new char[] { '\\' });         //USB\VID_1BCF&PID_28C4\6&2E03E193&0&0000

                            System.Console.WriteLine("test111-=" + HardwareId.ToString());
                            System.Console.WriteLine("test111-=" + Description.ToString());
                            System.Console.WriteLine("test111-=" + DeviceId.ToString());
                            System.Console.WriteLine("test111-#############################");
                            // The DeviceID must split into at least three backslash-separated
                            // parts, as in the sample in the comment above, and a USB camera must
                            // be selected.
                            if (selectedCam != null && ds.Length >= 3)
                            {
                                driverVersion = GetFWVersion(HardwareId.ToString());
                                break;
                            }
                        }
                    }
                }
                return driverVersion;
            }
            catch (Exception)
            {                
                return driverVersion;
            }
        }
        /// <summary>
        /// 获取固件版本号
        /// </summary>
        /// <returns></returns>
        private int GetFirmwareVersion()
        {
            // A USB camera takes its version from GetDriverVersion and a network camera from the
            // first teacher camera's FWVer. Characters 2–3 become the number, so "0512" gives 12.
            // A shorter or non-numeric string gives 0, because TryParse sets 0 on failure.
            string driver1200_ = selectedCam != null ? GetDriverVersion() : mTeacherIPCam[0].FWVer;
            string m = driver1200_ != null && driver1200_.Length >= 4 ? driver1200_.Substring(2, 2) : "";
            int.TryParse(m, out var version_value);
            return version_value;
        }
        private void Output(object sendProcess, System.Diagnostics.DataReceivedEventArgs output)
        {
            if (!String.IsNullOrEmpty(output.Data))
            {
            }
        }
        /// <summary>
        /// CM_Enumerate_Classes(installed = PnP enumerated, absent = PnP not enumerated)
        /// </summary>
        /// <param name="ClassIndex">The index of the class to retrieve.(=Integer.MinValue)</param>
        /// <param name="ClassName">Received The class name string (e.g. "DISPLAY").</param>
        /// <param name="ClassDescription">Received The class description string.(e.g. "\Monitor", "\Keybord", "Driver")</param>
        /// <param name="DevicePresent">Received Flag to indicate if the device of the enumerated class is present. 1. true = present 2. false = absent</param>
        public static int EnumerateClasses(uint ClassIndex, System.Text.StringBuilder ClassName, System.Text.StringBuilder ClassDescription, ref bool DevicePresent)
        {
            // Returns the non-zero CM status when enumeration fails or the classes run out, and 0
            // in every other case. DevicePresent ends true only when the class has at least one
            // present device and its class registry key could be opened.
            Guid guid = new Guid();
            uint Status;
            IntPtr hDevInfo;
            uint regSize;
            SP_DEVINFO_DATA deviceInfo = new SP_DEVINFO_DATA();
            bool returnValue = false;
            uint needed = 0;

            //Enumerate class
            Status = CM_Enumerate_Classes(ClassIndex, ref guid, 0);
            DevicePresent = false;

            //Check if this enumeration failed, or if it succeeded but no more classes remain.
            if (Status != (uint)CR.CR_SUCCESS)
            {
                //EnumClasses failed or no more classes.
                return (int)Status;
            }

            //A class has been enumerated, get its name.

            //Make the first call to the API to get the needed size for the ClassName buffer.
            returnValue = SetupDiClassNameFromGuidA(ref guid, ClassName, needed, ref needed);

            //PInvoke is limited in that it does not properly perform size detection operations outside the DllImport declaration, so we have to call the API directly a second time to get the ClassName.

            if (needed != 0)
            {
                //Resize the stringbuilder buffer to the size recommended by the API.
                ClassName.Capacity = (int)needed;
                returnValue = SetupDiClassNameFromGuidA(ref guid, ClassName, needed, ref needed);
            }

            //Retrieve the set of devices that belong to this device class. 
            hDevInfo = SetupDiGetClassDevsA(ref guid, 0, IntPtr.Zero, DIGCF.DIGCF_PRESENT);

            if (hDevInfo.ToInt32() == INVALID_HANDLE_VALUE)
            {
                //assume this class device is not attached
                DevicePresent = false;
                return 0;
            }

            uint MemberIndex = 0;

            // 28 is the SP_DEVINFO_DATA size in the 32-bit layout: a 4-byte size, a 16-byte GUID
            // and two 4-byte fields. The 64-bit layout has an 8-byte, 8-aligned last field, giving 32.
            if (IntPtr.Size == 8) deviceInfo.cbSize = 32;
            else deviceInfo.cbSize = 28;
            deviceInfo.DevInst = IntPtr.Zero;
            deviceInfo.ClassGuid = Guid.Empty;
            deviceInfo.Reserved = IntPtr.Zero;

            // Only member index 0 is checked, so one present device is enough to count the class
            // as attached.
            bool SetupDiResult = SetupDiEnumDeviceInfo(hDevInfo, MemberIndex, deviceInfo);
            if (!SetupDiResult)
            {
                //assume this class device is not attached
                DevicePresent = false;
                return 0;
            }

            // The device list is released once presence is known; the registry lookup below needs
            // only the class GUID.
            SetupDiDestroyDeviceInfoList(hDevInfo);

            //The device is attached, fetch the device description from the Registry /////////

            //Get registry handle to current device's HW registry hkey. 
            IntPtr hKey = SetupDiOpenClassRegKeyExA(ref guid, MAXIMUM_ALLOWED, (int)DIOR.DIOR_OPEN_EXISTING, IntPtr.Zero, 0);

            if (hKey.ToInt32() == INVALID_HANDLE_VALUE)
            {
                DevicePresent = false;
                return 0;
            }

            //Query registry value to get the device description.
            regSize = 1000;

            // Read the device description
            ClassDescription.Capacity = MAX_SIZE_DEVICE_DESCRIPTION;
            // The default value of the class key is read into ClassDescription, with the buffer
            // sized by MAX_SIZE_DEVICE_DESCRIPTION.
            uint W32Error = RegQueryValueA(hKey, 0, ClassDescription, ref regSize);

            if (W32Error != (uint)Winerror.ERROR_SUCCESS)
                ClassDescription = new StringBuilder("");

            DevicePresent = true;

            ClassesGuid = deviceInfo.ClassGuid;
            return 0;
        }
        #endregion
        #region Network Test

        /// <summary>
        /// 网络测试
        /// </summary>
        public void AdtSettingform_btNetWorkTest_Click(object sender, System.EventArgs e)
        {
            // Each click raises sss_dey and then waits two seconds. A run that finds the count
            // below ten after its wait resets it to zero and does nothing. Only a run that sees
            // ten or more goes on to open the ping form.
            sss_dey++;
            DelaySeconds(2);
            if (sss_dey < 10)
            {
                sss_dey = 0;
                return;
            }
            // The settings form is closed first. An existing ping form that has not been disposed
            // is brought forward instead of opening a second one.
            if (AdtSettingform != null)
                if (!AdtSettingform.IsDisposed)
                    AdtSettingform.Close();
            if (pingform != null)
                if (!pingform.IsDisposed)
                {
                    pingform.BringToFront();
                    return;
                }
            // A new ping form is created, initialised and kept on top, and the click count starts
            // again from zero.
            pingform = new PingForm();
            pingformInit();
            pingform.TopMost = true;
            pingform.Show();            
            sss_dey = 0;
        }
        #endregion
        #region 截图保存路径
        /// <summary>
        /// 恢复默认截图保存路径
        /// </summary>
        public void AdtSettingform_btRePic_Def_path_Click(object sender, System.EventArgs e)
        {
            // The default path from the app ini is put in the box, written to the ini as
            // PictureSavePath and given to frame at once. The _New variant below only fills the
            // box and leaves saving to OK or Apply.
            AdtSettingform.txtAdSnapPicDir.Text = oLang.oReadStringFromIni("AdsetForm", "DefaultPictureSavePath", SettingIniFilePath + "\\setting\\app\\" + frame_AppProductName + ".ini");

            oComponent.Util.WriteIniString(SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini", sectionName, "PictureSavePath", AdtSettingform.txtAdSnapPicDir.Text); // 更新
            frame.PictureSavePath = AdtSettingform.txtAdSnapPicDir.Text;
        }
        /// <summary>
        /// 恢复默认截图保存路径
        /// </summary>
        public void AdtSettingform_btRePic_Def_path_Click_New(object sender, System.EventArgs e)
        {
            AdtSettingform.txtAdSnapPicDir.Text = oLang.oReadStringFromIni("AdsetForm", "DefaultPictureSavePath", SettingIniFilePath + "\\setting\\app\\" + frame_AppProductName + ".ini");
        }
        #endregion
        #region 麦克风选择
        /// <summary>
        /// 音频输入设备切换
        /// </summary>
        private void AdtSettingform_combox_auido_input_devices_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox temp = sender as ComboBox;
            // The choice is copied to combox_auido_input_devices_ and to the stored index field,
            // so both follow this dialog's combo box.
            combox_auido_input_devices_.SelectedIndex = combox_auido_input_devices_SelectedIndex = temp.SelectedIndex;
        }
        #endregion
        #region AdtSettingformrdWifiAp
        private void AdtSettingformrdWifiAp_CheckedChanged(object sender, EventArgs e)
        {
        }
        #endregion

        #region 截图和pdf保存路径
        /// <summary>
        /// 选择文件目录
        /// </summary>
        private void OnBtDirBrowse(object sender, EventArgs e)
        {
            // The sender button decides which of the four path boxes receives the chosen folder.
            // Cancelling the dialog changes nothing.
            TipButton btn = sender as TipButton;
            FolderBrowserDialog folder = new FolderBrowserDialog();
            folder.RootFolder = Environment.SpecialFolder.Desktop;
            if (folder.ShowDialog() == DialogResult.OK)
            {
                if (btn == AdtSettingform.btAdSnapPdfDirBrowse) AdtSettingform.txtAdSnapPdfDir.Text = folder.SelectedPath;
                else if (btn == AdtSettingform.btAdSnapPicDirBrowse) AdtSettingform.txtAdSnapPicDir.Text = folder.SelectedPath;
                else if (btn == AdtSettingform.btAdRecordDirBrowse) AdtSettingform.txtAdRecordFileDir.Text = folder.SelectedPath;
                else if (btn == AdtSettingform.btAdSnapOcrDirBrowse) AdtSettingform.txtAdSnapOcrDir.Text = folder.SelectedPath;

                // Apply is enabled only when at least one of the four boxes differs from pdfDir,
                // pidDir, recordDir or ocrDir. Picking the folder already stored leaves it
                // disabled.
                if (pdfDir == AdtSettingform.txtAdSnapPdfDir.Text && pidDir == AdtSettingform.txtAdSnapPicDir.Text && recordDir == AdtSettingform.txtAdRecordFileDir.Text
                    && ocrDir == AdtSettingform.txtAdSnapOcrDir.Text)
                {
                    AdtSettingform.btAdSetApply.Enabled = false;
                }
                else
                {
                    AdtSettingform.btAdSetApply.Enabled = true;
                }
            }
            folder.Dispose();
        }
        #endregion
        #region 视频增益
        /// <summary>
        /// 增亮滑动
        /// </summary>
        private void tbAdBackLight_Scroll(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// 增益滑动
        /// </summary>
        private void tbAdGain_Scroll(object sender, System.EventArgs e)
        {
        }
        #endregion
        #region 电源
        /// <summary>
        /// 电源频率切换
        /// </summary>
        private void cbAdPowerline_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        #endregion
        #region 视频增益默认值设置按钮
        /// <summary>
        /// 增亮默认设置
        /// </summary>
        private void btAdDefaultBackLight_Click(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// 增益默认设置
        /// </summary>
        private void btAdDefaultGain_Click(object sender, System.EventArgs e)
        {
        }
        #endregion
        #region 设置按钮功能

        /// <summary>
        /// 设置按钮
        /// </summary>
        public void AdtSettingform_btSetMotorPos_Click(object sender, EventArgs e)
        {
            OpenSetMotorPosForm(sender, e);
        }
        private void OpenSetMotorPosForm(object sender, EventArgs e)
        {
            // The settings and auto-focus forms are closed first. A motor form that is still
            // visible is kept as it is, so only one is open at a time.
            if (AdtSettingform != null && AdtSettingform.Visible)
            {
                AdtSettingform.Close();
            }
            if (AutoFocusForm != null && AutoFocusForm.Visible)
            {
                AutoFocusForm.Close();
            }
            if (SetMotorPosForm != null && !SetMotorPosForm.IsDisposed && SetMotorPosForm.Visible)
            {
                return;
            }

            // These three controls are disabled and the drag tool is selected before the motor
            // form opens.
            videoParam.Enabled = false;
            btautoqiaozhinsheng.Enabled = false;
            btpinjinAuto.Enabled = false;
            DocfulldrawTool2BtDrag_Click(btDrag, null);
            bool isTimer = sender is System.Windows.Forms.Timer;
            if (selectedCam == null)
            {
                // A network camera opens the form by the selected window player's IP. A USB camera
                // passes the camera object and the Lighting capability.
                SetMotorPosForm = new SetMotorPosForm(this, hw_Players[wnds.SelectedWindowIndex].IP, isTimer);
            }
            else
            {
                SetMotorPosForm = new SetMotorPosForm(this, selectedCam, isTimer, MCUCapabilities.Lighting);
            }
            SetMotorPosForm.FormClosed += AutoFocusForm_FormClosed;
            var screenPoint = tabVideoPage.Panel2.PointToScreen(Point.Empty);
            // The form is centred over Panel2 in screen coordinates. For example, a panel at
            // screen (100,50) sized 800×600 and a 400×300 form give (300,200).
            SetMotorPosForm.Location = new Point(screenPoint.X + (tabVideoPage.Panel2.Width - SetMotorPosForm.Width) / 2, screenPoint.Y + (tabVideoPage.Panel2.Height - SetMotorPosForm.Height) / 2);
            SetMotorPosForm.Show();
        }
        /// <summary>
        /// 高级设置
        /// </summary>
        public void AdtSettingform_btAdvancedSetting_Click(object sender, EventArgs e)
        {
            // The request is posted to this window, not called, so it runs after the current click
            // handling returns.
            PostMessage(Handle, WM_USB1200CameraWorkModeSetup, 0, "0");
        }
        /// <summary>
        /// 默认系统设置
        /// </summary>
        public void AdtSettingform_btDefaultSystemSetUp_Click(object sender, System.EventArgs e)
        {
            //确定恢复默认系统
            switch (MsgFromIni2(MAX_PULL_ADDR_NUM))
            {
                // Only a return of 1 from the confirmation resets anything; any other value leaves
                // everything as it is.
                case 1:
                    {
                        if (selectedCam != null)
                        {
                            //恢复默认视频参数
                            videoParam_btDefaultVideoParma_void();
                        }
                        //清空自定义设备名
                        if (File.Exists(SettingIniFilePath + "\\setting\\app\\UserDispName.ini"))
                        {
                            File.Delete(SettingIniFilePath + "\\setting\\app\\UserDispName.ini");
                        }
                        //清空截图本地图片
                        if (Directory.Exists(frame.PictureSavePath))
                        {
                            // The watcher is switched off while the picture folder is emptied, so
                            // the deletions raise no watcher events, and switched back on
                            // afterwards.
                            IsCheckUSBCamera1200_ImageOK = false;
                            watcher.EnableRaisingEvents = false; //暂停监听
                            DelectDir(frame.PictureSavePath);
                            watcher.EnableRaisingEvents = true; //启动实例化的监听对象
                            IsCheckUSBCamera1200_ImageOK = true;
                        }
                        lvDoc.Clear();
                        /*截图保存路径恢复默认值*/
                        AdtSettingform_btRePic_Def_path_Click(null, null);
                        AdtSettingform.ck_Show_Studit_auto.Checked = false;

                        //录制时长恢复默认
                        Rd_RecrodTimeMode = 0;
                        oLang.WritePrivateProfileString("AdsetForm", "Rd_RecrodTimeMode", Rd_RecrodTimeMode.ToString(), SettingIniFilePath + "\\setting\\app\\" + frame_AppProductName + ".ini");
                        //应答模式
                        Rd_PushMod = 0;
                        oLang.WritePrivateProfileString("AdsetForm", "Rd_PushMod", Rd_PushMod.ToString(), SettingIniFilePath + "\\setting\\app\\" + frame_AppProductName + ".ini");
                        //清除本地ask记录
                        string ini_path = SettingIniFilePath + "\\setting\\app\\AskList\\" + DateTime.Now.ToString("yyyyMMdd") + "_AskList.ini";
                        if (File.Exists(ini_path))
                        {
                            File.Delete(ini_path);
                        }
                        // After the reset the flag is set and the main form closes.
                        IsSoftAutoClose_ = true;
                        AdtSettingform.Visible = false;
                        this.Close();
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// 应用并保存按钮事件
        /// </summary>
        public void btAdSetOK_Click(object sender, System.EventArgs e)
        {
            // Any exception from applying or closing is caught here. The dialog then stays open if
            // applying threw.
            try
            {
                ExecuteAdSetting();
                AdtSettingform.Close();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 取消按钮事件
        /// </summary>
        public void btAdSetCancel_Click(object sender, System.EventArgs e)
        {
            AdtSettingform.Close();
        }
        /// <summary>
        /// 应用按钮事件
        /// </summary>
        public void btAdSetApply_Click(object sender, System.EventArgs e)
        {
            ExecuteAdSetting();
            // Enabled is flipped, so a click on the enabled Apply button leaves it disabled until
            // a path change in OnBtDirBrowse enables it again.
            AdtSettingform.btAdSetApply.Enabled = !AdtSettingform.btAdSetApply.Enabled;
        }

    }
}
