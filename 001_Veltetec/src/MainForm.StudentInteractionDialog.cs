/*
 * Builds, fills and drives a checkbox-list dialog over student devices or cameras, plus a popup
 * for choosing a camera. Str_HuDongFormInit lays out sdut_HuDongform, fills listBoxCompute from
 * the camera lists (mode 6) or from PhoneList, checks every item, and in phone mode starts a
 * background thread that rebuilds the list whenever the number of reachable phones changes. The
 * button handlers then read the checked items: the mute handler syncs NoMsgList.txt, copies it to
 * the FTP folder and broadcasts the names over UDP, while the restart and power-off handlers send
 * one command per matched phone. selectIPCamformInit and SelectIPCamform_Shown prepare the camera
 * popup, and SetmTeacherIPCamToSSID_void moves the chosen camera to index 0 of mTeacherIPCam.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using NPOI.SS.UserModel;

using Veltetec.oComponent;
using Veltetec.oTool;
using log4net;
using Microsoft.Win32;

using System.Net.Sockets;
using System.IO;
using System.Threading;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Numerics;
using System.Management;
using ThoughtWorks.QRCode.Codec;
using System.Web;
using System.Xml.Linq;
using System.Net.Http;
using Microsoft.VisualBasic;
using System.Runtime.Serialization.Json;
using OpenCvSharp;

#region 引用
using OpenCvSharp.Extensions;
using AForge.Video;
using AForge.Controls;
using NPOI.XSSF.UserModel;
using NPOI.Util;
using NPOI.HSSF.UserModel;
using NPOI.HPSF;
using Point = System.Drawing.Point;

#endregion

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm , IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Must run before the dialog's buttons are used, because every handler below reads
        /// listBoxCompute. me_mode 6 lists cameras by display name. Any other value lists phones as
        /// "DisplayUserName/StudentName" and starts the refresh thread.
        /// </summary>
        public void Str_HuDongFormInit(int me_mode)
        {
            DocfulldrawTool2BtDrag_Click(btDrag, null);
            sdut_HuDongform.Text = "";
            sdut_HuDongform.Font = frame.CurFont;
            foreach (Control c in sdut_HuDongform.Controls)
            {
                c.Font = frame.CurFont;
            }
            sdut_HuDongform.BackColor = BackColor;
            sdut_HuDongform.ForeColor = ForeColor;
            sdut_HuDongform.listBoxCompute.BackColor = TextBoxBackColor;
            sdut_HuDongform.TopMost = true;
            // addyy is the vertical gap between the list, the select-all box, the OK button and
            // the bottom edge. It is VERTRES normally and 30 in image mode 2.
            int addyy = VERTRES;
            // Image mode 2 scales the dialog and each child's size and position by 1.5, truncating
            // through the int casts. For example, a control at (10,40) sized 100x20 becomes
            // (15,60) sized 150x30.
            if (IsImageMode == 2)
            {
                sdut_HuDongform.IsMaxMinBoxMode = 2;
                sdut_HuDongform.TitleBarHeight = 50;
                sdut_HuDongform.Width = (int)(sdut_HuDongform.Width * 1.5);
                sdut_HuDongform.Height = (int)(sdut_HuDongform.Height * 1.5);
                foreach (Control c in sdut_HuDongform.Controls)
                {
                    if(c is CheckBoxEx)
                    {
                        CheckBoxEx m = c as CheckBoxEx;
                        m.DefaultCheckButtonWidth = 20;
                    }
                    c.Width = (int)(c.Width * 1.5);
                    c.Height = (int)(c.Height * 1.5);
                    c.Location = new Point((int)(c.Location.X * 1.5), (int)(c.Location.Y * 1.5));
                }
                addyy = 30;
            }
            // Leaves the list's left margin on the right side too. For example, a dialog width of
            // 400 with the list at X 12 gives a list width of 376.
            sdut_HuDongform.listBoxCompute.Width = sdut_HuDongform.Width - sdut_HuDongform.listBoxCompute.Location.X * 2;


            // Places the progress bar inside the list's bottom edge, so while it is visible it
            // covers the lowest rows rather than needing extra space.
            sdut_HuDongform.textProgressBar1.Location = new Point(sdut_HuDongform.listBoxCompute.Location.X, sdut_HuDongform.listBoxCompute.Location.Y + sdut_HuDongform.listBoxCompute.Height - sdut_HuDongform.textProgressBar1.Height);


            // The controls are stacked from the list downward: the select-all box sits addyy below
            // the list, and btOk sits addyy below that, right-aligned with a VERTRES margin. The
            // dialog height is then taken from the button's position, so this order must be kept.
            sdut_HuDongform.ck_all.Location = new Point(sdut_HuDongform.listBoxCompute.Location.X, sdut_HuDongform.listBoxCompute.Location.Y + sdut_HuDongform.listBoxCompute.Height + addyy);
            sdut_HuDongform.btOk.Location = new Point(sdut_HuDongform.Width - sdut_HuDongform.btOk.Width - VERTRES, sdut_HuDongform.ck_all.Location.Y + sdut_HuDongform.ck_all.Height + addyy);
            sdut_HuDongform.Height = sdut_HuDongform.btOk.Location.Y + sdut_HuDongform.btOk.Height + addyy;
            // The button stays disabled unless at least one item is added below, so an empty list
            // cannot be confirmed.
            sdut_HuDongform.btOk.Enabled = false;
            if (me_mode == 6)
            {
                //来自教师机设备
                for (int i = 0; i < mTeacherIPCam.Count; i++)
                {
                    if (mTeacherIPCam[i] == null)
                    {
                        continue;
                    }
                    sdut_HuDongform.listBoxCompute.Items.Add(new CusCheckedListBox.CoolItem(mTeacherIPCam[i].DisplayUserName.ToString(), false));
                    sdut_HuDongform.btOk.Enabled = true;
                }
                for (int i = 0; i < mIPCamApc.Count; i++)
                {
                    if (mIPCamApc[i] == null)
                    {
                        continue;
                    }
                    sdut_HuDongform.listBoxCompute.Items.Add(new CusCheckedListBox.CoolItem(mIPCamApc[i].DisplayUserName.ToString(), false));
                    sdut_HuDongform.btOk.Enabled = true;
                }
            }
            else
            {
                // A phone is listed only if it has a non-empty Phone_IP. The refresh thread uses
                // the same filter for its count, so the two must stay in step or the list would
                // rebuild every second.
                for (int i = 0; i < PhoneList.Count; i++)
                {
                    if (PhoneList[i] == null)
                    {
                        continue;
                    }
                    if (PhoneList[i].Phone_IP == null || PhoneList[i].Phone_IP.ToString() == "")
                        continue;
                    //增加制定取消是哪一个学生的
                    sdut_HuDongform.listBoxCompute.Items.Add(new CusCheckedListBox.CoolItem(PhoneList[i].DisplayUserName.ToString() + "/" + PhoneList[i].StudentName.ToString(), false));
                    sdut_HuDongform.btOk.Enabled = true;
                }
            }
            ///初始化的时候 关闭事件
            sdut_HuDongform.listBoxCompute.ItemCheck -= new ItemCheckEventHandler(sdut_HuDongform_listBoxCompute_ItemCheck);
            for (int j = 0; j < sdut_HuDongform.listBoxCompute.Items.Count; j++)
            {
                sdut_HuDongform.listBoxCompute.SetItemChecked(j, true);
            }
           
            sdut_HuDongform.listBoxCompute.ItemCheck += new ItemCheckEventHandler(sdut_HuDongform_listBoxCompute_ItemCheck);

            // Only phone mode needs refreshing, because the thread rebuilds from PhoneList. Any
            // earlier refresher is aborted first, so a single thread keeps rebuilding the list.
            if (me_mode != 6)//学生电子班牌
            {
                if (PhoneListRef_oThread != null)
                    PhoneListRef_oThread.Abort();
                PhoneListRef_oThread = new Thread(new ThreadStart(sdut_HuDongform_PhoneListRef));
                PhoneListRef_oThread.IsBackground = true;
                PhoneListRef_oThread.Start();
            }
            sdut_HuDongform.ck_all.Text = oLang.oReadLangFromIni("toSelcetPullCountForm", "Text_ck_all");
            sdut_HuDongform.btOk.Text = oLang.oReadLangFromIni("toSelcetPullCountForm", "Text_btOk");
            // The handler is detached so that setting Checked to true does not run the select-all
            // loop again over items that are already checked.
            sdut_HuDongform.ck_all.CheckedChanged -= new System.EventHandler(sdut_HuDongform_ck_all_CheckedChanged);
            sdut_HuDongform.ck_all.Checked = true;
            sdut_HuDongform.ck_all.CheckedChanged += new System.EventHandler(sdut_HuDongform_ck_all_CheckedChanged);


            //自动调整按钮大小
            Graphics g = sdut_HuDongform.CreateGraphics();
            // The button width is the measured caption width plus 20 pixels of padding.
            SizeF sizef = g.MeasureString(sdut_HuDongform.btOk.Text, sdut_HuDongform.btOk.Font);

            sdut_HuDongform.btOk.Width = ((int)sizef.Width) + 20;


            // Above 96 dpi the measured width is scaled by dpi/96. For example, at 144 dpi a
            // caption measuring 80 becomes 120, so the button is 140 wide.
            int m_dpi2 = Testdpi.DpiHelper.ignoreDPI();

            ///根据系统的dpi来判断 如果大于96 就是等比例放大的(96 为100%的大小)
            ///根据缩放的比例来调整
            if (m_dpi2 > 96)
            {
                float gcheight2 = (((float)m_dpi2) / 96);
                float x2 = sizef.Width * gcheight2;
                int y2 = (int)x2;
                sdut_HuDongform.btOk.Width = y2 + 20;
            }

            g.Dispose();
            g = null;

            // The button is right-aligned again after its width changes, and its Y position is
            // kept.
            sdut_HuDongform.btOk.Location = new Point(sdut_HuDongform.Width - sdut_HuDongform.btOk.Width - VERTRES, sdut_HuDongform.btOk.Location.Y);
        }
        /// <summary>
        /// Makes NoMsgList.txt match the check states, copies the file to the FTP folder, starts
        /// the UDP broadcast, then hides and closes the dialog. Any exception ends the handler
        /// silently.
        /// </summary>
        private void sdut_NoMsg_Click(object sender, EventArgs e)
        {
            try
            {
                int ck = Is_HuDongform_ItemChecked_Count();

                Delay(300);

                List<Phone> Pli3 = new List<Phone>();
                // NoMsgListName is rebuilt from scratch with a '#' before each checked item. For
                // example, checked items "A/x" and "B/y" give "#A/x#B/y", which sdut_NoMsg_oThread
                // sends.
                NoMsgListName = "";
                // PhoneList stays locked across the loop, the file copy and the thread start, so
                // other code that locks PhoneList waits until all of them are done.
                lock (PhoneList)
                {
                    string ipstr = string.Empty;

                    for (int i3 = 0; i3 < sdut_HuDongform.listBoxCompute.Items.Count; i3++)
                    {
                        if (sdut_HuDongform.listBoxCompute.GetItemChecked(i3))
                        {
                            #region 写入
                            // Wirte_NoMsgList appends the item text only if the file does not
                            // already hold an identical line.
                            Wirte_NoMsgList(sdut_HuDongform.listBoxCompute.Items[i3].ToString());
                            NoMsgListName = NoMsgListName + "#" + sdut_HuDongform.listBoxCompute.Items[i3].ToString();
                            
                            #endregion
                       }
                        else
                        {
                            #region 取消
                            // Unchecked items are removed from the stored mute list. The file is
                            // read and rewritten as UTF-8.
                            string txtpath = AppSetZentatoId.Variables.NoMsgLsitFilePath + @"\NoMsgList.txt";

                            if (File.Exists(txtpath.Trim()))
                            {
                                List<String> UnList_str = new List<string>(File.ReadAllLines(txtpath.Trim(), Encoding.UTF8));
                                for (int i2 = 0; i2 < UnList_str.Count; i2++)
                                {
                                    // The match is on the full item text, so an entry saved under
                                    // a different student name after the "/" is not removed.
                                    if (UnList_str[i2].ToString() == sdut_HuDongform.listBoxCompute.Items[i3].ToString())
                                        UnList_str.RemoveAt(i2);
                                }
                                File.WriteAllLines(txtpath.Trim(), UnList_str.ToArray(), Encoding.UTF8);
                                 Delay(MAX_PULL_ADDR_NUM);
                            }
                           
                            #endregion
                        }

                    }

                    Delay(MAX_PULL_ADDR_NUM);
                    Delay(MAX_PULL_ADDR_NUM);

                    // The copy overwrites any existing FTP file. If NoMsgList.txt does not exist
                    // yet, the copy throws, and the catch ends the handler before the dialog is
                    // hidden or closed.
                    File.Copy(AppSetZentatoId.Variables.NoMsgLsitFilePath + @"\NoMsgList.txt", AppSetZentatoId.Variables.ftp_Path + @"\NoMsgList.txt", true);

                    // Any previous broadcast thread is aborted first, so only one sender runs at a
                    // time.
                    if (sdut_NoMsg_oThread_ != null)
                        sdut_NoMsg_oThread_.Abort();
                    sdut_NoMsg_oThread_ = new Thread(new ThreadStart(sdut_NoMsg_oThread));
                    sdut_NoMsg_oThread_.IsBackground = true;
                    sdut_NoMsg_oThread_.Start();


                }
                sdut_HuDongform.Visible = false;
                // The student-ask form's mute button is disabled during the pause after hiding and
                // enabled again afterwards. Each access checks that the form still exists and is
                // not disposed.
                if (Str_StudentAskform != null)
                    if (!Str_StudentAskform.IsDisposed)
                        Str_StudentAskform.btNomsg.Enabled = false;
                Delay(MAX_PULL_ADDR_NUM);
                if (Str_StudentAskform != null)
                    if (!Str_StudentAskform.IsDisposed)
                        Str_StudentAskform.btNomsg.Enabled = true;

                sdut_HuDongform.Close();

            }
            catch (Exception ex2)
            {
            }
        }


        /// <summary>
        /// Sends 20 UDP packets through mUdp. Each packet is the fixed four header bytes followed
        /// by the UTF-8 bytes of NoMsgListName, so "#A" makes a 6-byte packet. Packets with index
        /// above MAX_PUSH_NUM/4 wait MAX_PULL_ADDR_NUM between sends, and earlier ones wait 20. The
        /// packet is rebuilt each time from the current NoMsgListName.
        /// </summary>
        private void sdut_NoMsg_oThread()
        {
            List<byte> mSendBuf = new List<byte>();

            for (int i = 0; i < 20; i++)
            {

                mSendBuf.Clear();
                Byte ul = (Byte)(0);
                mSendBuf.Add(ul);
                ul = 147;
                mSendBuf.Add(ul);
                ul = 1;
                mSendBuf.Add(ul);
                ul = (Byte)(0);
                mSendBuf.Add(ul);
                Byte[] buf = Encoding.UTF8.GetBytes(NoMsgListName);
                mSendBuf.AddRange(buf);
                mUdp.Send(mSendBuf.ToArray());
                if (i > MAX_PUSH_NUM / 4)
                    Delay(MAX_PULL_ADDR_NUM);
                else
                    Delay(20);
            }
        }
        /// <summary>
        /// Creates the file if it is missing, so ReadAllLines cannot fail on a missing file. It
        /// then appends str as a UTF-8 line only when no existing line equals it exactly, which
        /// means repeated calls with the same text write it once.
        /// </summary>
        private void Wirte_NoMsgList(String str)
        {

            string txtpath = AppSetZentatoId.Variables.NoMsgLsitFilePath + @"\NoMsgList.txt";
            FileStream w = new FileStream(txtpath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            w.Close();
            w.Dispose();

            Boolean is_add = false;
            foreach (String s in File.ReadAllLines(txtpath.ToString(), Encoding.UTF8))
            {
                if (s == str)//是重复的 不用添加了
                    is_add = true;
            }
            if (is_add)
                return;

            using (StreamWriter sw = new StreamWriter(txtpath, true, Encoding.UTF8))
            {
                sw.WriteLine(str);
                sw.Close();
                sw.Dispose();
            }
        }
        /// <summary>
        /// Adds each trimmed line of the mute file to NoMsgList and returns quietly if the file is
        /// missing. NoMsgList is not cleared first, so every call adds to what is already there.
        /// </summary>
        private void Read_NoMsgList()
        {
            string txtpath = AppSetZentatoId.Variables.NoMsgLsitFilePath + @"\NoMsgList.txt";
            if (!File.Exists(txtpath.Trim()))
                return;


            StreamReader sr = new StreamReader(txtpath);
            string isSpeaking = "";
            while (!sr.EndOfStream)
            {
                isSpeaking = sr.ReadLine().ToString().Trim();
                NoMsgList.Add(isSpeaking);
            }
            sr.Close();

        }
        /// <summary>
        /// This is the handler detached and reattached around the bulk check in Str_HuDongFormInit.
        /// It has no body, so checking an item changes only the check state.
        /// </summary>
        private void sdut_HuDongform_listBoxCompute_ItemCheck(object sender, ItemCheckEventArgs e)
        {

        }
        /// <summary>
        /// Creates S_DiaoDinFile if it is missing and appends str as one UTF-8 line. Unlike
        /// Wirte_NoMsgList, it does not skip duplicates.
        /// </summary>
        private void Wirte_S_DiaoDinFile(String str)
        {
            FileStream w = new FileStream(S_DiaoDinFile, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            w.Close();
            w.Dispose();

            using (StreamWriter sw = new StreamWriter(S_DiaoDinFile, true, Encoding.UTF8))
            {
                sw.WriteLine(str);
                sw.Close();
                sw.Dispose();
            }


        }
        /// <summary>
        /// Runs on the background thread started in Str_HuDongFormInit. Once a second it moves onto
        /// the UI thread with Invoke and compares the number of phones that have an IP with the
        /// number of list items. Only the counts are compared, so replacing one phone with another
        /// keeps the old list. For example, 3 reachable phones and 2 items trigger a rebuild. The
        /// loop has no exit of its own: it ends when an exception leaves it, such as an abort or
        /// Invoke failing after the dialog is gone, and the catch ends the thread quietly.
        /// </summary>
        public void sdut_HuDongform_PhoneListRef()
        {
            try
            {
                while (true)
                {
                    DelaySeconds(1);
                    sdut_HuDongform.Invoke((MethodInvoker)delegate
                    {
                    lock (PhoneList)
                    {
                        lock (sdut_HuDongform.listBoxCompute)
                        {
                            //增加可以单个取消
                            int ou = 0;
                            for (int i = 0; i < PhoneList.Count; i++)
                            {
                                if (PhoneList[i] == null)
                                    continue;
                                if (PhoneList[i].Phone_IP == null || PhoneList[i].Phone_IP.ToString() == "")
                                    continue;
                                ou++;
                            }
                            if (ou != sdut_HuDongform.listBoxCompute.Items.Count)
                            {
                                #region 增加
                                List<string> list_item_checked = new List<string>();
                                // Before the list is cleared, the texts of the checked items are
                                // collected into list_item_checked.
                                // Set_listBoxCompute_ItemChecked_CountList later gets them back to
                                // restore the checks on the new items, which are all added
                                // unchecked.
                                int listCount = Get_listBoxCompute_ItemChecked_CountList(sdut_HuDongform.listBoxCompute, ref list_item_checked);

                                sdut_HuDongform.listBoxCompute.Items.Clear();
                                sdut_HuDongform.btOk.Enabled = false;
                                for (int i = 0; i < PhoneList.Count; i++)
                                {
                                    if (PhoneList[i] == null)
                                        continue;
                                    if (PhoneList[i].Phone_IP == null || PhoneList[i].Phone_IP.ToString() == "")
                                        continue;
                                    sdut_HuDongform.listBoxCompute.Items.Add(new CusCheckedListBox.CoolItem(PhoneList[i].DisplayUserName.ToString() + "/" + PhoneList[i].StudentName.ToString(), false));
                                    sdut_HuDongform.btOk.Enabled = true;
                                }

                                int ss = Set_listBoxCompute_ItemChecked_CountList(sdut_HuDongform.listBoxCompute, list_item_checked);
                                #endregion 
                            }
                        }
                    }
                    });
                }
            }
            catch (Exception ex3)
            {
            }
        }
        /// <summary>
        /// Sets every item to the select-all box's new state, which the sender is cast to read.
        /// </summary>
        public void sdut_HuDongform_ck_all_CheckedChanged(object sender, EventArgs e)
        {
            CheckBoxEx cb = sender as CheckBoxEx;
            for (int m_index = 0; m_index < sdut_HuDongform.listBoxCompute.Items.Count; m_index++)
            {
                sdut_HuDongform.listBoxCompute.SetItemChecked(m_index, cb.Checked);
            }
        }
        /// <summary>
        /// Counts the checked items. The restart and power-off handlers use this count for their
        /// guard and as the progress bar's maximum.
        /// </summary>
        public int Is_HuDongform_ItemChecked_Count()
        {
            int a = 0;
            for (int i3 = 0; i3 < sdut_HuDongform.listBoxCompute.Items.Count; i3++)
            {
                if (sdut_HuDongform.listBoxCompute.GetItemChecked(i3))
                {
                    a++;
                }
            }
            return a;
        }

        /// <summary>
        /// Needs at least one checked item, otherwise message 103 is shown, and confirmation
        /// through message 124, where results 0 and 2 cancel and 1 proceeds. For each checked item,
        /// the text before '/' is compared with the DisplayUserName of every phone. Each match
        /// advances the progress bar and sends the fixed restart command text to that phone's IP.
        /// The handler then closes the dialog after a one-second pause.
        /// </summary>
        private void sdut_ResetYiTeiJi_Click(object sender, EventArgs e)
        {
            try
            {
                int ck = Is_HuDongform_ItemChecked_Count();
                if (ck == 0)
                {
                    MsgFromIni2(103);
                    return;
                }
                switch (MsgFromIni2(124))
                {
                    case 0:
                    case 2:
                        return;
                    case 1:
                        {
                        }
                        break;
                }
                sdut_HuDongform.textProgressBar1.Maximum = ck;
                sdut_HuDongform.textProgressBar1.Minimum = 0;
                sdut_HuDongform.textProgressBar1.Value = 0;
                sdut_HuDongform.textProgressBar1.Visible = true;
                sdut_HuDongform.textProgressBar1.BringToFront();
                Delay(300);

                List<Phone> Pli2 = new List<Phone>();

                lock (PhoneList)
                {
                    string ipstr = string.Empty;

                    for (int i2 = 0; i2 < sdut_HuDongform.listBoxCompute.Items.Count; i2++)
                    {
                        if (sdut_HuDongform.listBoxCompute.GetItemChecked(i2))
                        {
                            string[] SplitName = sdut_HuDongform.listBoxCompute.Items[i2].ToString().Split('/');
                            if (!(SplitName.Length < 1))
                            {
                                for (int i = 0; i < PhoneList.Count; i++)
                                {
                                    if (PhoneList[i] == null)
                                        continue;
                                    if (PhoneList[i].ToString() == "")
                                        continue;
                                    if (SplitName[0].ToString() == PhoneList[i].DisplayUserName.ToString())
                                    {
                                        // The bar advances once per matching phone, counted by the
                                        // text before '/'. Its maximum is the number of checked
                                        // items.
                                        sdut_HuDongform.textProgressBar1.Value = sdut_HuDongform.textProgressBar1.Value + 1;//自动复位关闭
                                        // The two delays before each send space the commands out.
                                        // Because they run inside the PhoneList lock, the lock is
                                        // held for the whole sequence.
                                        Delay(MAX_PULL_ADDR_NUM);
                                        Delay(MAX_PULL_ADDR_NUM);
                                        StringBuilder HostIP_send = new StringBuilder(MAX_PATH);
                                        HostIP_send.Append(PhoneList[i].Phone_IP.ToString());
                                        StringBuilder PhoneMac = new StringBuilder(MAX_PATH);
                                        PhoneMac.Append("ostec重启一体机");
                                        StringBuilder Phone_Configinfo = new StringBuilder(MAX_PATH);
                                        StringBuilder Phone_Configinfo2 = new StringBuilder(MAX_PATH);
                                        Byte[] buf = Encoding.UTF8.GetBytes(PhoneMac.ToString());
                                        // The command text goes out as UTF-8 bytes together with
                                        // this form's HostIP and the target IP. The first
                                        // argument, 5165, is the only other part that differs from
                                        // the power-off handler's call.
                                        ConfigCoreDLL.SendIpadData(5165, HostIP, HostIP_send, Phone_Configinfo, buf, Phone_Configinfo, false);
                                    }
                                }
                            }
                        }
                    }
                }

                // The bar stays visible for one second after the last send, then the bar is hidden
                // and the dialog closed.
                DelaySeconds(1);
                sdut_HuDongform.textProgressBar1.Visible = false;

                sdut_HuDongform.Close();

            }
            catch (Exception ex2)
            {
            }
        }
        /// <summary>
        /// Works like the restart handler but uses confirmation message 108, a different command
        /// text and 5162 as the first argument to SendIpadData. It has the same guard and progress
        /// bar, the same matching on the text before '/', and the same one-second close.
        /// </summary>
        private void sdut_PowerOff_Click(object sender, EventArgs e)
        {
            try
            {
                int ck = Is_HuDongform_ItemChecked_Count();
                if (ck == 0)
                {
                    MsgFromIni2(103);
                    return;
                }
                switch (MsgFromIni2(108))
                {
                    case 0:
                    case 2:
                        return;
                    case 1:
                        {
                        }
                        break;
                }
                sdut_HuDongform.textProgressBar1.Maximum = ck;
                sdut_HuDongform.textProgressBar1.Minimum = 0;
                sdut_HuDongform.textProgressBar1.Value = 0;
                sdut_HuDongform.textProgressBar1.Visible = true;
                sdut_HuDongform.textProgressBar1.BringToFront();
                Delay(300);

                List<Phone> Pli2 = new List<Phone>();

                lock (PhoneList)
                {
                    string ipstr = string.Empty;

                    for (int i2 = 0; i2 < sdut_HuDongform.listBoxCompute.Items.Count; i2++)
                    {
                        if (sdut_HuDongform.listBoxCompute.GetItemChecked(i2))
                        {
                            string[] SplitName = sdut_HuDongform.listBoxCompute.Items[i2].ToString().Split('/');
                            if (!(SplitName.Length < 1))
                            {
                                for (int i = 0; i < PhoneList.Count; i++)
                                {
                                    if (PhoneList[i] == null)
                                        continue;
                                    if (PhoneList[i].ToString() == "")
                                        continue;
                                    if (SplitName[0].ToString() == PhoneList[i].DisplayUserName.ToString())
                                    {
                                        sdut_HuDongform.textProgressBar1.Value = sdut_HuDongform.textProgressBar1.Value + 1;
                                        Delay(MAX_PULL_ADDR_NUM);
                                        Delay(MAX_PULL_ADDR_NUM);

                                        StringBuilder HostIP_send = new StringBuilder(MAX_PATH);
                                        HostIP_send.Append(PhoneList[i].Phone_IP.ToString());
                                        StringBuilder PhoneMac = new StringBuilder(MAX_PATH);
                                        PhoneMac.Append("ostec关闭一体机");
                                        StringBuilder Phone_Configinfo = new StringBuilder(MAX_PATH);
                                        StringBuilder Phone_Configinfo2 = new StringBuilder(MAX_PATH);
                                        Byte[] buf = Encoding.UTF8.GetBytes(PhoneMac.ToString());
                                        ConfigCoreDLL.SendIpadData(5162, HostIP, HostIP_send, Phone_Configinfo, buf, Phone_Configinfo, false);
                                    }
                                }
                            }
                        }
                    }
                }

                DelaySeconds(1);
                sdut_HuDongform.textProgressBar1.Visible = false;

                sdut_HuDongform.Close();

            }
            catch (Exception ex2)
            {
            }
        }

        //提示选择那个摄像头 
        public void selectIPCamformInit(int SearchesCameraCount)
        {
            // Applies this form's colors and font to the popup and to every child, then gives the
            // list and label a fixed dark gray background.
            SelectIPCamform.BackColor = this.BackColor;
            SelectIPCamform.ForeColor = this.ForeColor;
            SelectIPCamform.Is_DrawTitleText = true;//自动画 
            SelectIPCamform.Font = frame.CurFont;
            SelectIPCamform.Text = btSelectIPcam.Text;
            foreach (Control c in SelectIPCamform.Controls)
            {
                c.Font = frame.CurFont;
                c.BackColor = this.BackColor;
                c.ForeColor = this.ForeColor;
            }

            SelectIPCamform.listBox1.BackColor = SelectIPCamform.label1.BackColor = Color.FromArgb(50, 50, 50);
            string pointVeltetec;
            // Each button state loads the same file name from a different icon folder: folder 3
            // for default, 0 for hover, 2 for selected and 1 for disabled.
            pointVeltetec = SetIcoPath(3);
            SelectIPCamform.btRef.ImageDefault = Rs.GetEmbeddedResourceImage(pointVeltetec + @"刷新.png");
            //veltetec 获取控件图片
            pointVeltetec = SetIcoPath(0);
            SelectIPCamform.btRef.ImageOver = Rs.GetEmbeddedResourceImage(pointVeltetec + @"刷新.png");
            //veltetec 获取控件图片
            pointVeltetec = SetIcoPath(2);
            SelectIPCamform.btRef.ImageSelect = Rs.GetEmbeddedResourceImage(pointVeltetec + @"刷新.png");
            //veltetec 获取控件图片
            pointVeltetec = SetIcoPath(1);
            SelectIPCamform.btRef.ImageDisable = Rs.GetEmbeddedResourceImage(pointVeltetec + @"刷新.png");

            SelectIPCamform.btRef.Text = oLang.oReadLangFromIni("SelectIPCamform", "Text_btRef");
            SelectIPCamform.btConnect.Text = oLang.oReadLangFromIni("SelectIPCamform", "Text_btConnect");
            SelectIPCamform.btCancel.Text = oLang.oReadLangFromIni("SelectIPCamform", "Text_btCancel");

            SelectIPCamform.StartPosition = FormStartPosition.Manual;
            // Converts the camera button's Location through this form's PointToScreen. The popup's
            // right edge lines up with the button's right edge, one pixel below it. For example, a
            // start of (500,100) with an 80x30 button and a 300-wide popup gives (280,131).
            Point Start = PointToScreen(btSelectIPcam.Location);

            SelectIPCamform.Location = new Point((Start.X + btSelectIPcam.Width) - SelectIPCamform.Width, Start.Y + btSelectIPcam.Height + 1);
            // Detaching before attaching means repeated calls leave a single Shown handler.
            SelectIPCamform.Shown -= new EventHandler(SelectIPCamform_Shown);
            SelectIPCamform.Shown += new EventHandler(SelectIPCamform_Shown);
        }
        /// <summary>
        /// Sets the row height by image mode, wires the popup's handlers, and lists every camera.
        /// Each handler is detached before it is attached, so showing the popup again does not
        /// stack them.
        /// </summary>
        private void SelectIPCamform_Shown(object sender, EventArgs e)
        {
            SelectIPCamform.listBox1.DrawMode = DrawMode.OwnerDrawVariable;
            if (IsImageMode == 0)
            {
                SelectIPCamform.listBox1.ItemHeight = MAX_PUSH_NUM;
            }
            else if (IsImageMode == 1)
            {
                SelectIPCamform.listBox1.ItemHeight = 50;
            }
            else if (IsImageMode == 2)
            {
                SelectIPCamform.listBox1.ItemHeight = 60;
            }

            SelectIPCamform.listBox1.DrawItem -= new DrawItemEventHandler(SelectIPCamform_listBox1_DrawItem);
            SelectIPCamform.listBox1.DrawItem += new DrawItemEventHandler(SelectIPCamform_listBox1_DrawItem);
            SelectIPCamform.listBox1.SelectedIndexChanged -= new EventHandler(SelectIPCamfor_listBox1_SelectedIndexChanged);
            SelectIPCamform.listBox1.SelectedIndexChanged += new EventHandler(SelectIPCamfor_listBox1_SelectedIndexChanged);
            SelectIPCamform.btConnect.Click -= new EventHandler(SelectIPCamform_btConnect_Click);
            SelectIPCamform.btConnect.Click += new EventHandler(SelectIPCamform_btConnect_Click);
            SelectIPCamform.btRef.Click -= new EventHandler(SelectIPCamform_btRef_Click);
            SelectIPCamform.btRef.Click += new EventHandler(SelectIPCamform_btRef_Click);
            SelectIPCamform.btCancel.Click -= new EventHandler(SelectIPCamform_btCancel_Click);
            SelectIPCamform.btCancel.Click += new EventHandler(SelectIPCamform_btCancel_Click);
            SelectIPCamform.buttonEx1.Click -= new System.EventHandler(SelectIPCamform_buttonEx1_Click);
            SelectIPCamform.buttonEx1.Click += new EventHandler(SelectIPCamform_buttonEx1_Click);
            // Runs before the list is built from the two camera lists, so the SSIDs shown below
            // reflect whatever it updates.
            GetAllIPCamWiFimodeSSID_void();
            // SelectIPCamList is rebuilt with teacher cameras first, in the same order as the
            // listBox1 items added below. This keeps the list index and the camera index aligned.
            SelectIPCamList.Clear();
            for (int i = 0; i < mTeacherIPCam.Count; i++)
            {
                SelectIPCamList.Add(mTeacherIPCam[i]);
            }
            for (int i = 0; i < mIPCamApc.Count; i++)
            {
                SelectIPCamList.Add(mIPCamApc[i]);
            }
            for (int i = 0; i < SelectIPCamList.Count; i++)
            {
                // Cameras of type USBCamer1200Network are shown by SSID and the others by
                // DisplayUserName. SetmTeacherIPCamToSSID_void matches the chosen text with the
                // same rule.
                if (SelectIPCamList[i].DeviceType == DVS_MACHINE_TYPE.USBCamer1200Network)
                    SelectIPCamform.listBox1.Items.Add(SelectIPCamList[i].SSID);
                else
                    SelectIPCamform.listBox1.Items.Add(SelectIPCamList[i].DisplayUserName);
            }
        }
        /// <summary>
        /// Marks the selection as unchanged and closes the popup. The field is set to null, so a
        /// new popup must be assigned before selectIPCamformInit runs again.
        /// </summary>
        private void SelectIPCamform_btCancel_Click(object sender, EventArgs e)
        {
            if (SelectIPCamform != null)
                if (!SelectIPCamform.IsDisposed)
                {
                    this.is_selectCameraIsSameCamera = true;
                    SelectIPCamform.Close();
                    SelectIPCamform = null;
                }
        }
        /// <summary>
        /// Finds the camera whose SSID (USB type) or DisplayUserName (other types) equals s_ssid
        /// and makes it mTeacherIPCam[0]. A match already in the teacher list is swapped with index
        /// 0. A match in mIPCamApc is moved over if the teacher list is empty, otherwise it trades
        /// places with the first teacher camera. For example, teacher [T0,T1] and other [A0,A1]
        /// with A1 chosen give teacher [A1,T1] and other [A0,T0]. The method returns false when
        /// nothing matches, and on an exception it returns the flag as it stood.
        /// </summary>
        private bool SetmTeacherIPCamToSSID_void(string s_ssid)
        {
            bool isok = false;
            try
            {
                for (int i = 0; i < mTeacherIPCam.Count; i++)
                {
                    if ((mTeacherIPCam[i].DeviceType == DVS_MACHINE_TYPE.USBCamer1200Network && mTeacherIPCam[i].SSID == s_ssid) ||
                        (mTeacherIPCam[i].DeviceType != DVS_MACHINE_TYPE.USBCamer1200Network && mTeacherIPCam[i].DisplayUserName == s_ssid))
                    {
                        if (i == 0)
                        {
                            isok = true;
                            break;
                        }
                        else
                        {
                            IPCam sirMyDear = mTeacherIPCam[0];
                            mTeacherIPCam[0] = mTeacherIPCam[i];
                            mTeacherIPCam[i] = sirMyDear;
                            isok = true;
                            break;
                        }
                    }
                }
                if (!isok)
                {
                    for (int i = 0; i < mIPCamApc.Count; i++)
                    {
                        if ((mIPCamApc[i].DeviceType == DVS_MACHINE_TYPE.USBCamer1200Network && mIPCamApc[i].SSID == s_ssid) ||
                            (mIPCamApc[i].DeviceType != DVS_MACHINE_TYPE.USBCamer1200Network && mIPCamApc[i].DisplayUserName == s_ssid))
                        {
                            if (mTeacherIPCam.Count == 0)
                            {
                                mTeacherIPCam.Add(mIPCamApc[i]);
                                mIPCamApc.RemoveAt(i);
                                isok = true;
                                break;
                            }
                            IPCam sirMyDear = mTeacherIPCam[0];
                            mTeacherIPCam[0] = mIPCamApc[i];
                            mIPCamApc[i] = sirMyDear;
                            isok = true;
                            break;
                        }
                    }
                }
                return isok;
            }
            catch (Exception ex3)
            {
                return isok;
            }
        }
    }
}
