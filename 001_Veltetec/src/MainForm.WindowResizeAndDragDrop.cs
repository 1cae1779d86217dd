using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using Newtonsoft.Json;
using Veltetec.Properties;
using Veltetec.oComponent;
using Veltetec.oTool;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Resources;
using System.Drawing.Imaging;

namespace Veltetec {
    public partial class MainForm : KoPaLayoutForm , System.Windows.Forms.IMessageFilter, IMyParentForm {
        private void mn1ScreenRight_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Clears the flag that records that this context menu is open.
            ISmn1ScreenRight_Opened = false;
        }
        private void axKoDraw3_OnCreateDemarcate_1(object sender, AxKoDrawLib._DKoDrawEvents_OnCreateDemarcateEvent e)
        {
           
        }

        private void spEx1_SplitterMoved(object sender, SplitterEventArgs e)
        {

        }

        private void spEx3_Panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void videoParam_Load_1(object sender, EventArgs e)
        {

        }

        private void MainForm_DragEnter(object sender, DragEventArgs e)
        {
            // Only file-list drops are accepted; any other data gets DragDropEffects.None, so
            // MainForm_DragDrop is not raised for it.
            if(e.Data.GetDataPresent(DataFormats.FileDrop)) 
                e.Effect = DragDropEffects.All; 
            else 
                e.Effect = DragDropEffects.None;
        }

