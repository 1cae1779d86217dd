/*
 * Handles the classroom main window's button actions and two network paths. A TCP listener accepts
 * one phone connection at a time and hands the socket to NAL.TransferHandler. Each received bitmap
 * is passed to the UI thread, named after the matching PhoneList entry, saved as a JPEG under
 * frame.PictureSavePath, and announced or listed; the listener is then closed and rebuilt for the
 * next sender. Button handlers read the selected treeDevices node, whose text must contain '=', to
 * rename cameras or open per-device forms, and most forms are held in fields so one instance stays
 * open. ClosePushMode and ClosePullMode stop streaming by sending fixed byte sequences over mUdp
 * through the shared mSendBuf.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Reflection;
using System.Net.Sockets;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Veltetec;
using Veltetec.oTool;
using Veltetec.oComponent;
using Veltetec.oComponent.FormEx;
using oPhotoAlbum2;
using Microsoft.Win32;
using System.Xml.Serialization;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Flips IsAddIPadMode on every click; this flag is the only state the handler changes.
        /// </summary>
        private void btCkSetupMode_Click(object sender, EventArgs e)
        {
            IsAddIPadMode = !IsAddIPadMode;
            string iconPath = "oTool.Resources.sizecheng.";
            if (IsAddIPadMode)
            {
            }
            else
            {
            }
        }

        #region Global method
        #region network1
        /// <summary>
        /// Creates a fresh IPv4 TCP socket bound to Image_listenEP and starts one asynchronous
        /// accept. The callback does not queue another accept, so a new listener comes only from
        /// InsertImage calling this method again.
        /// </summary>
        public void StartListen()
        {
            Image_listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            Image_listener.Bind(Image_listenEP);
            Image_listener.Listen(-1);
            Image_listener.BeginAccept(new AsyncCallback(AcceptCallback), null);
        }
        /// <summary>
        /// Runs on a thread-pool thread when a client connects and takes the connected socket from
        /// EndAccept. The ReceivedBitmap handler is attached before BeginReceive so no bitmap can
        /// arrive unhandled. Any failure is shown in a message box instead of escaping the
        /// callback.
        /// </summary>
        public void AcceptCallback(IAsyncResult iar)
        {
            try
            {
                Image_remoteClient = Image_listener.EndAccept(iar);
                Image_transferHandler = new NAL.TransferHandler(Image_remoteClient);
                Image_transferHandler.ReceivedBitmap += new NAL.ReceivedBitmapHandler(transferHandler_ReceivedBitmap);

                Image_transferHandler.BeginReceive();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message.ToString());
            }

        }
        /// <summary>
        /// Forwards each received bitmap, with the sender's IP string, to InsertImage.
        /// </summary>
        private void transferHandler_ReceivedBitmap(Bitmap bitmap, string Receive_IP)
        {
            InsertImage(Receive_IP, bitmap);
        }
        /// <summary>
        /// Queues all work with BeginInvoke so folders, notification forms and the list view are
        /// touched on the UI thread, whatever thread raised the event.
        /// </summary>
        public void InsertImage(string Receive_IP, Bitmap bmp)
        {
            BeginInvoke(new MethodInvoker(() =>
                {
                    // Makes sure the root picture folder exists before any per-student path is
                    // built from it.
                    if (!Directory.Exists(frame.PictureSavePath.ToString()))
                        Directory.CreateDirectory(frame.PictureSavePath.ToString());
                    bool IsReceive = false;
                    // PhoneList is locked while it is scanned. The first non-null entry whose
                    // Phone_IP text equals the sender IP replaces Receive_IP with that student's
                    // name, and the scan stops there.
                    lock (PhoneList)
                    {
                        for (int i = 0; i < PhoneList.Count; i++)
                        {
                            if (PhoneList[i] != null)
                            {
                                if (PhoneList[i].Phone_IP.ToString() == Receive_IP.ToString())
                                {
                                    Receive_IP = PhoneList[i].StudentName.ToString();
                                    IsReceive = true;
                                    break;
                                }

                            }
                        }
                    }
                    // An unknown sender falls back to the fixed name "Student", so all unmatched
                    // phones share one folder and one file prefix.
                    if (!IsReceive)
                        Receive_IP = "Student".ToString();
                    // With Is_Student_Directory set, each student gets a subfolder. For example,
                    // StudentName "S1" yields PictureSavePath\S1\S1_ followed by a 14-digit
                    // yyyyMMddHHmmss stamp and ".jpg".
                    if (Is_Student_Directory)
                    {
                        string Student_PicturePath = frame.PictureSavePath + "\\" + Receive_IP.ToString();
                        if (!Directory.Exists(Student_PicturePath))
                            Directory.CreateDirectory(Student_PicturePath);

                        string s = frame.PictureSavePath + "\\" + Receive_IP.ToString() + "\\" + Receive_IP.ToString() + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".jpg";
                        // Save is called here with no format argument, unlike the other branch,
                        // which passes ImageFormat.Jpeg explicitly.
                        bmp.Save(s);

                        // A new MsgeeForm slot is appended, and index Count - 1 is used for both
                        // init and Show so the popup belongs to this picture.
                        mNotifyIcon.Add(new MsgeeForm());
                        mNotifyIcon[mNotifyIcon.Count - 1] = new MsgeeForm();
                        // The three texts come from the MainForm section of the language ini. The
                        // message reads text1 + "[name]" + text2, and text3 is passed as the
                        // second argument.
                        string ls_txt1 = oLang.oReadLangFromIni("MainForm", "Text_ddmsg1");

                        string ls_txt2 = oLang.oReadLangFromIni("MainForm", "Text_ddmsg2");

                        string ls_txt3 = oLang.oReadLangFromIni("MainForm", "Text_ddmsg3");

                        MsgeeFormInit_int(ls_txt1 + "[" + Receive_IP.ToString() + "]" + ls_txt2, ls_txt3, mNotifyIcon.Count - 1);

                        mNotifyIcon[mNotifyIcon.Count - 1].Show();
                    }
                    else
                    {
                        // Without per-student folders the file goes straight into PictureSavePath
                        // as name_stamp.jpg, for example PictureSavePath\S1_ followed by the
                        // 14-digit stamp.
                        string Student_PicturePath = frame.PictureSavePath + "\\" + Receive_IP.ToString();
                        if (!Directory.Exists(Student_PicturePath))
                            Directory.CreateDirectory(Student_PicturePath);
                        string s = frame.PictureSavePath + "\\" + Receive_IP.ToString() + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".jpg";

                        bmp.Save(s, System.Drawing.Imaging.ImageFormat.Jpeg);
                        // The list view is loaded only if the save produced a file on disk.
                        if (File.Exists(s.ToString()))
                            olv.LoadDoc2ListView(s.ToString(), (IntPtr)0);
                    }
                    // The old listener is closed first because binding a new socket to the same
                    // Image_listenEP while it is open would fail. StartListen then waits for the
                    // next sender.
                    if (Image_listener != null)
                        Image_listener.Close();
                    StartListen();
                }));
        }
        #endregion
        #region UI
        /// <summary>
        /// Resets the selected camera's display name to its device name. The node text is split on
        /// '=' and the part before the first '=' is taken as the current display name, so "X=Y"
        /// gives "X"; text without '=' yields one part and ends the handler.
        /// </summary>
        private void btReCameraName_Click(object sender, EventArgs e)
        {
            if (treeDevices.SelectedNode == null) return;
            string[] node1 = treeDevices.SelectedNode.Text.ToString().Split('=');
            if (node1.Length < 2) return;
            oldUserDispName = new StringBuilder(MAX_PATH);
            oldUserDispName.Append(node1[0].ToString());
            bool IsRun = false;
            bool IsEq = false;
            // Student cameras in mIPCamApc are searched first, and every entry with a matching
            // DisplayUserName is handled, not only the first.
            for (int i = 0; i < mIPCamApc.Count; i++)
            {
                if (mIPCamApc[i].DisplayUserName == oldUserDispName.ToString())
                {
                    // If the name already equals szDeviceName there is nothing to reset, and the
                    // handler returns without refreshing the tree.
                    if (mIPCamApc[i].DisplayUserName == mIPCamApc[i].szDeviceName)
                    {
                        IsEq = true;
                        return;
                    }
                    else
                    {
                        mIPCamApc[i].DisplayUserName = mIPCamApc[i].szDeviceName.ToString();
                        // Only labels of visible windows that still show the old name are updated.
                        foreach (int index in wnds.VisibleWindowIndex)
                        {
                            if (wnds.lbDisplayUserNameList[index].Text == oldUserDispName.ToString())
                                wnds.lbDisplayUserNameList[index].Text = mIPCamApc[i].szDeviceName.ToString();
                        }
                        // Stores the reset in UserDispName.ini under section Name, with the device
                        // name as both key and value.
                        oLang.WritePrivateProfileString("Name", mIPCamApc[i].szDeviceName.ToString(), mIPCamApc[i].szDeviceName.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\UserDispName.ini");


                        // Delay(MAX_PULL_ADDR_NUM) pauses after each rename, and IsRun records
                        // that the tree needs rebuilding.
                        Delay(MAX_PULL_ADDR_NUM);
                        IsRun = true;
                    }
                }
            }
            if (IsEq) return;
            // Teacher cameras are searched only when no student camera matched.
            if (!IsRun)
            {
                for (int i = 0; i < mTeacherIPCam.Count; i++)
                {
                    if (mTeacherIPCam[i].DisplayUserName == oldUserDispName.ToString())
                    {
                        if (mTeacherIPCam[i].DisplayUserName == mTeacherIPCam[i].szDeviceName)
                        {
                            IsEq = true;
                            return;
                        }
                        else
                        {
                            mTeacherIPCam[i].DisplayUserName = mTeacherIPCam[i].szDeviceName.ToString();
                            foreach (int index in wnds.VisibleWindowIndex)
                            {
                                if (wnds.lbDisplayUserNameList[index].Text == oldUserDispName.ToString())
                                    wnds.lbDisplayUserNameList[index].Text = mTeacherIPCam[i].szDeviceName.ToString();
                            }
                            oLang.WritePrivateProfileString("Name", mTeacherIPCam[i].szDeviceName.ToString(), mTeacherIPCam[i].szDeviceName.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\UserDispName.ini");
                            // For a teacher camera, the product ini's AdsetForm/TeacherCameraSSID
                            // entry is also set to the device name.
                            oLang.WritePrivateProfileString("AdsetForm", "TeacherCameraSSID", mTeacherIPCam[i].szDeviceName.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");


                            Delay(MAX_PULL_ADDR_NUM);
                            IsRun = true;
                        }
                    }
                }
            }
            if (IsEq)return;

            // The tree is rebuilt only when at least one entry was renamed.
            if (IsRun)
            {
                treeDevices_Refresh(treeDevices);
            }
        }

        /// <summary>
        /// Stores the selected node's display name in the shared oldUserDispName field, the same
        /// way btReCameraName_Click does, then opens the rename dialog modally.
        /// </summary>
        private void btModifyCameraName_Click(object sender, EventArgs e)
        {
            if (treeDevices.SelectedNode == null) return;
            string[] node1 = treeDevices.SelectedNode.Text.ToString().Split('=');
            if (node1.Length < 2) return;
            oldUserDispName = new StringBuilder(MAX_PATH);
            oldUserDispName.Append(node1[0].ToString());
            
            // Any earlier dialog that is still open is closed, so only one instance exists before
            // the new one is built and initialised.
            if (MJ_ModifyWifiSSIDform != null)
                if (!MJ_ModifyWifiSSIDform.IsDisposed)
                    MJ_ModifyWifiSSIDform.Close();
            MJ_ModifyWifiSSIDform = new MJ_ModifyWifiSSIDForm();
            MJ_ModifyWifiSSIDFormInit();
            MJ_ModifyWifiSSIDform.ShowDialog();
        }
        private void btPDF_save__Click(object sender, EventArgs e)
        {
            DocSaveAsPDF();
        }

        /// <summary>
        /// Blinks btMsg_Ask, and also the ask form's btStuditAsk when that form is open, by
        /// switching between icon sets 3 and 2 every 500 ms. IsSee starts false and is flipped
        /// before each choice, so the first pass re-applies set 3 and the first visible change
        /// comes after about 1000 ms. The loop has no exit, so the method returns only if an
        /// exception escapes it.
        /// </summary>
        public void OpenStuditAskList()
        {
            bool IsSee = false;
            string SetIco_icon1 = SetIcoPath(3);
            btMsg_Ask.ImageDefault = Rs.GetEmbeddedResourceImage(SetIco_icon1 + "站内互动.png");
            // The ask form is checked for null and disposal at every step because it may be closed
            // while the icons blink.
            if (Str_StudentAskform != null)
                if (!Str_StudentAskform.IsDisposed)
                {
                    Str_StudentAskform.btStuditAsk.ImageDefault = Rs.GetEmbeddedResourceImage(SetIco_icon1 + "语音模式.png");
                }
            while (true)
            {
                Delay(500);
                IsSee = !IsSee;
                if (IsSee)
                {
                    SetIco_icon1 = SetIcoPath(3);
                    btMsg_Ask.ImageDefault = Rs.GetEmbeddedResourceImage(SetIco_icon1 + "站内互动.png");
                    if (Str_StudentAskform != null)
                        if (!Str_StudentAskform.IsDisposed)
                        {
                            Str_StudentAskform.btStuditAsk.ImageDefault = Rs.GetEmbeddedResourceImage(SetIco_icon1 + "语音模式.png");
                        }
                }
                else
                {
                    SetIco_icon1 = SetIcoPath(2);
                    btMsg_Ask.ImageDefault = Rs.GetEmbeddedResourceImage(SetIco_icon1 + "站内互动.png");
                    if (Str_StudentAskform != null)
                        if (!Str_StudentAskform.IsDisposed)
                        {
                            Str_StudentAskform.btStuditAsk.ImageDefault = Rs.GetEmbeddedResourceImage(SetIco_icon1 + "语音模式.png");
                        }
                }
                // Refresh repaints immediately so each icon change shows before the next Delay.
                btMsg_Ask.Refresh();
                if (Str_StudentAskform != null)
                    if (!Str_StudentAskform.IsDisposed)
                    {
                        Str_StudentAskform.btStuditAsk.Refresh();
                    }
            }
        }
        /// <summary>
        /// Runs the same blink on btMsg_Ask only, but its first flip selects set 2, so the change
        /// shows after about 500 ms. Like OpenStuditAskList, it loops with no exit.
        /// </summary>
        public void Msg_Ask()
        {
            bool IsSee = false;
            string SetIco_icon1 = SetIcoPath(3);
            btMsg_Ask.ImageDefault = Rs.GetEmbeddedResourceImage(SetIco_icon1 + "站内互动.png");
            while (true)
            {
                Delay(500);
                IsSee = !IsSee;
                if (IsSee)
                {
                    SetIco_icon1 = SetIcoPath(2);
                    btMsg_Ask.ImageDefault = Rs.GetEmbeddedResourceImage(SetIco_icon1 + "站内互动.png");
                }
                else
                {
                    SetIco_icon1 = SetIcoPath(3);
                    btMsg_Ask.ImageDefault = Rs.GetEmbeddedResourceImage(SetIco_icon1 + "站内互动.png");
                }
                btMsg_Ask.Refresh();

            }

        }
        private void btSelectPullCount_Click(object sender, EventArgs e)
        {
        }


        #region Network2
        /// <summary>
        /// Tries a blocking Connect to ipEndP_ and returns true only when it completes. Every
        /// SocketException yields false, and exceptions of other types propagate to the caller.
        /// </summary>
        private bool IsSocketConnected(System.Net.Sockets.Socket client_, IPEndPoint ipEndP_)
        {
            try
            {
                client_.Connect(ipEndP_);
                return true;
            }
            catch (SocketException ex)
            {
                // Both branches return false, so a caller cannot tell code 10035 apart from any
                // other connect failure.
                if (ex.NativeErrorCode.Equals(10035))//此错误的代码代表是连接成功，但是还没准备好发送数据，所以先返回为false，让程序有充足的时间进行判定   
                {
                    return false;
                }

                else//其他的都是连接不成功   
                {
                    return false;
                }
            }
        }
        #endregion
        #endregion
        
        #region UI
        /// <summary>
        /// If form cf is open, a Normal window is switched to Desktop and any other state is left
        /// as it is. Either way the handler returns without opening the layout dialog.
        /// </summary>
        private void btlayoutForm_Click(object sender, EventArgs e)
        {
            if (cf != null)
                if (!cf.IsDisposed)
                {
                    if (cf.WindowStage == WindowStage.Normal)
                        cf.WindowStage = WindowStage.Desktop;
                    else
                    {
                        
                    }
                    return;
                }
            
            // Otherwise a new layout dialog is built. If the ShowLayoutform_path_Name file exists,
            // it is loaded by simulating a buttonEx1 click; if not, the btnew_ok handler sets up a
            // new layout.
            ShowLayoutform = new ShowLayoutForm();
            showLayoutFormInit();
            if (File.Exists(ShowLayoutform_path_Name))
            {
                ShowLayoutform_buttonEx1_Click(ShowLayoutform.buttonEx1, null);
            }
            else
            {
                btnew_ok_Click(ShowLayoutform.btnew_ok, null);
            }
            // ShowDialog with this as owner blocks until the dialog closes, so the Refresh after
            // it runs only then.
            ShowLayoutform.ShowDialog(this);
            ShowLayoutform.Refresh();
        }
        /// <summary>
        /// Opens the student question form, after the same cf check as the layout button. An
        /// already open question form is raised from Normal to Desktop instead of being opened
        /// twice.
        /// </summary>
        private void btMsg_Ask_Click(object sender, EventArgs e)
        {
            try
            {
                if (cf != null)
                    if (!cf.IsDisposed)
                    {
                        if (cf.WindowStage == WindowStage.Normal)
                            cf.WindowStage = WindowStage.Desktop;
                        else
                        {

                        }
                        return;
                    }
                if (Str_StudentAskform != null)
                    if (!Str_StudentAskform.IsDisposed)
                    {
                        if (Str_StudentAskform.WindowStage == WindowStage.Normal)
                            Str_StudentAskform.WindowStage = WindowStage.Desktop;
                        return;
                    }
                    
                // After the new form is shown modeless, its enabled state is set to the inverse of
                // IsNoMsgLsitStat. Any exception in this handler is swallowed with no message.
                Str_StudentAskform = new Str_StudentAskForm();
                Str_StudentAskForm_Init();
                Str_StudentAskform.Show(this);

                if (Str_StudentAskform != null)
                    if (!Str_StudentAskform.IsDisposed)
                        SetStr_StudentAskform_Enabled(!AppSetZentatoId.Variables.IsNoMsgLsitStat);
            
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Passes the print request to DocPrint.
        /// </summary>
        private void btPrintImage_Click(object sender, EventArgs e)
        {
            DocPrint();
            
            
        }
        /// <summary>
        /// Opens or refreshes the black/white list form for the selected device. Its display name,
        /// the text before '=', must not be empty, so "=x" splits into an empty first part and
        /// returns.
        /// </summary>
        private void btShowBlackAndWhiteList_Click(object sender, EventArgs e)
        {
            if (treeDevices.SelectedNode == null) return;
            string[] node1 = treeDevices.SelectedNode.Text.ToString().Split('=');
            if (node1.Length < 2) return;
            StringBuilder UserDisplayName = new StringBuilder(MAX_PATH);
            UserDisplayName.Append(node1[0].ToString());
            if (UserDisplayName == null || UserDisplayName.ToString() == "")
                return;
            StringBuilder ss = new StringBuilder(MAX_PATH);
            StringBuilder path_blackList = new StringBuilder(MAX_PATH);
            path_blackList.Append(UserDisplayName.ToString());
            StringBuilder path_pgt_BlackList = new StringBuilder(MAX_PATH);
            // Two file paths are built from the name. For example, "Cam1" gives
            // setting\app\Cam1BlackList.pgt and setting\app\Cam1.pgt, each placed after
            // SettingIniFilePath and ".\"; ss is passed as an empty string.
            path_pgt_BlackList.Append(AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + path_blackList.ToString() + "BlackList.pgt");
            StringBuilder path_pgt = new StringBuilder(MAX_PATH);
            path_pgt.Append(AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + path_blackList.ToString() + ".pgt");
            // An open form is re-initialised with the new paths but not shown again. A null or
            // disposed form is recreated, initialised and shown.
            if (blackListform != null)
            {
                if (!blackListform.IsDisposed)
                {
                    BlackLIstFormInit(path_blackList.ToString(), ss.ToString(), path_pgt_BlackList.ToString(), path_pgt.ToString());
                }
                else
                {


                    blackListform = new BlackListForm();
                    BlackLIstFormInit(path_blackList.ToString(), ss.ToString(), path_pgt_BlackList.ToString(), path_pgt.ToString());
                    blackListform.Show();

                }
            }
            else
            {
                blackListform = new BlackListForm();
                BlackLIstFormInit(path_blackList.ToString(), ss.ToString(), path_pgt_BlackList.ToString(), path_pgt.ToString());
                blackListform.Show();
            }
        }
        /// <summary>
        /// Keeps one grouping form at a time: if one is open, the click does nothing and does not
        /// bring it forward.
        /// </summary>
        private void btGroupingMode_Click(object sender, EventArgs e)
        {
            if (groupingModeForm != null)
                if (!groupingModeForm.IsDisposed)
                    return;
            groupingModeForm = new GroupingModeForm();
            GroupingModeFormInit();
            groupingModeForm.Show();
        }

        #endregion
        #endregion


        /// <summary>
        /// Sends five UDP packets through mUdp. Each is built in the shared mSendBuf from the bytes
        /// 0x00, 0x82, 0x03 and a fourth byte, followed by the bytes of "0" under Encoding.Default.
        /// The first packet's fourth byte is 0x02 and the other four use 0x00, with Delay(VERTRES)
        /// after each send.
        /// </summary>
        private void ClosePushMode()
        {
            // mSendBuf is cleared before each packet is built so bytes from a previous packet are
            // never sent as a prefix.
            mSendBuf.Clear();
            byte lightBit = 0x00;
            mSendBuf.Add(lightBit);
            byte typeBit = 0x82;
            mSendBuf.Add(typeBit);
            byte cmd1 = 0x03;
            mSendBuf.Add(cmd1);
            byte cmd2 = 0x02;
            mSendBuf.Add(cmd2);
            byte[] contentdata = System.Text.Encoding.Default.GetBytes("0");
            mSendBuf.AddRange(contentdata);
            mUdp.Send(mSendBuf.ToArray());
            mSendBuf.Clear();
            Delay(VERTRES);


            lightBit = 0x00;
            mSendBuf.Add(lightBit);
            typeBit = 0x82;
            mSendBuf.Add(typeBit);
            cmd1 = 0x03;
            mSendBuf.Add(cmd1);
            cmd2 = 0x00;
            mSendBuf.Add(cmd2);
            contentdata = System.Text.Encoding.Default.GetBytes("0");
            mSendBuf.AddRange(contentdata);
            mUdp.Send(mSendBuf.ToArray());
            Delay(VERTRES);
            mSendBuf.Clear();

            lightBit = 0x00;
            mSendBuf.Add(lightBit);
            typeBit = 0x82;
            mSendBuf.Add(typeBit);
            cmd1 = 0x03;
            mSendBuf.Add(cmd1);
            cmd2 = 0x00;
            mSendBuf.Add(cmd2);
            contentdata = System.Text.Encoding.Default.GetBytes("0");
            mSendBuf.AddRange(contentdata);
            mUdp.Send(mSendBuf.ToArray());
            Delay(VERTRES);

            mSendBuf.Clear();

            lightBit = 0x00;
            mSendBuf.Add(lightBit);
            typeBit = 0x82;
            mSendBuf.Add(typeBit);
            cmd1 = 0x03;
            mSendBuf.Add(cmd1);
            cmd2 = 0x00;
            mSendBuf.Add(cmd2);
            contentdata = System.Text.Encoding.Default.GetBytes("0");
            mSendBuf.AddRange(contentdata);
            mUdp.Send(mSendBuf.ToArray());
            Delay(VERTRES);

            mSendBuf.Clear();
            lightBit = 0x00;
            mSendBuf.Add(lightBit);
            typeBit = 0x82;
            mSendBuf.Add(typeBit);
            cmd1 = 0x03;
            mSendBuf.Add(cmd1);
            cmd2 = 0x00;
            mSendBuf.Add(cmd2);
            contentdata = System.Text.Encoding.Default.GetBytes("0");
            mSendBuf.AddRange(contentdata);
            mUdp.Send(mSendBuf.ToArray());
            Delay(VERTRES);
            // isPushing is cleared only after all five sends.
            isPushing = false;
        }
        /// <summary>
        /// Acts only when mTeacherStatus is Moniting or Cammera; in any other state nothing is sent
        /// and isPushing keeps its value.
        /// </summary>
        private void ClosePullMode()//关闭拉流
        {
            if (mTeacherStatus == TeacherStatus.Moniting || mTeacherStatus == TeacherStatus.Cammera)
            {
                // The pull thread is aborted and isPushing is cleared first, then DelaySeconds(1)
                // waits before the stop packets go out.
                if (Pull_oThread != null)
                    Pull_oThread.Abort();
                isPushing = false;
                DelaySeconds(1);
                // Sends eleven packets in the same 0x00, 0x82, cmd1, cmd2, "0" layout. First comes
                // cmd1 0x04 with cmd2 0x02 once, then 0x00 four times; then cmd1 0x03 with cmd2
                // 0x02 once, then 0x00 five times. The 0x03 group matches ClosePushMode plus one
                // extra 0x00 packet.
                mSendBuf.Clear();
                byte lightBit = 0x00;
                mSendBuf.Add(lightBit);
                byte typeBit = 0x82;
                mSendBuf.Add(typeBit);
                byte cmd1 = 0x04;
                mSendBuf.Add(cmd1);
                byte cmd2 = 0x02;
                mSendBuf.Add(cmd2);
                byte[] contentdata = System.Text.Encoding.Default.GetBytes("0");
                mSendBuf.AddRange(contentdata);
                mUdp.Send(mSendBuf.ToArray());
                mSendBuf.Clear();
                Delay(VERTRES);

                lightBit = 0x00;
                mSendBuf.Add(lightBit);
                typeBit = 0x82;
                mSendBuf.Add(typeBit);
                cmd1 = 0x04;
                mSendBuf.Add(cmd1);
                cmd2 = 0x00;
                mSendBuf.Add(cmd2);
                contentdata = System.Text.Encoding.Default.GetBytes("0");
                mSendBuf.AddRange(contentdata);
                mUdp.Send(mSendBuf.ToArray());
                Delay(VERTRES);

                mSendBuf.Clear();

                lightBit = 0x00;
                mSendBuf.Add(lightBit);
                typeBit = 0x82;
                mSendBuf.Add(typeBit);
                cmd1 = 0x04;
                mSendBuf.Add(cmd1);
                cmd2 = 0x00;
                mSendBuf.Add(cmd2);
                contentdata = System.Text.Encoding.Default.GetBytes("0");
                mSendBuf.AddRange(contentdata);
                mUdp.Send(mSendBuf.ToArray());
                Delay(VERTRES);

                mSendBuf.Clear();

                lightBit = 0x00;
                mSendBuf.Add(lightBit);
                typeBit = 0x82;
                mSendBuf.Add(typeBit);
                cmd1 = 0x04;
                mSendBuf.Add(cmd1);
                cmd2 = 0x00;
                mSendBuf.Add(cmd2);
                contentdata = System.Text.Encoding.Default.GetBytes("0");
                mSendBuf.AddRange(contentdata);
                mUdp.Send(mSendBuf.ToArray());
                Delay(VERTRES);
                mSendBuf.Clear();

                lightBit = 0x00;
                mSendBuf.Add(lightBit);
                typeBit = 0x82;
                mSendBuf.Add(typeBit);
                cmd1 = 0x04;
                mSendBuf.Add(cmd1);
                cmd2 = 0x00;
                mSendBuf.Add(cmd2);
                contentdata = System.Text.Encoding.Default.GetBytes("0");
                mSendBuf.AddRange(contentdata);
                mUdp.Send(mSendBuf.ToArray());
                Delay(VERTRES);
                mSendBuf.Clear();

                lightBit = 0x00;
                mSendBuf.Add(lightBit);
                typeBit = 0x82;
                mSendBuf.Add(typeBit);
                cmd1 = 0x03;
                mSendBuf.Add(cmd1);
                cmd2 = 0x02;
                mSendBuf.Add(cmd2);
                contentdata = System.Text.Encoding.Default.GetBytes("0");
                mSendBuf.AddRange(contentdata);
                mUdp.Send(mSendBuf.ToArray());
                mSendBuf.Clear();
                Delay(VERTRES);

                lightBit = 0x00;
                mSendBuf.Add(lightBit);
                typeBit = 0x82;
                mSendBuf.Add(typeBit);
                cmd1 = 0x03;
                mSendBuf.Add(cmd1);
                cmd2 = 0x00;
                mSendBuf.Add(cmd2);
                contentdata = System.Text.Encoding.Default.GetBytes("0");
                mSendBuf.AddRange(contentdata);
                mUdp.Send(mSendBuf.ToArray());
                Delay(VERTRES);
                mSendBuf.Clear();

                lightBit = 0x00;
                mSendBuf.Add(lightBit);
                typeBit = 0x82;
                mSendBuf.Add(typeBit);
                cmd1 = 0x03;
                mSendBuf.Add(cmd1);
                cmd2 = 0x00;
                mSendBuf.Add(cmd2);
                contentdata = System.Text.Encoding.Default.GetBytes("0");
                mSendBuf.AddRange(contentdata);
                mUdp.Send(mSendBuf.ToArray());
                Delay(VERTRES);
                mSendBuf.Clear();

                lightBit = 0x00;
                mSendBuf.Add(lightBit);
                typeBit = 0x82;
                mSendBuf.Add(typeBit);
                cmd1 = 0x03;
                mSendBuf.Add(cmd1);
                cmd2 = 0x00;
                mSendBuf.Add(cmd2);
                contentdata = System.Text.Encoding.Default.GetBytes("0");
                mSendBuf.AddRange(contentdata);
                mUdp.Send(mSendBuf.ToArray());
                Delay(VERTRES);
                mSendBuf.Clear();

                lightBit = 0x00;
                mSendBuf.Add(lightBit);
                typeBit = 0x82;
                mSendBuf.Add(typeBit);
                cmd1 = 0x03;
                mSendBuf.Add(cmd1);
                cmd2 = 0x00;
                mSendBuf.Add(cmd2);
                contentdata = System.Text.Encoding.Default.GetBytes("0");
                mSendBuf.AddRange(contentdata);
                mUdp.Send(mSendBuf.ToArray());
                Delay(VERTRES);
                mSendBuf.Clear();

                lightBit = 0x00;
                mSendBuf.Add(lightBit);
                typeBit = 0x82;
                mSendBuf.Add(typeBit);
                cmd1 = 0x03;
                mSendBuf.Add(cmd1);
                cmd2 = 0x00;
                mSendBuf.Add(cmd2);
                contentdata = System.Text.Encoding.Default.GetBytes("0");
                mSendBuf.AddRange(contentdata);
                // The last packet has no Delay after it, and mSendBuf still holds its bytes
                // afterwards, so any later sender must clear the buffer first, as ClosePushMode
                // does.
                mUdp.Send(mSendBuf.ToArray());
            }
        }

    }
}
