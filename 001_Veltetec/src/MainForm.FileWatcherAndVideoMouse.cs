/*
 * Handles MainForm events for toolbar buttons, two side panels, a file watcher, dragging on the
 * video player and the IP camera sub-channel. Some buttons pass an executable name to a shared
 * launcher, and others open the auto-focus or lighting panel. The watcher's create, delete and
 * rename handlers share oThreadnRightrefresh and IsRetTime: the first event starts
 * Tread_nRightrefresh, and later events only set IsRetTime so that thread keeps waiting before one
 * document-list refresh. The mouse handlers share mouseOff, leftFlag, ddd_left and ddd_top, which
 * are filled in down, move, up order.
 */
using Veltetec.Motor.Enums;
using Veltetec.oComponent;
using Veltetec.oTool;
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// btqeiqi can be enabled only in single-screen mode, and then only while btVideoSetting is
        /// disabled. With any other screen count it stays disabled.
        /// </summary>
        private void btVideoSetting_EnabledChanged(object sender, System.EventArgs e)
        {
            if (wnds.ScreenNumber == 1)
                btqeiqi.Enabled = !btVideoSetting.Enabled;
            else
                btqeiqi.Enabled = false;
        }
        /// <summary>
        /// Each launcher button below does nothing while Is_proc_Exited_ing is set.
        /// </summary>
        public void btqiaozhinsheng_Click(object sender, System.EventArgs e)
        {
            if (!Is_proc_Exited_ing)
            {
                btqiaozhesheng_Click_void();
            }
        }
        public void btautoqiaozhinsheng_Click(object sender, System.EventArgs e)
        {
            if (!Is_proc_Exited_ing)
            {
                // The executable name decides what btautoqiaozhesheng_Click_void_new starts;
                // btpinjie_Click passes "oEdof_stitch.exe" instead.
                btautoqiaozhesheng_Click_void_new("oEdof.exe");
            }
        }
        public void btpinjie_Click(object sender, System.EventArgs e)
        {
            if (!Is_proc_Exited_ing)
            {
                btautoqiaozhesheng_Click_void_new("oEdof_stitch.exe");
            }
        }
        /// <summary>
        /// Chooses the executable from the two toggle buttons. btpinjin is tested last, so when
        /// both are selected "oEdof_stitch.exe" wins. When neither is selected the default
        /// "oEdof.exe" is used.
        /// </summary>
        public void pingjieAndgaoneihang_Click(object sender, System.EventArgs e)
        {
            string startName = "oEdof.exe";
            if (btautoqiaozhinsheng.Selected)
            {
                startName = "oEdof.exe";
            }
            if (btpinjin.Selected)
            {
                startName = "oEdof_stitch.exe";
            }
            if (!Is_proc_Exited_ing)
            {
                btautoqiaozhesheng_Click_void_new(startName);
            }
        }
        public void btpinjin_Click(object sender, System.EventArgs e)
        {
            if (!Is_proc_Exited_ing)
            {
                btpinze_Click_void();
            }
        }
        /// <summary>
        /// The motor-position and lighting panels are closed first, so only one side panel is open
        /// at a time.
        /// </summary>
        private void btAutoFocus_Click(object sender, System.EventArgs e)
        {
            if (this.SetMotorPosForm != null)
            {
                if (this.SetMotorPosForm.Visible)
                {
                    this.SetMotorPosForm.Close();
                }
            }
            if (this.LightingForm != null)
            {
                if (this.LightingForm.Visible)
                {
                    this.LightingForm.Close();
                }
            }
            // A new panel is built only when none is showing. Clicking again while it is visible
            // leaves the open panel as it is.
            if (this.AutoFocusForm == null || this.AutoFocusForm.IsDisposed || !this.AutoFocusForm.Visible)
            {
                // These controls stay disabled while the panel is open. AutoFocusForm_FormClosed
                // restores them.
                this.videoParam.Enabled = false;//视频调整按钮禁用
                btautoqiaozhinsheng.Enabled = false;
                btpinjinAuto.Enabled = false;

                DocfulldrawTool2BtDrag_Click(btDrag, null);//选择钮选中
                btAutoFocus.Selected = true;      //聚焦按钮选中

                // Without a selected camera object, the panel is bound to the IP of the player in
                // the selected window.
                if (this.selectedCam == null)
                {
                    this.AutoFocusForm = new AutoFocusForm(this, hw_Players[wnds.SelectedWindowIndex].IP);
                }
                else
                {
                    this.AutoFocusForm = new AutoFocusForm(this, this.selectedCam);
                }

                // The close handler must be attached before Show, so the buttons are restored
                // however the panel closes.
                this.AutoFocusForm.FormClosed += new FormClosedEventHandler(AutoFocusForm_FormClosed);
                Point p = panelEx2.PointToScreen(Point.Empty);
                // Places the panel to the left of panelEx2, past the splitter, and 2 pixels lower.
                // For example, with panelEx2 at screen X 1000, a panel 300 wide and a 4-pixel
                // splitter, the panel's X is 696.
                this.AutoFocusForm.Location = new Point(p.X - this.AutoFocusForm.Width - this.spEx3.SplitterWidth, p.Y + 2);
                this.AutoFocusForm.Show();
            }
        }

        private void AutoFocusForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Re-enables the controls only if the selected window's player is still visible. The
            // auto buttons also stay off while is_recordVideoing_ is set.
            bool lastSelectVisble = wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible;
            videoParam.Enabled = lastSelectVisble;
            // The before_ fields keep the visibility-based state apart from the recording
            // condition.
            before_btautoqiaozhinsheng = lastSelectVisble;
            btautoqiaozhinsheng.Enabled = lastSelectVisble && !(is_recordVideoing_);
            before_btpinjinAuto = lastSelectVisble;
            btpinjinAuto.Enabled = lastSelectVisble && !(is_recordVideoing_);
            btAutoFocus.Selected = false;//聚焦按钮关闭
        }

        /// <summary>
        /// Opens the lighting panel the same way as the auto-focus panel. It closes the other two
        /// panels first, but it disables no video buttons.
        /// </summary>
        private void btLighting_Click(object sender, System.EventArgs e)
        {
            if (this.SetMotorPosForm != null)
            {
                if (this.SetMotorPosForm.Visible)
                {
                    this.SetMotorPosForm.Close();
                }
            }
            if (this.AutoFocusForm != null)
            {
                if (this.AutoFocusForm.Visible)
                {
                    this.AutoFocusForm.Close();
                }
            }
            if (this.LightingForm == null || this.LightingForm.IsDisposed || !this.LightingForm.Visible)
            {
                DocfulldrawTool2BtDrag_Click(btDrag, null);//选择钮选中

                btLighting.Selected = true;      //灯光按钮选中

                // Unlike the auto-focus panel, this one always receives selectedCam, even when it
                // is null.
                this.LightingForm = new LightingForm(this, selectedCam);
                this.LightingForm.FormClosed += new FormClosedEventHandler(LightControlForm_FormClosed);
                Point p = panelEx2.PointToScreen(Point.Empty);
                this.LightingForm.Location = new Point(p.X - this.LightingForm.Width - this.spEx3.SplitterWidth, p.Y + 2);
                this.LightingForm.Show();
            }
        }

        private void LightControlForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            btLighting.Selected = false;//灯光按钮关闭
        }

        public void btqeiqi_Click(object sender, System.EventArgs e)
        {
            BtClip_Click_void();
        }
        /// <summary>
        /// Every iteration reassigns the same watcher's Path, so after the loop it watches the last
        /// entry of ss. An empty list leaves the watcher as it was and does not enable it.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public void Run_FileCheck(ArrayList ss)
        {
            foreach (string item in ss)
            {
                watcher.Path = (item.ToString());

                watcher.NotifyFilter = (NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.LastAccess);

                watcher.Filter = "*.*";
                // Each handler is removed before it is added, so repeated calls do not stack
                // duplicate subscriptions that would fire twice per event.
                watcher.Created -= new FileSystemEventHandler(OnCreated);
                watcher.Created += new FileSystemEventHandler(OnCreated);

                watcher.Deleted -= new FileSystemEventHandler(OnDeleted);
                watcher.Deleted += new FileSystemEventHandler(OnDeleted);

                watcher.Renamed -= new RenamedEventHandler(OnRenamed);
                watcher.Renamed += new RenamedEventHandler(OnRenamed);

                watcher.EnableRaisingEvents = true;
            }
        }
        /// <summary>
        /// Runs on a background thread and waits until the file events stop. Each pass clears
        /// IsRetTime and waits; if a handler set IsRetTime again in the meantime, the loop repeats.
        /// Only after a quiet pass and a further DelaySeconds(1) is the list refreshed once.
        /// </summary>
        public void Tread_nRightrefresh()
        {
            do
            {
                IsRetTime = false;
                Delay(1);
            }
            while (IsRetTime);
            DelaySeconds(1);
            this.mnRightrefresh_Click(null, null);
            // The handlers turned the watcher off when they scheduled this thread, so it is turned
            // back on here after the refresh.
            watcher.EnableRaisingEvents = true;

            // Clearing the reference lets the next file event start a new refresh thread instead
            // of only extending this one.
            oThreadnRightrefresh = null;
        }
        /// <summary>
        /// Reacts to a rename only when the old name matches an item text in lvDoc. Renames of
        /// files not shown in the list are ignored.
        /// </summary>
        public void OnRenamed(object source, RenamedEventArgs e)
        {
            try
            {

                // Changes to a1.jpg and a2.png never trigger a refresh, and they return before the
                // watcher is switched off.
                if (e.Name.ToString() == "a1.jpg")
                {
                    return;
                }
                if (e.Name.ToString() == "a2.png")
                {
                    return;
                }

                // The watcher is switched off while the list is scanned. Every path out of this
                // method switches it back on.
                watcher.EnableRaisingEvents = false;
                lock (lvDoc)
                {
                    for (int i = 0; i < lvDoc.Items.Count; i++)
                    {
                        if ((lvDoc.Items[i] as ListViewItem) != null)
                        {
                            string items = ((lvDoc.Items[i] as ListViewItem).Text.ToString());//这个是文件类的Name属性

                            if (e.OldName.ToString() == items.ToString())
                            {
                                try
                                {
                                    // A refresh thread is already waiting, so setting IsRetTime
                                    // makes its loop run another pass and take in this rename as
                                    // well.
                                    if (oThreadnRightrefresh != null)
                                    {
                                        watcher.EnableRaisingEvents = true;
                                        IsRetTime = true;
                                        return;
                                    }

                                    IsRetTime = false;
                                    oThreadnRightrefresh = new Thread(Tread_nRightrefresh);
                                    oThreadnRightrefresh.IsBackground = true;
                                    oThreadnRightrefresh.Start();
                                }
                                catch (Exception)
                                {
                                    watcher.EnableRaisingEvents = true;
                                }
                            }
                        }
                    }
                    watcher.EnableRaisingEvents = true;
                }
            }
            catch (Exception)
            {
                watcher.EnableRaisingEvents = true;
            }
        }
        /// <summary>
        /// Follows the same scheduling as the other handlers but does not look at lvDoc. Any name
        /// apart from the two skipped images schedules a refresh.
        /// </summary>
        public void OnChanged(object source, FileSystemEventArgs e)
        {
            try
            {
                if (e.Name.ToString() == "a1.jpg")
                {
                    return;
                }
                if (e.Name.ToString() == "a2.png")
                {
                    return;
                }

                watcher.EnableRaisingEvents = false;

                if (oThreadnRightrefresh != null)
                {
                    watcher.EnableRaisingEvents = true;
                    IsRetTime = true;
                    return;
                }

                IsRetTime = false;

                oThreadnRightrefresh = new Thread(Tread_nRightrefresh);
                oThreadnRightrefresh.IsBackground = true;
                oThreadnRightrefresh.Start();
            }
            catch (Exception)
            {
                watcher.EnableRaisingEvents = true;
            }
        }
        /// <summary>
        /// Schedules a refresh only for a new file whose name is not already in lvDoc. It does
        /// nothing while Is_stop_OnCreated_void is set.
        /// </summary>
        public void OnCreated(object source, FileSystemEventArgs e)
        {
            try
            {
                if (e.Name.ToString() == "a1.jpg")
                {
                    return;
                }
                if (e.Name.ToString() == "a2.png")
                {
                    return;
                }
                if (Is_stop_OnCreated_void)
                    return;

                watcher.EnableRaisingEvents = false;
                lock (lvDoc)
                {
                    // 创建文档, word转pdf需要3.5 s左右,需要提前等待
                    DelaySeconds(2);

                    // Compares the created name with each item's Text. A match means the list
                    // already shows the file, and no refresh is needed.
                    bool bHave = false;
                    for (int i = 0; i < lvDoc.Items.Count; i++)
                    {
                        if ((lvDoc.Items[i] as ListViewItem) != null)
                        {
                            string items = ((lvDoc.Items[i] as ListViewItem).Text.ToString());//这个是文件类的Name属性

                            if (e.Name.ToString() == items.ToString())
                            {
                                bHave = true;
                                break;
                            }
                        }
                    }

                    if (!bHave)
                    {
                        try
                        {
                            // While a recording is in progress the created file is skipped, and it
                            // is not queued for a later refresh.
                            if (is_recordVideoing_)
                            {
                                // 录像过程中禁止文件列表响应更新
                                watcher.EnableRaisingEvents = true;
                                return;
                            }
                            if (is_recording_)
                            {
                                watcher.EnableRaisingEvents = true;
                                return;
                            }
                            
                            // File.Exists returns false for directories and for files removed
                            // during the wait. Newly created folders and short-lived files
                            // therefore do not trigger a refresh.
                            if (!File.Exists(e.FullPath.ToString()))
                            {
                                watcher.EnableRaisingEvents = true;
                                return;
                            }
                            if (oThreadnRightrefresh != null)
                            {
                                watcher.EnableRaisingEvents = true;
                                IsRetTime = true;
                                return;
                            }

                            IsRetTime = false;

                            oThreadnRightrefresh = new Thread(Tread_nRightrefresh);
                            oThreadnRightrefresh.IsBackground = true;
                            oThreadnRightrefresh.Start();
                        }
                        catch (Exception)
                        {
                            watcher.EnableRaisingEvents = true;
                        }
                    }
                    else
                    {
                        watcher.EnableRaisingEvents = true;
                    }
                }
            }
            catch (Exception)
            {
                watcher.EnableRaisingEvents = true;
            }
        }
        /// <summary>
        /// Schedules a refresh for any deletion apart from the two skipped images. The finally
        /// block turns the watcher back on on every path, including the early returns for those
        /// images.
        /// </summary>
        public void OnDeleted(object source, FileSystemEventArgs e)
        {
            try
            {
                if (e.Name.ToString() == "a1.jpg")
                {
                    return;
                }
                if (e.Name.ToString() == "a2.png")
                {
                    return;
                }
                watcher.EnableRaisingEvents = false;
                lock (lvDoc)
                {

                    if (oThreadnRightrefresh != null)
                    {
                        watcher.EnableRaisingEvents = true;
                        IsRetTime = true;
                        return;
                    }

                    IsRetTime = false;

                    oThreadnRightrefresh = new Thread(Tread_nRightrefresh);
                    oThreadnRightrefresh.IsBackground = true;
                    oThreadnRightrefresh.Start();
                }
            }
            catch (Exception ex)
            {
                writeLog("EventDoc OnDeleted");
                writeLog(ex.ToString());
            }
            finally
            {
                watcher.EnableRaisingEvents = true;
            }
        }
        #region 摄像头显示框显示事件
        /// <summary>
        /// Remembers where the left button was pressed inside the player. This only happens in
        /// single-screen mode with the selected player visible, and never while IsDrawWbRecMouse is
        /// set.
        /// </summary>
        private void wnds_VideoSourPlayerlist_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                if (wnds.ScreenNumber == 1 &&
                wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == true)
                {
                    if (IsDrawWbRecMouse) return;//自动裁切过程中禁用其他鼠标操作

                    if (e.Button == MouseButtons.Left)
                    {
                        mouseOff.X = e.X;
                        mouseOff.Y = e.Y;
                        leftFlag = true;
                    }
                }
            }
            catch (Exception execp1)
            {
                writeLog("Error2099-2");
                writeLog(execp1.ToString());
            }
        }

        /// <summary>
        /// During a left drag, works out the player's new top-left corner in its parent's
        /// coordinates but does not move it yet. For example, with Left 10, a press at X 50 and the
        /// mouse now at X 80, ddd_left becomes 40.
        /// </summary>
        private void wnds_VideoSourPlayerlist_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (wnds.ScreenNumber == 1 &&
                wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == true)
                {
                    // If sender is not a VideoSourcePlayer, controls is null and the next access
                    // throws; the catch block logs that exception.
                    var controls = sender as AForge.Controls.VideoSourcePlayer;
                    if (leftFlag == true)
                    {
                        if (e.Button == MouseButtons.Left)
                        {
                            ddd_left = controls.Left + e.X - mouseOff.X;
                            ddd_top = controls.Top + e.Y - mouseOff.Y;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                writeLog("Error2099-3");
                writeLog(ex.ToString());
            }
        }

        /// <summary>
        /// A release at the exact press point counts as a click for auto-focus. Any other release
        /// finishes a drag by moving the player to the stored corner, held within the panel.
        /// </summary>
        private void wnds_VideoSourPlayerlist_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (wnds.ScreenNumber == 1 &&
                wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == true)
                {
                    var controls = sender as AForge.Controls.VideoSourcePlayer;
                    if (leftFlag) //左键被按下并未松开
                    {
                        leftFlag = false;
                        // An unchanged point means no drag took place, so ddd_left and ddd_top are
                        // not used.
                        if (mouseOff.X == e.X && mouseOff.Y == e.Y)
                        {
                            if (this.AutoFocusForm != null && this.AutoFocusForm.Visible)
                            {
                                var p = this.mouseOff;
                                if (p.X >= 0 && p.Y >= 0) //有可能画在面板外了
                                {
                                    // The focus window is given the click point together with the
                                    // player's size, so the panel can relate the point to the
                                    // video frame.
                                    this.AutoFocusForm.SetAFWindow(p, wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Size);
                                    if (this.AutoFocusForm.CurrentMode != AFMode.Manual)
                                    {
                                        this.FocusMarker.ShowAt(controls);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // r is the area the player is kept in, and r0 is the player's own
                            // size. p1, p2 and p3 are its top-left, top-right and bottom-right
                            // corners at the new position.
                            Rectangle r = tabVideoPage.Panel2.ClientRectangle;
                            Rectangle r0 = controls.ClientRectangle;


                            Point p1 = new Point(ddd_left, ddd_top);
                            Point p2 = new Point(ddd_left + r0.Width, ddd_top);
                            Point p3 = new Point(ddd_left + r0.Width, ddd_top + r0.Height);
                            int maxdd = MAX_PULL_ADDR_NUM;
                            // Each check keeps at least MAX_PULL_ADDR_NUM pixels of the player
                            // inside r. For example, with a limit of 50 and a panel 800 wide, a
                            // left of 780 becomes 750. A right edge at 20 sets the left to 50
                            // minus the player width.
                            if (p1.X >= (r.Width - maxdd))
                            {
                                ddd_left = (r.Width - maxdd);
                            }
                            if (p2.X <= (maxdd))
                            {
                                ddd_left = -(r0.Width - maxdd);
                            }
                            if (p3.Y <= (maxdd))
                            {
                                ddd_top = -(r0.Height - maxdd);
                            }
                            // p2.Y equals the top edge, so this stops the player's top from moving
                            // lower than the limit above the panel's bottom.
                            if (p2.Y >= (r.Height - maxdd))
                            {
                                ddd_top = (r.Height - maxdd);
                            }

                            controls.Location = new Point(ddd_left, ddd_top);
                            spEx3.Panel1.Refresh();
                            // The move is applied, the panel is repainted, and the single-screen
                            // layout is recalculated for the new position.
                            IPCam_MultipleScreen_OneScreen_Size();
                        }
                    }
                }
                else
                {
                    // A release outside single-screen mode, or while the selected player is
                    // hidden, sets the playing state to disabled.
                    wnd_setEnabledPlaying(false);
                }
            }
            catch (Exception execp1)
            {
                writeLog("Error2099-4");
                writeLog(execp1.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Switches the selected camera to sub-channel 0 and logs in again. It is refused while a
        /// video is being recorded, and does nothing when channel 0 is already selected.
        /// </summary>
        private void IPCam_BtHeightMode_Click(object sender, EventArgs e)
        {
            if (is_recordVideoing_)
            {
                MsgFromIni2(71);
                return;
            }
            if (IPCam_Select_nSubChannel == 0)
                return;
            IPCam_Select_nSubChannel = 0;
            DoctheLowerToolbar.ckHeightSnapShot.Visible = false;

            string ns_ChangeScreenPath = "oTool.Resources.ChangeScreen.";
            // The image pair marks the active mode: BtHeightMode03 together with BtSpeedMode02
            // here, and the opposite pair in IPCam_BtSpeedMode_Click.
            DoctheLowerToolbar.IPCam_BtHeightMode.ImageDefault
                = Rs.GetEmbeddedResourceImage(ns_ChangeScreenPath + "BtHeightMode03.png");
            DoctheLowerToolbar.IPCam_BtHeightMode.Refresh();

            ns_ChangeScreenPath = "oTool.Resources.ChangeScreen.";
            DoctheLowerToolbar.IPCam_BtSpeedMode.ImageDefault
                = Rs.GetEmbeddedResourceImage(ns_ChangeScreenPath + "BtSpeedMode02.png");
            DoctheLowerToolbar.IPCam_BtSpeedMode.Refresh();

            IntPtr hOpenChannel = IntPtr.Zero;
            int mServerHandle = 0;

            hOpenChannel = IntPtr.Zero;
            mServerHandle = 0;

            // The teacher camera is always mTeacherIPCam[0]. Otherwise the camera is the entry at
            // IPCamApc_selectdIndex.
            if (btTeacherCamera.Selected)
            {
                // Keeps the server handle from before the login, because it is written back once
                // the login has finished.
                int store_mServerHandle = mTeacherIPCam[0].mServerHandle;

                mTeacherIPCam[0].nSubChannel = IPCam_Select_nSubChannel;

                // The window number passed is one-based, so it is SelectedWindowIndex plus 1. The
                // new channel handle and server handle come back through the ref parameters.
                OnLoginIn(mTeacherIPCam[0].DeviceType, mTeacherIPCam[0].szIp, mTeacherIPCam[0].port.ToString(), mTeacherIPCam[0].szDeviceName, mTeacherIPCam[0].szUserName, mTeacherIPCam[0].szUserPsw, mTeacherIPCam[0].nSubChannel, wnds.SelectedWindowIndex + 1,
                 ref hOpenChannel, ref mServerHandle, mTeacherIPCam[0].Camera_Pull_rul,
                 mTeacherIPCam[0].FWVer, mTeacherIPCam[0].FWSN, mTeacherIPCam[0].ExpType, mTeacherIPCam[0].DirectConnect, mTeacherIPCam[0].Wan_CameraIP);

                mTeacherIPCam[0].hOpenChannel = hOpenChannel;
                mTeacherIPCam[0].mServerHandle = mServerHandle;

                mTeacherIPCam[0].mVisbleDisplay = true;

                wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible = true;

                //窗口文字跟随窗口
                wnds.listLabel[wnds.SelectedWindowIndex].BringToFront();

                wnds.lbDisplayUserNameList[wnds.SelectedWindowIndex].Text = mTeacherIPCam[0].DisplayUserName;
                // The user-name label gets the camera's display name but stays hidden. It is only
                // brought to the front so it sits above the player.
                wnds.lbDisplayUserNameList[wnds.SelectedWindowIndex].Visible = false;
                wnds.lbDisplayUserNameList[wnds.SelectedWindowIndex].BringToFront();


                // Writes back the earlier server handle. The camera record and
                // Select_mServerHandle keep that handle, while the channel handle is the one from
                // the new login.
                mTeacherIPCam[0].mServerHandle = mServerHandle = store_mServerHandle;

                Select_hOpenChannel = hOpenChannel;
                Select_mServerHandle = mServerHandle;
            }
            else
            {
                // Follows the same steps as the teacher branch, using the camera record at
                // IPCamApc_selectdIndex.
                int store_mServerHandle =
                mIPCamApc[IPCamApc_selectdIndex].mServerHandle;

                mIPCamApc[IPCamApc_selectdIndex].nSubChannel = IPCam_Select_nSubChannel;

                OnLoginIn(mIPCamApc[IPCamApc_selectdIndex].DeviceType,
                    mIPCamApc[IPCamApc_selectdIndex].szIp,
                    mIPCamApc[IPCamApc_selectdIndex].port.ToString(),
                    mIPCamApc[IPCamApc_selectdIndex].szDeviceName,
                    mIPCamApc[IPCamApc_selectdIndex].szUserName,
                    mIPCamApc[IPCamApc_selectdIndex].szUserPsw,
                    mIPCamApc[IPCamApc_selectdIndex].nSubChannel,
                    wnds.SelectedWindowIndex + 1,
                 ref hOpenChannel, ref mServerHandle,
                 mIPCamApc[IPCamApc_selectdIndex].Camera_Pull_rul,
                 mIPCamApc[IPCamApc_selectdIndex].FWVer,
                 mIPCamApc[IPCamApc_selectdIndex].FWSN,
                 mIPCamApc[IPCamApc_selectdIndex].ExpType,
                 mIPCamApc[IPCamApc_selectdIndex].DirectConnect,
                 mIPCamApc[IPCamApc_selectdIndex].Wan_CameraIP);

                mIPCamApc[IPCamApc_selectdIndex].hOpenChannel = hOpenChannel;
                mIPCamApc[IPCamApc_selectdIndex].mServerHandle = mServerHandle;

                mIPCamApc[IPCamApc_selectdIndex].mVisbleDisplay = true;

                wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible = true;

                //窗口文字跟随窗口
                wnds.listLabel[wnds.SelectedWindowIndex].BringToFront();

                wnds.lbDisplayUserNameList[wnds.SelectedWindowIndex].Text = mIPCamApc[IPCamApc_selectdIndex].DisplayUserName;
                wnds.lbDisplayUserNameList[wnds.SelectedWindowIndex].Visible = false;
                wnds.lbDisplayUserNameList[wnds.SelectedWindowIndex].BringToFront();


                mIPCamApc[IPCamApc_selectdIndex].mServerHandle = mServerHandle = store_mServerHandle;

                Select_hOpenChannel = hOpenChannel;
                Select_mServerHandle = mServerHandle;
            }
        }

        /// <summary>
        /// Switches to sub-channel 1 with the same login steps as the height-mode handler. Unlike
        /// that handler, it leaves ckHeightSnapShot's visibility unchanged.
        /// </summary>
        private void IPCam_BtSpeedMode_Click(object sender, EventArgs e)
        {
            if (is_recordVideoing_)
            {
                MsgFromIni2(71);
                return;
            }
            if (IPCam_Select_nSubChannel == 1)
                return;
            IPCam_Select_nSubChannel = 1;

            string ns_ChangeScreenPath = "oTool.Resources.ChangeScreen.";
            DoctheLowerToolbar.IPCam_BtHeightMode.ImageDefault
                = Rs.GetEmbeddedResourceImage(ns_ChangeScreenPath + "BtHeightMode02.png");
            DoctheLowerToolbar.IPCam_BtHeightMode.Refresh();

            ns_ChangeScreenPath = "oTool.Resources.ChangeScreen.";
            DoctheLowerToolbar.IPCam_BtSpeedMode.ImageDefault
                = Rs.GetEmbeddedResourceImage(ns_ChangeScreenPath + "BtSpeedMode03.png");
            DoctheLowerToolbar.IPCam_BtSpeedMode.Refresh();

            IntPtr hOpenChannel = IntPtr.Zero;
            int mServerHandle = 0;

            hOpenChannel = IntPtr.Zero;
            mServerHandle = 0;

            if (btTeacherCamera.Selected)
            {
                // As in the height-mode handler, the server handle from before the login is kept
                // and written back after it.
                int store_mServerHandle = mTeacherIPCam[0].mServerHandle;

                mTeacherIPCam[0].nSubChannel = IPCam_Select_nSubChannel;

                OnLoginIn(mTeacherIPCam[0].DeviceType, mTeacherIPCam[0].szIp, mTeacherIPCam[0].port.ToString(), mTeacherIPCam[0].szDeviceName, mTeacherIPCam[0].szUserName, mTeacherIPCam[0].szUserPsw, mTeacherIPCam[0].nSubChannel, wnds.SelectedWindowIndex + 1,
                 ref hOpenChannel, ref mServerHandle, mTeacherIPCam[0].Camera_Pull_rul,
                 mTeacherIPCam[0].FWVer, mTeacherIPCam[0].FWSN, mTeacherIPCam[0].ExpType, mTeacherIPCam[0].DirectConnect, mTeacherIPCam[0].Wan_CameraIP);

                mTeacherIPCam[0].hOpenChannel = hOpenChannel;
                mTeacherIPCam[0].mServerHandle = mServerHandle;

                mTeacherIPCam[0].mVisbleDisplay = true;

                wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible = true;

                //窗口文字跟随窗口
                wnds.listLabel[wnds.SelectedWindowIndex].BringToFront();

                wnds.lbDisplayUserNameList[wnds.SelectedWindowIndex].Text = mTeacherIPCam[0].DisplayUserName;
                wnds.lbDisplayUserNameList[wnds.SelectedWindowIndex].Visible = false;
                wnds.lbDisplayUserNameList[wnds.SelectedWindowIndex].BringToFront();

                // After this the teacher camera record holds the new channel handle together with
                // the server handle it had before.
                mTeacherIPCam[0].mServerHandle = mServerHandle = store_mServerHandle;

                Select_hOpenChannel = hOpenChannel;
                Select_mServerHandle = mServerHandle;
            }
            else
            {
                int store_mServerHandle =
                                    mIPCamApc[IPCamApc_selectdIndex].mServerHandle;

                mIPCamApc[IPCamApc_selectdIndex].nSubChannel = IPCam_Select_nSubChannel;

                OnLoginIn(mIPCamApc[IPCamApc_selectdIndex].DeviceType,
                    mIPCamApc[IPCamApc_selectdIndex].szIp,
                    mIPCamApc[IPCamApc_selectdIndex].port.ToString(),
                    mIPCamApc[IPCamApc_selectdIndex].szDeviceName,
                    mIPCamApc[IPCamApc_selectdIndex].szUserName,
                    mIPCamApc[IPCamApc_selectdIndex].szUserPsw,
                    mIPCamApc[IPCamApc_selectdIndex].nSubChannel,
                    wnds.SelectedWindowIndex + 1,
                 ref hOpenChannel, ref mServerHandle,
                 mIPCamApc[IPCamApc_selectdIndex].Camera_Pull_rul,
                 mIPCamApc[IPCamApc_selectdIndex].FWVer,
                 mIPCamApc[IPCamApc_selectdIndex].FWSN,
                 mIPCamApc[IPCamApc_selectdIndex].ExpType,
                 mIPCamApc[IPCamApc_selectdIndex].DirectConnect,
                 mIPCamApc[IPCamApc_selectdIndex].Wan_CameraIP);

                mIPCamApc[IPCamApc_selectdIndex].hOpenChannel = hOpenChannel;
                mIPCamApc[IPCamApc_selectdIndex].mServerHandle = mServerHandle;

                mIPCamApc[IPCamApc_selectdIndex].mVisbleDisplay = true;

                wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible = true;

                //窗口文字跟随窗口
                wnds.listLabel[wnds.SelectedWindowIndex].BringToFront();

                wnds.lbDisplayUserNameList[wnds.SelectedWindowIndex].Text = mIPCamApc[IPCamApc_selectdIndex].DisplayUserName;
                wnds.lbDisplayUserNameList[wnds.SelectedWindowIndex].Visible = false;
                wnds.lbDisplayUserNameList[wnds.SelectedWindowIndex].BringToFront();

                // The same write-back is done for the selected camera in the list, so
                // Select_mServerHandle also gets the earlier handle.
                mIPCamApc[IPCamApc_selectdIndex].mServerHandle = mServerHandle = store_mServerHandle;

                Select_hOpenChannel = hOpenChannel;
                Select_mServerHandle = mServerHandle;
            }
        }
    }
}