        private void MainForm_DragDrop(object sender, DragEventArgs e)
        {
            // Only AppMode.Doc has a case, so a drop in any other mode does nothing.
            switch (frame.AppMode) {
                case AppMode.Doc: {
                        // e.X and e.Y are screen coordinates, so each window's rectangle is
                        // converted to screen space before the test.
                        Point point = new Point(e.X, e.Y);
                        for (int i = 0; i < wnds.KoWindows.Count; i++) {
                            // Each window's screen rectangle uses window 0's client area size. The
                            // first visible match becomes the selected window; if none matches,
                            // the current selection is kept.
                            if (wnds.KoWindows[i].RectangleToScreen(wnds.KoWindows[0].ClientRectangle).Contains(point)) {
                                if (wnds.KoWindows[i].Visible) {
                                    wnds.SelectedWindowIndex = i;
                                    break;
                                }
                            }
                        }
                        // Only the first dropped file is used; any further paths in the drop are
                        // ignored.
                        DocfileName = (e.Data.GetData(DataFormats.FileDrop, false) as string[])[0];
                        try {
                            // Compares the dropped file's grandparent folder with the parent of
                            // PictureSavePath. For example, PictureSavePath X\Pic and a file
                            // X\Pdf\a.pdf both give X, so the file is opened in place with no
                            // copy.
                            if (Path.GetDirectoryName(Path.GetDirectoryName(DocfileName)) == Path.GetDirectoryName(frame.PictureSavePath)) {
                                // The scale position parameter is applied before loading, so the
                                // new document opens with defaultScalePosition.
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, defaultScalePosition);
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(DocfileName, -1);
                                // The window's label text holds the slot index into CurFilePath
                                // and rotateDegree. Text that is not numeric throws, and the catch
                                // below reports it.
                                int index1 = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                                frame.CurFilePath[index1] = DocfileName;
                                frame.rotateDegree[index1] = 0;
                                // Only windows 0 to 3 have measurement lists; the selected
                                // window's output and delete-save lists are emptied so results
                                // from the previous file do not remain.
                                switch (wnds.SelectedWindowIndex) {
                                    case 0: Measured_output1.Clear(); Measured_delSave1.Clear(); break;
                                    case 1: Measured_output2.Clear(); Measured_delSave2.Clear(); break;
                                    case 2: Measured_output3.Clear(); Measured_delSave3.Clear(); break;
                                    case 3: Measured_output4.Clear(); Measured_delSave4.Clear(); break;
                                }
                                tbResult.Text = "";
                            }
                            else {
                                // A .pdf extension, in any letter case, goes to PDFSavePath; every
                                // other extension goes to PictureSavePath.
                                string savepath = Path.GetExtension(DocfileName).ToLower() == ".pdf" ? frame.PDFSavePath : frame.PictureSavePath;
                                string savefile = Path.Combine(savepath, Path.GetFileName(DocfileName));
                                if (File.Exists(savefile)) {
                                    // Asked only when a file with the same name is already in the
                                    // target folder. Results 0, 2 and 3 abandon the drop before
                                    // anything is loaded. Result 1 deletes the existing copy
                                    // through olv and goes on. Any other value goes on without
                                    // deleting.
                                    switch (MsgFromIni2(39)) {
                                        case 0:
                                        case 2:
                                        case 3:
                                            return;
                                        case 1:
                                            olv.DelteFilesFromFilePath(savefile);
                                            break;
                                    }
                                }
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, defaultScalePosition);
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(DocfileName, -1);
                                // Recomputes the same target path as savefile; the document is
                                // saved there and that saved copy, not the dropped original,
                                // becomes the slot's current file.
                                string str = Path.GetExtension(DocfileName.ToLower()) == ".pdf" ?Path.Combine(frame.PDFSavePath, Path.GetFileName(DocfileName)):Path.Combine(frame.PictureSavePath,Path.GetFileName(DocfileName));
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(str, 0);
                                int index = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                                frame.CurFilePath[index] = str;
                                frame.rotateDegree[index] = 0;
                                // Adds the newly saved file to the file list view.
                                olv.LoadDoc2ListView(str,IntPtr.Zero);
                                switch (wnds.SelectedWindowIndex) {
                                    case 0: Measured_output1.Clear(); Measured_delSave1.Clear(); break;
                                    case 1: Measured_output2.Clear(); Measured_delSave2.Clear(); break;
                                    case 2: Measured_output3.Clear(); Measured_delSave3.Clear(); break;
                                    case 3: Measured_output4.Clear(); Measured_delSave4.Clear(); break;
                                }
                                tbResult.Text = "";
                            }
                            // Runs after either branch and reads the slot's stored path, so it
                            // sees the original path for in-place files and the saved copy
                            // otherwise.
                            AddDemarcateFromImage(frame.CurFilePath[int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text)]);
                            // Calls the drop-down handler with null arguments so its list is
                            // refreshed for the new document.
                            Docmeasure_cbSelsetDiaoDin_DropDown(null,null);
                        }
                        catch (Exception) { MessageBox.Show("文件格式不对"); }
                    }
                    break;
            }
        }
        private void Videosourceplay_MouseUp(object sender, MouseEventArgs e)
        {
            {
                // VideoMoving is set only by MouseMove while the button is held, so a plain click
                // with no movement skips the refresh.
                if (VideoMoving)
                {
                    VideoMoving = false;
                    // The new thread only marshals Refresh back through Invoke. The repaint
                    // therefore runs on the UI thread after this handler returns, and the worker
                    // thread blocks until it finishes.
                    Thread newth = new Thread(NowRefreshVideosource);
                    newth.Start();
                }
            }
        }
        private void NowRefreshVideosource() { this.Invoke(new Action(() => this.Refresh())); }
        private void Videosourceplay_MouseMove(object sender, MouseEventArgs e)
        {
            {
                // Copies the pressed state, so movement counts as a drag only between MouseDown
                // and MouseLeave.
                VideoMoving = IsVideoPlayClick;
            }
        }

        private void Videosourceplayer_MouseDown(object sender, MouseEventArgs e)
        {
            IsVideoPlayClick = true;
        }

        private void Videosourceplayer_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the player cancels the press, so later movement back over it is not treated
            // as a drag.
            IsVideoPlayClick = false;
        }

        private void MainFormMin_isible(bool btVisible)
        {
            // The top tool strip, the tool panel and the file, list and settings buttons belong
            // only to layout 0; layout 1 does not touch them.
            if (UI_mode == 0) {
                fpltoptools.Visible = btVisible;
                pl4gonggu.Visible = btVisible;
                btFileManageForm.Visible = btVisible;
                btRighTop_tList.Visible = btVisible;
                btSetting.Visible = btVisible;
            }
            spExleft.Visible = btVisible;
            tabVideoPage.Visible = btVisible;
            spEx1.Visible = btVisible;
            // Only turns the buttons on, and only for a single-screen layout whose selected video
            // player is visible and when IsTwoCameraVoid() is true; nothing here turns them off.
            if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible && wnds.ScreenNumber == 1 && IsTwoCameraVoid()) {
                btCorross.Enabled = btqiaozhinsheng.Enabled = btautoqiaozhinsheng.Enabled = btpinjin.Enabled = btpinjinAuto.Enabled = true;

            }
            this.Refresh();
        }
        private void MainForm_Resize(object sender, EventArgs e)
        {
            if (this.Visible) {
                if (this.Visible) {
                    // Layout 1 reserves boobheight at the bottom for its bottom bar. A normal
                    // window keeps a 1-pixel margin and a maximized one 5 pixels. Example: Normal,
                    // 1280×800 form, spEx1 at Y 40, boobheight 50 gives a 1279×709 spEx1.
                    if (UI_mode == 1) {
                        if (WindowStage == Veltetec.oComponent.WindowStage.Normal) {
                            spEx1.Size = new Size(this.Width - 1, this.Height - spEx1.Location.Y - 1 - boobheight);
                        } else if (WindowStage == Veltetec.oComponent.WindowStage.Maximized) {
                            spEx1.Size = new Size(this.Width - 5, this.Height - spEx1.Location.Y - 5 - boobheight);
                        }
                        UI_1_Top.Location = new Point(1, TitleBarHeight + 1);
                        UI_1_bonttom_line.Height = 1;
                        UI_1_bonttom_line.Width = this.Width - 1;
                        // The 1-pixel line sits right under spEx1, and the bottom bar is centred
                        // under it. With form width 1280 and a 200-wide bar, X = 639 − 100 = 539.
                        UI_1_bonttom_line.Location = new Point(1, spEx1.Location.Y + spEx1.Height);
                        UI_1_bonttom.Location = new Point((this.Width - 1) / 2 - UI_1_bonttom.Width / 2, UI_1_bonttom_line.Location.Y + UI_1_bonttom_line.Height);
                        UI_1_Top.Visible = UI_1_bonttom.Visible = true;

                    } else {
                        if (WindowStage == Veltetec.oComponent.WindowStage.Normal) {
                            spEx1.Size = new Size(this.Width - 1, this.Height - spEx1.Location.Y - 1);
                        } else if (WindowStage == Veltetec.oComponent.WindowStage.Maximized) {
                            spEx1.Size = new Size(this.Width - 5, this.Height - spEx1.Location.Y - 5);
                        }
                    }
                    spEx1.Refresh();

                    // In full mode the tool panel and tab layout are left as they are; otherwise
                    // the tool panel is centred just below the title bar.
                    if (WindowStage != WindowStage.Full) {
                        pl4gonggu.Location = new Point(this.Width / 2 - pl4gonggu.Width / 2, TitleBarHeight + 1);
                        if (UI_mode == 1) {
                            TabPicMes.Location = new Point(0,0);
                            TabPicMes.Size = new System.Drawing.Size(panelEx2.Width, panelEx2.Height);
                            btTabPicMes_1.Visible =btTabPicMes_2.Visible= false;
                        } else if (UI_mode == 0) {
                            TabPicMes.Location = new Point(0, 0);
                            // Layout 0 keeps room under TabPicMes for the two tab buttons. They
                            // split panelEx2's width in half: a 301-wide panel gives two 150-wide
                            // buttons at X 0 and 150.
                            TabPicMes.Size = new System.Drawing.Size(panelEx2.Width, panelEx2.Height - btTabPicMes_1.Height);
                            btTabPicMes_1.Location = new Point(0, TabPicMes.Location.Y + TabPicMes.Height);
                            btTabPicMes_1.Width = panelEx2.Width / 2;
                            btTabPicMes_2.Location = new Point(btTabPicMes_1.Location.X + btTabPicMes_1.Width, btTabPicMes_1.Location.Y);
                            btTabPicMes_2.Width = btTabPicMes_1.Width;
                            btTabPicMes_1.Visible = btTabPicMes_2.Visible = true;
                        }
                    }
                }
                // Order matters. A Normal or Maximized resize that follows a minimize has
                // isMinToMax set, skips this first branch and reaches the restore branch below.
                if (this.WindowState == FormWindowState.Normal && !isMinToMax) {
                    plPage_AutoScroll(true);
                    if (wnds.ScreenNumber == 1 && !wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible) {
                        // Refits the single document canvas only when no video player covers it.
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1f, 300);
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
                    }
                    Point ponit = System.Windows.Forms.Control.MousePosition;
                    // Sends a synthetic WM_MOUSEMOVE with the current cursor position and the
                    // hit-test code Util.DecideHTCode gives for it, so the form's own mouse-move
                    // handling runs without the mouse moving.
                    Win32.SendMessage(this.Handle, WM_MOUSEMOVE, Util.DecideHTCode(this, ponit), Util.PostionToLparam(ponit.X, ponit.Y));
                } else if (this.WindowState == FormWindowState.Minimized) {
                    // Records the minimize, so the next Normal or Maximized resize shows the
                    // panels again and clears the flag.
                    isMinToMax = true;
                    MainFormMin_isible(false);
                } else if ((this.WindowState == FormWindowState.Maximized && isMinToMax) || (this.WindowState == FormWindowState.Normal && isMinToMax)) {
                    isMinToMax = false;
                    MainFormMin_isible(true);
                } else if (this.WindowState == FormWindowState.Maximized) {
                    plPage_AutoScroll(true);
                }
            }
            // Everything below uses frame, so an early resize before frame exists stops here.
            if (frame == null) return;
            if (frame.AppMode == AppMode.Doc && this.Visible && this.WindowState != FormWindowState.Minimized) {
                // The OneScreen_Normal_to_Maximized flag is set on every single-screen Normal
                // resize. The next Maximized resize repeats the panel resize once and then clears
                // it.
                if (wnds.ScreenNumber == 1 && this.WindowState == FormWindowState.Normal) {
                    spEx3.Panel1.Refresh();
                    tabVideoPage_Panel2_Resize();
                    OneScreen_Normal_to_Maximized = true;
                } else if (this.WindowState == FormWindowState.Maximized && OneScreen_Normal_to_Maximized && wnds.ScreenNumber == 1) {
                    spEx3.Panel1.Refresh();
                    tabVideoPage_Panel2_Resize();
                    OneScreen_Normal_to_Maximized = false;
                } else if (wnds.ScreenNumber != 1 && this.WindowState == FormWindowState.Normal) {
                    // While IsMainForm_Ex_Mas is set, this refit is skipped and the block at the
                    // end of the method handles it instead.
                    if (!AppSetZentatoId.Variables.IsMainForm_Ex_Mas) {
                        foreach (int i in wnds.VisibleWindowIndex) {
                            if (!wnds.VideoSourPlayerlist[i].Visible) {
                                wnds.KoWindows[i].KoCanvasZoom(-1f, MAX_PULL_ADDR_NUM);
                                wnds.KoWindows[i].KoCenterCanvas(0);
                            } else {
                                // Called once for every visible window that shows video, so two
                                // video windows run it twice.
                                MultScrrenToFitsize();
                            }
                        }
                    }
                    mup_Normal_to_Maximized = true;
                } else if (this.WindowState == FormWindowState.Maximized && mup_Normal_to_Maximized && !(wnds.ScreenNumber == 1)) {
                    // The maximized multi-screen resize waits one second before resizing the
                    // panels; the flag set on the Normal branch makes it run only once per
                    // Normal-to-Maximized change.
                    DelaySeconds(1);
                    tabVideoPage_Panel2_Mup_Resize();
                    mup_Normal_to_Maximized = false;
                }
            }
            // One-shot request: the flag is cleared at once, so the fit below runs on the first
            // resize after it is set and not again.
            if (AppSetZentatoId.Variables.IsMainForm_Ex_Mas) {
                AppSetZentatoId.Variables.IsMainForm_Ex_Mas = false;
                wnds.sizeChang = 1;
                isBlack_peanl.Visible = false;
                MultScrrenToFitsize1();
                foreach (int i in wnds.VisibleWindowIndex) {
                    if (!wnds.VideoSourPlayerlist[i].Visible) {
                        wnds.KoWindows[i].KoCanvasZoom(-1f, MAX_PULL_ADDR_NUM);
                        wnds.KoWindows[i].KoCenterCanvas(0);
                    }
                }
            }
        }
        private void spEx1_SizeChanged(object sender, EventArgs e)
        {
        }

        private void spEx3_SizeChanged(object sender, EventArgs e)
        {

        }

        private void spEx2_SizeChanged(object sender, EventArgs e)
        {

        }

        private void spEx3_Panel1_Resize(object sender, EventArgs e)
        {

        }

        private void MainForm_ResizeEnd(object sender, EventArgs e)
        {
        }
        private void axKoDraw2_OnCreateDemarcate(object sender, AxKoDrawLib._DKoDrawEvents_OnCreateDemarcateEvent e)
        {

        }

        private void MainForm_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible == false)
            {
                // Hides the full-screen tool form together with the main form, but only if it
                // exists and is not disposed.
                if (fulltoolform != null)
                {
                    if (!fulltoolform.IsDisposed)
                    {
                        fulltoolform.Visible = false;
                    }
                }
            }
        }

        private void MainForm_MaximumSizeChanged(object sender, EventArgs e)
        {

        }

        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
        }

        private void MainForm_LocationChanged(object sender, EventArgs e)
        {
            if (frame == null) return;
            // In Doc mode the overlay is realigned on the UI thread each time the window moves.
            if (frame.AppMode == AppMode.Doc && this.Visible ) {
                MainForm_Activated();
            }
            if (frame.AppMode == AppMode.Video && frame.StartMode == StartMode.Booth)
            {
                // In Video mode with the Booth start mode, the realignment runs on a new
                // background thread instead, so it does not keep the process alive at exit.
                oThread = new Thread(MainForm_Activated);
                //针对投影链接摄像头 本地摄像头
                oThread.IsBackground = true;
                oThread.Start();
            }
        }

        private void IPCam_MultipleScreen_KoInit()
        {
            Rectangle rt = new Rectangle();
            // Bounds of the screen holding the form; they are passed as the draw surface size in
            // the second KoStartAnyVideoDraw call.
            rt = Screen.GetBounds(this);
            MultipleScreen.KoSetParam(72, 0, defaultScalePosition);
            MultipleScreen.KoNewDocument("", MAX_PULL_ADDR_NUM);
            MultipleScreen.KoSetLanguageFile(Path.Combine(Application.StartupPath, @"setting\Lang\" + frame.LangFileName));
            MultipleScreen.KoSetParam(57, 0, 0);
            // Attaches the view handles of the four document panels as draw windows 0 to 3.
            MultipleScreen.KoSetKoDrawHWnd(0, pnDoc1.KoGetViewHWnd());//一画面
            MultipleScreen.KoSetKoDrawHWnd(1, pnDoc2.KoGetViewHWnd());
            MultipleScreen.KoSetKoDrawHWnd(2, pnDoc3.KoGetViewHWnd());
            MultipleScreen.KoSetKoDrawHWnd(3, pnDoc4.KoGetViewHWnd());
            MultipleScreen.KoEnableMouseKey(CR_INVALID_DATA);
            MultipleScreen.KoSetParam(44, 0, 0);
            MultipleScreen.KoSetRotateCameraOnly(0);
            MultipleScreen.KoSetParam(56, 0, MAX_PULL_ADDR_NUM);
            MultipleScreen.KoSetParam(57, 0, 0);
            MultipleScreen.KoShowMenuIcon(0);

            MultipleScreen.KoSetMaxZoom(600);
            MultipleScreen.KoSetWorkingMode(4);
            POINTAPI pon = new POINTAPI();
            // POINTAPI starts at (0,0), so after ClientToScreen it holds the selected window's
            // client origin in screen coordinates.
            ClientToScreen(this.wnds.KoWindows[wnds.SelectedWindowIndex].Handle, ref pon);
            Rectangle rt3 = new Rectangle();
            rt3.X = pon.x;
            rt3.Y = pon.y;
            rt3.Width = this.tabVideoPage.Panel2.Width;
            rt3.Height = this.tabVideoPage.Panel2.Height;
            MultipleScreen.KoSetFloatParam(23, 100F);
            MultipleScreen.KoAnyVideoDrawMove(0, 0);
            // A first draw session is started over MaxWidth×MaxHeight at the origin before the
            // real panel placement is known.
            MultipleScreen.KoStartAnyVideoDraw(0, 0, MaxWidth, MaxHeight, 0, 0, MaxWidth, MaxHeight);
            MultipleScreen.KoActiveAnyVideoDrawWnd((int)this.Handle, 0, 0, MaxWidth, MaxHeight);
            MultipleScreen.KoSetMouseState(1);
            MultipleScreen.KoSetFunctionMode(VERTRES);
            
            Rectangle re = new Rectangle();
            GetWindowRect(this.tabVideoPage.Panel2.Handle, ref re);//拿到窗口的实际坐标

            // Val_SizeMM_Width and Val_SizeMM_Height cache the last size used. A change exits draw
            // mode and sets working mode 4 again before restarting with the new size.
            // IPCam_MultipleScreen_OneScreen_Size stores the video resolution in the same fields,
            // so switching between the two methods also restarts.
            if (rt3.Width != Val_SizeMM_Width || rt3.Height != Val_SizeMM_Height)
            {
                Val_SizeMM_Width = rt3.Width;
                Val_SizeMM_Height = rt3.Height;
                this.MultipleScreen.KoExitAnyVideoDraw();
                this.MultipleScreen.KoSetWorkingMode(4);
            }
            this.MultipleScreen.KoStartAnyVideoDraw(rt3.X, rt3.Y, rt.Width, rt.Height, this.wnds.KoWindows[wnds.SelectedWindowIndex].Location.X, this.wnds.KoWindows[wnds.SelectedWindowIndex].Location.Y, rt3.Width, rt3.Height);//连接画布,开启任意多画面演示功能，并设置工作窗口。
            this.MultipleScreen.KoAnyVideoDrawMove(this.wnds.KoWindows[wnds.SelectedWindowIndex].Location.X, this.wnds.KoWindows[wnds.SelectedWindowIndex].Location.Y);
            MultipleScreen.KoSetMouseState(1);
            MultipleScreen.KoSetFunctionMode(VERTRES);
            re = new Rectangle();
            GetWindowRect(this.tabVideoPage.Panel2.Handle, ref re);//拿到窗口的实际坐标
            // Activation uses the panel's on-screen rectangle from GetWindowRect, not the client
            // origin used when starting the draw.
            MultipleScreen.KoActiveAnyVideoDrawWnd((int)this.Handle, re.Left, re.Top, tabVideoPage.Panel2.Width, tabVideoPage.Panel2.Height);
        }
        private void IPCam_MultipleScreen_OneScreen_Size()
        {
            try
            {
                // Runs only for the camera teacher status with a visible video player in a
                // single-screen layout; otherwise it does nothing.
                if (mTeacherStatus == TeacherStatus.Cammera && wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible && wnds.ScreenNumber == 1)
                {
                    Rectangle r = new Rectangle();
                    r = Screen.GetBounds(this);
                    POINTAPI pon = new POINTAPI();
                    ClientToScreen(this.wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Handle, ref pon);
                    Rectangle rt3 = new Rectangle();
                    rt3.X = pon.x;
                    rt3.Y = pon.y;
                    rt3.Width = this.tabVideoPage.Panel2.Width;
                    rt3.Height = this.tabVideoPage.Panel2.Height;
                    // Zoom percentage is the player width over ddMainWidth times 100; a 960-wide
                    // player with ddMainWidth 1920 gives 50. ZoomValueH is computed but the zoom
                    // uses the width ratio only.
                    float ZoomValueW = (float)wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Width / (float)ddMainWidth;
                    float ZoomValueH = (float)wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Height / (float)ddMainHeight;

                    //针对 摄像头全放大状态(老师电脑可能分辨率不一样) 面板大小不一样不能全屏的 BUG ，
                    float ZoomValue = ZoomValueW * 100.0f;
                    this.MultipleScreen.KoAnyVideoDrawZoom(ZoomValue, 600);
                    this.MultipleScreen.KoSetFloatParam(23, ZoomValue);
                    bool ResetMouseStatus = false;
                    // Compares the camera's video resolution, not the panel size, with the cached
                    // size; a new resolution exits and restarts draw mode 4 and marks the mouse
                    // state for resetting.
                    if (this.videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoWidth != Val_SizeMM_Width || this.videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoHeight != Val_SizeMM_Height)
                    {
                        Val_SizeMM_Width = this.videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoWidth;
                        Val_SizeMM_Height = this.videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoHeight;
                        this.MultipleScreen.KoExitAnyVideoDraw();
                        this.MultipleScreen.KoSetWorkingMode(4);
                        ResetMouseStatus = true;
                    }
                    this.MultipleScreen.KoStartAnyVideoDraw(rt3.X, rt3.Y, r.Width, r.Height, this.wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Location.X, this.wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Location.Y, this.videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoWidth, this.videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoHeight);//连接画布,开启任意多画面演示功能，并设置工作窗口。
                    this.MultipleScreen.KoAnyVideoDrawMove(this.wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Location.X, this.wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Location.Y);
                    Rectangle re = new Rectangle();
                    GetWindowRect(this.tabVideoPage.Panel2.Handle, ref re);//拿到窗口的实际坐标
                    MultipleScreen.KoActiveAnyVideoDrawWnd((int)this.Handle, re.Left, re.Top, tabVideoPage.Panel2.Width, tabVideoPage.Panel2.Height);
                    // The mouse state is set again only after a restart and only when the drag
                    // button is selected.
                    if (btDrag.Selected && ResetMouseStatus)
                        MultipleScreen.KoSetMouseState(1);
                }
            }
            catch (Exception ex)
            {
                // Errors are only written to the console, so a failed realignment leaves the
                // overlay as it was.
                Console.WriteLine(ex.StackTrace);
            }
        }
        private void IPCam_MultipleScreen_Location_Size()
        {
            Rectangle rt = new Rectangle();
            rt = Screen.GetBounds(this);
            POINTAPI pon = new POINTAPI();
            ClientToScreen(this.wnds.KoWindows[0].Handle, ref pon);
            Rectangle rt3 = new Rectangle();
            rt3.X = pon.x;
            rt3.Y = pon.y;
            rt3.Width = this.tabVideoPage.Panel2.Width;
            rt3.Height = this.tabVideoPage.Panel2.Height;
            // The panel size is recorded only while maximized; later normal-size calls measure
            // against it.
            if (WindowState == FormWindowState.Maximized)
            {
                this.get_old_width = this.tabVideoPage.Panel2.Width;
                this.get_old_heigth = this.tabVideoPage.Panel2.Height;
            }
            Rectangle re = new Rectangle();
            GetWindowRect(this.tabVideoPage.Panel2.Handle, ref re);//拿到窗口的实际坐标
            int temp_width = this.tabVideoPage.Panel2.Width;
            int temp_heigth = this.tabVideoPage.Panel2.Height;
            // get_old_width is set only in the maximized state; before that, while it is still
            // zero, the ratio is taken as 100.
            float ZoomValueW = this.get_old_width == 0 ? 100f : (float)((temp_width * 1.0 / this.get_old_width) * 100);
            float ZoomValueH = this.get_old_heigth == 0 ? 100f : (float)((temp_heigth * 1.0 / this.get_old_heigth) * 100);
            // Uses the larger of the two ratios. Recorded 1600×900, current 800×600 gives 50 and
            // 66.7, so the zoom is 66.7.
            if (ZoomValueH < ZoomValueW)
                ZoomValueH = ZoomValueW;
            this.MultipleScreen.KoAnyVideoDrawZoom(ZoomValueH, 600);
            // The X offset comes from window 0 and the Y offset from the selected window.
            this.MultipleScreen.KoStartAnyVideoDraw(rt3.X, rt3.Y, rt.Width, rt.Height, this.wnds.KoWindows[0].Location.X, this.wnds.KoWindows[wnds.SelectedWindowIndex].Location.Y, rt3.Width, rt3.Height);//连接画布,开启任意多画面演示功能，并设置工作窗口。
            this.MultipleScreen.KoAnyVideoDrawMove(this.wnds.KoWindows[0].Location.X, this.wnds.KoWindows[0].Location.Y);
            re = new Rectangle();
            GetWindowRect(this.tabVideoPage.Panel2.Handle, ref re);//拿到窗口的实际坐标
            MultipleScreen.KoActiveAnyVideoDrawWnd((int)this.Handle, re.Left, re.Top, tabVideoPage.Panel2.Width, tabVideoPage.Panel2.Height);
            // The current function mode and entity type are saved here and set back after the
            // VERTRES switch, so the tool the user had chosen is kept.
            EFunctionMode functionMode = (EFunctionMode)this.MultipleScreen.KoGetFunctionMode();
            EEntityType entityType = (EEntityType)this.MultipleScreen.KoGetEntityType();
            this.MultipleScreen.KoSetFunctionMode(VERTRES);//不跳动
            this.MultipleScreen.KoSetFunctionMode((int)functionMode);
            this.MultipleScreen.KoSetEntityType((int)entityType);
        }

        public void MainForm_Activated()
        {
            try
            { 
                // Does nothing while minimized, because the panel has no usable on-screen size
                // then.
                if (this.WindowState == FormWindowState.Minimized)
                {
                    return;
                }
                // Outside Doc mode, or while hidden, no realignment happens.
                if (frame.AppMode == AppMode.Doc && this.Visible)
                {
                    // The same condition IPCam_MultipleScreen_OneScreen_Size checks inside; when
                    // it fails, the general location-and-size alignment is used.
                    if (mTeacherStatus == TeacherStatus.Cammera && wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible && wnds.ScreenNumber == 1)
                    {
                        IPCam_MultipleScreen_OneScreen_Size();
                    }
                    else
                    {
                        IPCam_MultipleScreen_Location_Size();
                    }
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
