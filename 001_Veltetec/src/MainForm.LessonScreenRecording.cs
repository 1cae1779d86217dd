/*
 * Starts and stops screen recording for the main form's WeiKe and BeiKe buttons, and extracts
 * still frames from video with ffmpeg. Each click handler flips a state flag (IsWeiKeRecordding or
 * is_recording_), rearranges the window, calls Tread_StartRecordScreenDll or StopRecordScreenDll,
 * and swaps the button between its start and stop image sets. While WeiKe recording is on, BeiKe
 * cannot start. Tread_StartRecordScreenDll picks the next numbered Img_ file in
 * frame.VideoSavePath and stores it in SaveRecordScreenPath. It then either starts the native Ko
 * recorder for full screen or opens a fixed-size RecordScreenForm, and CheckMp4IsExists_Tick later
 * polls that path and loads the file into the list. The PostMessage pair and ShellRecordScreenExe
 * drive an external recorder, found by window title or process name, instead of the native calls.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;

using System.Drawing;
using System.Threading;
using System.IO;
using System.Runtime.InteropServices;

using Microsoft.VisualBasic.Devices;

using System.Text.RegularExpressions;
using Newtonsoft.Json;

using Veltetec.oTool;
using Veltetec.oComponent;
namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {

        #region 媒体

        ///<summary >
        /// 视频文件中截取图片
        ///  videoPath 视频地址
        ///  outputPath 图片输出目录
        ///<summary >
        public void ExtractImageFromVideo(string videoPath, string outputPath, string time)
        {

            // Runs ffmpeg from the application folder with a 1/time frame-rate filter, so a time
            // of "5" writes one JPEG every five seconds as img001.jpg, img002.jpg and so on.
            // outputPath is joined to the file pattern with no separator, so it must already end
            // with one. Both paths are quoted, but time goes in unquoted and must be a number
            // ffmpeg accepts. No handler is passed to ExeCmd here.
            ExeCmd(Application.StartupPath + "\\ffmpeg.exe", "-i \"" + videoPath + "\" -vf fps=1/" + time + " \"" + outputPath + "img%03d.jpg\" ", null);
        }






        ///<summary >
        /// 视频文件中截取图片
        ///  videoPath 视频地址
        ///  outputPath 图片输出目录
        ///<summary >
        public void ExtractImageFromVideoByStartTime(string videoPath, string outputPath, string time)
        {

            // The same time string is both the -ss seek point and the fps divisor: "10" skips the
            // first ten seconds, then writes one frame every ten seconds. Unlike the method above,
            // a handler is passed to ExeCmd, and that handler manages the refresh thread.
            ExeCmd(Application.StartupPath + "\\ffmpeg.exe", "-ss " + time + " -i \"" + videoPath + "\" -vf fps=1/" + time + " \"" + outputPath + "img%03d.jpg\" ",
                new EventHandler((sender, e) =>
                {
                    // The thread field is not cleared anywhere in this file, so after the first
                    // run every later run takes this branch. It turns the watcher's events back on
                    // and sets IsRetTime true instead of starting another thread.
                    if (oThreadnRightrefresh != null)
                    {
                        watcher.EnableRaisingEvents = true;
                        IsRetTime = true;
                    }
                    else
                    {
                        // First run: IsRetTime is set false before the thread is created and
                        // started, the reverse of the branch above.
                        IsRetTime = false;
                        // Being a background thread, it does not keep the process running once the
                        // foreground threads have ended.
                        oThreadnRightrefresh = new Thread(new ThreadStart(Tread_nRightrefresh));
                        oThreadnRightrefresh.IsBackground = true;//设置线程是后台线程
                        oThreadnRightrefresh.Start();
                    }
                }));
        }

        #endregion


        /// <summary>
        /// Receives status from the native recorder, which can call in on a thread other than the
        /// UI thread. The selected video player's InvokeRequired decides whether to marshal.
        /// BeginInvoke queues set_record_call_back_ without waiting, so the native caller returns
        /// at once. file_name is marshalled from an ANSI C string.
        /// </summary>
        public void SDKRecorderCallBack(IntPtr handle, IntPtr userData, uint status, [MarshalAs(UnmanagedType.LPStr)] string file_name)
        {
            // wnds.SelectedWindowIndex must be a valid index into VideoSourPlayerlist at callback
            // time, or this check itself throws.
            if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].InvokeRequired)
                BeginInvoke(set_record_call_back_, status, file_name);
            else
                set_record_call_back_(status, file_name);
        } 

        /// <summary>
        /// Toggles WeiKe recording. The flag flips before anything else, so one click starts and
        /// the next stops, and both BeiKe entry points refuse to start while it is true.
        /// </summary>
        private void FormMenubtWeiKe_Click(object sender, EventArgs e)
        {
            IsWeiKeRecordding = !IsWeiKeRecordding;
            DocVideoNoShow();     
            if (IsWeiKeRecordding)
            {
                // Hiding the main form has a later effect: Tread_StartRecordScreenDll shows the
                // mouse helper form only when this form is not visible, and nothing in this
                // handler shows it again.
                Visible = false;
                // Draw mode on the camera view is checked only when a camera is selected. The
                // multi-screen view is checked regardless.
                if (frame.SelectedCam != null)
                {
                    if (IVD.WorkingMode.Draw == VideoDraw.KoGetWorkingMode())
                        VideoDraw.KoExitAnyScreenDraw();
                }
                if (IVD.WorkingMode.Draw == MultipleScreen.KoGetWorkingMode())
                    MultipleScreen.KoExitAnyScreenDraw();
                //重新刷新窗体界面
                Refresh();
                // Blocks the UI thread for half a second after the repaint, before the recorder is
                // initialised.
                Thread.Sleep(500);
                // Recording starts in whatever mode frame.RecordScreenMode holds. The stop images
                // below are applied whether or not the recorder's init succeeded.
                Tread_StartRecordScreenDll();
                // The same product-name list appears in four conditions in this file, at start and
                // at stop for each button. A name added to one must be added to all four, or that
                // product's icons will mix the two resource sets.
                if (Application.ProductName == "MJ WiFi System" || 
                    Application.ProductName == "KoPa WiFi EDU" ||
                    Application.ProductName == "Pixit WiFi EDU" || 
                    Application.ProductName == "Micro WiFi EDU" ||
                    Application.ProductName == "Micro WiFi Lab" ||
                    Application.ProductName == "KoPa WiFi Lab" ||
                    Application.ProductName == "实视" ||
                    Application.ProductName == "Micro WIFI EDU LOGY"||
                    Application.ProductName == "KoPa WiFi EDU-S"||
                    Application.ProductName == "KoPa Capture"||
                    Application.ProductName == "Micro Capture" ||
                    Application.ProductName == "KoPa Capture Pro" ||
                    Application.ProductName == "SKYE View 3"   ||
                    Application.ProductName == "Topika Vision" ||
                     Application.ProductName == "Moogee Image" ||
                     Application.ProductName == "Pixit Pro_64bit" ||
                     Application.ProductName == "Pixit Pro" ||
                     Application.ProductName == "MKN Capture"||
                     Application.ProductName == "Prime Cam Pro" ||
                      Application.ProductName == "ScanIt Capture Pro" ||
                       Application.ProductName == "Gumiho Capture Pro"  ||
                       Application.ProductName == "Cnmicro Image analysis system10.0"  ||
                       Application.ProductName == "Cnmicro Microanalysis software V2.0"  ||
                       Application.ProductName == "Cnmicro 3D scanning software V2.0" ||
                       Application.ProductName == "JCAM Pro" ||
                       Application.ProductName == "LW Scientific Capture Pro" ||
                       Application.ProductName == "Kiwi pro"  ||
                       Application.ProductName == "Micro Capture Pro" 
                       
                    )
                {
                    // These are namespace-qualified embedded resource names. The prefix picks the
                    // image set, and the suffix picks the stop icon for each button state.
                    string str = "oTool.Resources.MJWifiSystem.";
                    FormMenu.btWeiKe.ImageDefault = Rs.GetEmbeddedResourceImage(str + "StopA.png");
                    FormMenu.btWeiKe.ImageOver = Rs.GetEmbeddedResourceImage(str + "StopB.png");
                    FormMenu.btWeiKe.ImageSelect =Rs.GetEmbeddedResourceImage(str + "StopB.png");
                    FormMenu.btWeiKe.ImageDisable = Rs.GetEmbeddedResourceImage(str + "StopA.png");
                }
                else
                {
                    string str1 = "oTool.Resources.MyView.";
                    FormMenu.btWeiKe.ImageDefault = Rs.GetEmbeddedResourceImage(str1 + "btBeiKeStop_default.png");
                    FormMenu.btWeiKe.ImageOver = Rs.GetEmbeddedResourceImage(str1 + "btBeiKeStop_select.png");
                    FormMenu.btWeiKe.ImageSelect = Rs.GetEmbeddedResourceImage(str1 + "btBeiKeStop_select.png");
                    FormMenu.btWeiKe.ImageDisable = Rs.GetEmbeddedResourceImage(str1 + "btBeiKeStop_default.png");
                }
            }
            else
            {
                // Stopping only calls the native stop. The file it wrote stays named in
                // SaveRecordScreenPath, which CheckMp4IsExists_Tick polls.
                StopRecordScreenDll();
                if (Application.ProductName == "MJ WiFi System" ||
                     Application.ProductName == "KoPa WiFi EDU" ||
                     Application.ProductName == "Pixit WiFi EDU" ||
                     Application.ProductName == "Micro WiFi EDU" ||
                     Application.ProductName == "Micro WiFi Lab" ||
                     Application.ProductName == "KoPa WiFi Lab" ||
                     Application.ProductName == "实视" ||
                      Application.ProductName == "Micro WIFI EDU LOGY" ||
                       Application.ProductName == "KoPa WiFi EDU-S" ||
                      Application.ProductName == "KoPa Capture" ||
                    Application.ProductName == "Micro Capture" ||
                    Application.ProductName == "KoPa Capture Pro" ||
                    Application.ProductName == "SKYE View 3" ||
                    Application.ProductName == "Topika Vision" ||
                     Application.ProductName == "Moogee Image"||
                     Application.ProductName == "Pixit Pro_64bit" ||
                     Application.ProductName == "Pixit Pro"  ||
                    Application.ProductName == "MKN Capture"||
                    Application.ProductName == "Prime Cam Pro"  ||
                     Application.ProductName == "ScanIt Capture Pro" ||
                       Application.ProductName == "Gumiho Capture Pro"  ||
                        Application.ProductName == "Cnmicro Image analysis system10.0" ||
                        Application.ProductName == "Cnmicro Microanalysis software V2.0" ||
                        Application.ProductName == "Cnmicro 3D scanning software V2.0"  ||
                         Application.ProductName == "JCAM Pro" ||
                         Application.ProductName == "LW Scientific Capture Pro"  ||
                         Application.ProductName == "Kiwi pro"||
                         Application.ProductName == "Micro Capture Pro" 
                   )
                {
                    //微课切换到 非录制状态 设置按钮的图片
                    string str = "oTool.Resources.MJWifiSystem.";
                    FormMenu.btWeiKe.ImageDefault = Rs.GetEmbeddedResourceImage(str + "微课A.png");
                    FormMenu.btWeiKe.ImageOver = Rs.GetEmbeddedResourceImage(str + "微课B.png");
                    FormMenu.btWeiKe.ImageSelect = Rs.GetEmbeddedResourceImage(str + "微课B.png");
                    FormMenu.btWeiKe.ImageDisable = Rs.GetEmbeddedResourceImage(str + "微课A.png");
                    // Clearing Selected returns the button to its idle state. The start branch
                    // leaves Selected as it was.
                    FormMenu.btWeiKe.Selected = false;

                }
                else
                {
                    string str1 = "oTool.Resources.MyView.";
                    FormMenu.btWeiKe.ImageDefault = Rs.GetEmbeddedResourceImage(str1 + "btWeiKe_default.png");
                    FormMenu.btWeiKe.ImageOver = Rs.GetEmbeddedResourceImage(str1 + "btWeiKe_select.png");
                    FormMenu.btWeiKe.ImageSelect = Rs.GetEmbeddedResourceImage(str1 + "btWeiKe_select.png");
                    FormMenu.btWeiKe.ImageDisable = Rs.GetEmbeddedResourceImage(str1 + "btWeiKe_default.png");
                    FormMenu.btWeiKe.Selected = false;
                }
            }
        }

        /// <summary>
        /// Starts or stops BeiKe recording without the menu handler. The booth layout is applied
        /// inline instead of through FormMenubtBooth_Click. On start the button is only marked
        /// selected, and its images are not swapped.
        /// </summary>
        private void StartFormbtBeiKe( )
        {
            if (IsWeiKeRecordding)
            {
                // While WeiKe recording runs, only MsgFromIni2(71) is called, and is_recording_
                // keeps its value.
                MsgFromIni2(71);
            }
            else
            {
                // is_recording_ flips first, so calls alternate between start and stop. The flag
                // must stay in step with the recorder, because the stop branch calls the native
                // stop without any further check.
                is_recording_ = !is_recording_;
                if (is_recording_)
                {      
                  
                        // The form is hidden while the layout changes and shown again further
                        // down. StartMode is set to Booth both before and after the hide/show.
                        Visible = false;
                        frame.StartMode = StartMode.Booth;
                        if (WindowStage != WindowStage.Boorh )
                            WindowStage = WindowStage.Boorh;

                        if (frame.SelectedCam != null)
                        {
                            if (IVD.WorkingMode.Draw == VideoDraw.KoGetWorkingMode())
                                VideoDraw.KoExitAnyScreenDraw();
                        }
                        if (IVD.WorkingMode.Draw == MultipleScreen.KoGetWorkingMode())
                            MultipleScreen.KoExitAnyScreenDraw();

                        // The open toolbar is closed here and rebuilt further down. Close on a
                        // shown modeless form disposes it, which makes the IsDisposed test below
                        // pass.
                        if (fulltoolform != null)
                        {
                            if (!fulltoolform.IsDisposed)
                            {
                                fulltoolform.Close();
                            }
                        }

                        // Hide keeps the Qscan instance alive, unlike the Close used for the
                        // toolbar. A one-second DelaySeconds follows the hide.
                        if (Qscan != null)
                        {
                            if (!Qscan.IsDisposed)
                            {
                                Qscan.Hide();
                                DelaySeconds(1);
                            }
                        }
                        Visible = true;
                        frame.StartMode = StartMode.Booth;
                        /// 控制 当导播时，分组教学按钮 不亮起
                        if (frame.WifiMode == "1")
                            theLowerToolbar.BtGroupTeaching.Enabled = true;
                        else
                            theLowerToolbar.BtGroupTeaching.Enabled = false;
                        // Switching to the first tab also resets the splitter to 120. If the first
                        // tab is already selected, the splitter is left where it is.
                        if (tabBar.SelectedIndex != 0)
                        {
                            spEx1.SplitterDistance = 120;
                            tabBar.SelectedIndex = 0;
                        }

                        if (frame.SelectedCam != null)
                        {
                            // The zoom choice applies only when the split-screen selector is on
                            // its first entry. ChangeScreen index 0 maps to Actual, 1 to
                            // FitWidthScale and 2 to FitSize, and any other index leaves the
                            // camera unchanged.
                            if (theLowerToolbar.SplitVideoScreen.SelectedIndex == 0)
                            {
                                switch (theLowerToolbar.ChangeScreen.SelectedIndex)
                                {
                                    case 0:
                                        frame.SelectedCam.ScreenMode = Veltetec.ScreenMode.Normal;
                                        //设置 视频窗口显示的比例
                                        frame.SelectedCam.WndMode = ZoomMode.Actual;
                                        break;
                                    case 1:
                                        frame.SelectedCam.ScreenMode = Veltetec.ScreenMode.Normal;
                                        //设置 视频窗口显示的比例
                                        frame.SelectedCam.WndMode = ZoomMode.FitWidthScale;
                                        break;
                                    case 2:
                                        frame.SelectedCam.ScreenMode = Veltetec.ScreenMode.Normal;
                                        //设置 视频窗口显示的比例
                                        frame.SelectedCam.WndMode = ZoomMode.FitSize;
                                        break;
                                }
                            }
                        }
                        FindControlSeting();
                        // Because the toolbar was closed above, this normally recreates it on
                        // every start. FullToolFormInit runs after the new form is assigned and
                        // before Show.
                        if (fulltoolform == null || fulltoolform.IsDisposed)
                        {
                            fulltoolform = new FullToolForm();
                            FullToolFormInit();
                            fulltoolform.Show();
                        }

                        // The LED control is shown only for a non-wireless camera whose
                        // LedValue.Support is 1 and which is not the 04f2/a007 device. Nothing
                        // here hides it in the other cases.
                        if (frame.SelectedCam != null)
                        {
                            if (!frame.SelectedCam.IsDevice("wireless", "cam"))
                            {
                                if (frame.SelectedCam.LedValue.Support == 1)
                                {
                                    if (!frame.SelectedCam.IsDevice("04f2", "a007"))
                                     {
                                        theLowerToolbar.LedUser1.Visible = true;
                                    }
                                }
                            }
                        }

                        //重新刷新窗体界面
                        Refresh();
                        // Refresh has repainted the rearranged window before recording begins.
                        Tread_StartRecordScreenDll();
                        // FormMenu may be absent or disposed when this runs, so the selection is
                        // set only if it exists.
                        if (FormMenu != null)
                        {
                            if (!FormMenu.IsDisposed)
                                FormMenu.btBeiKe.Selected = true;
                        }
                  
                }
                else
                {                     
                        // The stop path only stops the native recorder. The layout, button
                        // selection and images stay as they are.
                        StopRecordScreenDll();   
                }
            }
        }

        /// <summary>
        /// Menu-button version of StartFormbtBeiKe. It applies the layout through
        /// FormMenubtBooth_Click and swaps the button images at both start and stop. It also has a
        /// separate path for one product name, which records through the lower toolbar's Record
        /// selector instead of the native recorder.
        /// </summary>
        private void FormMenubtBeiKe_Click(object sender, EventArgs e)
        {
            if (IsWeiKeRecordding)
            {
                MsgFromIni2(71);
            }
            else
            {
                is_recording_ = !is_recording_;
                if (is_recording_)
                {
                    // The booth layout comes from the menu handler, called with the booth button
                    // as sender and null EventArgs.
                    FormMenubtBooth_Click(FormMenu.btBooth, null);
                    if (Application.ProductName == "MJ WiFi System" ||
                         Application.ProductName == "KoPa WiFi EDU" ||
                         Application.ProductName == "Pixit WiFi EDU" ||
                         Application.ProductName == "Micro WiFi EDU" ||
                         Application.ProductName == "Micro WiFi Lab" ||
                         Application.ProductName == "KoPa WiFi Lab" ||
                         Application.ProductName == "实视" ||
                          Application.ProductName == "Micro WIFI EDU LOGY" ||
                           Application.ProductName == "KoPa WiFi EDU-S" ||
                          Application.ProductName == "KoPa Capture" ||
                    Application.ProductName == "Micro Capture" ||
                    Application.ProductName == "KoPa Capture Pro" ||
                        Application.ProductName == "SKYE View 3" ||
                         Application.ProductName == "Topika Vision" ||
                          Application.ProductName == "Moogee Image" ||
                           Application.ProductName == "Pixit Pro_64bit" ||
                     Application.ProductName == "Pixit Pro"   ||
                    Application.ProductName == "MKN Capture"||
                    Application.ProductName == "Prime Cam Pro"  ||
                     Application.ProductName == "ScanIt Capture Pro" ||
                     Application.ProductName == "Gumiho Capture Pro" ||
                        Application.ProductName == "Cnmicro Image analysis system10.0" ||
                        Application.ProductName == "Cnmicro Microanalysis software V2.0" ||
                        Application.ProductName == "Cnmicro 3D scanning software V2.0" ||
                         Application.ProductName == "JCAM Pro" ||
                         Application.ProductName == "LW Scientific Capture Pro" ||
                         Application.ProductName == "Kiwi pro" ||
                         Application.ProductName == "Micro Capture Pro" 
                    )
                    {
                        //备课切换到 录制状态 设置按钮的图片
                        string str = "oTool.Resources.MJWifiSystem.";
                        FormMenu.btBeiKe.ImageDefault = Rs.GetEmbeddedResourceImage(str + "StopA.png");
                        FormMenu.btBeiKe.ImageOver = Rs.GetEmbeddedResourceImage(str + "StopB.png");
                        FormMenu.btBeiKe.ImageSelect = Rs.GetEmbeddedResourceImage(str + "StopB.png");
                        FormMenu.btBeiKe.ImageDisable = Rs.GetEmbeddedResourceImage(str + "StopA.png");
                    }
                    else
                    {
                        string str1 = "oTool.Resources.MyView.";
                        FormMenu.btBeiKe.ImageDefault = Rs.GetEmbeddedResourceImage(str1 + "btBeiKeStop_default.png");
                        FormMenu.btBeiKe.ImageOver = Rs.GetEmbeddedResourceImage(str1 + "btBeiKeStop_select.png");
                        FormMenu.btBeiKe.ImageSelect = Rs.GetEmbeddedResourceImage(str1 + "btBeiKeStop_select.png");
                        FormMenu.btBeiKe.ImageDisable = Rs.GetEmbeddedResourceImage(str1 + "btBeiKeStop_default.png");
                    }
                    //重新刷新窗体界面
                    Refresh();
                    // For that one product name, start sets the Record selector to index 0 and
                    // calls its change handler directly, instead of relying on the selector to
                    // raise it.
                    if (System.Windows.Forms.Application.ProductName != "新宏基教学助手")
                    {
                        Tread_StartRecordScreenDll();
                    }
                    else
                    {
                        theLowerToolbar.Record.SelectedIndex = 0;
                        record_SelectedIndexChanged(theLowerToolbar.Record, null);
                    }
                }
                else
                {
                    // Stop mirrors start. The native recorder is stopped, except for that product,
                    // which again selects Record index 0 and calls the handler.
                    if (System.Windows.Forms.Application.ProductName != "新宏基教学助手")
                    {
                        StopRecordScreenDll();
                    }
                    else
                    {
                        theLowerToolbar.Record.SelectedIndex = 0;
                        record_SelectedIndexChanged(theLowerToolbar.Record, null);
                    }


                    //备课切换到 非录制状态 设置按钮的图片
                    if (Application.ProductName == "MJ WiFi System" ||
                        Application.ProductName == "KoPa WiFi EDU" ||
                        Application.ProductName == "Pixit WiFi EDU" ||
                        Application.ProductName == "Micro WiFi EDU" ||
                        Application.ProductName == "Micro WiFi Lab" ||
                        Application.ProductName == "KoPa WiFi Lab" ||
                        Application.ProductName == "实视" ||
                        Application.ProductName == "Micro WIFI EDU LOGY" ||
                        Application.ProductName == "KoPa WiFi EDU-S" ||
                        Application.ProductName == "KoPa Capture" ||
                    Application.ProductName == "Micro Capture" ||
                    Application.ProductName == "KoPa Capture Pro" ||
                         Application.ProductName == "SKYE View 3"  ||
                         Application.ProductName == "Topika Vision" ||
                         Application.ProductName == "Moogee Image" ||
                         Application.ProductName == "Pixit Pro_64bit" ||
                         Application.ProductName == "Pixit Pro"  ||
                           Application.ProductName == "MKN Capture"||
                    Application.ProductName == "Prime Cam Pro"  ||
                     Application.ProductName == "ScanIt Capture Pro" ||
                       Application.ProductName == "Gumiho Capture Pro" ||
                        Application.ProductName == "Cnmicro Image analysis system10.0" ||
                        Application.ProductName == "Cnmicro Microanalysis software V2.0" ||
                        Application.ProductName == "Cnmicro 3D scanning software V2.0" ||
                         Application.ProductName == "JCAM Pro" ||
                         Application.ProductName == "LW Scientific Capture Pro" ||
                         Application.ProductName == "Kiwi pro" ||
                         Application.ProductName == "Micro Capture Pro"                 
                        )
                    {
                        string str = "oTool.Resources.MJWifiSystem.";
                        FormMenu.btBeiKe.ImageDefault = Rs.GetEmbeddedResourceImage(str + "备课A.png");
                        FormMenu.btBeiKe.ImageOver = Rs.GetEmbeddedResourceImage(str + "备课B.png");
                        FormMenu.btBeiKe.ImageSelect = Rs.GetEmbeddedResourceImage(str + "备课B.png");
                        FormMenu.btBeiKe.ImageDisable = Rs.GetEmbeddedResourceImage(str + "备课A.png");
                        FormMenu.btBeiKe.Selected = false;

                    }
                    else
                    {
                        string str1 = "oTool.Resources.MyView.";
                        FormMenu.btBeiKe.ImageDefault = Rs.GetEmbeddedResourceImage(str1 + "btBeiKe_default.png");
                        FormMenu.btBeiKe.ImageOver = Rs.GetEmbeddedResourceImage(str1 + "btBeiKe_select.png");
                        FormMenu.btBeiKe.ImageSelect = Rs.GetEmbeddedResourceImage(str1 + "btBeiKe_select.png");
                        FormMenu.btBeiKe.ImageDisable = Rs.GetEmbeddedResourceImage(str1 + "btBeiKe_default.png");
                        FormMenu.btBeiKe.Selected = false;
                    }
                }
                // Runs after both start and stop, but not when WeiKe blocked the click. On start
                // it comes after Tread_StartRecordScreenDll, so it also closes a mouse helper form
                // that call has just created.
                if (RecorScreenMouselform != null)
                    if (!RecorScreenMouselform.IsDisposed)
                        RecorScreenMouselform.Close();
            }
        }

        //录屏的dll错误 调用外部程序
        private void ShellRecordScreenExe()
        {
            // Launches ScreenRecorder.exe from the application base directory only when no process
            // named ScreenRecorder is running, so repeated calls do not start copies. ProcessName
            // carries no .exe extension, hence the bare name in the comparison.
            string path = AppDomain.CurrentDomain.BaseDirectory;
            bool IsShell = false;
            Process[] theProcess;
            theProcess = Process.GetProcesses();
            foreach (Process p in theProcess)
            {
                if (p.ProcessName == "ScreenRecorder")
                {
                    IsShell = true;
                    break;
                }
            }

            if (!IsShell)
            {
                ProcessStartInfo start = new ProcessStartInfo();
                // The executable must sit in the base directory. Process.Start throws if the file
                // cannot be found.
                start.FileName = path + "\\ScreenRecorder.exe";
                Process.Start(start);
            }
        }

        /// <summary>
        /// Stops the native recording started by Tread_StartRecordScreenDll. The output named in
        /// SaveRecordScreenPath is what CheckMp4IsExists_Tick waits for.
        /// </summary>
        private void StopRecordScreenDll()
        {
            KoStopRecord();
        }

        //定时查询  轨录制的MP4 是否存在，存在的话 关闭定时器
        private void CheckMp4IsExists_Tick(object sender, EventArgs e)
        {
            // timercount is not reset in this handler, so the limit below counts every tick since
            // the counter was last set.
            timercount++;

            // Once the file exists, it is added to the document list with a zero handle. The timer
            // is then disabled, stopped and disposed, so this handler does not run again.
            if (File.Exists(SaveRecordScreenPath))
            {
                CheckMp4IsExists.Enabled = false;
                 olv.LoadDoc2ListView(SaveRecordScreenPath, IntPtr.Zero);

                CheckMp4IsExists.Stop();
                CheckMp4IsExists.Dispose();

            }
            else if (timercount > 3600)
            {
                // Gives up after more than 3600 ticks without the file: on tick 3601 the timer is
                // disposed and nothing is loaded. A disposed timer cannot be started again.
                CheckMp4IsExists.Enabled = false;
                CheckMp4IsExists.Stop();
                CheckMp4IsExists.Dispose();

            }
        }

        //停止录制PostMeesage
        private void StopRecordScreenPostMessage()
        {
            // Spins with no delay until a window with that title exists, blocking the calling
            // thread until it appears.
            do
            {
                RecordScreenApp = FindWindow(null, "CamStudio");
            } while (RecordScreenApp == (IntPtr)0);
            // Posts message 16384 + 2 with the save folder and returns without waiting. The start
            // method posts 16384 + 1 to the same window.
            PostMessage(RecordScreenApp, (16384 + 2), 0, frame.VideoSavePath.ToString());
        }

        /// <summary>
        /// Builds the next numbered output file name and starts recording in the mode held by
        /// frame.RecordScreenMode.
        /// </summary>
        public void Tread_StartRecordScreenDll()
        {
            // A return of 0 from KoInitRecorder with this form's handle counts as success, and any
            // other value makes the method do nothing. The full-screen branch calls init a second
            // time.
            if (KoInitRecorder((Int32)Handle) == 0)
            {
                // The path starts as frame.VideoSavePath plus a backslash. The folder must exist,
                // since DirectoryInfo.GetFiles throws for a missing directory.
                StringBuilder string1 = new StringBuilder(MAX_PATH);
                string1.Append(frame.VideoSavePath);
                string1.Append("\\");

                DirectoryInfo info = new DirectoryInfo(string1.ToString());
                string numberText;
                int fileNumber=0;
                // A file counts only if its base name length equals VERTRES, it starts with Img_,
                // and its last six characters parse as an int. For Img_000003 then Img_000001,
                // fileNumber goes 0 to 4, then 5. The result is always at least one past the
                // highest number seen, and stays 0 when no file matches.
                foreach (FileInfo file in info.GetFiles())
                {
                    
                    string baseName = Path.GetFileNameWithoutExtension(file.Name);
                    if (baseName.Length == VERTRES)
                    {
                        string prefix = baseName.Substring(0, 4);
                        if (prefix == "Img_")
                        {
                            int numberStart = 0;
                            if (baseName.Length > 6)
                            {
                                numberStart = baseName.Length - 6;
                                numberText = baseName.Substring(numberStart, 6);
                                int parsedNumber = 0;
                                if (int.TryParse(numberText, out parsedNumber))
                                {
                                    if (fileNumber < parsedNumber)
                                    {
                                        fileNumber = parsedNumber;
                                        fileNumber++;
                                    }
                                    else
                                    {
                                        fileNumber++;
                                    }
                                }

                            }
                        }
                    }
                }


                // Left-pads to six digits, so 7 becomes 000007 and 1234 becomes 001234. A number
                // of seven or more digits matches no branch and leaves the text "0", giving
                // Img_0.mp4.
                string paddedNumber = "0";
                if (fileNumber.ToString().Length == 1)
                {
                    paddedNumber = "00000" + fileNumber.ToString();
                }
                else if (fileNumber.ToString().Length == 2)
                {
                    paddedNumber = "0000" + fileNumber.ToString();
                }
                else if (fileNumber.ToString().Length == 3)
                {
                    paddedNumber = "000" + fileNumber.ToString();
                }
                else if (fileNumber.ToString().Length == 4)
                {
                    paddedNumber = "00" + fileNumber.ToString();
                }
                else if (fileNumber.ToString().Length == 5)
                {
                    paddedNumber = "0" + fileNumber.ToString();
                }
                else if (fileNumber.ToString().Length == 6)
                {
                    paddedNumber = fileNumber.ToString();
                }
                string1.Append("Img_" + paddedNumber);
                string1.Append(".mp4");
                // The path is set before any mode is checked, and it is the value
                // CheckMp4IsExists_Tick polls.
                SaveRecordScreenPath = string1.ToString();

                // Full screen passes the file name, audio source 1 and start argument 2 to the
                // native recorder. The three area modes open a fixed-size RecordScreenForm and
                // make no Ko calls here. Any other mode starts nothing, although
                // SaveRecordScreenPath has already been set.
                if (frame.RecordScreenMode == Veltetec.RecordScreenMode.FullScreen)
                {
                    if (KoInitRecorder((Int32)Handle) == 0)
                    {
                        KoSetFileName(SaveRecordScreenPath);
                        KoSetAudioFrom(1);
                        KoStartRecord(2);

                    }
                }
                else if (frame.RecordScreenMode == Veltetec.RecordScreenMode.Screen1024)
                {
                    // The mouse helper form is shown only when this form is hidden, as it is after
                    // FormMenubtWeiKe_Click. Each call creates new form instances and overwrites
                    // both fields.
                    if (!this.Visible)
                    {
                        RecorScreenMouselform = new RecorScreenMouselForm();
                        RecorScreenMouseFormInit();
                        RecorScreenMouselform.Show();
                    }
                    RecordScreenform = new RecordScreenForm();
                    // The three area modes differ only in size: 1024x768 here, 800x600 and 640x480
                    // in the next two branches.
                    RecordScreenform.Size = new Size(1024, 768);
                    RecordScreenform.Show();
                }
                else if (frame.RecordScreenMode == Veltetec.RecordScreenMode.Screen800)
                {
                    if (!this.Visible)
                    {
                        RecorScreenMouselform = new RecorScreenMouselForm();
                        RecorScreenMouseFormInit();
                        RecorScreenMouselform.Show();
                    }
                    RecordScreenform = new RecordScreenForm();
                    RecordScreenform.Size = new Size(800, 600);
                    RecordScreenform.Show();
                }
                else if (frame.RecordScreenMode == Veltetec.RecordScreenMode.Screen640)
                {
                    if (!this.Visible)
                    {
                        RecorScreenMouselform = new RecorScreenMouselForm();
                        RecorScreenMouseFormInit();
                        RecorScreenMouselform.Show();
                    }
                    RecordScreenform = new RecordScreenForm();
                    RecordScreenform.Size = new Size(640, 480);
                    RecordScreenform.Show();
                }
            }
        }

        /// <summary>
        /// Starts the external recorder by message instead of the native calls. It waits for the
        /// window, then posts 16384 + 1 with the save folder and the mode as wParam: FullScreen 0,
        /// Screen1024 1, Screen800 2, Screen640 3. After that it shows a short notice.
        /// </summary>
        public void Tread_StartRecordScreenPostMessage()
        {
            RecordScreenApp = new IntPtr(0);
            // Spins with no delay until the titled window exists, so the calling thread is blocked
            // until the external recorder is up.
            do
            {
                RecordScreenApp = FindWindow(null, "CamStudio");
            } while (RecordScreenApp == new IntPtr(0));

            // A mode outside these four posts nothing, yet the notice below is still shown, with
            // the area-mode text.
            if (frame.RecordScreenMode == Veltetec.RecordScreenMode.FullScreen)
            {
                PostMessage(RecordScreenApp, 16384 + 1, 0, frame.VideoSavePath.ToString());
            }
            else if (frame.RecordScreenMode == Veltetec.RecordScreenMode.Screen1024)
            {
                PostMessage(RecordScreenApp, 16384 + 1, 1, frame.VideoSavePath.ToString());
            }
            else if (frame.RecordScreenMode == Veltetec.RecordScreenMode.Screen800)
            {
                PostMessage(RecordScreenApp, 16384 + 1, 2, frame.VideoSavePath.ToString());
            }
            else if (frame.RecordScreenMode == Veltetec.RecordScreenMode.Screen640)
            {
                PostMessage(RecordScreenApp, 16384 + 1, 3, frame.VideoSavePath.ToString());
            }

            if (RecordScreenApp != new IntPtr(0))
            {
                RecordScreenTimerForm theform = new RecordScreenTimerForm();
                // Full screen shows a 300x64 notice with CloseFormTimer set to 3000 ms. The area
                // modes show a 500x64 notice asking the user to move to the capture area and
                // left-click, with 5000 ms.
                if (frame.RecordScreenMode == Veltetec.RecordScreenMode.FullScreen)
                {
                    theform.lbtext.Text = "录屏进行中......";
                    theform.CloseFormTimer.Interval = 3000;
                    theform.Width = 300;
                    theform.Height = 64;
                }
                else
                {
                    theform.lbtext.Text = "移动到指定录屏区域后，点击左键进行录屏";
                    theform.CloseFormTimer.Interval = 5000;
                    theform.Width = 500;
                    theform.Height = 64;
                }
                theform.Show();
            }
        }

        /// <summary>
        /// Rebuilds the booth layout without starting a recording. It repeats the hide/show, tab,
        /// toolbar and LED steps of StartFormbtBeiKe's start path, and also opens both splitters
        /// with dragging disabled.
        /// </summary>
        private void FormMenubooth()
        {
            Visible = false;
            frame.StartMode = StartMode.Booth;

            if (Qscan != null)
            {
                if (!Qscan.IsDisposed)
                {
                    Qscan.Hide();
                    DelaySeconds(1);
                }
            }
            Visible = true;
            frame.StartMode = StartMode.Booth;
            // As in StartFormbtBeiKe, the splitter resets to 120 only when the tab actually
            // changes.
            if (tabBar.SelectedIndex != 0)
            {
                spEx1.SplitterDistance = 120;
                tabBar.SelectedIndex = 0;
            }
            if (frame.SelectedCam != null)
            {
                // Here any non-wireless camera gets the LED control. The check further down adds
                // the LedValue.Support and 04f2/a007 conditions from StartFormbtBeiKe, but it only
                // ever sets Visible to true.
                if (!frame.SelectedCam.IsDevice("wireless", "cam"))
                {
                    theLowerToolbar.LedUser1.Visible = true;
                }
            }
            // Both splitters are forced open and locked, so the user cannot drag them after this
            // call.
            spEx1.CollapseStatus = CollapseStatus.Openning;
            spEx1.EnableDragSplitterLine = false;
            spEx3.CollapseStatus = CollapseStatus.Openning;
            spEx3.EnableDragSplitterLine = false;

            // An open toolbar is closed. It is created again below when the field is null or disposed.
            if (fulltoolform != null)
            {
                if (!fulltoolform.IsDisposed)
                {
                    fulltoolform.Close();
                }
            }

            if (fulltoolform == null || fulltoolform.IsDisposed)
            {
                // FullToolFormInit runs after the new toolbar is assigned and before Show, in the
                // same order as in StartFormbtBeiKe.
                fulltoolform = new FullToolForm();
                FullToolFormInit();
                fulltoolform.Show();
            }

            if (frame.SelectedCam != null)
            {
                if (!frame.SelectedCam.IsDevice("wireless", "cam"))
                {
                    if (frame.SelectedCam.LedValue.Support == 1)
                    {
                        if (!frame.SelectedCam.IsDevice("04f2", "a007"))
                         {
                            theLowerToolbar.LedUser1.Visible = true;
                        }
                    }
                }
            }
        }
    }
}
