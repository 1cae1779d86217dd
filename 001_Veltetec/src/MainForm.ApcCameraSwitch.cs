/*
 * Runs the lower-toolbar camera (APC) button on the main form. It first moves the selection to
 * window 0 when needed, then asks whether to save the selected scene's document and clears it. It
 * then shows a live source for that window, checked in order: an already chosen local camera, the
 * teacher-machine players, a monitoring relay, an already-playing bidu_hw_Players stream, and
 * finally an IP camera found by GetSelectIPCamIndex. The IP camera is logged into and, in
 * single-screen camera mode, reconnected on channel 0, and the video-parameter panel is refilled
 * from the device. The remaining handlers swap hover images on three toolbar buttons using icon
 * paths from SetIcoPath.
 */
using System;
using Veltetec.oComponent;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Text;


namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, System.Windows.Forms.IMessageFilter, IMyParentForm
    {

        #region 瞬投处理
        /*
         * 切换摄像头的时候, 除了处理摄像头自己做的任务, 还有弹出对话框提示用户保存文档
         * 节目, 议题和摄像头共用工具栏上的三个按钮，切换摄像头的也是切换节目(议题)，所以
         * 这些按钮的状态在每个场景要维护一份
         */
        private void DoctheLowerToolbarbtAPC_Click(object sender, EventArgs e)
        {
            // If the selected window's video player is already visible, the method returns at
            // once, and nothing is saved, cleared or reconnected.
            if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible) return;//已显示不处理
            // The selection moves back to window 0 only when another window is selected and
            // IsTwoCameraVoid returns false. In every other case the current selection is kept.
            if ((!wnds.SelectedWindowIndex.Equals(0)) && IsTwoCameraVoid() == false)
            {
                // With four screens, window 0 is already laid out, so selecting it is enough.
                if (wnds.ScreenNumber.Equals(4))
                {
                    wnds.SelectedWindowIndex = 0;
                }
                else
                {
                    // Scans VisibleWindowIndex to learn whether window 0 is among the windows on
                    // screen. The loop keeps running after a match, but that only sets the same
                    // true value again.
                    bool have_wnds_Index_0 = false;
                    foreach (int index in wnds.VisibleWindowIndex)
                    {
                        if (index.Equals(0))
                        {
                            have_wnds_Index_0 = true;
                        }
                    }
                    if (!have_wnds_Index_0)
                    {
                        // Window 0 is not on screen. H264Picbox is cleared and docked over the
                        // form as a blank cover. The layout switches to four screens so window 0
                        // exists, window 0 is selected, and after a delay of VERTRES the layout
                        // returns to one screen. The cover is then undocked and hidden.
                        this.H264Picbox.Image = null;
                        this.H264Picbox.Dock = DockStyle.Fill;
                        this.H264Picbox.BringToFront();
                        this.H264Picbox.Visible = true;
                        this.mn4Screen_Click_void();
                        wnds.SelectedWindowIndex = 0;
                        this.Delay(VERTRES);
                        this.mn1Screen_Click_void();
                        this.H264Picbox.Dock = DockStyle.None;
                        this.H264Picbox.Visible = false;
                    }
                    else
                    {
                        wnds.SelectedWindowIndex = 0;
                    }
                }
            }
            // scene number
            int SNum = Int32.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
            // 如果当前nds.KoWindows需要保存
            if (wnds.KoWindows[wnds.SelectedWindowIndex].KoCheckModify() != 0)
            {
                // A nonzero KoCheckModify means the selected page has changes, and the value
                // MsgFromIni2 returns picks the branch. 0 or 3 leave the method with the page
                // untouched. 2 discards, 1 saves, and any other value falls through to the reset
                // below without saving.
                switch (MsgFromIni2(VK_ESCAPE))
                {
                    case 0: // Kill Form
                    case 3:
                        return;
                    case 2: // if Not Save
                        // Discarding resets the window (parameter 72, default scale), opens an
                        // empty document, and clears the scene's path and rotation. Only this
                        // branch resets rotateDegree.
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, defaultScalePosition);
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(string.Empty, -1);
                        frame.CurFilePath[SNum] = string.Empty;
                        frame.rotateDegree[SNum] = 0;
                        break;
                    case 1://保存
                        // A page with no file path yet asks for a name. If that dialog is
                        // cancelled, nothing is saved and the switch is abandoned, leaving the
                        // page untouched.
                        if (string.IsNullOrEmpty(frame.CurFilePath[SNum]))
                        {
                            string fileType;
                            // The filter alternates description and pattern, so the dialog offers
                            // four choices: jpg, bmp, png and pdf.
                            fileType = "*.jpg|*.jpg|*.bmp|*.bmp|*.png|*.png|*.pdf|*.pdf";
                            this.saveFileDialog.InitialDirectory = frame.PictureSavePath;
                            this.saveFileDialog.Filter = fileType;
                            if (this.saveFileDialog.ShowDialog() == DialogResult.OK)
                            {
                                //每次保存都删除可能存在的名称相同的缩略图, 缩略图的大小可能不会
                                // 和新保存的一样, 在listView1中还是显示原来的缩略图.
                                if (File.Exists(this.saveFileDialog.FileName))
                                {
                                    string savefilename = this.saveFileDialog.FileName;
                                    olv.DelteFilesFromFilePath(savefilename);
                                }
                                // The page is written to the chosen path whether or not that path
                                // lies in one of the configured folders.
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(this.saveFileDialog.FileName, 0);
                                // The new file is added to the list view and kept as the scene's
                                // path only when its folder string equals PictureSavePath or
                                // PDFSavePath exactly. For example, saving into a subfolder of
                                // PictureSavePath stores the file, but GetDirectoryName returns
                                // the subfolder, so the list view is not updated.
                                if (Path.GetDirectoryName(this.saveFileDialog.FileName).Equals(frame.PictureSavePath)
                                    || Path.GetDirectoryName(this.saveFileDialog.FileName).Equals(frame.PDFSavePath))
                                {
                                    olv.LoadDoc2ListView(this.saveFileDialog.FileName, IntPtr.Zero);
                                    frame.CurFilePath[SNum] = this.saveFileDialog.FileName;
                                }
                            }
                            else
                            {
                                return;
                            }
                        }
                        else
                        {
                            // A page that already has a path is saved over that file, and the list
                            // view is told the file changed.
                            KoSaveExistingFile(frame.CurFilePath[SNum]);
                            olv.WhenFileBeChangedInFolder(frame.CurFilePath[SNum]);
                        }
                        break;
                    default:
                        break;
                }
            }
            // After a save, a discard or an unmodified page, the window is reset to an empty
            // document and the scene path cleared, so the camera view starts from a blank page.
            wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, defaultScalePosition);
            wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(string.Empty, -1);
            frame.CurFilePath[SNum] = string.Empty;
            // Runs the drag-tool handler with btDrag as sender, the same as clicking the drag
            // button.
            DocfulldrawTool2BtDrag_Click(btDrag, null);
            // A local camera is already selected: its player is shown, any video drawing is ended,
            // working mode 4 is set, and the view is fitted to one screen.
            if (selectedCam != null)
            {
                //如果用户先切换到IPC模式, 再切换到USB模式, IPC模式下的一些按钮要设置为false
                //如果此时连接的是1080的视频, 会调用updateZoomButtonState, 临时将归位按钮设为可用
                //所以, 这里先将归位按钮的状态取保存起来, 在USB设备显示了以后再刷新归位按钮的状态
                //可能是IPC->usb->old ipc
                this.btReCamera.Enabled = false;
                // The same three steps (exit drawing, mode 4, fit size) are repeated in the
                // direct-player branch below.
                wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible = true;
                MultipleScreen.KoExitAnyVideoDraw();
                MultipleScreen.KoSetWorkingMode(4);
                mnRight1ScreenFitSizeScale_Click(null, null);
                this.btReCamera.Enabled = true;
            }
            else
            {
                //是否为教师机
                if (this.btTeacherCamera.Selected)
                {
                    //切换到outsidecamera的时候，删除掉之前存有的图片路径，以免被保存到一个不知道的文件夹里面
                    for (int i = 0; i < this.frame.BackUp_Teacher_CurFilePath.Length; i++)
                    {
                        // Only non-null entries are blanked, and null entries stay null.
                        if (this.frame.BackUp_Teacher_CurFilePath[i] != null)
                        {
                            this.frame.BackUp_Teacher_CurFilePath[i] = "";
                        }
                    }

                    // On the teacher machine a playing hw_Players entry for this window is shown
                    // and the view is set up as for a local camera. The return skips the button
                    // enabling at the end of the method.
                    if (hw_Players[wnds.SelectedWindowIndex] != null)//直连连接！！
                    {
                        if (hw_Players[wnds.SelectedWindowIndex].IsPlaying)
                        {
                            wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible = true;
                            if (wnds.ScreenNumber == 1)
                            {
                                // The chained assignment hides both IPCam mode buttons, and flag
                                // only receives that false. In single-screen mode the zoom slider
                                // is also hidden and the seven camera-control buttons are enabled.
                                bool flag = (DoctheLowerToolbar.IPCam_BtHeightMode.Visible = DoctheLowerToolbar.IPCam_BtSpeedMode.Visible = false);
                                DoctheLowerToolbar.Tezoom.Visible = false;
                                btCorross.Enabled = btqiaozhinsheng.Enabled = btautoqiaozhinsheng.Enabled = btpinjin.Enabled = btpinjinAuto.Enabled = btAutoFocus.Enabled = btLighting.Enabled = true;
                            }
                            MultipleScreen.KoExitAnyVideoDraw();
                            MultipleScreen.KoSetWorkingMode(4);
                            mnRight1ScreenFitSizeScale_Click(null, null);
                            return;
                        }
                    }
                    // A playing bidu_hw_Players entry is shown as it is, with no mode or fit-size
                    // changes.
                    if (bidu_hw_Players[wnds.SelectedWindowIndex] != null)//百度连接
                    {
                        if (bidu_hw_Players[wnds.SelectedWindowIndex].IsPlaying)
                        {
                            wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible = true;
                            return;
                        }
                    }
                    // The teacher branch always returns here, even when nothing is playing, so the
                    // IP camera login below never runs while btTeacherCamera is selected.
                    return;
                }
                else
                {
                    // In monitoring mode only the relay player is used: it is shown if playing,
                    // and the method returns either way.
                    if (mTeacherStatus == TeacherStatus.Moniting)
                    {
                        if (PlayerRelays[wnds.SelectedWindowIndex] != null)
                        {
                            if (PlayerRelays[wnds.SelectedWindowIndex].IsPlaying())
                                wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible = true;
                        }
                        return;
                    }
                    else
                    {
                        // Outside monitoring, an already-playing bidu_hw_Players stream for this
                        // window is reused. If none is playing, control falls through to the IP
                        // camera lookup.
                        if (bidu_hw_Players[wnds.SelectedWindowIndex] != null)//百度连接
                        {
                            if (bidu_hw_Players[wnds.SelectedWindowIndex].IsPlaying)
                            {
                                this.wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible = true;
                                return;
                            }
                        }
                    }
                }
                // GetSelectIPCamIndex takes the 1-based window number, so window 0 asks for 1. A
                // result of -1 means no camera belongs to the window, and the method returns with
                // the page already cleared.
                IPCamApc_selectdIndex = -1;
                IPCamApc_selectdIndex = GetSelectIPCamIndex(wnds.SelectedWindowIndex + 1);//获取相机
                if (IPCamApc_selectdIndex == -1)//没相机
                {
                    return;
                }
                // When this window's direct player is not yet playing, the camera is logged into.
                // First, every playing bidu_hw_Players entry with the same IP is stopped: its
                // decoder context is destroyed and zeroed, IsPlaying is cleared, and its video and
                // name label are hidden.
                if (!hw_Players[wnds.SelectedWindowIndex].IsPlaying)
                {
                    for (int i = 0; i < bidu_hw_Players.Length; i++)//bidu_hw_Players
                    {
                        if (bidu_hw_Players[i] != null)
                        {
                            if (bidu_hw_Players[i].IsPlaying)//百度连接
                            {
                                if (bidu_hw_Players[i].IP.ToString() == mIPCamApc[IPCamApc_selectdIndex].szIp.ToString())//如果有相同的包，先挂断这些百度推流！！
                                {
                                    // A playing entry whose decoder context is already IntPtr.Zero
                                    // is left as it is.
                                    if (bidu_hw_Players[i].m_pH264DecCtxl != IntPtr.Zero)
                                    {
                                        Decode_DestroyCtrl(bidu_hw_Players[i].m_pH264DecCtxl);
                                        bidu_hw_Players[i].m_pH264DecCtxl = IntPtr.Zero;
                                        bidu_hw_Players[i].IsPlaying = false;
                                        wnds.lbDisplayUserNameList[i].Visible = false;
                                        wnds.VideoSourPlayerlist[i].Visible = false;
                                        Delay(1);
                                    }
                                }
                            }
                        }
                    }
                    IntPtr hOpenChannel = System.IntPtr.Zero;
                    int loginServerHandle = 0;
                    // The first login uses sub channel 1. OnLoginIn fills hOpenChannel and
                    // loginServerHandle by ref, and both are then stored on the camera record.
                    mIPCamApc[IPCamApc_selectdIndex].nSubChannel = 1;
                    OnLoginIn(mIPCamApc[IPCamApc_selectdIndex].DeviceType, mIPCamApc[IPCamApc_selectdIndex].szIp, mIPCamApc[IPCamApc_selectdIndex].port.ToString(), mIPCamApc[IPCamApc_selectdIndex].szDeviceName, mIPCamApc[IPCamApc_selectdIndex].szUserName,
                    mIPCamApc[IPCamApc_selectdIndex].szUserPsw, mIPCamApc[IPCamApc_selectdIndex].nSubChannel, wnds.SelectedWindowIndex + 1, ref hOpenChannel, ref loginServerHandle, mIPCamApc[IPCamApc_selectdIndex].Camera_Push_rul, mIPCamApc[IPCamApc_selectdIndex].FWVer, mIPCamApc[IPCamApc_selectdIndex].FWSN, mIPCamApc[IPCamApc_selectdIndex].ExpType, mIPCamApc[IPCamApc_selectdIndex].DirectConnect, mIPCamApc[IPCamApc_selectdIndex].Wan_CameraIP);
                    mIPCamApc[IPCamApc_selectdIndex].hOpenChannel = hOpenChannel;
                    mIPCamApc[IPCamApc_selectdIndex].mServerHandle = loginServerHandle;
                    wnds.lbDisplayUserNameList[wnds.SelectedWindowIndex].Text = mIPCamApc[IPCamApc_selectdIndex].DisplayUserName;      // 名称
                }
                mIPCamApc[IPCamApc_selectdIndex].mVisbleDisplay = true;
                wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible = true;
                if (wnds.ScreenNumber == 1)
                {
                    DoctheLowerToolbar.Tezoom.Visible = true;
                }

                // Runs only in camera mode with one screen, when the stored handle is 0 or the
                // record is on sub channel 1. The login above always leaves sub channel 1, so that
                // case always reconnects. A camera already playing with a nonzero handle on
                // channel 0 skips this block.
                if (mTeacherStatus == TeacherStatus.Cammera && wnds.ScreenNumber == 1)
                {
                    if (mIPCamApc[IPCamApc_selectdIndex].mServerHandle == 0 || mIPCamApc[IPCamApc_selectdIndex].nSubChannel == 1)
                    {
                        if (mIPCamApc[IPCamApc_selectdIndex].mServerHandle != 0)
                        {
                            // The previous logon is released before a new one is made.
                            mOnvifLib.LogoffServer((int)mIPCamApc[IPCamApc_selectdIndex].mServerHandle);
                        }
                        IntPtr hOpenChannel = System.IntPtr.Zero;
                        // Setting nSubChannel to 0 here makes the next condition true whatever
                        // TCPMode is.
                        mIPCamApc[IPCamApc_selectdIndex].nSubChannel = 0;

                        if (TCPMode == 1 || mIPCamApc[IPCamApc_selectdIndex].nSubChannel == 0)//单连接 和多数流 是主码流连接
                        {
                            // Logs on with the current camera password. If that returns 0, it
                            // retries once with the value from Login("CameraOldPassword"), then
                            // waits 300. The resulting mServerHandle is passed by ref to
                            // OnLoginIn, which may replace it.
                            mServerHandle = mOnvifLib.LogonServer(mIPCamApc[IPCamApc_selectdIndex].szIp, uint.Parse(mIPCamApc[IPCamApc_selectdIndex].port.ToString()), mIPCamApc[IPCamApc_selectdIndex].szDeviceName, mIPCamApc[IPCamApc_selectdIndex].szUserName, mIPCamApc[IPCamApc_selectdIndex].szUserPsw, 0, 0);


                            if (mServerHandle == 0)
                            {
                                mServerHandle = mOnvifLib.LogonServer(mIPCamApc[IPCamApc_selectdIndex].szIp, uint.Parse(mIPCamApc[IPCamApc_selectdIndex].port.ToString()), mIPCamApc[IPCamApc_selectdIndex].szDeviceName, mIPCamApc[IPCamApc_selectdIndex].szUserName, Login("CameraOldPassword"), 0, 0);
                            }
                            Delay(300);
                        }

                        //每选择一次，重新连接!!
                        OnLoginIn(mIPCamApc[IPCamApc_selectdIndex].DeviceType, mIPCamApc[IPCamApc_selectdIndex].szIp, mIPCamApc[IPCamApc_selectdIndex].port.ToString(), mIPCamApc[IPCamApc_selectdIndex].szDeviceName, mIPCamApc[IPCamApc_selectdIndex].szUserName,
                        mIPCamApc[IPCamApc_selectdIndex].szUserPsw, mIPCamApc[IPCamApc_selectdIndex].nSubChannel, wnds.SelectedWindowIndex + 1, ref hOpenChannel, ref mServerHandle, mIPCamApc[IPCamApc_selectdIndex].Camera_Push_rul, mIPCamApc[IPCamApc_selectdIndex].FWVer, mIPCamApc[IPCamApc_selectdIndex].FWSN, mIPCamApc[IPCamApc_selectdIndex].ExpType, mIPCamApc[IPCamApc_selectdIndex].DirectConnect, mIPCamApc[IPCamApc_selectdIndex].Wan_CameraIP);
                        mIPCamApc[IPCamApc_selectdIndex].hOpenChannel = hOpenChannel;
                        mIPCamApc[IPCamApc_selectdIndex].mServerHandle = mServerHandle;
                        mIPCamApc[IPCamApc_selectdIndex].mVisbleDisplay = true;
                        // The player is brought to front first, then the window label, then the
                        // name label, so both labels stay above the video. The name text is set
                        // but hidden.
                        wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible = true;
                        wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].BringToFront();
                        wnds.listLabel[wnds.SelectedWindowIndex].BringToFront();

                        wnds.lbDisplayUserNameList[wnds.SelectedWindowIndex].Text = mIPCamApc[IPCamApc_selectdIndex].DisplayUserName;      // 名称
                        wnds.lbDisplayUserNameList[wnds.SelectedWindowIndex].Visible = false;
                        wnds.lbDisplayUserNameList[wnds.SelectedWindowIndex].BringToFront();

                        // These fields keep the handles of the camera now selected, and the next
                        // two lines store its record index and sub channel.
                        Select_hOpenChannel = hOpenChannel;
                        Select_mServerHandle = mServerHandle;

                        IsDOCCanvasMoving2 = true;
                        // The chained assignment shows both IPCam mode buttons, and flag only
                        // receives that true.
                        bool flag = (DoctheLowerToolbar.IPCam_BtHeightMode.Visible = DoctheLowerToolbar.IPCam_BtSpeedMode.Visible = true);
                        DoctheLowerToolbar.ckHeightSnapShot.Text = oLang.oReadLangFromIni("MainForm", "Text_ckHeightSnapShot");
                        DoctheLowerToolbar.IPCam_BtSpeedMode.BackColor = this.BackColor;
                        this.DoctheLowerToolbar.IPCam_BtSpeedMode.ImageDefault = Veltetec.oTool.Rs.GetEmbeddedResourceImage("oTool.Resources.ChangeScreen.BtSpeedMode02.png");
                        this.DoctheLowerToolbar.IPCam_BtSpeedMode.ImageOver = Veltetec.oTool.Rs.GetEmbeddedResourceImage("oTool.Resources.ChangeScreen.BtSpeedMode04.png");
                        this.DoctheLowerToolbar.IPCam_BtSpeedMode.ImageSelect = Veltetec.oTool.Rs.GetEmbeddedResourceImage("oTool.Resources.ChangeScreen.BtSpeedMode03.png");
                        this.DoctheLowerToolbar.IPCam_BtSpeedMode.ImageDisable = Veltetec.oTool.Rs.GetEmbeddedResourceImage("oTool.Resources.ChangeScreen.BtSpeedMode01.png");

                        DoctheLowerToolbar.IPCam_BtHeightMode.BackColor = this.BackColor;
                        DoctheLowerToolbar.IPCam_BtHeightMode.ImageDefault = Veltetec.oTool.Rs.GetEmbeddedResourceImage("oTool.Resources.ChangeScreen.BtHeightMode02.png");
                        DoctheLowerToolbar.IPCam_BtHeightMode.ImageOver = Veltetec.oTool.Rs.GetEmbeddedResourceImage("oTool.Resources.ChangeScreen.BtHeightMode04.png");
                        DoctheLowerToolbar.IPCam_BtHeightMode.ImageSelect = Veltetec.oTool.Rs.GetEmbeddedResourceImage("oTool.Resources.ChangeScreen.BtHeightMode03.png");
                        DoctheLowerToolbar.IPCam_BtHeightMode.ImageDisable = Veltetec.oTool.Rs.GetEmbeddedResourceImage("oTool.Resources.ChangeScreen.BtHeightMode01.png");
                        IPCam_Select_Index = IPCamApc_selectdIndex;
                        IPCam_Select_nSubChannel = mIPCamApc[IPCamApc_selectdIndex].nSubChannel;
                        // The handlers are removed before the button images are changed and added
                        // again below, so each pass leaves one subscription. Removing a handler
                        // that is not attached has no effect.
                        DoctheLowerToolbar.IPCam_BtHeightMode.Click -= new System.EventHandler(this.IPCam_BtHeightMode_Click);
                        DoctheLowerToolbar.IPCam_BtSpeedMode.Click -= new System.EventHandler(this.IPCam_BtSpeedMode_Click);

                        // nSubChannel was set to 0 above, so the else branch runs here. It hides
                        // the snapshot check box and shows image 03 on the height button and image
                        // 02 on the speed button.
                        if (mIPCamApc[IPCamApc_selectdIndex].nSubChannel == 1)
                        {
                            this.DoctheLowerToolbar.IPCam_BtHeightMode.ImageDefault = Veltetec.oTool.Rs.GetEmbeddedResourceImage("oTool.Resources.ChangeScreen.BtHeightMode02.png");
                            this.DoctheLowerToolbar.IPCam_BtSpeedMode.ImageDefault = Veltetec.oTool.Rs.GetEmbeddedResourceImage("oTool.Resources.ChangeScreen.BtSpeedMode03.png");
                        }
                        else
                        {
                            DoctheLowerToolbar.ckHeightSnapShot.Visible = false;
                            this.DoctheLowerToolbar.IPCam_BtHeightMode.ImageDefault = Veltetec.oTool.Rs.GetEmbeddedResourceImage("oTool.Resources.ChangeScreen.BtHeightMode03.png");
                            this.DoctheLowerToolbar.IPCam_BtSpeedMode.ImageDefault = Veltetec.oTool.Rs.GetEmbeddedResourceImage("oTool.Resources.ChangeScreen.BtSpeedMode02.png");
                        }
                        DoctheLowerToolbar.IPCam_BtHeightMode.Click += new System.EventHandler(this.IPCam_BtHeightMode_Click);
                        DoctheLowerToolbar.IPCam_BtSpeedMode.Click += new System.EventHandler(this.IPCam_BtSpeedMode_Click);
                        // Reads every image setting from the camera into the form's fields by ref.
                        // Each block below detaches a control's handler, sets the control, and
                        // reattaches it, so loading values does not run the change handlers.
                        GetVideoParamsAll(mServerHandle, ref this.isAec, ref this.expValue, ref this.wExpTimeMax, ref this.isAwb, ref this.wbR, ref this.wbG, ref this.wbB, ref this.BRIGHTNESS, ref this.MaxBrightness, ref this.HUE, ref this.CONTRAST, ref this.SHARPNESS, ref this.GAMMA,
                                 ref SATURATION, ref AUTOBLC, ref BLCLEVEL, ref ANTIFOG, ref AGCLEVEL, ref this.G3MaxExpTime, ref this.ExpTimeS, ref GAIN, mIPCamApc[IPCamApc_selectdIndex].DirectConnect, mIPCamApc[IPCamApc_selectdIndex].Wan_CameraIP);
                        // Gain
                        this.videoParam.TeUVCGain.TrackValueChaned -= new System.EventHandler(this.videoParam_TeUVCGain_TrackValueChaned);
                        // The range is set before Value so the loaded gain falls inside the new
                        // limits.
                        this.videoParam.TeUVCGain.Min = MinGain;
                        this.videoParam.TeUVCGain.Max = MaxGain;
                        this.videoParam.TeUVCGain.Value = (int)(GAIN);
                        this.videoParam.TeUVCGain.TrackValueChaned += new System.EventHandler(this.videoParam_TeUVCGain_TrackValueChaned);
                        // Backlight Comp
                        this.videoParam.LbBLCLEVEL.Click -= new System.EventHandler(this.videoParam_LbBLCLEVEL_Click);
                        this.videoParam.LbBLCLEVEL.Click += new System.EventHandler(this.videoParam_LbBLCLEVEL_Click);
                        // "00" ~ "FF"
                        this.videoParam.TeBLCLEVEL.TrackValueChaned -= new System.EventHandler(this.videoParam_TeBacklightComp_TrackValueChaned);
                        // The range is set before Value, so a loaded level from 0 to 255 is
                        // accepted.
                        this.videoParam.TeBLCLEVEL.Max = 255;
                        this.videoParam.TeBLCLEVEL.Min = 0;
                        this.videoParam.TeBLCLEVEL.Value = (int)BLCLEVEL;
                        this.videoParam.TeBLCLEVEL.TrackValueChaned += new System.EventHandler(this.videoParam_TeBacklightComp_TrackValueChaned);
                        // Anti-Flicker
                        this.videoParam.CkANTIFOG.CheckedChanged -= new System.EventHandler(this.videoParam_RdANTIFOG0_CheckedChanged);
                        // An ANTIFOG of 0 clears the box, and any nonzero value checks it.
                        if (ANTIFOG == 0)
                        {
                            this.videoParam.CkANTIFOG.Checked = false;
                        }
                        else
                        {
                            this.videoParam.CkANTIFOG.Checked = !false;
                        }
                        this.videoParam.CkANTIFOG.CheckedChanged += new System.EventHandler(this.videoParam_RdANTIFOG0_CheckedChanged);
                        // 彩黑
                        this.videoParam.CK_ColorToBlack.CheckedChanged -= new System.EventHandler(this.CK_ColorToBlack_CheckedChanged);
                        StringBuilder mSb = new StringBuilder();
                        StringBuilder color_or_black = new StringBuilder();
                        mSb.Length = 0;
                        // Builds a camerasetting GET request to Pttp_IP_select with the camera
                        // user and password from Login. GetIPCam_ColorAndBlack, called with 5000,
                        // fills color_or_black.
                        mSb.Append("http://" + Pttp_IP_select + "/cgi-bin/camerasetting_cgi?action=get&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword"));
                        GetIPCam_ColorAndBlack(mSb, 5000, ref color_or_black);
                        // Only a reply equal to "color" in any letter case clears the
                        // black-and-white box. Any other reply, including an empty one, checks it.
                        if ((color_or_black.ToString()).ToLower() == "color")
                            this.videoParam.CK_ColorToBlack.Checked = false;
                        else
                            this.videoParam.CK_ColorToBlack.Checked = true;
                        this.videoParam.CK_ColorToBlack.CheckedChanged += new System.EventHandler(this.CK_ColorToBlack_CheckedChanged);
                        // Auto Exposure
                        this.videoParam.CkExposure.CheckedChanged -= new System.EventHandler(this.videoParam_CkExposure_CheckedChanged);
                        // An isAec of 0 checks the auto-exposure box, which disables the exposure
                        // and gain sliders and enables brightness. Any nonzero value does the
                        // reverse.
                        if (isAec == 0)
                        {
                            this.videoParam.CkExposure.Checked = true;
                            this.videoParam.TeExposure.Enabled = false;
                            this.videoParam.TeUVCGain.Enabled = false;
                            this.videoParam.TeBrightness.Enabled = true;
                        }
                        else
                        {
                            this.videoParam.CkExposure.Checked = false;
                            this.videoParam.TeExposure.Enabled = true;
                            this.videoParam.TeUVCGain.Enabled = true;
                            this.videoParam.TeBrightness.Enabled = false;
                        }
                        this.videoParam.CkExposure.CheckedChanged += new System.EventHandler(this.videoParam_CkExposure_CheckedChanged);
                        // Exposure value
                        this.videoParam.TeExposure.TrackValueChaned -= new System.EventHandler(this.videoParam_TeExposure_TrackValueChaned);
                        this.videoParam.TeExposure.Value = (int)(this.expValue);
                        this.videoParam.TeExposure.TrackValueChaned += new System.EventHandler(this.videoParam_TeExposure_TrackValueChaned);
                        // Auto White-Balance
                        this.videoParam.CkWb.CheckedChanged -= new System.EventHandler(this.videoParam_CkWb_CheckedChanged);
                        // An isAwb of 0 checks auto white balance and disables the R, G and B
                        // sliders, and a nonzero value enables them.
                        if (isAwb == 0)
                        {
                            this.videoParam.CkWb.Checked = true;
                            this.videoParam.TeWBR.Enabled = this.videoParam.TeWBG.Enabled = this.videoParam.TeWBB.Enabled = false;
                        }
                        else
                        {
                            this.videoParam.CkWb.Checked = false;
                            this.videoParam.TeWBR.Enabled = this.videoParam.TeWBG.Enabled = this.videoParam.TeWBB.Enabled = true;
                        }
                        this.videoParam.CkWb.CheckedChanged += new System.EventHandler(this.videoParam_CkWb_CheckedChanged);
                        //R
                        this.videoParam.TeWBR.TrackValueChaned -= new System.EventHandler(this.videoParam_TeWBR_IPCam_TrackValueChaned);
                        // mAWBUshortToInt converts each raw white-balance value for the slider.
                        // The same call is used for R, G and B.
                        int mwbr = mAWBUshortToInt(wbR);
                        this.videoParam.TeWBR.Value = mwbr;
                        this.videoParam.TeWBR.TrackValueChaned += new System.EventHandler(this.videoParam_TeWBR_IPCam_TrackValueChaned);
                        this.videoParam.TeWBR.Refresh();
                        // The G slider and its label are hidden, but the G value is still loaded
                        // below.
                        this.videoParam.TeWBG.Visible = this.videoParam.LbG.Visible = false;//关闭不用的滑说条
                        //G
                        this.videoParam.TeWBG.TrackValueChaned -= new System.EventHandler(this.videoParam_TeWBG_IPCam_TrackValueChaned);
                        int mwbg = mAWBUshortToInt(wbG);
                        this.videoParam.TeWBG.Value = mwbg;
                        this.videoParam.TeWBG.TrackValueChaned += new System.EventHandler(this.videoParam_TeWBG_IPCam_TrackValueChaned);
                        //B
                        this.videoParam.TeWBB.TrackValueChaned -= new System.EventHandler(this.videoParam_TeWBB_IPCam_TrackValueChaned);
                        int mwbb = mAWBUshortToInt(wbB);
                        this.videoParam.TeWBB.Value = mwbb;
                        this.videoParam.TeWBB.TrackValueChaned += new System.EventHandler(this.videoParam_TeWBB_IPCam_TrackValueChaned);
                        // Bright
                        this.videoParam.TeBrightness.TrackValueChaned -= new System.EventHandler(this.videoParam_TeBrightness_TrackValueChaned);
                        // Max is set before Value. The value comes from
                        // Glabal.GetBrightnessKeyForWifi, which uses this window's direct player,
                        // BRIGHTNESS and MaxBrightness.
                        this.videoParam.TeBrightness.Max = (int)MaxBrightness;
                        this.videoParam.TeBrightness.Value = Glabal.GetBrightnessKeyForWifi(hw_Players[wnds.SelectedWindowIndex], BRIGHTNESS, MaxBrightness);
                        this.videoParam.TeBrightness.TrackValueChaned += new System.EventHandler(this.videoParam_TeBrightness_TrackValueChaned);
                        // Contrast
                        this.videoParam.TeContrast.TrackValueChaned -= new System.EventHandler(this.videoParam_TeContrast_TrackValueChaned);
                        this.videoParam.TeContrast.Value = (int)CONTRAST;
                        this.videoParam.TeContrast.TrackValueChaned += new System.EventHandler(this.videoParam_TeContrast_TrackValueChaned);
                        // Saturation
                        this.videoParam.TeSaturation.TrackValueChaned -= new System.EventHandler(this.videoParam_TeSaturation_TrackValueChaned);
                        this.videoParam.TeSaturation.Value = (int)SATURATION;
                        this.videoParam.TeSaturation.TrackValueChaned += new System.EventHandler(this.videoParam_TeSaturation_TrackValueChaned);
                        // Sharpness
                        this.videoParam.TeSHARPNESS.TrackValueChaned -= new System.EventHandler(this.videoParam_TeSHARPNESS_TrackValueChaned);
                        this.videoParam.TeSHARPNESS.Value = (int)SHARPNESS;
                        this.videoParam.TeSHARPNESS.TrackValueChaned += new System.EventHandler(this.videoParam_TeSHARPNESS_TrackValueChaned);
                        // Gamma
                        this.videoParam.TeGamma.TrackValueChaned -= new System.EventHandler(this.videoParam_TeGamma_TrackValueChaned);
                        this.videoParam.TeGamma.Value = (int)GAMMA;
                        this.videoParam.TeGamma.TrackValueChaned += new System.EventHandler(this.videoParam_TeGamma_TrackValueChaned);
                        // Backlight Comp
                        this.videoParam.TeBacklightComp.TrackValueChaned -= new System.EventHandler(this.videoParam_TeBacklightComp_TrackValueChaned);
                        // TeBacklightComp shows the same BLCLEVEL as TeBLCLEVEL and uses the same
                        // change handler.
                        this.videoParam.TeBacklightComp.Value = (int)BLCLEVEL;
                        this.videoParam.TeBacklightComp.TrackValueChaned += new System.EventHandler(this.videoParam_TeBacklightComp_TrackValueChaned);
                    }
                }
            }
            // Reached by the local camera path and both IP camera paths. The seven camera-control
            // buttons are enabled only when one screen is shown, and disabled otherwise.
            btCorross.Enabled = btqiaozhinsheng.Enabled = btautoqiaozhinsheng.Enabled = btpinjin.Enabled = btpinjinAuto.Enabled = btAutoFocus.Enabled = btLighting.Enabled = wnds.ScreenNumber == 1;
        }

        /// <summary>
        /// 定时拍照按钮 悬浮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btContinueSnap_MouseEnter(object sender, EventArgs e)
        {
            // On hover, ImageOver is loaded from the path SetIcoPath(0) returns. The double
            // assignment only copies SYType into StorePath.
            string StorePath;
            string SYType = this.SetIcoPath(0);
            StorePath = StorePath = SYType;
            btContinueSnap.ImageOver = Veltetec.oTool.Rs.GetEmbeddedResourceImage(StorePath + "定时拍照.png");
        }
        /// <summary>
        /// 定时拍照按钮 离开事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btContinueSnap_MouseLeave(object sender, EventArgs e)
        {
            // On leave, ImageOver is set again, this time from the path SetIcoPath(3) returns, so
            // the hover image changes for the next hover.
            string StorePath = this.SetIcoPath(3);
            btContinueSnap.ImageOver = Veltetec.oTool.Rs.GetEmbeddedResourceImage(StorePath + "定时拍照.png");
        }
        /// <summary>
        /// 拍照 悬浮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btSnapshot_MouseEnter(object sender, EventArgs e)
        {
            // Same pattern as the timed-snapshot button: SetIcoPath(0) on enter, and the double
            // assignment only copies SYType.
            string StorePath;
            string SYType = this.SetIcoPath(0);
            StorePath = StorePath = SYType;
            btSnapshot.ImageOver = Veltetec.oTool.Rs.GetEmbeddedResourceImage(StorePath + "拍照.png");
        }
        /// <summary>
        /// 拍照 离开事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btSnapshot_MouseLeave(object sender, EventArgs e)
        {
            // Leave uses SetIcoPath(3) and replaces ImageOver, not the default image.
            string StorePath = this.SetIcoPath(3);
            btSnapshot.ImageOver = Veltetec.oTool.Rs.GetEmbeddedResourceImage(StorePath + "拍照.png");
        }
        /// <summary>
        /// 课件打开 悬浮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btOpenFile_MouseEnter(object sender, EventArgs e)
        {
            // Same enter pattern for the open-file button: the image file name is appended to the
            // path SetIcoPath(0) returns.
            string StorePath;
            string SYType = this.SetIcoPath(0);
            StorePath = StorePath = SYType;
            btOpenFile.ImageOver = Veltetec.oTool.Rs.GetEmbeddedResourceImage(StorePath + "打开文件.png");
        }
        /// <summary>
        /// 课件打开 离开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btOpenFile_MouseLeave(object sender, EventArgs e)
        {
            // Leave uses SetIcoPath(3) with the same file name, again replacing ImageOver.
            string StorePath = this.SetIcoPath(3);
            btOpenFile.ImageOver = Veltetec.oTool.Rs.GetEmbeddedResourceImage(StorePath + "打开文件.png");
        }
        #endregion  
    }
}
