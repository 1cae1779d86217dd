/*
 * Handles the teacher-side toolbar of the main form: starting and stopping the teacher's video
 * push, and toggling the hand-raise, parameter-freeze and display flags. It also covers the
 * whiteboard eraser and clear actions, resetting student display names and deleting local
 * whiteboard files. Push start and stop, and the hand-raise toggle, talk to students by filling
 * the shared mSendBuf list and passing it to mUdp.Send. Each packet is a command byte 0, a message
 * byte 130, a type byte, a player-id byte, then a text payload. mSendBuf is cleared before every
 * packet, so each packet is built and sent in full before the next one starts. Toggle handlers
 * flip a flag, swap the button icon between icon sets 2 and 3, write the flag to the product's ini
 * file under the AdsetForm section, and then broadcast it where a sender exists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Veltetec.oComponent.FormEx;
using Veltetec.oTool;
using Veltetec.oComponent;
using System.Text;
using System.Net.Sockets;
using System.Media;
using System.Net.NetworkInformation;
using System.Management;
using System.Threading;
using ThoughtWorks.QRCode.Codec;
using System.Security.Cryptography;
using System.IO;
using System.Web;
using NPOI.HSSF.UserModel;
namespace Veltetec
{
    partial class MainForm
    {
		//推流
		private void btPush_Click(object sender, EventArgs e)
        {
            // Any exception ends the whole handler here with no message, and the steps after the
            // point of failure do not run.
            try
            {
                // While the waiting form is still open, a click only takes that form out of its
                // pinned state and returns, so a second push cannot start from under it.
                if (Waitforit_frm != null && !Waitforit_frm.IsDisposed)
                {
                    if (Waitforit_frm.WindowStage == WindowStage.图钉)
                        Waitforit_frm.WindowStage = WindowStage.普通;

                    return;
                }

                // Forcing a collection, then calling SetProcessWorkingSetSize with -1 and -1, asks
                // Windows to trim the process working set before the stream work starts.
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, -1, -1);
                }

                // These controls stay disabled while the handler runs, and every return path below
                // turns them back on with the same five-control assignment.
                btPull.Enabled = btPush.Enabled = btCamera.Enabled = tabVideoScreen.Enabled = btTeacherCamera.Enabled = false;
                // Only relay slot 0 is used, so the bounds check against MAX_PUSH_NUM only returns
                // early when that constant is zero or less.
                int i = 0;
                if (i < 0 || i >= MAX_PUSH_NUM)
                {
                    btPull.Enabled = btPush.Enabled = btCamera.Enabled = tabVideoScreen.Enabled = btTeacherCamera.Enabled = true;
                    if (btCamera.Selected) btCamera.Selected = true;
                    if (btPull.Selected) btPull.Selected = true;
                    if (btPush.Selected) btPush.Selected = true;
                    if (btTeacherCamera.Selected) btTeacherCamera.Selected = true;
                    return;
                }
                // A push is refused while the black-screen button is selected; message 127 is
                // shown and the controls are restored.
                if (btBlackScreen.Selected)
                {
                    MsgFromIni2(127);
                    btPull.Enabled = btPush.Enabled = btCamera.Enabled = tabVideoScreen.Enabled = btTeacherCamera.Enabled = true;
                    if (btCamera.Selected) btCamera.Selected = true;
                    if (btPull.Selected) btPull.Selected = true;
                    if (btPush.Selected) btPush.Selected = true;
                    if (btTeacherCamera.Selected) btTeacherCamera.Selected = true;
                    return;
                }
                // The relay wrapper is created on the first click and kept in PushRelays, so later
                // clicks find the same object and read its push handle.
                if (PushRelays[i] == null)
                {
                    PushRelays[i] = new SmartRelayDemo.nt_stream_relay_wrapper();
                }

                SmartRelayDemo.nt_stream_relay_wrapper pushrelay = PushRelays[i];
                // RTSP mode is only copied onto the relay when it is on; a wrapper that already
                // had it on keeps it after the form turns it off.
                if (IsRtspMode)
                {
                    pushrelay.IsRtspMode = IsRtspMode;
                }
                // A zero push handle means no push is running, so this branch starts one; a
                // non-zero handle sends control to the stop branch further down.
                if (pushrelay.GetPushHandle() == IntPtr.Zero)
                {
                 
                    
                    if (pushrelay.GetPushHandle() == IntPtr.Zero)
                    {
                        // A leftover selection form is closed first, then a new one is set up by
                        // ToSelectPullformInit and shown modally, so this line blocks until the
                        // user closes it.
                        if (toSelcetPullCountform != null && !toSelcetPullCountform.IsDisposed) toSelcetPullCountform.Close();
                        toSelcetPullCountform = new toSelcetPullCountForm();
                        ToSelectPullformInit();
                        toSelcetPullCountform.ShowDialog(this);
                        toSelcetPullCountform = null;

                        // Because the field was set to null just before, the loop condition is
                        // false after the first pass, so Delay runs once.
                        do
                        {
                            Delay(MAX_PULL_ADDR_NUM);
                        }
                        while (toSelcetPullCountform != null);
                        // The selection form's OK flag is read only after the dialog has closed;
                        // without OK, the controls are restored and nothing is pushed.
                        if (Is_toSelcetPullCountform_btOK == false)
                        {
                            btPull.Enabled = btPush.Enabled = btCamera.Enabled = tabVideoScreen.Enabled = btTeacherCamera.Enabled = true;
                            if (btCamera.Selected) btCamera.Selected = true;
                            if (btPull.Selected) btPull.Selected = true;
                            if (btPush.Selected) btPush.Selected = true;
                            if (btTeacherCamera.Selected) btTeacherCamera.Selected = true;
                            return;
                        }
                    }

                    // The teacher's stream goes to the RTMP server on this machine, named as the
                    // cameras' streams there (hls/ip and the address's last number).
                    mTeacherURL = "rtmp://" + HostIP.ToString() + ":1935/hls/ip" + HostIP.ToString().Split('.')[3];
                    if (!pushrelay.StartPush(mTeacherURL))
                    {
                        btPull.Enabled = btPush.Enabled = btCamera.Enabled = tabVideoScreen.Enabled = btTeacherCamera.Enabled = true;
                        if (btCamera.Selected) btCamera.Selected = true;
                        if (btPull.Selected) btPull.Selected = true;
                        if (btPush.Selected) btPush.Selected = true;
                        if (btTeacherCamera.Selected) btTeacherCamera.Selected = true;
                        isPushing = false;
                        return;
                    }

                    //教师推流同时要将当前播放的教师/学生流的ip地址发送给所有链接上的学生
                    //发送教师url和播放的学生url给学生


                    if (mTeacherStatus == TeacherStatus.Moniting)
                    {
                        // When monitoring with no connected phones, only the teacher URL is sent
                        // to students.
                        if (PhoneList.Count == 0) mTeacherAndStaduURL = mTeacherURL;
                        // In monitoring mode, the URL sent to students becomes
                        // teacherURL#studentURL for the phone shown in the selected window.
                        string curVideoInMinitingPhoneIp = "";

                        // Window labels hold 1-based numbers, so label "3" maps to PhoneList[2],
                        // and the guard on the next line needs Count to be at least 3.
                        int radioIndex = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                        if (PhoneList.Count >= radioIndex)
                        {
                            if (PhoneList[radioIndex - 1] != null)
                            {
                                curVideoInMinitingPhoneIp = PhoneList[radioIndex - 1].StudentUrl.ToString();
                                mTeacherAndStaduURL = mTeacherURL + "#" + curVideoInMinitingPhoneIp;

                                // The backup holds a reference to the same array, not a copy, so
                                // the stop branch can restore and restart these same players.
                                if (PlayerRelays != null) BackUp_PlayerRelays = PlayerRelays;
                                if (PlayerRelays != null)
                                {
                                    // Every player except the one in the selected window is
                                    // stopped, which leaves only the stream being pushed playing.
                                    for (int j = 0; j < PlayerRelays.Length; j++)
                                    {
                                        if (PlayerRelays[j] != null)
                                        {
                                            if (j != wnds.SelectedWindowIndex)
                                            {
                                                SmartRelayDemo.nt_stream_relay_wrapper playerrelay = PlayerRelays[j];
                                                playerrelay.StopPlay();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // The view switches to the one-screen layout, and the stop branch later
                        // switches back to the multi-screen layout.
                        mn1Screen_Click(DoctheLowerToolbar.bt1Screen, null);
                    }
                    else if (mTeacherStatus == TeacherStatus.Cammera)
                    {
                        // In camera mode, students receive only the teacher URL.
                        mTeacherAndStaduURL = mTeacherURL;
                    }

                    // When not every phone is pulling, the selection string is added after one
                    // more "#". For example, teacherURL#studentURL becomes
                    // teacherURL#studentURL#selection.
                    if (!IsAllpull_)
                    {
                        mTeacherAndStaduURL = mTeacherAndStaduURL + "#" + Pull_Select_PhoneList_;
                    }


                    // isPushing is set only after StartPush has succeeded; IsVideoFull_Psuhing is
                    // reset so the packets below always carry 0 in that slot.
                    isPushing = true;
                    IsVideoFull_Psuhing = 0;

                    if (Rd_PushMod == 1 && mTeacherStatus != TeacherStatus.Moniting)//如果转屏，会影响数据采集。当监视是屏蔽
                    {
                        DocbtFullsen_Click(DoctheLowerToolbar.BtFullsen, null);//假装全屏按一下，用户按的都不是真全屏，无法采集画质数据
                    }


                    // Start packet: bytes 0, 130, type 1, player 0, then UTF-8 text in the form
                    // url#0*width*height, using the selected window's video size. An example is
                    // url#0*1280*720.
                    mSendBuf.Clear();
                    byte bCmd = 0;
                    mSendBuf.Add(bCmd);
                    byte msgidd = 130;
                    mSendBuf.Add(msgidd);
                    byte bType = 1;
                    mSendBuf.Add(bType);
                    byte playeridd = 0;
                    mSendBuf.Add(playeridd);

                    byte[] strurl = Encoding.UTF8.GetBytes(mTeacherAndStaduURL);

                    //将摄像头分辨率也发送给学生
                    strurl = Encoding.UTF8.GetBytes(mTeacherAndStaduURL + "#" + IsVideoFull_Psuhing.ToString()
                        + "*" + videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoWidth.ToString()
                        + "*" + videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoHeight.ToString());

                    // The same start packet is sent three times, with a VERTRES delay after each
                    // send, so a receiver has more than one chance to get it.
                    mSendBuf.AddRange(strurl);

                    mUdp.Send(mSendBuf.ToArray());
                    Delay(VERTRES);
                    mSendBuf.Clear();
                    bCmd = 0;
                    mSendBuf.Add(bCmd);
                    msgidd = 130;
                    mSendBuf.Add(msgidd);
                    bType = 1;
                    mSendBuf.Add(bType);
                    playeridd = 0;
                    mSendBuf.Add(playeridd);

                    strurl = Encoding.UTF8.GetBytes(mTeacherAndStaduURL);

                    //将摄像头分辨率也发送给学生
                    strurl = Encoding.UTF8.GetBytes(mTeacherAndStaduURL + "#" + IsVideoFull_Psuhing.ToString()
                        + "*" + videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoWidth.ToString()
                        + "*" + videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoHeight.ToString());
                    mSendBuf.AddRange(strurl);

                    mUdp.Send(mSendBuf.ToArray());
                    Delay(VERTRES);

                    mSendBuf.Clear();
                    bCmd = 0;
                    mSendBuf.Add(bCmd);
                    msgidd = 130;
                    mSendBuf.Add(msgidd);
                    bType = 1;
                    mSendBuf.Add(bType);
                    playeridd = 0;
                    mSendBuf.Add(playeridd);

                    strurl = Encoding.UTF8.GetBytes(mTeacherAndStaduURL);

                    //将摄像头分辨率也发送给学生
                    strurl = Encoding.UTF8.GetBytes(mTeacherAndStaduURL + "#" + IsVideoFull_Psuhing.ToString()
                        + "*" + videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoWidth.ToString()
                        + "*" + videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoHeight.ToString());
                    mSendBuf.AddRange(strurl);

                    mUdp.Send(mSendBuf.ToArray());
                    Delay(VERTRES);




                    // Any earlier push timer thread is aborted before a new background thread runs
                    // Push_Timer_oThread, so only one timer thread is referenced at a time.
                    if (Push_oThread != null) Push_oThread.Abort();
                    Push_oThread = new Thread(new ThreadStart(Push_Timer_oThread));
                    Push_oThread.IsBackground = true;
                    Push_oThread.Start();
                    // While pushing, the button shows icon set 2 and the "end" caption, and the
                    // list button is disabled until the push stops.
                    string images = SetIcoPath(2);

                    btPush.ImageDefault = Rs.GetEmbeddedResourceImage(images + "授课.png");
                    btPush.ImageOver = Rs.GetEmbeddedResourceImage(images + "授课.png");
                    btPush.Text = oLang.oReadLangFromIni("MainForm", "Text_btPush_End");
                    btPush.Refresh();

                    btRighTop_tList.Enabled = false;

                }
                else
                {
                    // The stop path shows icon set 3 and the start caption again, then aborts the
                    // push timer thread before stopping the relay.
                    string images = SetIcoPath(3);
                    btPush.ImageDefault = Rs.GetEmbeddedResourceImage(images + "授课.png");
                    btPush.Text = oLang.oReadLangFromIni("MainForm", "Text_btPush");

                    if (Push_oThread != null) Push_oThread.Abort();
                    // With slot 0 in use, PushRelays[0] is the same object as pushrelay, so the
                    // handle check below is on the running relay.
                    if (PushRelays[0] != null)
                    {
                        if (pushrelay.GetPushHandle() != IntPtr.Zero)
                        {

                            // The relay is stopped first, and only then are students told that the
                            // push has ended.
                            pushrelay.StopPush();

                            //教师推流退出推流时
                            mSendBuf.Clear();
                            // Stop packet: bytes 0, 130, type 3, player 2, then the text "0" in
                            // Encoding.Default; player 2 marks the teacher leaving.
                            byte pcmd_ = 0;
                            mSendBuf.Add(pcmd_);
                            byte pmsgid_ = 130;
                            mSendBuf.Add(pmsgid_);
                            byte type_ = 3;//type
                            mSendBuf.Add(type_);
                            byte playerid_ = 2;    //2离开
                            mSendBuf.Add(playerid_);   //也是存储类型
                            byte[] SorurlData = Encoding.Default.GetBytes("0");
                            mSendBuf.AddRange(SorurlData);
                            mUdp.Send(mSendBuf.ToArray());
                            mSendBuf.Clear();
                            Delay(VERTRES);
                            // Seven more type-3 packets follow with player 0. The first four are
                            // spaced by VERTRES, then 50 ms gaps are used, and the last one has no
                            // delay after it.
                            pcmd_ = 0;
                            mSendBuf.Add(pcmd_);
                            pmsgid_ = 130;
                            mSendBuf.Add(pmsgid_);
                            type_ = 3;//type
                            mSendBuf.Add(type_);
                            playerid_ = 0;
                            mSendBuf.Add(playerid_);   //也是存储类型
                            SorurlData = Encoding.Default.GetBytes("0");
                            mSendBuf.AddRange(SorurlData);

                            mUdp.Send(mSendBuf.ToArray());
                            Delay(VERTRES);

                            mSendBuf.Clear();
                            pcmd_ = 0;
                            mSendBuf.Add(pcmd_);
                            pmsgid_ = 130;
                            mSendBuf.Add(pmsgid_);
                            type_ = 3;//type
                            mSendBuf.Add(type_);
                            playerid_ = 0;
                            mSendBuf.Add(playerid_);   //也是存储类型
                            SorurlData = Encoding.Default.GetBytes("0");
                            mSendBuf.AddRange(SorurlData);

                            mUdp.Send(mSendBuf.ToArray());
                            Delay(VERTRES);

                            mSendBuf.Clear();
                            pcmd_ = 0;
                            mSendBuf.Add(pcmd_);
                            pmsgid_ = 130;
                            mSendBuf.Add(pmsgid_);
                            type_ = 3;//type
                            mSendBuf.Add(type_);
                            playerid_ = 0;
                            mSendBuf.Add(playerid_);   //也是存储类型
                            SorurlData = Encoding.Default.GetBytes("0");
                            mSendBuf.AddRange(SorurlData);

                            mUdp.Send(mSendBuf.ToArray());
                            Delay(VERTRES);
                            mSendBuf.Clear();
                            pcmd_ = 0;
                            mSendBuf.Add(pcmd_);
                            pmsgid_ = 130;
                            mSendBuf.Add(pmsgid_);
                            type_ = 3;//type
                            mSendBuf.Add(type_);
                            playerid_ = 0;
                            mSendBuf.Add(playerid_);   //也是存储类型
                            SorurlData = Encoding.Default.GetBytes("0");
                            mSendBuf.AddRange(SorurlData);

                            mUdp.Send(mSendBuf.ToArray());
                            Delay(VERTRES);
                            Delay(50);
                            mSendBuf.Clear();
                            pcmd_ = 0;
                            mSendBuf.Add(pcmd_);
                            pmsgid_ = 130;
                            mSendBuf.Add(pmsgid_);
                            type_ = 3;//type
                            mSendBuf.Add(type_);
                            playerid_ = 0;
                            mSendBuf.Add(playerid_);   //也是存储类型
                            SorurlData = Encoding.Default.GetBytes("0");
                            mSendBuf.AddRange(SorurlData);

                            mUdp.Send(mSendBuf.ToArray());
                            Delay(50);
                            mSendBuf.Clear();
                            pcmd_ = 0;
                            mSendBuf.Add(pcmd_);
                            pmsgid_ = 130;
                            mSendBuf.Add(pmsgid_);
                            type_ = 3;//type
                            mSendBuf.Add(type_);
                            playerid_ = 0;
                            mSendBuf.Add(playerid_);   //也是存储类型
                            SorurlData = Encoding.Default.GetBytes("0");
                            mSendBuf.AddRange(SorurlData);

                            mUdp.Send(mSendBuf.ToArray());
                            Delay(50);
                            mSendBuf.Clear();
                            pcmd_ = 0;
                            mSendBuf.Add(pcmd_);
                            pmsgid_ = 130;
                            mSendBuf.Add(pmsgid_);
                            type_ = 3;//type
                            mSendBuf.Add(type_);
                            playerid_ = 0;
                            mSendBuf.Add(playerid_);   //也是存储类型
                            SorurlData = Encoding.Default.GetBytes("0");
                            mSendBuf.AddRange(SorurlData);

                            mUdp.Send(mSendBuf.ToArray());




                            // isPushing is cleared only here, when a live handle was stopped; if
                            // the relay had no handle, the flag is left unchanged.
                            isPushing = false;
                        }
                    }

                    // Leaving a monitoring push restores the 35-screen layout and the player array
                    // saved when the push started.
                    if (mTeacherStatus == TeacherStatus.Moniting)
                    {
                        mn35Screen_Click(this.DoctheLowerToolbar.bt35Screen, null);
                        if (BackUp_PlayerRelays != null) PlayerRelays = BackUp_PlayerRelays;
                        if (PlayerRelays != null)
                        {
                            for (int j = 0; j < PlayerRelays.Length; j++)
                            {
                                if (PlayerRelays[j] != null)
                                {
                                    if (j != wnds.SelectedWindowIndex)
                                    {
                                        SmartRelayDemo.nt_stream_relay_wrapper playerrelay = PlayerRelays[j];
                                        // Each player other than the selected window's restarts
                                        // from the Pull_url it kept, with both flags true.
                                        playerrelay.StartPlay(playerrelay.Pull_url, true, true);
                                    }
                                }
                            }
                        }
                    }

                    btRighTop_tList.Enabled = true;

                }

                // This is the shared exit for both the start and stop paths: it restores the
                // controls disabled at the top.
                btPull.Enabled = btPush.Enabled = btCamera.Enabled = tabVideoScreen.Enabled = btTeacherCamera.Enabled = true;
                if (btCamera.Selected) btCamera.Selected = true;
                if (btPull.Selected) btPull.Selected = true;
                if (btPush.Selected) btPush.Selected = true;
                if (btTeacherCamera.Selected) btTeacherCamera.Selected = true;

                // The full-screen tool form, if still alive, is moved off-screen to (-200,-200)
                // and shrunk to 5 by 5 pixels rather than closed.
                if (fulltoolform != null)
                    if (!fulltoolform.IsDisposed)
                        MoveWindow(fulltoolform.Handle, -200, -200, 5, 5, true);
            }
            catch (Exception)
            { }

        }

		//橡皮擦
        private void btDel_Click(object sender, EventArgs e) {
            // The eraser menu opens just right of the eraser button, level with the top of the
            // toolbar panel, using the panel's location converted to screen coordinates.
            Point point = PointToScreen(fpltoptools.Location);
            this.mneraser.Show(point.X + btDel.Location.X + btDel.Width, point.Y);
        }

        //删除图片/清除所有标注（不能删除本地对应的白板文件，否则演示会出现问题，白板分辨率太小）
        private void btDelImage_Click(object sender, EventArgs e)
        {

            // Clearing is refused with message 96 when the selected window is showing a video
            // player instead of a whiteboard.
            if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible)
            {
                MsgFromIni2(96);
                return;
            }

            // Only answer 1 from confirmation message 5 clears the whiteboard; every other answer
            // leaves it as it is.
            int dialogResult = MsgFromIni2(5);
            switch (dialogResult)
            {
                case 1:
                    // Parameter 72 is reset to the default scale position, then an empty document
                    // replaces the current one in the selected window.
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, defaultScalePosition);
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument("", -1);
                    // The saved file path for this window's label number is emptied, so the window
                    // no longer refers to its previous file.
                    int radioIndex = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                    frame.CurFilePath[radioIndex] = "";
                    break;
                case 2:
                    break;
                default:
                    break;

            }
        }


        //允许举手
        /*点击允许学生举手功能
         1、本地全局变量 IsHandUpEnabled
         2、发送允许允许学生举手状态。
         3、界面图标
         4、学生举手列表界面
         */
        private void btIsHandUpEnabled_Click(object sender, EventArgs e)
        {
            try
            {
                // Answers 0 and 2 to message 107 cancel the handler; answer 1, or any other value,
                // goes on to toggle.
                switch (MsgFromIni2(107))
                {
                    case 1:
                        break;
                    case 0:
                    case 2:
                        return;
                }



                // The flag is flipped before the UI work below, so every later step sees the new
                // state.
                AppSetZentatoId.Variables.IsHandUpEnabled = !AppSetZentatoId.Variables.IsHandUpEnabled;//反向赋值

                if (AppSetZentatoId.Variables.IsHandUpEnabled)
                {
                    // An open ask form only has its button shown again; a missing form is created,
                    // initialised, shown and enabled according to IsNoMsgLsitStat.
                    if (Str_StudentAskform != null && !Str_StudentAskform.IsDisposed)
                    {
                        Str_StudentAskform.btStuditAsk.Visible = true;
                    }
                    if (Str_StudentAskform == null)
                    {
                        Str_StudentAskform = new Str_StudentAskForm();
                        Str_StudentAskForm_Init();
                        Str_StudentAskform.Show(this);
                        if (Str_StudentAskform != null && !Str_StudentAskform.IsDisposed) SetStr_StudentAskform_Enabled(!AppSetZentatoId.Variables.IsNoMsgLsitStat);
                    }
                    else
                    {
                        // An existing ask form that is pinned is set back to normal so it can be
                        // seen.
                        if (Str_StudentAskform != null && !Str_StudentAskform.IsDisposed)
                        {
                            if (Str_StudentAskform.WindowStage == WindowStage.图钉) Str_StudentAskform.WindowStage = WindowStage.普通;
                        }
                    }
                    // Enabling hand-raising also opens the student ask list; disabling it leaves
                    // the form as it is.
                    btOpenStuditAskList_Click(null, null);
                }
                

                // Icon set 2 is used when hand-raising is off and set 3 when it is on; the first
                // value of images is always replaced.
                string images = "oTool.Resources.sizecheng.";
                if (!AppSetZentatoId.Variables.IsHandUpEnabled)
                {
                    images = SetIcoPath(2);
                    btIsHandUpEnabled.ImageDefault = Rs.GetEmbeddedResourceImage(images + "允许举手.png");
                }
                else
                {
                    images = SetIcoPath(3);
                    btIsHandUpEnabled.ImageDefault = Rs.GetEmbeddedResourceImage(images + "允许举手.png");
                }
                // The new state is saved to the product ini file so it can be read back when the
                // app starts again.
                oLang.WritePrivateProfileString("AdsetForm", "IsHandUpEnabled", AppSetZentatoId.Variables.IsHandUpEnabled.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");


                // The state is broadcast only after it has been saved locally, so the student
                // message matches the stored value.
                SendIsHandUpEnabled(AppSetZentatoId.Variables.IsHandUpEnabled);

            }
            catch (Exception)
            { }

        }
        private void SendIsHandUpEnabled(bool IsHandUpEnabled_)
        {
            // The type byte carries the state: VK_SPACE allows hand-raising and 33 blocks it. The
            // starting value is overwritten by both branches.
            byte nbytes = 33;//禁止学生举手
            if (IsHandUpEnabled_)
                nbytes = VK_SPACE;
            else
                nbytes = 33;

            // Each packet is 4 bytes long, 0, 130, state byte, 0, because the empty string adds no
            // payload bytes.
            mSendBuf.Clear();
            byte bCmd = 0;
            mSendBuf.Add(bCmd);
            byte msgidd = 130;
            mSendBuf.Add(msgidd);
            mSendBuf.Add(nbytes);   //也是存储类型
            byte playeridd = 0;
            mSendBuf.Add(playeridd);
            byte[] strurl = Encoding.Default.GetBytes("");
            mSendBuf.AddRange(strurl);
            mUdp.Send(mSendBuf.ToArray());
            Delay(VERTRES);
            // The same packet is sent eight times in total, with a VERTRES delay after each send,
            // including the last one.
            mSendBuf.Clear();
            bCmd = 0;
            mSendBuf.Add(bCmd);
            msgidd = 130;
            mSendBuf.Add(msgidd);
            mSendBuf.Add(nbytes);   //也是存储类型
            playeridd = 0;
            mSendBuf.Add(playeridd);
            strurl = Encoding.Default.GetBytes("");
            mSendBuf.AddRange(strurl);
            mUdp.Send(mSendBuf.ToArray());
            Delay(VERTRES);
            mSendBuf.Clear();
            bCmd = 0;
            mSendBuf.Add(bCmd);
            msgidd = 130;
            mSendBuf.Add(msgidd);
            mSendBuf.Add(nbytes);   //也是存储类型
            playeridd = 0;
            mSendBuf.Add(playeridd);
            strurl = Encoding.Default.GetBytes("");
            mSendBuf.AddRange(strurl);
            mUdp.Send(mSendBuf.ToArray());
            Delay(VERTRES);
            mSendBuf.Clear();
            bCmd = 0;
            mSendBuf.Add(bCmd);
            msgidd = 130;
            mSendBuf.Add(msgidd);
            mSendBuf.Add(nbytes);   //也是存储类型
            playeridd = 0;
            mSendBuf.Add(playeridd);
            strurl = Encoding.Default.GetBytes("");
            mSendBuf.AddRange(strurl);
            mUdp.Send(mSendBuf.ToArray());
            Delay(VERTRES);
            mSendBuf.Clear();
            bCmd = 0;
            mSendBuf.Add(bCmd);
            msgidd = 130;
            mSendBuf.Add(msgidd);
            mSendBuf.Add(nbytes);   //也是存储类型
            playeridd = 0;
            mSendBuf.Add(playeridd);
            strurl = Encoding.Default.GetBytes("");
            mSendBuf.AddRange(strurl);
            mUdp.Send(mSendBuf.ToArray());
            Delay(VERTRES);
            mSendBuf.Clear();
            bCmd = 0;
            mSendBuf.Add(bCmd);
            msgidd = 130;
            mSendBuf.Add(msgidd);
            mSendBuf.Add(nbytes);   //也是存储类型
            playeridd = 0;
            mSendBuf.Add(playeridd);
            strurl = Encoding.Default.GetBytes("");
            mSendBuf.AddRange(strurl);
            mUdp.Send(mSendBuf.ToArray());
            Delay(VERTRES);
            mSendBuf.Clear();
            bCmd = 0;
            mSendBuf.Add(bCmd);
            msgidd = 130;
            mSendBuf.Add(msgidd);
            mSendBuf.Add(nbytes);   //也是存储类型
            playeridd = 0;
            mSendBuf.Add(playeridd);
            strurl = Encoding.Default.GetBytes("");
            mSendBuf.AddRange(strurl);
            mUdp.Send(mSendBuf.ToArray());
            Delay(VERTRES);
            mSendBuf.Clear();
            bCmd = 0;
            mSendBuf.Add(bCmd);
            msgidd = 130;
            mSendBuf.Add(msgidd);
            mSendBuf.Add(nbytes);   //也是存储类型
            playeridd = 0;
            mSendBuf.Add(playeridd);
            strurl = Encoding.Default.GetBytes("");
            mSendBuf.AddRange(strurl);
            mUdp.Send(mSendBuf.ToArray());
            Delay(VERTRES);
        }

        //冻结参数(冻结分辨率参数，和画面位置)
        private void btIsVideoParam_Click(object sender, EventArgs e)
        {
            string images = "oTool.Resources.sizecheng.";
            // The current state picks the prompt: message 106 is shown before freezing, and
            // message 109 before unfreezing. Answers 0 and 2 cancel either one.
            if (AppSetZentatoId.Variables.IsVideoParamAdj)
            {
                //显示冻结提醒消息
                switch (MsgFromIni2(106))
                {
                    case 1:
                        break;
                    case 0:
                    case 2:
                        return;
                }
            }
            else
            {
                //显示解冻提醒消息
                switch (MsgFromIni2(109))
                {
                    case 1:
                        break;
                    case 0:
                    case 2:
                        return;
                }
            }


            // IsVideoParamAdj true means adjustment is allowed; flipping it is what freezes or
            // unfreezes the resolution and position settings.
            AppSetZentatoId.Variables.IsVideoParamAdj = !AppSetZentatoId.Variables.IsVideoParamAdj;//反向赋值


            // Icon set 2 marks the frozen state, and set 3 marks the adjustable state.
            if (!AppSetZentatoId.Variables.IsVideoParamAdj)
            {
                images = SetIcoPath(2);
                btIsVideoParam.ImageDefault = Rs.GetEmbeddedResourceImage(images + "冻结参数.png");
            }
            else
            {
                images = SetIcoPath(3);
                btIsVideoParam.ImageDefault = Rs.GetEmbeddedResourceImage(images + "冻结参数.png");
            }
            btIsVideoParam.Refresh();

            // The setting is saved under the same key that the checkbox handler below writes, so
            // both controls share one stored value.
            oLang.WritePrivateProfileString("AdsetForm", "IsVideoParamAdj", AppSetZentatoId.Variables.IsVideoParamAdj.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");

            // Students are told the new state through SendVideoParmStat after it has been saved.
            SendVideoParmStat(AppSetZentatoId.Variables.IsVideoParamAdj);

        }

        private void ckIsVideoParam_CheckedChanged(object sender, EventArgs e)
        {
            // This handler must be attached to a CheckBox; any other sender makes the cast null,
            // and the next line throws.
            CheckBox checkBox = sender as CheckBox;
            // The checkbox is the inverse of the flag: checked means frozen, so IsVideoParamAdj
            // becomes false.
            if (checkBox.Checked)
                AppSetZentatoId.Variables.IsVideoParamAdj = false;
            else
                AppSetZentatoId.Variables.IsVideoParamAdj = true;

            oLang.WritePrivateProfileString("AdsetForm", "IsVideoParamAdj", AppSetZentatoId.Variables.IsVideoParamAdj.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");

            SendVideoParmStat(AppSetZentatoId.Variables.IsVideoParamAdj);
        }

        //学生端售卡显示隐藏
        private void bt_souquan_Click(object sender, EventArgs e)
        {
            // The flag is flipped and saved; no icon changes here, so the button looks the same in
            // both states.
            IsIPadShouQuan = !IsIPadShouQuan;//反向赋值
            string images = "oTool.Resources.sizecheng.";
            if (IsIPadShouQuan)
            {

            }
            else
            {
            }

            // This writes the same IsIPadShouQuan key that the checkbox handler writes.
            oLang.WritePrivateProfileString("AdsetForm", "IsIPadShouQuan", IsIPadShouQuan.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
        }

        private void ck_souquan_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            // Unlike the button, the checkbox sets the flag directly from its checked state
            // instead of flipping it.
            IsIPadShouQuan = checkBox.Checked;

            oLang.WritePrivateProfileString("AdsetForm", "IsIPadShouQuan", IsIPadShouQuan.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
        }

        //看看同学们的备注名还在那些终端备注着
        //然后删除备注名再发送
        //删除备注名
        //重新设置显示名
        private void btReWiFiSSID_Click(object sender, EventArgs e)
        {
            // Nothing happens when the display-name file is absent: no message is shown and
            // nothing is sent.
            if (File.Exists(AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\UserDispName.ini"))
            {
                File.Delete(AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\UserDispName.ini");
                MsgFromIni2(66);
                // After the file is deleted, each camera entry is sent to students as
                // ip#DisplayUserName under command 144.
                for (int i = 0; i < mIPCamApc.Count; i++)
                {
                    SendMsgToStudent(0, 144, 0, 0, mIPCamApc[i].szIp.ToString() + "#" + mIPCamApc[i].DisplayUserName.ToString());
                    // A short delay separates the sends, so the messages go out one at a time.
                    Delay(2);
                }
            }
        }


        //清除当前目录下的所有的白板文件
        //本地目录下的
        private void btDelAllWhilt_Black_Click(object sender, EventArgs e)
        {
            // Only files ending in .pgt are selected, which are the local whiteboard files.
            string[] strextensions = new string[1];
            strextensions[0] = ".pgt";
            int findfiles = 0;
            // The setting\app folder under SettingIniFilePath is searched, and findfiles is passed
            // by reference to DeleteFiles.
            DeleteFiles(AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\", strextensions, false, true, ref findfiles);
        }

    }
}
