/*
 * Takes still snapshots from whichever camera source the selected video window shows, and holds
 * several toolbar, file-tree and font handlers of the main form. SnapShotExth tries its sources in
 * order: a previewing USB camera, a high-resolution teacher IP camera, an IP camera in camera mode
 * (a second player array first, then the primary one), and finally a relay stream in monitoring
 * mode. Each path builds a timestamped file name and returns it, or returns an empty string when
 * nothing can be captured. btSnapShot_Click runs it with the capture-related buttons detached and
 * disabled, restores their enabled states, and then a background thread reattaches their click
 * handlers after one second. Native player callbacks for resolution and capture results reach the
 * UI thread through BeginInvoke, and the font handler moves fonts to and from the drawing controls
 * as LOGFONT structures in unmanaged memory.
 */
using AppSetZentatoId;
using AxKoDrawLib;
using Microsoft.VisualBasic;
using NPOI.HPSF;
using NT;
using Veltetec.tools;
using Veltetec.oComponent;
using Veltetec.oTool;
using SmartRelayDemo;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.IO.Ports;
using System.Linq;
using System.Media;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using static Veltetec.KoWindow;
using static Veltetec.MainForm;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Returns the full path of the snapshot file, or an empty string when the selected window
        /// is hidden, no source matches, a player is not playing, or any exception is thrown. The
        /// branches are tested in order and the first match wins, so a previewing USB camera takes
        /// precedence over IP cameras, and the teacher status is consulted only when neither USB
        /// condition holds. In monitoring mode the returned path is only the requested name; the
        /// capture result is reported later through SDKCaptureImageCallBack.
        /// </summary>
        private string SnapShotExth()
        {
            try
            {
                // A hidden player for the selected window means there is nothing on screen to
                // capture, so every branch is skipped.
                if (!wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible)
                    return "";

                bool bUsbPreviewing = IsUSBCamera_Previewing();
                // USB path: it needs an active USB preview and a selected camera. USB_SanpShot
                // writes the file, and its return value is passed straight back to the caller.
                if (bUsbPreviewing && selectedCam != null && wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible)  /*是否是老师的截屏*/
                {
                    StringBuilder stBuilderDateYMD = new StringBuilder();
                    stBuilderDateYMD.Length = 0;
                    // The stamp has one-second resolution, so two snapshots taken within the same
                    // second produce the same name.
                    stBuilderDateYMD.Append(DateTime.Now.ToString("yyyyMMddHHmmss"));

                    StringBuilder strSnapDir = new StringBuilder();
                    strSnapDir.Length = 0;
                    // With hudong_mode 0 the name carries the camera user's display name and
                    // student name, e.g. <save path>\A_B_<stamp><format> for names A and B; any
                    // other mode gives <save path>\<stamp><format>. SanpShotFormat supplies the
                    // extension including its dot, as the ".tiff" comparison further down relies
                    // on.
                    if (hudong_mode == 0)
                        strSnapDir.Append(frame.PictureSavePath + "\\" + Camera_User_Info.DisplayUserName + "_" + Camera_User_Info.StudentName + "_" + stBuilderDateYMD.ToString() + AppSetZentatoId.Variables.SanpShotFormat);
                    else
                        strSnapDir.Append(frame.PictureSavePath + "\\" + stBuilderDateYMD.ToString() + AppSetZentatoId.Variables.SanpShotFormat);

                    return USB_SanpShot(strSnapDir.ToString());
                }
                else if (selectedCam == null && mTeacherIPCam.Count > 0 && Variables.UsbMax_PreviewRes_Width == 5184
                    && hw_Players[wnds.SelectedWindowIndex] != null && hw_Players[wnds.SelectedWindowIndex].nwidth == 5184)
                {
                    // Reached when no USB camera is selected, at least one teacher IP camera
                    // exists, and both the configured maximum USB preview width and the selected
                    // hw player's nwidth equal 5184. WiFiCameraMJPG_SanpShot takes the picture,
                    // and the name is always the plain timestamp form whatever hudong_mode is.
                    StringBuilder stBuilderDateYMD = new StringBuilder();
                    stBuilderDateYMD.Length = 0;
                    stBuilderDateYMD.Append(DateTime.Now.ToString("yyyyMMddHHmmss"));

                    StringBuilder strSnapDir = new StringBuilder();
                    strSnapDir.Length = 0;
                    strSnapDir.Append(frame.PictureSavePath + "\\" + stBuilderDateYMD.ToString() + AppSetZentatoId.Variables.SanpShotFormat);
                    return WiFiCameraMJPG_SanpShot(strSnapDir.ToString());

                }
                else if (mTeacherStatus == MainForm.TeacherStatus.Cammera)
                {

                    // Camera mode: the bidu_hw_Players entry for the window is tried first, and
                    // control falls through to the hw_Players entry below only if that entry is
                    // missing or not usable.
                    string strUrl = "";
                    string strCurrentDateTime = "";
                    string strSnapFileName = "";
                    bool bMatch = false;
                    string strDisplayUserName = "";
                    bool bDownloadSucess = false;

                    if (bidu_hw_Players[wnds.SelectedWindowIndex] != null)
                    {
                        // The secondary player is used only when it has a decoder context, is
                        // playing, and the layout is not a single screen.
                        if (bidu_hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl != IntPtr.Zero
                       && bidu_hw_Players[wnds.SelectedWindowIndex].IsPlaying
                       && wnds.ScreenNumber != 1)
                        {
                            // The snapshot URL asks the camera's images_cgi endpoint for channel
                            // 0, passing the user and password values returned by Login as query
                            // parameters.
                            strUrl = "http://" + bidu_hw_Players[wnds.SelectedWindowIndex].IP.ToString()
                                + "/cgi-bin/images_cgi?channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword");
                            // The save directory is created on demand so that the decode or
                            // download can write into it.
                            if (!Directory.Exists(frame.PictureSavePath))
                                Directory.CreateDirectory(frame.PictureSavePath);

                            bMatch = false;
                            strDisplayUserName = "";

                            // The player's IP is matched first against mIPCamApc and then, only if
                            // nothing matched there, against mTeacherIPCam; the first hit's
                            // DisplayUserName is kept.
                            for (int i = 0; i < mIPCamApc.Count; i++)
                            {
                                if (bidu_hw_Players[wnds.SelectedWindowIndex].IP.ToString() == mIPCamApc[i].szIp.ToString())
                                {
                                    strDisplayUserName = mIPCamApc[i].DisplayUserName.ToString();
                                    bMatch = true;
                                    break;
                                }
                            }
                            if (!bMatch)
                            {
                                for (int i = 0; i < mTeacherIPCam.Count; i++)
                                {
                                    if (bidu_hw_Players[wnds.SelectedWindowIndex].IP.ToString() == mTeacherIPCam[i].szIp.ToString())
                                    {
                                        strDisplayUserName = mTeacherIPCam[i].DisplayUserName.ToString();
                                        bMatch = true;
                                        break;
                                    }
                                }
                            }
                            strCurrentDateTime = DateTime.Now.ToString("yyyyMMddHHmmss");

                            strSnapFileName = "";
                            if (hudong_mode == 0)
                                strSnapFileName = frame.PictureSavePath + @"\" + Camera_User_Info.DisplayUserName + "_" + Camera_User_Info.StudentName+"_"+ strCurrentDateTime
                                    + Variables.SanpShotFormat;
                            else
                                strSnapFileName = frame.PictureSavePath + @"\" + strCurrentDateTime
                                    + Variables.SanpShotFormat;

                            // G34K devices are captured locally from the H.264 decoder context;
                            // every other device type fetches the picture over HTTP.
                            if (bidu_hw_Players[wnds.SelectedWindowIndex].nDeviceType == DVS_MACHINE_TYPE.G34K)
                            {
                                Decode_GetSnapshot(bidu_hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl, strSnapFileName);
                            }
                            else
                            {
                                // A failed download is retried once with the CameraOldPassword
                                // value in place of CameraPassword. The retry's own result is not
                                // checked; the later File.Exists test decides whether the
                                // thumbnail list gets the file.
                                bDownloadSucess = DownloadPicture(strUrl, strSnapFileName, 2000, bidu_hw_Players[wnds.SelectedWindowIndex].nDeviceType, hw_Players[wnds.SelectedWindowIndex].IP,
                                 hw_Players[wnds.SelectedWindowIndex].DirectConnect, hw_Players[wnds.SelectedWindowIndex].Wan_CameraIP);
                                if (!bDownloadSucess)
                                {
                                    strUrl = "http://" + bidu_hw_Players[wnds.SelectedWindowIndex].IP.ToString()
                                    + "/cgi-bin/images_cgi?channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraOldPassword");

                                    DownloadPicture(strUrl, strSnapFileName, 2000, bidu_hw_Players[wnds.SelectedWindowIndex].nDeviceType, hw_Players[wnds.SelectedWindowIndex].IP,
                                        hw_Players[wnds.SelectedWindowIndex].DirectConnect, hw_Players[wnds.SelectedWindowIndex].Wan_CameraIP);
                                }
                            }

                            if (wnds.ScreenNumber == 1 && IPCam_rotate_degrees_ != 0)
                            {
                                if (!File.Exists(strSnapFileName))
                                {
                                    return "";
                                }
                                Bitmap bm = (Bitmap)Image.FromFile(strSnapFileName);
                                if (IPCam_rotate_degrees_ == 90)
                                {
                                    bm.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                }
                                else if (IPCam_rotate_degrees_ == 180)
                                {
                                    bm.RotateFlip(RotateFlipType.Rotate180FlipNone);
                                }
                                else if (IPCam_rotate_degrees_ == 270)
                                {
                                    bm.RotateFlip(RotateFlipType.Rotate270FlipNone);  //逆时针旋转90度
                                }
                                bm.SaveFormatAsFileExt(strSnapFileName);
                                bm.Dispose();
                                bm = null;
                            }

                            // When the snapshot sound is enabled, PlaySync blocks until the sound
                            // has finished, so the path is returned only after it plays.
                            if (Variables.IsSanpShotAudio) //设置播放提示音
                            {
                                SoundPlayer simpleSound = new SoundPlayer(Application.StartupPath + "\\Res\\SnapVoice.wav");
                                simpleSound.PlaySync();
                            }
                            // The thumbnail list gets the file only if it exists, since either
                            // capture route can finish without writing one.
                            if (File.Exists(strSnapFileName))
                                olv.LoadDoc2ListView(strSnapFileName, IntPtr.Zero);
                            return strSnapFileName;
                        }
                    }


                    // Fallback to the primary hw player: it must be playing, have a decoder
                    // context and have a non-empty IP, otherwise no snapshot is taken.
                    if (!hw_Players[wnds.SelectedWindowIndex].IsPlaying
                        || hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl == IntPtr.Zero)
                    {
                        return "";
                    }

                    if (hw_Players[wnds.SelectedWindowIndex].IP == "")
                        return "";
                    strUrl = "http://" + hw_Players[wnds.SelectedWindowIndex].IP.ToString()
                     + "/cgi-bin/images_cgi?channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword");


                    if (!Directory.Exists(frame.PictureSavePath))
                        Directory.CreateDirectory(frame.PictureSavePath);

                    bMatch = false;
                    strDisplayUserName = "";

                    for (int i = 0; i < mIPCamApc.Count; i++)
                    {
                        if (hw_Players[wnds.SelectedWindowIndex].IP.ToString() == mIPCamApc[i].szIp.ToString())
                        {
                            strDisplayUserName = mIPCamApc[i].DisplayUserName.ToString();
                            bMatch = true;
                            break;
                        }
                    }
                    if (!bMatch)
                    {
                        for (int i = 0; i < mTeacherIPCam.Count; i++)
                        {
                            if (hw_Players[wnds.SelectedWindowIndex].IP.ToString() == mTeacherIPCam[i].szIp.ToString())
                            {
                                strDisplayUserName = mTeacherIPCam[i].DisplayUserName.ToString();
                                bMatch = true;
                                break;
                            }
                        }
                    }
                    strCurrentDateTime = DateTime.Now.ToString("yyyyMMddHHmmss");

                    strSnapFileName = "";
                    if (hudong_mode == 0)
                        strSnapFileName = frame.PictureSavePath + @"\" + Camera_User_Info.DisplayUserName + "_" + Camera_User_Info.StudentName + "_" + strCurrentDateTime
                            + Variables.SanpShotFormat;
                    else
                        strSnapFileName = frame.PictureSavePath + @"\" + strCurrentDateTime
                            + Variables.SanpShotFormat;

                    // 如果是第一窗口预览  ||  如果保存为tiff
                    if ((wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible && wnds.ScreenNumber == 1)
                        || Variables.SanpShotFormat == ".tiff")
                    {
                        // A single-screen preview of the first window, or TIFF output, goes
                        // through IPCam_SanpShot and returns at once, skipping the HTTP download,
                        // rotation, sound and thumbnail steps below.
                        IPCam_SanpShot(hw_Players[wnds.SelectedWindowIndex].IP.ToString(), strSnapFileName,
                            hw_Players[wnds.SelectedWindowIndex].DirectConnect, hw_Players[wnds.SelectedWindowIndex].Wan_CameraIP);

                        return strSnapFileName;
                    }


                    {
                        // Otherwise the picture is downloaded over HTTP, with the same single
                        // retry using CameraOldPassword as on the secondary-player path.
                        bDownloadSucess = DownloadPicture(strUrl, strSnapFileName, 2000, hw_Players[wnds.SelectedWindowIndex].nDeviceType, hw_Players[wnds.SelectedWindowIndex].IP,
                            hw_Players[wnds.SelectedWindowIndex].DirectConnect, hw_Players[wnds.SelectedWindowIndex].Wan_CameraIP);
                        if (!bDownloadSucess)
                        {
                            strUrl = "http://" + hw_Players[wnds.SelectedWindowIndex].IP.ToString()
                            + "/cgi-bin/images_cgi?channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraOldPassword");

                            DownloadPicture(strUrl, strSnapFileName, 2000, hw_Players[wnds.SelectedWindowIndex].nDeviceType, hw_Players[wnds.SelectedWindowIndex].IP,
                                 hw_Players[wnds.SelectedWindowIndex].DirectConnect, hw_Players[wnds.SelectedWindowIndex].Wan_CameraIP);
                        }
                    }

                    // Rotation applies only in a single-screen layout and only to a file that
                    // exists. The image is loaded, turned by 90, 180 or 270 degrees, and saved
                    // back under the same name; any other nonzero angle leaves it unturned but
                    // still saved again.
                    if (wnds.ScreenNumber == 1 && IPCam_rotate_degrees_ != 0)
                    {
                        if (!File.Exists(strSnapFileName))
                        {
                            return "";
                        }
                        Bitmap bm = (Bitmap)Image.FromFile(strSnapFileName);
                        if (IPCam_rotate_degrees_ == 90)
                        {
                            bm.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        }
                        else if (IPCam_rotate_degrees_ == 180)
                        {
                            bm.RotateFlip(RotateFlipType.Rotate180FlipNone);
                        }
                        else if (IPCam_rotate_degrees_ == 270)
                        {
                            bm.RotateFlip(RotateFlipType.Rotate270FlipNone);  //逆时针旋转90度
                        }
                        bm.SaveFormatAsFileExt(strSnapFileName);
                        bm.Dispose();
                        bm = null;
                    }

                    if (Variables.IsSanpShotAudio) //设置播放提示音
                    {
                        SoundPlayer simpleSound = new SoundPlayer(Application.StartupPath + "\\Res\\SnapVoice.wav");
                        simpleSound.PlaySync();
                    }
                    if (File.Exists(strSnapFileName))
                        olv.LoadDoc2ListView(strSnapFileName, IntPtr.Zero);
                    return strSnapFileName;
                }
                else if (mTeacherStatus == MainForm.TeacherStatus.Moniting)
                {
                    // Monitoring mode: the relay player array and its entry for the selected
                    // window must exist, and that player must be playing, before a capture is
                    // requested.
                    if (PlayerRelays == null)
                        return "";
                    if (PlayerRelays[wnds.SelectedWindowIndex] == null)
                        return "";
                    if (!PlayerRelays[wnds.SelectedWindowIndex].IsPlaying())
                        return "";

                    Delay(300);


                    nt_stream_relay_wrapper Player = PlayerRelays[wnds.SelectedWindowIndex];
                    if (Player == null)
                    {
                        Player = bidu_Player[wnds.SelectedWindowIndex];
                        if (Player == null)
                            return "";
                    }
                    if (!Player.IsPlaying())
                        return "";

                    // The SDK capture works on the player's pull handle; a zero handle means there
                    // is no stream to capture from.
                    if (Player.GetPull_handle() == IntPtr.Zero)
                        return "";
                    IntPtr Pull_handle = Player.GetPull_handle();

                    string strCurrentDateTime = DateTime.Now.ToString("yyyyMMddHHmmss");
                    // Unlike the camera paths, this file goes under Variables.SettingIniFilePath
                    // with only the timestamp as its name, whatever hudong_mode is.
                    string strSnapFileName = Variables.SettingIniFilePath + "\\" + strCurrentDateTime + Variables.SanpShotFormat;


                    // As with the recorder's directory (MainForm.DesktopRecordAndScreenshot.cs), the file name goes to
                    // NT_SP_CaptureImage as UTF-8 bytes carried in an Encoding.Default string.
                    byte[] bBuffer = Encoding.Default.GetBytes(strSnapFileName);
                    byte[] bBuff8 = Encoding.Convert(Encoding.Default, Encoding.UTF8, bBuffer, 0, bBuffer.Length);
                    string strFileNameUtf8 = Encoding.Default.GetString(bBuff8, 0, bBuff8.Length);
                    // Storing the delegate in a field keeps it reachable for as long as the native
                    // SDK may call it; a delegate referenced only by a local could be
                    // garbage-collected before the callback fires.
                    capture_image_call_back_ = SDKCaptureImageCallBack;// NT_SP_CaptureImage()截图，回调返回抓图结果


                    // The outcome of the capture and the written file name come back through
                    // capture_image_call_back_, so the returned name can refer to a file that is
                    // not yet written.
                    uint NT_SP_CaptureImageResult = NTSmartPlayerSDK.NT_SP_CaptureImage(Pull_handle, strFileNameUtf8, System.IntPtr.Zero, capture_image_call_back_);

                    if ((uint)NTSmartPlayerSDK.ErrorCode.kSuccess == NT_SP_CaptureImageResult)
                    {

                    }
                    else if ((uint)NTSmartPlayerSDK.ErrorCode.kCaptureImageRequestsTooMany == NT_SP_CaptureImageResult)//kCaptureImageRequestsTooMany 抓图请求过多
                    {
                        // Only the too-many-requests code produces a message; other failure codes
                        // show nothing, and the file name is still returned.
                        MessageBox.Show("Too many capture image requests!");
                    }
                    if (Variables.IsSanpShotAudio) //设置播放提示音
                    {
                        SoundPlayer simpleSound = new SoundPlayer(System.Windows.Forms.Application.StartupPath + "\\Res\\SnapVoice.wav");
                        simpleSound.PlaySync();
                    }
                    return strSnapFileName;
                }
                else
                {
                    // Any other teacher status has no snapshot source.
                    return "";
                }
            }
            catch (Exception ex)
            {
                // An exception in any branch is logged with the tag Error69 followed by the full
                // exception text, and the caller receives an empty string, the same as for a
                // skipped capture.
                writeLog("Error69");
                writeLog(ex.ToString());
                return "";
            }
        }

        /// <summary>
        /// Runs on the background thread started by btSnapShot_Click: after a one-second delay it
        /// reattaches the click handlers that the click detached. Each handler is removed before it
        /// is added, so one that is already attached is not subscribed twice, and removing a
        /// handler that is not subscribed has no effect. Any exception is swallowed.
        /// </summary>
        public void btSnapShot_void()
        {
            try
            {
                DelaySeconds(1);
                btPrintScreen.Click -= new System.EventHandler(btPrintScrenn_Click);
                btSnapshot.Click -= new System.EventHandler(btSnapShot_Click);
                btContinueSnap.Click -= new System.EventHandler(btContinueSnap_Click);
                btRecordScreen.Click -= new System.EventHandler(btRecordScreen_Click);
                btRecord.Click -= new System.EventHandler(BtRecord_Click);
                btqiaozhinsheng.Click -= new System.EventHandler(btqiaozhinsheng_Click);//翘指神onclick
                btautoqiaozhinsheng.Click -= new System.EventHandler(btautoqiaozhinsheng_Click);
                btpinjin.Click -= new System.EventHandler(btpinjin_Click);
                btpinjinAuto.Click -= new System.EventHandler(btpinjie_Click);



                btSnapshot.Click += new System.EventHandler(btSnapShot_Click);
                btContinueSnap.Click += new System.EventHandler(btContinueSnap_Click);
                btRecord.Click += new System.EventHandler(BtRecord_Click);
                btRecordScreen.Click += new System.EventHandler(btRecordScreen_Click);
                btqiaozhinsheng.Click += new System.EventHandler(btqiaozhinsheng_Click);//翘指神onclick
                btautoqiaozhinsheng.Click += new System.EventHandler(btautoqiaozhinsheng_Click);
                btpinjin.Click += new System.EventHandler(btpinjin_Click);
                btpinjinAuto.Click += new System.EventHandler(btpinjie_Click);
                btPrintScreen.Click += new System.EventHandler(btPrintScrenn_Click);

            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// csf gets a new ContinueSnapForm before InitContinueSnap runs; the form is then shown
        /// modally, so this handler returns only when the dialog closes.
        /// </summary>
        private void btContinueSnap_Click(object sender, EventArgs e)
        {
            csf = new ContinueSnapForm();
            InitContinueSnap();
            csf.ShowDialog();
        }

        /// <summary>
        /// Detaches the snapshot, screen-capture, recording and related handlers so that clicks
        /// handled before they are reattached do nothing, which keeps one click or key press from
        /// saving two snapshots. The Enabled states are saved, these buttons plus the
        /// multi-channel, auto-focus and lighting buttons are disabled, SnapShotExth runs
        /// synchronously on the UI thread, and the saved states are put back. Reattaching is left
        /// to btSnapShot_void on a background thread, about one second later.
        /// </summary>
        private void btSnapShot_Click(object sender, EventArgs e)
        {
            btPrintScreen.Click -= new System.EventHandler(btPrintScrenn_Click);
            btSnapshot.Click -= new System.EventHandler(btSnapShot_Click);
            btContinueSnap.Click -= new System.EventHandler(btContinueSnap_Click);
            btRecordScreen.Click -= new System.EventHandler(btRecordScreen_Click);
            btRecord.Click -= new System.EventHandler(BtRecord_Click);
            btqiaozhinsheng.Click -= new System.EventHandler(btqiaozhinsheng_Click);
            btautoqiaozhinsheng.Click -= new System.EventHandler(btautoqiaozhinsheng_Click);
            btpinjin.Click -= new System.EventHandler(btpinjin_Click);
            btpinjinAuto.Click -= new System.EventHandler(btpinjie_Click);
            // Each button's Enabled state is captured before disabling so it can be restored
            // exactly as it was instead of forced back to true.
            bool bSnapshotEnabled = btSnapshot.Enabled;
            bool bPrintScreenEnabled = btPrintScreen.Enabled;
            bool bRecordEnabled = btRecord.Enabled;
            bool bRecordScreenEnabled = btRecordScreen.Enabled;
            bool bMuliChannelEnabled = btMuliChannel.Enabled;
            bool bColorMuliChannelEnabled = btColorMuliChannel.Enabled;
            bool bPinjinEnabled = btpinjin.Enabled;
            bool bPinjinAutoEnabled = btpinjinAuto.Enabled;
            bool bQiaozhinshengEnabled = btqiaozhinsheng.Enabled;
            bool bAutoQiaozhinshengEnabled = btautoqiaozhinsheng.Enabled;
            bool bAutoFocusEnabled = btAutoFocus.Enabled;
            bool bLightingEnabled = btLighting.Enabled;
            bool bContinueSnapEnabled = btContinueSnap.Enabled;

            //微助手绑定角度    逆光  自动对焦启用禁用
            //选中'自动对焦、逆光'选项后，点击“截图” 或者 键盘“空格键”，会截图会保存截图两次
            btContinueSnap.Enabled = btSnapshot.Enabled = btPrintScreen.Enabled = btRecord.Enabled = btRecordScreen.Enabled
= btMuliChannel.Enabled = btColorMuliChannel.Enabled = btpinjin.Enabled = btpinjinAuto.Enabled = btqiaozhinsheng.Enabled = btautoqiaozhinsheng.Enabled = btAutoFocus.Enabled = btLighting.Enabled = false;
            //微助手绑定角度    逆光  自动对焦启用禁用
            //选中'自动对焦、逆光'选项后，点击“截图” 或者 键盘“空格键”，会截图会保存截图两次
            string str = SnapShotExth();
            // The returned path is not used here, and the restore runs whether or not a snapshot
            // was taken, because SnapShotExth catches its own exceptions and returns an empty
            // string.
            btSnapshot.Enabled = bSnapshotEnabled;
            btPrintScreen.Enabled = bPrintScreenEnabled;
            btRecord.Enabled = bRecordEnabled;
            btRecordScreen.Enabled = bRecordScreenEnabled;
            btMuliChannel.Enabled = bMuliChannelEnabled;
            btColorMuliChannel.Enabled = bColorMuliChannelEnabled;
            // btpinjinAuto is first set from bPinjinEnabled and then overwritten by bPinjinAutoEnabled on the next line,
            // so it ends with its own saved state.
            btpinjin.Enabled = btpinjinAuto.Enabled = bPinjinEnabled;
            btpinjinAuto.Enabled = bPinjinAutoEnabled;
            btqiaozhinsheng.Enabled = bQiaozhinshengEnabled;
            btautoqiaozhinsheng.Enabled = bAutoQiaozhinshengEnabled;
            btAutoFocus.Enabled = bAutoFocusEnabled;
            btLighting.Enabled = bLightingEnabled;
            btContinueSnap.Enabled = bContinueSnapEnabled;

            // A reattach thread from an earlier click that is still waiting is aborted before the
            // new one starts, so only the latest click schedules the reattachment.
            if (btSnapShot_Click_void != null)
                btSnapShot_Click_void.Abort();
            btSnapShot_Click_void = new Thread(btSnapShot_void);
            btSnapShot_Click_void.IsBackground = true;
            btSnapShot_Click_void.Start();
        }

        /// <summary>
        /// Native resolution callback: hands width, height and the player handle to
        /// resolution_notify_callback_, through BeginInvoke when called off the UI thread so the
        /// delegate runs on the thread that owns the video controls. The argument order changes
        /// from (handle, width, height) to (width, height, handle).
        /// </summary>
        public void SP_SDKVideoSizeHandle(IntPtr handle, IntPtr userData, int width, int height)
        {
            if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].InvokeRequired)
            {
                BeginInvoke(resolution_notify_callback_, width, height, handle);
            }
            else
            {
                resolution_notify_callback_(width, height, handle);
            }
        }
        /// <summary>
        /// Registered with the capture request in SnapShotExth; forwards the result code and file
        /// name to set_capture_image_call_back_, switching to the UI thread with BeginInvoke when
        /// needed. The selected window's player is used only to test InvokeRequired.
        /// </summary>
        public void SDKCaptureImageCallBack(IntPtr handle, IntPtr userData, uint result, [MarshalAs(UnmanagedType.LPStr)] string file_name)
        {
            // Nothing sets a handler for the capture's result, so there is nothing to hand it to.
            if (set_capture_image_call_back_ == null) return;
            if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].InvokeRequired)
            {
                BeginInvoke(set_capture_image_call_back_, result, file_name);
            }
            else
            {
                set_capture_image_call_back_(result, file_name);
            }
        }


        /// <summary>
        /// Forwards to the lower toolbar's own handler with its Bttec button as sender and no event
        /// arguments.
        /// </summary>
        private void DoctheLowerToolbarBttec_Click(object sender, System.EventArgs e)
        {
            theLowerToolbarBttec_Click(theLowerToolbar.Bttec, null);
        }
        /// <summary>
        /// Forwards the same way for the group-teaching button.
        /// </summary>
        private void DoctheLowerToolbarBtGroupTeaching_Click(object sender, System.EventArgs e)
        {
            theLowerToolbarBtGroupTeaching_Click(theLowerToolbar.BtGroupTeaching, null);
        }

        /// <summary>
        /// Switches the form into booth mode: the form is hidden while any live Qscan window is
        /// hidden, then shown again, the first tab is selected, and the drawing surfaces are reset.
        /// The group-teaching button is enabled only when frame.WifiMode is the string "1".
        /// </summary>
        private void DoctheLowerToolbarbtBooth_Click(object sender, System.EventArgs e)
        {
            Visible = false;
            frame.StartMode = StartMode.Booth;
            // Qscan is hidden only if it exists and is not disposed, and the one-second delay runs
            // only in that case.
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

            if (tabBar.SelectedIndex != 0)
                tabBar.SelectedIndex = 0;
            if (frame.WifiMode == "1")
                theLowerToolbar.BtGroupTeaching.Enabled = true;
            else
                theLowerToolbar.BtGroupTeaching.Enabled = false;

            // A screen-draw session whose working mode is 3 is ended on VideoDraw (only when a
            // camera is selected) and on MultipleScreen before VideoDrawinit reinitialises
            // drawing.
            DocVideoNoShow();
            if (frame.SelectedCam != null)
            {
                if (3 == this.VideoDraw.KoGetWorkingMode())
                    this.VideoDraw.KoExitAnyScreenDraw();
            }
            if (3 == this.MultipleScreen.KoGetWorkingMode())
                this.MultipleScreen.KoExitAnyScreenDraw();

            VideoDrawinit();
            if (frame.SelectedCam != null)
            {
                // With no split-screen mode, the ChangeScreen selection chooses the zoom: ModeNone
                // gives actual size, ModeFull fits the width with scaling, and ModeSideways fits
                // the size, each in normal screen mode; any other index leaves the camera
                // unchanged.
                if (theLowerToolbar.SplitVideoScreen.SelectedIndex == ((int)VideoScreenMode.ModeNone))
                {
                    switch (theLowerToolbar.ChangeScreen.SelectedIndex)
                    {
                        case ((int)VideoScreenChangeMode.ModeNone):
                            frame.SelectedCam.ScreenMode = ScreenMode.Normal;
                            frame.SelectedCam.WndMode = ZoomMode.Actual;
                            break;
                        case ((int)VideoScreenChangeMode.ModeFull):
                            frame.SelectedCam.ScreenMode = ScreenMode.Normal;
                            frame.SelectedCam.WndMode = ZoomMode.FitWidthScale;
                            break;
                        case ((int)VideoScreenChangeMode.ModeSideways):
                            frame.SelectedCam.ScreenMode = ScreenMode.Normal;
                            frame.SelectedCam.WndMode = ZoomMode.FitSize;
                            break;
                    }
                }
            }

            if (frame.SelectedCam != null)
            {
                Point loc = new Point(0, 0);
            }

            // An open FullToolForm is closed first; Close disposes a shown modeless form, so the
            // check below normally creates, initialises and shows a fresh one each time this runs.
            if (fulltoolform != null)
            {
                if (!fulltoolform.IsDisposed)
                {
                    fulltoolform.Close();
                }
            }

            if (fulltoolform == null || fulltoolform.IsDisposed)
            {
                fulltoolform = new FullToolForm();
                FullToolFormInit();
                fulltoolform.Show();
            }

        }

        /// <summary>
        /// Toggles the thumbnail pane between collapsed to the right and normal. In document mode
        /// with the form visible, MainForm_Activated then refreshes the canvas.
        /// </summary>
        private void DoctheLowerToolbarBtThumbnails_Click(object sender, System.EventArgs e)
        {
            if (!(spEx3.CollapseStatus == CollapseStatus.Right))
            {
                spEx3.CollapseStatus = CollapseStatus.Right;
            }
            else
            {
                spEx3.CollapseStatus = CollapseStatus.Normal;
            }
            // frame.AppMode==AppMode.Doc  从设置界面进去 刷新画布界面
            if (frame.AppMode == AppMode.Doc && Visible)
            {
                MainForm_Activated();
            }
        }


        /// <summary>
        /// Passes the clicked node to otv.EnumAllFile.
        /// </summary>
        private void tvFileRes_NodeMouseClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            otv.EnumAllFile(e.Node);
        }

        /// <summary>
        /// Maps a double-clicked folder node, whose Tag holds its path, to a file-type filter
        /// index: the PDF folder selects 2, the video folder 3 and the OCR folder 4. A node for the
        /// picture folder returns early because its path equals curPath.
        /// </summary>
        private void tvFileRes_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            string curPath = frame.PictureSavePath;
            System.Windows.Forms.TreeNode tnode = e.Node;
            System.IO.DirectoryInfo Dir = new System.IO.DirectoryInfo(tnode.Tag.ToString());
            string path = tnode.Tag.ToString();
            System.Windows.Forms.ComboBox fileFilter = cbFileTypeFilter;
            if (path == curPath) return;
            if (path == frame.PictureSavePath)
            {
                fileFilter.SelectedIndex = 1;
            }
            else if (path == frame.PDFSavePath)
            {
                fileFilter.SelectedIndex = 2;
            }
            else if (path == frame.VideoSavePath)
            {
                fileFilter.SelectedIndex = 3;
            }
            else if (path == frame.OCRSavePath)
            {
                fileFilter.SelectedIndex = 4;
            }
        }






        /// <summary>
        /// Each click creates a new Clip form in capForm, loads its close, save and OK tooltips
        /// from the MainForm section of the language ini file, and shows it modelessly.
        /// </summary>
        private void DocBtToClipBoard_Click(object sender, EventArgs e)
        {
            capForm = new Clip();
            capForm.tbtnClose.ToolTipText = oLang.oReadLangFromIni("MainForm", "ToolTipText_tbtnClose");
            capForm.tbtnSave.ToolTipText = oLang.oReadLangFromIni("MainForm", "ToolTipText_tbtnSave");
            capForm.tbtnOK.ToolTipText = oLang.oReadLangFromIni("MainForm", "ToolTipText_tbtnOK");
            capForm.Show();

        }
        private void DocBtScreenShots1_Click(object sender, EventArgs e)
        {
        }

        private void DocBtScreenShots2_Click(object sender, EventArgs e)
        {
        }

        private void DocBtScreenShots3_Click(object sender, EventArgs e)
        {
        }

        private void DocBtScreenShots4_Click(object sender, EventArgs e)
        {
        }

        private void DocFontColorSet_ColorChanged(object sender, EventArgs e)
        {
            EDrawArgument targe_arg = KodarwParam;
            EDrawArgument arg = EDrawArgument.argSetTextColor;

            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                targe_arg = EDrawArgument.argSetTextColor;
                arg = EDrawArgument.argSetBackColor;
            }
        }

        /// <summary>
        /// Opens the font dialog preset to the current drawing font and, on OK, applies the chosen
        /// font to every drawing control. Any exception ends the remaining steps without a message.
        /// </summary>
        private void btSetFont_Click(object sender, EventArgs e)
        {
            try
            {
                int count = 0;
                while (true)
                {
                    try
                    {
                        count++;

                        // 获取当前画笔的初始化字体属性

                        LOGFONT tempF = new LOGFONT();
                        // The font is read through unmanaged memory: an empty LOGFONT is copied
                        // into an HGlobal buffer, MultipleScreen fills it, and the buffer is
                        // copied back and freed before conversion to a Font.
                        IntPtr buff = Marshal.AllocHGlobal(Marshal.SizeOf(tempF));
                        Marshal.StructureToPtr(tempF, buff, false);
                        MultipleScreen.KoGetFont((int)EDrawArgument.argSetFont, (int)buff);
                        Marshal.PtrToStructure(buff, tempF);
                        Marshal.FreeHGlobal(buff);
                        // 获取字体设置对话框的初始化字体属性
                        Font DrawFont = Font.FromLogFont(tempF);
                        fontDialog1.Font = DrawFont;
                        break;

                    }
                    catch (Exception ex)
                    {
                        // A failed read is retried while count is below VERTRES; once that many
                        // attempts have failed, the dialog falls back to this form's font.
                        if (count < VERTRES)
                        {
                            //重新获取字体，可能因为对字体的操作时机引起的错误，这里给与多次获取的可能。

                            continue;
                            //重试次数多余则使用画板字体作为默认选中字体
                        }
                        else
                            fontDialog1.Font = this.Font;
                        break;
                    }
                }
                if (fontDialog1.ShowDialog() == DialogResult.OK)
                {
                    // The chosen font is stored in Variables.st_Font and m_localFont, then
                    // converted to a LOGFONT held in one unmanaged buffer that every call below
                    // shares.
                    Variables.st_Font = fontDialog1.Font;
                    m_localFont = fontDialog1.Font;
                    LOGFONT kfFontNew = new LOGFONT();
                    m_localFont.ToLogFont(kfFontNew);
                    IntPtr buffer = Marshal.AllocHGlobal(Marshal.SizeOf(kfFontNew));
                    Marshal.StructureToPtr(kfFontNew, buffer, false);
                    // Every KoWindow gets the font for drawing, edit boxes, entries and the
                    // selected entity; MultipleScreen gets the drawing, edit-box and
                    // selected-entity settings, and VideoDraw only drawing and edit-box.
                    foreach (AxKoDraw draw in wnds.KoWindows)
                    {
                        draw.KoSetParam((int)EDrawArgument.argSetFont, 0, (int)buffer);
                        draw.KoSetParam((int)EDrawArgument.argSetEditBoxFont, 0, (int)buffer);
                        draw.KoSetParam((int)EDrawArgument.argSetEntryFont, 0, (int)buffer);
                        draw.KoSetSelectedEntityParam((int)(EDrawArgument.argSetFont), (int)buffer, 0);
                    }
                    MultipleScreen.KoSetParam((int)EDrawArgument.argSetFont, 0, (int)buffer);
                    MultipleScreen.KoSetParam((int)EDrawArgument.argSetEditBoxFont, 0, (int)buffer);
                    MultipleScreen.KoSetSelectedEntityParam(((int)(EDrawArgument.argSetFont)), (int)buffer, 0);

                    VideoDraw.KoSetParam((int)EDrawArgument.argSetFont, 0, (int)buffer);
                    VideoDraw.KoSetParam((int)EDrawArgument.argSetEditBoxFont, 0, (int)buffer);

                    // The buffer is freed only after the last call that is given its address.
                    Marshal.FreeHGlobal(buffer);
                }
                // FindControlSeting and the drag-tool click run whether or not the dialog was
                // accepted.
                FindControlSeting();
                DocfulldrawTool2BtDrag_Click(btDrag, null);
            }
            catch (Exception ex)
            {
            }
        }









    }
}
