/*
 * Handlers for toolbar buttons that send short command packets over UDP, save on/off settings to
 * an ini file and open modal dialogs. Most packets have the same shape: four header bytes (0, a
 * command byte, a sub-byte, 0) and an optional encoded payload. They are built in the shared
 * mSendBuf field and sent through mUdp several times in a row, with a short Delay between copies.
 * Each toggle handler confirms through MsgFromIni2, flips a flag in Variables, swaps the button
 * icon, writes the flag to the ini file and then sends it. A background thread resends one packet
 * until it is aborted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Veltetec.oComponent.FormEx;
using System.IO;
using Veltetec.oComponent;
using AppSetZentatoId;
using System.Threading;
using System.Net.Sockets;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using Newtonsoft.Json;
using System.Web;
using SmartRelayDemo;
using Veltetec.oTool;

using Microsoft.Win32;
using ThoughtWorks.QRCode.Codec;
using System.Drawing.Imaging;
using NPOI.HSSF.Util;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using Microsoft.Office.Interop.Excel;
using OpenCvSharp;
using OpenCvSharp.Extensions;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, System.Windows.Forms.IMessageFilter, Veltetec.IMyParentForm
    {
    /// <summary>
    /// Deletes files under directory whose extension equals one of masks and adds each deletion to
    /// deletedFileCount. With searchSubdirectories it recurses depth-first, passing the same ref
    /// counter down, so the caller gets one total for the whole tree. No exception is caught here:
    /// a missing directory, a locked file or a denied access stops the walk, and files deleted
    /// before that stay deleted.
    /// </summary>
    public void DeleteFiles(string directory, string[] masks, bool searchSubdirectories, bool ignoreHidden, ref int deletedFileCount)
    {
        // "*.*" only lists every file. The real filtering is the exact extension comparison below.
        string[] files = Directory.GetFiles(directory, "*.*");
        foreach (string file in files)
        {

            // Hidden files are skipped only when ignoreHidden is true. When it is false, the
            // attribute check is not evaluated at all.
            if (!ignoreHidden || !((File.GetAttributes(file) & FileAttributes.Hidden) == FileAttributes.Hidden))
            {
                foreach (string mask in masks)
                {
                    // Path.GetExtension includes the dot, and == is an ordinal, case-sensitive
                    // comparison, so masks must be written like ".tmp". For example, "a.TMP" does
                    // not match ".tmp", and a mask of "tmp" matches nothing.
                    if (Path.GetExtension(file) == mask)
                    {
                        File.Delete(file);
                        // The inner loop does not break after a delete. If masks holds the same
                        // extension twice, the second pass calls File.Delete on a path that no
                        // longer exists, which does not throw, and the file is counted twice.
                        deletedFileCount += 1;
                    }
                }
            }
        }

        // process subfolders
        if (searchSubdirectories)
        {
            string[] subDirectories = Directory.GetDirectories(directory);
            foreach (string subDirectory in subDirectories)
            {
                // File.GetAttributes also works on a directory path. A hidden subfolder is not
                // entered at all, so its files survive even if they are not hidden themselves.
                if (!ignoreHidden || !((File.GetAttributes(subDirectory) & FileAttributes.Hidden) == FileAttributes.Hidden))
                {
                    // The recursive call passes the same masks and flags, so every level of the
                    // tree uses the same rules.
                    DeleteFiles(subDirectory, masks, searchSubdirectories, ignoreHidden, ref deletedFileCount);
                }
            }
        }
    }

        #region 初始化和视频画面
        #region 视频工具栏

        /// <summary>
        /// Every dialog button in this file follows the same order: assign a new Sdut_HuDongForm to
        /// the shared field, call Str_HuDongFormInit with a mode number (7 here), show the form
        /// modally, then clear the field. ShowDialog blocks until the dialog closes, so the field
        /// is non-null only while that dialog is open.
        /// </summary>
        private void btResetYiTeiJi_Click(object sender, EventArgs e)
        {
            sdut_HuDongform = new Sdut_HuDongForm();
            Str_HuDongFormInit(7);
            sdut_HuDongform.ShowDialog(this);
            sdut_HuDongform = null;
        }
        /// <summary>
        /// 学生远程关机
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btCloseAPPPowerOff_Click(object sender, EventArgs e)
        {
            sdut_HuDongform = new Sdut_HuDongForm();
            Str_HuDongFormInit(4);
            sdut_HuDongform.ShowDialog(this);
            sdut_HuDongform = null;
        }
        /// <summary>
        /// Broadcasts the ASCII text "18860" to UDP port 18860 in 10 rounds. Each round sends 2
        /// datagrams to the address NetAddress("SubnetBroadcast") returns, waits, sends 2 more to
        /// NetAddress("Broadcast"), then pauses one second, for 40 datagrams in total. Repeating
        /// the sends helps listeners that miss single datagrams. IPAddress.Parse throws
        /// FormatException if NetAddress returns text that is not an IP address, and nothing here
        /// catches it.
        /// </summary>
        public void CloseAPPPowerOff()
        {
            for (int i = 0; i < 10; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    //定义一个Socket用于发送数据，采用UDP协议，数据报类型
                    UdpClient uc = new UdpClient();
                    uc.EnableBroadcast = true;
                    uc.Client.SendTimeout = 1000;
                    uc.Client.ReceiveTimeout = 1000;
                    //定义广播地址
                    IPAddress broadcast_1 = IPAddress.Parse(NetAddress("SubnetBroadcast"));
                    //定义网络端点，因为要发送到广播地址，所以采用广播地址及相应的广播端口号18860
                    IPEndPoint ie = new IPEndPoint(broadcast_1, 18860);
                    //定义一个字节数组，用于向指定的IP终端发送数据
                    byte[] buffer = new byte[200];
                    //将字符串转为字节数组
                    buffer = Encoding.ASCII.GetBytes("18860");
                    //调用Send方法向指定的网络端点发送字节数组
                    uc.Send(buffer, buffer.Length, ie);
                    // Short pause between the two copies sent to the same address.
                    Delay(10);
                }

                // Pause before switching from the subnet broadcast address to the second broadcast
                // address.
                Delay(100);

                for (int j = 0; j < 2; j++)
                {
                    //定义一个Socket用于发送数据，采用UDP协议，数据报类型
                    UdpClient uc = new UdpClient();
                    uc.EnableBroadcast = true;
                    uc.Client.SendTimeout = 1000;
                    uc.Client.ReceiveTimeout = 1000;
                    //定义广播地址
                    IPAddress broadcast_1 = IPAddress.Parse(NetAddress("Broadcast"));
                    //定义网络端点，因为要发送到广播地址，所以采用广播地址及相应的广播端口号18860
                    IPEndPoint ie = new IPEndPoint(broadcast_1, 18860);
                    //定义一个字节数组，用于向指定的IP终端发送数据
                    byte[] buffer = new byte[200];
                    //将字符串转为字节数组
                    buffer = Encoding.ASCII.GetBytes("18860");
                    //调用Send方法向指定的网络端点发送字节数组
                    uc.Send(buffer, buffer.Length, ie);
                    Delay(10);
                }

                // One-second gap between rounds, so the whole method takes at least about ten
                // seconds to return.
                DelaySeconds(1);
            }
        }

        /// <summary>
        /// 学生机黑屏
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btBlackScreen_Click(object sender, EventArgs e)
        {
            try
            {
                // While the relay in pushrelays[0] holds a non-zero push handle, black-screen is
                // refused: the message with id 125 is shown and the button is deselected again.
                if (pushrelays[0] != null)
                {
                    SmartRelayDemo.nt_stream_relay_wrapper n_stream = pushrelays[0];
                    if (n_stream.GetPushHandle() != IntPtr.Zero)
                    {
                        MsgFromIni2(125);
                        btBlackScreen.Selected = false;
                        return;
                    }
                }
                // Selected is read as the state the click asks for. If the confirmation returns 0
                // or 2, the button is reverted to the opposite value and nothing is sent. Any
                // other result, including values outside 0–2, falls through and goes ahead.
                if (btBlackScreen.Selected)
                {
                    switch (MsgFromIni2(126))
                    {
                        case 0:
                        case 2:
                            {
                                btBlackScreen.Selected = false;
                                return;
                            }
                        case 1:
                            break;
                    }
                }
                else
                {
                    switch (MsgFromIni2(128))
                    {
                        case 0:
                        case 2:
                            {
                                btBlackScreen.Selected = true;
                                return;
                            }
                        case 1:
                            break;
                    }
                }
                if (btBlackScreen.Selected)
                {
                    //发送三次黑屏指令
                    for (int i = 0; i < 3; i++)
                    {
                        // mSendBuf is a field shared with the other send methods in this file. It
                        // is cleared before each packet, so only the 0,148,1,0 header is sent.
                        mSendBuf.Clear();
                        mSendBuf.AddRange(new byte[] { 0, 148, 1, 0 });
                        mUdp.Send(mSendBuf.ToArray());
                        Delay(10);
                    }
                    // Any running resend thread is aborted before a new one is started, so at most
                    // one BlackScreen_Timer_oThread runs from this field at a time.
                    if (Pull_oThread != null) Pull_oThread.Abort();
                    Pull_oThread = new Thread(BlackScreen_Timer_oThread);
                    Pull_oThread.IsBackground = true;
                    Pull_oThread.Start();
                }
                else
                {
                    // The resend thread is stopped before the 149 packets go out. Otherwise a
                    // later 148 packet from that thread could follow the cancel packets.
                    if (Pull_oThread != null) Pull_oThread.Abort();
                    btBlackScreen.Selected = false;
                    //发送三次取消黑屏指令
                    for (int i = 0; i < 3; i++)
                    {
                        mSendBuf.Clear();
                        mSendBuf.AddRange(new byte[] { 0, 149, 1, 0 });
                        mUdp.Send(mSendBuf.ToArray());
                        Delay(10);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Resends the same 0,148,1,0 packet as the click handler: three copies 10 apart, then a
        /// seven-second wait. A machine that joins or misses a packet still receives the command
        /// within roughly seven seconds.
        /// </summary>
        public void BlackScreen_Timer_oThread()
        {
            // No exit condition. The loop ends only through Thread.Abort or process exit, since
            // IsBackground is set. Packets are built in a list of the loop's own, apart from the
            // one the UI thread fills.
            List<byte> mSendBuf = new List<byte>();
            while (true)
            {
                mSendBuf.Clear();
                //第一个参数 H
                byte h1 = (byte)0;
                mSendBuf.Add(h1);
                //第二个参数 I
                byte h2 = (byte)148;
                mSendBuf.Add(h2);
                //第三个参数 K

                byte h3 = (byte)1;
                mSendBuf.Add(h3);

                byte H4 = (byte)0;
                mSendBuf.Add(H4);

                //由字符串转成字节流
                byte[] buff_ = System.Text.Encoding.UTF8.GetBytes("");
                mSendBuf.AddRange(buff_);

                mUdp.Send(mSendBuf.ToArray());
                Delay(10);
                mSendBuf.Clear();
                //第一个参数 H
                h1 = (byte)0;
                mSendBuf.Add(h1);
                //第二个参数 I
                h2 = (byte)148;
                mSendBuf.Add(h2);
                //第三个参数 K

                h3 = (byte)1;
                mSendBuf.Add(h3);

                H4 = (byte)0;
                mSendBuf.Add(H4);

                //由字符串转成字节流
                buff_ = System.Text.Encoding.UTF8.GetBytes("");
                mSendBuf.AddRange(buff_);

                mUdp.Send(mSendBuf.ToArray());
                Delay(10);
                mSendBuf.Clear();
                //第一个参数 H
                h1 = (byte)0;
                mSendBuf.Add(h1);
                //第二个参数 I
                h2 = (byte)148;
                mSendBuf.Add(h2);
                //第三个参数 K

                h3 = (byte)1;
                mSendBuf.Add(h3);

                H4 = (byte)0;
                mSendBuf.Add(H4);

                //由字符串转成字节流
                buff_ = System.Text.Encoding.UTF8.GetBytes("");
                mSendBuf.AddRange(buff_);

                mUdp.Send(mSendBuf.ToArray());
                Delay(10);
                // This long wait sets the resend period. Shortening it raises the traffic every
                // affected machine receives.
                DelaySeconds(7);
            }
        }

        #region 教学录制
        /// <summary>
        /// 刷新状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btSdut_Camera_SnapShot_Click(object sender, EventArgs e)
        {
            // Same dialog order as above, with mode 0.
            sdut_HuDongform = new Sdut_HuDongForm();
            Str_HuDongFormInit(0);
            sdut_HuDongform.ShowDialog(this);
            sdut_HuDongform = null;


        }
        /// <summary>
        /// 调定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btTo_Sdut_DiaoDin_Click(object sender, EventArgs e)
        {
            // Looks up the record for the row selected in cf.dataGV and writes it to
            // biaodingfile.txt. The mode-1 dialog opens only if that file exists afterwards. Any
            // exception, such as a failed parse or a record with fewer than nine fields, is
            // swallowed and nothing opens.
            try
            {
                // Without a selected row, the message with id 26 is shown and nothing else
                // happens.
                if (cf.dataGV.SelectedItems.Count <= 0)
                {
                    MsgFromIni2(26);
                    return;
                }
                S_DiaoDinFile = Variables.SettingIniFilePath + "\\biaodingfile.txt";
                // The old file is removed first, so the File.Exists check below shows whether this
                // call wrote a new one. File.Delete does not throw when the file is missing.
                File.Delete(S_DiaoDinFile);
                
                // The expected text is lines split by '\n'. The first line holds two
                // comma-separated values, and each later line is one comma-separated record.
                strDemarcate = wnds.KoWindows[0].KoGetDemarcate();
                if (strDemarcate != "")
                {
                    string[] Demarcates1 = strDemarcate.Split('\n');
                    string[] d_inits = Demarcates1[0].Split(',');
                    // The first line is parsed even though only records are used afterwards. If it
                    // does not parse, the exception ends the whole handler.
                    int IsDemarcate = int.Parse(d_inits[0]);
                    float dRange = StringToFloat(d_inits[1]);
                    // The loop starts at 1 to skip the first line and stops before the last
                    // element, which is the empty piece after a trailing newline. Without a
                    // trailing newline, the last real record is never checked.
                    for (int i = 1; i < Demarcates1.Length - 1; i++)
                    {
                        string[] Demarcates = Demarcates1[i].Split(',');
                        string m_Name = Demarcates[0];
                        string m_Num = i.ToString();
                        string m_MaterielCode = Demarcates[1];
                        string m_Length = StringToFloat(Demarcates[2]).ToString();
                        string m_InspectDate = Demarcates[3];
                        string m_InspectCycle = Demarcates[4];
                        // Field 4 is a unit code: 0→μm, 1→mm, 2→cm, 3→inch. Any other integer
                        // leaves the raw text unchanged, and text that is not an integer throws.
                        switch (int.Parse(Demarcates[4]))
                        {
                            case 0: m_InspectCycle = "μm"; break;
                            case 1: m_InspectCycle = "mm"; break;
                            case 2: m_InspectCycle = "cm"; break;
                            case 3: m_InspectCycle = "inch"; break;
                            default: break;

                        }
                        string m_Manufactor = Demarcates[5];
                        string m_Administrator = Demarcates[8];

                        string m_CalibrationPath = Demarcates[6];
                        string m_CalibrationFilePath = Demarcates[7];
                        // The record's first field must equal the selected row's text exactly.
                        // Only the first match is written, because of the break below.
                        if (m_Name == cf.dataGV.SelectedItems[0].Text)
                        {
                            // The fields are written reordered and joined with '#'. For example,
                            // the record "G1,M01,12.5,d,1,F,p,f,x" becomes
                            // "G1#F#12.5#M01#mm#d#p#f". Field 8 is read but not written.
                            Wirte_S_DiaoDinFile(m_Name + "#" + m_Manufactor + "#" + m_Length + "#" + m_MaterielCode + "#" + m_InspectCycle + "#" + m_InspectDate + "#" + m_CalibrationPath + "#" + m_CalibrationFilePath);
                            break;
                        }
                    }
                }
                // Nothing is written when there is no match or when strDemarcate is empty, and in
                // that case the dialog is silently skipped.
                if (!File.Exists(S_DiaoDinFile))
                {
                    return;
                }
                // Str_HuDongFormInit(1) runs only after the file has been written.
                sdut_HuDongform = new Sdut_HuDongForm();
                Str_HuDongFormInit(1);
                sdut_HuDongform.ShowDialog(this);
                sdut_HuDongform = null;
            }
            catch (Exception e1)
            {
            }
        }

        /// <summary>
        /// 清除教室学生语音主机账户
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btClearAPPUser_Click(object sender, EventArgs e)
        {
            // Same dialog order as above, with mode 2.
            sdut_HuDongform = new Sdut_HuDongForm();
            Str_HuDongFormInit(2);
            sdut_HuDongform.ShowDialog(this);
            sdut_HuDongform = null;

        }
        /// <summary>
        /// 学生机远程重启
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btAPPRest_Click(object sender, EventArgs e)
        {
            // Same dialog order as above, with mode 3.
            sdut_HuDongform = new Sdut_HuDongForm();
            Str_HuDongFormInit(3);
            sdut_HuDongform.ShowDialog(this);
            sdut_HuDongform = null;
        }
        /// <summary>
        /// 允许学生机，一体机上网
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btAppIntel_Click(object sender, EventArgs e)
        {
            // The confirmation message depends on the current flag: 115 while the flag is on, 114
            // while it is off. Only 0 or 2 cancels; any other return value goes ahead.
            if (AppSetZentatoId.Variables.IsStudit_Internet)
            {
                switch (MsgFromIni2(115))
                {
                    case 0:
                    case 2:
                        {
                            return;
                        }
                    case 1:
                        break;
                }
            }
            else
            {
                switch (MsgFromIni2(114))
                {
                    case 0:
                    case 2:
                        {
                            return;
                        }
                    case 1:
                        break;
                }
            }
            // The flag is flipped only after confirmation. The icon, the ini file and the packet
            // below all use the new value.
            AppSetZentatoId.Variables.IsStudit_Internet = !AppSetZentatoId.Variables.IsStudit_Internet;
            string icoPathStr = "";
            if (AppSetZentatoId.Variables.IsStudit_Internet)
            {
                // Icon set 2 is used when the flag becomes true and set 3 when it becomes false.
                // The file name is the same for both.
                icoPathStr = SetIcoPath(2);
                btAppIntel.ImageDefault = Rs.GetEmbeddedResourceImage(icoPathStr + "允许安卓智能终端上网.png");
            }
            else
            {
                icoPathStr = SetIcoPath(3);
                btAppIntel.ImageDefault = Rs.GetEmbeddedResourceImage(icoPathStr + "允许安卓智能终端上网.png");
            }
            btAppIntel.Refresh();
            // The flag is stored as "True" or "False" in section AdsetForm of
            // <SettingIniFilePath>\setting\app\<frame_AppProductName>.ini, so the setting persists
            // across restarts.
            Veltetec.oLang.WritePrivateProfileString("AdsetForm", "IsStudit_Internet", AppSetZentatoId.Variables.IsStudit_Internet.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            SendAPPInternetStat(AppSetZentatoId.Variables.IsStudit_Internet);
        }

        /// <summary>
        /// Sends [0,130,stat,0] five times with Delay(10) between copies, where stat is 48 for true
        /// and 49 for false. The packet carries only the flag and no other data.
        /// </summary>
        private void SendAPPInternetStat(bool IsStudit_Internet_)
        {
            byte stat_ = (byte)48;
            if (IsStudit_Internet_)
                stat_ = (byte)48; else stat_ = (byte)49;
            // mSendBuf is shared with the other senders. Calling this while another send is
            // building its packet would mix the bytes of the two packets.
            mSendBuf.Clear();
            //第一个参数 H
            byte h1 = (byte)0;
            mSendBuf.Add(h1);
            //第二个参数 I
            byte h2 = (byte)130;
            mSendBuf.Add(h2);
            byte h22 = stat_;
            mSendBuf.Add(h22);


            //第四个参数 K

            byte h3 = (byte)0;
            mSendBuf.Add(h3);

            //由字符串转成字节流
            byte[] buff_ = System.Text.Encoding.Default.GetBytes("");
            mSendBuf.AddRange(buff_);
            mUdp.Send(mSendBuf.ToArray());
            Delay(10);
            mSendBuf.Clear();
            //第一个参数 H
            h1 = (byte)0;
            mSendBuf.Add(h1);
            //第二个参数 I
            h2 = (byte)130;
            mSendBuf.Add(h2);
            h22 = stat_;
            mSendBuf.Add(h22);


            //第四个参数 K

            h3 = (byte)0;
            mSendBuf.Add(h3);

            //由字符串转成字节流
            buff_ = System.Text.Encoding.Default.GetBytes("");
            mSendBuf.AddRange(buff_);
            mUdp.Send(mSendBuf.ToArray());
            Delay(10);
            mSendBuf.Clear();
            //第一个参数 H
            h1 = (byte)0;
            mSendBuf.Add(h1);
            //第二个参数 I
            h2 = (byte)130;
            mSendBuf.Add(h2);
            h22 = stat_;
            mSendBuf.Add(h22);


            //第四个参数 K

            h3 = (byte)0;
            mSendBuf.Add(h3);

            //由字符串转成字节流
            buff_ = System.Text.Encoding.Default.GetBytes("");
            mSendBuf.AddRange(buff_);
            mUdp.Send(mSendBuf.ToArray());
            Delay(10);
            mSendBuf.Clear();
            //第一个参数 H
            h1 = (byte)0;
            mSendBuf.Add(h1);
            //第二个参数 I
            h2 = (byte)130;
            mSendBuf.Add(h2);
            h22 = stat_;
            mSendBuf.Add(h22);


            //第四个参数 K

            h3 = (byte)0;
            mSendBuf.Add(h3);

            //由字符串转成字节流
            buff_ = System.Text.Encoding.Default.GetBytes("");
            mSendBuf.AddRange(buff_);
            mUdp.Send(mSendBuf.ToArray());
            Delay(10);
            mSendBuf.Clear();
            //第一个参数 H
            h1 = (byte)0;
            mSendBuf.Add(h1);
            //第二个参数 I
            h2 = (byte)130;
            mSendBuf.Add(h2);
            h22 = stat_;
            mSendBuf.Add(h22);


            //第四个参数 K

            h3 = (byte)0;
            mSendBuf.Add(h3);

            //由字符串转成字节流
            buff_ = System.Text.Encoding.Default.GetBytes("");
            mSendBuf.AddRange(buff_);
            mUdp.Send(mSendBuf.ToArray());
            Delay(10);
        }

        /// <summary>
        /// Keeps only paths whose extension, taken from the last '.', appears as a whole entry in
        /// the comma list ex. For example, ex=".apk,.txt" becomes ",.apk,.txt,". For "a.apk",
        /// removing ",.apk," changes that string, so the path is kept; for "b.doc" nothing changes,
        /// so it is dropped. A path with no '.' makes Substring(-1) throw
        /// ArgumentOutOfRangeException. The comparison is case-sensitive.
        /// </summary>
        private String[] CheckFileEx1(String[] paths, String ex)
        {
            return paths.ToList()
                .Where(n => ("," + ex + ",")
                    .Replace("," + n.Substring(n.LastIndexOf('.')) + ",", "") != "," + ex + ",")
                .ToArray();
        }

        /// <summary>
        /// Sends [0,130,80,0] followed by UpdataPath, five times with Delay(100) between copies.
        /// The text is encoded with Encoding.Default, the system ANSI code page on .NET Framework,
        /// so non-ASCII names reach receivers in that encoding.
        /// </summary>
        private void SendAPPsoftUpStat(string UpdataPath)
        {
            byte stat_ = (byte)80;
            mSendBuf.Clear();
            //第一个参数 H
            byte h1 = (byte)0;
            mSendBuf.Add(h1);
            //第二个参数 I
            byte h2 = (byte)130;
            mSendBuf.Add(h2);
            byte h22 = stat_;
            mSendBuf.Add(h22);


            //第四个参数 K

            byte h3 = (byte)0;
            mSendBuf.Add(h3);

            //由字符串转成字节流
            byte[] buff_ = System.Text.Encoding.Default.GetBytes(UpdataPath);
            // The payload follows the four header bytes directly, with no length prefix, so its
            // length is the packet length minus four.
            mSendBuf.AddRange(buff_);
            mUdp.Send(mSendBuf.ToArray());
            Delay(100);
            mSendBuf.Clear();
            //第一个参数 H
            h1 = (byte)0;
            mSendBuf.Add(h1);
            //第二个参数 I
            h2 = (byte)130;
            mSendBuf.Add(h2);
            h22 = stat_;
            mSendBuf.Add(h22);


            //第四个参数 K

            h3 = (byte)0;
            mSendBuf.Add(h3);

            //由字符串转成字节流
            buff_ = System.Text.Encoding.Default.GetBytes(UpdataPath);
            mSendBuf.AddRange(buff_);
            mUdp.Send(mSendBuf.ToArray());
            Delay(100);
            mSendBuf.Clear();
            //第一个参数 H
            h1 = (byte)0;
            mSendBuf.Add(h1);
            //第二个参数 I
            h2 = (byte)130;
            mSendBuf.Add(h2);
            h22 = stat_;
            mSendBuf.Add(h22);


            //第四个参数 K

            h3 = (byte)0;
            mSendBuf.Add(h3);

            //由字符串转成字节流
            buff_ = System.Text.Encoding.Default.GetBytes(UpdataPath);
            mSendBuf.AddRange(buff_);
            mUdp.Send(mSendBuf.ToArray());
            Delay(100);
            mSendBuf.Clear();
            //第一个参数 H
            h1 = (byte)0;
            mSendBuf.Add(h1);
            //第二个参数 I
            h2 = (byte)130;
            mSendBuf.Add(h2);
            h22 = stat_;
            mSendBuf.Add(h22);


            //第四个参数 K

            h3 = (byte)0;
            mSendBuf.Add(h3);

            //由字符串转成字节流
            buff_ = System.Text.Encoding.Default.GetBytes(UpdataPath);
            mSendBuf.AddRange(buff_);
            mUdp.Send(mSendBuf.ToArray());
            Delay(100);
            mSendBuf.Clear();
            //第一个参数 H
            h1 = (byte)0;
            mSendBuf.Add(h1);
            //第二个参数 I
            h2 = (byte)130;
            mSendBuf.Add(h2);
            h22 = stat_;
            mSendBuf.Add(h22);


            //第四个参数 K

            h3 = (byte)0;
            mSendBuf.Add(h3);

            //由字符串转成字节流
            buff_ = System.Text.Encoding.Default.GetBytes(UpdataPath);
            mSendBuf.AddRange(buff_);
            mUdp.Send(mSendBuf.ToArray());
            Delay(100);
        }

        private void apkDecoder_InfoParsed(ApkDecoder apkDecoder)
        {

        }
        private void apkDecoder_AaptNotFound()
        {

        }
        private void ShowAaptNotFoundInfo()
        {

        }

        private void SafeInfoParsed(ApkDecoder apkDecoder)
        {

        }

        /// <summary>
        /// Stages each chosen .apk under Variables.ftp_Path under a random name and announces it
        /// with SendAPPsoftUpStat. If a push is active, the handler asks first. Any exception is
        /// swallowed, so a failed copy or APK parse ends the handler without a message.
        /// </summary>
        private void btAPPsoftUp_Click(object sender, EventArgs e)
        {
            try
            {
                if (pushrelays[0] != null)
                {
                    SmartRelayDemo.nt_stream_relay_wrapper n_stream = pushrelays[0];
                    if (n_stream.GetPushHandle() != IntPtr.Zero)
                    {
                        // A non-zero push handle means a push is running. Result 0 or 2 restores
                        // the buttons and returns; result 1 re-enables them, calls btPush_Click
                        // and then continues to file selection.
                        switch (MsgFromIni2(99))
                        {
                            case 0:
                            case 2:
                                {
                                    btTeacherCamera.Enabled = tabVideoScreen.Enabled = btCamera.Enabled = btPush.Enabled = btPull.Enabled = true;
                                    if (btCamera.Selected)
                                    {
                                        btCamera.Selected = true; btCamera.Enabled = true;
                                    }
                                    if (btPull.Selected)
                                    {
                                        btPull.Selected = true; btPull.Enabled = true;
                                    }
                                    if (btPush.Selected)
                                    {
                                        btPush.Selected = true; btPush.Enabled = true;
                                    }
                                    if (btTeacherCamera.Selected)
                                    {
                                        btTeacherCamera.Selected = true; btTeacherCamera.Enabled = true;
                                    }
                                    // In Cammera status, btPull gets its four state images again,
                                    // using icon sets 3, 0, 2 and 1 for default, hover, selected
                                    // and disabled.
                                    if (mTeacherStatus == TeacherStatus.Cammera)
                                    {
                                        btCamera.Selected = true;
                                        string tempString_ = SetIcoPath(3);
                                        this.btPull.ImageDefault = Rs.GetEmbeddedResourceImage(tempString_ + "监控移动终端.png");
                                        tempString_ = SetIcoPath(0);
                                        this.btPull.ImageOver = Rs.GetEmbeddedResourceImage(tempString_ + "监控移动终端.png");
                                        tempString_ = SetIcoPath(2);
                                        this.btPull.ImageSelect = Rs.GetEmbeddedResourceImage(tempString_ + "监控移动终端.png");
                                        tempString_ = SetIcoPath(1);
                                        this.btPull.ImageDisable = Rs.GetEmbeddedResourceImage(tempString_ + "监控移动终端.png");
                                        this.btPull.Refresh();
                                    }
                                    return;
                                }
                            case 1:
                                {
                                    btTeacherCamera.Enabled = tabVideoScreen.Enabled = btCamera.Enabled = btPush.Enabled = btPull.Enabled = true;
                                    if (btCamera.Selected)
                                    {
                                        btCamera.Selected = true; btCamera.Enabled = true;
                                    }
                                    if (btPull.Selected)
                                    {
                                        btPull.Selected = true; btPull.Enabled = true;
                                    }
                                    if (btPush.Selected)
                                    {
                                        btPush.Selected = true; btPush.Enabled = true;
                                    }
                                    if (btTeacherCamera.Selected)
                                    {
                                        btTeacherCamera.Selected = true; btTeacherCamera.Enabled = true;
                                    }
                                    // btPush_Click is called directly with a null EventArgs, so
                                    // that handler must not depend on e.
                                    btPush_Click(btPush, null);
                                    this.btPush.Refresh();
                                    break;
                                }
                        }
                    }
                }

                // The filter limits the choice to .apk files, and the dialog starts on the
                // desktop. Cancelling returns before anything is copied or sent.
                openFileDialog1.Filter = "*.apk|*.apk";
                openFileDialog1.FileName = "";
                openFileDialog1.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
                if (openFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                // Clears SaveDownLoadListform before the new batch of files is staged.
                SaveDownLoadListform.Clear();
                for (int i = 0; i < openFileDialog1.SafeFileNames.Length; i++)
                {
                    // The directory comes from FileName, the first selected file. All selections
                    // from one dialog share a folder, so joining it with each SafeFileNames entry
                    // gives the full path.
                    string Now_path = System.IO.Path.GetDirectoryName(openFileDialog1.FileName);
                    Random rd_1;
                    // A new Random is built from GetRandomSeed for each file. The Sleep calls
                    // space out the two draws.
                    rd_1 = new Random(GetRandomSeed());
                    int int_Rd1;
                    int int_Rd2;
                    Thread.Sleep(100);
                    int_Rd1 = rd_1.Next(5, 200);
                    Thread.Sleep(100);
                    int_Rd2 = rd_1.Next(0, 200);
                    string extension_ = System.IO.Path.GetExtension(openFileDialog1.FileName);
                    // The name is "SendFile", then the first draw (5–199), then the second draw
                    // (0–199), then the extension. For example, 17 and 3 give SendFile173.apk, and
                    // so do 1 and 73, so two files can get the same name.
                    DownLoadFilePath = Variables.ftp_Path + "\\SendFile" + int_Rd1.ToString() + int_Rd2.ToString() + extension_;

                    // The extension always comes from the first selected file. An existing file
                    // with the target name is deleted and replaced after a 200 ms Delay.
                    if (!File.Exists(DownLoadFilePath.Trim()))
                        File.Copy(Now_path + "\\" + openFileDialog1.SafeFileNames[i].ToString(), DownLoadFilePath);
                    else
                    {
                        File.Delete(DownLoadFilePath);
                        Delay(200);
                        File.Copy(Now_path + "\\" + openFileDialog1.SafeFileNames[i].ToString(), DownLoadFilePath);
                    }


                    // The copy is checked before it is decoded, so a failed copy sends no
                    // announcement.
                    if (File.Exists(DownLoadFilePath.Trim()))
                    {
                        ApkDecoder apkDecoder = new ApkDecoder(DownLoadFilePath);
                        DelaySeconds(1);
                        // The payload is "<name>#<copy path>#<version code>#<package
                        // name>#<size>", split on '#'. Because '#' is the separator, a file name
                        // containing '#' adds an extra field.
                        SendAPPsoftUpStat(openFileDialog1.SafeFileNames[i].ToString() + "#" + DownLoadFilePath + "#" + apkDecoder.AppVersionCode + "#" + apkDecoder.PkgName + "#" + apkDecoder.ApkSize);
                        DownLoadListform = new DownLoadListForm();
                        DownLoadListFromInit();
                        // Show is modeless, so the loop continues while the list is open. Each
                        // iteration replaces the DownLoadListform field with a new form.
                        DownLoadListform.Show(this);

                    }


                }
            }
            catch (Exception e11)
            {

            }
            
        }

        /// <summary>
        /// 允许学生控制一体机访问系统
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btAPPOtherSoftSetup_Click(object sender, EventArgs e)
        {
            // Same confirm, flip, icon, ini and send sequence as btAppIntel_Click, using messages
            // 117 and 116 and the key IsStudit_APPOtherSoftSetup.
            if (AppSetZentatoId.Variables.IsStudit_APPOtherSoftSetup)
            {
                switch (MsgFromIni2(117))
                {
                    case 0:
                    case 2:
                        {
                            return;
                        }
                    case 1:
                        break;
                }
            }
            else
            {
                switch (MsgFromIni2(116))
                {
                    case 0:
                    case 2:
                        {
                            return;
                        }
                    case 1:
                        break;
                }
            }
            AppSetZentatoId.Variables.IsStudit_APPOtherSoftSetup = !AppSetZentatoId.Variables.IsStudit_APPOtherSoftSetup;
            string icoPathStr = "";
            if (AppSetZentatoId.Variables.IsStudit_APPOtherSoftSetup)
            {
                icoPathStr = SetIcoPath(2);
                btAPPOtherSoftSetup.ImageDefault = Rs.GetEmbeddedResourceImage(icoPathStr + "允许一体机访问系统.png");
            }
            else
            {
                icoPathStr = SetIcoPath(3);
                btAPPOtherSoftSetup.ImageDefault = Rs.GetEmbeddedResourceImage(icoPathStr + "允许一体机访问系统.png");
            }
            btAPPOtherSoftSetup.Refresh();
            Veltetec.oLang.WritePrivateProfileString("AdsetForm", "IsStudit_APPOtherSoftSetup", AppSetZentatoId.Variables.IsStudit_APPOtherSoftSetup.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            SendAPPOtherSoftSetupStat(AppSetZentatoId.Variables.IsStudit_APPOtherSoftSetup);
        }
        /// <summary>
        /// Same five-copy [0,130,stat,0] send as SendAPPInternetStat, but stat is 64 for true and
        /// 65 for false, so receivers can tell the two settings apart by that byte.
        /// </summary>
        private void SendAPPOtherSoftSetupStat(bool IsStudit_APPOtherSoftSetup_)
        {
            byte stat_ = (byte)64;
            if (IsStudit_APPOtherSoftSetup_)
                stat_ = (byte)64; else stat_ = (byte)65;
            mSendBuf.Clear();
            //第一个参数 H
            byte h1 = (byte)0;
            mSendBuf.Add(h1);
            //第二个参数 I
            byte h2 = (byte)130;
            mSendBuf.Add(h2);
            byte h22 = stat_;
            mSendBuf.Add(h22);


            //第四个参数 K

            byte h3 = (byte)0;
            mSendBuf.Add(h3);

            //由字符串转成字节流
            byte[] buff_ = System.Text.Encoding.Default.GetBytes("");
            mSendBuf.AddRange(buff_);
            mUdp.Send(mSendBuf.ToArray());
            Delay(10);
            mSendBuf.Clear();
            //第一个参数 H
            h1 = (byte)0;
            mSendBuf.Add(h1);
            //第二个参数 I
            h2 = (byte)130;
            mSendBuf.Add(h2);
            h22 = stat_;
            mSendBuf.Add(h22);


            //第四个参数 K

            h3 = (byte)0;
            mSendBuf.Add(h3);

            //由字符串转成字节流
            buff_ = System.Text.Encoding.Default.GetBytes("");
            mSendBuf.AddRange(buff_);
            mUdp.Send(mSendBuf.ToArray());
            Delay(10);
            mSendBuf.Clear();
            //第一个参数 H
            h1 = (byte)0;
            mSendBuf.Add(h1);
            //第二个参数 I
            h2 = (byte)130;
            mSendBuf.Add(h2);
            h22 = stat_;
            mSendBuf.Add(h22);


            //第四个参数 K

            h3 = (byte)0;
            mSendBuf.Add(h3);

            //由字符串转成字节流
            buff_ = System.Text.Encoding.Default.GetBytes("");
            mSendBuf.AddRange(buff_);
            mUdp.Send(mSendBuf.ToArray());
            Delay(10);
            mSendBuf.Clear();
            //第一个参数 H
            h1 = (byte)0;
            mSendBuf.Add(h1);
            //第二个参数 I
            h2 = (byte)130;
            mSendBuf.Add(h2);
            h22 = stat_;
            mSendBuf.Add(h22);


            //第四个参数 K

            h3 = (byte)0;
            mSendBuf.Add(h3);

            //由字符串转成字节流
            buff_ = System.Text.Encoding.Default.GetBytes("");
            mSendBuf.AddRange(buff_);
            mUdp.Send(mSendBuf.ToArray());
            Delay(10);
            mSendBuf.Clear();
            //第一个参数 H
            h1 = (byte)0;
            mSendBuf.Add(h1);
            //第二个参数 I
            h2 = (byte)130;
            mSendBuf.Add(h2);
            h22 = stat_;
            mSendBuf.Add(h22);


            //第四个参数 K

            h3 = (byte)0;
            mSendBuf.Add(h3);

            //由字符串转成字节流
            buff_ = System.Text.Encoding.Default.GetBytes("");
            mSendBuf.AddRange(buff_);
            mUdp.Send(mSendBuf.ToArray());
            Delay(10);
        }

        /// <summary>
        /// 允许学生在线提问
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btShowAskList_Click(object sender, EventArgs e)
        {
            // While cf exists and is not disposed, the handler only restores it from minimized and
            // returns. The ask list opens only when cf is null or disposed.
            if (cf != null)
                if (!cf.IsDisposed)
                {
                    if (cf.WindowStage == WindowStage.min)
                        cf.WindowStage = WindowStage.normal;
                    else
                    {

                    }
                    return;
                }

            StringBuilder stringBuilder1 = new StringBuilder();
            stringBuilder1.Length = 0;
            // Builds a per-day file name: <SettingIniFilePath>\setting\app\AskList\ followed by
            // eight digits for year, month and day and "_AskList.ini". Questions from different
            // days therefore go to different files.
            stringBuilder1.Append(Variables.SettingIniFilePath + "\\setting\\app\\AskList\\" + DateTime.Now.ToString("yyyyMMdd") + "_AskList.ini");


            // If an earlier StudentAskform is still open, no second one is created.
            if (StudentAskform != null)
                if (!StudentAskform.IsDisposed) return;

            StudentAskform = new StudentAskForm();
            StudentAskForm_Init(stringBuilder1.ToString());
            // The form is initialised with the daily path before it is shown. The field is cleared
            // after the modal dialog closes.
            StudentAskform.ShowDialog(this);
            StudentAskform = null;

        }


        #endregion

        /// <summary>
        /// 所有摄像头恢复到默认参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btAllCameraSetDefParm_Click(object sender, EventArgs e)
        {
            // Message 105 asks for confirmation; only 0 or 2 cancels. Defaults are then applied
            // only when a camera is selected, so with no selected camera, confirming does nothing.
            switch (MsgFromIni2(105))
            {
                case 0:
                case 2:
                    {
                        return;
                    }
                case 1:
                    break;
            }           
            if (selectedCam != null)
            {
                videoParam_btDefaultVideoParma_void();
            }
        }

        #endregion
        #endregion
    }
}
