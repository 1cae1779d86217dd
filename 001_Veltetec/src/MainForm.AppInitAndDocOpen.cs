/*
 * Sets up the main window and opens files chosen in the document list. InitVariable starts a
 * chain: InitAppFrame gives frame this window's handle, and InitAppUI runs InitSoftware, sets the
 * title and loads audio flags from the product's INI file into the shared
 * AppSetZentatoId.Variables. OnSetMainFunction then shows the page for frame.AppMode. Handlers are
 * attached by removing and then re-adding the same delegate, so running setup again does not add a
 * second subscription. A double click on the list, which the previous/next buttons also call,
 * either hands video and text files to the shell or loads an image or PDF into the selected
 * drawing window, and frame.CurFilePath records the open path for each window. The calibration
 * menu is rebuilt from the drawing control's demarcate text each time it opens, and clicking an
 * entry applies it to every drawing window and to MultipleScreen.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;
using Veltetec.oTool;
using ComponentResources = Veltetec.oComponent.Resources.thepublic;
using System.ComponentModel;
using AxKoDrawLib;
using static AppSetZentatoId.Variables;
using System.Text;
using Veltetec.oTool.Resources;
using oPhotoAlbum2;
using System.Diagnostics;
using System.Threading;
namespace Veltetec
{
    public partial class MainForm
    {
        /// <summary>
        /// Entry point of the setup chain. Removing the handler before adding it keeps a single
        /// ckWireless_CheckedChanged subscription on CkWirlessCam if this method runs again.
        /// </summary>
        public void InitVariable()
        {

            this.videoParam.CkWirlessCam.CheckedChanged -= new System.EventHandler(ckWireless_CheckedChanged);
            this.videoParam.CkWirlessCam.CheckedChanged += new System.EventHandler(ckWireless_CheckedChanged);
            InitAppFrame(frame);
        }

        private void InitAppFrame(FrameClass frame)
        {
            // frame stores this window's handle as UserMsgWnd. In WinForms, reading Handle creates
            // the native window if it does not exist yet.
            frame.UserMsgWnd = this.Handle;
            InitAppUI(frame);
        }
        private void InitAppUI(FrameClass frame)
        {
            // The product name is copied into the shared Variables first because every INI path
            // below is built from it: SettingIniFilePath + "\setting\app\" + name + ".ini".
            AppSetZentatoId.Variables.frame_AppProductName = frame.AppProductName;
            InitSoftware();
            // A string ignores the "s" format specifier, so the title is just the product name.
            this.Text = string.Format("{0:s}", frame.AppProductName);


            // Each boolean flag below becomes true only when its INI value equals "true" in any
            // letter case, such as "TRUE" or "True". Any other text, including an empty value,
            // sets it to false.
            string ForPush_audio = oLang.oReadStringFromIni("AdsetForm", "IsPush_audio", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            if (ForPush_audio.ToLower() == "true")
                AppSetZentatoId.Variables.IsPush_audio = true;
            else
                AppSetZentatoId.Variables.IsPush_audio = false;

            //speex回声消除设置
            ForPush_audio = oLang.oReadStringFromIni("AdsetForm", "btn_check_speex_encoder_", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            if (ForPush_audio.ToLower() == "true")
                AppSetZentatoId.Variables.btn_check_speex_encoder_ = true;
            else
                AppSetZentatoId.Variables.btn_check_speex_encoder_ = false;

            ForPush_audio = oLang.oReadStringFromIni("AdsetForm", "edit_speex_quality_", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            // A numeric setting keeps its previous value when the key is empty. Non-numeric text
            // makes int.Parse throw a FormatException, which leaves this method before the
            // remaining settings and OnSetMainFunction run.
            if (ForPush_audio != "")
                AppSetZentatoId.Variables.edit_speex_quality_ = int.Parse(ForPush_audio);

            ForPush_audio = oLang.oReadStringFromIni("AdsetForm", "btn_check_echo_cancel_", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            if (ForPush_audio.ToLower() == "true")
                AppSetZentatoId.Variables.btn_check_echo_cancel_ = true;
            else
                AppSetZentatoId.Variables.btn_check_echo_cancel_ = false;

            ForPush_audio = oLang.oReadStringFromIni("AdsetForm", "edit_echo_delay_", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            if (ForPush_audio != "")
                AppSetZentatoId.Variables.edit_echo_delay_ = int.Parse(ForPush_audio);

            ForPush_audio = oLang.oReadStringFromIni("AdsetForm", "btn_check_noise_suppression_", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            if (ForPush_audio.ToLower() == "true")
                AppSetZentatoId.Variables.btn_check_noise_suppression_ = true;
            else
                AppSetZentatoId.Variables.btn_check_noise_suppression_ = false;

            ForPush_audio = oLang.oReadStringFromIni("AdsetForm", "btn_check_agc_", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            if (ForPush_audio.ToLower() == "true")
                AppSetZentatoId.Variables.btn_check_agc_ = true;
            else
                AppSetZentatoId.Variables.btn_check_agc_ = false;

            ForPush_audio = oLang.oReadStringFromIni("AdsetForm", "btn_check_vad_", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            if (ForPush_audio.ToLower() == "true")
                AppSetZentatoId.Variables.btn_check_vad_ = true;
            else
                AppSetZentatoId.Variables.btn_check_vad_ = false;



            ForPush_audio = oLang.oReadStringFromIni("AdsetForm", "IsIPadShouQuan", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            ForPush_audio = oLang.oReadStringFromIni("AdsetForm", "Is_Show_Studit_Audio", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            if (ForPush_audio.ToLower() == "true")
                AppSetZentatoId.Variables.Is_Show_Studit_Audio = true;
            else
                AppSetZentatoId.Variables.Is_Show_Studit_Audio = false;
            // Page selection runs last, so InitSoftware's toolbar wiring and the audio flags are
            // already set when the page for frame.AppMode is shown.
            OnSetMainFunction(frame);
        }
        /// <summary>
        /// Reached both at startup and from MainForm_TabBarSelectedIndexChanged, so it must handle
        /// repeated calls. It first syncs the tab bar to frame.AppMode and then runs the setup for
        /// that mode. An AppMode other than the three cases below only syncs the tab bar.
        /// </summary>
        private void OnSetMainFunction(FrameClass frame)
        {
            InitTabControl(frame);
            switch (frame.AppMode)
            {
                case AppMode.Preview:
                    OnRunPreviewPage(frame);
                    // The state goes through NoCollapse and ends at ForwardCollapse, so the final
                    // state does not depend on what the split container showed before.
                    spEx3.CollapseStatus = CollapseStatus.NoCollapse;
                    spEx3.CollapseStatus = CollapseStatus.ForwardCollapse;

                    // On the preview page, a MultipleScreen working mode of 3 is left through
                    // KoExitAnyScreenDraw. Other modes are not changed.
                    if (3 == MultipleScreen.KoGetWorkingMode())
                        MultipleScreen.KoExitAnyScreenDraw();

                    // The Preview and Doc pages both reset the file type filter to its first
                    // entry, while the Picture page keeps the current filter.
                    if (cbFileTypeFilter.SelectedIndex != 0)
                        cbFileTypeFilter.SelectedIndex = 0;
                    break;

                case AppMode.Doc:
                    OnRunDocPage(frame);
                    // fulltoolform is shown on the Doc page and hidden on the Picture page, and
                    // only when it exists and has not been disposed.
                    if (fulltoolform != null)
                    {
                        if (!fulltoolform.IsDisposed)
                        {
                            fulltoolform.Visible = true;
                        }
                    }
                    if (cbFileTypeFilter.SelectedIndex != 0)
                        cbFileTypeFilter.SelectedIndex = 0;
                    break;

                case AppMode.Picture:
                    // The Picture page reuses the Doc page setup, then selects the thumbnail
                    // button and switches the list to large icons.
                    OnRunDocPage(frame);
                    DoclistThumbnail.Bt1.Selected = true;
                    DoclistViewLargeIcon();
                    string PkPath = this.frame.PictureSavePath;
                    // The last path segment is passed along with the full path. For D:\Pics\Album
                    // it is "Album". A path without a backslash gives LastIndexOf -1, so the whole
                    // path is used.
                    string PkFileName = PkPath.Substring(PkPath.LastIndexOf("\\") + 1);
                    otv.EnumDrives(PkPath, PkFileName);
                    if (3 == MultipleScreen.KoGetWorkingMode())
                        MultipleScreen.KoExitAnyScreenDraw();
                    if (fulltoolform != null)
                    {
                        if (!fulltoolform.IsDisposed)
                        {
                            fulltoolform.Visible = false;
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// The change handler is detached while the index is set, so syncing the tab bar does not
        /// call MainForm_TabBarSelectedIndexChanged and re-enter OnSetMainFunction. The tab index
        /// is the AppMode value cast to int, so tab order must match the enum values.
        /// </summary>
        private void InitTabControl(FrameClass frame)
        {
            base.TabBarSelectedIndexChanged -= new System.EventHandler(MainForm_TabBarSelectedIndexChanged);
            base.TabBarSelectedIndex = (int)frame.AppMode;
            base.TabBarSelectedIndexChanged += new System.EventHandler(MainForm_TabBarSelectedIndexChanged);
        }
        /// <summary>
        /// A tab switch by the user stores the new index as frame.AppMode and runs the page setup
        /// again. The local variable refers to this.frame, so the change applies to the shared
        /// frame.
        /// </summary>
        private void MainForm_TabBarSelectedIndexChanged(object sender, EventArgs e)
        {

            FrameClass frame = this.frame;
            frame.AppMode = (AppMode)base.TabBarSelectedIndex;
            OnSetMainFunction(frame);
        }
        private bool InitDocUi()
        {
            return true;
        }

        /// <summary>
        /// Loads the advanced settings through InitAdSeting, then wires the exit, screen-change and
        /// flip handlers of both lower toolbars and sets their default selections.
        /// </summary>
        private void InitSoftware()
        {
            InitAdSeting(frame);
            
            tabMacpic.Click -= new System.EventHandler(this.tabMacpictable1_Click);
            // Bttable1 is selected while the tab's Click handler is detached, so a Click raised by
            // this default selection is not handled.
            tabMacpic.Bttable1.Selected = true;
            tabMacpic.Click += new System.EventHandler(this.tabMacpictable1_Click);
            theLowerToolbar.BtSoftExit.Click -= new System.EventHandler(this.btSoftExit_Click);
            // The same btSoftExit_Click handles the exit button on both the preview and the
            // document toolbars.
            theLowerToolbar.BtSoftExit.Click += new System.EventHandler(this.btSoftExit_Click);
            DoctheLowerToolbar.BtSoftExit.Click -= new System.EventHandler(this.btSoftExit_Click);
            DoctheLowerToolbar.BtSoftExit.Click += new System.EventHandler(this.btSoftExit_Click);
            DoctheLowerToolbar.ChangeScreen.SelectedIndexChanged -= new System.EventHandler(this.DocChangeScreen_SelectedIndexChanged);
            DoctheLowerToolbar.ChangeScreen.SelectedIndexChanged += new System.EventHandler(this.DocChangeScreen_SelectedIndexChanged);
            DoctheLowerToolbar.Flip.SelectedIndexChanged -= new System.EventHandler(this.DocFlit_SelectedIndexChanged);
            DoctheLowerToolbar.Flip.SelectedIndexChanged += new System.EventHandler(this.DocFlit_SelectedIndexChanged);



            // Both lower toolbars start with Bt2 of ChangeScreen selected. The double-click open
            // selects it again on the document toolbar.
            DoctheLowerToolbar.ChangeScreen.Bt2.Selected = true;
            theLowerToolbar.ChangeScreen.Bt2.Selected = true;

            // The split-screen label comes from the language INI rather than being fixed text.
            DoctheLowerToolbar.BtSplitScreen.Text = oLang.oReadLangFromIni("MainForm", "Text_BtSplitScreen");
        }
        /// <summary>
        /// Starts Tread_LoadDoc on a background thread, which does not keep the process alive at
        /// exit, then sets menu visibility and wires handlers while that thread may still be
        /// running. Turning off CheckForIllegalCrossThreadCalls is a static, process-wide setting,
        /// so it affects every control.
        /// </summary>
        private void InitloadDoc()
        {
            CheckForIllegalCrossThreadCalls = false;


            oThread = new Thread(new ThreadStart(Tread_LoadDoc));
            oThread.IsBackground = true;
            oThread.Start();

            mnRightrefresh.Visible = true;
            // Cut is hidden while copy, paste, rename and refresh are shown. Its Click handler is
            // still wired below.
            mnRightCut.Visible = false;
            mnRightCopy.Visible = true;
            mnRightRename.Visible = true;
            mnRightPaste.Visible = true;


            mnListViewRight.Opening -= new System.ComponentModel.CancelEventHandler(mnRight_Opening);
            mnListViewRight.Opening += new System.ComponentModel.CancelEventHandler(mnRight_Opening);

            mnRightOpen.Click -= new System.EventHandler(mnRightOpen_Click);
            mnRightOpen.Click += new System.EventHandler(mnRightOpen_Click);

            mnRightOpenPath.Click -= new System.EventHandler(mnRightOpenPath_Click);
            mnRightOpenPath.Click += new System.EventHandler(mnRightOpenPath_Click);

            mnRightCut.Click -= new System.EventHandler(mnRightCut_Click);
            mnRightCut.Click += new System.EventHandler(mnRightCut_Click);

            mnRightCopy.Click -= new System.EventHandler(mnRightCopy_Click);
            mnRightCopy.Click += new System.EventHandler(mnRightCopy_Click);

            mnRightPaste.Click -= new System.EventHandler(mnRightPaste_Click);
            mnRightPaste.Click += new System.EventHandler(mnRightPaste_Click);

            mnRightDel.Click -= new System.EventHandler(mnRightDel_Click);
            mnRightDel.Click += new System.EventHandler(mnRightDel_Click);

            // The delete-all item copies the delete item's font so the two entries look the same.
            nmRightAllDel.Font = mnRightDel.Font;
            nmRightAllDel.Click -= new System.EventHandler(mnRightAllDel_Click);
            nmRightAllDel.Click += new System.EventHandler(mnRightAllDel_Click);

            mnRightOCR.Click -= new System.EventHandler(mnRightOCR_Click);
            mnRightOCR.Click += new System.EventHandler(mnRightOCR_Click);

            mnRightEmail.Click -= new System.EventHandler(mnRightEmail_Click);
            mnRightEmail.Click += new System.EventHandler(mnRightEmail_Click);

            mnRightrefresh.Click -= new System.EventHandler(mnRightrefresh_Click);
            mnRightrefresh.Click += new System.EventHandler(mnRightrefresh_Click);

            mnRightRename.Click -= new System.EventHandler(mnRightRename_Click);
            mnRightRename.Click += new System.EventHandler(mnRightRename_Click);

            lvDoc.MouseDoubleClick -= new System.Windows.Forms.MouseEventHandler(lvDoc_MouseDoubleClick);
            lvDoc.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(lvDoc_MouseDoubleClick);

            lvDoc.MouseUp -= new System.Windows.Forms.MouseEventHandler(lvDoc_Click);
            lvDoc.MouseUp += new System.Windows.Forms.MouseEventHandler(lvDoc_Click);

            // Both navigation buttons share btPreNextPicture_Click, which tells them apart by
            // sender.
            btPrePictrue.Click -= new System.EventHandler(btPreNextPicture_Click);
            btPrePictrue.Click += new System.EventHandler(btPreNextPicture_Click);
            btNextPicture.Click -= new System.EventHandler(btPreNextPicture_Click);
            btNextPicture.Click += new System.EventHandler(btPreNextPicture_Click);

            DoclistThumbnail.SelectedIndexChanged -= new System.EventHandler(DoclistThumbnail_SelectedIndexChanged);
            DoclistThumbnail.SelectedIndexChanged += new System.EventHandler(DoclistThumbnail_SelectedIndexChanged);
            mnRightPlay.Click -= new System.EventHandler(mnRightPlay_Click);
            mnRightPlay.Click += new System.EventHandler(mnRightPlay_Click);
            mnRightPause.Click -= new System.EventHandler(mnRightPause_Click);
            mnRightPause.Click += new System.EventHandler(mnRightPause_Click);
            mnRightStop.Click -= new System.EventHandler(mnRightStop_Click);
            mnRightStop.Click += new System.EventHandler(mnRightStop_Click);
            // The slideshow's menu comes up on a right click on the picture (pnDoc1_OnRButtonUP).
            pnDoc1.OnRButtonUP -= new _DKoDrawEvents_OnRButtonUPEventHandler(pnDoc1_OnRButtonUP);
            pnDoc1.OnRButtonUP += new _DKoDrawEvents_OnRButtonUPEventHandler(pnDoc1_OnRButtonUP);
            pnDoc1.OnLButtonDblClk -= new _DKoDrawEvents_OnLButtonDblClkEventHandler(pnDoc1_OnLButtonDblClk);
            pnDoc1.OnLButtonDblClk += new _DKoDrawEvents_OnLButtonDblClkEventHandler(pnDoc1_OnLButtonDblClk);

            // A rename whose name the list does not show as typed asks this window to refresh the list (WndProc).
            olv.SetReceiveMsgWnd(this.Handle);

            // Each table button of tabMacpic gets its own handler, in addition to the tab-level
            // Click wired in InitSoftware.
            tabMacpic.Bttable1.Click -= new System.EventHandler(this.tabMacpictable1_Click);
            tabMacpic.Bttable1.Click += new System.EventHandler(this.tabMacpictable1_Click);

            tabMacpic.Bttable2.Click -= new System.EventHandler(this.tabMacpictable2_Click);
            tabMacpic.Bttable2.Click += new System.EventHandler(this.tabMacpictable2_Click);


            // The calibration menu gets its items when it opens, not here.
            mnSelcetCalibration.Opening -= new CancelEventHandler(mnSelcetCalibration_Opening);
            mnSelcetCalibration.Opening += new CancelEventHandler(mnSelcetCalibration_Opening);
        }
        /// <summary>
        /// Opens the first selected list item from frame.PictureSavePath. Nothing happens while
        /// btPull is selected or while grabberform exists undisposed. The handler never reads e,
        /// which lets btPreNextPicture_Click pass null. Any exception ends the handler silently in
        /// the empty catch, leaving the layout in whatever state it had reached.
        /// </summary>
        private void lvDoc_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (lvDoc.SelectedItems.Count > 0)
                {
                    if (btPull.Selected)
                        return;
                    if (grabberform != null)
                        if (!grabberform.IsDisposed)
                            return;

                    FindControlSeting();
                    DoctheLowerToolbar.ChangeScreen.Bt2.Selected = true;
                    string fileName = lvDoc.SelectedItems[0].Text;
                    // The item text is treated as a name inside frame.PictureSavePath. The 260 is
                    // only the builder's starting capacity.
                    StringBuilder curDir = new StringBuilder(260);
                    curDir.Append(frame.PictureSavePath);
                    curDir.Append("\\");
                    // Extension checks ignore case because of the true argument, so "CLIP.MP4"
                    // matches ".mp4".
                    if (fileName.EndsWith(".avi", true, null) || fileName.EndsWith(".mp4", true, null))
                    {
                        // FileInfo.Name keeps only the file-name part of the item text, and
                        // Path.Combine joins it to the save folder. For "clip.mp4" the result is
                        // PictureSavePath\clip.mp4.
                        FileInfo fif = new FileInfo(fileName);
                        fileName = Path.Combine(curDir.ToString(), fif.Name);
                        // Process.Start with a file path opens the file in the program associated
                        // with its extension, and the handler returns without touching the drawing
                        // windows.
                        Process.Start(fileName);
                        return;
                    }
                    else if (fileName.EndsWith(".mkv", true, null))
                    {
                        FileInfo fif = new FileInfo(fileName);
                        fileName = Path.Combine(curDir.ToString(), fif.Name);
                        Process.Start(fileName);
                        return;
                    }
                    else if (fileName.EndsWith(".rtf", true, null))
                    {
                        fileName = Path.Combine(curDir.ToString(), fileName);
                        Process.Start(fileName);
                        return;
                    }

                    else if (fileName.EndsWith(".jpg", true, null) || fileName.EndsWith(".bmp", true, null) || fileName.EndsWith(".png", true, null) || fileName.EndsWith(".pdf", true, null) || fileName.EndsWith(".tiff", true, null))
                    {
                        if (fileName.EndsWith(".pdf", true, null))
                            fileName = Path.Combine(curDir.ToString(), fileName);
                        fileName = Path.Combine(curDir.ToString(), fileName);
                        SplitContainerEx spEx3 = this.spEx3;
                        int curWndIndex;
                        bool bl;
                        // While the thumbnail view (Bt1 or Bt0) is active, the layout switches
                        // back to the document view. The splitters become draggable, spEx3 is
                        // restored from the distances saved in frame, the list is docked right as
                        // large icons and the edit toolbars are shown.
                        if (DoclistThumbnail.Bt1.Selected || DoclistThumbnail.Bt0.Selected)
                        {
                            spEx3.EnableDragSplitterLine = spEx2.EnableDragSplitterLine = spEx1.EnableDragSplitterLine = bl = true;
                            spEx3.Panel1MinSize = frame.Before_spEx3_Panel1MinSize;
                            spEx3.SplitterDistance = frame.Before_spEx3_SplitterDistance;
                            // This stores the width to the right of the splitter. With Width 1200
                            // and SplitterDistance 900 it is 300.
                            spEx3.befor_Collapse_SplitterDistance = this.spEx3.Width - spEx3.SplitterDistance;
                            spEx3.Dock = DockStyle.Fill;
                            TabPicMes.Dock = DockStyle.Fill;
                            panelEx1.Visible = true;
                            lvDoc.Dock = DockStyle.Right;
                            lvDoc.View = View.LargeIcon;
                            DoclistThumbnail.Bt1.Selected = DoclistThumbnail.Bt0.Selected = bl = false;
                            DoctoolEdit.Visible = DoctheLowerToolbar.Visible = bl = true;
                        }
                        // The window number is the text of the selected window's label, not
                        // SelectedWindowIndex, and frame.CurFilePath and frame.rotateDegree are
                        // indexed by it. A label that is not a number throws and ends in the
                        // catch.
                        curWndIndex = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                        // The picture replaces the live video in the selected window, whichever page
                        // it is opened from.
                        if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible)
                        {
                            wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible = false;
                            SetmIPcamAPcScreenNO(curWndIndex, false);
                        }
                        wnds.KoWindows[wnds.SelectedWindowIndex].Visible = true;
                        // On the Doc page, what happens depends on whether the file is already
                        // open in this window and whether that window has unsaved changes. From
                        // any other page, the tab bar is set to index 1 and the file is loaded
                        // directly.
                        if (frame.AppMode == AppMode.Doc)
                        {
                            // With a single screen, MultipleScreen stops its video drawing and is
                            // set to working mode 4 before the document loads.
                            if (wnds.ScreenNumber == 1)
                            {
                                MultipleScreen.KoExitAnyVideoDraw();
                                MultipleScreen.KoSetWorkingMode(4);
                            }
                            // This is the same file already shown in the window. If it has unsaved
                            // changes, answer 1 from MsgFromIni2 reloads the path, and answers 0
                            // and 2 only switch to the drag tool and return. Any other answer
                            // skips the reload and continues to the calibration steps below.
                            if (fileName == frame.CurFilePath[curWndIndex])
                            {
                                // Any nonzero KoCheckModify result counts as modified.
                                bool checkResult = wnds.KoWindows[wnds.SelectedWindowIndex].KoCheckModify() == 0 ? false : true;

                                if (checkResult)
                                {
                                    switch (MsgFromIni2(CSIDL_COMMON_DESKTOPDIRECTORY))
                                    {
                                        case 1:
                                            wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, defaultScalePosition);
                                            tbResult.Text = null;
                                            PictureRefreshValueReset(fileName);
                                            curWndIndex = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                                            wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(frame.CurFilePath[curWndIndex], -1);
                                            wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 300);
                                            wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
                                            curWndIndex = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                                            frame.CurFilePath[curWndIndex] = fileName;
                                            break;
                                        case 0:
                                        case 2:
                                            DocfulldrawTool2BtDrag_Click(btDrag, null);

                                            return ;
                                    }
                                }
                                else
                                {
                                    // If the reopened file has no changes, it is not reloaded. The
                                    // view is zoomed, centred and reset, and the handler returns
                                    // with the drag tool active.
                                    wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 300);
                                    wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
                                    PictureRefreshValueReset(fileName);
                                    DocfulldrawTool2BtDrag_Click(btDrag, null);
                                    
                                    return ;
                                }
                            }
                            else
                            {
                                // This is a different file. If the window holds one with changes,
                                // MsgFromIni2(17) decides: 2 loads without saving, 1 saves first,
                                // and 0 or 3 keep the old document. An unmodified or empty window
                                // loads the new file straight away.
                                curWndIndex = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                                if (!string.IsNullOrEmpty(frame.CurFilePath[curWndIndex]))
                                {
                                    bool checkResult = wnds.KoWindows[wnds.SelectedWindowIndex].KoCheckModify() == 0 ? false : true;

                                    if (checkResult)
                                    {
                                        switch (MsgFromIni2(17))
                                        {
                                            case 0:
                                                break;
                                            case 3:
                                                break;
                                            case 2:
                                                wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, defaultScalePosition);
                                                tbResult.Text = null;
                                                PictureRefreshValueReset(fileName);
                                                wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(fileName, -1);
                                                wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 300);
                                                wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
                                                curWndIndex = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                                                frame.CurFilePath[curWndIndex] = fileName;
                                                break;
                                            case 1:
                                                wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, defaultScalePosition);
                                                tbResult.Text = null;
                                                PictureRefreshValueReset(fileName);
                                                curWndIndex = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                                                // The old document is saved to its own path and that
                                                // path is passed to olv before the window loads the
                                                // new file.
                                                KoSaveExistingFile(frame.CurFilePath[curWndIndex]);
                                                olv.WhenFileBeChangedInFolder(frame.CurFilePath[curWndIndex]);
                                                wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(fileName, -1);
                                                wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 300);
                                                wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
                                                // CurFilePath is updated only after loading, so the
                                                // save above still wrote to the old path.
                                                frame.CurFilePath[curWndIndex] = fileName;
                                                break;
                                        }
                                    }
                                    else
                                    {

                                        wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, defaultScalePosition);
                                        tbResult.Text = null;
                                        PictureRefreshValueReset(fileName);
                                        wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(fileName, -1);
                                        wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 300);
                                        wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
                                        curWndIndex = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                                        frame.CurFilePath[curWndIndex] = fileName;
                                    }
                                }
                                else
                                {

                                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, defaultScalePosition);
                                    tbResult.Text = null;
                                    PictureRefreshValueReset(fileName);
                                    wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(fileName, -1);
                                    wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 300);
                                    wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
                                    curWndIndex = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                                    frame.CurFilePath[curWndIndex] = fileName;
                                }
                            }
                            
                        }
                        else
                        {
                            // When opened from a page other than Doc, the window loads the file
                            // first and the zoom tracks are set from the KoCanvasZoom result.
                            wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, defaultScalePosition);
                            TabBarSelectedIndex = 1;
                            wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(fileName, -1);
                            // The zoom track is detached while its 5–200 range and value are set,
                            // so this update does not run DocTezoom_ValueChaned. With UI_mode 1,
                            // trackZoom copies the same range and value in the same detached way.
                            this.DoctheLowerToolbar.Tezoom.TrackValueChaned -= new System.EventHandler(this.DocTezoom_ValueChaned);
                            this.DoctheLowerToolbar.Tezoom.Max = 200;
                            this.DoctheLowerToolbar.Tezoom.Min = 5;
                            this.DoctheLowerToolbar.Tezoom.Value = wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 300);
                            wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
                            this.DoctheLowerToolbar.Tezoom.TrackValueChaned += new System.EventHandler(this.DocTezoom_ValueChaned);
                            if (UI_mode == 1)
                            {
                                trackZoom.TrackValueChaned -= new System.EventHandler(this.trackZoom_TrackValueChaned);

                                trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
                                trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
                                trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
                                trackZoom.TrackValueChaned += new System.EventHandler(this.trackZoom_TrackValueChaned);
                            }
                            // Unlike the Doc branch, this stores the path under the window number
                            // read before loading.
                            frame.CurFilePath[curWndIndex] = fileName;
                        }
                        // Runs for every branch that does not return early, including answers 0
                        // and 3 that kept the old document, so it uses whatever path CurFilePath
                        // now holds for the window.
                        AddDemarcateFromImage(frame.CurFilePath[curWndIndex]);
                        Docmeasure_cbSelsetDiaoDin_DropDown(null, null);
                        TipButton to = DoctheLowerToolbar.IPCam_BtHeightMode;
                        DoctheLowerToolbar.IPCam_BtSpeedMode.Visible = 
                        to.Visible = bl = false;
                        // Each picture opened in a window starts with rotation 0.
                        frame.rotateDegree[curWndIndex] = 0;
                    }
                    // Also reached for extensions not listed above, which only switch to the drag
                    // tool.
                    DocfulldrawTool2BtDrag_Click(btDrag, null);
                }
            }
            catch (Exception)
            {

            }

        }
        /// <summary>
        /// The previous/next picture buttons: the picture before/after the selected window's one in
        /// the list is selected there and opened as a double click opens it.
        /// </summary>
        private void btPreNextPicture_Click(object sender, EventArgs e)
        {
            string curFilePath = frame.CurFilePath[int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text)];
            string filePath = sender == btPrePictrue ? olv.GetPreFilePath(curFilePath) : olv.GetNextFilePath(curFilePath);
            // If olv returns no path, the current picture and selection stay as they are.
            if (string.IsNullOrEmpty(filePath)) return;
            lvDoc.SelectedItems.Clear();
            // The item is selected by file name only, because the double-click handler joins the
            // name to the save folder itself.
            olv.SetSlectedFromFileName(Path.GetFileName(filePath));
            // Passing null as the mouse arguments works because lvDoc_MouseDoubleClick never reads
            // them, and it opens whatever olv has just selected.
            lvDoc_MouseDoubleClick(lvDoc, null);
        }
        /// <summary>
        /// Rebuilds the menu from window 0's demarcate text each time it opens. The text is split
        /// by newlines: the first line holds a count and a minimum length, and each later line is
        /// one calibration as comma-separated fields. The menu item text is
        /// id#magnification#distance#size type, so "3,5,0.5,100,1,10,..." becomes "3#10#0.5#5",
        /// with unit code 1 mapped to mm.
        /// </summary>
        private void mnSelcetCalibration_Opening(object sender,CancelEventArgs e)
        {
            mnSelcetCalibration.Items.Clear();
            strDemarcate = wnds.KoWindows[0].KoGetDemarcate();
            if(strDemarcate !="")
            {
                    string [] strList = strDemarcate.Split('\n');
                    string [] strInfo=strList[0].Split(',');//首行校正信息
                    int N_selnumber = int.Parse(strInfo[0]);//选择的校正次数
                    float N_MinLength = StringToFloat(strInfo[1]);        

                    // The loop stops before the last part, which is empty when the text ends with
                    // a newline. "h\na\nb\n" splits into four parts, and i covers 1 and 2.
                    for (int i = 1; i < strList.Length-1; i++)
                    {
                        string[] strArray = strList[i].Split(',');
                        string m_id = strArray[0];//校正序号
                        string m_id1 = i.ToString();
                        string m_SizeType = strArray[1];//校正尺寸类型
                        string m_Distance = StringToFloat(strArray[2]).ToString();//物体距离
                        string m_PixelLen = strArray[3];//像素长度
                        string m_Unit = strArray[4];//长度单位
                        switch (int.Parse(strArray[4]))
                        {
                            case 0:
                                m_Unit = "μm";
                                break;
                            case 1:
                                m_Unit = "mm";
                                break;
                            case 2:
                                m_Unit = "cm";
                                break;
                            case 3:
                                m_Unit = "inch";
                                break;
                        }
                        string m_Magnification = strArray[5]; //放大倍数
                        // Each calibration line needs at least nine fields. A shorter line makes
                        // indexing field 8 throw out of this handler, leaving the menu partly
                        // filled.
                        string angular = strArray[8];

                        mnSelcetCalibration.Items.Add(m_id.ToString() + "#" + m_Magnification.ToString() + "#" + m_Distance.ToString() + "#" + m_SizeType.ToString());

                    }
            }
            // The marked item is found by comparing its id with DocIdflag.
            // mnSelcetCalibration_Items_Click sets DocIdflag to the clicked position plus one, so
            // the two match when ids run 1, 2, 3 in menu order.
            for (int viewInt = 0; viewInt < mnSelcetCalibration.Items.Count; viewInt++)//改变背景色（标记为已选项）
            {
                string[] InfViewInt = mnSelcetCalibration.Items[viewInt].Text.Split('#');
                if (InfViewInt[0] != null)
                {
                    if (DocIdflag.ToString() == InfViewInt[0].ToString())
                    {
                        mnSelcetCalibration.Items[viewInt].BackColor = Color.Blue;
                    }
                }
            }
            // Removing and re-adding on each opening keeps a single subscription even though this
            // runs every time the menu opens.
            mnSelcetCalibration.ItemClicked -= new ToolStripItemClickedEventHandler(mnSelcetCalibration_Items_Click);
            mnSelcetCalibration.ItemClicked += new ToolStripItemClickedEventHandler(mnSelcetCalibration_Items_Click);

        }
        /// <summary>
        /// 设置校正
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnSelcetCalibration_Items_Click(object sender,EventArgs e)
        {
            // Every item is checked. The selected one turns blue and its position plus one becomes
            // DocIdflag (the third item gives 3), which is applied to each drawing window and to
            // MultipleScreen. All other items get the menu's own back colour.
            for (int i = 0; i < mnSelcetCalibration.Items.Count; i++)
            {
                if (mnSelcetCalibration.Items[i].Selected)
                {
                    mnSelcetCalibration.Items[i].BackColor = Color.Blue;
                    DocIdflag = i + 1;//点击的Item 作为序号     
                    foreach (AxKoDraw sdr in wnds.KoWindows)
                    {
                        // A zero image width or height is replaced by 1024×768 before the
                        // calibration is applied.
                        if (igeHeigh == 0 || igeWidth == 0)
                        {
                            igeWidth = 1024;
                            igeHeigh = 768;
                        }
                       
                       
                        sdr.KoSetDemarcate(DocIdflag);//屏幕绘画校正
                    }
                 
                    MultipleScreen.KoSetDemarcate(DocIdflag);//多屏幕绘画校正
                }
                else
                {
                    mnSelcetCalibration.Items[i].BackColor = mnSelcetCalibration.BackColor;
                }
            }
        }
    }
}
