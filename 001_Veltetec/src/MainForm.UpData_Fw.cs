/*
 * Sets up a hidden helper window and the firmware-update window, uploads files to cameras over
 * FTP, parses key=value replies, and rebuilds the device tree. In the update window, choosing a
 * .bin file stores its path and enables the Update button. Each upload builds a fresh clsFTP,
 * whose progress and completion events drive UpDataFwform.progressBar1 and clear IsUpDataIng. The
 * parsers split a reply on newlines and keep the text after the first '=' of matching lines.
 * treeDevices_Refresh clears the tree, adds a teacher root and one root per video tab, then files
 * mTeacherIPCam and mIPCamApc entries under them through tree.Invoke.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using Veltetec;
using AppSetZentatoId;
using System.Drawing;
using Veltetec.oComponent;
using AForge.Controls;
using Newtonsoft.Json;
using System.Management;
using System.Runtime.InteropServices;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using DbupClient;
using System.Net;
using System.Drawing.Drawing2D;
using NPOI.SS.UserModel;
using HorizontalAlignment = System.Windows.Forms.HorizontalAlignment;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        #region UpData
        //=======================================================================================FormClose
        /// <summary>
        /// Hidemainform初始化函数
        /// </summary>
        /// <returns>无返回</returns>
        public void HidemainformInit()
        {
            #region 基本属性赋值 Icon,Text,BackColor,ForeColor,

            // Mirrors the main form's icon, title and colours on the hidden window.
            Hidemainform.Icon = this.Icon;
            Hidemainform.Text = this.Text;
            Hidemainform.BackColor = this.BackColor;
            Hidemainform.ForeColor = this.ForeColor;

            #endregion 基本属性赋值 Icon,Text,BackColor,ForeColor,
            #region Form属性

            // A manual start position of (-100,-100) plus the minimized state keeps the window off
            // the visible screen while it still exists as a form.
            Hidemainform.StartPosition = FormStartPosition.Manual;
            Hidemainform.Location = new Point(-100, -100);
            Hidemainform.WindowState = FormWindowState.Minimized;

            #endregion Form属性

            #region 控件描绘

            // Resetting the flag makes a later close go through the MsgFromIni2 check again;
            // removing the handler before adding it keeps one subscription when init runs more
            // than once.
            IsHidemainform_colse = false;
            Hidemainform.FormClosing -= Hidemainform_FormClosing;
            Hidemainform.FormClosing += Hidemainform_FormClosing;
            #endregion 控件描绘

        }
        public void UpDataFwformInit()
        {
            #region 基本属性赋值 Icon,Text,BackColor,ForeColor,

            UpDataFwform.ForeColor = this.ForeColor;
            UpDataFwform.BackColor = this.BackColor;

            #endregion 基本属性赋值 Icon,Text,BackColor,ForeColor,
            #region 控件初始化

            // 設定 Font
            Font font = new Font(frame.CurFont.Name, 15);

            // Scales the 15-point font down by DPI/96; e.g. at 144 DPI the ratio is 1.5, 15 / 1.5
            // = 10, so a 10-point font is used (fractions are truncated by the int cast).
            if (dd_DPI > 96)
            {
                float dr = dd_DPI / (float)96;
                float fs = font.Size / dr;
                int d = (int)fs;
                font = new Font(frame.CurFont.Name, d);
            }
            UpDataFwform.Font = font;
            // Only direct children are restyled; controls nested inside them keep their own font
            // and colours.
            foreach (var ctl in UpDataFwform.Controls)
            {
                ((Control)ctl).Font = font;
                ((Control)ctl).BackColor = this.BackColor;
                ((Control)ctl).ForeColor = this.ForeColor;
            }

            // 設定 listView1
            UpDataFwform.exListView1.Columns.Add(new test.EXColumnHeader("", 30));

            // Follows a narrow blank 30-pixel first column, which is where the row check boxes
            // enabled below appear.
            UpDataFwform.exListView1.Columns.Add(new test.EXColumnHeader("Name", 300));
            UpDataFwform.exListView1.Columns.Add(new test.EXColumnHeader("IP", 200));
            UpDataFwform.exListView1.Columns.Add(new test.EXColumnHeader("Ver", 200));
            UpDataFwform.exListView1.Columns.Add(new test.EXColumnHeader("SN", 405));
            UpDataFwform.lbWarning.Font = new Font(frame.CurFont.Name, 26);
            UpDataFwform.lbWarning.ForeColor = System.Drawing.Color.Red;
            // Centres lbWarning horizontally and puts it 5 pixels above the form's bottom edge,
            // using the label's size after its 26-point font is set.
            UpDataFwform.lbWarning.Location = new Point(UpDataFwform.Width / 2 - UpDataFwform.lbWarning.Width / 2,
                UpDataFwform.Height - UpDataFwform.lbWarning.Height - 5);
            UpDataFwform.exListView1.CheckBoxes = true;
            UpDataFwform.IsMaxMinBoxMode = 1;
            UpDataFwform.TitleBarHeight = 51;

            UpDataFwform.exListView1.ForeColor = Color.White;

            for (int i = 0; i < UpDataFwform.exListView1.Columns.Count; i++)
            {
                UpDataFwform.exListView1.Columns[i].TextAlign = HorizontalAlignment.Center;
            }
            // The 1-pixel-wide, 30-pixel-high image list carries no real icons; it sets the list
            // rows to 30 pixels high.
            ImageList imageList = new ImageList();
            imageList.ImageSize = new System.Drawing.Size(1, 30);
            UpDataFwform.exListView1.SmallImageList = imageList;

            UpDataFwform.exListView1.MultiSelect = true;

            //按键文字
            UpDataFwform.btSearchIPCam.Text = oLang.oReadLangFromIni("UpDataFwform", "Text_btSearchIPCam");
            UpDataFwform.btUpData.Text = oLang.oReadLangFromIni("UpDataFwform", "Text_btUpData");
            UpDataFwform.btSelectBinFile.Text = oLang.oReadLangFromIni("UpDataFwform", "Text_btSelectBinFile");
            UpDataFwform.btExit.Text = oLang.oReadLangFromIni("UpDataFwform", "Text_btExit");

            mTeacherIPCamToUI();

            // Stays disabled until UpDataFwform_btSelectBinFile_Click gets a file chosen.
            UpDataFwform.btUpData.Enabled = false;

            // Each handler is removed before being added, so repeated init leaves one subscription
            // per button.
            UpDataFwform.btSearchIPCam.Click -= UpDataFwform_btSearchIPCam_Click;
            UpDataFwform.btSearchIPCam.Click += UpDataFwform_btSearchIPCam_Click;

            UpDataFwform.btUpData.Click -= UpDataFwform_btUpData_Click;
            UpDataFwform.btUpData.Click += UpDataFwform_btUpData_Click;

            UpDataFwform.btSelectBinFile.Click -= UpDataFwform_btSelectBinFile_Click;
            UpDataFwform.btSelectBinFile.Click += UpDataFwform_btSelectBinFile_Click;

            UpDataFwform.btExit.Click -= UpDataFwform_btExit_Click;
            UpDataFwform.btExit.Click += UpDataFwform_btExit_Click;
            #endregion 控件初始化
        }



        public void cFTP_UploadProgressChanged(object sender, System.Net.UploadProgressChangedEventArgs e)
        {
            // Bytes are turned into whole kilobytes by integer division before the ratio, then the
            // percentage is divided by 16; e.g. 512 of 1024 KB sent gives 50, then 3.125, shown as
            // 3%.
            Single s = ((Single)(e.BytesSent / 1024) / (Single)(e.TotalBytesToSend / 1024) * 100) / 2 / 2 / 2 / 2;
            UpDataFwform.progressBar1.Value = (int)s;
            UpDataFwform.LbprogressBar1.Text = UpDataFwform.progressBar1.Value.ToString() + "%";
        }

        /// <summary>
        /// Clears the busy flag only once the progress bar has moved above 0; uploads started by
        /// UpDataFile use cFTP_UploadFileCompleted11, which clears it unconditionally.
        /// </summary>
        public void cFTP_UploadFileCompleted(object sender, System.Net.UploadFileCompletedEventArgs e)
        {
           if(UpDataFwform.progressBar1.Value>0)
            IsUpDataIng = false;
        }

        public void cFTP_UploadFileCompleted11(object sender, System.Net.UploadFileCompletedEventArgs e)
        {
            IsUpDataIng = false;
        }
        /// <summary>
        /// Returns the file's MD5 as 32 uppercase hex characters, because BitConverter's dashes are
        /// stripped. A missing file throws ArgumentException, while a failure while reading returns
        /// the exception text instead of a hash.
        /// </summary>
        public string md5_hash(string path)
        {
            if (!System.IO.File.Exists(path))
                throw (new ArgumentException(string.Format("<{0}>, 不存在", path)));
            try
            {
                System.IO.FileStream get_file = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                System.Security.Cryptography.MD5CryptoServiceProvider get_md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
                byte[] hash_byte = get_md5.ComputeHash(get_file);

                string resule = System.BitConverter.ToString(hash_byte);
                resule = resule.Replace("-", "");
                return (resule);

            }
            catch (Exception ex)
            {
                return ex.ToString();
            }
        }
        /// <summary>
        /// Appends the local file name to txt_ServerPath with a '/' separator. For example,
        /// "C:\fw\a.bin" with "D:/up" gives "D:/up/a.bin". It then compares the two MD5 strings.
        /// md5_hash throws if either path is not an existing file.
        /// </summary>
        private bool IsCheckMD5(string txt_FileName, string txt_ServerPath)
        {

            string localPath = txt_FileName.Trim();
            string savePath = txt_ServerPath.Trim();
            string filename = localPath.Substring(localPath.LastIndexOf("\\") + 1);

            if (!savePath.EndsWith("/"))
                savePath += "/";
            savePath += filename;


            String localMD5 = md5_hash(localPath);
            String savePathMD5 = md5_hash(savePath);
            if (localMD5 == savePathMD5)
                return (true);
            else
                return (false);
        }
        private void UpDataFwVer(string UpData_IP, string localFile ,int UpDataPort )
        {
            string psw = "root";
            // Only the first teacher camera's type decides the password, whatever IP is being
            // updated.
            if (mTeacherIPCam?.Count > 0 && mTeacherIPCam[0].DeviceType == DVS_MACHINE_TYPE.IMX678)
            {
                psw = "12345678";
            }

            cFTP = new clsFTP(new Uri("ftp://" + UpData_IP + ":"+ UpDataPort.ToString()), "root", 
                psw);

            cFTP.UploadProgressChanged += new clsFTP.De_UploadProgressChanged(cFTP_UploadProgressChanged);
            cFTP.UploadFileCompleted += new clsFTP.De_UploadFileCompleted(cFTP_UploadFileCompleted);
            cFTP.UploadFileAsync(localFile, true);
        }
        /// <summary>
        /// Uses the same connection rule as UpDataFwVer but reports no progress; completion clears
        /// IsUpDataIng through cFTP_UploadFileCompleted11.
        /// </summary>
        private void UpDataFile(string UpData_IP, string localFile, int UpDataPort)
        {
            string psw = "root";
            if (mTeacherIPCam?.Count > 0 && mTeacherIPCam[0].DeviceType == DVS_MACHINE_TYPE.IMX678)
            {
                psw = "12345678";
            }
            cFTP = new clsFTP(new Uri("ftp://" + UpData_IP + ":" + UpDataPort), "root", psw);

            cFTP.UploadFileCompleted += new clsFTP.De_UploadFileCompleted(cFTP_UploadFileCompleted11);
            cFTP.UploadFileAsync(localFile, true);
        }
        //CGI MES
        private string StringToNetwork_cgi_GetWorkMode(string str)
        {
            // Appends the value of every line starting with "Pan=", with no separator, so a reply
            // with Pan=3 and Pan=4 yields "34". Only the text between the first and second '=' is
            // kept.
            System.Text.StringBuilder result = new System.Text.StringBuilder(MAX_PATH);

            string[] split = str.Split('\n');
            try
            {
                for (int i = 0; i < split.Length; i++)
                {
                    if (split[i].StartsWith("Pan="))
                    {
                        string[] split1 = split[i].Replace("\r", "").Split('=');
                        if (split1.Length < 2)
                            continue;

                        result.Append(split1[1]);
                    }
                }
            }
            catch
            {
            }
            return result.ToString();
        }

        /// <summary>
        /// Reads the two characters after 'P' in the second '_'-separated part of the file name.
        /// For FW_P05_x.bin that is "05", i.e. 5, raised to 6 when a first teacher camera exists
        /// and is not an IMX678. Any other name, such as one whose second part doesn't start with
        /// P, is too short, or has non-digits there, gives an empty string because the exception is
        /// swallowed.
        /// </summary>
        private string StringGetBinPathPan(string binPath)
        {
            string result = string.Empty;
            try
            {
                string str = Path.GetFileName(binPath);
                string[] split = str.Split('_');
                if (split.Length >= 2)
                {
                    if (split[1][0] == 'P')
                    {
                        string pan = split[1].Substring(1, 2);
                        int iPan = int.Parse(pan);
                        if (mTeacherIPCam?.Count > 0 && mTeacherIPCam[0].DeviceType != DVS_MACHINE_TYPE.IMX678)
                        {
                            iPan += 1;
                        }
                        result = iPan.ToString();
                    }
                }
            }
            catch
            {
            }
            return result;
        }


        /// <summary>
        /// Concatenates every Pan= value; lines with nothing after '=' still pass the length check
        /// and add nothing, and a reply without Pan= returns an empty string.
        /// </summary>
        private string StringToNetwork_cgi_GetPan(string str)
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder(MAX_PATH);

            string[] split = str.Split('\n');
            try
            {
                for (int i = 0; i < split.Length; i++)
                {
                    if (split[i].StartsWith("Pan="))
                    {
                        string[] split1 = split[i].Replace("\r", "").Split('=');
                        if (split1.Length < 2)
                            continue;

                        result.Append(split1[1]);
                    }
                }
            }
            catch
            {
            }
            return result.ToString();
        }
        /// <summary>
        /// Same scheme for CamName= lines; a name that itself contains '=' is cut at that '='.
        /// </summary>
        private string StringToNetwork_cgi_GetCamName(string str)
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder(MAX_PATH);

            string[] split = str.Split('\n');
            try
            {
                for (int i = 0; i < split.Length; i++)
                {
                    if (split[i].StartsWith("CamName="))
                    {
                        string[] split1 = split[i].Replace("\r", "").Split('=');
                        if (split1.Length < 2)
                            continue;

                        result.Append(split1[1]);

                    }
                }
            }
            catch
            {
            }
            return result.ToString();
        }


        /// <summary>
        /// Keeps only the last Pan= value, and clears the output first so a reply without Pan=
        /// leaves it empty.
        /// </summary>
        private void StringToNetwork_Iris(string str, ref string sStr_Data1)
        {

            string[] split = str.Split('\n');

            sStr_Data1 = "";

            for (int i = 0; i < split.Length; i++)
            {
                if (split[i].StartsWith("Pan="))
                {
                    string[] split1 = split[i].Replace("\r", "").Split('=');
                    if (split1.Length < 2)
                        continue;

                    sStr_Data1 = split1[1];
                }
            }
        }

        /// <summary>
        /// Fills the outputs from BootProto=, DefaultRouter=, DNSServer1= and SubnetMask= lines,
        /// with the last matching line winning. Three outputs are cleared first, but sBootProto
        /// keeps the caller's value when no BootProto= line appears.
        /// </summary>
        private void StringToNetwork_cgi(string str, ref string sBootProto,
            ref string sDefaultRouter, ref string sSubnetMask, ref string sDNSServer1)
        {

            string[] split = str.Split('\n');

            sDefaultRouter = "";
            sSubnetMask = "";
            sDNSServer1 = "";

            for (int i = 0; i < split.Length; i++)
            {
                if (split[i].StartsWith("BootProto="))
                {
                    string[] split1 = split[i].Replace("\r", "").Split('=');
                    if (split1.Length < 2)
                        continue;

                    sBootProto = split1[1];
                }
                else if (split[i].StartsWith("DefaultRouter="))
                {
                    string[] split1 = split[i].Replace("\r", "").Split('=');
                    if (split1.Length < 2)
                        continue;

                    sDefaultRouter = split1[1];
                }
                else if (split[i].StartsWith("DNSServer1="))
                {
                    string[] split1 = split[i].Replace("\r", "").Split('=');
                    if (split1.Length < 2)
                        continue;

                    sDNSServer1 = split1[1];
                }
                else if (split[i].StartsWith("SubnetMask="))
                {
                    string[] split1 = split[i].Replace("\r", "").Split('=');
                    if (split1.Length < 2)
                        continue;

                    sSubnetMask = split1[1];
                }
            }
        }


        /// <summary>
        /// For each wifiInfo entry, takes the text before the first comma of Camera1–Camera9 as a
        /// device name. Every non-empty name that matches no szDeviceName in mIPCamApc is passed to
        /// AddDevices as an HH5201 entry with empty IP, zero port and user name equal to the device
        /// name.
        /// </summary>
        private void AddwifiInfoIPCamNOonline()
        {
            string[,] datawifiCamera = new string[wifiInfo.Count, 9];

            for (int i = 0; i < wifiInfo.Count; i++)
            {
                string[] st_Camera1 = wifiInfo[i].Camera1.Split(',');
                string[] st_Camera2 = wifiInfo[i].Camera2.Split(',');
                string[] st_Camera3 = wifiInfo[i].Camera3.Split(',');
                string[] st_Camera4 = wifiInfo[i].Camera4.Split(',');
                string[] st_Camera5 = wifiInfo[i].Camera5.Split(',');
                string[] st_Camera6 = wifiInfo[i].Camera6.Split(',');
                string[] st_Camera7 = wifiInfo[i].Camera7.Split(',');
                string[] st_Camera8 = wifiInfo[i].Camera8.Split(',');
                string[] st_Camera9 = wifiInfo[i].Camera9.Split(',');

                datawifiCamera[i, 0] = st_Camera1[0].ToString();
                datawifiCamera[i, 1] = st_Camera2[0].ToString();
                datawifiCamera[i, 2] = st_Camera3[0].ToString();
                datawifiCamera[i, 3] = st_Camera4[0].ToString();
                datawifiCamera[i, 4] = st_Camera5[0].ToString();
                datawifiCamera[i, 5] = st_Camera6[0].ToString();
                datawifiCamera[i, 6] = st_Camera7[0].ToString();
                datawifiCamera[i, 7] = st_Camera8[0].ToString();
                datawifiCamera[i, 8] = st_Camera9[0].ToString();
            }

            for (int i = 0; i < wifiInfo.Count; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    if (datawifiCamera[i, j].ToString() == "" || datawifiCamera[i, j].ToString() == null)
                    {

                    }
                    else
                    {
                        // Set when any mIPCamApc entry already has this name, which skips adding
                        // it.
                        bool boffLine = false;
                        for (int m = 0; m < mIPCamApc.Count; m++)
                        {
                            if (mIPCamApc[m].szDeviceName.ToString() == datawifiCamera[i, j].ToString())
                            {
                                boffLine = true;
                            }
                        }

                        //加入網路列表
                        if (!boffLine)
                        {
                            NodeProperty prop = new NodeProperty();
                            prop.DeviceType = DVS_MACHINE_TYPE.HH5201;
                            prop.bDecodeDevice = false;
                            prop.bChannel = false;
                            prop.szIp = "";
                            prop.port = 0;
                            prop.hOpen = IntPtr.Zero;
                            prop.dwChannelNo = 0;
                            prop.dwPlayWndNo = -1;
                            prop.dwDeviceID = 0;
                            prop.szUserName = "";
                            prop.szUserPsw = "";
                            prop.szDeviceName = datawifiCamera[i, j].ToString();
                            prop.DisplayUserName = prop.szDeviceName;
                            prop.ScreenNo = 0;
                            AddDevices(prop);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Maindformclose函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns>无返回</returns>
        private void Hidemainform_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When IsHidemainform_colse is true, the close goes ahead without the MsgFromIni2
            // check and MainForm is not closed from here.
            if (IsHidemainform_colse) return;

            // A result of 0 or 2 cancels the close, 1 allows it, and any other value leaves
            // e.Cancel as it arrived.
            switch (MsgFromIni2(24))
            {
                case 0:
                case 2: e.Cancel = true; break;
                case 1: break;
            }

            // Closing the hidden window also closes MainForm, with IsSoftAutoClose_ set first so
            // MainForm's own closing can tell where the close came from.
            if (!e.Cancel)
            {
                IsSoftAutoClose_ = true;
                this.Close();
            }
        }


        public void UpDataFwform_btExit_Click(Object sender, EventArgs e)
        {

            try
            {
                // After the field is nulled, UpDataFwformInit needs a new UpDataFwForm assigned
                // before it runs again; exceptions while closing are ignored.
                if (UpDataFwform != null)
                    if (!UpDataFwform.IsDisposed)
                    {
                        UpDataFwform.Close();
                        UpDataFwform = null;
                    }
            }
            catch
            {
            }
        }
        public void UpDataFwform_btSelectBinFile_Click(Object sender, EventArgs e)
        {

            try
            {
                UpDataFwform.openFileDialog1.Filter = "*.bin|*.bin";
                UpDataFwform.openFileDialog1.FileName = "";
                System.Text.StringBuilder pBufferPath = new System.Text.StringBuilder(MAX_PATH);
                // The last used folder is stored under AdsetForm/SelectBinFilePath in the
                // product's ini file below SettingIniFilePath\setting\app.
                pBufferPath.Append(oLang.oReadStringFromIni("AdsetForm", "SelectBinFilePath",
                                                            AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini"));

                // Falls back to the Desktop when nothing is stored or the stored folder no longer
                // exists.
                if (pBufferPath.ToString() != "" && Directory.Exists(pBufferPath.ToString()))
                {
                    UpDataFwform.openFileDialog1.InitialDirectory = pBufferPath.ToString();
                }
                else
                {
                    UpDataFwform.openFileDialog1.InitialDirectory =
                        System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                }

                // Cancelling the dialog leaves the path label, the ini entry and the Update button
                // unchanged.
                if (UpDataFwform.openFileDialog1.ShowDialog() != DialogResult.OK) return;

                UpDataFwform.lbBinPath.Text = UpDataFwform.openFileDialog1.FileName;
                oLang.WritePrivateProfileString("AdsetForm", "SelectBinFilePath", Path.GetDirectoryName(UpDataFwform.openFileDialog1.FileName),
                                              AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                // The chosen path stays in lbBinPath.Text for the upload step; any exception in
                // this handler is swallowed.
                UpDataFwform.btUpData.Enabled = true;

            }
            catch
            {
            }
        }
        #endregion UpData
        #region InController
        private void treeDevices_Refresh(TreeView treeDevices)
        {
            try
            {
                string Text_OnLineCameraList = oLang.oReadLangFromIni("MainForm",
                                                             "Text_OnLineCameraList");
                // The count is the sum of mTeacherIPCam and mIPCamApc entries, whether or not they
                // have an IP.
                lbIPC_Couunt.Text = Text_OnLineCameraList + ":" + (mIPCamApc.Count + mTeacherIPCam.Count).ToString();
                lbIPC_Couunt.Visible = true;
                // Disabled during the rebuild and re-enabled at the end; an exception anywhere is
                // swallowed before the re-enable runs.
                treeDevices.Enabled = false;
                TreeView tree = treeDevices;
                // Eight identical passes each remove the top-level nodes still present, together
                // with their children, before the tree is rebuilt.
                foreach (TreeNode node in tree.Nodes)
                {
                    if (node != null)
                    {
                        node.Nodes.Clear();
                        node.Remove();
                    }
                }

                foreach (TreeNode node in tree.Nodes)
                {
                    if (node != null)
                    {
                        node.Nodes.Clear();
                        node.Remove();
                    }
                }

                foreach (TreeNode node in tree.Nodes)
                {
                    if (node != null)
                    {
                        node.Nodes.Clear();
                        node.Remove();
                    }
                }

                foreach (TreeNode node in tree.Nodes)
                {
                    if (node != null)
                    {
                        node.Nodes.Clear();
                        node.Remove();
                    }
                }


                foreach (TreeNode node in tree.Nodes)
                {
                    if (node != null)
                    {
                        node.Nodes.Clear();
                        node.Remove();
                    }
                }

                foreach (TreeNode node in tree.Nodes)
                {
                    if (node != null)
                    {
                        node.Nodes.Clear();
                        node.Remove();
                    }
                }

                foreach (TreeNode node in tree.Nodes)
                {
                    if (node != null)
                    {
                        node.Nodes.Clear();
                        node.Remove();
                    }
                }

                foreach (TreeNode node in tree.Nodes)
                {
                    if (node != null)
                    {
                        node.Nodes.Clear();
                        node.Remove();
                    }
                }

                // The first root takes btTeacherCamera.Text as its name, and the teacher-camera
                // loop finds it by that name.
                TreeNode root = new TreeNode();
                root.Name = btTeacherCamera.Text;
                root.Text = root.Name;
                tree.Nodes.Add(root);

                // One root per video tab, named by the tab's Text; IP cameras go under the root
                // whose name equals their computed screen name.
                for (var i = 0; i < tabVideoScreen.TabCount; i++)
                {
                    root = new TreeNode();
                    root.Name = tabVideoScreen.Controls[i].Text;
                    root.Text = root.Name;
                    tree.Nodes.Add(root);
                }

                for (int i = 0; i < mTeacherIPCam.Count; i++)
                {
                    // Login supplies the camera user and password for every node; the open handle,
                    // channel and play window start unset.
                    NodeProperty prop = new NodeProperty();
                    prop.DeviceType = mTeacherIPCam[i].DeviceType;
                    prop.bDecodeDevice = mTeacherIPCam[i].bDecodeDevice;
                    prop.bChannel = mTeacherIPCam[i].bChannel;
                    prop.szIp = mTeacherIPCam[i].szIp;
                    prop.port = mTeacherIPCam[i].port;
                    prop.hOpen = IntPtr.Zero;
                    prop.dwChannelNo = 0;
                    prop.dwPlayWndNo = -1;
                    prop.dwDeviceID = mTeacherIPCam[i].dwDeviceID;
                    prop.szUserName = Login("CameraUser");
                    prop.szUserPsw = Login("CameraPassword");
                    prop.szDeviceName = mTeacherIPCam[i].szDeviceName;
                    prop.DisplayUserName = mTeacherIPCam[i].DisplayUserName;
                    prop.ScreenNo = mTeacherIPCam[i].ScreenNo;
                    // tree.Invoke runs the node creation on the tree's UI thread. The lambda uses
                    // the captured prop rather than its x argument, and each loop iteration
                    // declares its own prop, so each node gets its own object.
                    foreach (TreeNode item in tree.Nodes)
                    {
                        if (item.Name == btTeacherCamera.Text)
                        {
                            tree.Invoke(
                                        new Action<NodeProperty>(x =>
                                        {
                                            TreeNode node = new TreeNode();
                                            node.Tag = prop;
                                            // Links the property back to its node, so code holding
                                            // prop can reach its tree entry.
                                            prop.hSelf = node;
                                            if (prop.ScreenNo == 0)
                                            {
                                                node.Text = prop.DisplayUserName + "=" + btTeacherCamera.Text;
                                            }
                                            else
                                            {
                                                node.Text = prop.DisplayUserName + "=" + btTeacherCamera.Text;
                                            }

                                            // Teacher cameras without an IP are drawn gray.
                                            if (prop.szIp == "")
                                                node.ForeColor = Color.Gray;
                                            item.Nodes.Add(node);
                                        }), prop
                                       );
                        }
                    }
                }

                for (int i = 0; i < mIPCamApc.Count; i++)
                {
                    NodeProperty prop = new NodeProperty();
                    prop.DeviceType = mIPCamApc[i].DeviceType;
                    prop.bDecodeDevice = mIPCamApc[i].bDecodeDevice;
                    prop.bChannel = mIPCamApc[i].bChannel;
                    prop.szIp = mIPCamApc[i].szIp;
                    prop.port = mIPCamApc[i].port;
                    prop.hOpen = IntPtr.Zero;
                    prop.dwChannelNo = 0;
                    prop.dwPlayWndNo = -1;
                    prop.dwDeviceID = mIPCamApc[i].dwDeviceID;
                    prop.szUserName = Login("CameraUser");
                    prop.szUserPsw = Login("CameraPassword");
                    prop.szDeviceName = mIPCamApc[i].szDeviceName;
                    prop.DisplayUserName = mIPCamApc[i].DisplayUserName;
                    prop.ScreenNo = mIPCamApc[i].ScreenNo;
                    prop.PhoneName = mIPCamApc[i].PhoneName;
                    foreach (TreeNode item in tree.Nodes)
                    {
                        // Reset to "P1" for each root checked; only the root whose name equals
                        // screenName receives the node.
                        var screenName = "P1";
                        //如果最大邊界是9，代表使用九宮格
                        if (MaxScreenCount == 9)
                        {
                            // With 9 slots per screen, camera index i maps to tab name cvts[i /
                            // 9]: i = 0–8 use cvts[0], i = 10 uses cvts[1]. Indices from 81 upward
                            // keep "P1", and the tab text must hold enough '|'-separated names for
                            // the index used.
                            var cvts = tabVideoScreen.Text.Split('|');

                            if (i <= MaxScreenCount - 1)
                                screenName = cvts[0].ToString();
                            else if (i > MaxScreenCount - 1 && i <= MaxScreenCount * 2 - 1)
                                screenName = cvts[1].ToString();
                            else if (i > MaxScreenCount * 2 - 1 && i <= MaxScreenCount * 3 - 1)
                                screenName = cvts[2].ToString();
                            else if (i > MaxScreenCount * 3 - 1 && i <= MaxScreenCount * 4 - 1)
                                screenName = cvts[3].ToString();
                            else if (i > MaxScreenCount * 4 - 1 && i <= MaxScreenCount * 5 - 1)
                                screenName = cvts[4].ToString();
                            else if (i > MaxScreenCount * 5 - 1 && i <= MaxScreenCount * 6 - 1)
                                screenName = cvts[5].ToString();
                            else if (i > MaxScreenCount * 6 - 1 && i <= MaxScreenCount * 7 - 1)
                                screenName = cvts[6].ToString();
                            else if (i > MaxScreenCount * 7 - 1 && i <= MaxScreenCount * 8 - 1)
                                screenName = cvts[7].ToString();
                            else if (i > MaxScreenCount * 8 - 1 && i <= MaxScreenCount * 9 - 1)
                                screenName = cvts[8].ToString();
                        }
                        else
                        {
                            // With another MaxScreenCount, e.g. 4: i = 0–3 go to P1, 4–7 to P2,
                            // 8–11 to P3, and higher indices stay P1.
                            if (i <= MaxScreenCount - 1)
                                screenName = "P1";
                            else if (i > MaxScreenCount - 1 && i <= MaxScreenCount * 2 - 1)
                                screenName = "P2";
                            else if (i > MaxScreenCount * 2 - 1 && i <= MaxScreenCount * 3 - 1)
                                screenName = "P3";
                        }

                        if (item.Name == screenName)
                        {
                            tree.Invoke(
                                        new Action<NodeProperty>(x =>
                                        {
                                            TreeNode node = new TreeNode();
                                            node.Tag = prop;
                                            prop.hSelf = node;
                                            // ScreenNo 0 shows only the display name. Otherwise, a
                                            // camera "Cam1" on screen 2 with PhoneName "Tab" shows
                                            // "Cam1=S2=Tab", or "Cam1=S2" when PhoneName is empty.
                                            if (prop.ScreenNo == 0)
                                            {
                                                node.Text = prop.DisplayUserName;
                                            }
                                            else
                                            {
                                                if (prop.PhoneName.ToString() != "")
                                                {
                                                    node.Text = prop.DisplayUserName + "=S" + prop.ScreenNo.ToString() + "=" + prop.PhoneName;
                                                    //增加PhoneName
                                                }
                                                else
                                                {
                                                    node.Text = prop.DisplayUserName + "=S" + prop.ScreenNo.ToString();

                                                }
                                            }

                                            // IP cameras without an IP are drawn gray, matching
                                            // the teacher list.
                                            if (prop.szIp == "")
                                                node.ForeColor = Color.Gray;
                                            item.Nodes.Add(node);
                                        }), prop
                                       );
                        }
                    }
                }

                // Expands every root so all cameras are visible after the rebuild.
                foreach (TreeNode item in tree.Nodes)
                {
                    item.ExpandAll();
                }
                treeDevices.Enabled = true;
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }

}
