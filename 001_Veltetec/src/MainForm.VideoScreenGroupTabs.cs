/*
 * Switches the video screen tab bar between groups of screens, and holds assorted helpers of the
 * main form. The tab handler first runs guards that can refuse a switch (recording, the btShow
 * state, an active push while monitoring) and put back the stored tab index. It then offers to
 * save unsaved edits in the selected drawing window, tears down the players and decoders, resets
 * the layout and starts the group picked by the tab through ScreenPlayGroup.
 * Save_Old_tabVideoScreen_SelectedIndex_ is the state shared between runs: it is written after a
 * successful switch and read by the guards that restore a previous tab. The other members are
 * standalone helpers for hex parsing, running a shell command, a UDP receive loop and WMI adapter
 * setup, plus handlers that lay out TabPicMes and the lbRecordTime label.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Veltetec.oTool;
using Veltetec.oComponent;
using System.IO;
using AForge.Video;
using System.Drawing.Imaging;
using System.Net;
using System.Diagnostics;
using System.Management;
using System.Security.Cryptography.X509Certificates;
using System.Net.Sockets;
using System.Net.Security;
using log4net;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.HSSF.Util;
using ThoughtWorks.QRCode.Codec;
using System.Collections.Concurrent;
using AxKoDrawLib;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Each step below either returns early after putting the tab bar back, or falls through to
        /// the next step. Every programmatic change to SelectedIndex is wrapped in a -= / += pair
        /// on this handler, so the assignment cannot re-enter this method.
        /// </summary>
        private void tabVideoScreen_SelectedIndexChanged(object sender, EventArgs e)
        {
            
            
                try
                {
                    // Outside single IP camera mode, the IsNoWag_tabVideoScreen_SelectedIndex flag
                    // turns any tab click into a no-op: the selection is cleared to -1, every tab
                    // button is shown unselected and nothing else runs.
                    if (!IsOneIPCamMode)
                    {
                        if (IsNoWag_tabVideoScreen_SelectedIndex)
                        {
                           
                            // Detached before SelectedIndex is set to -1, and attached again once
                            // the buttons are reset, so clearing the selection does not raise this
                            // handler again.
                            tabVideoScreen.SelectedIndexChanged -= tabVideoScreen_SelectedIndexChanged;
                            tabVideoScreen.SelectedIndex = -1;
                            string tagname = "oTool.Resources.sizecheng.";//设置按钮名字
                            
                            // Each control on the tab bar is cast with 'as'; a control that is not
                            // a TabButton gives null, the property access throws, and the catch at
                            // the end handles it.
                            for (int n = 0; n < tabVideoScreen.TabCount; n++)
                            {
                                (tabVideoScreen.Controls[n] as TabButton).Selected = false;
                            }
                            // The buttons are resized for the full TabCount, so the bar keeps its
                            // layout with nothing selected.
                            tabVideoScreen.ResizeTabButton(tabVideoScreen.TabCount);
                            tabVideoScreen.SelectedIndexChanged += tabVideoScreen_SelectedIndexChanged;
                            
                            return;
                        }
                    }
                    // While a recording runs, no switch is allowed. The bar goes back to the last
                    // tab that was switched to successfully, or to no selection when the stored
                    // index is -1. A message is then shown and the method returns.
                    if (is_recordVideoing_)
                    {
                        // A stored value of -1 means no earlier switch has been recorded, so there
                        // is no tab to go back to and the bar is cleared the same way as in the
                        // guard above.
                        if (Save_Old_tabVideoScreen_SelectedIndex_ == -1)
                        {
                           
                            tabVideoScreen.SelectedIndexChanged -= tabVideoScreen_SelectedIndexChanged;
                            tabVideoScreen.SelectedIndex = -1;

                            string tagname = "oTool.Resources.sizecheng.";//设置按钮名字
                            
                            for (int n = 0; n < tabVideoScreen.TabCount; n++)
                            {
                                (tabVideoScreen.Controls[n] as TabButton).Selected = false;
                            }
                            tabVideoScreen.ResizeTabButton(tabVideoScreen.TabCount);
                            tabVideoScreen.SelectedIndexChanged += tabVideoScreen_SelectedIndexChanged;
                            
                        }
                        else
                        {
                            tabVideoScreen.SelectedIndexChanged -= tabVideoScreen_SelectedIndexChanged;
                            tabVideoScreen.SelectedIndex = Save_Old_tabVideoScreen_SelectedIndex_;
                            tabVideoScreen.SelectedIndexChanged += tabVideoScreen_SelectedIndexChanged;
                            // Repaints the bar so the restored tab highlight appears at once.
                            tabVideoScreen.Refresh();
                        }

                        MsgFromIni2(71);
                        return;
                    }
                    // In document mode with the teacher camera showing, the MultipleScreen drawing
                    // state is reset before the switch: the result text, tags and both output
                    // lists are cleared, video drawing is ended and every window in wnds.KoWindows
                    // gets the same function mode.
                    if (frame.AppMode == AppMode.Doc && this.Visible && IsTeacherCamera)
                    {
                        FindControlSeting();

                        this.MultipleScreen.KoEntityOperate(20, 0);
                        tbResult.Text = "";
                        this.MultipleScreen.KoResetStatus();
                        this.MultipleScreen.KoDeleteAllTag();
                        MultipleScreen_output1.Clear();
                        MultipleScreen_delSave1.Clear();

                        this.MultipleScreen.KoExitAnyVideoDraw();
                        this.MultipleScreen.KoSetWorkingMode(4);
                        Delay(2);
                        foreach (var item in wnds.KoWindows)
                        {
                            item.KoSetFunctionMode(6);
                        }
                        this.MultipleScreen.KoSetFunctionMode(VERTRES);
                        this.MultipleScreen.KoSetMouseState(1);

                    }

                    // tt is the sender cast to TabBar and is read later for the chosen index; if
                    // the event comes from another control, tt is null and that later read throws
                    // into the catch.
                    TabBar tt = sender as TabBar;
                    IsHanYeizhoIng(false);
                    // A full collection and finalizer pass run before the players are torn down.
                    // On Windows NT, SetProcessWorkingSetSize with -1 for both sizes asks the OS
                    // to trim the process working set.
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                    if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    {
                        SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, -1, -1);
                    }//解决内存 存在 bug                   
                    // Removing a handler that is not attached does nothing, so the run of -= calls
                    // followed by a single += leaves each player with exactly one SizeChanged
                    // subscription, provided no more than twelve had built up.
                    for (int i = 0; i < wnds.VideoSourPlayerlist.Count; i++)
                    {
                        wnds.VideoSourPlayerlist[i].SizeChanged -= wnds_VideoSourPlayerlist_SizeChanged;
                        wnds.VideoSourPlayerlist[i].SizeChanged -= wnds_VideoSourPlayerlist_SizeChanged;
                        wnds.VideoSourPlayerlist[i].SizeChanged -= wnds_VideoSourPlayerlist_SizeChanged;
                        wnds.VideoSourPlayerlist[i].SizeChanged -= wnds_VideoSourPlayerlist_SizeChanged;
                        wnds.VideoSourPlayerlist[i].SizeChanged -= wnds_VideoSourPlayerlist_SizeChanged;
                        wnds.VideoSourPlayerlist[i].SizeChanged -= wnds_VideoSourPlayerlist_SizeChanged;
                        wnds.VideoSourPlayerlist[i].SizeChanged -= wnds_VideoSourPlayerlist_SizeChanged;
                        wnds.VideoSourPlayerlist[i].SizeChanged -= wnds_VideoSourPlayerlist_SizeChanged;
                        wnds.VideoSourPlayerlist[i].SizeChanged -= wnds_VideoSourPlayerlist_SizeChanged;
                        wnds.VideoSourPlayerlist[i].SizeChanged -= wnds_VideoSourPlayerlist_SizeChanged;
                        wnds.VideoSourPlayerlist[i].SizeChanged -= wnds_VideoSourPlayerlist_SizeChanged;
                        wnds.VideoSourPlayerlist[i].SizeChanged -= wnds_VideoSourPlayerlist_SizeChanged;
                        wnds.VideoSourPlayerlist[i].SizeChanged += wnds_VideoSourPlayerlist_SizeChanged;
                    }
                    // The chained assignment sets IsTeacherCamera to false and hides both the
                    // FitMirror and bt180 buttons, since a C# assignment yields the assigned
                    // value.
                    DoctheLowerToolbar.FitMirror.Visible = DoctheLowerToolbar.bt180.Visible = IsTeacherCamera = false;

                    // The selected window's label text must parse as an int. It is the index into
                    // frame.CurFilePath and frame.rotateDegree, and a non-numeric label throws and
                    // ends up in the catch below.
                    int CurView_id = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                    // A nonzero result leads to a prompt whose answer picks the branch: 0 and 3
                    // leave the window as it is, 2 discards its content, 1 saves it. Any other
                    // value also falls through and the switch goes on.
                    if (wnds.KoWindows[wnds.SelectedWindowIndex].KoCheckModify() != 0)
                    {
                        switch (MsgFromIni2(VK_ESCAPE))
                        {
                            case 0:
                            case 3:
                                break;
                            case 2:
                                // Discarding resets the window parameters, opens an empty document
                                // and clears the stored path and rotation of this view, so it is
                                // not treated as backed by a file later.
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(0x48, 0, 3);
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(string.Empty, -1);
                                frame.CurFilePath[CurView_id] = string.Empty;
                                frame.rotateDegree[CurView_id] = 0;
                                break;
                            case 1:
                                // With no stored path, a save dialog filtered to jpg, bmp, png and
                                // pdf opens in PictureSavePath. If the user cancels, nothing is
                                // written and the switch still goes on.
                                if (string.IsNullOrEmpty(frame.CurFilePath[CurView_id]))
                                {
                                    string sFilter = "*.jpg|*.jpg|*.bmp|*.bmp|*.png|*.png|*.pdf|*.pdf";
                                    saveFileDialog.InitialDirectory = frame.PictureSavePath;
                                    saveFileDialog.Filter = sFilter;
                                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                                    {
                                        // An existing file at the chosen name is first removed
                                        // through olv.DelteFilesFromFilePath, then KoSaveFile
                                        // writes the new one.
                                        if (File.Exists(saveFileDialog.FileName))
                                        {
                                            string saveFileDialog_FilterNmae = saveFileDialog.FileName;
                                            olv.DelteFilesFromFilePath(saveFileDialog_FilterNmae);
                                        }
                                        wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(saveFileDialog.FileName, 0);
                                        // Only a file saved straight into PictureSavePath or
                                        // PDFSavePath is added to the list view and remembered as
                                        // this view's path. The test is exact string equality with
                                        // Path.GetDirectoryName, so a stored folder that differs
                                        // in case or has a trailing separator does not match; the
                                        // file is still written, but the path stays empty.
                                        if ((Path.GetDirectoryName(saveFileDialog.FileName) == frame.PictureSavePath) || (Path.GetDirectoryName(saveFileDialog.FileName) == frame.PDFSavePath))
                                        {
                                            olv.LoadDoc2ListView(saveFileDialog.FileName, IntPtr.Zero);
                                            frame.CurFilePath[CurView_id] = saveFileDialog.FileName;
                                        }
                                    }
                                }
                                else
                                {
                                    // With a stored path, the window is saved over that file, and
                                    // olv is told the file changed so its listing can update.
                                    KoSaveExistingFile(frame.CurFilePath[CurView_id]);
                                    olv.WhenFileBeChangedInFolder(frame.CurFilePath[CurView_id]);
                                }
                                break;
                        }
                    }
                    // When btShow is selected, the switch is refused after the message: the
                    // camera, push, pull and tab controls and the form are enabled again, any open
                    // LoginMsgform is closed, and the tab bar goes back to the stored index.
                    if (btShow.Selected)
                    {
                        MsgFromIni2(93);

                        btTeacherCamera.Enabled  = tabVideoScreen.Enabled = btCamera.Enabled = btPush.Enabled = btPull.Enabled = true;
                        this.Enabled = true;
                        if (LoginMsgform != null) if (!LoginMsgform.IsDisposed) LoginMsgform.Close();
                        if (btCamera.Selected) btCamera.Selected = true;
                        if (btPull.Selected) btPull.Selected = true;
                        if (btPush.Selected) btPush.Selected = true;
                        if (btTeacherCamera.Selected) btTeacherCamera.Selected = true;
                        btShow.Selected = true;
                        tabVideoScreen.SelectedIndexChanged -= tabVideoScreen_SelectedIndexChanged;
                        tabVideoScreen.SelectedIndex = Save_Old_tabVideoScreen_SelectedIndex_;
                        tabVideoScreen.SelectedIndexChanged += tabVideoScreen_SelectedIndexChanged;
                        return;
                    }
                    // While monitoring with a live push handle on the first relay, the user is
                    // asked first. Answers 0 and 2 cancel the switch the same way as the btShow
                    // path. Answer 1 runs the push button's click handler and goes on. Any other
                    // answer goes on without touching the push.
                    if ((mTeacherStatus == TeacherStatus.Moniting))
                    {
                        if (pushrelays[0] != null)
                        {
                            var pushrelay = pushrelays[0];
                            if (pushrelay.GetPushHandle() != IntPtr.Zero)
                            {
                                switch (MsgFromIni2(0x63))
                                {
                                    case 0:
                                        ((TipButton)(btTeacherCamera)).Enabled = tabVideoScreen.Enabled = btCamera.Enabled = btPush.Enabled = btPull.Enabled = true;
                                        this.Enabled = true;
                                        if (LoginMsgform != null) if (!LoginMsgform.IsDisposed) LoginMsgform.Close();
                                        if (btCamera.Selected) btCamera.Selected = true;
                                        if (btPull.Selected) btPull.Selected = true;
                                        if (btPush.Selected) btPush.Selected = true;
                                        if (btTeacherCamera.Selected) btTeacherCamera.Selected = true;
                                        tabVideoScreen.SelectedIndexChanged -= tabVideoScreen_SelectedIndexChanged;
                                        tabVideoScreen.SelectedIndex = Save_Old_tabVideoScreen_SelectedIndex_;
                                        tabVideoScreen.SelectedIndexChanged += tabVideoScreen_SelectedIndexChanged;
                                        return;
                                    case 2:
                                        ((TipButton)(btTeacherCamera)).Enabled = tabVideoScreen.Enabled = btCamera.Enabled = btPush.Enabled = btPull.Enabled = true;
                                        this.Enabled = true;
                                        if (LoginMsgform != null) if (!LoginMsgform.IsDisposed) LoginMsgform.Close();
                                        if (btCamera.Selected) btCamera.Selected = true;
                                        if (btPull.Selected) btPull.Selected = true;
                                        if (btPush.Selected) btPush.Selected = true;
                                        if (btTeacherCamera.Selected) btTeacherCamera.Selected = true;
                                        tabVideoScreen.SelectedIndexChanged -= tabVideoScreen_SelectedIndexChanged;
                                        tabVideoScreen.SelectedIndex = Save_Old_tabVideoScreen_SelectedIndex_;
                                        tabVideoScreen.SelectedIndexChanged += tabVideoScreen_SelectedIndexChanged;
                                        return;
                                    case 1:
                                        btPush_Click(btPush, null);
                                        btPush.Refresh();
                                        break;
                                }
                             
                            }
                           
                        }
                    }
                    // If the first player is showing the first teacher IP camera, the current
                    // paths are kept in BackUp_Teacher_CurFilePath. Every window is then reset to
                    // an empty document at the default scale, and each non-null path entry is
                    // blanked.
                    btTeacherCamera.Selected = false;
                    if (hw_Players[0] != null&& mTeacherIPCam.Count>0)
                    {
                        if (hw_Players[0].IP != null)
                        {
                            if (hw_Players[0].IP.ToString() == mTeacherIPCam[0].szIp.ToString())
                            {
                                frame.BackUp_Teacher_CurFilePath = frame.CurFilePath;
                                foreach (var item in wnds.KoWindows)
                                {
                                    item.KoSetParam(0x48, 0, defaultScalePosition);//play视频缩放  
                                    item.KoNewDocument(string.Empty, -1);
                                }
                                for (int i = 0; i < frame.CurFilePath.Length; i++)
                                {
                                    if (frame.CurFilePath[i] != null) frame.CurFilePath[i] = "";
                                }

                            }
                        }
                    }
                 

                    // From here on the per-view paths come from BackUp_Sduit_CurFilePath, whatever
                    // set was active before.
                    frame.CurFilePath = frame.BackUp_Sduit_CurFilePath;
                   
                    bidu_Player_Rest();
                    // Each hw_Players slot has its player view and name label hidden. A slot with
                    // a decoder context has it destroyed, the pointer zeroed so a later pass does
                    // not destroy it again, and IsPlaying cleared. VideoSourPlayerlist and
                    // lbDisplayUserNameList need at least hw_Players.Length entries, or the index
                    // throws into the catch.
                    for (int i = 0; i < hw_Players.Length; i++)
                    {
                        wnds.VideoSourPlayerlist[i].Visible = false;
                        wnds.lbDisplayUserNameList[i].Visible = false;

                        if (hw_Players[i] != null)
                        {
                            if (hw_Players[i].m_pH264DecCtxl != IntPtr.Zero)
                            {
                                Decode_DestroyCtrl(hw_Players[i].m_pH264DecCtxl);
                                hw_Players[i].m_pH264DecCtxl = IntPtr.Zero;
                                hw_Players[i].IsPlaying = false;
                            }
                        }
                    }
                    // The layout is forced back to MaxScreenCount windows, and the bt35Screen
                    // button is enabled and selected to match.
                    if (wnds.ScreenNumber != MaxScreenCount) wnds.ScreenNumber = MaxScreenCount;
                    btMeause_t.Visible = false;
                    Delay(MAX_PULL_ADDR_NUM);
                    DoctheLowerToolbar.bt35Screen.Enabled = true;
                    DoctheLowerToolbar.bt35Screen.Selected = true;
                    foreach (AxKoDraw item in wnds.KoWindows)
                    {
                        item.KoEnableMouseKey(0x1d);
                    }
                    DoctheLowerToolbar.bt2Screen.Enabled = DoctheLowerToolbar.Bt4Screen.Enabled = DoctheLowerToolbar.bt35Screen.Enabled = true;
                    // Indices 0 to 8 each store the index in mScreenPlayGroup, abort
                    // NewCamerAutoOpen if it is set, and call ScreenPlayGroup between two short
                    // delays. Choosing the third tab gives SelectedIndex 2, so mScreenPlayGroup
                    // becomes 2. Any other index, such as -1, starts no group but still runs the
                    // steps after this chain.
                    if (tt.SelectedIndex == 0)
                    {
                        mScreenPlayGroup = 0;
                        if (NewCamerAutoOpen != null) NewCamerAutoOpen.Abort();
                        Delay(1);
                        ScreenPlayGroup();
                        Delay(1);
                    }
                    else if (tt.SelectedIndex == 1)
                    {
                        mScreenPlayGroup = 1;
                        if (NewCamerAutoOpen != null) NewCamerAutoOpen.Abort();
                        Delay(1);
                        ScreenPlayGroup();
                        Delay(1);
                    }
                    else if (tt.SelectedIndex == 2)
                    {
                        mScreenPlayGroup = 2;
                        if (NewCamerAutoOpen != null) NewCamerAutoOpen.Abort();
                        Delay(1);
                        ScreenPlayGroup();
                        Delay(1);
                    }
                    else if (tt.SelectedIndex == 3)
                    {
                        mScreenPlayGroup = 3;
                        if (NewCamerAutoOpen != null) NewCamerAutoOpen.Abort();
                        Delay(1);
                        ScreenPlayGroup();
                        Delay(1);
                    }
                    else if (tt.SelectedIndex == 4)
                    {
                        mScreenPlayGroup = 4;
                        if (NewCamerAutoOpen != null) NewCamerAutoOpen.Abort();
                        Delay(1);
                        ScreenPlayGroup();
                        Delay(1);
                    }
                    else if (tt.SelectedIndex == 5)
                    {
                        mScreenPlayGroup = 5;
                        if (NewCamerAutoOpen != null) NewCamerAutoOpen.Abort();
                        Delay(1);
                        ScreenPlayGroup();
                        Delay(1);
                    }
                    else if (tt.SelectedIndex == 6)
                    {
                        mScreenPlayGroup = 6;
                        if (NewCamerAutoOpen != null) NewCamerAutoOpen.Abort();
                        Delay(1);
                        ScreenPlayGroup();
                        Delay(1);
                    }
                    else if (tt.SelectedIndex == 7)
                    {
                        mScreenPlayGroup = 7;
                        if (NewCamerAutoOpen != null) NewCamerAutoOpen.Abort();
                        Delay(1);
                        ScreenPlayGroup();
                        Delay(1);
                    }
                    else if (tt.SelectedIndex == 8)
                    {
                        mScreenPlayGroup = 8;
                        if (NewCamerAutoOpen != null) NewCamerAutoOpen.Abort();
                        Delay(1);
                        ScreenPlayGroup();
                        Delay(1);
                    }
                    // The bt35Screen Click handler is detached while the button is selected and
                    // repainted, so mn35Screen_Click is not attached during these programmatic
                    // changes.
                    DoctheLowerToolbar.Bt35Screen.Click -= mn35Screen_Click;
                    DoctheLowerToolbar.bt35Screen.Selected = true;
                    DoctheLowerToolbar.bt35Screen.Refresh();
                    DoctheLowerToolbar.Bt35Screen.Click += mn35Screen_Click;
                    // The new index is stored after the group has started; the guards at the top
                    // restore this value when they refuse a later switch.
                    Save_Old_tabVideoScreen_SelectedIndex_ = tabVideoScreen.SelectedIndex;
                    DelaySeconds(2);
                    // Turned back on after a two second pause; it was turned off before the
                    // teardown began.
                    IsHanYeizhoIng(true);
                    if (LoginMsgform != null) if (!LoginMsgform.IsDisposed) LoginMsgform.Close();
                    if (btCamera.Selected) btCamera.Selected = true;
                    if (btPull.Selected) btPull.Selected = true;
                    if (btPush.Selected) btPush.Selected = true;
                    if (btTeacherCamera.Selected) btTeacherCamera.Selected = true;
                    // While monitoring, every layout button and the list button stay disabled
                    // after the switch, so the layout cannot be changed.
                    if (mTeacherStatus == TeacherStatus.Moniting)
                    {
                        DoctheLowerToolbar.Bt1Screen.Enabled = DoctheLowerToolbar.Bt2Screen.Enabled = DoctheLowerToolbar.Bt4Screen.Enabled = DoctheLowerToolbar.Bt35Screen.Enabled = false;
                        btRighTop_tList.Enabled = false;
                    }

                    // In Cammera state the list button is enabled only for a single-screen layout.
                    // Unless ScreenPlayGroup changed it, ScreenNumber here is the MaxScreenCount
                    // set above.
                    if (mTeacherStatus == TeacherStatus.Cammera)//控制
                    {
                        if (wnds.ScreenNumber != 1)
                        {
                            btRighTop_tList.Enabled = false;
                        }
                        else
                        {
                           
                            btRighTop_tList.Enabled = true;
                        }
                    }
                    // As the last step of a successful switch, the btDrag click handler runs with
                    // btDrag as sender.
                    DocfulldrawTool2BtDrag_Click(btDrag, null);

                }
                catch (Exception ex)
                {
                    // The failure is logged with log4net. The handler is then detached and
                    // attached again, so it ends up attached exactly once even if the exception
                    // came while a guard had it detached.
                    LogManager.GetLogger(typeof(MainForm)).Error("tabVideoScreen_SelectedIndexChanged", ex);
                    tabVideoScreen.SelectedIndexChanged -= tabVideoScreen_SelectedIndexChanged;
                    tabVideoScreen.SelectedIndexChanged += tabVideoScreen_SelectedIndexChanged;
                }
         
        }

        /// <summary>
        /// Spaces are removed, then each pair of characters is parsed as one base-16 byte. "0A FF"
        /// becomes "0AFF" and gives {0x0A, 0xFF}. An empty string throws before any parsing. A
        /// string of only spaces gives an empty array. An odd number of digits makes the last
        /// Substring call throw, and non-hex characters make Convert.ToByte throw.
        /// </summary>
        public static byte[] HexStringToByteArray(String s)
        {
            if (s.Length == 0) throw new Exception("将16进制字符串转换成字节数组时出错，错误信息：被转换的字符串长度为0。");
            s = s.Replace(" ", "");
            byte[] Array = new byte[s.Length / 2];
            for (int i = 0; i < s.Length; i += 2)
                Array[i / 2] = Convert.ToByte(s.Substring(i, 2), 16);
            return Array;
        }

        /// <summary>
        /// Example: " dir &amp;&amp; " is trimmed to "dir &amp;&amp;", loses its trailing
        /// ampersands to become "dir ", and is sent as "dir &amp;exit".
        /// </summary>
        public static void RunCmd(string cmd, out string output)
        {
            // The incoming command is normalized with a trailing "&exit", so the shell ends after
            // running it. output holds what the shell wrote to standard output.
            cmd = cmd.Trim().TrimEnd('&') + "&exit";

            using (Process p = new Process())
            {
                // CmdPath selects the shell that runs the command. Standard input, output and
                // error are redirected, and UseShellExecute must be false for that redirection to
                // work.
                p.StartInfo.FileName = CmdPath;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardInput = true;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.CreateNoWindow = false;
                p.Start();

                p.StandardInput.WriteLine(cmd);
                // Closing standard input flushes the written line and ends the shell's input, so
                // it runs the command and then exits.
                p.StandardInput.AutoFlush = true;
                p.StandardInput.Close();
                // ReadToEnd returns only once the shell closes its output, which happens when it
                // exits.
                output = p.StandardOutput.ReadToEnd();

                // Blocks until the shell process exits, which it does after the command and the
                // appended exit have run.
                p.WaitForExit();
                p.Close();
            }
        }
        /// <summary>
        /// Receive blocks the calling thread until a datagram arrives on listenPort. Each
        /// datagram's first four bytes are read as numbers, and the rest is decoded as UTF-8 into
        /// msg. The loop ends on an empty datagram or on any exception, including a datagram of one
        /// to three bytes whose byte indexing throws. The finally block always closes the socket.
        /// </summary>
        public void StartCheckIPadMsg()
        {
            bool stopThread = false;
            System.Text.Encoding ASCII = System.Text.Encoding.ASCII;
            System.Text.Encoding Unicode = System.Text.Encoding.Unicode;
            UdpClient m_UdpClientMsg = new UdpClient(listenPort);
            // endP starts as listenHostIP, but each Receive call overwrites it with the sender's
            // address and port.
            IPEndPoint endP = new IPEndPoint(IPAddress.Parse(listenHostIP), listenPort);
            try
            {
                while (!stopThread)
                {
                    byte[] b = m_UdpClientMsg.Receive(ref endP);
                    if (b.Length < 1)
                        return;
                    string t1 = b[0].ToString();
                    string t2 = b[1].ToString();
                    string t3 = b[2].ToString();
                    string t4 = b[3].ToString();
                    byte[] bbmm = new byte[(b.Length - 4)];
                    Array.Copy(b, 4, bbmm, 0, (b.Length - 4));
                    string msg = System.Text.Encoding.UTF8.GetString(bbmm);//字节数组转换成中文或日文字符串 
                }
            }
            catch (Exception ex)
            {

            }
            finally
            {
                m_UdpClientMsg.Close();
            }
        }
        //选音频
        private void combox_auido_input_devices__SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cmbx = sender as ComboBox;
            // The chosen input device index is kept in the shared settings; it is -1 when the
            // combo box has no selection.
            AppSetZentatoId.Variables.combox_auido_input_devices_SelectedIndex = cmbx.SelectedIndex;
        }



        /// <summary>
        /// 设置网络适配器的IP等地址
        /// </summary>
        private static void SetNetworkAdapter()
        {
            ManagementBaseObject inPar = null;
            ManagementBaseObject outPar = null;
            // Uses WMI to go through the network adapter configurations. Only the first adapter
            // with IP enabled is changed, because the loop breaks after it.
            ManagementClass wmi = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection moc = wmi.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                if (!(bool)mo["IPEnabled"])
                    continue;

                //设置IP地址和子网掩码
                inPar = mo.GetMethodParameters("EnableStatic");
                inPar["IPAddress"] = new string[] { NetAddress("LocalIP")};
                inPar["SubnetMask"] = new string[] { "255.255.255.0" };
                outPar = mo.InvokeMethod("EnableStatic", inPar, null);

                //设置网关地址
                inPar = mo.GetMethodParameters("SetGateways");
                // The default gateway is set to the same LocalIP address as the adapter itself.
                inPar["DefaultIPGateway"] = new string[] { NetAddress("LocalIP") };

                outPar = mo.InvokeMethod("SetGateways", inPar, null);

                //设置DNS地址
                inPar = mo.GetMethodParameters("SetDNSServerSearchOrder");
                // Two DNS servers are set in search order: Dns1 first, then Dns2.
                inPar["DNSServerSearchOrder"] = new string[] { NetAddress("Dns1"), NetAddress("Dns2") };

                outPar = mo.InvokeMethod("SetDNSServerSearchOrder", inPar, null);
                break;
            }

        }
        private void TopMsgText_VisibleChanged(object sender, EventArgs e)
        {
        }

        private void lbConnectWifi_VisibleChanged(object sender, EventArgs e)
        {
        }

        private void pnBot_MouseMove(object sender, MouseEventArgs e)
        {
            Point pt2 = Cursor.Position;
            // The cursor position is in screen coordinates. It is packed into lParam by
            // Util.PostionToLparam, and the hit-test code comes from Util.DecideHTCode, before the
            // message is sent to the form's own handle.
            Win32.SendMessage(Handle, 160, Util.DecideHTCode(this, pt2), Util.PostionToLparam(pt2.X, pt2.Y));
        }

        private void spEx1_LocationChanged(object sender, EventArgs e)
        {

        }

        private void btIsVideoParam_Click_1(object sender, EventArgs e)
        {

        }
        private void mn9split_Opening(object sender, CancelEventArgs e)
        {
            // Every time the split menu opens, all four layout items are enabled again, whatever
            // state they were left in.
            mn1Screen.Enabled = true;
            mn2Screen.Enabled = true;
            mn4Screen.Enabled = true;
            mn9Screen.Enabled = true;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
        }

        private void panelEx2_Resize(object sender, EventArgs e) { 
                // UI_mode 1 lets TabPicMes fill the whole panel and hides both buttons. UI_mode 0
                // leaves a strip of btTabPicMes_1.Height at the bottom and puts the two buttons
                // side by side in it. With a panel 301 wide, each button is 150 wide and the
                // second starts at x 150, leaving one pixel uncovered. Any other mode changes
                // nothing.
                if (UI_mode == 1)
                {
                    this.TabPicMes.Location = new Point(0, 0);
                    this.TabPicMes.Size = new Size(panelEx2.Width, panelEx2.Height);
                    btTabPicMes_1.Visible = btTabPicMes_2.Visible = false;
                }
                else if (UI_mode == 0)
                {
                    this.TabPicMes.Location = new Point(0, 0);
                    this.TabPicMes.Size = new Size(panelEx2.Width, panelEx2.Height - btTabPicMes_1.Height);
                    btTabPicMes_1.Location = new Point(0, TabPicMes.Location.Y + TabPicMes.Height);
                    btTabPicMes_1.Width = panelEx2.Width / 2;
                    btTabPicMes_2.Location = new Point(btTabPicMes_1.Location.X + btTabPicMes_1.Width, btTabPicMes_1.Location.Y);
                    btTabPicMes_2.Width = btTabPicMes_1.Width;
                }
        }

        private void spEx3_Panel2_Resize(object sender, EventArgs e)
        {

        }

        private void Page16_SizeChanged(object sender, EventArgs e)
        {

           
        }

        private void btFileManageForm_LocationChanged(object sender, EventArgs e)
        {
            // Runs only while lbRecordTime is visible. Top_Height centres the label on
            // btFileManageForm's height even when it is placed next to another button. With a
            // button 40 high and a label 30 high, it gives 20 - 15 = 5.
            if (lbRecordTime.Visible)
            {
                int Top_Height = btFileManageForm.Height / 2 - lbRecordTime.Height / 2;
                // In hudong_mode 0 the label sits left of btMsg_Ask and overlaps it by 5 pixels.
                // Otherwise it sits 5 pixels left of btSelectIPcam when that button is visible, or
                // else 5 pixels left of btFileManageForm.
                if (hudong_mode == 0) lbRecordTime.Location = new Point(btMsg_Ask.Location.X - lbRecordTime.Width+5, btMsg_Ask.Location.Y + Top_Height);
                else
                {
                    if (btSelectIPcam.Visible) lbRecordTime.Location = new Point(btSelectIPcam.Location.X - lbRecordTime.Width - 5, btSelectIPcam.Location.Y + Top_Height);
                    else lbRecordTime.Location = new Point(btFileManageForm.Location.X - lbRecordTime.Width - 5, btFileManageForm.Location.Y + Top_Height);
                }
            }
        }

       

        private void lbRecordTime_VisibleChanged(object sender, EventArgs e)
        {
            // Detaching before attaching keeps exactly one LocationChanged subscription, however
            // many times the label is shown or hidden.
            btFileManageForm.LocationChanged -= btFileManageForm_LocationChanged;
            btFileManageForm.LocationChanged += btFileManageForm_LocationChanged;
            // Runs on both show and hide. A new Font is made each time from frame.CurFont's name,
            // 30 points when IsImageMode is 2 and 20 points otherwise.
            if (IsImageMode == 2)
            {
                lbRecordTime.Font = new Font(frame.CurFont.Name, 30);
            }
            else
            {
                lbRecordTime.Font = new Font(frame.CurFont.Name, 20);
            }
            
            lbRecordTime.ForeColor = Color.Red;
            lbRecordTime.BackColor = btMsg_Ask.BackColor;
            // Top_Height is computed after the font is set, so it uses the label's height at that
            // point; the placement rules match the LocationChanged handler, but here they run even
            // when the label becomes hidden.
            int Top_Height = btFileManageForm.Height / 2 - lbRecordTime.Height / 2;
            if (hudong_mode == 0)
            {
                lbRecordTime.Location = new Point(btMsg_Ask.Location.X - lbRecordTime.Width+5, btMsg_Ask.Location.Y + Top_Height);
            }
            else
            {
                if (btSelectIPcam.Visible) lbRecordTime.Location = new Point(btSelectIPcam.Location.X - lbRecordTime.Width - 5, btSelectIPcam.Location.Y + Top_Height);
                else lbRecordTime.Location = new Point(btFileManageForm.Location.X - lbRecordTime.Width - 5, btFileManageForm.Location.Y + Top_Height);
            }
        }
    }
}
