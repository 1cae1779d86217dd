/*
 * Toggles the teacher's RTSP live push on or off from a single entry point. It drives the native
 * relay wrapper in pushrelays, the per-window decoders in hw_Players, the layout toolbar handlers
 * and a UDP command channel. A start runs when the relay has no publisher handle: it asks the user
 * through a modal dialog, starts the RTSP publisher, builds the URL string for the current teacher
 * mode, announces it three times over mUdp and launches a background watcher thread. A stop runs
 * when the handle is set: it stops the publisher, broadcasts a series of stop packets and, in
 * monitoring mode, reopens the other windows' decoders from the copy of hw_Players saved at start.
 * The two paths share isPushing, mTeacherAndStaduURL, BackUp_hw_Relays and Push_oThread, and every
 * exit re-enables the main buttons.
 */
using log4net;
using Veltetec.oComponent;
using Veltetec.oComponent.FormEx;
using Veltetec.oTool;
using OpenCvSharp;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using Newtonsoft.Json;

using SmartRelayDemo;
using Veltetec;
namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Takes no arguments, so the branch is chosen by state alone: first whether a cf form is
        /// open, then whether relay slot 0 already holds a publisher handle.
        /// </summary>
        void RtspModePush()
        {
            // When cf exists and is not disposed, the call only lowers a SELECTED window stage to
            // NORMAL and returns without touching any push state. A disposed cf counts as absent.
            if(cf != null)
                if(!cf.IsDisposed)
                {
                    if(cf.WindowStage == Veltetec.oComponent.WindowStage.SELECTED )
                    {
                        cf.WindowStage = Veltetec.oComponent.WindowStage.NORMAL;
                    }
                    return;
                }
            // Forces a full collection and blocks until pending finalizers have run before any new
            // native handles are made or old ones stopped.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                // On Windows NT, passing -1 for both sizes to SetProcessWorkingSetSize asks the OS
                // to trim the process working set. Other platforms skip this P/Invoke.
                SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, -1, -1);
            }

            //推流后按钮不能点击
            btPull.Enabled = btPush.Enabled = btCamera.Enabled = tabVideoScreen.Enabled = btTeacherCamera.Enabled = false;
            int index = 0;

            // Every path through the loop body ends in a return, so each call handles at most slot
            // 0. The loop's practical effect is to create that wrapper lazily.
            for (; index < MAX_PUSH_NUM; ++index)           // 将当前已有推流地址初始化
            {
                if (pushrelays[index] == null)
                {
                    // A null slot is filled before use, so the handle test below never reads
                    // through a null reference.
                    pushrelays[index] = new nt_stream_relay_wrapper();
                }

                nt_stream_relay_wrapper one = pushrelays[index];
                // A zero publisher handle means nothing is being pushed, so this branch starts a
                // push. A non-zero handle takes the else branch, which stops it.
                if (one.publisher_handle_ == IntPtr.Zero)
                {

                    //创建推流
                    if (one.publisher_handle_ == IntPtr.Zero)
                    {
                        // Any earlier selection dialog that is still open is closed, so only one
                        // instance exists before a fresh one is built and set up by
                        // ToSelectPullformInit.
                        if (toSelcetPullCountform != null)
                            if (!toSelcetPullCountform.IsDisposed)
                                toSelcetPullCountform.Close();

                        toSelcetPullCountform = new toSelcetPullCountForm();
                        ToSelectPullformInit();
                        // ShowDialog blocks until the user closes the dialog. The outcome is then
                        // read from Is_toSelcetPullCountform_btOK.
                        toSelcetPullCountform.ShowDialog(this);
                        toSelcetPullCountform = null;
                        // The field was just set to null, so this do-while runs Delay once. It
                        // repeats only if other code assigns the field again while Delay runs.
                        do
                        {
                            Delay(MAX_PULL_ADDR_NUM);
                        }
                        while (toSelcetPullCountform != null);
                        // Cancelling the dialog re-enables the buttons and returns before any
                        // native publisher is started, leaving isPushing unchanged.
                        if (!Is_toSelcetPullCountform_btOK)
                        {
                            btPull.Enabled = btPush.Enabled = btCamera.Enabled = tabVideoScreen.Enabled = btTeacherCamera.Enabled = true;

                            // Re-assigning true to a button that is already selected runs its
                            // Selected setter again, while unselected buttons are left alone. The
                            // same block recurs at every exit of this method.
                            if (btCamera.Selected)
                                btCamera.Selected = true;
                            if (btPull.Selected)
                                btPull.Selected = true;
                            if (btPush.Selected)
                                btPush.Selected = true;
                            if (btTeacherCamera.Selected)
                                btTeacherCamera.Selected = true;
                            return;
                        }
                    }
                    // OnStart(0) comes before Rtsp_Start. If the start reports failure, the
                    // buttons are restored, isPushing is cleared and the method returns.
                    one.OnStart(0);
                    if (!one.Rtsp_Start())
                    {
                        btPull.Enabled = btPush.Enabled = btCamera.Enabled = tabVideoScreen.Enabled = btTeacherCamera.Enabled = true;

                        if (btCamera.Selected)
                            btCamera.Selected = true;
                        if (btPull.Selected)
                            btPull.Selected = true;
                        if (btPush.Selected)
                            btPush.Selected = true;
                        if (btTeacherCamera.Selected)
                            btTeacherCamera.Selected = true;
                        isPushing = false;
                        return;
                    }

                    //老师端，当前班级url + "#" + 学生端url
                    if (mTeacherStatus == TeacherStatus.Moniting)
                    {
                        // When monitoring with no phones listed, the publisher that has already
                        // started is stopped, the UI is restored and the method returns here.
                        if (PhoneList.Count == 0)
                        {
                            // Same order as the stop branch: Rtsp_Stop first, then OnStop(0).
                            one.Rtsp_Stop();
                            one.OnStop(0);
                            btPull.Enabled = btPush.Enabled = btCamera.Enabled = tabVideoScreen.Enabled = btTeacherCamera.Enabled = true;

                            if (btCamera.Selected)
                                btCamera.Selected = true;
                            if (btPull.Selected)
                                btPull.Selected = true;
                            if (btPush.Selected)
                                btPush.Selected = true;
                            if (btTeacherCamera.Selected)
                                btTeacherCamera.Selected = true;
                            isPushing = false;
                            return;
                        }
                        string pullurl = "";
                        // The selected window's label must hold an integer, because int.Parse
                        // throws on anything else. It is read as a 1-based position in PhoneList.
                        // Example: label "3" with five phones picks PhoneList[2]. With only two
                        // phones the test fails, pullurl stays empty and mTeacherAndStaduURL keeps
                        // the value it had before this call.
                        int i = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                        if (PhoneList.Count >= i)
                        {
                            if (PhoneList[i - 1] != null)
                            {
                                pullurl = PhoneList[i - 1].StudentUrl.ToString();
                                // Gives teacher URL, "#", student URL. A further "#" section may
                                // be appended further down.
                                mTeacherAndStaduURL = mTeacherURL + "#" + pullurl;

                                //备份 hw_Players
                                if (hw_Players != null)
                                    BackUp_hw_Relays = hw_Players;
                                // hw_Players is stored in BackUp_hw_Relays so the stop branch can
                                // put it back. The loop then releases the decoder of every window
                                // except the selected one, leaving only that window playing.
                                if (hw_Players != null)
                                {
                                    for (int s = 0; s < hw_Players.Length; s++)
                                    {
                                        if (hw_Players[s] != null)
                                        {
                                            if (s == wnds.SelectedWindowIndex)
                                            {
                                                // The selected window keeps its decoder, so the
                                                // chosen student stays on screen.
                                                continue;
                                            }
                                            //关闭孩子端界面
                                            if (hw_Players[s].m_pH264DecCtxl != IntPtr.Zero)
                                            {
                                                // A context is destroyed only when it is non-zero,
                                                // and the field is zeroed right after. The stop
                                                // branch later treats a zero context as the sign
                                                // that a window must be reopened.
                                                Decode_DestroyCtrl(hw_Players[s].m_pH264DecCtxl);
                                                hw_Players[s].m_pH264DecCtxl = IntPtr.Zero;
                                                hw_Players[s].IsPlaying = false;
                                            }

                                        }

                                    }
                                }

                            }
                        }

                        //控制器变成1画面
                        mn1Screen_Click(DoctheLowerToolbar.bt1Screen, null);
                    }
                    else if (mTeacherStatus == TeacherStatus.Cammera)
                    {
                        //老师端监看摄像头，不需要拉取播放流
                        mTeacherAndStaduURL = mTeacherURL;
                    }

                    // When not every phone is pulled, the selected phone list string is appended
                    // after another "#"; in camera mode this gives teacher URL, "#", list. Any
                    // other mTeacherStatus leaves mTeacherAndStaduURL as it was before this call.
                    if (!IsAllpull_)
                    {
                        mTeacherAndStaduURL = mTeacherAndStaduURL + "#" + Pull_Select_PhoneList_;
                    }


                    
                    // isPushing becomes true only after the publisher has started and, in
                    // monitoring mode, a non-empty phone list was found.
                    isPushing = true;
                 
                    //设置站位符，区分推流、备课
                    IsVideoFull_Psuhing = 0;

                    // Full-screen push is entered only when Rd_PushMod is 1 and the teacher is not
                    // monitoring, because monitoring has already switched to the 1-screen layout
                    // above.
                    if (Rd_PushMod == 1 && mTeacherStatus != TeacherStatus.Moniting)
                    {


                        //全屏推流， 获得全屏状态
                        DocbtFullsen_Click(DoctheLowerToolbar.BtFullsen, null);
                    }

                    //推送UDP首次播流地址
                    mSendBuf.Clear();
                    // Each announcement is a four-byte header 0, 0x82, 0x1, 0x0 followed by the
                    // payload text. The shared mSendBuf is cleared before each packet and built up
                    // one byte at a time.
                    byte packtype = 0;
                    mSendBuf.Add(packtype);                           //包类型
                    byte ordertype = 0x82;
                    mSendBuf.Add(ordertype);                          //命令类型
                    byte push = 0x1;
                    mSendBuf.Add(push);                               //推流
                    byte rmd = 0x0;
                    mSendBuf.Add(rmd);
                    byte[] enbtuftui = Encoding.Default.GetBytes(mTeacherAndStaduURL);
                    // The payload is the URL, "#", the IsVideoFull_Psuhing flag, then the selected
                    // window's video width and height separated by "*", encoded with
                    // Encoding.Default. Example: URL U with a 1280x720 source gives U#0*1280*720.
                    enbtuftui = Encoding.Default.GetBytes(mTeacherAndStaduURL + "#" + IsVideoFull_Psuhing.ToString() + "*" + videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoWidth.ToString() + "*" + videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoHeight.ToString());

                    mSendBuf.AddRange(enbtuftui);                           //推流地址
                    // The same packet is sent three times, each followed by Delay(VERTRES). UDP
                    // does not confirm delivery, so a receiver that misses one copy can still get
                    // a later one.
                    mUdp.Send(mSendBuf.ToArray());
                    Delay(VERTRES);
                                     //推送UDP第二次播流地址
                    mSendBuf.Clear();
                    // Second copy, byte for byte the same as the first.
                    packtype = 0;
                    mSendBuf.Add(packtype);                           //包类型
                    ordertype = 0x82;
                    mSendBuf.Add(ordertype);                          //命令类型
                    push = 0x1;
                    mSendBuf.Add(push);                               //推流
                    rmd = 0x0;
                    mSendBuf.Add(rmd);
                    enbtuftui = Encoding.Default.GetBytes(mTeacherAndStaduURL);
                    enbtuftui = Encoding.Default.GetBytes(mTeacherAndStaduURL + "#" + IsVideoFull_Psuhing.ToString() + "*" + videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoWidth.ToString() + "*" + videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoHeight.ToString());

                    mSendBuf.AddRange(enbtuftui);                           //推流地址
                    mUdp.Send(mSendBuf.ToArray());
                    Delay(VERTRES);
                                     //推送UDP第三次播流地址
                    mSendBuf.Clear();
                    // Third and last copy of the start announcement.
                    packtype = 0;
                    mSendBuf.Add(packtype);                           //包类型
                    ordertype = 0x82;
                    mSendBuf.Add(ordertype);                          //命令类型
                    push = 0x1;
                    mSendBuf.Add(push);                               //推流
                    rmd = 0x0;
                    mSendBuf.Add(rmd);
                    enbtuftui = Encoding.Default.GetBytes(mTeacherAndStaduURL);
                    enbtuftui = Encoding.Default.GetBytes(mTeacherAndStaduURL + "#" + IsVideoFull_Psuhing.ToString() + "*" + videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoWidth.ToString() + "*" + videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoHeight.ToString());

                    mSendBuf.AddRange(enbtuftui);                           //推流地址
                    mUdp.Send(mSendBuf.ToArray());
                    Delay(VERTRES);


                    // A watcher thread left from an earlier push is aborted before a new one
                    // running Push_Timer_oThread replaces it, so Push_oThread holds one such
                    // thread at a time. IsBackground lets the process exit without waiting for it.
                    if (Push_oThread != null)
                        Push_oThread.Abort();
                    Push_oThread = new System.Threading.Thread(new System.Threading.ThreadStart(Push_Timer_oThread));   // 监控学生连接状态
                    Push_oThread.IsBackground = true;
                    Push_oThread.Start();

                    // SetIcoPath(2) picks the icon folder for the live state, and the label
                    // switches to the end-live text from the language ini. Refresh repaints the
                    // button at once.
                    string oPath = SetIcoPath(2);
                    btPush.ImageDefault = oTool.Rs.GetEmbeddedResourceImage(oPath + "授课.png");
                    btPush.ImageOver = oTool.Rs.GetEmbeddedResourceImage(oPath + "授课.png");
                    btPush.Text = oLang.oReadLangFromIni("MainForm", "Text_btPush_End"); //结束直播
                    btPush.Refresh();

                    //推流后 班级管理框是不行点击的
                    btRighTop_tList.Enabled = false;
                }
                else
                {
                    //推流还原按钮 图片，名称
                    string oPath = SetIcoPath(3);
                    // Stop branch: the button goes back to the start-live icon from SetIcoPath(3)
                    // and its start text before the publisher is stopped.
                    btPush.ImageDefault = oTool.Rs.GetEmbeddedResourceImage(oPath + "授课.png"); //开始直播
                    btPush.Text = oLang.oReadLangFromIni("MainForm", "Text_btPush");

                    //kill Thread
                    if (Push_oThread != null)
                        Push_oThread.Abort();

                    // one is pushrelays[index] and index is 0 here, so this guard and the handle
                    // test below check the same wrapper.
                    if (pushrelays[0] != null)
                    {
                        if (one.publisher_handle_ != IntPtr.Zero)
                        {
                            // The publisher is stopped before the stop notices go out, reversing
                            // the OnStart then Rtsp_Start order used at start.
                            one.Rtsp_Stop();
                            one.OnStop(0);

                            mSendBuf.Clear();
                            // Eight stop packets follow, each carrying the one-character payload
                            // "0". The first has header 0, 0x82, 0x3, 0x2, and the other seven
                            // have 0, 0x82, 0x3, 0x0.
                            byte packtype = 0;
                            mSendBuf.Add(packtype);                           //包类型
                            byte ordertype = 0x82;
                            mSendBuf.Add(ordertype);                          //命令类型
                            byte push = 0x3;
                            mSendBuf.Add(push);                               //停止推流
                            byte rmd = 0x2;
                            mSendBuf.Add(rmd);
                            byte[] endtuftui = Encoding.Default.GetBytes("0");
                            mSendBuf.AddRange(endtuftui);                           //推流地址
                            mUdp.Send(mSendBuf.ToArray());
                            mSendBuf.Clear();
                            // Gaps: Delay(VERTRES) after each of the first five packets, an extra
                            // Delay(50) after the fifth, then Delay(50) after the sixth and
                            // seventh. Nothing waits after the eighth.
                            Delay(VERTRES);
                            packtype = 0;             //播流
                            mSendBuf.Add(packtype);                           //包类型
                            ordertype = 0x82;
                            mSendBuf.Add(ordertype);                          //命令类型
                            push = 0x3;
                            mSendBuf.Add(push);
                            rmd = 0x0;                               //停止推流
                            mSendBuf.Add(rmd);
                            endtuftui = Encoding.Default.GetBytes("0");
                            mSendBuf.AddRange(endtuftui);                           //推流地址
                            mUdp.Send(mSendBuf.ToArray());

                            Delay(VERTRES);
                            mSendBuf.Clear();
                            packtype = 0;             //播流
                            mSendBuf.Add(packtype);                           //包类型
                            ordertype = 0x82;
                            mSendBuf.Add(ordertype);                          //命令类型
                            push = 0x3;
                            mSendBuf.Add(push);
                            rmd = 0x0;                              //停止推流
                            mSendBuf.Add(rmd);
                            endtuftui = Encoding.Default.GetBytes("0");
                            mSendBuf.AddRange(endtuftui);                           //推流地址
                            mUdp.Send(mSendBuf.ToArray());

                            Delay(VERTRES);
                            mSendBuf.Clear();
                            packtype = 0;             //播流
                            mSendBuf.Add(packtype);                           //包类型
                            ordertype = 0x82;
                            mSendBuf.Add(ordertype);                          //命令类型
                            push = 0x3;
                            mSendBuf.Add(push);
                            rmd = 0x0;                               //停止推流
                            mSendBuf.Add(rmd);
                            endtuftui = Encoding.Default.GetBytes("0");
                            mSendBuf.AddRange(endtuftui);                           //推流地址
                            mUdp.Send(mSendBuf.ToArray());

                            Delay(VERTRES);
                            mSendBuf.Clear();
                            packtype = 0;             //播流
                            mSendBuf.Add(packtype);                           //包类型
                            ordertype = 0x82;
                            mSendBuf.Add(ordertype);                          //命令类型
                            push = 0x3;
                            mSendBuf.Add(push);
                            rmd = 0x0;                                //停止推流
                            mSendBuf.Add(rmd);
                            endtuftui = Encoding.Default.GetBytes("0");
                            mSendBuf.AddRange(endtuftui);                           //推流地址
                            mUdp.Send(mSendBuf.ToArray());

                            Delay(VERTRES);
                            Delay(50);  //停一下
                            mSendBuf.Clear();
                            packtype = 0;             //播流
                            mSendBuf.Add(packtype);                           //包类型
                            ordertype = 0x82;
                            mSendBuf.Add(ordertype);                          //命令类型
                            push = 0x3;
                            mSendBuf.Add(push);
                            rmd = 0x0;                               //停止推流
                            mSendBuf.Add(rmd);
                            endtuftui = Encoding.Default.GetBytes("0");
                            mSendBuf.AddRange(endtuftui);                           //推流地址
                            mUdp.Send(mSendBuf.ToArray());

                            Delay(50);  //停一下
                            mSendBuf.Clear();
                            packtype = 0;             //播流
                            mSendBuf.Add(packtype);                           //包类型
                            ordertype = 0x82;
                            mSendBuf.Add(ordertype);                          //命令类型
                            push = 0x3;
                            mSendBuf.Add(push);
                            rmd = 0x0;                                //停止推流
                            mSendBuf.Add(rmd);
                            endtuftui = Encoding.Default.GetBytes("0");
                            mSendBuf.AddRange(endtuftui);                           //推流地址
                            mUdp.Send(mSendBuf.ToArray());

                            Delay(50);  //停一下
                            mSendBuf.Clear();
                            packtype = 0;             //播流
                            mSendBuf.Add(packtype);                           //包类型
                            ordertype = 0x82;
                            mSendBuf.Add(ordertype);                          //命令类型
                            push = 0x3;
                            mSendBuf.Add(push);
                            rmd = 0x0;                                //停止备用流
                            mSendBuf.Add(rmd);
                            endtuftui = Encoding.Default.GetBytes("0");
                            mSendBuf.AddRange(endtuftui);                           //推流地址
                            mUdp.Send(mSendBuf.ToArray());

                            // isPushing is cleared here only when a live handle was actually
                            // stopped; otherwise it keeps its earlier value.
                            isPushing = false;

                        }
                    }

                    if (mTeacherStatus == TeacherStatus.Moniting)
                    {
                        // Monitoring mode switches back to the multi-window layout and puts back
                        // the hw_Players reference saved at start, if one was saved.
                        mn35Screen_Click(DoctheLowerToolbar.bt35Screen, null);
                        if (BackUp_hw_Relays != null)

                            hw_Players = BackUp_hw_Relays;
                        if (hw_Players != null)
                        {
                            for (int s = 0; s < hw_Players.Length; s++)
                            {
                                if (hw_Players[s] != null)
                                {

                                    if (s == wnds.SelectedWindowIndex)
                                    {
                                        continue;
                                    }

                                    // Only windows whose context is zero, such as those released
                                    // at start, get a new decoder. It is built with
                                    // Decode_CreateCtrl and started with zheima_mode, the window's
                                    // handle and its Play_url, and IsPlaying is then set to true.
                                    // The selected window is skipped because it kept its decoder.
                                    if (hw_Players[s].m_pH264DecCtxl == IntPtr.Zero)    //保证未打开的。打开视频
                                    {
                                        hw_Players[s].m_pH264DecCtxl = IntPtr.Zero;
                                        hw_Players[s].m_pH264DecCtxl = Decode_CreateCtrl();
                                        int i = Decode_StartVideo(hw_Players[s].m_pH264DecCtxl, zheima_mode, wnds.VideoSourPlayerlist[s].Handle, hw_Players[s].Play_url);
                                        hw_Players[s].IsPlaying = true;
                                    }

                                }

                            }
                        }
                    }

                    //推流后 班级管理框是不行点击的 ，应该显示出来！
                    btRighTop_tList.Enabled = true;
                }

                //推流后按钮能点击
                btPull.Enabled = btPush.Enabled = btCamera.Enabled = tabVideoScreen.Enabled = btTeacherCamera.Enabled = true;

                if (btCamera.Selected)
                    btCamera.Selected = true;
                if (btPull.Selected)
                    btPull.Selected = true;
                if (btPush.Selected)
                    btPush.Selected = true;
                if (btTeacherCamera.Selected)
                    btTeacherCamera.Selected = true;

                // A live full-screen toolbar form is moved off-screen to -200,-200 and shrunk to
                // 5x5 rather than closed, so the instance stays in fulltoolform.
                if (fulltoolform != null)
                    if (!fulltoolform.IsDisposed)
                        MoveWindow(fulltoolform.Handle, -200, -200, 5, 5, true);
                // Returning here ends the method after the first slot, whichever branch ran.
                return;
            }

            // Reached only when the loop never runs, that is when MAX_PUSH_NUM is zero or less,
            // since every pass through the loop returns. The buttons disabled above are re-enabled
            // here.
            btPull.Enabled = btPush.Enabled = btCamera.Enabled = tabVideoScreen.Enabled = btTeacherCamera.Enabled = true;

            if (btCamera.Selected)
                btCamera.Selected = true;
            if (btPull.Selected)
                btPull.Selected = true;
            if (btPush.Selected)
                btPush.Selected = true;
            if (btTeacherCamera.Selected)
                btTeacherCamera.Selected = true;
        }
    }
}
