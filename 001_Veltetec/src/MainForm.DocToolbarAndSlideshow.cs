/*
 * Handles the main form's document toolbars: edit commands, object tools, list layouts, a timed
 * slideshow and screen-count layouts. Each toolbar's SelectedIndexChanged handler switches on the
 * chosen index. It then either calls a document method or sends the same entity operation or
 * function mode to every AxKoDraw in wnds.KoWindows, and afterwards to MultipleScreen. The list
 * layout methods share saved spEx3 splitter values in frame, so collapsing the list and restoring
 * it round-trip, and each clears the opposite thumbnail button. The slideshow shares
 * showpictruePath with the timer tick and the play, pause and stop menu items. Starting it saves
 * the current page, and ending it reloads that page's file from frame.CurFilePath.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Timers;
using AxKoDrawLib;
using Veltetec.oTool;
using Veltetec.oComponent;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMyParentForm, IMessageFilter
    {
        #region 组件事件
        #region ***【文件】

        /// <summary>
        /// 文件操作:from DrawToolBar.cs
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DoctoolEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // FindControlSeting runs once before the switch, and most cases call it again just
            // before or just after their own action.
            FindControlSeting();
            // The DoctoolEdit index picks the command: 0 to 11 call DocNew, DocOpen, DocSave,
            // DocSaveAs, DocCopy, DocCut, DocPaste, DocPrint, DocSaveAsPDF, DocOCR, SendEmail and
            // DocDel in that order, and 12 to 14 send entity operations to the canvases. An index
            // not listed does nothing after the first FindControlSeting.
            switch (templateTabControl1.DoctoolEdit.SelectedIndex)
            {
                case 0:
                    // Every canvas is given function mode VERTRES before DocNew runs.
                    foreach (AxKoDraw koDraw in this.wnds.KoWindows)
                    {
                        koDraw.KoSetFunctionMode(VERTRES);
                    }
                    this.FindControlSeting();
                    DocNew();

                    break;
                case 1:
                    this.FindControlSeting();
                    this.DocOpen();
                    break;
                case 2:
                    this.FindControlSeting();
                    this.DocSave();
                    break;
                case 3:
                    this.FindControlSeting();
                    DocSaveAs();
                    break;
                case 4:
                    DocCopy();
                    this.FindControlSeting();
                    break;
                case 5:
                    DocCut();
                    this.FindControlSeting();
                    break;
                case 6:
                    DocPaste();
                    this.FindControlSeting();
                    break;
                case 7:
                    this.FindControlSeting();
                    DocPrint();
                    break;
                case 8:
                    this.FindControlSeting();
                    DocSaveAsPDF();
                    break;
                case 9:
                    this.FindControlSeting();
                    DocOCR();
                    break;
                case 10:
                    this.FindControlSeting();
                    SendEmail();
                    break;
                case 11:
                    this.FindControlSeting();
                    DocDel();
                    break;
                case 12:
                    this.FindControlSeting();
                    foreach (AxKoDraw axKo in this.wnds.KoWindows)
                    {
                        // Select-all is sent to each canvas, and each is then put back in draw
                        // mode. Cases 13 and 14 follow the same pattern with cut and paste.
                        axKo.KoEntityOperate(
                            (int)enumEntityOperate.KMO_SELALL, 0);
                        axKo.KoSetFunctionMode((int)KoPageView
                            .KOD_FUNCTIONMODE.KFM_DRAW);
                    }
                    // MultipleScreen is switched to mouse state 0 before it receives the same
                    // operation as the canvases.
                    MultipleScreen.KoSetMouseState(0);
                    MultipleScreen.KoEntityOperate(
                        (int)enumEntityOperate.KMO_SELALL, 0);
                    break;
                case 13:
                    this.FindControlSeting();
                    foreach (AxKoDraw axKo in this.wnds.KoWindows)
                    {
                        // Same steps as case 12, with KMO_CUT as the operation.
                        axKo.KoEntityOperate((int)enumEntityOperate.KMO_CUT, 0);
                        axKo.KoSetFunctionMode((int)KoPageView
                            .KOD_FUNCTIONMODE.KFM_DRAW);
                    }
                    MultipleScreen.KoSetMouseState(0);
                    MultipleScreen.KoEntityOperate(
                        (int)enumEntityOperate.KMO_CUT, 0);
                    break;
                case 14:
                    this.FindControlSeting();
                    foreach (AxKoDraw axKo in this.wnds.KoWindows)
                    {
                        // Same steps as case 12, with KMO_PASTE as the operation.
                        axKo.KoEntityOperate((int)enumEntityOperate.KMO_PASTE,
                            0);
                        axKo.KoSetFunctionMode((int)KoPageView
                            .KOD_FUNCTIONMODE.KFM_DRAW);
                    }
                    MultipleScreen.KoSetMouseState(0);
                    MultipleScreen.KoEntityOperate(
                        (int)enumEntityOperate.KMO_PASTE, 0);
                    break;
            }
        }
        #endregion

        #region ***【工具】

        private void DocobjectTool_SelectedIndexChanged(object sender,
            EventArgs e)
        {
            // Cases 0 and 3 are toggles driven by their button's Selected state. Cases 1 and 2 act
            // only on the canvas at wnds.SelectedWindowIndex, while cases 4 and 5 loop over every
            // canvas.
            switch (templateTabControl1.DocobjectTool.SelectedIndex)
            {
                //光标
                case 0:
                    // When the cursor button is on, the tool controls are reset, along with
                    // fulldrawTool2 if fulltoolform exists and is not disposed. Then all canvases
                    // and MultipleScreen go to the left-top arrow mode with mouse state 0.
                    if (templateTabControl1.DocobjectTool.Bt0.Selected)
                    {
                        FindControlSeting();
                        if (fulltoolform != null)
                        {
                            if (fulltoolform.IsDisposed == false)
                            {
                                FindControl(fulltoolform.fulldrawTool2);
                            }
                        }

                        // This is set after the reset calls, so Bt0 ends up selected whatever
                        // those calls changed.
                        templateTabControl1.DocobjectTool.Bt0.Selected = true;
                        foreach (AxKoDraw axKo in this.wnds.KoWindows)
                        {
                            axKo.KoSetFunctionMode((int)KoPageView
                                .KOD_FUNCTIONMODE.KFM_LEFTTOPARROW);
                        }
                        MultipleScreen.KoSetMouseState(0);
                        MultipleScreen.KoSetFunctionMode((int)KoPageView
                            .KOD_FUNCTIONMODE.KFM_LEFTTOPARROW);
                    }
                    else
                    {
                        // Turning the cursor off falls back to drawing. Canvases go to draw mode
                        // and MultipleScreen to VERTRES with mouse state 1, the same settings case
                        // 3 applies when doodle is turned on.
                        foreach (AxKoDraw axKo in this.wnds.KoWindows)
                        {
                            axKo.KoSetFunctionMode((int)KoPageView
                                .KOD_FUNCTIONMODE.KFM_DRAW);
                        }
                        MultipleScreen.KoSetFunctionMode(VERTRES);
                        MultipleScreen.KoSetMouseState(1);
                    }
                    break;
                //删除
                case 1:
                    this.FindControlSeting();
                    // The operation goes only to the selected canvas, and to MultipleScreen after
                    // its mouse state is set to 0.
                    this.wnds.KoWindows[wnds.SelectedWindowIndex]
                        .KoEntityOperate((int)enumEntityOperate.KMO_DEL, 0);
                    MultipleScreen.KoSetMouseState(0);
                    MultipleScreen.KoEntityOperate(
                        (int)enumEntityOperate.KMO_DEL, 0);
                    break;
                //撤销
                case 2:
                    this.FindControlSeting();
                    // Undo follows the same single-canvas path as the delete case.
                    this.wnds.KoWindows[wnds.SelectedWindowIndex]
                        .KoEntityOperate((int)enumEntityOperate.KMO_UNDO, 0);
                    MultipleScreen.KoSetMouseState(0);
                    MultipleScreen.KoEntityOperate(
                        (int)enumEntityOperate.KMO_UNDO, 0);
                    break;
                //涂鸦
                case 3:
                    // Mirror of case 0: on selects drawing on every canvas, and off falls back to
                    // the arrow mode with mouse state 0.
                    if (templateTabControl1.DocobjectTool.Bt3.Selected)
                    {
                        FindControlSeting();
                        if (fulltoolform != null)
                        {
                            if (fulltoolform.IsDisposed == false)
                            {
                                FindControl(fulltoolform.fulldrawTool2);
                            }
                        }

                        templateTabControl1.DocobjectTool.Bt3.Selected = true;
                        foreach (AxKoDraw axKo in this.wnds.KoWindows)
                        {
                            axKo.KoSetFunctionMode((int)KoPageView
                                .KOD_FUNCTIONMODE.KFM_DRAW);
                        }
                        MultipleScreen.KoSetFunctionMode(VERTRES);
                        MultipleScreen.KoSetMouseState(1);
                    }
                    else
                    {
                        foreach (AxKoDraw axKo in this.wnds.KoWindows)
                        {
                            axKo.KoSetFunctionMode((int)KoPageView
                                .KOD_FUNCTIONMODE.KFM_LEFTTOPARROW);
                        }
                        MultipleScreen.KoSetMouseState(0);
                        MultipleScreen.KoSetFunctionMode((int)KoPageView
                                .KOD_FUNCTIONMODE.KFM_LEFTTOPARROW);
                    }
                    break;
                //复制
                case 4:
                    this.FindControlSeting();
                    // KMO_CUT is sent to every canvas and then to MultipleScreen. Unlike cases 12
                    // to 14 of DoctoolEdit, the canvases keep their current function mode here.
                    foreach (AxKoDraw axKo in this.wnds.KoWindows)
                    {
                        axKo.KoEntityOperate((int)enumEntityOperate.KMO_CUT, 0);
                    }
                    MultipleScreen.KoSetMouseState(0);
                    MultipleScreen.KoEntityOperate(
                        (int)enumEntityOperate.KMO_CUT, 0);
                    break;
                //粘贴
                case 5:
                    this.FindControlSeting();
                    // KMO_PASTE is sent to every canvas and then to MultipleScreen, again without
                    // changing the canvases' function mode.
                    foreach (AxKoDraw axKo in this.wnds.KoWindows)
                    {
                        axKo.KoEntityOperate((int)enumEntityOperate.KMO_PASTE,
                            0);
                    }
                    MultipleScreen.KoSetMouseState(0);
                    MultipleScreen.KoEntityOperate(
                        (int)enumEntityOperate.KMO_PASTE, 0);
                    break;

            }
        }
        #endregion





        #region ***文档

        /// <summary>
        /// Docthumbnail_tColumn
        /// </summary>
        private void DoclistViewDetails()
        {
            // Bt0 and Bt1 of DoclistThumbnail act as two toggles that share one expanded list
            // layout. Every canvas is put in draw mode first, whichever way the toggle goes.
            foreach (AxKoDraw axKo in this.wnds.KoWindows)
            {
                axKo.KoSetFunctionMode((int)KoPageView
                    .KOD_FUNCTIONMODE.KFM_DRAW);
            }
            // With Bt0 on, all three splitters are locked. The list is expanded to fill the panel
            // unless Bt1 already did so, in which case only the view changes.
            if (templateTabControl1.DoclistThumbnail.Bt0.Selected)
            {
                spEx1.EnableDragSplitterLine =
                    spEx2.EnableDragSplitterLine =
                    spEx3.EnableDragSplitterLine = false;
                if (templateTabControl1.DoclistThumbnail.Bt1.Selected)
                {
                    lvDoc.View = View.Details;
                }
                else
                {
                    // spEx3's sizes are saved only when they are not both zero, so collapsing an
                    // already collapsed layout does not overwrite the saved values with zeros. For
                    // example, a min size of 120 and a distance of 400 stay in frame while spEx3
                    // is set to 0 and 0.
                    if (spEx3.Panel1MinSize != 0 || spEx3.SplitterDistance != 0)
                    {
                        frame.Before_spEx3_Panel1MinSize = spEx3.Panel1MinSize;
                        frame.Before_spEx3_SplitterDistance =
                            spEx3.SplitterDistance;
                    }
                    // The tabMacpic table button handler is invoked directly before spEx3 is
                    // collapsed.
                    tabMacpic.Bttable1_Click(tabMacpic.Bttable1, null);
                    spEx3.Panel1MinSize = 0;
                    spEx3.SplitterDistance = 0;
                    spEx3.Dock = DockStyle.Fill;
                    TabPicMes.Dock = DockStyle.Fill;
                    panelEx1.Visible = false;
                    lvDoc.Dock = DockStyle.Fill;
                    lvDoc.View = View.Details;
                    lvDoc.SmallImageList.ImageSize = new Size(1, 1);
                    // The lower document toolbar and its edit strip are hidden while the list
                    // fills the panel.
                    DoctheLowerToolbar.DoctoolEdit.Visible = DoctheLowerToolbar
                        .Visible = false;
                }
            }
            else
            {
                // With Bt0 off, the splitters are unlocked and spEx3 is restored from the values
                // saved in frame.
                spEx1.EnableDragSplitterLine =
                    spEx2.EnableDragSplitterLine =
                    spEx3.EnableDragSplitterLine = true;
                spEx3.Panel1MinSize = frame.Before_spEx3_Panel1MinSize;
                spEx3.SplitterDistance = frame.Before_spEx3_SplitterDistance;
                // This stores the width of the area right of the splitter. For a width of 1200 and
                // a distance of 900 it is 300.
                spEx3.befor_Collapse_SplitterDistance =
                    spEx3.Width - spEx3.SplitterDistance;
                spEx3.Dock = DockStyle.Fill;
                TabPicMes.Dock = DockStyle.Fill;
                panelEx1.Visible = true;
                lvDoc.View = View.LargeIcon;
                lvDoc.SmallImageList.ImageSize = new Size(1, 1);
                DoctheLowerToolbar.DoctoolEdit.Visible = DoctheLowerToolbar
                    .Visible = true;
            }
            // Bt1 is always cleared, so after this call only Bt0 can remain selected, and a later
            // Bt1 press takes the full collapse path.
            templateTabControl1.DoclistThumbnail.Bt1.Selected = false;
        }
        /// <summary>
        /// Same as DoclistViewDetails with the roles of Bt0 and Bt1 swapped, and LargeIcon as the
        /// view in both branches.
        /// </summary>
        private void DoclistViewLargeIcon()
        {
            foreach (AxKoDraw axKo in this.wnds.KoWindows)
            {
                axKo.KoSetFunctionMode((int)KoPageView
                    .KOD_FUNCTIONMODE.KFM_DRAW);
            }
            if (templateTabControl1.DoclistThumbnail.Bt1.Selected)
            {
                spEx1.EnableDragSplitterLine =
                    spEx2.EnableDragSplitterLine =
                    spEx3.EnableDragSplitterLine = false;
                if (templateTabControl1.DoclistThumbnail.Bt0.Selected)
                {
                    lvDoc.View = View.LargeIcon;
                }
                else
                {
                    if (spEx3.Panel1MinSize != 0 || spEx3.SplitterDistance != 0)
                    {
                        frame.Before_spEx3_Panel1MinSize = spEx3.Panel1MinSize;
                        frame.Before_spEx3_SplitterDistance =
                            spEx3.SplitterDistance;
                    }
                    tabMacpic.Bttable1_Click(tabMacpic.Bttable1, null);
                    spEx3.Panel1MinSize = 0;
                    spEx3.SplitterDistance = 0;
                    // spEx3's distance was just set to 0, so this stores the full width, for
                    // example 1200 for a 1200-pixel-wide spEx3.
                    spEx3.befor_Collapse_SplitterDistance =
                        spEx3.Width - spEx3.SplitterDistance;
                    spEx3.Dock = DockStyle.Fill;
                    TabPicMes.Dock = DockStyle.Fill;
                    panelEx1.Visible = false;
                    lvDoc.Dock = DockStyle.Fill;
                    lvDoc.View = View.LargeIcon;
                    lvDoc.SmallImageList.ImageSize = new Size(1, 1);
                    DoctheLowerToolbar.DoctoolEdit.Visible = DoctheLowerToolbar
                        .Visible = false;
                }
            }
            else
            {
                spEx1.EnableDragSplitterLine =
                    spEx2.EnableDragSplitterLine =
                    spEx3.EnableDragSplitterLine = true;
                // These restore the spEx3 sizes saved when the list was expanded, as in the
                // Details method.
                spEx3.Panel1MinSize = frame.Before_spEx3_Panel1MinSize;
                spEx3.SplitterDistance = frame.Before_spEx3_SplitterDistance;
                spEx3.befor_Collapse_SplitterDistance =
                    spEx3.Width - spEx3.SplitterDistance;
                spEx3.Dock = DockStyle.Fill;
                panelEx1.Visible = true;
                lvDoc.View = View.LargeIcon;
                lvDoc.SmallImageList.ImageSize = new Size(1, 1);
                DoctheLowerToolbar.DoctoolEdit.Visible = DoctheLowerToolbar
                    .Visible = true;
            }
            // Bt0 is cleared here, the counterpart of the Bt1 clear in DoclistViewDetails.
            templateTabControl1.DoclistThumbnail.Bt0.Selected = false;
        }
        private void DocSlideshow()
        {

            // If either list toggle is on, the normal layout is restored first, with the list
            // docked to the right, and both toggles are cleared.
            if (templateTabControl1.DoclistThumbnail.Bt1.Selected || templateTabControl1.DoclistThumbnail.Bt0.Selected)
            {
                spEx1.EnableDragSplitterLine =
                    spEx2.EnableDragSplitterLine =
                    spEx3.EnableDragSplitterLine = true;
                spEx3.Panel1MinSize = frame.Before_spEx3_Panel1MinSize;
                spEx3.SplitterDistance = frame.Before_spEx3_SplitterDistance;
                spEx3.befor_Collapse_SplitterDistance =
                    spEx3.Width - spEx3.SplitterDistance;
                spEx3.Dock = DockStyle.Fill;
                lvDoc.Dock = DockStyle.Right;
                lvDoc.View = View.LargeIcon;
                TabPicMes.Dock = DockStyle.Fill;
                panelEx1.Visible = true;
                templateTabControl1.DoclistThumbnail.Bt0.Selected = templateTabControl1.DoclistThumbnail.Bt1.Selected = false;
                DoctheLowerToolbar.DoctoolEdit.Visible = DoctheLowerToolbar.Visible = true;
            }

            // showpictruePath is the slide cursor shared with the timer tick. An empty result
            // leaves the timer untouched, and nothing starts.
            showpictruePath = olv.GetFirstFilePath();
            if (!string.IsNullOrEmpty(showpictruePath))
            {
                // A drawing on a page with no file could not be reloaded after the show (the page
                // would come back blank): it is to be saved first.
                if (string.IsNullOrEmpty(frame.CurFilePath[Int32.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text)]) && wnds.KoWindows[wnds.SelectedWindowIndex].KoCheckModify() != 0)
                {
                    // Message 30 from the ini text is shown, and the method returns without
                    // starting the timer.
                    MsgFromIni2(30);
                    return;
                }
                // Removing the handler before adding it keeps a single subscription when the show
                // is started again. The -= with a new delegate works because delegates compare
                // equal by target and method.
                timerSlideshow.Elapsed -= new ElapsedEventHandler(timerSlideshow_Tick);
                timerSlideshow.Elapsed += new ElapsedEventHandler(timerSlideshow_Tick);
                timerSlideshow.AutoReset = true;
                // Each slide stays three seconds.
                timerSlideshow.Interval = 3000;
                timerSlideshow.Enabled = true;
                // The selected window's label text is parsed as its page number, which indexes
                // frame.CurFilePath. A non-numeric label makes Int32.Parse throw.
                var index = Int32.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                // Saving to the page's own path lets the tick's end branch and mnRightStop restore
                // the page by reloading this same file.
                wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(frame.CurFilePath[index], 0);
                wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFullScreen(1);
            }
        }

        /// <summary>
        /// Each tick shows showpictruePath in the selected canvas and then advances the cursor.
        /// Once GetNextFilePath yields a null or empty path, the following tick ends the show, so
        /// the last slide also stays for one interval.
        /// </summary>
        void timerSlideshow_Tick(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(showpictruePath))
            {
                // Paths ending in .rtf, .avi, .mp4 or .mkv are not loaded, but the cursor still
                // advances past them. The comparison is case-sensitive, so an upper-case ".MP4"
                // takes the loading branch.
                if (Path.GetExtension(showpictruePath) != ".rtf" && Path.GetExtension(showpictruePath) != ".avi" && Path.GetExtension(showpictruePath) != ".mp4" && Path.GetExtension(showpictruePath) != ".mkv")
                {
                    // Load sequence, also used when the show ends: the scale parameter, then the
                    // new document, then the zoom, then centring.
                    this.wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0,
                     defaultScalePosition);
                    this.wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(
                        showpictruePath, -1);
                    wnds.KoWindows[wnds.SelectedWindowIndex]
                                        .KoCanvasZoom(-1, 300);
                    wnds.KoWindows[wnds.SelectedWindowIndex]
                        .KoCenterCanvas(0);
                }
                // The cursor moves to the file after the current one in olv.
                showpictruePath = olv.GetNextFilePath(showpictruePath);
            }
            else
            {
                // End of show: leave full screen, reload the page's saved file, then stop the
                // timer and drop the handler, so a later DocSlideshow subscribes afresh.
                this.wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFullScreen(0);
                var index = Int32.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                this.wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0,
                        defaultScalePosition);
                this.wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(
                    frame.CurFilePath[index], -1);
                wnds.KoWindows[wnds.SelectedWindowIndex]
                                        .KoCanvasZoom(-1, 300);
                wnds.KoWindows[wnds.SelectedWindowIndex]
                    .KoCenterCanvas(0);
                showpictruePath = null;
                timerSlideshow.Enabled = false;
                timerSlideshow.Stop();
                timerSlideshow.Elapsed -= new ElapsedEventHandler(timerSlideshow_Tick);
            }
        }

        private void mnRightPlay_Click(object sender, EventArgs e)
        {
            // Resumes ticking from the current showpictruePath. The handler stays subscribed while
            // the show is paused.
            mnRightPause.Enabled = true;
            mnRightPlay.Enabled = false;
            timerSlideshow.Start();
        }

        private void mnRightPause_Click(object sender, EventArgs e)
        {
            // Pausing keeps showpictruePath, so Play continues with the next slide.
            mnRightPause.Enabled = false;
            mnRightPlay.Enabled = true;
            timerSlideshow.Stop();
        }

        private void btTabPicMes_1_Click(object sender, EventArgs e)
        {
            // These two buttons switch between the document list and the result text box. In
            // UI_mode 1 neither one changes anything.
            if (UI_mode != 1)
            {
                lvDoc.Visible = true;
                tbResult.Visible = false;
            }
        }

        private void btTabPicMes_2_Click(object sender, EventArgs e)
        {
            if (UI_mode != 1)
            {
                lvDoc.Visible = false;
                tbResult.Visible = true;
            }
        }

        private void mnRightStop_Click(object sender, EventArgs e)
        {
            // The menu items are set to the playing state, pause enabled and play disabled, the
            // same state mnRightPlay leaves them in.
            mnRightPause.Enabled = true;
            mnRightPlay.Enabled = false;

            // The path is cleared first, so a tick that still fires takes the end-of-show branch
            // instead of loading another slide.
            showpictruePath = null;
            this.wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFullScreen(0);

            // Same restore steps as the tick's end branch, reloading the file that was saved when
            // the show began.
            var index = Int32.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
            this.wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0,
                        defaultScalePosition);
            this.wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(
                frame.CurFilePath[index], -1);
            wnds.KoWindows[wnds.SelectedWindowIndex]
                                    .KoCanvasZoom(-1, 300);
            wnds.KoWindows[wnds.SelectedWindowIndex]
                .KoCenterCanvas(0);
            timerSlideshow.Stop();
            timerSlideshow.Elapsed -= new ElapsedEventHandler(timerSlideshow_Tick);
        }
        private void DoclistThumbnail_SelectedIndexChanged(object sender,
            EventArgs e)
        {

            FindControlSeting();
            // 0 and 1 toggle the Details and LargeIcon layouts, and 2 starts the slideshow. Any
            // other index only runs FindControlSeting.
            switch (templateTabControl1.DoclistThumbnail.SelectedIndex)
            {
                case 0:
                    DoclistViewDetails();
                    break;
                case 1:
                    DoclistViewLargeIcon();
                    break;
                case 2:
                    DocSlideshow();
                    break;
            }
        }
        #endregion

        #region ***【屏数】

        /// <summary>
        /// 一屏幕：复位显示画面。
        /// </summary>
        /// <param name="frame"></param>
        private void DocOnScreen(FrameClass frame)
        {

            // Single-screen layout: it enables the measure and video settings controls that the
            // two- and four-screen layouts disable.
            DoctheLowerToolbar.Bt1Screen.Selected = true;
            ssIsSetingInit();
            wnds.ScreenNumber = 1;
            btMeause_t.Visible = btMeause_t.Enabled = plPage13.Enabled =
                this.videoParam.Enabled = btVideoSetting.Enabled =
                btCameraList.Enabled = true;
            btMeause_t.BringToFront();
            //循环查看画面层，重新设置大小
            foreach (int i in wnds.VisibleWindowIndex)
            {
                // Windows showing live video get a zoom, a centre and a second zoom with first
                // argument 0. The camera adjustment buttons are enabled only if a visible window
                // shows video; otherwise they keep their previous state.
                if (wnds.VideoSourPlayerlist[i].Visible)
                {
                    wnds.KoWindows[i].KoCanvasZoom(-1, MAX_PULL_ADDR_NUM);
                    wnds.KoWindows[i].KoCenterCanvas(0);
                    wnds.KoWindows[i].KoCanvasZoom(0, MAX_PULL_ADDR_NUM);
                    btCorross.Enabled = btqiaozhinsheng.Enabled =
                        btautoqiaozhinsheng.Enabled = btpinjin.Enabled =
                        btpinjinAuto.Enabled = btAutoFocus.Enabled =
                        btLighting.Enabled = true;
                }
                else
                {
                    wnds.KoWindows[i].KoCanvasZoom(-1, MAX_PULL_ADDR_NUM);
                    wnds.KoWindows[i].KoCenterCanvas(0);
                }
            }
            // The combined MultipleScreen canvas is zoomed after every visible window has been
            // reset.
            MultipleScreen.KoCanvasTransitionZoom(MAX_PULL_ADDR_NUM, -1);
            // The camera list button is re-enabled only when mTeacherStatus is Cammera. The two-
            // and four-screen layouts disable it under the same condition.
            if (mTeacherStatus == TeacherStatus.Cammera)
            {
                btRighTop_tList.Enabled = true;
            }
        }

        /// <summary>
        /// 二屏幕：复位显示画面。
        /// </summary>
        /// <param name="frame"></param>
        private void DocTwoScreen(FrameClass frame)
        {
            // Two-screen layout: the measure button is shown but disabled together with the video
            // settings, drawing is selected through btDianPingDraw, and the camera adjustment
            // buttons are disabled.
            DoctheLowerToolbar.Bt2Screen.Selected = true;
            ssIsSetingInit();
            wnds.ScreenNumber = 2;
            btMeause_t.Visible = true;
            btMeause_t.Enabled = plPage13.Enabled =
                this.videoParam.Enabled = btVideoSetting.Enabled =
                btCameraList.Enabled = false;
            // The draw button's click handler is called directly, and the button is then marked
            // selected.
            btDianPingDraw_Click(btDianPingDraw, null);
            btDianPingDraw.Selected = true;
            btCorross.Enabled = btqiaozhinsheng.Enabled =
                btautoqiaozhinsheng.Enabled = btpinjin.Enabled =
                btpinjinAuto.Enabled = btAutoFocus.Enabled =
                btLighting.Enabled = false;
            foreach (int i in wnds.VisibleWindowIndex)
            {
                if (wnds.VideoSourPlayerlist[i].Visible)
                {
                    wnds.KoWindows[i].KoCanvasZoom(-1, MAX_PULL_ADDR_NUM);
                    wnds.KoWindows[i].KoCenterCanvas(0);
                    wnds.KoWindows[i].KoCanvasZoom(0, MAX_PULL_ADDR_NUM);
                }
                else
                {
                    // A window without video is cleared to an empty document, and its page entry
                    // in the passed frame.CurFilePath is emptied. If that page is drawn on
                    // afterwards, DocSlideshow asks for a save before starting.
                    var index = Int32.Parse(wnds.listLabel[i].Text);
                    wnds.KoWindows[i].KoNewDocument(string.Empty, -1);
                    frame.CurFilePath[index] = string.Empty;
                    wnds.KoWindows[i].KoCanvasZoom(-1, MAX_PULL_ADDR_NUM);
                    wnds.KoWindows[i].KoCenterCanvas(0);
                }
            }
            // Here the MultipleScreen transition zoom runs only when the form is maximized, unlike
            // the one-, six- and nine-screen layouts.
            if (WindowState == FormWindowState.Maximized)
            {
                MultipleScreen.KoCanvasTransitionZoom(MAX_PULL_ADDR_NUM, -1);
            }
            // With WifiMode "1", KeyCheckoThread is aborted if it exists. The reference is kept,
            // so it is not null on the next layout change.
            if (frame.WifiMode == "1")
            {
                if (KeyCheckoThread != null)
                {
                    KeyCheckoThread.Abort();
                }
            }
            if (mTeacherStatus == TeacherStatus.Cammera)
            {
                btRighTop_tList.Enabled = false;
            }
            // IPcammVisbleDisplay runs last, after the window count and every visible canvas are
            // set.
            IPcammVisbleDisplay();
        }

        /// <summary>
        /// 将所有页转换为适用于屏幕的大小
        /// </summary>
        /// <param name="Windno"></param>
        private void allVideoSourPlayerlistFitsize(int Windno)
        {
            // Handles one window index. It records the video player's current client rectangle as
            // PreRegion and switches that camera entry to FitSize. It does nothing when the player
            // is hidden or SaveWificam holds null at that index.
            if (wnds.VideoSourPlayerlist[Windno].Visible)
            {
                if ((SaveWificam[Windno] != null))
                {
                    SaveWificam[Windno].PreRegion =
                        wnds.VideoSourPlayerlist[Windno].ClientRectangle;
                    SaveWificam[Windno].WndMode = ZoomMode.FitSize;
                }
            }
        }

        /// <summary>
        /// 四屏幕
        /// </summary>
        private void DocFourScreen(FrameClass frame)
        {
            // Same steps as DocTwoScreen, with four screens and Bt4Screen marked selected.
            DoctheLowerToolbar.Bt4Screen.Selected = true;
            ssIsSetingInit();
            wnds.ScreenNumber = 4;
            btMeause_t.Visible = true;
            btMeause_t.Enabled = plPage13.Enabled =
                this.videoParam.Enabled = btVideoSetting.Enabled =
                btCameraList.Enabled = false;
            btDianPingDraw_Click(btDianPingDraw, null);
            btDianPingDraw.Selected = true;
            btCorross.Enabled = btqiaozhinsheng.Enabled =
                btautoqiaozhinsheng.Enabled = btpinjin.Enabled =
                btpinjinAuto.Enabled = btAutoFocus.Enabled =
                btLighting.Enabled = false;
            foreach (int i in wnds.VisibleWindowIndex)
            {
                if (wnds.VideoSourPlayerlist[i].Visible)
                {
                    wnds.KoWindows[i].KoCanvasZoom(-1, MAX_PULL_ADDR_NUM);
                    wnds.KoWindows[i].KoCenterCanvas(0);
                    wnds.KoWindows[i].KoCanvasZoom(0, MAX_PULL_ADDR_NUM);
                }
                else
                {
                    var index = Int32.Parse(wnds.listLabel[i].Text);
                    wnds.KoWindows[i].KoNewDocument(string.Empty, -1);
                    frame.CurFilePath[index] = string.Empty;
                    wnds.KoWindows[i].KoCanvasZoom(-1, MAX_PULL_ADDR_NUM);
                    wnds.KoWindows[i].KoCenterCanvas(0);
                }
            }
            if (WindowState == FormWindowState.Maximized)
            {
                MultipleScreen.KoCanvasTransitionZoom(MAX_PULL_ADDR_NUM, -1);
            }
            if (frame.WifiMode == "1")
            {
                if (KeyCheckoThread != null)
                {
                    KeyCheckoThread.Abort();
                }
            }
            if (mTeacherStatus == TeacherStatus.Cammera)
            {
                btRighTop_tList.Enabled = false;
            }
            IPcammVisbleDisplay();
        }

        /// <summary>
        /// 六屏幕
        /// </summary>
        private void DocSixScreen(FrameClass frame)
        {
            // Six-screen layout: unlike two and four, it leaves control enabling alone, and
            // non-video windows keep their documents and file paths. Only zoom and centring are
            // reset.
            DoctheLowerToolbar.Bt6Screen.Selected = true;
            ssIsSetingInit();
            wnds.ScreenNumber = 6;
            foreach (int i in wnds.VisibleWindowIndex)
            {
                if (wnds.VideoSourPlayerlist[i].Visible)
                {
                    wnds.KoWindows[i].KoCanvasZoom(-1, MAX_PULL_ADDR_NUM);
                    wnds.KoWindows[i].KoCenterCanvas(0);
                    wnds.KoWindows[i].KoCanvasZoom(0, MAX_PULL_ADDR_NUM);
                }
                else
                {
                    wnds.KoWindows[i].KoCanvasZoom(-1, MAX_PULL_ADDR_NUM);
                    wnds.KoWindows[i].KoCenterCanvas(0);
                }
            }
            // The MultipleScreen transition zoom runs here whatever the window state.
            MultipleScreen.KoCanvasTransitionZoom(MAX_PULL_ADDR_NUM, -1);
            if (frame.WifiMode == "1")
            {
                if (KeyCheckoThread != null)
                {
                    KeyCheckoThread.Abort();
                }
            }
            IPcammVisbleDisplay();
        }

        /// <summary>
        /// 九屏幕
        /// </summary>
        private void DocNineScreen(FrameClass frame)
        {
            // Same steps as DocSixScreen, with nine screens and Bt9Screen marked selected.
            DoctheLowerToolbar.Bt9Screen.Selected = true;
            ssIsSetingInit();
            wnds.ScreenNumber = 9;
            foreach (int i in wnds.VisibleWindowIndex)
            {
                if (wnds.VideoSourPlayerlist[i].Visible)
                {
                    wnds.KoWindows[i].KoCanvasZoom(-1, MAX_PULL_ADDR_NUM);
                    wnds.KoWindows[i].KoCenterCanvas(0);
                    wnds.KoWindows[i].KoCanvasZoom(0, MAX_PULL_ADDR_NUM);
                }
                else
                {
                    wnds.KoWindows[i].KoCanvasZoom(-1, MAX_PULL_ADDR_NUM);
                    wnds.KoWindows[i].KoCenterCanvas(0);
                }
            }
            MultipleScreen.KoCanvasTransitionZoom(MAX_PULL_ADDR_NUM, -1);
            if (frame.WifiMode == "1")
            {
                if (KeyCheckoThread != null)
                {
                    KeyCheckoThread.Abort();
                }
            }
            IPcammVisbleDisplay();
        }
        #endregion
        #endregion
    }
}
