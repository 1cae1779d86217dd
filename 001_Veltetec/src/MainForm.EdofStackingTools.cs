/*
 * Runs external focus-stacking and stitching programs as separate processes, and hands the camera
 * over to them and back. A launch handler first looks for a running tool process and, if one is
 * found, only nudges its window. Otherwise it saves and disables the toolbar, prepares either the
 * USB preview or the device files, writes the "pinje" section of the shared INI file, and starts
 * the executable with an Exited handler attached. Open_grabberThread moves the live USB preview
 * into a separate grabber window, and grabberform_SizeChanged keeps that preview fitted. When the
 * tool ends, proc_Exited stops the worker threads, closes the grabber and renames newer stitch
 * images before posting a camera-reopen message. proc_Exited_jsrh only posts that message,
 * choosing it from device.txt.
 */
#region 引用和命名空间

using Microsoft.VisualBasic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Veltetec.oComponent;
using Veltetec.tools;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using System;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Numerics;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using ThoughtWorks.QRCode.Codec;
using System.Net.Http;
using System.Runtime;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq.Expressions;
using System.Windows.Forms.VisualStyles;
using System.Security.Policy;
using SmartRelayDemo;
using System.Management;
using System.Text.RegularExpressions;
#endregion

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Undoes a tool run on the UI side. It puts back each listed control's Enabled value from
        /// its before_ field and sets the camera to previewing again. It then picks the camera menu
        /// item that matches the camera. The auto launcher stores this method in
        /// DefaultSettingHandle, so it runs wherever that delegate is invoked. It requires
        /// selectedCam to be non-null.
        /// </summary>
        void grabberForm_Close_SetbeforeAllEnabled()
        {
            selectedCam.VideoStatus = VideoStatus.Previewing;
            // Is_proc_Exited_ing is true across the whole restore and is cleared only after the
            // last Enabled assignment.
            Is_proc_Exited_ing = true;

            videoParam.btInputParm.Enabled = before_videoParam_btInputParm_Enabled;
            videoParam.btOutPutPam.Enabled = before_videoParam_btOutPutPam_Enabled;
            btOpenFile.Enabled = before_btOpenFile;
            btsave.Enabled = before_btsave;
            btReCamera.Enabled = before_btReCamera;
            btefModifyReSize.Enabled = before_btefModifyReSize;
            btDrag.Enabled = before_btDrag;
            btUndo.Enabled = before_btUndo;
            btRedo.Enabled = before_btRedo;
            btDel.Enabled = before_btDel;
            btSpit9Screen.Enabled = before_btSpit9Screen;
            btfitFilp.Enabled = before_btfitFilp;
            btFitMirrow.Enabled = before_btFitMirrow;
            btSnapshot.Enabled = before_btSnapshot;
            btContinueSnap.Enabled = before_btContinueSnap;
            btRecord.Enabled = before_btRecord;
            btqiaozhinsheng.Enabled = before_btqiaozhinsheng;
            btautoqiaozhinsheng.Enabled = before_btautoqiaozhinsheng;
            // Both stitching buttons take one shared saved value, before_btpinjinAuto.
            btpinjin.Enabled = btpinjinAuto.Enabled = before_btpinjinAuto;
            btqeiqi.Enabled = before_btqeiqi;
            btAutoFocus.Enabled = before_btAutoFocus;
            btLighting.Enabled = before_btLighting;
            btMsg_Ask.Enabled = before_btMsg_Ask;
            btFileManageForm.Enabled = before_btFileManageForm;
            btRighTop_tList.Enabled = before_btRighTop_tList;
            btDianPingNew.Enabled = before_btDianPingNew;
            btSetting.Enabled = before_btSetting;
            btCameraList.Enabled = before_btCameraList;
            btVideoSetting.Enabled = before_btVideoSetting;
            btMeause_t.Enabled = before_btMeause_t;
            btDianPingDraw.Enabled = before_btDianPingDraw;
            btCorross.Enabled = before_btCorross;
            cbPreRes.Enabled = before_cbPreRes_Enabled;
            cbPreFormat.Enabled = before_cbPreFormat_Enabled;

            btMuliChannel.Enabled = before_btMuliChannel_Enabled;

            btColorMuliChannel.Enabled = before_btColorMuliChannel_Enabled;

            Is_proc_Exited_ing = false;
            string DeviceName = selectedCam.ComReadDeviceName;
            object selItem = null;
            // If the menu is missing or empty, selItem stays null. Otherwise the first item is the
            // default, and the loop replaces it with any item whose trimmed, lower-cased text
            // equals the trimmed, lower-cased ComReadDeviceName. For example, " USB Cam " matches
            // the item "usb cam". If several items match, the last one wins.
            if (selectCameraListMenuStrip != null && selectCameraListMenuStrip.Items.Count > 0)
            {
                //设备名称
                selItem = selectCameraListMenuStrip.Items[0];
                for (int i = 0; i < selectCameraListMenuStrip.Items.Count; i++)
                {
                    if (selectedCam.ComReadDeviceName.Trim().ToLower() == selectCameraListMenuStrip.Items[i].Text.Trim().ToLower())
                    {
                        selItem = (selectCameraListMenuStrip.Items[i]);
                    }
                }
            }

            for (int i = 0; i < 1; i++)
            {
                DelaySeconds(1);
                Thread th = new Thread(new ThreadStart(delegate
                {
                    if (selItem != null)
                    {
                        //打开摄像头    
                        OpenCam(selectedCam, wnds.VideoSourPlayerlist[0].ClientRectangle, "");

                    }
                    else
                    {
                        //打开摄像头    
                        OpenCam(selectedCam, wnds.VideoSourPlayerlist[0].ClientRectangle, "");
                    }
                }));
            }
        }

        /// <summary>
        /// Does the same restore of saved Enabled states for the network-camera case. It leaves
        /// selectedCam alone and does no menu lookup or camera reopen.
        /// </summary>
        void grabberForm_Close_SetbeforeAllEnabled_Wifi()
        {
            Is_proc_Exited_ing = true;

            videoParam.btInputParm.Enabled = before_videoParam_btInputParm_Enabled;
            videoParam.btOutPutPam.Enabled = before_videoParam_btOutPutPam_Enabled;
            btOpenFile.Enabled = before_btOpenFile;
            btsave.Enabled = before_btsave;
            btReCamera.Enabled = before_btReCamera;
            btefModifyReSize.Enabled = before_btefModifyReSize;
            btDrag.Enabled = before_btDrag;
            btUndo.Enabled = before_btUndo;
            btRedo.Enabled = before_btRedo;
            btDel.Enabled = before_btDel;
            btSpit9Screen.Enabled = before_btSpit9Screen;
            btfitFilp.Enabled = before_btfitFilp;
            btFitMirrow.Enabled = before_btFitMirrow;
            btSnapshot.Enabled = before_btSnapshot;
            btContinueSnap.Enabled = before_btContinueSnap;
            btRecord.Enabled = before_btRecord;
            btqiaozhinsheng.Enabled = before_btqiaozhinsheng;
            btautoqiaozhinsheng.Enabled = before_btautoqiaozhinsheng;
            btpinjin.Enabled = btpinjinAuto.Enabled = before_btpinjinAuto;
            btqeiqi.Enabled = before_btqeiqi;
            btAutoFocus.Enabled = before_btAutoFocus;
            btLighting.Enabled = before_btLighting;
            btMsg_Ask.Enabled = before_btMsg_Ask;
            btFileManageForm.Enabled = before_btFileManageForm;
            btRighTop_tList.Enabled = before_btRighTop_tList;
            btDianPingNew.Enabled = before_btDianPingNew;
            btSetting.Enabled = before_btSetting;
            btCameraList.Enabled = before_btCameraList;
            btVideoSetting.Enabled = before_btVideoSetting;
            btMeause_t.Enabled = before_btMeause_t;
            btDianPingDraw.Enabled = before_btDianPingDraw;
            btCorross.Enabled = before_btCorross;
            cbPreRes.Enabled = before_cbPreRes_Enabled;
            cbPreFormat.Enabled = before_cbPreFormat_Enabled;

            btMuliChannel.Enabled = before_btMuliChannel_Enabled;

            btColorMuliChannel.Enabled = before_btColorMuliChannel_Enabled;

            Is_proc_Exited_ing = false;
        }





        /// <summary>
        /// Moves the live USB preview into a new grabberForm. It first clears the main screen's
        /// tags, the result text and both output lists. It then brings pb_SSKDK0 to the front,
        /// filling the main area, and points selectedCam's preview window and region at the
        /// grabber's pb_Main. The previous HwndParent and PreRegion are saved in the before_ fields
        /// before being overwritten. It requires selectedCam to be non-null.
        /// </summary>
        private void Open_grabberThread()
        {
            //添加焦次标记时，不需要透视变换
            SetCorrosNoDisplay();
            MultipleScreen.KoEntityOperate(20, 0);
            MultipleScreen.KoResetStatus();
            MultipleScreen.KoDeleteAllTag();
            tbResult.Text = "";

            MultipleScreen_output1.Clear();
            MultipleScreen_delSave1.Clear();

            // Image capture is flagged on and the black-frame check result is reset before the
            // grabber appears, so each run starts with no verdict on the captured picture.
            IsGetImage = true;
            IsCheckUSBCamera1200_ImageOK = false;//检测摄像头采集的图片是否黑屏

            Is_Open_grabberThread = true;
            pb_SSKDK0.Dock = DockStyle.Fill;
            pb_SSKDK0.BringToFront();
            pb_SSKDK0.Visible = true;

            grabberform = new grabberForm();
            grabberformInit();
            grabberform.Show();
            // After the new form is shown, a forced collection runs. On Win32NT,
            // SetProcessWorkingSetSize with -1, -1 then asks Windows to trim the process working
            // set.
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            if (Environment.OSVersion.Platform == PlatformID.Win32NT) //windows
            {
                SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, -1, -1);
            }

            //分辨率
            int nHeight = 0, nWidth = 0;
            ReadResToInt(selectedCam.PreviewRes, ref nWidth, ref nHeight);

            // Places pb_ below the grabber's title bar with a 2-pixel margin on each side. For
            // example, an 800×600 form with a 30-pixel title bar gives location (2, 32), width
            // 800−4 = 796 and height 600−32−2 = 566.
            grabberform.pb_.Location = new System.Drawing.Point(2, grabberform.TitleBarRectangle.Height + 2);
            grabberform.pb_.Width = grabberform.Width - 2 - 2;
            grabberform.pb_.Height = grabberform.Height - (grabberform.TitleBarRectangle.Height + 2) - 2;

            // Passes the preview's pixel size, parsed from PreviewRes, so that pb_Main is laid out
            // inside pb_ in FitWidthScale mode.
            QscanDataForm_SetWindowMode(IPCamZoomMode.FitWidthScale, nWidth, nHeight, grabberform.pb_Main, grabberform.pb_);

            before_selectedCam_HwndParent = selectedCam.HwndParent;
            before_selectedCam_PreRegion = selectedCam.PreRegion;

            selectedCam.HwndParent = grabberform.pb_Main.Handle;
            selectedCam.PreRegion = grabberform.pb_Main.ClientRectangle;
            selectedCam.VideoStatus = VideoStatus.Previewing;
            selectedCam.WndMode = ZoomMode.FitSizeFill;

            //将边框拖大一点，然后SP_EF900_USBCamera_0.PreRegion重写，摄像头预览恢复正常.因为将边框拖大之后，会触发grabberform.Capture = true;这个会导致Mat失效
            grabberform.SizeChanged -= grabberform_SizeChanged;
            // Removing the handler before adding it keeps exactly one subscription. Without this,
            // repeated calls would run grabberform_SizeChanged several times per resize.
            grabberform.SizeChanged += grabberform_SizeChanged;

            //乱转乱转,，因为有一个视频条掩盖住了摄像机
            wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Refresh();
            // Repaints the selected player, both splitter panels and the form, so the raised panel
            // is drawn over the old view at once.
            spEx3.Refresh();
            spEx1.Refresh();

            this.Refresh();
        }

        /// <summary>
        /// Repeats Open_grabberThread's layout after every resize of the grabber and rebinds
        /// selectedCam to pb_Main's current handle and client rectangle. It leaves
        /// before_selectedCam_HwndParent and before_selectedCam_PreRegion alone, so the values
        /// saved at open survive any number of resizes.
        /// </summary>
        private void grabberform_SizeChanged(object sender, EventArgs e)
        {
            //分辨率
            int nHeight = 0, nWidth = 0;
            ReadResToInt(selectedCam.PreviewRes, ref nWidth, ref nHeight);

            grabberform.pb_.Location = new System.Drawing.Point(2, grabberform.TitleBarRectangle.Height + 2);
            grabberform.pb_.Width = grabberform.Width - 2 - 2;
            grabberform.pb_.Height = grabberform.Height - (grabberform.TitleBarRectangle.Height + 2) - 2;

            QscanDataForm_SetWindowMode(IPCamZoomMode.FitWidthScale, nWidth, nHeight, grabberform.pb_Main, grabberform.pb_);

            selectedCam.HwndParent = grabberform.pb_Main.Handle;
            selectedCam.PreRegion = grabberform.pb_Main.ClientRectangle;
            selectedCam.VideoStatus = VideoStatus.Previewing;
            selectedCam.WndMode = ZoomMode.FitSizeFill;

            grabberform.Refresh();
        }


        /// <summary>
        /// Exit handler for oEdof.exe, also called directly when that file cannot be started. It
        /// reads device.txt, which the auto launcher filled with the camera's DisplayName or the
        /// network player's IP. Text shorter than 18 characters posts WM_OpenCamera_Wifi, and
        /// anything longer posts WM_OpenCamera. If the file is missing, nothing is posted.
        /// </summary>
        private void proc_Exited_jsrh(object sender, EventArgs e)
        {
            string fileName = "C:\\Users\\Public\\Documents\\setting\\app\\device.txt";
            if (System.IO.File.Exists(fileName))
            {
                string result = System.IO.File.ReadAllText(fileName);
                if (result.Length < 18)
                {
                    PostMessage(Handle, MainForm.WM_OpenCamera_Wifi, 1, "1");
                }
                else
                {
                    PostMessage(Handle, MainForm.WM_OpenCamera, 1, "1");
                }
            }
        }
        /// <summary>
        /// Exit handler for EDOF.exe and for any other tool the auto launcher starts. It is also
        /// called directly when the executable cannot be started. The stitching thread is aborted,
        /// and in hudong_mode 0 the file-reading thread too, before the grabber is closed.
        /// sss_haaah, the tool's window handle, is cleared here.
        /// </summary>
        private void proc_Exited(object sender, EventArgs e)
        {
            Is_proc_Exited_ing = true;
            sss_haaah = IntPtr.Zero;
            if (PinjeoThread != null) PinjeoThread.Abort();
            if (hudong_mode == 0)
            {
                if (oThrea_ddd_FromFile != null) oThrea_ddd_FromFile.Abort();
            }
            Close_grabberThread();
            Is_proc_Exited_ing = false;
            // The rename runs after the grabber closes, and only then is the camera reopened
            // through a posted message: the network camera's reopen when the auto tools were started
            // from one (no USB camera and no USB camera name kept), else the USB camera's.
            changeJpgToPng();
            PostMessage(Handle, (selectedCam == null && before_cameraName == "") ? MainForm.WM_OpenCamera_Wifi : MainForm.WM_OpenCamera, 1, "1");
        }
        /// <summary>
        /// Renames stitch output in PictureSavePath from .jpg to .png. A file qualifies when its
        /// full path contains "stitch", ends in ".jpg", and its name, extension included, has at
        /// least 25 characters. Characters 7 to 20 of the name, 14 in all, are parsed as an integer
        /// and compared with stitchTime. Only larger values are renamed. For example, 14 digits of
        /// 00000000000500 against stitchTime "400" give 500 &gt; 400, so that file is renamed.
        /// </summary>
        public void changeJpgToPng()
        {
            //修改文件后缀名
            try
            {
                DirectoryInfo di = new DirectoryInfo(frame.PictureSavePath);
                //获取目录下所有文件及文件夹的信息
                FileSystemInfo[] fsinfos = di.GetFileSystemInfos();
                foreach (FileSystemInfo fsinfo in fsinfos)
                {
                    if (fsinfo.FullName.Contains("stitch") && fsinfo.FullName.EndsWith(".jpg") && fsinfo.FullName.Substring(fsinfo.FullName.LastIndexOf("\\") + 1).Length >= 25)
                    {
                        string filename = (fsinfo.FullName.Substring(fsinfo.FullName.LastIndexOf("\\") + 1)).Substring(0, 25);
                        // The new path is everything before the first ".jpg" in the full path,
                        // plus ".png".
                        string filePath = fsinfo.FullName.Substring(0, fsinfo.FullName.IndexOf(".jpg")) + ".png";
                        string tt = filename.Substring(7, 14);
                        // A non-digit in that slice makes Parse throw, which ends the whole loop.
                        // The catch below then logs the stack trace, and files not yet reached
                        // stay unrenamed.
                        BigInteger a = BigInteger.Parse(tt);
                        BigInteger b = BigInteger.Parse(stitchTime);
                        if (BigInteger.Compare(a, b) > 0)
                        {
                            File.Move(fsinfo.FullName, filePath);
                        }
                    }
                    Console.Write(fsinfo.FullName);
                }
            }
            catch (Exception err)
            {
                tools.LogHelper.logError.Info("拼接修改文件名失败" + err.StackTrace);
            }
            // This line is outside the try, so stitchTime is cleared whether the loop finished or
            // failed.
            stitchTime = "";
        }

        /// <summary>
        /// Launches EDOF.exe for focus stacking on the USB camera. While a recording runs, it shows
        /// message 71 and stops. If a "stitch" or "Edof" process is already running, it nudges that
        /// window and returns without starting anything. Otherwise it saves and disables the
        /// toolbar, fixes the preview resolution, moves the preview into the grabber, writes the
        /// pinje settings and starts the tool. Only ArgumentException is caught. This path uses
        /// selectedCam without a null check.
        /// </summary>
        private void btqiaozhesheng_Click_void()
        {


            if (is_recordVideoing_)
            {
                MsgFromIni2(71);
                return;
            }

            Process[] arrayProcess = Process.GetProcesses();
            foreach (Process MyProcess in arrayProcess)
            {
                if (MyProcess.ProcessName == "stitch")
                {
                    // Shifts the tool's window 2 pixels, waits 10 ms and moves it back, which
                    // forces a move and repaint of the existing window. The size passed is Width −
                    // X and Height − Y, because the fields GetWindowRect filled are read as right
                    // and bottom edges. For example, left 100 and right 900 give a width of 800.
                    System.Drawing.Rectangle rc = new System.Drawing.Rectangle();
                    GetWindowRect(MyProcess.MainWindowHandle, ref rc);
                    MoveWindow(MyProcess.MainWindowHandle, rc.X + 2, rc.Y + 2, rc.Width - rc.X, rc.Height - rc.Y, true);
                    Delay(10);
                    MoveWindow(MyProcess.MainWindowHandle, rc.X, rc.Y, rc.Width - rc.X, rc.Height - rc.Y, true);
                    return;

                }
                if (MyProcess.ProcessName == "Edof")
                {
                    System.Drawing.Rectangle rc = new System.Drawing.Rectangle();
                    GetWindowRect(MyProcess.MainWindowHandle, ref rc);
                    MoveWindow(MyProcess.MainWindowHandle, rc.X + 2, rc.Y + 2, rc.Width - rc.X, rc.Height - rc.Y, true);
                    Delay(10);
                    MoveWindow(MyProcess.MainWindowHandle, rc.X, rc.Y, rc.Width - rc.X, rc.Height - rc.Y, true);
                    return;

                }
            }

            string exeFileName = "EDOF.exe";

            #region 焦次

            try
            {
                grabberForm_Open_GetbeforeAllEnabled();

                // The stitching, focus and lighting buttons are turned off before the bulk
                // disable. After the video-setting click, btqiaozhinsheng alone is enabled and
                // selected again, so the running tool keeps its button.
                oComponent.TipButton smallerBotton = this.btpinjin;
                oComponent.TipButton biggerBotton = this.btpinjinAuto;
                biggerBotton.Enabled = smallerBotton.Enabled = false;

                btAutoFocus.Enabled = btLighting.Enabled = false;


                grabberForm_SetAllEnabled_false();

                btVideoSetting.Selected = true;
                btVideoSetting_Click(btVideoSetting, null);


                btqiaozhinsheng.Selected = btqiaozhinsheng.Enabled = true;

                if (hudong_mode == 0)
                {
                    if (oThrea_ddd_FromFile != null) oThrea_ddd_FromFile.Abort();
                }

                // A preview that is not 16:9 is switched to a fixed mode: 2592×1944 on the 1200
                // USB camera and 1280×960 otherwise. A 16:9 preview keeps its resolution. In every
                // branch the old value is saved in befor_PreviewRes first.
                bool is16Ratio9 = Is16Ratio9(selectedCam.PreviewRes);
                if (!is16Ratio9)
                {
                    if (is_1200USBCamera)
                    {
                        befor_PreviewRes = selectedCam.PreviewRes;
                        selectedCam.PreviewRes = "2592×1944";
                    }
                    else
                    {
                        befor_PreviewRes = selectedCam.PreviewRes;
                        selectedCam.PreviewRes = "1280×960";
                    }
                }
                else
                {
                    if (is_1200USBCamera)
                    {
                        befor_PreviewRes = selectedCam.PreviewRes;
                    }
                    else
                    {
                        befor_PreviewRes = selectedCam.PreviewRes;
                    }
                }

                Open_grabberThread();
                // In hudong_mode 0 the size is read after Open_grabberThread, so ddMainWidth and
                // ddMainHeight get the possibly changed preview size. The push target is 1920×1080
                // for 16:9 and 1280×960 otherwise. For example, "2592×1944" is not 16:9, so the
                // push runs at 1280×960.
                if (hudong_mode == 0 && selectedCam != null)
                {
                    ReadResToInt(selectedCam.PreviewRes, ref ddMainWidth, ref ddMainHeight);
                    bool isDest16Ratio9 = Is16Ratio9(selectedCam.PreviewRes.ToString());
                    if (isDest16Ratio9)
                    {
                        destWidth = 1920;
                        destHeight = 1080;
                    }
                    else
                    {
                        destWidth = 1280;
                        destHeight = 960;
                    }
                    nt_stream_relay_wrapper pusher = UsbCamera_Pusher_[0];
                    // The push to the first player window is stopped and, after 10 ms, started
                    // again at the new size. The file-reading thread is then replaced by a fresh
                    // background thread.
                    pusher.UsbCameraStopPush();
                    Delay(10);
                    pusher.UsbCameraPush(wnds.VideoSourPlayerlist[0].Handle, destWidth, destHeight);
                    if (oThrea_ddd_FromFile != null) oThrea_ddd_FromFile.Abort();
                    oThrea_ddd_FromFile = new Thread(new ThreadStart(ddd_FromFile_void));
                    oThrea_ddd_FromFile.IsBackground = true;
                    oThrea_ddd_FromFile.Start();
                }

                // Resets the stacking count and sets the output folder to an EDOF subfolder of
                // PictureSavePath. For example, "D:\Pics" becomes "D:\Pics\EDOF". Every key below
                // goes to the "pinje" section of pinje_Configefile and is written before the
                // process starts.
                edfoCount = 0;
                pinze_wfile = frame.PictureSavePath + "\\EDOF";


                oLang.WritePrivateProfileString("pinje", "snapshot", 0.ToString(), pinje_Configefile);
                oLang.WritePrivateProfileString("pinje", "pinze_wfile", pinze_wfile.ToString(), pinje_Configefile);
                oLang.WritePrivateProfileString("pinje", "pinzeFilePath", frame.PictureSavePath, pinje_Configefile);

                oLang.WritePrivateProfileString("pinje", "AppProductName", frame.AppProductName.ToString(), pinje_Configefile);
                oLang.WritePrivateProfileString("pinje", "LangFileName", frame.LangFileName.ToString(), pinje_Configefile);
                oLang.WritePrivateProfileString("pinje", "LangFilePath", Path.Combine(System.Windows.Forms.Application.StartupPath, "setting\\Lang\\").ToString(), pinje_Configefile);
                oLang.WritePrivateProfileString("pinje", "Font", frame.CurFont.Name.ToString(), pinje_Configefile);
                oLang.WritePrivateProfileString("pinje", "Fontsize", "12", pinje_Configefile);

                // SoftFilePath is built by plain concatenation: SettingIniFilePath, then
                // ".\setting\app\", the product name, then ".ini".
                oLang.WritePrivateProfileString("pinje", "SoftFilePath", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini", pinje_Configefile);

                string s = "1";
                oLang.WritePrivateProfileString("pinje", "EDFOMode", s, pinje_Configefile);


                // Failure to create the output folder is ignored, and the tool is still started.
                if (!System.IO.Directory.Exists(pinze_wfile.Trim()))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(pinze_wfile);
                    }
                    catch (Exception err)
                    {
                    }
                }

                // Exited is hooked only when Start returns a process. When it returns null,
                // nothing reopens the camera after the tool ends. A missing file throws
                // Win32Exception, which takes the same path as the tool's exit.
                Process process = null;
                try
                {
                    process = Process.Start(exeFileName);
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    proc_Exited(null, EventArgs.Empty);
                }
                if (process != null)
                {
                    process.EnableRaisingEvents = true;                  // 启用Exited事件
                    process.Exited += new EventHandler(proc_Exited);
                    // Merging is flagged and Tread_Pinje runs on a background thread. proc_Exited
                    // aborts that thread when the tool exits.
                    Glabal.IsStartMerge = true;

                    PinjeoThread = new Thread(Tread_Pinje);
                    PinjeoThread.IsBackground = true;
                    PinjeoThread.Start();
                    try
                    {
                        // Reading MainWindowHandle throws if the process has already exited. The
                        // exception is ignored, and sss_haaah then keeps its previous value.
                        sss_haaah = process.MainWindowHandle;
                    }
                    catch { }
                }
            }
            catch (ArgumentException ex)
            {
            }

            #endregion

        }
        /// <summary>
        /// Auto launcher for the tool named by exeName, taken from the edof folder under the start
        /// folder. It checks for running "stitch" or "oEdof" processes, nudges the first one found
        /// and returns. Unlike the manual launcher, it does not open the grabber and also works
        /// from a network player. It records the camera name, stores the restore delegate, writes
        /// device.txt and deviceNane.txt, and releases selectedCam before starting the tool.
        /// </summary>
        private void btautoqiaozhesheng_Click_void_new(string exeName)
        {
            if (is_recordVideoing_)
            {
                MsgFromIni2(71);
                return;
            }

            Process[] arrayProcess = Process.GetProcesses();
            foreach (Process MyProcess in arrayProcess)
            {
                if (MyProcess.ProcessName == "stitch")
                {
                    System.Drawing.Rectangle rc = new System.Drawing.Rectangle();
                    GetWindowRect(MyProcess.MainWindowHandle, ref rc);
                    MoveWindow(MyProcess.MainWindowHandle, rc.X + 2, rc.Y + 2, rc.Width - rc.X, rc.Height - rc.Y, true);
                    Delay(10);
                    MoveWindow(MyProcess.MainWindowHandle, rc.X, rc.Y, rc.Width - rc.X, rc.Height - rc.Y, true);
                    return;
                }

                if (MyProcess.ProcessName == "oEdof")
                {
                    System.Drawing.Rectangle rc = new System.Drawing.Rectangle();
                    GetWindowRect(MyProcess.MainWindowHandle, ref rc);
                    MoveWindow(MyProcess.MainWindowHandle, rc.X + 2, rc.Y + 2, rc.Width - rc.X, rc.Height - rc.Y, true);
                    Delay(10);
                    MoveWindow(MyProcess.MainWindowHandle, rc.X, rc.Y, rc.Width - rc.X, rc.Height - rc.Y, true);
                    return;
                }

            }

            #region 捉 冲

            try
            {
                grabberForm_Open_GetbeforeAllEnabled();
                btautoqiaozhinsheng.Enabled = false;


                grabberForm_SetAllEnabled_false();

                btVideoSetting.Selected = true;
                btVideoSetting_Click(btVideoSetting, null);

                btautoqiaozhinsheng.Enabled = btautoqiaozhinsheng.Selected = true;

                if (hudong_mode == 0)
                {
                    if (oThrea_ddd_FromFile != null) oThrea_ddd_FromFile.Abort();
                }

                if (selectedCam != null)
                {
                    // Prefers ComReadDeviceName and falls back to DeviceName. An empty value,
                    // together with the null selectedCam set below, is what makes proc_Exited post
                    // the network reopen.
                    if (selectedCam.ComReadDeviceName != "") before_cameraName = selectedCam.ComReadDeviceName; else before_cameraName = selectedCam.DeviceName;
                }
                else
                {
                    before_cameraName = "";
                }

                // DefaultSettingHandle now holds the USB restore method.
                DefaultSettingHandle = grabberForm_Close_SetbeforeAllEnabled;

                #region 写入设备名称


                // device.txt ends up holding only the camera's DisplayName or the selected network
                // player's IP. Both branches produce the same content, whether the file is new or
                // replaced. proc_Exited_jsrh reads this file back.
                string filePath_device = "C:\\Users\\Public\\Documents\\setting\\app\\device.txt";
                if (!System.IO.File.Exists(filePath_device))    // 判断文件是否存在
                {
                    using (StreamWriter sw = File.CreateText(filePath_device)) //创建一个StreamWrite对象，同时，创建一个新的文件写入流
                    {//初始化文件，并打开新的文件写入器
                        if (selectedCam != null)
                        {
                            sw.Write(selectedCam.DisplayName);
                        }
                        else
                        {
                            sw.Write(hw_Players[(int)wnds.SelectedWindowIndex].IP.ToString());
                        }
                    }
                }
                else
                {
                    if (selectedCam != null)
                    {
                        System.IO.File.WriteAllText(filePath_device, selectedCam.DisplayName);
                    }
                    else
                    {
                        System.IO.File.WriteAllText(filePath_device, hw_Players[(int)wnds.SelectedWindowIndex].IP.ToString());
                    }
                }


                // deviceNane.txt gets the USB PreviewRes as is. For a network player it gets
                // width, "x", height, "|" and the last character of Play_url. For example, 1280,
                // 720 and a URL ending in "1" give "1280x720|1". If either dimension is 0, the
                // size is queried from the camera instead.
                string filePath_device1 = "C:\\Users\\Public\\Documents\\setting\\app\\deviceNane.txt";
                if (!System.IO.File.Exists(filePath_device1))    // 判断文件是否存在
                {
                    using (StreamWriter sw = File.CreateText(filePath_device1)) //创建一个StreamWrite对象，同时，创建一个新的文件写入流
                    {//初始化文件，并打开新的文件写入器
                        if (selectedCam != null)
                        {
                            sw.Write(selectedCam.PreviewRes);
                        }
                        else
                        {
                            string ss = hw_Players[(int)wnds.SelectedWindowIndex].Play_url.Substring(hw_Players[(int)wnds.SelectedWindowIndex].Play_url.Length - 1, 1);
                            string res = hw_Players[(int)wnds.SelectedWindowIndex].nwidth + "x" + hw_Players[(int)wnds.SelectedWindowIndex].nheight;
                            if (hw_Players[(int)wnds.SelectedWindowIndex].nwidth == 0 || hw_Players[(int)wnds.SelectedWindowIndex].nheight == 0)
                            {
                                res = getSubStreamResolution(hw_Players[(int)wnds.SelectedWindowIndex].IP.ToString());
                            }
                            sw.Write(res + "|" + ss);
                        }

                    }
                }
                else
                {
                    if (selectedCam != null)
                    {
                        System.IO.File.WriteAllText(filePath_device1, selectedCam.PreviewRes);
                    }
                    else
                    {
                        string ss = hw_Players[(int)wnds.SelectedWindowIndex].Play_url.Substring(hw_Players[(int)wnds.SelectedWindowIndex].Play_url.Length - 1, 1);
                        string res = hw_Players[(int)wnds.SelectedWindowIndex].nwidth + "x" + hw_Players[(int)wnds.SelectedWindowIndex].nheight;
                        if (hw_Players[(int)wnds.SelectedWindowIndex].nwidth == 0 || hw_Players[(int)wnds.SelectedWindowIndex].nheight == 0)
                        {
                            res = getSubStreamResolution(hw_Players[(int)wnds.SelectedWindowIndex].IP.ToString());
                        }

                        System.IO.File.WriteAllText(filePath_device1, res + "|" + ss);
                    }
                }

                // The camera is released only after the writes above, because they read its
                // DisplayName and PreviewRes. From here on, selectedCam is null.
                if (selectedCam != null)
                {
                    selectedCam.VideoStatus = VideoStatus.Stoping;
                    selectedCam.OpenStatus = OpenStatus.Close;
                    selectedCam = null;
                }

                #endregion

                edfoCount = 0;
                // Same settings as the manual launcher: output folder, snapshot 0, paths,
                // language, font and EDFOMode "1", all in the "pinje" section.
                pinze_wfile = frame.PictureSavePath + "\\EDOF";


                oLang.WritePrivateProfileString("pinje", "snapshot", 0.ToString(), pinje_Configefile);
                oLang.WritePrivateProfileString("pinje", "pinze_wfile", pinze_wfile.ToString(), pinje_Configefile);
                oLang.WritePrivateProfileString("pinje", "pinzeFilePath", frame.PictureSavePath, pinje_Configefile);

                oLang.WritePrivateProfileString("pinje", "AppProductName", frame.AppProductName.ToString(), pinje_Configefile);
                oLang.WritePrivateProfileString("pinje", "LangFileName", frame.LangFileName.ToString(), pinje_Configefile);
                oLang.WritePrivateProfileString("pinje", "LangFilePath", Path.Combine(System.Windows.Forms.Application.StartupPath, "setting\\Lang\\").ToString(), pinje_Configefile);
                oLang.WritePrivateProfileString("pinje", "Font", frame.CurFont.Name.ToString(), pinje_Configefile);
                oLang.WritePrivateProfileString("pinje", "Fontsize", "12", pinje_Configefile);



                oLang.WritePrivateProfileString("pinje", "SoftFilePath", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini", pinje_Configefile);




                string s = "1";
                oLang.WritePrivateProfileString("pinje", "EDFOMode", s, pinje_Configefile);


                if (!System.IO.Directory.Exists(pinze_wfile.Trim()))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(pinze_wfile);
                    }
                    catch (Exception err)
                    {
                    }
                }

                // The literal "\\\\" holds two backslashes, so the path has doubled separators
                // around "edof".
                var exePath = Application.StartupPath + "\\\\edof\\\\" + exeName;
                Process process = new Process();
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.FileName = exePath;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.Verb = "RunAs";
                // The Exited handler is attached before Start, so every exit of the tool is routed
                // to a reopen handler.
                if (process != null)
                {
                    process.EnableRaisingEvents = true; // 启用Exited事件


                    // oEdof.exe's exit goes to proc_Exited_jsrh, which picks the USB or network
                    // reopen from device.txt; the stitching tool's (oEdof_stitch.exe) to proc_Exited.
                    if (exePath.Contains("oEdof.exe"))
                    {
                        process.Exited += new EventHandler(proc_Exited_jsrh);// 注册进程结束事件
                    }
                    else
                    {
                        process.Exited += new EventHandler(proc_Exited);// 注册进程结束事件
                    }

                }

                // Start throws Win32Exception if the file is missing. That case takes the same
                // reopen path as a normal exit of the tool.
                try
                {
                    // Start throws Win32Exception when the file cannot be run. The catch then
                    // calls the same handler that a normal exit would raise.
                    process.Start();
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    if (exePath.Contains("oEdof.exe"))
                        proc_Exited_jsrh(process, EventArgs.Empty);
                    else
                        proc_Exited(process, EventArgs.Empty);
                }
            }
            catch (ArgumentException ex)
            {
            }

            #endregion



        }

        /// <summary>
        /// 获取子码流分辨率
        /// </summary>
        private string getSubStreamResolution(string ip)
        {
            string Serversurl = "http://" + ip + "/cgi-bin/videocoding_cgi?action=get&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword");
            int cgi_w = 0, cgi_h = 0;
            bool a = GetVideSizeNew(1, Serversurl, 300, ref cgi_w, ref cgi_h);
            if (!a)
            {
                a = GetVideSizeNew(1, Serversurl, 300, ref cgi_w, ref cgi_h);//再次调用
            }
            return cgi_w + "x" + cgi_h;
        }
    }
}
