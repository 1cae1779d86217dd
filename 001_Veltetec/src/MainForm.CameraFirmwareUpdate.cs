/*
 * Drives a camera maintenance dialog: it lists found cameras, pushes a firmware image to the
 * checked ones, reboots them and writes their earlier settings back. It also runs a network
 * throughput test against the first teacher camera and sets up a Wi-Fi name dialog. The list rows
 * built by mTeacherIPCamToUI are the only input for the update handler, which reads name, IP,
 * firmware version and serial back by column index. Uploads report completion through the shared
 * IsUpDataIng flag, which the handlers poll in place with DelaySeconds. GetUrlToCamera and
 * SetUrlToCamera carry every camera CGI call, and both return empty or false on any failure.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using Veltetec;
using Veltetec.tools;
using Veltetec.oComponent;
using System.Net;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm
    {
        /// <summary>
        /// Rebuilds the update dialog's list from mTeacherIPCam first and then mIPCamApc, so
        /// teacher cameras always come first. Column order is a contract:
        /// UpDataFwform_btUpData_Click reads SubItems[1..4] as name, IP, firmware version and
        /// serial.
        /// </summary>
        private void mTeacherIPCamToUI()
        {
            try
            {
                // Clearing first means a repeated search replaces rows rather than adding to them.
                // Any exception ends the rebuild partway, and the empty catch hides it.
                UpDataFwform.exListView1.Items.Clear();
                for (int i = 0; i < mTeacherIPCam.Count; i++)
                {
                    System.Windows.Forms.ListViewItem str = new System.Windows.Forms.ListViewItem();
                    // Column 0 is left blank, so the visible data starts at sub-item 1.
                    str.SubItems[0].Text = "";
                    str.SubItems.Add(mTeacherIPCam[i].DisplayUserName);
                    str.SubItems.Add(mTeacherIPCam[i].szIp);
                    str.SubItems.Add(mTeacherIPCam[i].FWVer);
                    str.SubItems.Add(mTeacherIPCam[i].FWSN);
                    UpDataFwform.exListView1.Items.Add(str);
                }
                // Rows are built the same way as above, so the update handler treats both camera
                // lists alike.
                for (int i = 0; i < mIPCamApc.Count; i++)
                {
                    System.Windows.Forms.ListViewItem str = new System.Windows.Forms.ListViewItem();
                    str.SubItems[0].Text = "";
                    str.SubItems.Add(mIPCamApc[i].DisplayUserName);
                    str.SubItems.Add(mIPCamApc[i].szIp);
                    str.SubItems.Add(mIPCamApc[i].FWVer);
                    str.SubItems.Add(mIPCamApc[i].FWSN);

                    UpDataFwform.exListView1.Items.Add(str);
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Runs a camera search and refreshes the list, with the list disabled in between so rows
        /// cannot be checked while it is rebuilt.
        /// </summary>
        private void btSearchIPCam_Click_Void()
        {
            try
            {
                // If SearchesCameraVoid or the rebuild throws, the empty catch skips the re-enable
                // and the list stays disabled.
                UpDataFwform.exListView1.Enabled = false;
                // The search must finish before mTeacherIPCamToUI, because that call reads the
                // collections the search fills.
                SearchesCameraVoid();
                mTeacherIPCamToUI();
                UpDataFwform.exListView1.Enabled = true;
            }
            catch { }
        }
        /// <summary>
        /// Button handler that only forwards to btSearchIPCam_Click_Void. The update handler also
        /// calls that method after a successful flash.
        /// </summary>
        public void UpDataFwform_btSearchIPCam_Click(object sender, EventArgs e)
        {
            btSearchIPCam_Click_Void();
        }

        #region UI宣告

        /// <summary>
        /// Styles the throughput test dialog, wires its Test button, and releases the decoder of
        /// the selected video window before the test runs.
        /// </summary>
        public void iperfTestformInit()
        {
            // The dialog uses the frame's current font face at a fixed size of 15 points. Each
            // child control gets the same font and colours in the loop below.
            System.Drawing.Font font = new System.Drawing.Font(this.frame.CurFont.Name, 15);
            iperfTestform.TopMost = true;
            iperfTestform.Font = font;
            iperfTestform.ForeColor = this.ForeColor;
            iperfTestform.BackColor = this.BackColor;

            foreach (Control ctrl in iperfTestform.Controls)
            {
                ctrl.Font = font;
                ctrl.ForeColor = iperfTestform.ForeColor;
                ctrl.BackColor = iperfTestform.BackColor;
            }
            // A ListView sizes its rows from the small image height, so this 1×50 image list makes
            // the result rows 50 pixels tall.
            System.Windows.Forms.ImageList imgList = new System.Windows.Forms.ImageList();
            imgList.ImageSize = new Size(1, 50);
            iperfTestform.dataGV.SmallImageList = imgList;
            // Removing the handler before adding it means repeated Init calls still leave exactly
            // one subscription, so one click runs one test.
            iperfTestform.btTest.Click -= new System.EventHandler(iperfTestform_btTest_Click);
            iperfTestform.btTest.Click += new System.EventHandler(iperfTestform_btTest_Click);

            // Destroys the selected window's H.264 decoder and marks it as not playing. Zeroing
            // the pointer stops a later pass from destroying the same context twice.
            if (hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl != IntPtr.Zero)
            {
                Decode_DestroyCtrl(hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl);
                hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl = IntPtr.Zero;
                hw_Players[wnds.SelectedWindowIndex].IsPlaying = false;
            }
        }
        /// <summary>
        /// Runs the test and fills the result grid. The button stays disabled for the whole
        /// blocking run, so a second click cannot start a test that overlaps it.
        /// </summary>
        public void iperfTestform_btTest_Click(object sender, EventArgs e)
        {
            iperfTestform.btTest.Enabled = false;
            iperfTestform.dataGV.Items.Clear();

            // Returns false when there is no teacher camera or the upload times out. In that case
            // the grid stays empty.
            bool IsTestOk = iperf209win64();

            // The dialog may have been closed during the long test, so it is checked again before
            // rows are added.
            if (IsTestOk && iperfTestform != null && !iperfTestform.IsDisposed)
            {
                for (int i = 0; i < iperfTestData.Count; i++)
                {
                    ListViewItem str = new ListViewItem();
                    str.SubItems[0].Text = iperfTestData[i].ID;
                    str.SubItems.Add(iperfTestData[i].Interval + " " + iperfTestData[i].Interval_Unit);
                    str.SubItems.Add(iperfTestData[i].Transfer.ToString() + " " + iperfTestData[i].Transfer_Unit);
                    str.SubItems.Add(iperfTestData[i].BandWidth.ToString() + " " + iperfTestData[i].BandWidth_Unit);
                    // Bandwidth above 90 turns a row green, and 90 or less turns it red. For
                    // example, 94.1 gives green and exactly 90 gives red. The threshold ignores
                    // BandWidth_Unit.
                    if (iperfTestData[i].BandWidth > 90) str.BackColor = Color.Green;
                    else str.BackColor = Color.Red;
                    iperfTestform.dataGV.Items.Add(str);
                }
            }

            iperfTestform.btTest.Enabled = true;
        }
        /// <summary>
        /// Copies the test tool to the first teacher camera and waits for that upload. It then
        /// starts the remote side over Telnet, kills any local process named "iperf", and parses
        /// the captured output of layExeCmd into iperfTestData. Afterwards it asks the camera to
        /// remove the tool and closes Telnet. Returns true once parsing finishes.
        /// </summary>
        private bool iperf209win64()
        {
            // Only mTeacherIPCam[0] is tested. With an empty list the method stops before any file
            // or Telnet work.
            if (mTeacherIPCam.Count == 0) return false;
            // Test length passed to exec_sample. The wait below adds 2 to it, so the local side
            // waits 12 DelaySeconds units.
            int sec = 10;
            // Set before the upload starts. The loop below treats the flag going false as the
            // upload having finished.
            IsUpDataIng = true;
            string path = Application.StartupPath + "\\iperf209win64\\iperf";
            // Uploads the local file at path to the camera using port argument 21. Completion is
            // signalled only through IsUpDataIng.
            UpDataFile(mTeacherIPCam[0].szIp, path, 21);
            // Polls up to 30 times at one DelaySeconds(1) each and leaves as soon as the flag
            // clears.
            for (int i = 0; i < 30; i++)
            {
                DelaySeconds(1);
                if (!IsUpDataIng)
                {
                    break;
                }
            }
            // If the flag is still set after 30 polls, the method gives up before starting any
            // Telnet session.
            if (IsUpDataIng)
            {
                return false;
            }
            // Replaces any previous Telnet worker with a fresh background thread. Being a
            // background thread, it does not keep the process alive when the app exits.
            if (CTelnet_oThread != null) CTelnet_oThread.Abort();
            CTelnet_oThread = new System.Threading.Thread(CTelnet_oThread_void);
            CTelnet_oThread.IsBackground = true;
            CTelnet_oThread.Start();

            // Host and user must be set before exec_sample. It receives the test length and this
            // PC's address, HostIP.
            CTelnet.strhost = mTeacherIPCam[0].szIp;
            CTelnet.strusername = "root";
            CTelnet.exec_sample(sec, HostIP.ToString());
            // Waits out the test plus 2 units so the run can finish before local processes are
            // killed and the output is read.
            DelaySeconds(sec + 2);


            // Kills every local process named exactly "iperf". This ends the listening side, so
            // ReadToEnd below can reach end of stream rather than block.
            Process[] Processes = System.Diagnostics.Process.GetProcesses();
            foreach (Process Proc in Processes)
            {
                if (Proc.ProcessName == "iperf")
                {
                    Proc.Kill();
                }
            }
            // Reads all standard output captured from layExeCmd, then closes that process handle.
            string mText = layExeCmd.StandardOutput.ReadToEnd();
            layExeCmd.Close();

            // Lines are split on '\n' only, so a trailing '\r' stays at the end of each line and
            // ends up inside the last token.
            string[] strLines = mText.Split('\n');
            iperfTestData.Clear();
            // Result rows are parsed only after the header line that has ID, Interval, Transfer
            // and Bandwidth. Once set, the flag stays on for every later line.
            bool IsNextLine = false;
            for (int i = 0; i < strLines.Length; i++)
            {
                if (strLines[i].Contains("ID") && strLines[i].Contains("Interval") && strLines[i].Contains("Transfer") && strLines[i].Contains("Bandwidth"))
                {
                    IsNextLine = true;
                }
                else if (IsNextLine)
                {
                    // Strips "[ " and "]" from the row, then splits on single spaces. Runs of
                    // spaces therefore produce empty tokens, and the fixed indices below count
                    // those empty tokens.
                    string split_item = strLines[i].Replace("[ ", "");
                    split_item = split_item.Replace("]", "");
                    string[] strItems = split_item.Split(' ');
                    // Rows with fewer than 12 tokens, such as blank or summary-style lines, are
                    // skipped.
                    if (strItems.Length < 12) continue;
                    iperfTestDataFamt mTestData = new iperfTestDataFamt();
                    mTestData.ID = strItems[1];
                    // Interval is tokens 3 and 4 joined with no separator between them.
                    mTestData.Interval = strItems[3] + strItems[4];
                    // double.Parse throws on a non-numeric token at index 7 or 10. Nothing in this
                    // method or its caller catches it.
                    mTestData.Transfer = double.Parse(strItems[7]);
                    mTestData.Transfer_Unit = strItems[8];
                    mTestData.BandWidth = double.Parse(strItems[10]);
                    mTestData.BandWidth_Unit = strItems[11];
                    iperfTestData.Add(mTestData);
                }
            }

            // Host and user are set again before asking the camera to remove the uploaded "iperf"
            // file.
            CTelnet.strhost = mTeacherIPCam[0].szIp;
            CTelnet.strusername = "root";
            CTelnet.rm_iperf_sample("iperf", HostIP.ToString());

            // Closes the Telnet session opened for this test.
            CTelnet.close_telnet();
            return true;
        }

        #endregion
        #region UpDataClient
        /// <summary>
        /// Updates every checked camera in turn. For each one it checks the image against the
        /// camera, saves network and other settings, uploads the image, triggers a flash or a
        /// restart, and waits for the camera to drop off and return. It then writes the saved
        /// settings back and searches again. Any failing step shows a warning and stops the loop,
        /// so later checked cameras are not processed.
        /// </summary>
        public void UpDataFwform_btUpData_Click(object sender, EventArgs e)
        {
            // HttpWebRequest.Timeout is in milliseconds. Configuration calls get 10 s, and the
            // repeated reachability polls get 2 s each.
            int nOutDataTimeOut = 10000;
            int nOutDataTimeOut2 = 2000;
            try
            {
                // Needs a chosen image path first. An empty label shows a localized warning and
                // nothing else happens.
                if (UpDataFwform.lbBinPath.Text == "")
                {
                    UpDataFwform.lbWarning.Visible = true;
                    UpDataFwform.lbWarning.Text = oLang.oReadLangFromIni("UpDataFwform", "Text_isSelectedBinFeilPath");
                    return;
                }
                // Stops early with a warning if no row is checked.
                bool anyChecked = false;
                for (int i = 0; i < UpDataFwform.exListView1.Items.Count; i++)
                { //获取改变state状态的项 
                    if (UpDataFwform.exListView1.Items[i].Checked)
                    {
                        anyChecked = true;
                        break;
                    }
                }
                if (!anyChecked)
                {
                    UpDataFwform.lbWarning.Visible = true;
                    UpDataFwform.lbWarning.Text = oLang.oReadLangFromIni("UpDataFwform", "Text_isSelectedCamera");
                    return;
                }
                // Exit is disabled during the update, so the dialog cannot be closed while a
                // camera is being flashed.
                UpDataFwform.btUpData.Enabled = UpDataFwform.btExit.Enabled = false;

                // Every player's decoder is destroyed, not only the selected one, and each is
                // marked as not playing before any camera is touched.
                for (int i = 0; i < hw_Players.Length; i++)
                {
                    if (hw_Players[i].m_pH264DecCtxl != IntPtr.Zero)
                    {
                        Decode_DestroyCtrl(hw_Players[i].m_pH264DecCtxl);
                        hw_Players[i].m_pH264DecCtxl = IntPtr.Zero;
                        hw_Players[i].IsPlaying = false;
                    }
                }
                // Rows are processed in list order. The progress bar and label reset to 0% for
                // each checked camera.
                for (int i = 0; i < UpDataFwform.exListView1.Items.Count; i++)
                {
                    if (UpDataFwform.exListView1.Items[i].Checked)
                    {
                        UpDataFwform.progressBar1.Visible = true;
                        UpDataFwform.progressBar1.Maximum = 100;
                        UpDataFwform.progressBar1.Value = 0;
                        UpDataFwform.LbprogressBar1.Visible = true;
                        UpDataFwform.LbprogressBar1.Text = UpDataFwform.progressBar1.Value.ToString() + "%";
                        UpDataFwform.lbWarning.Visible = true;
                        UpDataFwform.lbWarning.Text = oLang.oReadLangFromIni("UpDataFwform", "Text_StartUpdataInfo");
                        // These indices mirror the columns written by mTeacherIPCamToUI: 1 name, 2
                        // IP, 3 firmware version, 4 serial.
                        string szCameraDispName = UpDataFwform.exListView1.Items[i].SubItems[1].Text;
                        string szCameraIp = UpDataFwform.exListView1.Items[i].SubItems[2].Text;
                        string szFwVer = UpDataFwform.exListView1.Items[i].SubItems[3].Text;
                        string szFWSN = UpDataFwform.exListView1.Items[i].SubItems[4].Text;
                        string szCameraBootProto = string.Empty;
                        string szCameraRouter = "";
                        string szCameraDns = "";
                        string szCameraMask = "";
                        // Stays -1 only on the failure path. Every camera that continues gets a
                        // parsed value.
                        int szCameraWorkMode = -1;
                        string szSaveData = "";
                        string UpDataFile_FileName = UpDataFwform.lbBinPath.Text;
                        // The work mode is the first two characters of the firmware version. For
                        // example, "0312" gives Substring "03" and then 3. A version of two
                        // characters or fewer shows an error and stops. A non-numeric prefix makes
                        // int.Parse throw into the outer catch.
                        if (szFwVer.Length > 2)
                        {
                            szCameraWorkMode = int.Parse(szFwVer.Substring(0, 2));
                        }
                        else
                        {
                            UpDataFwform.lbWarning.Text = oLang.oReadLangFromIni("UpDataFwform", "Text_FWverError");
                            UpDataFwform.Visible = true;
                            break;
                        }
                        // A code taken from the image file name. An empty result means the name is
                        // not recognized, and the update stops.
                        string szPanCode = StringGetBinPathPan(UpDataFile_FileName);
                        if (szPanCode == "")
                        {
                            UpDataFwform.lbWarning.Text = oLang.oReadLangFromIni("UpDataFwform", "Text_BINNameError");
                            UpDataFwform.Visible = true;
                            break;
                        }
                        // Asks the camera for its current type code. The query is retried once,
                        // because an empty result is what GetUrlToCamera returns on any failure.
                        string iris_cgi_string = GetUrlToCamera("http://" + szCameraIp + "/cgi-bin/iris_cgi?" + @"action=get&user=" + Login("CameraUser") + @"&pwd=" + Login("CameraPassword") + @"&Iris=" + 46597, nOutDataTimeOut);
                        string szFwType = StringToNetwork_cgi_GetPan(iris_cgi_string);
                        if (szFwType == "")
                        {
                            iris_cgi_string = GetUrlToCamera("http://" + szCameraIp + "/cgi-bin/iris_cgi?" + @"action=get&user=" + Login("CameraUser") + @"&pwd=" + Login("CameraPassword") + @"&Iris=" + 46597, nOutDataTimeOut);
                            szFwType = StringToNetwork_cgi_GetPan(iris_cgi_string);
                        }
                        // When the camera reports a type, it must equal the code from the image
                        // name, or the update stops. When the camera reports none, the image is
                        // used after being copied to a temp file.
                        if (szFwType != "")
                        {
                            if (szFwType.ToString() != szPanCode.ToString())
                            {
                                UpDataFwform.lbWarning.Text = oLang.oReadLangFromIni("UpDataFwform", "Text_FlashTypeError");
                                UpDataFwform.Visible = true;
                                break;
                            }
                        }
                        else
                        {
                            // Fixed name in the system temp folder. Copy overwrites it, and on
                            // success later steps upload the temp copy, not the chosen file.
                            string tempPath = System.IO.Path.GetTempPath() + "FW96685A.bin";
                            bool IsCopySuccess = false;
                            try
                            {
                                // Any copy exception is caught, and the update stops with the same
                                // type warning used for a mismatch.
                                System.IO.File.Copy(UpDataFile_FileName, tempPath, true);
                                if (System.IO.File.Exists(tempPath))
                                {
                                    IsCopySuccess = true;
                                    UpDataFile_FileName = tempPath;
                                }
                            }
                            catch
                            {
                                IsCopySuccess = false;
                            }
                            if (!IsCopySuccess)
                            {
                                UpDataFwform.lbWarning.Text = oLang.oReadLangFromIni("UpDataFwform", "Text_FlashTypeError");
                                UpDataFwform.Visible = true;
                                break;
                            }
                        }

                        // Saves the camera's boot protocol, router, mask and DNS so they can be
                        // written back after flashing. The query is tried twice.
                        iris_cgi_string = GetUrlToCamera("http://" + szCameraIp + "/cgi-bin/network_cgi?" + @"action=get&user=" + Login("CameraUser") + @"&pwd=" + Login("CameraPassword"), nOutDataTimeOut);
                        StringToNetwork_cgi(iris_cgi_string, ref szCameraBootProto, ref szCameraRouter, ref szCameraMask, ref szCameraDns);
                        if (szCameraRouter == "" || szCameraMask == "" || szCameraDns == "")
                        {
                            iris_cgi_string = GetUrlToCamera("http://" + szCameraIp + "/cgi-bin/network_cgi?" + @"action=get&user=" + Login("CameraUser") + @"&pwd=" + Login("CameraPassword"), nOutDataTimeOut);
                            StringToNetwork_cgi(iris_cgi_string, ref szCameraBootProto, ref szCameraRouter, ref szCameraMask, ref szCameraDns);
                        }
                        // All three of router, mask and DNS must be non-empty, or the update stops
                        // before anything is written to the camera.
                        if (szCameraMask == "" || szCameraDns == "" || szCameraRouter == "")
                        {
                            UpDataFwform.lbWarning.Text = oLang.oReadLangFromIni("UpDataFwform", "Text_NetWorkError");
                            UpDataFwform.Visible = true;
                            break;
                        }
                        // Reads a further stored value into szSaveData, again with one retry. An
                        // empty result leaves it empty, and the restore steps then skip it.
                        iris_cgi_string = GetUrlToCamera("http://" + szCameraIp + "/cgi-bin/iris_cgi?" + @"action=get&user=" + Login("CameraUser") + @"&pwd=" + Login("CameraPassword") + @"&Iris=" + "1", nOutDataTimeOut);
                        StringToNetwork_Iris(iris_cgi_string, ref szSaveData);
                        if (szSaveData == "")
                        {
                            iris_cgi_string = GetUrlToCamera("http://" + szCameraIp + "/cgi-bin/iris_cgi?" + @"action=get&user=" + Login("CameraUser") + @"&pwd=" + Login("CameraPassword") + @"&Iris=" + "1", nOutDataTimeOut);
                            StringToNetwork_Iris(iris_cgi_string, ref szSaveData);
                        }

                        Int32 SaveDataInt;
                        // Only a value that parses as Int32 is rewritten through DataTools.SetBit
                        // with arguments 5 and 0. A non-numeric value is kept as it was.
                        if (szSaveData != "" && Int32.TryParse(szSaveData, out SaveDataInt))
                        {
                            szSaveData = Veltetec.tools.DataTools.SetBit(SaveDataInt, 5, 0).ToString();
                        }

                        // Same upload-and-poll pattern as the throughput test. The flag must still
                        // be clear after at most 30 polls, or the update fails and the FTP error
                        // is logged.
                        IsUpDataIng = true;
                        UpDataFwVer(szCameraIp, UpDataFile_FileName, 21);
                        for (int i2 = 0; i2 < 30; i2++)
                        {
                            DelaySeconds(1);
                            if (!IsUpDataIng)
                            {
                                break;
                            }
                        }
                        if (IsUpDataIng)
                        {
                            UpDataFwform.lbWarning.Text = oLang.oReadLangFromIni("UpDataFwform", "Text_FWUpDataError");
                            UpDataFwform.Visible = true;

                            writeLog("test11-1=上传失败错误信息=" + cFTP.ErrorMsg);
                            break;
                        }

                        // Progress at this point is the base that the reboot loops add to.
                        int nPbNum = UpDataFwform.progressBar1.Value;

                        //重新开機
                        bool IsReset = SetUrlToCamera("http://" + szCameraIp + "/cgi-bin/norflash_cgi?user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword"), nOutDataTimeOut);
                        // When the flash request answers with "ok", the loop waits for the camera
                        // to stop answering. When it does not, a plain restart request is sent
                        // instead and that wait is skipped.
                        if (IsReset)
                        {
                            IsReset = false;
                            // Up to 500 polls. An empty parse of network_cgi means the camera went
                            // down, which the code takes as the flash having started.
                            for (int j = 0; j < 500; j++)
                            {
                                DelaySeconds(1);
                                // Progress grows by one for every three polls. For example, with a
                                // base of 0, j = 30 shows 10%. Math.Min keeps the value at or
                                // below Maximum, 100.
                                int nPbNum2 = j / 3;
                                UpDataFwform.progressBar1.Value = Math.Min(nPbNum + nPbNum2, UpDataFwform.progressBar1.Maximum);
                                UpDataFwform.LbprogressBar1.Text = UpDataFwform.progressBar1.Value.ToString() + "%";

                                iris_cgi_string = GetUrlToCamera("http://" + szCameraIp + "/cgi-bin/network_cgi?" + @"action=get&user=" + Login("CameraUser") + @"&pwd=" + Login("CameraPassword"), nOutDataTimeOut2);
                                string Netmask = string.Empty, DefaultRouter = string.Empty, DNSServer = string.Empty, BootProto = string.Empty;
                                StringToNetwork_cgi(iris_cgi_string, ref BootProto, ref Netmask, ref DefaultRouter, ref DNSServer);
                                if (Netmask == string.Empty)
                                {
                                    nPbNum = UpDataFwform.progressBar1.Value;
                                    IsReset = true;
                                    break;
                                }
                            }
                            // If the camera still answered after 500 polls, the flash is treated
                            // as failed and the update stops.
                            if (!IsReset)
                            {
                                UpDataFwform.lbWarning.Text = oLang.oReadLangFromIni("UpDataFwform", "Text_FWWriteResetError");
                                UpDataFwform.Visible = true;
                                break;
                            }

                        }
                        else
                        {
                            //重新啟動
                            IsReset = SetUrlToCamera("http://" + szCameraIp + "/cgi-bin/restart_cgi?user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword"), nOutDataTimeOut);
                        }
                        // Waits up to 500 polls for the camera to answer again. These polls go to
                        // NetAddress("CameraIP"), not the row's IP.
                        IsReset = false;
                        for (int j = 0; j < 500; j++)
                        {
                            DelaySeconds(1);
                            // This phase moves faster, one point per two polls. For example, a
                            // base of 40 at j = 20 shows 50.
                            int nPbNum2 = j / 2;
                            UpDataFwform.progressBar1.Value = Math.Min(nPbNum + nPbNum2, UpDataFwform.progressBar1.Maximum);
                            UpDataFwform.LbprogressBar1.Text = UpDataFwform.progressBar1.Value.ToString() + "%";

                            iris_cgi_string = GetUrlToCamera("http://" + NetAddress("CameraIP") + "/cgi-bin/network_cgi?" + @"action=get&user=" + Login("CameraUser") + @"&pwd=" + Login("CameraPassword"), nOutDataTimeOut2);
                            string Netmask = string.Empty, DefaultRouter = string.Empty, DNSServer = string.Empty, BootProto = string.Empty;
                            StringToNetwork_cgi(iris_cgi_string, ref BootProto, ref Netmask, ref DefaultRouter, ref DNSServer);
                            if (Netmask != string.Empty)
                            {
                                IsReset = true;
                                break;
                            }
                        }

                        // Progress never drops below 70 once the wait ends, whether or not the
                        // camera came back.
                        if (UpDataFwform.progressBar1.Value < 70)
                        {
                            UpDataFwform.progressBar1.Value = 70;
                            UpDataFwform.LbprogressBar1.Text = UpDataFwform.progressBar1.Value.ToString() + "%";
                        }
                        // A camera that never came back stops the update with a reset error.
                        if (!IsReset)
                        {
                            UpDataFwform.lbWarning.Text = oLang.oReadLangFromIni("UpDataFwform", "Text_ResetCameraError");
                            UpDataFwform.Visible = true;
                            break;
                        }

                        // Restores serial, work mode, name, network settings and the saved value
                        // in one request, with each value URL-escaped. A reply containing "ok"
                        // counts as success.
                        IsReset = SetUrlToCamera("http://" + NetAddress("CameraIP") + "/cgi-bin/cameraproperty_cgi?" + @"user=" + Login("CameraUser") + @"&pwd=" + Login("CameraPassword") + @"&SerialNo=" + Uri.EscapeDataString(szFWSN) + "&WorkMode=" + szCameraWorkMode.ToString() + "&CamName=" + Uri.EscapeDataString(szCameraDispName) + "&IPAddress=" + Uri.EscapeDataString(szCameraIp) + "&SubnetMask=" + Uri.EscapeDataString(szCameraMask) + "&DefaultRouter=" + Uri.EscapeDataString(szCameraRouter) + "&DNSServer1=" + Uri.EscapeDataString(szCameraDns) + "&BootProto=" + Uri.EscapeDataString(szCameraBootProto) + "&SaveData1=" + Uri.EscapeDataString(szSaveData), nOutDataTimeOut);
                        if (IsReset)
                        {
                            UpDataFwform.progressBar1.Value = 90;
                            UpDataFwform.LbprogressBar1.Text = UpDataFwform.progressBar1.Value.ToString() + "%";
                            // After a successful bulk restore, only the boot protocol is sent
                            // again, this time to the row's IP.
                            IsReset = SetUrlToCamera("http://" + szCameraIp + "/cgi-bin/network_cgi?" + @"action=set&user=" + Login("CameraUser") + @"&pwd=" + Login("CameraPassword") + @"&BootProto=" + Uri.EscapeDataString(szCameraBootProto), nOutDataTimeOut);
                        }
                        else
                        {
                            // Fallback when the bulk request fails. It sends the serial and then
                            // restores name, work mode, saved value and network one by one,
                            // polling for up to 30 units after the writes that may restart the
                            // camera.
                            IsReset = SetUrlToCamera("http://" + NetAddress("CameraIP") + "/cgi-bin/iris_cgi?" + @"action=set&user=" + Login("CameraUser") + @"&pwd=" + Login("CameraPassword") + @"&Iris=32&SerialNo=" + Uri.EscapeDataString(szFWSN), nOutDataTimeOut);

                            // The result of the serial write is discarded, since the flag is reset
                            // here and only the reachability poll decides it.
                            IsReset = false;
                            for (int j = 0; j < 30; j++)
                            {
                                DelaySeconds(1);
                                iris_cgi_string = GetUrlToCamera("http://" + NetAddress("CameraIP") + "/cgi-bin/network_cgi?" + @"action=get&user=" + Login("CameraUser") + @"&pwd=" + Login("CameraPassword"), nOutDataTimeOut2);
                                string Netmask = string.Empty, DefaultRouter = string.Empty, DNSServer = string.Empty, BootProto = string.Empty;
                                StringToNetwork_cgi(iris_cgi_string, ref BootProto, ref Netmask, ref DefaultRouter, ref DNSServer);
                                if (Netmask != string.Empty)
                                {
                                    IsReset = true;
                                    break;
                                }
                            }
                            UpDataFwform.progressBar1.Value = 75;
                            UpDataFwform.LbprogressBar1.Text = UpDataFwform.progressBar1.Value.ToString() + "%";

                            // The name is written only when the camera's current name differs from
                            // the saved one, so an unchanged name costs no extra request or wait.
                            iris_cgi_string = GetUrlToCamera("http://" + NetAddress("CameraIP") + "/cgi-bin/camname_cgi?" + @"action=get&user=" + Login("CameraUser") + @"&pwd=" + Login("CameraPassword"), nOutDataTimeOut);
                            System.Text.StringBuilder CamName = new System.Text.StringBuilder(MAX_PATH);
                            CamName.Append(StringToNetwork_cgi_GetCamName(iris_cgi_string));
                            if (CamName.ToString() != szCameraDispName)
                            {
                                IsReset = SetUrlToCamera("http://" + NetAddress("CameraIP") + "/cgi-bin/camname_cgi?" + @"action=set&user=" + Login("CameraUser") + @"&pwd=" + Login("CameraPassword") + @"&CamName=" + Uri.EscapeDataString(szCameraDispName), nOutDataTimeOut);
                                IsReset = false;
                                for (int j = 0; j < 30; j++)
                                {
                                    DelaySeconds(1);
                                    iris_cgi_string = GetUrlToCamera("http://" + NetAddress("CameraIP") + "/cgi-bin/network_cgi?" + @"action=get&user=" + Login("CameraUser") + @"&pwd=" + Login("CameraPassword"), nOutDataTimeOut2);
                                    string Netmask = string.Empty, DefaultRouter = string.Empty, DNSServer = string.Empty, BootProto = string.Empty;
                                    StringToNetwork_cgi(iris_cgi_string, ref BootProto, ref Netmask, ref DefaultRouter, ref DNSServer);
                                    if (Netmask != string.Empty)
                                    {
                                        IsReset = true;
                                        break;
                                    }
                                }
                            }
                            iris_cgi_string = GetUrlToCamera("http://" + NetAddress("CameraIP") + "/cgi-bin/iris_cgi?" + @"action=get&user=" + Login("CameraUser") + @"&pwd=" + Login("CameraPassword") + @"&Iris=" + 45314, nOutDataTimeOut);
                            System.Text.StringBuilder WorkMode = new System.Text.StringBuilder(MAX_PATH);
                            WorkMode.Append(StringToNetwork_cgi_GetWorkMode(iris_cgi_string));
                            // Work mode is compared as text. The saved int 3 becomes "3", so a
                            // camera reporting "03" would still count as different and be written.
                            if (WorkMode.ToString() != szCameraWorkMode.ToString())
                            {
                                IsReset = SetUrlToCamera("http://" + NetAddress("CameraIP") + "/cgi-bin/iris_cgi?" + @"action=set&user=" + Login("CameraUser") + @"&pwd=" + Login("CameraPassword") + @"&Iris=" + 46082 + "&Pan=" + szCameraWorkMode.ToString(), nOutDataTimeOut);
                                UpDataFwform.progressBar1.Value = 85;
                                UpDataFwform.LbprogressBar1.Text = UpDataFwform.progressBar1.Value.ToString() + "%";

                                IsReset = false;
                                for (int j = 0; j < 30; j++)
                                {
                                    DelaySeconds(1);
                                    iris_cgi_string = GetUrlToCamera("http://" + NetAddress("CameraIP") + "/cgi-bin/network_cgi?" + @"action=get&user=" + Login("CameraUser") + @"&pwd=" + Login("CameraPassword"), nOutDataTimeOut2);
                                    string Netmask = string.Empty, DefaultRouter = string.Empty, DNSServer = string.Empty, BootProto = string.Empty;
                                    StringToNetwork_cgi(iris_cgi_string, ref BootProto, ref Netmask, ref DefaultRouter, ref DNSServer);
                                    if (Netmask != string.Empty)
                                    {
                                        IsReset = true;
                                        break;
                                    }
                                }
                            }
                            // From here the network settings are restored last, since a changed IP
                            // moves the camera to the row's address.
                            UpDataFwform.progressBar1.Value = 90;
                            UpDataFwform.LbprogressBar1.Text = UpDataFwform.progressBar1.Value.ToString() + "%";
                            // The saved value is sent only when one was read earlier.
                            if (szSaveData != "") IsReset = SetUrlToCamera("http://" + NetAddress("CameraIP") + "/cgi-bin/iris_cgi?" + @"action=set&user=" + Login("CameraUser") + @"&pwd=" + Login("CameraPassword") + @"&Iris=32769&Pan=" + Uri.EscapeDataString(szSaveData), nOutDataTimeOut);
                            IsReset = SetUrlToCamera("http://" + NetAddress("CameraIP") + "/cgi-bin/network_cgi?" + @"action=set&user=" + Login("CameraUser") + @"&pwd=" + Login("CameraPassword") + @"&IPAddress=" + Uri.EscapeDataString(szCameraIp) + "&DefaultRouter=" + Uri.EscapeDataString(szCameraRouter) + "&DNSServer1=" + Uri.EscapeDataString(szCameraDns) + "&SubnetMask=" + Uri.EscapeDataString(szCameraMask) + "&BootProto=" + Uri.EscapeDataString(szCameraBootProto), nOutDataTimeOut);
                        }

                        // Final check at the row's IP, up to 30 polls. This confirms the camera
                        // now answers at its original address.
                        IsReset = false;
                        for (int j = 0; j < 30; j++)
                        {
                            DelaySeconds(1);
                            iris_cgi_string = GetUrlToCamera("http://" + szCameraIp + "/cgi-bin/network_cgi?" + @"action=get&user=" + Login("CameraUser") + @"&pwd=" + Login("CameraPassword"), nOutDataTimeOut2);
                            string Netmask = string.Empty, DefaultRouter = string.Empty, DNSServer = string.Empty, BootProto = string.Empty;
                            StringToNetwork_cgi(iris_cgi_string, ref BootProto, ref Netmask, ref DefaultRouter, ref DNSServer);
                            if (Netmask != string.Empty)
                            {
                                IsReset = true;
                                break;
                            }
                        }
                        // On success the camera list is searched again. If the first teacher
                        // camera is this one, its stream is reopened and the video settings tab is
                        // selected.
                        if (IsReset)
                        {
                            UpDataFwform.progressBar1.Value = 95;
                            UpDataFwform.LbprogressBar1.Text = UpDataFwform.progressBar1.Value.ToString() + "%";
                            //搜尋新設定ip camera
                            btSearchIPCam_Click_Void();
                            if (mTeacherIPCam != null && mTeacherIPCam.Count > 0 && mTeacherIPCam[0].szIp == szCameraIp)
                            {
                                IsFirst_OpenTeacherCamera = true;
                                Is1Open_PCamAutoOpen = false;
                                IPCamAutoOpen();
                                btVideoSetting.Selected = true;
                            }
                            UpDataFwform.progressBar1.Value = 100;
                            UpDataFwform.LbprogressBar1.Text = UpDataFwform.progressBar1.Value.ToString() + "%";
                            UpDataFwform.lbWarning.Text = oLang.oReadLangFromIni("UpDataFwform", "Text_UpDataOK");
                        }
                        else
                        {
                            UpDataFwform.lbWarning.Text = oLang.oReadLangFromIni("UpDataFwform", "Text_SetIPError");
                            UpDataFwform.Visible = true;
                        }
                    }
                }
                // Re-enables both buttons after all checked rows, or after a warning stopped the
                // loop.
                UpDataFwform.btUpData.Enabled = UpDataFwform.btExit.Enabled = true;
            }
            catch (Exception)
            {
                // An exception re-enables only btUpData, so btExit stays disabled.
                UpDataFwform.btUpData.Enabled = true;
            } 
        }
        #endregion
        #region MJ_ModifyWifiSSIDForm
        /// <summary>
        /// 修改wIFISSID
        /// </summary>
        public void MJ_ModifyWifiSSIDFormInit()
        {
            // Styles the Wi-Fi name dialog and sets its title from oldUserDispName and its labels
            // from the language file. It wires Close, OK and a key filter with remove-then-add, so
            // repeated calls do not stack handlers.
            MJ_ModifyWifiSSIDform.Font = frame.CurFont;
            foreach (Control ctrl in MJ_ModifyWifiSSIDform.Controls)
            {
                ctrl.Font = this.frame.CurFont;
            }
            MJ_ModifyWifiSSIDform.ForeColor = this.ForeColor;
            MJ_ModifyWifiSSIDform.BackColor = this.BackColor;
            MJ_ModifyWifiSSIDform.Text = oldUserDispName.ToString();
            MJ_ModifyWifiSSIDform.lbMsg.Text = oLang.oReadLangFromIni("MJ_ModifyWifiSSIDform", "Text_lbMsg");
            MJ_ModifyWifiSSIDform.btClose.Click -= new System.EventHandler(MJ_ModifyWifiSSIDform_btClose_Click);
            MJ_ModifyWifiSSIDform.btClose.Text = oLang.oReadLangFromIni("MJ_ModifyWifiSSIDform", "Text_btClose");
            MJ_ModifyWifiSSIDform.btClose.Click += new System.EventHandler(MJ_ModifyWifiSSIDform_btClose_Click);
            MJ_ModifyWifiSSIDform.btOk.Click -= new System.EventHandler(MJ_ModifyWifiSSIDform_btOk_Click);
            MJ_ModifyWifiSSIDform.btOk.Text = oLang.oReadLangFromIni("MJ_ModifyWifiSSIDform", "Text_btOk");
            MJ_ModifyWifiSSIDform.btOk.Click += new System.EventHandler(MJ_ModifyWifiSSIDform_btOk_Click);
            // Typed input is limited to 26 characters. The key filter below allows only letters
            // and digits.
            MJ_ModifyWifiSSIDform.txtInputWifiSSID.MaxLength = 26;
            MJ_ModifyWifiSSIDform.txtInputWifiSSID.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(MJ_ModifyWifiSSIDform_txtInputWifiSSID_KeyPress);
            MJ_ModifyWifiSSIDform.txtInputWifiSSID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(MJ_ModifyWifiSSIDform_txtInputWifiSSID_KeyPress);
        }

        /// <summary>
        /// Lets backspace (char 8) through, along with any char for which Char.IsLetter or
        /// Char.IsDigit holds, including non-ASCII letters. Every other key is marked handled, so
        /// the text box drops it.
        /// </summary>
        private void MJ_ModifyWifiSSIDform_txtInputWifiSSID_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == 8)
            {

            }
            else if ((!Char.IsDigit(e.KeyChar)) && (!Char.IsLetter(e.KeyChar))
            )
            {
                e.Handled = true;
            }
        }
        #endregion
        #region 操作功能
        /// <summary>
        /// Sends a GET and returns the whole response body. An empty string means failure, because
        /// any exception, including a timeout or an error status raised as WebException, returns
        /// the still-empty strjson. Callers rely on this by treating "" as no answer.
        /// </summary>
        public string GetUrlToCamera(string picUrl,int timeOut)
        {
            string strjson = "";
            try
            {
                string Url = picUrl;
                // Called before every request. The value it returns is never used.
                bool value = Glabal.SetAllowUnsafeHeaderParsing(true);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
                request.Method = "GET";
                request.ContentType = "text/html;charset=UTF-8";
                request.KeepAlive = false;
                // HTTP/1.0 with KeepAlive off sends each call on a new connection, so a camera
                // that has just rebooted is not reached over an old socket.
                request.ProtocolVersion = HttpVersion.Version10;
                request.Timeout = timeOut;
                bool detectEncoding = true;
                // StreamReader with detectEncoding=true picks the text encoding from a byte order
                // mark when one is present.
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                System.IO.StreamReader reader = new System.IO.StreamReader(response.GetResponseStream(), detectEncoding);
                strjson = reader.ReadToEnd();
                response.Close();
                return strjson;
            }
            catch (Exception)
            {
                return strjson;
            }
        }
        /// <summary>
        /// Same request as GetUrlToCamera, but it reduces the reply to a bool: true when the
        /// lower-cased body contains "ok" anywhere, such as "OK" or "result=ok". Every other body
        /// and every exception gives false.
        /// </summary>
        public bool SetUrlToCamera(string picUrl, int timeOut)
        {
            bool strjson = false;
            try
            {
                string Url = picUrl;
                bool value = Glabal.SetAllowUnsafeHeaderParsing(true);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
                request.Method = "GET";
                request.ContentType = "text/html;charset=UTF-8";
                request.KeepAlive = false;
                request.ProtocolVersion = HttpVersion.Version10;
                request.Timeout = timeOut;
                bool detectEncoding = true;
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                System.IO.StreamReader reader = new System.IO.StreamReader(response.GetResponseStream(), detectEncoding);
                string getvalue = reader.ReadToEnd();
                response.Close();
                // The test is a substring match, not an exact match, so any reply that contains
                // those two letters counts as success.
                if (getvalue.ToLower().Contains("ok")) strjson = true;
                else strjson = false;
                return strjson;
            }
            catch (Exception)
            {
                return strjson;
            }
        }
        #endregion

    }
}
