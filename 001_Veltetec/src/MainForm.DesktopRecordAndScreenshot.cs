/*
 * Drives MainForm's desktop-side modes: quick scan, the full-screen desktop toolbox, the external
 * screen recorder, whole-screen MP4 recording through the NT publisher SDK, and desktop
 * screenshots, plus small process and folder helpers. Mode switches mostly follow one pattern: set
 * frame.StartMode, hide three lower-toolbar buttons, hide Qscan or show a tool window near the
 * bottom of the primary working area, then close fulltoolform if it is open. Screen recording is a
 * toggle in btRecordScreen_Click. It owns publisher_handle_, a blink thread that flips
 * IsRecordScreenView every half second, and the showTime timer. Stopping moves the finished file
 * into frame.VideoSavePath and lists it in olv. Screenshots and recordings name files the same
 * way: a yyyyMMddHHmmss timestamp, prefixed with the camera user's names when one visible window
 * is selected and hudong_mode is 0.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.Runtime;
using System.Text;
using System.Management;
using System.Web;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.NetworkInformation;
using System.Drawing;
using System.Timers;
using Box = System.Windows.Forms.MessageBox;
using OpenCvSharp.Extensions;
using OpenCvSharp;
using ThoughtWorks.QRCode.Codec;
using Veltetec.oTool;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Veltetec.oComponent;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        #region 程序界面功能更改
        #region 调试部件



        #region ClassRoom


        #region FormMenu
        /// <summary>
        /// Switches to quick-shot mode and opens the KoPavideoQScan window once, along with the
        /// worker thread that prepares its data; later calls do nothing while Qscan is set.
        /// </summary>
        private void FormMenuQscan()
        {
            Visible = false;
            frame.StartMode = StartMode.QuickShots;
            // With no selected camera, message 70 is shown and then every process whose name
            // equals this executable's file name is killed, which includes the running instance
            // itself.
            if (frame.SelectedCam == null)
            {
                MsgFromIni2(70);

                // 处理进程退出卡顿的问题
                Process[] processes = Process.GetProcesses();
                string runningPath = Application.ExecutablePath;
                string strProcessName = Path.GetFileNameWithoutExtension(runningPath);
                foreach (Process process in processes)
                {
                    if (process.ProcessName == strProcessName)
                    {
                        process.Kill();
                    }
                }
            }
            // Once Qscan exists, the method stops here. The toolbar buttons, the new window and
            // fulltoolform are only handled on the first call.
            if (Qscan != null)
            {
                return;
            }
            theLowerToolbar.BtGroupTeaching.Visible = false;
            theLowerToolbar.BtBooth.Visible = false;
            theLowerToolbar.Bttec.Visible = false;
            
            if (Qscan == null || Qscan.IsDisposed)
            {
                Qscan = new KoPavideoQScan();
                KoPaVideoQscanInit();
                // Bottom-right placement with a 5 px margin, lifted by FormMenu's height, so
                // FormMenu must be non-null here. Example: working area 1920x1040, Qscan 300x200,
                // FormMenu height 60 gives x = 1920-300-5 = 1615 and y = 1040-60-200-5 = 775.
                var loc = new System.Drawing.Point( Screen.PrimaryScreen.WorkingArea.Width - Qscan.Width - 5, Screen.PrimaryScreen.WorkingArea.Height - FormMenu.Height - Qscan.Height-5);
                Qscan.StartPosition = FormStartPosition.Manual;
                Qscan.Location = loc;
                Qscan.Show();
                // Background thread, so it does not keep the process alive after the main form
                // closes.
                Thread QscanDataThreadoThread = new Thread(QscanDataThread);//整理数据线程
                QscanDataThreadoThread.IsBackground = true;
                QscanDataThreadoThread.Start();
                System.Threading.Thread.Sleep(1);
            }

            if (fulltoolform != null)
            {
                if (!fulltoolform.IsDisposed)
                {
                    fulltoolform.Close();
                }
            }
        }
        /// <summary>
        /// 【桌面】界面中“桌面全屏”按钮的处理过程。
        /// </summary>
        private void FormMenuDesktop()
        {
            // StartMode is set before the early return, so a second call still marks Desktop mode
            // even though it builds nothing new.
            frame.StartMode = StartMode.Desktop;
            if (m_ToolBoxForm != null) return;
            if (FormMenu != null)
            {
                // FormMenu is closed, disposed and nulled, so later null checks on it show it is
                // gone.
                FormMenu.Close();
                FormMenu.Dispose();
                FormMenu = null;
            }
            // Qscan is only hidden, not disposed, so the quick-scan window and its data thread
            // survive and can be shown again.
            if (Qscan != null)
            {
                if (!Qscan.IsDisposed)
                {
                    Qscan.Hide();
                    DelaySeconds(1);
                }
            }
            theLowerToolbar.BtGroupTeaching.Visible = false;
            theLowerToolbar.BtBooth.Visible = false;
            theLowerToolbar.Bttec.Visible = false;

            m_ToolBoxForm = new ToolBoxForm();
            // fullwnds wraps the toolbox's full-screen panel and its single draw control, and the
            // window count is set to one.
            fullwnds = new KoWindow(m_ToolBoxForm.fullScpanel, new AxKoDrawLib.AxKoDraw[]{m_ToolBoxForm.FullScreenDraw1});
            fullwnds.ScreenNumber = 1;

            ToolBoxFormInit();
            // Bottom-right corner of the primary working area with a 5 px margin. Example:
            // 1920x1040 area and a 400x120 toolbox give (1515, 915).
            var loc = new System.Drawing.Point(Screen.PrimaryScreen.WorkingArea.Width - m_ToolBoxForm.Width - 5, Screen.PrimaryScreen.WorkingArea.Height -  m_ToolBoxForm.Height - 5);
            m_ToolBoxForm.StartPosition = FormStartPosition.Manual;
            m_ToolBoxForm.Location = loc;
            m_ToolBoxForm.Show();
            Visible = false;
            if (fulltoolform != null)
            {
                if (!fulltoolform.IsDisposed)
                {
                    fulltoolform.Close();
                }
            }
        }
        /// <summary>
        /// Menu handler for the desktop button. Unlike FormMenuDesktop, it can reuse a hidden
        /// toolbox instead of always building one.
        /// </summary>
        private void FormMenubtDesktop_Click(object sender, EventArgs e)
        {
            try
            {
                // Does nothing while the cf form is open and not disposed.
                if (cf != null) if (!cf.IsDisposed) return;
                // Recording through is_recordVideoing_ blocks the switch, and message 71 is shown.
                if (is_recordVideoing_)
                {
                   MsgFromIni2(71);
                    return;
                }
                // The previous mode is kept as its enum name string in RetureDesktopStartMode
                // before it is overwritten with Desktop.
                RetureDesktopStartMode = $"{frame.StartMode}";
                frame.StartMode = StartMode.Desktop;
                if (FormMenu != null)
                {
                    FormMenu.Close();
                    FormMenu.Dispose();
                    FormMenu = null;
                }
                if (Qscan != null)
                {
                    if (!Qscan.IsDisposed)
                    {
                        Qscan.Hide();
                        DelaySeconds(1);
                    }
                }
                theLowerToolbar.BtGroupTeaching.Visible = false;
                theLowerToolbar.BtBooth.Visible = false;
                theLowerToolbar.Bttec.Visible = false;

                bool m_shwoAllToolboxForm = false;
                // Reuse happens only when the toolbox exists, is not disposed and is hidden. In
                // every other case (null, disposed or already visible) the else branch builds a
                // new ToolBoxForm and replaces the reference.
                if (m_ToolBoxForm != null) if (!m_ToolBoxForm.IsDisposed) if (!m_ToolBoxForm.Visible) m_shwoAllToolboxForm = true;
                if (m_shwoAllToolboxForm)
                {
                    // Horizontally centred, 5 px above the bottom of the working area. Example:
                    // width 1920, toolbox 600 wide gives x = 960 - 300 = 660.
                    var loc = new System.Drawing.Point(Screen.PrimaryScreen.WorkingArea.Width / 2 - m_ToolBoxForm.Width / 2, Screen.PrimaryScreen.WorkingArea.Height - m_ToolBoxForm.Height-5);
                    m_ToolBoxForm.StartPosition = FormStartPosition.Manual;
                    m_ToolBoxForm.Location = loc;
                    m_ToolBoxForm.Visible = true;
                    this.ToolBoxFormInit();
                    this.FindControl(m_ToolBoxForm.fulldrawTool1);
                }
                else
                {
                    // A fresh toolbox also needs a fresh KoWindow over its panel before
                    // ToolBoxFormInit runs.
                    m_ToolBoxForm = new ToolBoxForm();
                    this.fullwnds = new KoWindow(m_ToolBoxForm.fullScpanel, new AxKoDrawLib.AxKoDraw[]{m_ToolBoxForm.FullScreenDraw1});
                    fullwnds.ScreenNumber = 1;
                    this.ToolBoxFormInit();
                    var loc = new System.Drawing.Point(Screen.PrimaryScreen.WorkingArea.Width / 2 - m_ToolBoxForm.Width / 2, Screen.PrimaryScreen.WorkingArea.Height - m_ToolBoxForm.Height-5);
                    m_ToolBoxForm.StartPosition = FormStartPosition.Manual;
                    m_ToolBoxForm.Location = loc;
                    m_ToolBoxForm.Show();

                }
                Visible = false;
                if (fulltoolform != null)
                {
                    if (!fulltoolform.IsDisposed)
                    {
                        fulltoolform.Close();
                    }
                }
            }
            catch (Exception ex)
            {
            }

        }
        #endregion

        #region RecordScreen
        /// <summary>
        /// Switches to RecordScreen mode and launches an external recorder executable from the
        /// program directory. The main form stays visible here.
        /// </summary>
        private void FormMenuRecord()
        {
            frame.StartMode = StartMode.RecordScreen;
            theLowerToolbar.BtGroupTeaching.Visible = false;
            theLowerToolbar.BtBooth.Visible = false;
            theLowerToolbar.Bttec.Visible = false;
            if (Qscan != null)
            {
                if (!Qscan.IsDisposed)
                {
                    Qscan.Hide();
                    DelaySeconds(1);
                }
            }
            #region 录屏
            string runningDir = AppDomain.CurrentDomain.BaseDirectory;
            // The product name picks the recorder. For the English product,
            // ScreenRecorderEnglish.exe is started directly; otherwise ShellRecordScreenExe
            // handles ScreenRecorder.exe. If the chosen exe is missing, nothing is launched.
            if (Application.ProductName == "KoPa Teach")
            {
                if (File.Exists(runningDir + "\\ScreenRecorderEnglish.exe"))
                {
                    Process[] processes = Process.GetProcesses();
                    // When ScreenRecorderEnglish is already running, the method returns at once,
                    // so no second copy starts and fulltoolform is left open.
                    foreach (Process process in processes)
                    {
                        if (process.ProcessName == "ScreenRecorderEnglish")
                        {
                            return;
                        }
                    }
                    ProcessStartInfo startInfo = new ProcessStartInfo();
                    startInfo.FileName = runningDir + "\\ScreenRecorderEnglish.exe";
                    Process.Start(startInfo);
                }
            }
            else
            {
                if (File.Exists(runningDir + "\\ScreenRecorder.exe"))
                {
                    ShellRecordScreenExe();
                }
            }
            #endregion
            if (fulltoolform != null)
            {
                if (!fulltoolform.IsDisposed)
                {
                    fulltoolform.Close();
                }
            }
        }
        #endregion
        /// <summary>
        /// Toggles the micro-lesson recording state. The first call hides the form and starts
        /// recording through Tread_StartRecordScreenDll; the next call stops it.
        /// </summary>
        private void StartFormbtWeiKe()
        {
            IsWeiKeRecordding = !IsWeiKeRecordding;
            if (IsWeiKeRecordding)
            {
                Visible = false;
                // Refresh processes pending painting right after the hide, before the recording
                // starts.
                Refresh();
                Tread_StartRecordScreenDll();
                if (FormMenu != null)
                {
                    // Marks the menu's btWeiKe button as selected only when the menu form is still
                    // alive. The stop branch does not clear this mark.
                    if (!FormMenu.IsDisposed) ((oButton)FormMenu.btWeiKe).Selected = true;
                }
            }
            else
            {
                StopRecordScreenDll();
            }
        }

        #region 推流

        /// <summary>
        /// Native event callback from the publisher SDK. The handle and user_data arguments are
        /// dropped, and the remaining eight values are passed on to pb_set_event_call_back_.
        /// </summary>
        public void PbSDKEventCallBack(System.IntPtr handle, System.IntPtr user_data, uint event_id, System.Int64 param1, System.Int64 param2,
            System.UInt64 param3, System.UInt64 param4, [MarshalAs(UnmanagedType.LPStr)] string param5, [MarshalAs(UnmanagedType.LPStr)] string param6, System.IntPtr param7)
        {
            // When called off the UI thread, the call is queued with BeginInvoke, which does not
            // block the SDK's calling thread. The handler then runs later on the UI thread with
            // the same eight arguments.
            if (InvokeRequired)
            {
                BeginInvoke(pb_set_event_call_back_, new object[] { event_id, param1, param2, param3, param4, param5, param6, param7 });
                return;
            }

            pb_set_event_call_back_(event_id, param1, param2, param3, param4, param5, param6, param7);
        }
        #endregion
        #endregion

        #region 启动全屏，自选录屏，组合通道录屏，组合彩色通道录屏 模块
        #region layout1 
        #region 启动全屏
        /// <summary>
        /// Moves focus to the button on hover so it can take keyboard input.
        /// </summary>
        private void btPrintScreen_MouseEnter(object sender, EventArgs e)
        {
            btPrintScreen.Focus();
        }
        #endregion
        #region RecordScreen
        /// <summary>
        /// Hover swaps the button's hover image between icon set 0 (on enter) and set 3 (on leave),
        /// both built from the same file name. The other button pairs below follow the same
        /// pattern.
        /// </summary>
        private void btRecordScreen_MouseEnter(object sender, EventArgs e)
        {
            string iconPath = SetIcoPath(0);
            ((oButton)btRecordScreen).ImageOver = oTool.Rs.GetEmbeddedResourceImage(iconPath + "宏观录像.png");
            btRecordScreen.Focus();
        }

        private void btRecordScreen_MouseLeave(object sender, EventArgs e)
        {
            string iconPath = SetIcoPath(3);
            ((oButton)btRecordScreen).ImageOver = oTool.Rs.GetEmbeddedResourceImage(iconPath + "宏观录像.png");
        }
        #endregion
        #region 组合彩色通道
        private void btMuliChannel_MouseEnter(object sender, EventArgs e)
        {
            string iconPath = SetIcoPath(0);
            ((oButton)btMuliChannel).ImageOver = oTool.Rs.GetEmbeddedResourceImage(iconPath + "组合通道.png");
            btMuliChannel.Focus();
        }
        private void btMuliChannel_MouseLeave(object sender, EventArgs e)
        {
            string iconPath = SetIcoPath(3);
            ((oButton)btMuliChannel).ImageOver = oTool.Rs.GetEmbeddedResourceImage(iconPath + "组合通道.png");
        }
        #endregion
        #region 组合彩色通道
        private void btColorMuliChannel_MouseEnter(object sender, EventArgs e)
        {
            string iconPath = SetIcoPath(0);
            ((oButton)btColorMuliChannel).ImageOver = oTool.Rs.GetEmbeddedResourceImage(iconPath + "组合彩色图像.png");
            btColorMuliChannel.Focus();
        }

        private void btColorMuliChannel_MouseLeave(object sender, EventArgs e)
        {
            string iconPath = SetIcoPath(3);
            ((oButton)btColorMuliChannel).ImageOver = oTool.Rs.GetEmbeddedResourceImage(iconPath + "组合彩色图像.png");
        }
        #endregion
        #region 启动全屏 录屏html 动执行线程 
        /// <summary>
        /// Blink loop for the screen-recording buttons. Every 500 ms it flips IsRecordScreenView on
        /// the UI thread and alternates icon sets 3 and 2. The main button, the toolbox button and
        /// Pushform1's button are updated together.
        /// </summary>
        public void Tread_RecordScreenoThread()
        {
            // The loop never exits on its own. It ends only when btRecordScreen_Click aborts
            // RecordoThread.
            while (true)
            {
                Delay(500);
                // Invoke is synchronous. This thread waits until the UI thread has swapped the
                // images, so there is never more than one pending blink step.
                Invoke((MethodInvoker)delegate {
                // IsRecordScreenView is also flipped by Tread_RecordoThread. If both blink threads
                // run, they toggle the same flag.
                IsRecordScreenView = !IsRecordScreenView;
                if (IsRecordScreenView)
                {
                    string iconPath = SetIcoPath(3);
                    ((oButton)btRecordScreen).ImageDefault = oTool.Rs.GetEmbeddedResourceImage(iconPath + "宏观录像.png");
                    if (m_ToolBoxForm != null)
                    {
                        if (!m_ToolBoxForm.IsDisposed)
                        {
                            ((oButton)m_ToolBoxForm.btRecordScreen).ImageDefault = oTool.Rs.GetEmbeddedResourceImage(iconPath + "宏观录像.png");
                            m_ToolBoxForm.btRecordScreen.Refresh();
                        }
                    }
                    // Pushform1 uses a different image file, 授课录屏.png, but the same icon-set
                    // alternation.
                    if (Pushform1 != null)
                    {
                        if (!Pushform1.IsDisposed)
                        {
                            ((oButton)Pushform1.btRecordScreen).ImageDefault = oTool.Rs.GetEmbeddedResourceImage(iconPath + "授课录屏.png");
                            Pushform1.btRecordScreen.Refresh();
                        }
                    }
                }
                else
                {
                    string iconPath = SetIcoPath(2);
                    ((oButton)btRecordScreen).ImageDefault = oTool.Rs.GetEmbeddedResourceImage(iconPath + "宏观录像.png");
                    if (m_ToolBoxForm != null)
                    {
                        if (!m_ToolBoxForm.IsDisposed)
                        {
                            ((oButton)m_ToolBoxForm.btRecordScreen).ImageDefault = oTool.Rs.GetEmbeddedResourceImage(iconPath + "宏观录像.png");
                            m_ToolBoxForm.btRecordScreen.Refresh();
                        }
                    }
                    if (Pushform1 != null)
                    {
                        if (!Pushform1.IsDisposed)
                        {
                            ((oButton)Pushform1.btRecordScreen).ImageDefault = oTool.Rs.GetEmbeddedResourceImage(iconPath + "授课录屏.png");
                            Pushform1.btRecordScreen.Refresh();
                        }
                    }
                }
                btRecordScreen.Refresh();
                });
            }
        }
        #endregion
        #region 开启多通道录制
        /// <summary>
        /// 多通道录制窗体
        /// </summary>
        private void btMuliChannel_Click(object sender, EventArgs e)
        {
            FindControlSeting();
            ((oButton)btMuliChannel).Selected = true;
            btMuliChannel.Refresh();

            MultiChannelform = new MultiChannelForm();
            MultiChannelformInit(1);
            // ShowDialog blocks until the dialog closes, so the lines after it run only once the
            // user is done.
            MultiChannelform.ShowDialog(this);
            MultiChannelform = null;
            ((oButton)btMuliChannel).Selected = false;
            ((oButton)btDrag).Selected = true;
            // Calls the drag button's handler directly so the drag tool becomes active, as if the
            // button had been clicked.
            DocfulldrawTool2BtDrag_Click(btDrag, null);
        }
        #endregion
        #region 开启多通道字幕录制
        /// <summary>
        /// 多通道字幕录制
        /// </summary>
        private void btColorMuliChannel_Click(object sender, EventArgs e)
        {
            FindControlSeting();
            ((oButton)btColorMuliChannel).Selected = true;
            btColorMuliChannel.Refresh();
            MultiChannelform = new MultiChannelForm();
            MultiChannelformInit(0);
            MultiChannelform.ShowDialog(this);
            MultiChannelform = null;
            ((oButton)btColorMuliChannel).Selected = false;
            ((oButton)btDrag).Selected = true;
            DocfulldrawTool2BtDrag_Click(btDrag, null);
        }
        #endregion
        #region 开启录屏excle
        /// <summary>
        /// Toggles whole-screen recording through the NT publisher SDK. Start opens a publisher,
        /// configures capture and encoding, and begins recording into the settings path. Stop
        /// closes the publisher and moves the MP4 into frame.VideoSavePath.
        /// </summary>
        private void btRecordScreen_Click(object sender, EventArgs e)//录屏excle mp4
        {
            if(this.is_recordVideoing_)
            {
                MsgFromIni2(71);
                return;
            }
            // The sender must be a TipButton. Any other sender gives null, and the next line
            // throws. The button stays disabled until the end of the method.
            TipButton senderButton = sender as TipButton;
            senderButton.Enabled = false;
            // Aborts any previous blink thread before toggling, so at most one blink thread per
            // click sequence remains.
            if (RecordoThread != null) RecordoThread.Abort();
            is_recording_ = !is_recording_;
            this.lbRecordTime.Font = this.frame.CurFont;
            if (is_recording_)
            {
                RecordoThread = new Thread(new ThreadStart(Tread_RecordScreenoThread));//录屏线程
                RecordoThread.IsBackground = true;
                RecordoThread.Start();

                // The current foreground window handle is stored in win_form_wnd_.
                win_form_wnd_ = GetForegroundWindow();

                uint model = 0;
                model =   (uint)1; 
                uint mouse = 0;
                mouse = 1;
                // Reset to 0 on every start. The stop branch decrements it and closes the
                // publisher once it is zero or below.
                publisher_handle_count_ = 0;
                // A nonzero return means open failed. The blink thread is stopped, the state is
                // reset and the button is enabled again.
                if(NT.NTSmartPublisherSDK.NT_PB_Open(out publisher_handle_, model, mouse, 0, IntPtr.Zero) != 0)
                {
                    System.Windows.Forms.MessageBox.Show("Call open failed!");
                    RecordoThread.Abort();
                    is_recording_ = false;
                    senderButton.Enabled = true;
                    return;
                }

                NT.NTSmartPublisherSDK.NT_PB_SetScreenClip(publisher_handle_, 0, 0, 0, 0);//录制全屏
                // uint.Parse("15") yields 15 frames per second.
                NT.NTSmartPublisherSDK.NT_PB_SetFrameRate(publisher_handle_, uint.Parse("15"));
                NT.NTSmartPublisherSDK.NT_PB_EnableDXGIScreenCapturer(publisher_handle_, 0);
                NT.NTSmartPublisherSDK.NT_PB_DisableAeroScreenCapturer(publisher_handle_, 0);
                // The average and maximum bitrates are both 4096.
                NT.NTSmartPublisherSDK.NT_PB_SetVideoBitRate(publisher_handle_, 4096);
                NT.NTSmartPublisherSDK.NT_PB_SetVideoMaxBitRate(publisher_handle_, 4096);
                // 0x0010 is a key-frame interval of 16.
                NT.NTSmartPublisherSDK.NT_PB_SetVideoKeyFrameInterval(publisher_handle_, 0x0010);
                NT.NTSmartPublisherSDK.NT_PB_SetVideoEncoderProfile(publisher_handle_, 3);
                NT.NTSmartPublisherSDK.NT_PB_SetVideoEncoderSpeed(publisher_handle_, 6);
                NT.NTSmartPublisherSDK.NT_PB_SetVideoCompareSameImage(publisher_handle_, 1, 0);
                NT.NTSmartPublisherSDK.NT_PB_SetVideoMaxKeyFrameInterval(publisher_handle_, 0);

                string _file = AppSetZentatoId.Variables.SettingIniFilePath;
                // The path is encoded with the Default code page, converted to UTF-8 bytes, then
                // decoded again with Default. Each UTF-8 byte of a non-ASCII character becomes a
                // character of the Default code page. An ASCII-only path comes through unchanged.
                byte[] nativeBytes = System.Text.Encoding.Default.GetBytes(_file);
                byte[] utfBytes = System.Text.Encoding.Convert(System.Text.Encoding.Default, System.Text.Encoding.UTF8, nativeBytes, 0, nativeBytes.Length);
                string str_utf_8 = System.Text.Encoding.Default.GetString(utfBytes, 0, utfBytes.Length);

                if (publisher_handle_ == IntPtr.Zero)
                {
                    return;
                }

                uint ret = NT.NTSmartPublisherSDK.NT_PB_SetRecorderDirectory(publisher_handle_, str_utf_8, IntPtr.Zero);

                // 300 * 1024 = 307200 is passed as the recorder's maximum file size.
                string txt_max_file_size_text = "300";
                uint max_file_size = (uint)int.Parse(txt_max_file_size_text);
                max_file_size = max_file_size * 1024;
                NT.NTSmartPublisherSDK.NT_PB_SetRecorderFileMaxSize(publisher_handle_, max_file_size);

                NT.NT_PB_RecorderFileNameRuler ruler = new NT.NT_PB_RecorderFileNameRuler();
                #region 多通道录屏文件名重命名
                // The naming rule is shared with stop and screenshot. With a single-window layout
                // and a visible selected player, hudong_mode 0 gives
                // "<DisplayUserName>_<StudentName>_<yyyyMMddHHmmss>" and any other mode gives the
                // timestamp alone. Otherwise only the timestamp is used.
                if ((this.wnds.ScreenNumber == 1) && this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Visible)
                {
                    var curName = wnds.lbDisplayUserNameList[this.wnds.SelectedWindowIndex].Text;
                    
                    var nowDatetime = DateTime.Now.ToString("yyyyMMddHHmmss");
                    var rec_file_name_s = "";
                    if (this.hudong_mode == 0) rec_file_name_s = this.Camera_User_Info.DisplayUserName + "_" + this.Camera_User_Info.StudentName + "_" + nowDatetime;
                    else rec_file_name_s = nowDatetime;
                    rec_file_name_prefix_ = rec_file_name_s;
                }
                else
                {
                    rec_file_name_prefix_ = DateTime.Now.ToString("yyyyMMddHHmmss");
                }
                // The prefix is kept in rec_file_name_prefix_ because the stop branch rebuilds the
                // recorder's output path from it.
                ruler.file_name_prefix_ = rec_file_name_prefix_;
                #endregion
                NT.NTSmartPublisherSDK.NT_PB_SetRecorderFileNameRuler(publisher_handle_, ref ruler);

                // A nonzero return means recording did not start. The publisher is closed only
                // when no other user is counted, then the blink thread is aborted and the button
                // re-enabled.
                if (NT.NTSmartPublisherSDK.NT_PB_StartRecorder(publisher_handle_, IntPtr.Zero) != 0)
                {
                    if (publisher_handle_count_ == 0)
                    {   // 没有推流对象了，释放Publisher
                        NT.NTSmartPublisherSDK.NT_PB_Close(publisher_handle_);
                        publisher_handle_ = IntPtr.Zero;
                        is_recording_ = false;
                    }

                    System.Windows.Forms.MessageBox.Show("调用录像接口失败!");
                    RecordoThread.Abort();
                    senderButton.Enabled = true;
                    return;
                }
                // The timer restarts at "● 00:00" and ticks every 1000 ms through
                // showTime_Elapsed. runTime is a new Stopwatch, so each recording measures from
                // zero.
                lbRecordTime.Visible = true;
                lbRecordTime.Text = $"● 00:00";
                showTime.Interval = 1000;
                showTime.Elapsed -= new System.Timers.ElapsedEventHandler(showTime_Elapsed); //解决委托方法订阅重复的问题;
                showTime.Elapsed += new System.Timers.ElapsedEventHandler(showTime_Elapsed); //解决委托方法订阅重复的问题;
                showTime.Start();
                runTime = new Stopwatch();
                runTime.Start();
            }
            else
            {
                // The count is decremented before StopRecorder. Close runs only when the count has
                // dropped to zero or below.
                publisher_handle_count_ -= 1;
                NT.NTSmartPublisherSDK.NT_PB_StopRecorder(publisher_handle_);
                if (publisher_handle_count_ <= 0)
                {   // 没有推流对象了，释放Publisher
                    NT.NTSmartPublisherSDK.NT_PB_Close(publisher_handle_);
                    publisher_handle_ = IntPtr.Zero;
                }
                if (RecordoThread != null) RecordoThread.Abort();
                lbRecordTime.Visible = false;
                showTime.Elapsed -= new System.Timers.ElapsedEventHandler(showTime_Elapsed);
                showTime.Stop();
                runTime.Stop();
                // The recorder wrote "<prefix>.mp4" into the settings path. If no file with
                // exactly that name exists, nothing is moved or listed.
                string oldFileName = AppSetZentatoId.Variables.SettingIniFilePath + "\\" + this.rec_file_name_prefix_ + ".mp4";
                #region 录屏文件存在播放器中
                if (System.IO.File.Exists(oldFileName))
                {
                    #region 多通道录屏文件名重命名
                    // The prefix is recomputed at stop time, so the final name carries the stop
                    // timestamp, not the start one.
                    if ((this.wnds.ScreenNumber == 1) && this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Visible)
                    {
                        var curName = wnds.lbDisplayUserNameList[this.wnds.SelectedWindowIndex].Text;
                        var nowDatetime = DateTime.Now.ToString("yyyyMMddHHmmss");
                        var rec_file_name_s = "";
                        if (this.hudong_mode == 0) rec_file_name_s = this.Camera_User_Info.DisplayUserName + "_" + this.Camera_User_Info.StudentName + "_" + nowDatetime;
                        else rec_file_name_s = nowDatetime;
                        rec_file_name_prefix_ = rec_file_name_s;
                    }
                    else
                    {
                        rec_file_name_prefix_ = DateTime.Now.ToString("yyyyMMddHHmmss");
                    }
                    string newFileName = this.frame.VideoSavePath + "\\" + rec_file_name_prefix_ + ".mp4";
                    #endregion
                    // The recording is moved from the settings path into frame.VideoSavePath under
                    // the new name and then added to the olv list.
                    System.IO.File.Move(oldFileName, newFileName);
                    if (System.IO.File.Exists(newFileName.ToString())) olv.LoadDoc2ListView(newFileName.ToString(), IntPtr.Zero);
                }
                #endregion
                // After the abort, the blink thread may have stopped on either icon set. All three
                // buttons are reset to set 3 so none stays in the blink image.
                is_recording_ = false;
                string iconPath = SetIcoPath(3);
                ((oButton)btRecordScreen).ImageDefault = oTool.Rs.GetEmbeddedResourceImage(iconPath + "宏观录像.png");
                btRecordScreen.Refresh();

                if (m_ToolBoxForm != null)
                {
                    if (!m_ToolBoxForm.IsDisposed)
                    {
                        ((oButton)m_ToolBoxForm.btRecordScreen).ImageDefault = oTool.Rs.GetEmbeddedResourceImage(iconPath + "宏观录像.png");
                        m_ToolBoxForm.btRecordScreen.Refresh();
                    }
                }
                if (Pushform1 != null)
                {
                    if (!Pushform1.IsDisposed)
                    {
                        ((oButton)Pushform1.btRecordScreen).ImageDefault = oTool.Rs.GetEmbeddedResourceImage(iconPath + "授课录屏.png");
                        Pushform1.btRecordScreen.Refresh();
                    }
                }
                //录制结束后:改变某些控件状态
            }
            // The button is re-enabled only after DelaySeconds(2), which prevents rapid start/stop
            // toggles.
            DelaySeconds(2);
            senderButton.Enabled = true;
        }
        #endregion
        #endregion
        #region 录屏线程
        private void BtRecord_MouseEnter(object sender, EventArgs e)
        {
            string iconPath = SetIcoPath(0);
            ((oButton)btRecord).ImageOver = oTool.Rs.GetEmbeddedResourceImage(iconPath + "录像.png");
        }
        private void BtRecord_MouseLeave(object sender, EventArgs e)
        {
            string iconPath = SetIcoPath(3);
            ((oButton)btRecord).ImageOver = oTool.Rs.GetEmbeddedResourceImage(iconPath + "录像.png");
        }
        /// <summary>
        /// Blink loop for btRecord alone. Every 500 ms, on the UI thread, it alternates icon sets 3
        /// and 2 and shares the IsRecordScreenView flag with Tread_RecordScreenoThread.
        /// </summary>
        public void Tread_RecordoThread()
        {
            // Runs until the thread is aborted elsewhere; the loop has no exit condition.
            while (true)
            {
                Delay(500);
                Invoke((MethodInvoker)delegate {
                IsRecordScreenView = !IsRecordScreenView;
                if (IsRecordScreenView)
                {
                    string iconPath = SetIcoPath(3);
                    ((oButton)btRecord).ImageDefault = oTool.Rs.GetEmbeddedResourceImage(iconPath + "录像.png");
                }
                else
                {
                    string iconPath = SetIcoPath(2);
                    ((oButton)btRecord).ImageDefault = oTool.Rs.GetEmbeddedResourceImage(iconPath + "录像.png");
                }
                btRecord.Refresh();
                });
            }
        }
        #endregion
        #region INI2
        /// <summary>
        /// Freezes the selected video window's current frame. ToBmpH264 renders the player to a
        /// bitmap, and H264Picbox is placed over the player with the same location and size and
        /// brought to the front.
        /// </summary>
        private void H264DestScreen()
        {
            H264Picbox.Image = ToBmpH264(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex], "");
            H264Picbox.BringToFront();
            H264Picbox.Location = wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Location;
            H264Picbox.Size = wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Size;
            H264Picbox.Visible = true;
            H264Picbox.Refresh();
        }
        #endregion
        #region 截图
        /// <summary>
        /// Captures the primary screen at physical resolution into a bitmap, saves it to
        /// frame.PictureSavePath using the shared naming rule, optionally plays a shutter sound,
        /// and lists the file in olv.
        /// </summary>
        private void btPrintScrenn_Click(object sender, EventArgs e)
        {
            try
            {
                IntPtr dc1 = GetDC(IntPtr.Zero);
                int deskTopWidth = GetDeviceCaps(dc1, DESKTOPHORZRES);
                int logicalScreenHeight = GetDeviceCaps(dc1, 8);
                // Scale is the ratio of DESKTOPHORZRES to device capability index 8. Example:
                // values 2880 and 1920 give 1.5, so 1920x1080 bounds produce a 2880x1620 bitmap.
                float scaleX = GetDeviceCaps(dc1, DESKTOPHORZRES) / (float)GetDeviceCaps(dc1, 8);
                ReleaseDC(IntPtr.Zero, dc1);

                int desktopWidth = Screen.PrimaryScreen.Bounds.Width;
                int desktopHeight = Screen.PrimaryScreen.Bounds.Height;
                float scale = scaleX;
                Bitmap image = new Bitmap((int)(desktopWidth * scale), (int)(desktopHeight * scale));

                POINTAPI point;
                // 0 times any scale is 0, so the copy always starts at the screen's top-left
                // corner.
                point.x = (int)(0.0f * scale);
                point.y = (int)(0.0f * scale);

                using (Graphics g = Graphics.FromImage(image))
                {
                    Graphics gg = Graphics.FromHwnd(IntPtr.Zero);
                    IntPtr hDTop = gg.GetHdc();
                    IntPtr hDC = g.GetHdc();
                    // Copies the whole screen DC into the bitmap's DC at the scaled size. Both
                    // HDCs are released right after, before the bitmap is used again.
                    int retval = BitBlt(hDC, 0, 0, (int)(desktopWidth * scale), (int)(desktopHeight * scale), hDTop, point.x, point.y, 1087111200);
                    g.ReleaseHdc();
                    gg.ReleaseHdc();

                    string filename;
                    if ((this.wnds.ScreenNumber == 1) && this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Visible)
                    {
                        var curName = wnds.lbDisplayUserNameList[this.wnds.SelectedWindowIndex].Text;
                        var nowDatetime = DateTime.Now.ToString("yyyyMMddHHmmss");
                        var pic_file_name_s = "";
                        if (this.hudong_mode == 0)
                        {
                            pic_file_name_s = this.Camera_User_Info.DisplayUserName + "_" + this.Camera_User_Info.StudentName + "_" + nowDatetime;
                        }
                        else
                        {
                            pic_file_name_s = nowDatetime;
                        }
                        filename = pic_file_name_s;
                    }
                    else
                    {
                        filename = DateTime.Now.ToString("yyyyMMddHHmmss");
                    }

                    // The extension comes from AppSetZentatoId.Variables.ScreenShotFormat and is
                    // appended to the timestamp-based name.
                    string fileName = this.frame.PictureSavePath + "\\" + filename + AppSetZentatoId.Variables.ScreenShotFormat;
                    image.Save(fileName);
                    if (AppSetZentatoId.Variables.IsSanpShotAudio)
                    {
                        System.Media.SoundPlayer player2 = new System.Media.SoundPlayer(Application.StartupPath + "\\Res\\SnapVoice.wav");
                        // PlaySync blocks the UI thread until the sound has finished, and only
                        // then is the file listed.
                        player2.PlaySync();
                    }
                    if (System.IO.File.Exists(fileName.ToString())) olv.LoadDoc2ListView(fileName.ToString(), IntPtr.Zero);
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion

        #endregion
        #endregion
        #endregion

        #region 函数
        /// 递归删除文件夹目录及文件
        public static void DeleteFolder(string dir)
        {
            // Deletes everything inside dir, recursing into subfolders first. The folder itself is
            // kept. The first exception stops the walk, and the remaining entries are left in
            // place.
            try
            {
                if (!Directory.Exists(dir.Trim())) return;
                foreach (string d in Directory.GetFileSystemEntries(dir))
                {
                    if (File.Exists(d))
                    {
                        FileInfo fi = new FileInfo(d);
                        // Read-only files are detected by the attribute text containing "ReadOnly"
                        // and reset to Normal before File.Delete.
                        if (fi.Attributes.ToString().IndexOf("ReadOnly") != -1)
                            fi.Attributes = FileAttributes.Normal;
                        File.Delete(d);
                    }
                    else
                    {
                        DirectoryInfo d1 = new DirectoryInfo(d);
                        // A non-empty subfolder is emptied by recursion first, because
                        // Directory.Delete without the recursive flag needs an empty folder.
                        if (d1.GetFileSystemInfos().Length != 0)
                        {
                            DeleteFolder(d1.FullName);
                        }
                        Directory.Delete(d);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Wraps text in double quotes. Quotes already inside the text are not escaped.
        /// </summary>
        private string addQuotes(string text)
        {
            return "\"" + text + "\"";
        }
        /// <summary>
        /// Starts the bundled iperf in server mode with a 1000M bandwidth setting and a 1-second
        /// report interval. It blocks its caller until iperf exits.
        /// </summary>
        private void CTelnet_oThread_void()
        {
            #region iPref3
            DisplayExeCmd(Application.StartupPath + "\\iperf209win64\\iperf.exe", " -s -b 1000M -i 1");// 其中参数表示间隔显示的秒数
            #endregion
        }
        /// <summary>
        /// 执行DOS命令
        /// </summary>
        private void DisplayExeCmd(string exe, string arg)
        {
            layExeCmd.StartInfo.FileName = exe;//确定程序名
            layExeCmd.StartInfo.Arguments = arg;//确定程式命令行
            layExeCmd.StartInfo.UseShellExecute = false;//Shell的使用
            // Output is redirected and left in the pipe: the bandwidth test (iperf209win64) reads
            // it with StandardOutput.ReadToEnd once it has killed iperf.
            layExeCmd.StartInfo.RedirectStandardInput = true;//重定向输入
            layExeCmd.StartInfo.RedirectStandardOutput = true;//重定向标准输出
            layExeCmd.StartInfo.RedirectStandardError = true;//重定向错误输出
            layExeCmd.StartInfo.CreateNoWindow = true;//设置不显示窗口
            layExeCmd.Start(); //启动进程
            // The caller stays blocked here until the process ends.
            layExeCmd.WaitForExit(); //等待进程结束
        }

        /// <summary>
        /// 执行DOS命令
        /// </summary>
        /// <param name="exe">执行的文件</param>
        /// <param name="arg">参数</param>
        /// <param name="callback">回调函数</param>
        private void ExeCmd(string exe, string arg, EventHandler callback = null)
        {
            Process p = new Process();//建立新的进程
            p.StartInfo.FileName = exe;
            p.StartInfo.Arguments = arg;
            p.StartInfo.UseShellExecute = false;//Shell的使用
            p.StartInfo.RedirectStandardInput = false;//重定向输入
            p.StartInfo.RedirectStandardOutput = false;//重定向标准输出
            p.StartInfo.RedirectStandardError = false;//重定向错误输出
            p.StartInfo.CreateNoWindow = true;//设置不显示窗口
            p.Start(); //启动进程
            p.WaitForExit(); //等待进程结束
            // The callback runs on the caller's thread only after the process has exited, and
            // before Close releases the Process object.
            callback?.Invoke(null, EventArgs.Empty);
            p.Close();//关闭进程
        }
        #endregion
    }
}
