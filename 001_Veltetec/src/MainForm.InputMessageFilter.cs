/*
 * Filters window messages before they are dispatched, as a WinForms message filter on the main
 * form: returning true drops a message, false lets it reach its control. Maximize, minimize and
 * restore commands on the main or hidden form go to the tray icon handler instead, and Escape in
 * document mode leaves full screen. Wheel notches zoom the full-screen video or the single-screen
 * view, throttled by the ZoomRunTime stopwatch and the saveIt_count counter shared across calls,
 * and show a short-lived percentage form. Left button down stores the drag start that button up
 * reads; mouse move and right button down drive camera handlers and context menus.
 */
using AxKoDrawLib;
using Microsoft.VisualBasic;
using Newtonsoft.Json;
using QRCoder;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO.Ports;
using System.Linq;
using System.Net.WebSockets;
using System.Threading;
using System.Windows.Forms;
using System.Drawing.Imaging;

using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using System.Dynamic;
using OpenCvSharp;
using Forms = System.Windows.Forms;
using AForge.Video;

using OpenCvSharp.Extensions;
using System.Net.Http;
using AForge.Controls;
using FocusMoveMode = Veltetec.Motor.Enums.AFMode;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        /// <summary>
        /// Message kinds are checked in a fixed order: system commands, Escape, wheel, left button
        /// up, left button down, mouse move, right button down. The first explicit return ends
        /// processing. Only a return true stops delivery, and every message that reaches the end is
        /// passed on by the final return false.
        /// </summary>
        public bool PreFilterMessage(ref System.Windows.Forms.Message m)
        {
            #region
            AppMode appMode = frame.AppMode;

            // Only maximize, minimize and restore commands aimed at the main form's own window or
            // at Hidemainform's window are taken. Other system commands, and commands for other
            // windows, pass through untouched.
            if (m.Msg == WM_SYSCOMMAND)
            {
                if (this.Handle == m.HWnd)
                {
                    // ToInt64 reads WParam at its full width in both 32-bit and 64-bit processes.
                    if (m.WParam.ToInt64() == SC_MAXIMIZE || m.WParam.ToInt64() == SC_MINIMIZE || m.WParam.ToInt64() == SC_RESTORE)
                    {
                        // The tray icon click handler runs with a null event argument, and the
                        // command is swallowed, so Windows never performs the maximize, minimize
                        // or restore itself.
                        notifyIconMainForm_MouseClick(notifyIconMainForm, null);
                        return true;
                    }

                }
                // The null and IsDisposed checks come first so that Handle is only read on a live
                // form.
                if (Hidemainform != null)
                {
                    if (!Hidemainform.IsDisposed)
                    {
                        if (Hidemainform.Handle == m.HWnd)
                        {
                            if (m.WParam.ToInt64() == SC_MAXIMIZE || m.WParam.ToInt64() == SC_MINIMIZE || m.WParam.ToInt64() == SC_RESTORE)
                            {
                                notifyIconMainForm_MouseClick(notifyIconMainForm, null);
                                return true;
                            }

                        }
                    }
                }
            }
            #endregion
            // A failure while leaving full screen is only written to the console, and the filter
            // goes on to the later checks.
            try
            {
                #region KoDoc键盘事件

                // In document mode, Escape first leaves document full screen when IsFullScreen is
                // set, then always asks the video full-screen form to close. The key message is
                // not consumed, so Escape still reaches the focused control.
                if (frame.AppMode == AppMode.Doc)
                {
                    if (m.Msg == WM_KEYDOWN)
                    {
                        // The console traces only mark a keydown and an Escape match; they do not
                        // affect the result.
                        Console.WriteLine("20231227--------------- 准备");
                        // The low 32 bits of WParam hold the virtual-key code of the WM_KEYDOWN
                        // message.
                        if (m.WParam.ToInt32() == VK_ESCAPE)
                        {
                            Console.WriteLine("20231227--------------- 进入");
                            // Leaving document full screen goes through the menu item's own click
                            // handler, passing the item and a null argument.
                            if (IsFullScreen)
                            {
                                // 退出全屏
                                DocmnRightFullScreenQuit_Click(mnRightFullScreenQuit, null);
                            }
                            // 视频全屏退出
                            CloseVideoFullScreenForm();
                        }
                    }
                }
                #endregion
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
            }



            #region 01. 视频框全屏滚动鼠标缩小放大事件处理  02/11/2024
            // 第1步：判断全屏窗口是否键入，是否未释放
            if (this.Visible)
            {
                #region 第1步：判断全屏窗口是否键入，是否未释放
                // Full-screen zoom. The whole wheel section runs only while the main form is
                // visible. m.Msg is not tested here; only the value in WParam decides.
                if (IsVideoFullScreen)
                {
                    // The wheel delta is the high word of WParam. One notch up is 0x00780000, and
                    // 7864320 / 65536 = 120; one notch down gives -120. Any other value skips both
                    // branches.
                    try
                    {
                        // MouseWheel消息
                        int intDelta = (int)(m.WParam.ToInt64()) / 65536;
                        // A positive notch enlarges the full-screen video by raising the current
                        // rate by a step.
                        if (intDelta == 120)
                        {

                            #region 实现鼠标滚轮向下实现视频缩小
                            // 方案1：增加双重判定，1次触发1次缩小
                            if (ZoomRunTime.IsRunning)
                            {
                                // Throttle. The first notch of a burst finds the stopwatch
                                // stopped; it starts it and zooms with a count of 0. Notches
                                // within 300 ms only raise saveIt_count and are swallowed. The
                                // first notch at 300 ms or later resets the stopwatch, which also
                                // stops it, and zooms by a step chosen from the count. The notch
                                // after that starts a new burst.
                                int elapsedMs = (int)ZoomRunTime.ElapsedMilliseconds;
                                if (elapsedMs < 300)
                                {
                                    // A counted notch does not zoom by itself; the number of
                                    // counted notches only sizes the step of the notch that ends
                                    // the burst.
                                    saveIt_count = saveIt_count + 1;
                                    return true;
                                }
                                else
                                {
                                    // Stopwatch.Reset stops the watch and clears its time.
                                    // IsRunning is therefore false on the next notch, where the
                                    // count is cleared, while this notch still uses the count
                                    // gathered so far.
                                    ZoomRunTime.Reset();
                                }
                            }
                            else
                            {
                                // Starting a burst clears the count left by the previous one.
                                ZoomRunTime.Start();
                                saveIt_count = 0;
                            }


                            // The count is mapped to a step, and saveIt_count is overwritten with
                            // that step. The checks run in order: 3 or 4 gives VERTRES, 6 to 14
                            // gives 15, above 15 and below MAX_PUSH_NUM gives 20, above
                            // MAX_PUSH_NUM gives CSIDL_COMMON_DESKTOPDIRECTORY, and any other
                            // count gives 5. Example: notches at 0, 100, 200 and 250 ms, then 400
                            // ms. The three middle notches raise the count to 3, so the notch at
                            // 400 ms zooms by VERTRES.
                            if (saveIt_count > 2 && saveIt_count < 5)
                            {
                                saveIt_count = VERTRES;
                            }
                            else
                            if (saveIt_count > 5 && saveIt_count < 15)
                            {
                                saveIt_count = 15;
                            }
                            else
                            if (saveIt_count > 15 && saveIt_count < MAX_PUSH_NUM)
                            {
                                saveIt_count = 20;
                            }
                            else
                            if (saveIt_count > MAX_PUSH_NUM)
                            {
                                saveIt_count = CSIDL_COMMON_DESKTOPDIRECTORY;
                            }
                            else
                            {
                                saveIt_count = 5;
                            }

                            // Delay runs before the panel and video sizes are read for the current
                            // rate.
                            Delay(VERTRES);
                            // p1 keeps position 0,0; only its size is filled from FullScreenPanel.
                            RectangleF p1 = new RectangleF();
                            p1.Width = fullscreenform.FullScreenPanel.Width;
                            p1.Height = fullscreenform.FullScreenPanel.Height;
                            SizeF p2 = new SizeF(FullScreen_Video_Width, FullScreen_Video_Height);
                            // GetCurrentZoomRate turns the panel size and the video size into the
                            // integer rate that the label prints with a % sign.
                            int p3 = GetCurrentZoomRate(p1, p2);
                            // The 200 limit is tested before the step is added, so from 195 a step
                            // of 15 requests 210. At 200 or above, the notch is swallowed and
                            // nothing changes.
                            if (p3 < 200)
                            {
                                // After FullScreen_Zoom_SetValue, the rate is measured again from
                                // the panel, so the label shows the value read back rather than p3
                                // plus the step.
                                FullScreen_Zoom_SetValue(p3 + saveIt_count);
                                // 获取缩放值
                                p1 = new RectangleF();
                                p1.Width = fullscreenform.FullScreenPanel.Width;
                                p1.Height = fullscreenform.FullScreenPanel.Height;
                                p2 = new SizeF(FullScreen_Video_Width, FullScreen_Video_Height);
                                p3 = GetCurrentZoomRate(p1, p2);

                                try
                                {
                                    #region 用label1.Text 展示缩放比例
                                    #region 关闭上一次缩放控件显示
                                    // Only one percentage form exists at a time. The previous form
                                    // is closed and its thread aborted before a new one is built,
                                    // so quick notches replace labels instead of stacking them.
                                    if (form1ssss != null)
                                    {
                                        if (!form1ssss.IsDisposed)
                                            form1ssss.Close();
                                    }
                                    if (ZoomRunTimeoThread != null)
                                        ZoomRunTimeoThread.Abort();
                                    #endregion

                                    // Form1ssssInint runs on the new instance before the label
                                    // text and TopMost are set.
                                    form1ssss = new Form1ssss();
                                    Form1ssssInint();
                                    form1ssss.label1.Text = p3.ToString() + "%";
                                    form1ssss.TopMost = true;

                                    // The label form is shown owned by fullscreenform only while
                                    // that form exists and is not disposed; otherwise it is
                                    // created but never shown.
                                    if (fullscreenform != null)
                                    {
                                        if (!fullscreenform.IsDisposed)
                                            form1ssss.Show(fullscreenform);
                                    }

                                    // The thread running Tread_oomRunTimeo is kept in
                                    // ZoomRunTimeoThread so the next notch can abort it.
                                    // IsBackground stops it from keeping the process alive at
                                    // exit.
                                    ZoomRunTimeoThread = new Thread(Tread_oomRunTimeo);
                                    ZoomRunTimeoThread.IsBackground = true;
                                    ZoomRunTimeoThread.Start();
                                    #endregion
                                }
                                catch (Exception ex)
                                {
                                    // A failure while building the label is logged, and the zoom
                                    // already applied stays.
                                    writeLog("Error22202");
                                    writeLog(ex.ToString());
                                }
                            }
                            else
                            {
                                // At the upper limit the notch is consumed, so the full-screen
                                // form receives no wheel message.
                                return true;
                            }
                            #endregion
                        }
                        else if (intDelta == -120)
                        {

                            #region 实现鼠标滚轮向上实现视频放大
                            // 方案1：增加双重判定，1次触发1次缩小
                            if (ZoomRunTime.IsRunning)
                            {
                                // A negative notch shrinks the full-screen video, using the same
                                // 300 ms burst throttle and the same shared counter.
                                int elapsedMs = (int)ZoomRunTime.ElapsedMilliseconds;
                                if (elapsedMs < 300)
                                {
                                    saveIt_count = saveIt_count + 1;
                                    return true;
                                }
                                else
                                {
                                    ZoomRunTime.Reset();
                                }
                            }
                            else
                            {
                                ZoomRunTime.Start();
                                saveIt_count = 0;
                            }


                            if (saveIt_count > 2 && saveIt_count < 5)
                            {
                                saveIt_count = VERTRES;
                            }
                            else
                            if (saveIt_count > 5 && saveIt_count < 15)
                            {
                                saveIt_count = 15;
                            }
                            else
                            if (saveIt_count > 15 && saveIt_count < MAX_PUSH_NUM)
                            {
                                // This direction uses 50 for counts above 15 and below
                                // MAX_PUSH_NUM, where enlarging uses 20; every other step matches.
                                saveIt_count = 50;
                            }
                            else
                            if (saveIt_count > MAX_PUSH_NUM)
                            {
                                saveIt_count = CSIDL_COMMON_DESKTOPDIRECTORY;
                            }
                            else
                            {
                                saveIt_count = 5;
                            }

                            Delay(VERTRES);
                            RectangleF p1 = new RectangleF();
                            p1.Width = fullscreenform.FullScreenPanel.Width;
                            p1.Height = fullscreenform.FullScreenPanel.Height;
                            SizeF p2 = new SizeF(FullScreen_Video_Width, FullScreen_Video_Height);
                            int p3 = GetCurrentZoomRate(p1, p2);
                            // The floor of 20 is tested before subtracting, so from 25 a step of
                            // 15 requests 10. At 20 or below, the notch is swallowed and the rate
                            // stays.
                            if (p3 > 20)
                            {
                                FullScreen_Zoom_SetValue(p3 - saveIt_count);
                                // 获取缩放值
                                p1 = new RectangleF();
                                p1.Width = fullscreenform.FullScreenPanel.Width;
                                p1.Height = fullscreenform.FullScreenPanel.Height;
                                p2 = new SizeF(FullScreen_Video_Width, FullScreen_Video_Height);
                                // The rate is read back after the change for the label, as when
                                // enlarging.
                                p3 = GetCurrentZoomRate(p1, p2);

                                try
                                {
                                    #region 用label1.Text 展示缩放比例
                                    #region 关闭上一次缩放控件显示
                                    // This uses the same single-label replacement as enlarging:
                                    // close the old form, abort its thread, then build and show a
                                    // new one.
                                    if (form1ssss != null)
                                    {
                                        if (!form1ssss.IsDisposed)
                                            form1ssss.Close();
                                    }
                                    if (ZoomRunTimeoThread != null)
                                        ZoomRunTimeoThread.Abort();
                                    #endregion

                                    form1ssss = new Form1ssss();
                                    Form1ssssInint();
                                    form1ssss.label1.Text = p3.ToString() + "%";
                                    form1ssss.TopMost = true;
                                    if (fullscreenform != null)
                                    {
                                        if (!fullscreenform.IsDisposed)
                                            form1ssss.Show(fullscreenform);
                                    }

                                    ZoomRunTimeoThread = new Thread(Tread_oomRunTimeo);
                                    ZoomRunTimeoThread.IsBackground = true;
                                    ZoomRunTimeoThread.Start();
                                    #endregion
                                }
                                catch (Exception ex)
                                {
                                    writeLog("Error22201");
                                    writeLog(ex.ToString());
                                }
                            }
                            else
                            {
                                return true;
                            }
                            #endregion
                        }
                    }
                    catch (Exception ex)
                    {
                        // An error anywhere in full-screen zoom is logged, and the message
                        // continues to the later checks without being consumed.
                        writeLog("Error22201-1");
                        writeLog(ex.ToString());
                    }
                }
                else
                #region 添加模式为IP网络摄像头 同屏展示模式下 鼠标事件 (鼠标放大缩小) 2023/02/11
                // (一) 第1步：判读屏幕数量是否为1
                // (一) 第2步：IP网络摄像机未处于全屏状态
                // (一) 第3步：屏幕未处于隐藏状态
                if (wnds.ScreenNumber == 1 && !wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible && !IsVideoFullScreen)
                {
                    #region 添加模式为IP网络摄像头 同屏展示模式下 鼠标事件 (鼠标放大缩小)
                    // This branch runs only with one screen, the selected player hidden and no
                    // video full screen. A notch here zooms nothing: it sets IsDOCWM_MOUSEWHEEL
                    // and, while Str_StudentAskform is open, switches the mouse mode of every
                    // window in wnds.KoWindows by whether the cursor is over that form.
                    try
                    {
                        // MouseWheel消息
                        int intDelta = (int)(m.WParam.ToInt64()) / 65536;
                        if (intDelta == 120 || intDelta == -120)
                        {
                            // The flag is set on every ±120 notch in this mode and is not cleared
                            // anywhere in this method.
                            IsDOCWM_MOUSEWHEEL = true;

                            if (Str_StudentAskform != null)
                            {
                                if (!Str_StudentAskform.IsDisposed)
                                {
                                    // A1
                                    POINTAPI pAPI2;
                                    pAPI2 = new POINTAPI();
                                    // ClientToScreen converts the zero point, giving the screen
                                    // position of the form's client origin. The rectangle then
                                    // extends the form's outer Width and Height from there. The
                                    // same pattern measures each form tested against the cursor
                                    // below.
                                    ClientToScreen(Str_StudentAskform.Handle, ref pAPI2);

                                    Rectangle p2 = new Rectangle(0, 0, 0, 0);
                                    p2.X = pAPI2.x;
                                    p2.Y = pAPI2.y;
                                    p2.Width = Str_StudentAskform.Width;
                                    p2.Height = Str_StudentAskform.Height;

                                    if (p2.Contains(Cursor.Position.X, Cursor.Position.Y))
                                    {

                                        #region 主相机鼠标事件
                                        // Over the form, the windows get CR_INVALID_DATA;
                                        // elsewhere they get 63. The message is not consumed
                                        // either way.
                                        if (wnds.ScreenNumber == 1)
                                        {
                                            foreach (AxKoDraw axKoDraw in wnds.KoWindows)
                                            {
                                                axKoDraw.KoEnableMouseKey(CR_INVALID_DATA);
                                            }
                                        }
                                        #endregion

                                    }
                                    else
                                    {
                                        #region 主相机鼠标事件
                                        if (wnds.ScreenNumber == 1)
                                        {
                                            foreach (AxKoDraw axKoDraw in wnds.KoWindows)
                                            {
                                                axKoDraw.KoEnableMouseKey(63);
                                            }
                                        }
                                        #endregion
                                    }
                                }

                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        writeLog("Error22201-999");
                        writeLog(ex.ToString());
                    }
                    #endregion
                }
                // (二) 第1步：判断IP网络摄像头屏幕是否显示
                // (二) 第2步：IP网络摄像机没有处于全屏状态
                else
                if (wnds.ScreenNumber == 1 && wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible && !IsVideoFullScreen)
                {
                    #region 添加模式为IP网络摄像头 同屏展示模式下 鼠标事件 (鼠标放大缩小)
                    // Zoom for the single visible player. The checks run in order, and the first
                    // one that returns ends processing: true drops the notch, false hands it on
                    // unchanged. Either way, nothing is zoomed.
                    try
                    {
                        // 1、参数窗体打开的情况下禁用视频放大缩小
                        if (pingform != null && m.Msg == WM_MOUSEWHEEL)
                        {
                            if (!pingform.IsDisposed)
                            {
                                return true;
                            }
                        }
                        if (fmCamAdSet != null && m.Msg == WM_MOUSEWHEEL)
                        {
                            if (!fmCamAdSet.IsDisposed)
                            {
                                return true;
                            }
                        }




                        // MouseWheel消息
                        int intDelta = (int)(m.WParam.ToInt64()) / 65536;
                        // Everything below applies only to messages whose WParam high word is
                        // ±120.
                        if (intDelta == 120 || intDelta == -120)
                        {

                            // Each of these dialogs, while created and not disposed, drops the
                            // notch, so the video underneath is not zoomed while it is open.
                            if (AdtSettingform != null)
                            {
                                if (!AdtSettingform.IsDisposed)
                                    return true;
                            }
                            if (USB120CameraWorkModeSetform != null)
                            {
                                if (!USB120CameraWorkModeSetform.IsDisposed)
                                    return true;
                            }
                            if (userChangeForm != null)
                            {
                                if (!userChangeForm.IsDisposed)
                                    return true;
                            }
                            if (QDCodeform != null)
                            {
                                if (!QDCodeform.IsDisposed)
                                    return true;
                            }
                            if (UpDataFwform != null)
                            {
                                if (!UpDataFwform.IsDisposed)
                                    return true;
                            }
                            if (csf != null)
                            {
                                if (!csf.IsDisposed)
                                    return true;
                            }
                            // While a visible VideoParmform, or floatResultForm below, has the
                            // cursor over it, the notch is passed on with false so that form can
                            // handle the wheel itself.
                            if (VideoParmform != null)
                            {
                                if (!VideoParmform.IsDisposed)
                                {
                                    if (VideoParmform.Visible)
                                    {
                                        // A1
                                        POINTAPI pAPI2;
                                        pAPI2 = new POINTAPI();
                                        ClientToScreen(VideoParmform.Handle, ref pAPI2);

                                        Rectangle p2 = new Rectangle(0, 0, 0, 0);
                                        p2.X = pAPI2.x;
                                        p2.Y = pAPI2.y;
                                        p2.Width = VideoParmform.Width;
                                        p2.Height = VideoParmform.Height;

                                        if (p2.Contains(Cursor.Position.X, Cursor.Position.Y))
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }


                            if (floatResultForm != null)
                            {
                                if (!floatResultForm.IsDisposed)
                                {
                                    if (floatResultForm.Visible)
                                    {
                                        // A1
                                        POINTAPI pAPI2;
                                        pAPI2 = new POINTAPI();
                                        ClientToScreen(floatResultForm.Handle, ref pAPI2);

                                        Rectangle p2 = new Rectangle(0, 0, 0, 0);
                                        p2.X = pAPI2.x;
                                        p2.Y = pAPI2.y;
                                        p2.Width = floatResultForm.Width;
                                        p2.Height = floatResultForm.Height;

                                        if (p2.Contains(Cursor.Position.X, Cursor.Position.Y))
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }


                            // Over Str_StudentAskform, the notch is passed on. Elsewhere the form
                            // is made TopMost and the checks continue, so the view can still zoom.
                            if (Str_StudentAskform != null)
                            {
                                if (!Str_StudentAskform.IsDisposed)
                                {
                                    // A1
                                    POINTAPI pAPI2;
                                    pAPI2 = new POINTAPI();
                                    ClientToScreen(Str_StudentAskform.Handle, ref pAPI2);

                                    Rectangle p2 = new Rectangle(0, 0, 0, 0);
                                    p2.X = pAPI2.x;
                                    p2.Y = pAPI2.y;
                                    p2.Width = Str_StudentAskform.Width;
                                    p2.Height = Str_StudentAskform.Height;

                                    if (p2.Contains(Cursor.Position.X, Cursor.Position.Y))
                                    {
                                        return false;
                                    }
                                    else
                                    {
                                        Str_StudentAskform.TopMost = true;
                                    }
                                }
                            }
                            // These later dialogs also drop the notch, but only after the cursor
                            // tests above have had their chance to pass it on.
                            if (studentHandUPList != null)
                            {
                                if (!studentHandUPList.IsDisposed)
                                    return true;
                            }
                            if (toSelcetPullCountform != null)
                            {
                                if (!toSelcetPullCountform.IsDisposed)
                                    return true;
                            }
                            if (StudentAskform != null)
                            {
                                if (!StudentAskform.IsDisposed)
                                    return true;
                            }
                            if (cf != null)
                            {
                                if (!cf.IsDisposed)
                                    return true;
                            }
                            if (SetScaleform != null)
                            {
                                if (!SetScaleform.IsDisposed)
                                    return true;
                            }
                            if (grabberform != null)
                            {
                                if (!grabberform.IsDisposed)
                                    return true;
                            }
                            // An open MultiChannelform passes the notch on with false, unlike the
                            // dialogs that drop it; either way the view is not zoomed.
                            if (MultiChannelform != null)
                            {
                                if (!MultiChannelform.IsDisposed)
                                    return false;
                            }
                            // The zoom area starts at the client origin of pnDoc1's parent and
                            // takes the size of tabVideoPage.Panel2. A notch with the cursor
                            // outside it is dropped.
                            POINTAPI pAPI;
                            pAPI = new POINTAPI();
                            ClientToScreen(pnDoc1.Parent.Handle, ref pAPI);

                            Rectangle p1 = new Rectangle(0, 0, 0, 0);
                            p1.X = pAPI.x;
                            p1.Y = pAPI.y;
                            p1.Width = tabVideoPage.Panel2.Width;
                            p1.Height = tabVideoPage.Panel2.Height;

                            if (p1.Contains(Cursor.Position.X, Cursor.Position.Y))
                            {

                            }
                            else
                            {
                                return true;
                            }
                        }




                        // Positive notch. When AutoFocusForm is visible in a mode other than
                        // Other, the notch steps the focus up and is consumed instead of zooming.
                        if (intDelta == 120)
                        {
                            #region 实现鼠标滚轮向下实现视频放大或者缩小
                            if (this.AutoFocusForm != null && this.AutoFocusForm.Visible && this.AutoFocusForm.CurrentMode != FocusMoveMode.Other)
                            {
                                this.AutoFocusForm.MoveByStep(stepUp: true);
                                return true;
                            }
                            // 方案1：增加双重判定，1次触发1次缩小
                            if (ZoomRunTime.IsRunning)
                            {
                                // This uses the same 300 ms burst throttle and step table as
                                // full-screen zoom, sharing ZoomRunTime and saveIt_count with it,
                                // so a burst begun in one mode continues in the other.
                                int elapsedMs = (int)ZoomRunTime.ElapsedMilliseconds;
                                if (elapsedMs < 300)
                                {
                                    saveIt_count = saveIt_count + 1;
                                    return true;
                                }
                                else
                                {
                                    ZoomRunTime.Reset();
                                }
                            }
                            else
                            {
                                ZoomRunTime.Start();
                                saveIt_count = 0;
                            }


                            if (saveIt_count > 2 && saveIt_count < 5)
                            {
                                saveIt_count = VERTRES;
                            }
                            else
                            if (saveIt_count > 5 && saveIt_count < 15)
                            {
                                saveIt_count = 15;
                            }
                            else
                            if (saveIt_count > 15 && saveIt_count < MAX_PUSH_NUM)
                            {
                                saveIt_count = 20;
                            }
                            else
                            if (saveIt_count > MAX_PUSH_NUM)
                            {
                                saveIt_count = CSIDL_COMMON_DESKTOPDIRECTORY;
                            }
                            else
                            {
                                saveIt_count = 5;
                            }
                            Delay(VERTRES);

                            // The area is measured again after Delay, and the toolbar zoom changes
                            // only if the cursor is still inside it.
                            POINTAPI pAPI;
                            pAPI = new POINTAPI();
                            ClientToScreen(pnDoc1.Parent.Handle, ref pAPI);

                            Rectangle p1 = new Rectangle(0, 0, 0, 0);
                            p1.X = pAPI.x;
                            p1.Y = pAPI.y;
                            p1.Width = tabVideoPage.Panel2.Width;
                            p1.Height = tabVideoPage.Panel2.Height;



                            if (p1.Contains(Cursor.Position.X, Cursor.Position.Y))
                            {
                                // The step is added to DoctheLowerToolbar.Tezoom.Value, and
                                // DocTezoom_ValueChaned_void applies the new value.
                                DoctheLowerToolbar.Tezoom.Value = DoctheLowerToolbar.Tezoom.Value + saveIt_count;
                                DocTezoom_ValueChaned_void();
                                // With UI_mode 1, the trackZoom slider copies the toolbar's Min,
                                // Max and Value.
                                if (UI_mode == 1)
                                {
                                    // The handler is detached while the values are copied, so
                                    // trackZoom_TrackValueChaned does not run for this copy. The
                                    // -= then += pair adds no second subscription when one was
                                    // already there.
                                    trackZoom.TrackValueChaned -= trackZoom_TrackValueChaned;
                                    trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
                                    trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
                                    trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
                                    trackZoom.TrackValueChaned += new EventHandler(trackZoom_TrackValueChaned);
                                }
                            }

                            // Panel1 of spEx3 is redrawn and IPCam_MultipleScreen_OneScreen_Size
                            // is called. The method does not return after zooming, so it reaches
                            // the final return false and the wheel is still delivered.
                            spEx3.Panel1.Refresh();


                            // 更新缩放比例
                            if (wnds.ScreenNumber == 1)
                            {
                                IPCam_MultipleScreen_OneScreen_Size();
                            }

                            #region 用label1.Text 展示缩放比例
                            #region 关闭上一次缩放控件显示
                            // On this path the old thread is aborted before the old label form
                            // closes. The new form is shown owned by the main form, and this
                            // method sets no label text here.
                            try
                            {
                                if (ZoomRunTimeoThread != null)
                                    ZoomRunTimeoThread.Abort();

                                if (form1ssss != null)
                                {
                                    if (!form1ssss.IsDisposed)
                                        form1ssss.Close();
                                }

                                form1ssss = new Form1ssss();
                                Form1ssssInint();
                                form1ssss.Show(this);

                                ZoomRunTimeoThread = new Thread(Tread_oomRunTimeo);
                                ZoomRunTimeoThread.IsBackground = true;
                                ZoomRunTimeoThread.Start();
                            }
                            catch (Exception ex)
                            {
                                writeLog("errror955=1");
                                writeLog(ex.ToString());
                            }
                            #endregion
                            #endregion
                            #endregion
                        }
                        else
                        if (intDelta == -120)
                        {
                            #region 实现鼠标滚轮向下实现视频放大或者缩小
                            // A negative notch mirrors the positive one: focus steps down, or the
                            // step is subtracted from the toolbar zoom. Counts above 15 and below
                            // MAX_PUSH_NUM give 20 here, as when enlarging.
                            if (this.AutoFocusForm != null && this.AutoFocusForm.Visible && this.AutoFocusForm.CurrentMode != FocusMoveMode.Other)
                            {
                                this.AutoFocusForm.MoveByStep(stepUp: false);
                                return true;
                            }

                            // 方案1：增加双重判定，1次触发1次缩小
                            if (ZoomRunTime.IsRunning)
                            {
                                int elapsedMs = (int)ZoomRunTime.ElapsedMilliseconds;
                                if (elapsedMs < 300)
                                {
                                    saveIt_count = saveIt_count + 1;
                                    return true;
                                }
                                else
                                {
                                    ZoomRunTime.Reset();
                                }
                            }
                            else
                            {
                                ZoomRunTime.Start();
                                saveIt_count = 0;
                            }


                            if (saveIt_count > 2 && saveIt_count < 5)
                            {
                                saveIt_count = VERTRES;
                            }
                            else
                            if (saveIt_count > 5 && saveIt_count < 15)
                            {
                                saveIt_count = 15;
                            }
                            else
                            if (saveIt_count > 15 && saveIt_count < MAX_PUSH_NUM)
                            {
                                saveIt_count = 20;
                            }
                            else
                            if (saveIt_count > MAX_PUSH_NUM)
                            {
                                saveIt_count = CSIDL_COMMON_DESKTOPDIRECTORY;
                            }
                            else
                            {
                                saveIt_count = 5;
                            }
                            Delay(VERTRES);

                            POINTAPI pAPI;
                            pAPI = new POINTAPI();
                            ClientToScreen(pnDoc1.Parent.Handle, ref pAPI);

                            Rectangle p1 = new Rectangle(0, 0, 0, 0);
                            p1.X = pAPI.x;
                            p1.Y = pAPI.y;
                            p1.Width = tabVideoPage.Panel2.Width;
                            p1.Height = tabVideoPage.Panel2.Height;


                            if (p1.Contains(Cursor.Position.X, Cursor.Position.Y))
                            {
                                // The step is subtracted through the same Tezoom.Value setter,
                                // then applied and mirrored to trackZoom as when enlarging.
                                DoctheLowerToolbar.Tezoom.Value = DoctheLowerToolbar.Tezoom.Value - saveIt_count;
                                DocTezoom_ValueChaned_void();
                                if (UI_mode == 1)
                                {
                                    trackZoom.TrackValueChaned -= trackZoom_TrackValueChaned;
                                    trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
                                    trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
                                    trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
                                    trackZoom.TrackValueChaned += new EventHandler(trackZoom_TrackValueChaned);
                                }
                            }

                            spEx3.Panel1.Refresh();


                            // 更新缩放比例
                            if (wnds.ScreenNumber == 1)
                            {
                                IPCam_MultipleScreen_OneScreen_Size();
                            }

                            #region 用label1.Text 展示缩放比例
                            #region 关闭上一次缩放控件显示
                            try
                            {
                                // The label is replaced in the same order as the positive path:
                                // abort the thread, close the form, then build, show and start
                                // anew.
                                if (ZoomRunTimeoThread != null)
                                    ZoomRunTimeoThread.Abort();


                                if (form1ssss != null)
                                {
                                    if (!form1ssss.IsDisposed)
                                        form1ssss.Close();
                                }

                                form1ssss = new Form1ssss();

                                Form1ssssInint();
                                form1ssss.Show(this);

                                ZoomRunTimeoThread = new Thread(Tread_oomRunTimeo);
                                ZoomRunTimeoThread.IsBackground = true;
                                ZoomRunTimeoThread.Start();
                            }
                            catch (Exception ex)
                            {
                                writeLog("error111-2");
                                writeLog(ex.ToString());
                            }
                            #endregion
                            #endregion
                            #endregion
                        }
                    }
                    catch (Exception ex)
                    {
                        writeLog("error111-1");
                        writeLog(ex.ToString());
                    }
                    #endregion
                }
                #endregion
                #endregion
            }
            #endregion

            #region 鼠标拖动波纹框事件
            // Button release ends a frame drag. Button down sets IsDrawWbRecMouse and
            // DrawWbRecMouseOff, and here the pointer movement since then is applied to the
            // rectangle from GetP1_P4_LocationAndSize.
            if (m.Msg == WM_LBUTTONUP)
            {
                #region 鼠标拖动波纹框事件
                try
                {
                    // The drag applies only while P1 is visible, the flag was set on button down,
                    // one screen is shown and the selected player is visible. The flag is cleared
                    // first, so a second release does nothing.
                    if (P1 != null && P1.Visible && IsDrawWbRecMouse == true && wnds.ScreenNumber == 1 && wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == true)
                    {
                        // 初始化拖动按下焦点
                        IsDrawWbRecMouse = false;
                        // X轴
                        int XOffset = System.Windows.Forms.Control.MousePosition.X - DrawWbRecMouseOff.X;
                        // Y轴
                        int YOffset = System.Windows.Forms.Control.MousePosition.Y - DrawWbRecMouseOff.Y;

                        // 长度
                        int WOffset = DrawWbRecMouseOff.X - System.Windows.Forms.Control.MousePosition.X;
                        // 宽度
                        int HOffset = DrawWbRecMouseOff.Y - System.Windows.Forms.Control.MousePosition.Y;


                        // Example: pressed at (500, 300) and released at (520, 310), giving
                        // XOffset 20, YOffset 10 and WOffset -20. A rectangle at (100, 80) with
                        // width 200 moves to (120, 90). In Left mode its width becomes 180, so the
                        // right edge stays at 300 while the left edge follows the pointer.
                        Rectangle p1 = GetP1_P4_LocationAndSize();
                        p1.X = p1.X + XOffset;
                        p1.Y = p1.Y + YOffset;

                        // Any mode other than Left moves the frame by the offset and keeps its
                        // size.
                        if (MouseTypt == MouseTyptE.Left)
                        {
                            p1.Width = p1.Width + WOffset;
                            // A width of 2 or less is not applied, and the frame then keeps its
                            // previous position and size.
                            if (p1.Width > 2)
                            {
                                // 显示拖拽波纹框
                                SetP1_P4(p1.X, p1.Y, p1.Width, p1.Height, 1, Color.Red
                                , "Drag");
                            }
                        }
                        else
                        {
                            // 显示拖拽波纹框
                            SetP1_P4(p1.X, p1.Y, p1.Width, p1.Height, 1, Color.Red
                            , "Move");
                        }
                    }
                    else
                    {
                        // (一)USB-HD100摄像机
                        // (一)第1步：检测U盘摄像机是否在运作
                        bool IsUSb_C = IsUSBCamera_Previewing();

                        // (一)第2步：管控是否双击调取画框
                        if (IsUSb_C && selectedCam != null && wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == true)
                        {
                            // 如果是拖拽事件，需要显示局域波纹框
                            USBCamera_VideoSourPlayerlist_MouseUp_void(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]);

                        }
                        // (二)第1步：检测是否处于全屏状态
                        else if (IsVideoFullScreen && selectedCam != null)
                        {
                            // (二)第2步：检测U盘摄像机是否在运作
                            bool IsUSb_C_FullSCreen = isUSBCameraFullScreen_Previewing();

                            // (二)第2步：管控是否双击调取画框
                            if (IsUSb_C_FullSCreen)
                            {
                                // 如果是拖拽事件，需要显示局域波纹框
                                USBCamera_VideoSourPlayerlist_MouseUp_void(fullscreenform.FullScreenPanel);

                                // After the camera release handler has run on FullScreenPanel,
                                // fullscreenform is refreshed so the panel redraws.
                                if (fullscreenform != null)
                                {
                                    if (!fullscreenform.IsDisposed)
                                        fullscreenform.Refresh();
                                }

                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    writeLog("error111-4");
                    writeLog(ex.ToString());
                }
                #endregion
            }

            // Left button down is never consumed here. It passes straight through when the cursor
            // is over Str_StudentAskform or when CheckWeishiDiaoDinForm returns true.
            if (m.Msg == WM_LBUTTONDOWN)
            {
                #region 鼠标拖动波纹框事件
                try
                {
                    if (Str_StudentAskform != null)
                    {
                        if (!Str_StudentAskform.IsDisposed)
                        {
                            // A1
                            POINTAPI pAPI2;
                            pAPI2 = new POINTAPI();
                            ClientToScreen(Str_StudentAskform.Handle, ref pAPI2);

                            Rectangle p2 = new Rectangle(0, 0, 0, 0);
                            p2.X = pAPI2.x;
                            p2.Y = pAPI2.y;
                            p2.Width = Str_StudentAskform.Width;
                            p2.Height = Str_StudentAskform.Height;

                            if (p2.Contains(Cursor.Position.X, Cursor.Position.Y))
                            {
                                return false;
                            }
                        }
                    }


                    bool IsDw = CheckWeishiDiaoDinForm();

                    if (IsDw == true)
                        return false;

                    #region 显示波浪框
                    // (一)如果是处于非全屏状态
                    if (wnds.ScreenNumber == 1)
                    {
                        // With one screen, a press that IsDrawWbRec accepts at the pointer
                        // position arms the frame drag. The recorded start point is what button up
                        // subtracts.
                        if (P1 != null && P1.Visible && IsDrawWbRec(System.Windows.Forms.Control.MousePosition) && wnds.ScreenNumber == 1 && wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == true)
                        {

                            #region 双击任意区域实现焦点切换
                            IsDrawWbRecMouse = true;

                            DrawWbRecMouseOff.X = System.Windows.Forms.Control.MousePosition.X;
                            DrawWbRecMouseOff.Y = System.Windows.Forms.Control.MousePosition.Y;
                            #endregion


                        }
                        else
                        {
                            // (一)USB-HD100摄像机
                            // (一)第1步：检测U盘摄像机是否在运作
                            bool IsUSb_C = IsUSBCamera_Previewing();
                            // The camera press handler also needs the cursor inside
                            // tabVideoPage.Panel2 and btDrag selected, which the release and move
                            // paths do not test.
                            bool IsSD = is_MousePositionContains(tabVideoPage.Panel2);

                            // (一)第2步：管控是否双击调取画框
                            if (IsUSb_C && IsSD && btDrag.Selected && selectedCam != null && wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == true)
                            {
                                // 如果是拖拽事件，需要显示局域波纹框
                                USBCamera_VideoSourPlayerlist_MouseDown_void();

                            }
                            // (二)第1步：检测是否处于全屏状态
                            else if (IsVideoFullScreen && selectedCam != null)
                            {
                                // (二)第2步：检测U盘摄像机是否在运作
                                bool IsUSb_C_FullSCreen = isUSBCameraFullScreen_Previewing();

                                // (二)第2步：管控是否双击调取画框
                                if (IsUSb_C_FullSCreen)
                                {
                                    // 如果是拖拽事件，需要显示局域波纹框
                                    USBCamera_VideoSourPlayerlist_MouseDown_void();

                                    // The full-screen panel is redrawn after the camera press
                                    // handler runs, as on release.
                                    if (fullscreenform != null)
                                    {
                                        if (!fullscreenform.IsDisposed)
                                            fullscreenform.Refresh();
                                    }

                                }
                            }
                        }
                    }
                    else
                    // (二)第2步：处理IP相机按下状态
                    if(selectedCam != null || TwoselectedCam != null || mTeacherIPCam.Count > 0
                        || mIPCamApc.Count > 0)
                        {
                        // With more than one screen, only RefreshSelectedPanel runs, and only when
                        // a camera is selected or either IP camera list has entries.
                        RefreshSelectedPanel();
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    writeLog("error111-5");
                    writeLog(ex.ToString());
                }
                #endregion
            }

            if (m.Msg == WM_MOUSEMOVE)
            {
                #region 鼠标拖动波纹框事件
                try
                {
                    // Mouse move raises Str_StudentAskform above other windows while the cursor is
                    // over it, neither full screen is active and btDrag is not selected.
                    if (Str_StudentAskform != null && IsVideoFullScreen == false && IsFullScreen == false)
                    {
                        if (!Str_StudentAskform.IsDisposed)
                        {
                            // A1
                            POINTAPI pAPI2;
                            pAPI2 = new POINTAPI();
                            ClientToScreen(Str_StudentAskform.Handle, ref pAPI2);

                            Rectangle p2 = new Rectangle(0, 0, 0, 0);
                            p2.X = pAPI2.x;
                            p2.Y = pAPI2.y;
                            p2.Width = Str_StudentAskform.Width;
                            p2.Height = Str_StudentAskform.Height;

                            if (p2.Contains(Cursor.Position.X, Cursor.Position.Y) && btDrag.Selected == false)
                            {
                                // Refresh runs only when TopMost was off, so moving over an
                                // already raised form does not redraw it each time.
                                if (Str_StudentAskform.TopMost == false)
                                {
                                    Str_StudentAskform.TopMost = true;
                                    Str_StudentAskform.Refresh();
                                }
                                else
                                {
                                    Str_StudentAskform.TopMost = true;
                                }
                            }
                        }
                    }
                    #region USB-HD100摄像机
                    // (一)第1步：检测U盘摄像机是否在运作
                    bool IsUSb_C = IsUSBCamera_Previewing();

                    // Pointer movement is forwarded to the camera move handler: for the selected
                    // player while the camera preview runs, or for the full-screen panel while the
                    // full-screen preview runs. The message is not consumed.
                    if (IsUSb_C && selectedCam != null && wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == true)
                    {
                        USBCamera_VideoSourPlayerlist_MouseMove_void(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]);

                    }
                    // (二)第1步：检测是否处于全屏状态
                    else if (IsVideoFullScreen && selectedCam != null)
                    {
                        // (二)第2步：检测U盘摄像机是否在运作
                        bool IsUSb_C_FullSCreen = isUSBCameraFullScreen_Previewing();

                        // (二)第2步：管控是否双击调取画框
                        if (IsUSb_C_FullSCreen)
                        {
                            // 如果是拖拽事件，需要显示局域波纹框
                            USBCamera_VideoSourPlayerlist_MouseMove_void(fullscreenform.FullScreenPanel);

                            if (fullscreenform != null)
                            {
                                if (!fullscreenform.IsDisposed)
                                    fullscreenform.Refresh();
                            }
                        }
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    writeLog("error111-6");
                    writeLog(ex.ToString());
                }
                #endregion
            }
            #endregion

            #region 打开垫图鼠标右键菜单
            // Right button down. In video full screen, mnFullScreenRight opens at the cursor and
            // the press is still passed on.
            if (m.Msg == WM_RBUTTONDOWN)
            {
                try
                {
                    // 视频单屏全屏 右键菜单事件，
                    if (fullscreenform != null)
                    {
                        // The full-screen menu needs IsVideoFullScreen, and the single-screen
                        // check below needs it false, so at most one of the two menus opens per
                        // press.
                        if (!fullscreenform.IsDisposed)
                            if (IsVideoFullScreen)
                            {
                                // 视频单屏全屏 右键菜单事件，
                                mnFullScreenRight.Show(Cursor.Position.X, Cursor.Position.Y);
                                mnFullScreenRight.Refresh();
                            }
                    }


                    // In the single-screen view, with no full screen and Pushform1 null, a right
                    // press inside tabVideoPage.Panel2 first cancels any drawing in progress. The
                    // menu opens only when nothing was drawing.
                    if (wnds.ScreenNumber == 1 && !IsVideoFullScreen && !IsFullScreen
                    && Pushform1 == null)
                    {
                        POINTAPI pAPI;
                        pAPI = new POINTAPI();
                        // Here the rectangle starts at Panel2's own client origin, while the wheel
                        // path starts at pnDoc1's parent; both take Panel2's size.
                        ClientToScreen(tabVideoPage.Panel2.Handle, ref pAPI);

                        Rectangle p1 = new Rectangle(0, 0, 0, 0);
                        p1.X = pAPI.x;
                        p1.Y = pAPI.y;
                        p1.Width = tabVideoPage.Panel2.Width;
                        p1.Height = tabVideoPage.Panel2.Height;



                        if (p1.Contains(Cursor.Position.X, Cursor.Position.Y))
                        {


                            // A true result from CheckWeishiDiaoDinForm stops this branch, as it
                            // does on left button down.
                            bool IsDw = CheckWeishiDiaoDinForm();

                            if (IsDw == false)
                            {
                                try
                                {
                                    // A non-zero KoGetDrawingEntityType is taken as a drawing in
                                    // progress. KoCancelDraw ends it, and the press goes on with
                                    // no menu.
                                    if (MultipleScreen.KoGetDrawingEntityType() != 0)
                                    {
                                        MultipleScreen.KoCancelDraw();
                                    }
                                    else if (wnds.KoWindows[wnds.SelectedWindowIndex].KoGetDrawingEntityType() != 0)
                                    {
                                        // The selected window is checked only when MultipleScreen
                                        // is not drawing, so one press cancels at most one
                                        // drawing.
                                        wnds.KoWindows[wnds.SelectedWindowIndex].KoCancelDraw();
                                    }
                                    else
                                    {
                                        #region 经常打开垫图程度的控件会闪退
                                        // A1、判断右键控件是否已经，打开，如果没有打开则继续打开。
                                        // A2、判断右键垫图控件
                                        // 垫图控件没有打开 = true
                                        // 垫图毯控件已经打开 = false
                                        // 第1步：垫图右键菜单只能打开一次，点击关闭按钮
                                        // 经常打开垫图右键菜单程序闪退，解决方案限制其频繁打开
                                        if (!ISmn1ScreenRight_Opened && !IS_mnRight1_Click
                                        && UI_mode == 0)
                                        {
                                            // The three Click handlers are detached around Show
                                            // and attached again after it. The -= then += pair
                                            // leaves each one subscribed without adding a second
                                            // copy. Once ISmn1ScreenRight_Opened has been set,
                                            // this branch stops showing the menu until the flag is
                                            // cleared.
                                            mnRight1ScreenFitWidthScale.Click -= new EventHandler(mnRight1ScreenFitWidthScale_Click);
                                            mnRight1ScreenScreenActual.Click -= new EventHandler(mnRight1ScreenActual_Click);
                                            mnRight1ScreenFitSizeScale.Click -= new EventHandler(mnRight1ScreenFitSizeScale_Click);

                                            // The menu opens at the cursor's screen position and
                                            // is redrawn at once.
                                            mn1ScreenRight.Show(Cursor.Position.X, Cursor.Position.Y);
                                            mn1ScreenRight.Refresh();

                                            mnRight1ScreenFitWidthScale.Click += new EventHandler(mnRight1ScreenFitWidthScale_Click);
                                            mnRight1ScreenScreenActual.Click += new EventHandler(mnRight1ScreenActual_Click);
                                            mnRight1ScreenFitSizeScale.Click += new EventHandler(mnRight1ScreenFitSizeScale_Click);
                                            // With a camera selected, the handler waits one second
                                            // before returning, which slows repeated right clicks.
                                            // The wait lets the button's release through first, so
                                            // the press goes no further: passed on after it, it
                                            // would keep the mouse in the player, away from the menu.
                                            if (selectedCam != null)
                                            {
                                                DelaySeconds(1);
                                                return true;
                                            }
                                        }
                                        #endregion
                                    }

                                }
                                catch (Exception ex)
                                {
                                    writeLog("Error-25777");
                                    writeLog(ex.ToString());
                                }
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    writeLog("Error-2");
                    writeLog(ex.ToString());
                }
            }
            #endregion

            // Messages that no branch consumed are dispatched normally. This includes wheel
            // notches that have just zoomed the view and every button press handled above.
            return false;


        }

 

        /// <summary>
        /// Sets the flag tested by the right-button branch of PreFilterMessage, which stops that
        /// branch from showing mn1ScreenRight while the flag stays true.
        /// </summary>
        private void mn1ScreenRight_Opened(object sender, EventArgs e)
        {
            ISmn1ScreenRight_Opened = true;
        }
    }
}
