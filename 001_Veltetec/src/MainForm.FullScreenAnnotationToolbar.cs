/*
 * Prepares the small annotation toolbar form, fulltoolform, for full-screen drawing over either
 * live video or a document, through the single entry point FullToolFormInit. The method first does
 * setup shared by every mode: it hides the form off-screen at one pixel, applies fonts and a fixed
 * gray palette, loads localized captions, and attaches tooltip, mouse and closing handlers. It
 * then branches on frame.AppMode and frame.StartMode. The video-booth path restores line width and
 * type, wires the plain-named handlers and, when a camera is selected, prepares the VideoDraw
 * engine. The document path does the same with Doc-prefixed handlers and the MultipleScreen
 * engine, and every handler is detached before it is attached so repeated calls leave one
 * subscription each.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO.Ports;
using System.Management.Instrumentation;
using System.Windows.Forms;
using Veltetec.oTool;
using Veltetec.oComponent;
using AForge.Video;
using Veltetec;
using OpenCvSharp;
using AxKoDrawLib;
using System.Windows.Forms.VisualStyles;
using System.Numerics;
using System.ComponentModel.Design;
using ThoughtWorks.QRCode.Codec;
using NPOI.SS.Formula.Functions;
using NPOI.HPSF;
using NPOI.HSSF.Record;
using System.Data.SqlTypes;
using log4net;
using Point = System.Drawing.Point;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Rebuilds the toolbar's state from frame settings and this form's flags each time it is
        /// called, so it can run again whenever the mode changes. Only two combinations get
        /// mode-specific setup: AppMode.Video with StartMode.Booth, and AppMode.Doc with any start
        /// mode. Any other combination, for example Video with a non-Booth start, stops after the
        /// shared setup and leaves the line menus, the color button and the tool Click handlers as
        /// an earlier call left them. wnds.SelectedWindowIndex must point at an existing entry of
        /// VideoSourPlayerlist, because both the measure check and the document branch read that
        /// entry.
        /// </summary>
        public void FullToolFormInit()
        {
            // Parks the form at a negative desktop position and shrinks it to one pixel square, so
            // it stays out of view while it is configured. Nothing in this method moves it back or
            // restores its size, so another step has to place it before the toolbar can be seen.
            fulltoolform.Location = new Point(-1200, -1200);
            fulltoolform.Width = 1;
            fulltoolform.Height = 1;
            // Only the form and its direct children get frame.CurFont here. A foreach over
            // Controls does not descend into nested containers, which is why the buttons inside
            // the flow-layout panel get the same font in a separate loop further down.
            fulltoolform.Font = frame.CurFont;
            foreach (Control item in fulltoolform.Controls)
            {
                // Every direct child is overwritten regardless of the font it had before, so a
                // font set on one of these controls in the designer does not survive a call to
                // this method.
                item.Font = frame.CurFont;
            }
            // These colors copy the main form's palette, but the fixed grays set after the tooltip
            // wiring overwrite fulltoolform.BackColor and both colors of fulldrawTool2. Only
            // fulltoolform.ForeColor keeps the value copied here, so changing the main form's
            // ForeColor still affects the toolbar form's text.
            fulltoolform.BackColor = this.BackColor;
            fulltoolform.ForeColor = this.ForeColor;
            // The toolbar control gets the same two colors as the form here, but both values are
            // replaced a few steps later by the fixed white and light gray palette.
            fulltoolform.fulldrawTool2.BackColor = this.BackColor;
            fulltoolform.fulldrawTool2.ForeColor = this.ForeColor;

            //文件批注编辑状态，变色
            IsMJWifiSystemDocEdit = false;

            // The return-line and resize buttons are shown in every mode. The Click handlers that
            // give them behaviour are attached only inside the video and document branches below,
            // so in other modes the buttons are visible but keep whatever handlers an earlier call
            // attached.
            this.fulltoolform.fulldrawTool2.BtTRetLine.Visible = true;
            fulltoolform.fulldrawTool2.BtefModifyReSize.Visible = true;

            //投影仪投影时候的文件批注或者视频批注时文件批注样式
            if (!wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible)
            {
                // The two tests differ in StartMode, so at most one of them runs. Together they
                // show BtMeasure in document mode either for a non-Booth start, or for a Booth
                // start on exactly one screen; for example, a Booth start with ScreenNumber 2
                // shows no measure button from here. When neither test holds, BtMeasure's
                // visibility and click handler stay as they were.
                if ((frame.StartMode != StartMode.Booth) && (frame.AppMode == AppMode.Doc))
                {
                    // Removing the handler before adding it keeps exactly one subscription.
                    // Removing a delegate that is not subscribed does nothing, and two delegates
                    // for the same method on the same instance compare equal, so the pair gives
                    // the same result on the first call and on every later one.
                    fulltoolform.fulldrawTool2.BtMeasure.Click -= new System.EventHandler(fulldrawTool2BtMeasure_Click);
                    fulltoolform.fulldrawTool2.BtMeasure.Click += new System.EventHandler(fulldrawTool2BtMeasure_Click);
                    // Visibility is only ever turned on here; no step in this method hides
                    // BtMeasure, so a measure button shown by an earlier call stays visible when a
                    // later call takes a branch that does not show it.
                    fulltoolform.fulldrawTool2.BtMeasure.Visible = true;
                    IsMJWifiSystemDocEdit = false;
                }
                // Same wiring as the non-Booth case. The added ScreenNumber check limits the Booth
                // start to a single screen; with two or more screens a Booth start skips this
                // block.
                if ((frame.StartMode == StartMode.Booth) && (frame.AppMode == AppMode.Doc) && (wnds.ScreenNumber == 1))
                {
                    fulltoolform.fulldrawTool2.BtMeasure.Click -= new System.EventHandler(fulldrawTool2BtMeasure_Click);
                    fulltoolform.fulldrawTool2.BtMeasure.Click += new System.EventHandler(fulldrawTool2BtMeasure_Click);
                    fulltoolform.fulldrawTool2.BtMeasure.Visible = true;
                    IsMJWifiSystemDocEdit = false;
                }
            }


            // Each caption is looked up in the language data by section "fulldrawTool" and a key
            // made of "Text_" and the control's name, so renaming a button also requires renaming
            // its key.
            fulltoolform.fulldrawTool2.btmin.Text = oLang.oReadLangFromIni("fulldrawTool", "Text_btmin");
            fulltoolform.fulldrawTool2.BtPencil.Text = oLang.oReadLangFromIni("fulldrawTool", "Text_BtPencil");
            fulltoolform.fulldrawTool2.Bteraser.Text = oLang.oReadLangFromIni("fulldrawTool", "Text_Bteraser");
            fulltoolform.fulldrawTool2.BtAllell.Text = oLang.oReadLangFromIni("fulldrawTool", "Text_BtAllell");
            fulltoolform.fulldrawTool2.Btline.Text = oLang.oReadLangFromIni("fulldrawTool", "Text_Btline");
            fulltoolform.fulldrawTool2.Btcolor.Text = oLang.oReadLangFromIni("fulldrawTool", "Text_Btcolor");
            fulltoolform.fulldrawTool2.BtShape.Text = oLang.oReadLangFromIni("fulldrawTool", "Text_BtShape");
            fulltoolform.fulldrawTool2.BtDrag.Text = oLang.oReadLangFromIni("fulldrawTool", "Text_BtDrag");
            fulltoolform.fulldrawTool2.BtSave.Text = oLang.oReadLangFromIni("fulldrawTool", "Text_BtSave");
            fulltoolform.fulldrawTool2.Btlinetype.Text = oLang.oReadLangFromIni("fulldrawTool", "Text_Btlinetype");
            // Keys keep the control names exactly as they are, including BtYingYuangbi and
            // Btzhixian, so the language data has to use the same spelling.
            fulltoolform.fulldrawTool2.BtYingYuangbi.Text = oLang.oReadLangFromIni("fulldrawTool", "Text_BtYingYuangbi");
            fulltoolform.fulldrawTool2.Btzhixian.Text = oLang.oReadLangFromIni("fulldrawTool", "Text_Btzhixian");
            fulltoolform.fulldrawTool2.BtVideoFullScreenExit.Text = oLang.oReadLangFromIni("fulldrawTool", "Text_BtVideoFullScreenExit");
            // The return-line button reuses the tooltip text of the regular drawing toolbar, from
            // section "drawTool" and key "ToolTipText_bt8", instead of a fulldrawTool key, so both
            // toolbars show the same wording for this tool.
            fulltoolform.fulldrawTool2.BtTRetLine.Text = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt8");

            // These four captions are copied from matching buttons of the object, document-object
            // and video toolbars instead of being read from the language data. They follow
            // whatever text those toolbars show at this moment, so those toolbars must have their
            // captions set before this method runs.
            fulltoolform.fulldrawTool2.BtefModifyReSize.Text = this.objectTool.Bt0.Text;
            fulltoolform.fulldrawTool2.BtUndo.Text = DocobjectTool.Bt1.Text;
            fulltoolform.fulldrawTool2.BtRedo.Text = DocobjectTool.Bt2.Text;
            // Undo, redo and measure have no Text_ key in the fulldrawTool section; their wording
            // comes only from the other toolbars' buttons copied here.
            fulltoolform.fulldrawTool2.BtMeasure.Text = videoTool.Bt3.Text;

            //tip
            fulltoolform.fulldrawTool2.btmin.MouseEnter -= new System.EventHandler(fulltoolformfulldrawTool2btmin_MouseEnter);
            fulltoolform.fulldrawTool2.btmin.MouseEnter += new System.EventHandler(fulltoolformfulldrawTool2btmin_MouseEnter);
            // Together with the btmin pair just above, this block gives thirteen buttons a
            // MouseEnter handler, each detached first so reruns do not stack them. BtUndo, BtRedo,
            // BtAllell, BtTRetLine, BtefModifyReSize and BtinsterFont get no MouseEnter handler in
            // this method.
            fulltoolform.fulldrawTool2.BtPencil.MouseEnter -= new System.EventHandler(fulltoolformfulldrawTool2BtPencil_MouseEnter);
            fulltoolform.fulldrawTool2.BtPencil.MouseEnter += new System.EventHandler(fulltoolformfulldrawTool2BtPencil_MouseEnter);
            fulltoolform.fulldrawTool2.Bteraser.MouseEnter -= new System.EventHandler(fulltoolformfulldrawTool2Bteraser_MouseEnter);
            fulltoolform.fulldrawTool2.Bteraser.MouseEnter += new System.EventHandler(fulltoolformfulldrawTool2Bteraser_MouseEnter);
            fulltoolform.fulldrawTool2.Btline.MouseEnter -= new System.EventHandler(fulltoolformfulldrawTool2Btline_MouseEnter);
            fulltoolform.fulldrawTool2.Btline.MouseEnter += new System.EventHandler(fulltoolformfulldrawTool2Btline_MouseEnter);
            fulltoolform.fulldrawTool2.Btcolor.MouseEnter -= new System.EventHandler(fulltoolformfulldrawTool2Btcolor_MouseEnter);
            fulltoolform.fulldrawTool2.Btcolor.MouseEnter += new System.EventHandler(fulltoolformfulldrawTool2Btcolor_MouseEnter);
            fulltoolform.fulldrawTool2.BtShape.MouseEnter -= new System.EventHandler(fulltoolformfulldrawTool2BtShape_MouseEnter);
            fulltoolform.fulldrawTool2.BtShape.MouseEnter += new System.EventHandler(fulltoolformfulldrawTool2BtShape_MouseEnter);
            fulltoolform.fulldrawTool2.BtDrag.MouseEnter -= new System.EventHandler(fulltoolformfulldrawTool2BtDrag_MouseEnter);
            fulltoolform.fulldrawTool2.BtDrag.MouseEnter += new System.EventHandler(fulltoolformfulldrawTool2BtDrag_MouseEnter);
            fulltoolform.fulldrawTool2.BtSave.MouseEnter -= new System.EventHandler(fulltoolformfulldrawTool2BtSave_MouseEnter);
            fulltoolform.fulldrawTool2.BtSave.MouseEnter += new System.EventHandler(fulltoolformfulldrawTool2BtSave_MouseEnter);
            fulltoolform.fulldrawTool2.Btlinetype.MouseEnter -= new System.EventHandler(fulltoolformfulldrawTool2Btlinetype_MouseEnter);
            fulltoolform.fulldrawTool2.Btlinetype.MouseEnter += new System.EventHandler(fulltoolformfulldrawTool2Btlinetype_MouseEnter);
            fulltoolform.fulldrawTool2.BtYingYuangbi.MouseEnter -= new System.EventHandler(fulltoolformfulldrawTool2BtYingYuangbi_MouseEnte);
            fulltoolform.fulldrawTool2.BtYingYuangbi.MouseEnter += new System.EventHandler(fulltoolformfulldrawTool2BtYingYuangbi_MouseEnte);
            fulltoolform.fulldrawTool2.Btzhixian.MouseEnter -= new System.EventHandler(fulltoolformfulldrawTool2Btzhixian_MouseEnter);
            fulltoolform.fulldrawTool2.Btzhixian.MouseEnter += new System.EventHandler(fulltoolformfulldrawTool2Btzhixian_MouseEnter);
            // The exit button's tooltip handler is attached in every mode, even though the
            // document branch hides that button and the video branch shows it only in full-screen
            // video.
            fulltoolform.fulldrawTool2.BtVideoFullScreenExit.MouseEnter -= new System.EventHandler(fulltoolformfulldrawTool2BtVideoFullScreenExit_MouseEnter);
            fulltoolform.fulldrawTool2.BtVideoFullScreenExit.MouseEnter += new System.EventHandler(fulltoolformfulldrawTool2BtVideoFullScreenExit_MouseEnter);
            fulltoolform.fulldrawTool2.BtMeasure.MouseEnter -= new System.EventHandler(fulltoolformfulldrawTool2BtMeasure_MouseEnter);
            fulltoolform.fulldrawTool2.BtMeasure.MouseEnter += new System.EventHandler(fulltoolformfulldrawTool2BtMeasure_MouseEnter);

            // The fixed palette overrides the colors copied above: white text and a light gray
            // background for the toolbar control, and a darker opaque gray for the form behind it.
            // All three values are fully opaque, since the alpha argument is 255.
            fulltoolform.fulldrawTool2.ForeColor = Color.White;
            fulltoolform.BackColor = Color.FromArgb(255, 105, 105, 105);
            fulltoolform.fulldrawTool2.BackColor = Color.FromArgb(255, 192, 192, 192);

            // btmin's click and the form's own press, move and release events go to handlers of
            // this class. Unlike the tool buttons further down, these handlers are the same in
            // every mode, so they are wired before the mode check.
            fulltoolform.fulldrawTool2.btmin.Click -= new System.EventHandler(fulltoolformfulldrawTool2btmin_Click);
            fulltoolform.fulldrawTool2.btmin.Click += new System.EventHandler(fulltoolformfulldrawTool2btmin_Click);
            fulltoolform.MouseDown -= new System.Windows.Forms.MouseEventHandler(fulltoolform_MouseDown);
            fulltoolform.MouseDown += new System.Windows.Forms.MouseEventHandler(fulltoolform_MouseDown);
            fulltoolform.MouseMove -= new System.Windows.Forms.MouseEventHandler(fulltoolform_MouseMove);
            fulltoolform.MouseMove += new System.Windows.Forms.MouseEventHandler(fulltoolform_MouseMove);
            fulltoolform.MouseUp -= new System.Windows.Forms.MouseEventHandler(fulltoolform_MouseUp);
            fulltoolform.MouseUp += new System.Windows.Forms.MouseEventHandler(fulltoolform_MouseUp);
            // Closing the toolbar form runs FullToolForm_FormClosing; detaching first keeps a
            // single subscription across repeated calls.
            fulltoolform.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(FullToolForm_FormClosing);
             fulltoolform.FormClosing += new System.Windows.Forms.FormClosingEventHandler(FullToolForm_FormClosing);
            // The insert-font caption comes from section "InsertFontPic", not from "fulldrawTool",
            // so it shares its wording with the insert-font tool rather than with the other
            // full-screen buttons.
            fulltoolform.fulldrawTool2.BtinsterFont.Text = oLang.oReadLangFromIni("InsertFontPic", "ToolTipText_btInsertFont");
            // All four state images share this resource prefix and differ only in the file name
            // suffix: default, over, down and disable are assigned to ImageDefault, ImageOver,
            // ImageSelect and ImageDisable, so renaming a resource means changing only the suffix
            // here.
            string imagePath = "oTool.Resources.ShapFormdrawtool.";
            fulltoolform.fulldrawTool2.BtinsterFont.ImageDefault = Rs.GetEmbeddedResourceImage(imagePath + "wenzicharu_default.png");
            fulltoolform.fulldrawTool2.BtinsterFont.ImageOver = Rs.GetEmbeddedResourceImage(imagePath + "wenzicharu_over.png");
            fulltoolform.fulldrawTool2.BtinsterFont.ImageSelect = Rs.GetEmbeddedResourceImage(imagePath + "wenzicharu_down.png");
            fulltoolform.fulldrawTool2.BtinsterFont.ImageDisable = Rs.GetEmbeddedResourceImage(imagePath + "wenzicharu_disable.png");
            // The insert-font button copies BtPencil's colors after the fixed palette above has
            // been applied, so it matches the pencil button as it looks at this point rather than
            // as it looked before the palette change.
            fulltoolform.fulldrawTool2.BtinsterFont.ForeColor = fulltoolform.fulldrawTool2.BtPencil.ForeColor;
            fulltoolform.fulldrawTool2.BtinsterFont.BackColor = fulltoolform.fulldrawTool2.BtPencil.BackColor;
            // The insert-font click handler is the same in every mode, so it is attached here
            // instead of inside a mode branch.
            this.fulltoolform.fulldrawTool2.BtinsterFont.Click -= new System.EventHandler(fulltoolformfulldrawTool2BtinsterFont_Click);
            this.fulltoolform.fulldrawTool2.BtinsterFont.Click += new System.EventHandler(fulltoolformfulldrawTool2BtinsterFont_Click);
            // Applies frame.CurFont to the buttons inside flowLayoutPanel1, which the earlier loop
            // over the form's direct children does not reach.
            foreach (Control control in fulltoolform.fulldrawTool2.flowLayoutPanel1.Controls)
            {
                control.Font = frame.CurFont;
            }
            // Video branch, entered only for a Booth start. The line width and type menus are
            // marked first, then the plain-named video handlers are attached, and finally the
            // VideoDraw engine or the full-screen exit button is prepared when a camera is
            // selected.
            if (frame.AppMode == AppMode.Video && (frame.StartMode == StartMode.Booth))
            {
                // In full-screen video the menus start at width item 4 and type item 1, ignoring
                // the saved choices in frame; the saved video values drive the menus only in the
                // windowed video case below.
                if (IsVideoFullScreen == true)
                {
                    // Each menu item carries its check both as Text "√" and as its Checked flag;
                    // the two are always set together in this method so the visible mark and the
                    // state agree.
                    fulltoolform.linewidth1.Text = "";
                    fulltoolform.linewidth1.Checked = false;
                    fulltoolform.linewidth2.Text = "";
                    fulltoolform.linewidth2.Checked = false;
                    fulltoolform.linewidth3.Text = "";
                    fulltoolform.linewidth3.Checked = false;
                    fulltoolform.linewidth4.Text = "√";
                    fulltoolform.linewidth4.Checked = true;
                    fulltoolform.linewidth5.Text = "";
                    fulltoolform.linewidth5.Checked = false;
                    fulltoolform.linewidth6.Text = "";
                    fulltoolform.linewidth6.Checked = false;
                    fulltoolform.linewidth7.Text = "";
                    fulltoolform.linewidth7.Checked = false;
                    fulltoolform.linetype1.Text = "√";
                    fulltoolform.linetype1.Checked = true;
                    fulltoolform.linetype2.Text = "";
                    fulltoolform.linetype2.Checked = false;
                    fulltoolform.linetype3.Text = "";
                    fulltoolform.linetype3.Checked = false;
                    fulltoolform.linetype4.Text = "";
                    fulltoolform.linetype4.Checked = false;
                    fulltoolform.linetype5.Text = "";
                    fulltoolform.linetype5.Checked = false;
                }
                else
                {
                    // Marks the saved video line width. Each case sets exactly one of the seven
                    // items; for example SaveVideoLineWith = 3 gives linewidth3 the "√" mark and
                    // Checked = true and clears the other six. There is no default case, so a
                    // value outside 1 to 7 leaves all seven items as a previous call left them.
                    switch (frame.SaveVideoLineWith)
                    {
                        case 1:
                            fulltoolform.linewidth1.Text = "√";
                            fulltoolform.linewidth1.Checked = true;
                            fulltoolform.linewidth2.Text = "";
                            fulltoolform.linewidth2.Checked = false;
                            fulltoolform.linewidth3.Text = "";
                            fulltoolform.linewidth3.Checked = false;
                            fulltoolform.linewidth4.Text = "";
                            fulltoolform.linewidth4.Checked = false;
                            fulltoolform.linewidth5.Text = "";
                            fulltoolform.linewidth5.Checked = false;
                            fulltoolform.linewidth6.Text = "";
                            fulltoolform.linewidth6.Checked = false;
                            fulltoolform.linewidth7.Text = "";
                            fulltoolform.linewidth7.Checked = false;
                            break;
                        case 2:
                            fulltoolform.linewidth1.Text = "";
                            fulltoolform.linewidth1.Checked = false;
                            fulltoolform.linewidth2.Text = "√";
                            fulltoolform.linewidth2.Checked = true;
                            fulltoolform.linewidth3.Text = "";
                            fulltoolform.linewidth3.Checked = false;
                            fulltoolform.linewidth4.Text = "";
                            fulltoolform.linewidth4.Checked = false;
                            fulltoolform.linewidth5.Text = "";
                            fulltoolform.linewidth5.Checked = false;
                            fulltoolform.linewidth6.Text = "";
                            fulltoolform.linewidth6.Checked = false;
                            fulltoolform.linewidth7.Text = "";
                            fulltoolform.linewidth7.Checked = false;
                            break;
                        case 3:
                            fulltoolform.linewidth1.Text = "";
                            fulltoolform.linewidth1.Checked = false;
                            fulltoolform.linewidth2.Text = "";
                            fulltoolform.linewidth2.Checked = false;
                            fulltoolform.linewidth3.Text = "√";
                            fulltoolform.linewidth3.Checked = true;
                            fulltoolform.linewidth4.Text = "";
                            fulltoolform.linewidth4.Checked = false;
                            fulltoolform.linewidth5.Text = "";
                            fulltoolform.linewidth5.Checked = false;
                            fulltoolform.linewidth6.Text = "";
                            fulltoolform.linewidth6.Checked = false;
                            fulltoolform.linewidth7.Text = "";
                            fulltoolform.linewidth7.Checked = false;
                            break;
                        case 4:
                            fulltoolform.linewidth1.Text = "";
                            fulltoolform.linewidth1.Checked = false;
                            fulltoolform.linewidth2.Text = "";
                            fulltoolform.linewidth2.Checked = false;
                            fulltoolform.linewidth3.Text = "";
                            fulltoolform.linewidth3.Checked = false;
                            fulltoolform.linewidth4.Text = "√";
                            fulltoolform.linewidth4.Checked = true;
                            fulltoolform.linewidth5.Text = "";
                            fulltoolform.linewidth5.Checked = false;
                            fulltoolform.linewidth6.Text = "";
                            fulltoolform.linewidth6.Checked = false;
                            fulltoolform.linewidth7.Text = "";
                            fulltoolform.linewidth7.Checked = false;
                            break;
                        case 5:
                            fulltoolform.linewidth1.Text = "";
                            fulltoolform.linewidth1.Checked = false;
                            fulltoolform.linewidth2.Text = "";
                            fulltoolform.linewidth2.Checked = false;
                            fulltoolform.linewidth3.Text = "";
                            fulltoolform.linewidth3.Checked = false;
                            fulltoolform.linewidth4.Text = "";
                            fulltoolform.linewidth4.Checked = false;
                            fulltoolform.linewidth5.Text = "√";
                            fulltoolform.linewidth5.Checked = true;
                            fulltoolform.linewidth6.Text = "";
                            fulltoolform.linewidth6.Checked = false;
                            fulltoolform.linewidth7.Text = "";
                            fulltoolform.linewidth7.Checked = false;
                            break;
                        case 6:
                            fulltoolform.linewidth1.Text = "";
                            fulltoolform.linewidth1.Checked = false;
                            fulltoolform.linewidth2.Text = "";
                            fulltoolform.linewidth2.Checked = false;
                            fulltoolform.linewidth3.Text = "";
                            fulltoolform.linewidth3.Checked = false;
                            fulltoolform.linewidth4.Text = "";
                            fulltoolform.linewidth4.Checked = false;
                            fulltoolform.linewidth5.Text = "";
                            fulltoolform.linewidth5.Checked = false;
                            fulltoolform.linewidth6.Text = "√";
                            fulltoolform.linewidth6.Checked = true;
                            fulltoolform.linewidth7.Text = "";
                            fulltoolform.linewidth7.Checked = false;
                            break;
                        case 7:
                            fulltoolform.linewidth1.Text = "";
                            fulltoolform.linewidth1.Checked = false;
                            fulltoolform.linewidth2.Text = "";
                            fulltoolform.linewidth2.Checked = false;
                            fulltoolform.linewidth3.Text = "";
                            fulltoolform.linewidth3.Checked = false;
                            fulltoolform.linewidth4.Text = "";
                            fulltoolform.linewidth4.Checked = false;
                            fulltoolform.linewidth5.Text = "";
                            fulltoolform.linewidth5.Checked = false;
                            fulltoolform.linewidth6.Text = "";
                            fulltoolform.linewidth6.Checked = false;
                            fulltoolform.linewidth7.Text = "√";
                            fulltoolform.linewidth7.Checked = true;
                            break;
                    }
                    // Same scheme for the five line-type items, driven by frame.SaveVideoLinetype.
                    // For example a saved 2 checks only linetype2; a value outside 1 to 5 changes
                    // none of the items.
                    switch (frame.SaveVideoLinetype)
                    {
                        case 1:
                            fulltoolform.linetype1.Text = "√";
                            fulltoolform.linetype1.Checked = true;
                            fulltoolform.linetype2.Text = "";
                            fulltoolform.linetype2.Checked = false;
                            fulltoolform.linetype3.Text = "";
                            fulltoolform.linetype3.Checked = false;
                            fulltoolform.linetype4.Text = "";
                            fulltoolform.linetype4.Checked = false;
                            fulltoolform.linetype5.Text = "";
                            fulltoolform.linetype5.Checked = false;
                            break;
                        case 2:
                            fulltoolform.linetype1.Text = "";
                            fulltoolform.linetype1.Checked = false;
                            fulltoolform.linetype2.Text = "√";
                            fulltoolform.linetype2.Checked = true;
                            fulltoolform.linetype3.Text = "";
                            fulltoolform.linetype3.Checked = false;
                            fulltoolform.linetype4.Text = "";
                            fulltoolform.linetype4.Checked = false;
                            fulltoolform.linetype5.Text = "";
                            fulltoolform.linetype5.Checked = false;
                            break;
                        case 3:
                            fulltoolform.linetype1.Text = "";
                            fulltoolform.linetype1.Checked = false;
                            fulltoolform.linetype2.Text = "";
                            fulltoolform.linetype2.Checked = false;
                            fulltoolform.linetype3.Text = "√";
                            fulltoolform.linetype3.Checked = true;
                            fulltoolform.linetype4.Text = "";
                            fulltoolform.linetype4.Checked = false;
                            fulltoolform.linetype5.Text = "";
                            fulltoolform.linetype5.Checked = false;
                            break;
                        case 4:
                            fulltoolform.linetype1.Text = "";
                            fulltoolform.linetype1.Checked = false;
                            fulltoolform.linetype2.Text = "";
                            fulltoolform.linetype2.Checked = false;
                            fulltoolform.linetype3.Text = "";
                            fulltoolform.linetype3.Checked = false;
                            fulltoolform.linetype4.Text = "√";
                            fulltoolform.linetype4.Checked = true;
                            fulltoolform.linetype5.Text = "";
                            fulltoolform.linetype5.Checked = false;
                            break;
                        case 5:
                            fulltoolform.linetype1.Text = "";
                            fulltoolform.linetype1.Checked = false;
                            fulltoolform.linetype2.Text = "";
                            fulltoolform.linetype2.Checked = false;
                            fulltoolform.linetype3.Text = "";
                            fulltoolform.linetype3.Checked = false;
                            fulltoolform.linetype4.Text = "";
                            fulltoolform.linetype4.Checked = false;
                            fulltoolform.linetype5.Text = "√";
                            fulltoolform.linetype5.Checked = true;
                            break;
                    }
                }
                // The color button shows the first saved booth color. The cast requires
                // BoothColorValue to have an element at index 0 holding a boxed Color. In
                // full-screen video with a selected camera, this color is replaced further down by
                // the first full-screen booth color.
                fulltoolform.fulldrawTool2.Btcolor.BackColor = (Color)frame.BoothColorValue[0];
                // Video-mode handlers for undo, redo and pencil. Each pair removes and re-adds one
                // handler, so no matter how often this branch runs, each of these handlers is
                // subscribed once.
                fulltoolform.fulldrawTool2.BtUndo.Click -= new System.EventHandler(fulldrawTool2BtUndo_Click);
                fulltoolform.fulldrawTool2.BtUndo.Click += new System.EventHandler(fulldrawTool2BtUndo_Click);
                fulltoolform.fulldrawTool2.BtRedo.Click -= new System.EventHandler(fulldrawTool2BtRedo_Click);
                fulltoolform.fulldrawTool2.BtRedo.Click += new System.EventHandler(fulldrawTool2BtRedo_Click);
                fulltoolform.fulldrawTool2.BtPencil.Click -= new System.EventHandler(fulldrawTool2BtPencil_Click);
                fulltoolform.fulldrawTool2.BtPencil.Click += new System.EventHandler(fulldrawTool2BtPencil_Click);

                // The return-line and resize buttons, shown unconditionally near the top of the
                // method, get their video behaviour here.
                fulltoolform.fulldrawTool2.BtTRetLine.Click -= new System.EventHandler(fulldrawTool2BtTRetLine_Click);
                fulltoolform.fulldrawTool2.BtTRetLine.Click += new System.EventHandler(fulldrawTool2BtTRetLine_Click);
                fulltoolform.fulldrawTool2.BtefModifyReSize.Click -= new System.EventHandler(fulldrawTool2BtefModifyReSize_Click);
                fulltoolform.fulldrawTool2.BtefModifyReSize.Click += new System.EventHandler(fulldrawTool2BtefModifyReSize_Click);

                // The remaining drawing tools get their video handlers in the same remove-then-add
                // form; BtAllell gets a click handler but no tooltip handler.
                fulltoolform.fulldrawTool2.BtYingYuangbi.Click -= new System.EventHandler(fulldrawTool2BtYingYuangbi_Click);
                fulltoolform.fulldrawTool2.BtYingYuangbi.Click += new System.EventHandler(fulldrawTool2BtYingYuangbi_Click);
                fulltoolform.fulldrawTool2.Btzhixian.Click -= new System.EventHandler(fulldrawTool2Btzhixian_Click);
                fulltoolform.fulldrawTool2.Btzhixian.Click += new System.EventHandler(fulldrawTool2Btzhixian_Click);
                fulltoolform.fulldrawTool2.Bteraser.Click -= new System.EventHandler(fulldrawTool2Bteraser_Click);
                fulltoolform.fulldrawTool2.Bteraser.Click += new System.EventHandler(fulldrawTool2Bteraser_Click);
                fulltoolform.fulldrawTool2.BtAllell.Click -= new System.EventHandler(fulldrawTool2BtAllell_Click);
                fulltoolform.fulldrawTool2.BtAllell.Click += new System.EventHandler(fulldrawTool2BtAllell_Click);

                fulltoolform.fulldrawTool2.Btline.Click -= new System.EventHandler(fulldrawTool2Btline_Click);
                fulltoolform.fulldrawTool2.Btline.Click += new System.EventHandler(fulldrawTool2Btline_Click);

                // The width menu itself and each of its seven items get separate video handlers.
                // The items' check marks were set above, before these handlers are wired, so
                // setting Checked in code here does not pass through these click handlers.
                fulltoolform.mnlinewidth.Click -= new System.EventHandler(mnlinewidth_Click);
                fulltoolform.mnlinewidth.Click += new System.EventHandler(mnlinewidth_Click);
                fulltoolform.linewidth1.Click -= new System.EventHandler(linewidth1_Click);
                fulltoolform.linewidth1.Click += new System.EventHandler(linewidth1_Click);
                fulltoolform.linewidth2.Click -= new System.EventHandler(linewidth2_Click);
                fulltoolform.linewidth2.Click += new System.EventHandler(linewidth2_Click);
                fulltoolform.linewidth3.Click -= new System.EventHandler(linewidth3_Click);
                fulltoolform.linewidth3.Click += new System.EventHandler(linewidth3_Click);
                fulltoolform.linewidth4.Click -= new System.EventHandler(linewidth4_Click);
                fulltoolform.linewidth4.Click += new System.EventHandler(linewidth4_Click);
                fulltoolform.linewidth5.Click -= new System.EventHandler(linewidth5_Click);
                fulltoolform.linewidth5.Click += new System.EventHandler(linewidth5_Click);
                fulltoolform.linewidth6.Click -= new System.EventHandler(linewidth6_Click);
                fulltoolform.linewidth6.Click += new System.EventHandler(linewidth6_Click);
                fulltoolform.linewidth7.Click -= new System.EventHandler(linewidth7_Click);
                fulltoolform.linewidth7.Click += new System.EventHandler(linewidth7_Click);
                // Btlinetype's click is wired between the width items and the type items, and is
                // followed by the handlers for the five line-type menu items.
                fulltoolform.fulldrawTool2.Btlinetype.Click -= new System.EventHandler(fulldrawTool2Btlinetype_Click);
                fulltoolform.fulldrawTool2.Btlinetype.Click += new System.EventHandler(fulldrawTool2Btlinetype_Click);

                fulltoolform.mnlinetype.Click -= new System.EventHandler(mnlinetype_Click);
                fulltoolform.mnlinetype.Click += new System.EventHandler(mnlinetype_Click);
                fulltoolform.linetype1.Click -= new System.EventHandler(linetype1_Click);
                fulltoolform.linetype1.Click += new System.EventHandler(linetype1_Click);
                fulltoolform.linetype2.Click -= new System.EventHandler(linetype2_Click);
                fulltoolform.linetype2.Click += new System.EventHandler(linetype2_Click);
                fulltoolform.linetype3.Click -= new System.EventHandler(linetype3_Click);
                fulltoolform.linetype3.Click += new System.EventHandler(linetype3_Click);
                fulltoolform.linetype4.Click -= new System.EventHandler(linetype4_Click);
                fulltoolform.linetype4.Click += new System.EventHandler(linetype4_Click);
                fulltoolform.linetype5.Click -= new System.EventHandler(linetype5_Click);
                fulltoolform.linetype5.Click += new System.EventHandler(linetype5_Click);

                // Color, shape, drag and save complete the video wiring. After this point every
                // tool button has a video Click handler attached.
                fulltoolform.fulldrawTool2.Btcolor.Click -= new System.EventHandler(fulldrawTool2Btcolor_Click);
                fulltoolform.fulldrawTool2.Btcolor.Click += new System.EventHandler(fulldrawTool2Btcolor_Click);
                fulltoolform.fulldrawTool2.BtShape.Click -= new System.EventHandler(fulldrawTool2BtShape_Click);
                fulltoolform.fulldrawTool2.BtShape.Click += new System.EventHandler(fulldrawTool2BtShape_Click);
                fulltoolform.fulldrawTool2.BtDrag.Click -= new System.EventHandler(fulldrawTool2BtDrag_Click);
                fulltoolform.fulldrawTool2.BtDrag.Click += new System.EventHandler(fulldrawTool2BtDrag_Click);
                fulltoolform.fulldrawTool2.BtSave.Click -= new System.EventHandler(fulldrawTool2BtSave_Click);
                fulltoolform.fulldrawTool2.BtSave.Click += new System.EventHandler(fulldrawTool2BtSave_Click);

                // Save and pencil are made visible in the video branch. The document branch shows
                // Save but leaves BtPencil's visibility as it was.
                fulltoolform.fulldrawTool2.BtSave.Visible = true;
                fulltoolform.fulldrawTool2.BtPencil.Visible = true;

                // Without a selected camera, VideoDraw is not touched and the full-screen exit
                // button's visibility and handler are left as an earlier call set them.
                if (frame.SelectedCam != null)
                {
                    if (IsVideoFullScreen == true)
                    {
                        // Full-screen video uses the first full-screen booth color, replacing the
                        // booth color set above, and stores a 42-point font in the system default
                        // font family in m_localFont.
                        fulltoolform.fulldrawTool2.Btcolor.BackColor = (Color)frame.BoothFullScreenColorValue[0];
                        m_localFont = new Font(SystemFonts.DefaultFont.Name, 42f);
                        // The exit button is made visible only in full-screen video; the document
                        // branch hides it, and the windowed video case leaves its visibility
                        // unchanged.
                        fulltoolform.fulldrawTool2.BtVideoFullScreenExit.Visible = true;
                        // Both possible exit handlers are removed before the video one is added,
                        // so the button ends with only BtVideoFullScreenExit_Click even if a
                        // document-mode call attached BtDocFullScreenExit_Click to it earlier.
                        fulltoolform.fulldrawTool2.BtVideoFullScreenExit.Click -= new System.EventHandler(BtDocFullScreenExit_Click);
                        fulltoolform.fulldrawTool2.BtVideoFullScreenExit.Click -= new System.EventHandler(BtVideoFullScreenExit_Click);
                        fulltoolform.fulldrawTool2.BtVideoFullScreenExit.Click += new System.EventHandler(BtVideoFullScreenExit_Click);
                    }
                    else
                    {
                        // When MultipleScreen reports working mode 3, its any-screen drawing is
                        // exited before VideoDraw is switched into working mode 3 below; any other
                        // reported mode skips the exit call.
                        if (3 == MultipleScreen.KoGetWorkingMode()) MultipleScreen.KoExitAnyScreenDraw();
                        // VideoDraw is prepared in a fixed order: working mode, entity operation,
                        // status reset, deletion of all tags, drawing size from
                        // KoStartVideoDrawSize, then mouse state and function mode. The reset and
                        // tag deletion run before the size is set, and the document branch drives
                        // MultipleScreen through a similar sequence.
                        VideoDraw.KoSetWorkingMode(3);
                        VideoDraw.KoEntityOperate(20, 0);
                        VideoDraw.KoResetStatus();
                        VideoDraw.KoDeleteAllTag();
                        KoStartVideoDrawSize();
                        // Mouse state is set before function mode here; the document branch sets
                        // MultipleScreen's function mode first and its mouse state last.
                        VideoDraw.KoSetMouseState(1);
                        VideoDraw.KoSetFunctionMode(1);
                    }
                }
            }
            else if (frame.AppMode == AppMode.Doc)
            {
                fulltoolform.fulldrawTool2.BtSave.Visible = true;
                // IsMJWifiSystemDocEdit is assigned only false in this method, so here the test
                // reduces to IsFullScreen, or a hidden video player on a single screen. For
                // example, IsFullScreen false with the player hidden and ScreenNumber 1 selects
                // the first full-screen document color; IsFullScreen false with ScreenNumber 2
                // selects DocColorValue[0].
                if ((IsFullScreen == true || IsMJWifiSystemDocEdit == true) || (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == false && wnds.ScreenNumber == 1))
                {
                    fulltoolform.fulldrawTool2.Btcolor.BackColor = (Color)frame.DocFullScreenColorValue[0];
                }
                else
                {
                    fulltoolform.fulldrawTool2.Btcolor.BackColor = (Color)frame.DocColorValue[0];
                }
                // Same test as above, with nothing in between changing its inputs, so the line
                // width and type always come from the same full-screen or windowed set as the
                // color.
                if ((IsFullScreen == true || IsMJWifiSystemDocEdit == true) || (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == false && wnds.ScreenNumber == 1))
                {
                    // Full-screen document width, from SaveDocFullScreenLineWith; for example 7
                    // checks only linewidth7. As in the video switches, a value outside 1 to 7 has
                    // no case and leaves the items untouched.
                    switch (frame.SaveDocFullScreenLineWith)
                    {
                        case 1:
                            fulltoolform.linewidth1.Text = "√";
                            fulltoolform.linewidth1.Checked = true;
                            fulltoolform.linewidth2.Text = "";
                            fulltoolform.linewidth2.Checked = false;
                            fulltoolform.linewidth3.Text = "";
                            fulltoolform.linewidth3.Checked = false;
                            fulltoolform.linewidth4.Text = "";
                            fulltoolform.linewidth4.Checked = false;
                            fulltoolform.linewidth5.Text = "";
                            fulltoolform.linewidth5.Checked = false;
                            fulltoolform.linewidth6.Text = "";
                            fulltoolform.linewidth6.Checked = false;
                             fulltoolform.linewidth7.Text = "";
                            fulltoolform.linewidth7.Checked = false;
                            break;
                        case 2:
                            fulltoolform.linewidth1.Text = "";
                            fulltoolform.linewidth1.Checked = false;
                            fulltoolform.linewidth2.Text = "√";
                            fulltoolform.linewidth2.Checked = true;
                            fulltoolform.linewidth3.Text = "";
                            fulltoolform.linewidth3.Checked = false;
                            fulltoolform.linewidth4.Text = "";
                            fulltoolform.linewidth4.Checked = false;
                            fulltoolform.linewidth5.Text = "";
                            fulltoolform.linewidth5.Checked = false;
                            fulltoolform.linewidth6.Text = "";
                            fulltoolform.linewidth6.Checked = false;
                             fulltoolform.linewidth7.Text = "";
                            fulltoolform.linewidth7.Checked = false;
                            break;
                        case 3:
                            fulltoolform.linewidth1.Text = "";
                            fulltoolform.linewidth1.Checked = false;
                            fulltoolform.linewidth2.Text = "";
                            fulltoolform.linewidth2.Checked = false;
                            fulltoolform.linewidth3.Text = "√";
                            fulltoolform.linewidth3.Checked = true;
                            fulltoolform.linewidth4.Text = "";
                            fulltoolform.linewidth4.Checked = false;
                            fulltoolform.linewidth5.Text = "";
                            fulltoolform.linewidth5.Checked = false;
                            fulltoolform.linewidth6.Text = "";
                            fulltoolform.linewidth6.Checked = false;
                             fulltoolform.linewidth7.Text = "";
                            fulltoolform.linewidth7.Checked = false;
                            break;
                        case 4:
                            fulltoolform.linewidth1.Text = "";
                            fulltoolform.linewidth1.Checked = false;
                            fulltoolform.linewidth2.Text = "";
                            fulltoolform.linewidth2.Checked = false;
                            fulltoolform.linewidth3.Text = "";
                            fulltoolform.linewidth3.Checked = false;
                            fulltoolform.linewidth4.Text = "√";
                            fulltoolform.linewidth4.Checked = true;
                            fulltoolform.linewidth5.Text = "";
                            fulltoolform.linewidth5.Checked = false;
                            fulltoolform.linewidth6.Text = "";
                            fulltoolform.linewidth6.Checked = false;
                             fulltoolform.linewidth7.Text = "";
                            fulltoolform.linewidth7.Checked = false;
                            break;
                        case 5:
                            fulltoolform.linewidth1.Text = "";
                            fulltoolform.linewidth1.Checked = false;
                            fulltoolform.linewidth2.Text = "";
                            fulltoolform.linewidth2.Checked = false;
                            fulltoolform.linewidth3.Text = "";
                            fulltoolform.linewidth3.Checked = false;
                            fulltoolform.linewidth4.Text = "";
                            fulltoolform.linewidth4.Checked = false;
                            fulltoolform.linewidth5.Text = "√";
                            fulltoolform.linewidth5.Checked = true;
                            fulltoolform.linewidth6.Text = "";
                            fulltoolform.linewidth6.Checked = false;
                             fulltoolform.linewidth7.Text = "";
                            fulltoolform.linewidth7.Checked = false;
                            break;
                        case 6:
                            fulltoolform.linewidth1.Text = "";
                            fulltoolform.linewidth1.Checked = false;
                            fulltoolform.linewidth2.Text = "";
                            fulltoolform.linewidth2.Checked = false;
                            fulltoolform.linewidth3.Text = "";
                            fulltoolform.linewidth3.Checked = false;
                            fulltoolform.linewidth4.Text = "";
                            fulltoolform.linewidth4.Checked = false;
                            fulltoolform.linewidth5.Text = "";
                            fulltoolform.linewidth5.Checked = false;
                            fulltoolform.linewidth6.Text = "√";
                            fulltoolform.linewidth6.Checked = true;
                             fulltoolform.linewidth7.Text = "";
                            fulltoolform.linewidth7.Checked = false;
                            break;
                         case 7:
                            fulltoolform.linewidth1.Text = "";
                            fulltoolform.linewidth1.Checked = false;
                            fulltoolform.linewidth2.Text = "";
                            fulltoolform.linewidth2.Checked = false;
                            fulltoolform.linewidth3.Text = "";
                            fulltoolform.linewidth3.Checked = false;
                            fulltoolform.linewidth4.Text = "";
                            fulltoolform.linewidth4.Checked = false;
                            fulltoolform.linewidth5.Text = "";
                            fulltoolform.linewidth5.Checked = false;
                            fulltoolform.linewidth6.Text = "";
                            fulltoolform.linewidth6.Checked = false;
                             fulltoolform.linewidth7.Text = "√";
                            fulltoolform.linewidth7.Checked = true;
                            break;
                    }
                    // Full-screen document line type, from SaveDocFullScreenLinetype; values 1 to
                    // 5 check linetype1 to linetype5 and clear the other four.
                    switch (frame.SaveDocFullScreenLinetype)
                    {
                        case 1:
                            fulltoolform.linetype1.Text = "√";
                            fulltoolform.linetype1.Checked = true;
                            fulltoolform.linetype2.Text = "";
                            fulltoolform.linetype2.Checked = false;
                            fulltoolform.linetype3.Text = "";
                            fulltoolform.linetype3.Checked = false;
                            fulltoolform.linetype4.Text = "";
                            fulltoolform.linetype4.Checked = false;
                            fulltoolform.linetype5.Text = "";
                            fulltoolform.linetype5.Checked = false;
                            break;
                        case 2:
                            fulltoolform.linetype1.Text = "";
                            fulltoolform.linetype1.Checked = false;
                            fulltoolform.linetype2.Text = "√";
                            fulltoolform.linetype2.Checked = true;
                            fulltoolform.linetype3.Text = "";
                            fulltoolform.linetype3.Checked = false;
                            fulltoolform.linetype4.Text = "";
                            fulltoolform.linetype4.Checked = false;
                            fulltoolform.linetype5.Text = "";
                            fulltoolform.linetype5.Checked = false;
                            break;
                        case 3:
                            fulltoolform.linetype1.Text = "";
                            fulltoolform.linetype1.Checked = false;
                            fulltoolform.linetype2.Text = "";
                            fulltoolform.linetype2.Checked = false;
                            fulltoolform.linetype3.Text = "√";
                            fulltoolform.linetype3.Checked = true;
                            fulltoolform.linetype4.Text = "";
                            fulltoolform.linetype4.Checked = false;
                            fulltoolform.linetype5.Text = "";
                            fulltoolform.linetype5.Checked = false;
                            break;
                        case 4:
                            fulltoolform.linetype1.Text = "";
                            fulltoolform.linetype1.Checked = false;
                            fulltoolform.linetype2.Text = "";
                            fulltoolform.linetype2.Checked = false;
                            fulltoolform.linetype3.Text = "";
                            fulltoolform.linetype3.Checked = false;
                            fulltoolform.linetype4.Text = "√";
                            fulltoolform.linetype4.Checked = true;
                            fulltoolform.linetype5.Text = "";
                            fulltoolform.linetype5.Checked = false;
                            break;
                        case 5:
                            fulltoolform.linetype1.Text = "";
                            fulltoolform.linetype1.Checked = false;
                            fulltoolform.linetype2.Text = "";
                            fulltoolform.linetype2.Checked = false;
                            fulltoolform.linetype3.Text = "";
                            fulltoolform.linetype3.Checked = false;
                            fulltoolform.linetype4.Text = "";
                            fulltoolform.linetype4.Checked = false;
                            fulltoolform.linetype5.Text = "√";
                            fulltoolform.linetype5.Checked = true;
                            break;
                    }
                }
                else
                {
                    // Windowed document width, from SaveDocLineWith, used when neither full screen
                    // nor the hidden-player single-screen case applies; for example 4 checks
                    // linewidth4 and clears the other six.
                    switch (frame.SaveDocLineWith)
                    {
                        case 1:
                            fulltoolform.linewidth1.Text = "√";
                            fulltoolform.linewidth1.Checked = true;
                            fulltoolform.linewidth2.Text = "";
                            fulltoolform.linewidth2.Checked = false;
                            fulltoolform.linewidth3.Text = "";
                            fulltoolform.linewidth3.Checked = false;
                            fulltoolform.linewidth4.Text = "";
                            fulltoolform.linewidth4.Checked = false;
                            fulltoolform.linewidth5.Text = "";
                            fulltoolform.linewidth5.Checked = false;
                            fulltoolform.linewidth6.Text = "";
                            fulltoolform.linewidth6.Checked = false;
                            fulltoolform.linewidth7.Text = "";
                            fulltoolform.linewidth7.Checked = false;
                            break;
                        case 2:
                            fulltoolform.linewidth1.Text = "";
                            fulltoolform.linewidth1.Checked = false;
                            fulltoolform.linewidth2.Text = "√";
                            fulltoolform.linewidth2.Checked = true;
                            fulltoolform.linewidth3.Text = "";
                            fulltoolform.linewidth3.Checked = false;
                            fulltoolform.linewidth4.Text = "";
                            fulltoolform.linewidth4.Checked = false;
                            fulltoolform.linewidth5.Text = "";
                            fulltoolform.linewidth5.Checked = false;
                            fulltoolform.linewidth6.Text = "";
                            fulltoolform.linewidth6.Checked = false;
                             fulltoolform.linewidth7.Text = "";
                            fulltoolform.linewidth7.Checked = false;
                            break;
                        case 3:
                            fulltoolform.linewidth1.Text = "";
                            fulltoolform.linewidth1.Checked = false;
                            fulltoolform.linewidth2.Text = "";
                            fulltoolform.linewidth2.Checked = false;
                            fulltoolform.linewidth3.Text = "√";
                            fulltoolform.linewidth3.Checked = true;
                            fulltoolform.linewidth4.Text = "";
                            fulltoolform.linewidth4.Checked = false;
                            fulltoolform.linewidth5.Text = "";
                            fulltoolform.linewidth5.Checked = false;
                            fulltoolform.linewidth6.Text = "";
                            fulltoolform.linewidth6.Checked = false;
                             fulltoolform.linewidth7.Text = "";
                            fulltoolform.linewidth7.Checked = false;
                            break;
                        case 4:
                            fulltoolform.linewidth1.Text = "";
                            fulltoolform.linewidth1.Checked = false;
                            fulltoolform.linewidth2.Text = "";
                            fulltoolform.linewidth2.Checked = false;
                            fulltoolform.linewidth3.Text = "";
                            fulltoolform.linewidth3.Checked = false;
                            fulltoolform.linewidth4.Text = "√";
                            fulltoolform.linewidth4.Checked = true;
                            fulltoolform.linewidth5.Text = "";
                            fulltoolform.linewidth5.Checked = false;
                            fulltoolform.linewidth6.Text = "";
                            fulltoolform.linewidth6.Checked = false;
                             fulltoolform.linewidth7.Text = "";
                            fulltoolform.linewidth7.Checked = false;
                            break;
                        case 5:
                            fulltoolform.linewidth1.Text = "";
                            fulltoolform.linewidth1.Checked = false;
                            fulltoolform.linewidth2.Text = "";
                            fulltoolform.linewidth2.Checked = false;
                            fulltoolform.linewidth3.Text = "";
                            fulltoolform.linewidth3.Checked = false;
                            fulltoolform.linewidth4.Text = "";
                            fulltoolform.linewidth4.Checked = false;
                            fulltoolform.linewidth5.Text = "√";
                            fulltoolform.linewidth5.Checked = true;
                            fulltoolform.linewidth6.Text = "";
                            fulltoolform.linewidth6.Checked = false;
                             fulltoolform.linewidth7.Text = "";
                            fulltoolform.linewidth7.Checked = false;
                            break;
                        case 6:
                            fulltoolform.linewidth1.Text = "";
                            fulltoolform.linewidth1.Checked = false;
                            fulltoolform.linewidth2.Text = "";
                            fulltoolform.linewidth2.Checked = false;
                            fulltoolform.linewidth3.Text = "";
                            fulltoolform.linewidth3.Checked = false;
                            fulltoolform.linewidth4.Text = "";
                            fulltoolform.linewidth4.Checked = false;
                            fulltoolform.linewidth5.Text = "";
                            fulltoolform.linewidth5.Checked = false;
                            fulltoolform.linewidth6.Text = "√";
                            fulltoolform.linewidth6.Checked = true;
                             fulltoolform.linewidth7.Text = "";
                            fulltoolform.linewidth7.Checked = false;
                            break;
                         case 7:
                            fulltoolform.linewidth1.Text = "";
                            fulltoolform.linewidth1.Checked = false;
                            fulltoolform.linewidth2.Text = "";
                            fulltoolform.linewidth2.Checked = false;
                            fulltoolform.linewidth3.Text = "";
                            fulltoolform.linewidth3.Checked = false;
                            fulltoolform.linewidth4.Text = "";
                            fulltoolform.linewidth4.Checked = false;
                            fulltoolform.linewidth5.Text = "";
                            fulltoolform.linewidth5.Checked = false;
                            fulltoolform.linewidth6.Text = "";
                            fulltoolform.linewidth6.Checked = false;
                             fulltoolform.linewidth7.Text = "√";
                            fulltoolform.linewidth7.Checked = true;
                            break;
                    }
                    // Windowed document line type, from SaveDocLinetype; a saved 5 checks
                    // linetype5 only, and a value outside 1 to 5 leaves the items as they were.
                    switch (frame.SaveDocLinetype)
                    {
                        case 1:
                            fulltoolform.linetype1.Text = "√";
                            fulltoolform.linetype1.Checked = true;
                            fulltoolform.linetype2.Text = "";
                            fulltoolform.linetype2.Checked = false;
                            fulltoolform.linetype3.Text = "";
                            fulltoolform.linetype3.Checked = false;
                            fulltoolform.linetype4.Text = "";
                            fulltoolform.linetype4.Checked = false;
                            fulltoolform.linetype5.Text = "";
                            fulltoolform.linetype5.Checked = false;
                            break;
                        case 2:
                            fulltoolform.linetype1.Text = "";
                            fulltoolform.linetype1.Checked = false;
                            fulltoolform.linetype2.Text = "√";
                            fulltoolform.linetype2.Checked = true;
                            fulltoolform.linetype3.Text = "";
                            fulltoolform.linetype3.Checked = false;
                            fulltoolform.linetype4.Text = "";
                            fulltoolform.linetype4.Checked = false;
                            fulltoolform.linetype5.Text = "";
                            fulltoolform.linetype5.Checked = false;
                            break;
                        case 3:
                            fulltoolform.linetype1.Text = "";
                            fulltoolform.linetype1.Checked = false;
                            fulltoolform.linetype2.Text = "";
                            fulltoolform.linetype2.Checked = false;
                            fulltoolform.linetype3.Text = "√";
                            fulltoolform.linetype3.Checked = true;
                            fulltoolform.linetype4.Text = "";
                            fulltoolform.linetype4.Checked = false;
                            fulltoolform.linetype5.Text = "";
                            fulltoolform.linetype5.Checked = false;
                            break;
                        case 4:
                            fulltoolform.linetype1.Text = "";
                            fulltoolform.linetype1.Checked = false;
                            fulltoolform.linetype2.Text = "";
                            fulltoolform.linetype2.Checked = false;
                            fulltoolform.linetype3.Text = "";
                            fulltoolform.linetype3.Checked = false;
                            fulltoolform.linetype4.Text = "√";
                            fulltoolform.linetype4.Checked = true;
                            fulltoolform.linetype5.Text = "";
                            fulltoolform.linetype5.Checked = false;
                            break;
                        case 5:
                            fulltoolform.linetype1.Text = "";
                            fulltoolform.linetype1.Checked = false;
                            fulltoolform.linetype2.Text = "";
                            fulltoolform.linetype2.Checked = false;
                            fulltoolform.linetype3.Text = "";
                            fulltoolform.linetype3.Checked = false;
                            fulltoolform.linetype4.Text = "";
                            fulltoolform.linetype4.Checked = false;
                            fulltoolform.linetype5.Text = "√";
                            fulltoolform.linetype5.Checked = true;
                            break;
                    }
                }
                // Document mode wires its own Doc-prefixed handler for every button and menu item
                // that the video branch wires, one for one, each removed first so a rerun leaves a
                // single subscription.
                fulltoolform.fulldrawTool2.BtUndo.Click -= new System.EventHandler(DocfulldrawTool2BtUndo_Click);
                fulltoolform.fulldrawTool2.BtUndo.Click += new System.EventHandler(DocfulldrawTool2BtUndo_Click);
                fulltoolform.fulldrawTool2.BtRedo.Click -= new System.EventHandler(DocfulldrawTool2BtRedo_Click);
                fulltoolform.fulldrawTool2.BtRedo.Click += new System.EventHandler(DocfulldrawTool2BtRedo_Click);
                fulltoolform.fulldrawTool2.BtPencil.Click -= new System.EventHandler(DocfulldrawTool2BtPencil_Click);
                fulltoolform.fulldrawTool2.BtPencil.Click += new System.EventHandler(DocfulldrawTool2BtPencil_Click);

                // Return-line and resize get their document behaviour here, mirroring the video
                // wiring of the same two buttons.
                fulltoolform.fulldrawTool2.BtTRetLine.Click -= new System.EventHandler(DocfulldrawTool2BtTRetLine_Click);
                fulltoolform.fulldrawTool2.BtTRetLine.Click += new System.EventHandler(DocfulldrawTool2BtTRetLine_Click);
                fulltoolform.fulldrawTool2.BtefModifyReSize.Click -= new System.EventHandler(DocfulldrawTool2BtefModifyReSize_Click);
                fulltoolform.fulldrawTool2.BtefModifyReSize.Click += new System.EventHandler(DocfulldrawTool2BtefModifyReSize_Click);

                fulltoolform.fulldrawTool2.BtYingYuangbi.Click -= new System.EventHandler(DocfulldrawTool2BtYingYuangbi_Click);
                fulltoolform.fulldrawTool2.BtYingYuangbi.Click += new System.EventHandler(DocfulldrawTool2BtYingYuangbi_Click);
                fulltoolform.fulldrawTool2.Btzhixian.Click -= new System.EventHandler(DocfulldrawTool2Btzhixian_Click);
                fulltoolform.fulldrawTool2.Btzhixian.Click += new System.EventHandler(DocfulldrawTool2Btzhixian_Click);
                fulltoolform.fulldrawTool2.Bteraser.Click -= new System.EventHandler(DocfulldrawTool2Bteraser_Click);
                fulltoolform.fulldrawTool2.Bteraser.Click += new System.EventHandler(DocfulldrawTool2Bteraser_Click);
                fulltoolform.fulldrawTool2.BtAllell.Click -= new System.EventHandler(DocfulldrawTool2BtAllell_Click);
                fulltoolform.fulldrawTool2.BtAllell.Click += new System.EventHandler(DocfulldrawTool2BtAllell_Click);
               
                fulltoolform.fulldrawTool2.Btline.Click -= new System.EventHandler(DocfulldrawTool2Btline_Click);
                fulltoolform.fulldrawTool2.Btline.Click += new System.EventHandler(DocfulldrawTool2Btline_Click);

                // The width and type menus get Doc handlers for all seven width items and all five
                // type items, matching the set wired in the video branch.
                fulltoolform.mnlinewidth.Click -= new System.EventHandler(Docmnlinewidth_Click);
                fulltoolform.mnlinewidth.Click += new System.EventHandler(Docmnlinewidth_Click);
                fulltoolform.linewidth1.Click -= new System.EventHandler(Doclinewidth1_Click);
                fulltoolform.linewidth1.Click += new System.EventHandler(Doclinewidth1_Click);
                fulltoolform.linewidth2.Click -= new System.EventHandler(Doclinewidth2_Click);
                fulltoolform.linewidth2.Click += new System.EventHandler(Doclinewidth2_Click);
                fulltoolform.linewidth3.Click -= new System.EventHandler(Doclinewidth3_Click);
                fulltoolform.linewidth3.Click += new System.EventHandler(Doclinewidth3_Click);
                fulltoolform.linewidth4.Click -= new System.EventHandler(Doclinewidth4_Click);
                fulltoolform.linewidth4.Click += new System.EventHandler(Doclinewidth4_Click);
                fulltoolform.linewidth5.Click -= new System.EventHandler(Doclinewidth5_Click);
                fulltoolform.linewidth5.Click += new System.EventHandler(Doclinewidth5_Click);
                fulltoolform.linewidth6.Click -= new System.EventHandler(Doclinewidth6_Click);
                fulltoolform.linewidth6.Click += new System.EventHandler(Doclinewidth6_Click);
                fulltoolform.linewidth7.Click -= new System.EventHandler(Doclinewidth7_Click);
                fulltoolform.linewidth7.Click += new System.EventHandler(Doclinewidth7_Click);
                fulltoolform.fulldrawTool2.Btlinetype.Click -= new System.EventHandler(DocfulldrawTool2Btlinetype_Click);
                fulltoolform.fulldrawTool2.Btlinetype.Click += new System.EventHandler(DocfulldrawTool2Btlinetype_Click);

                fulltoolform.mnlinetype.Click -= new System.EventHandler(Docmnlinetype_Click);
                fulltoolform.mnlinetype.Click += new System.EventHandler(Docmnlinetype_Click);
                fulltoolform.linetype1.Click -= new System.EventHandler(Doclinetype1_Click);
                fulltoolform.linetype1.Click += new System.EventHandler(Doclinetype1_Click);
                fulltoolform.linetype2.Click -= new System.EventHandler(Doclinetype2_Click);
                fulltoolform.linetype2.Click += new System.EventHandler(Doclinetype2_Click);
                fulltoolform.linetype3.Click -= new System.EventHandler(Doclinetype3_Click);
                fulltoolform.linetype3.Click += new System.EventHandler(Doclinetype3_Click);
                fulltoolform.linetype4.Click -= new System.EventHandler(Doclinetype4_Click);
                fulltoolform.linetype4.Click += new System.EventHandler(Doclinetype4_Click);
                fulltoolform.linetype5.Click -= new System.EventHandler(Doclinetype5_Click);
                fulltoolform.linetype5.Click += new System.EventHandler(Doclinetype5_Click);

                // Color, shape, drag and save complete the document wiring; save was already made
                // visible at the start of this branch.
                fulltoolform.fulldrawTool2.Btcolor.Click -= new System.EventHandler(DocfulldrawTool2Btcolor_Click);
                fulltoolform.fulldrawTool2.Btcolor.Click += new System.EventHandler(DocfulldrawTool2Btcolor_Click);
                fulltoolform.fulldrawTool2.BtShape.Click -= new System.EventHandler(DocfulldrawTool2BtShape_Click);
                fulltoolform.fulldrawTool2.BtShape.Click += new System.EventHandler(DocfulldrawTool2BtShape_Click);
                fulltoolform.fulldrawTool2.BtDrag.Click -= new System.EventHandler(DocfulldrawTool2BtDrag_Click);
                fulltoolform.fulldrawTool2.BtDrag.Click += new System.EventHandler(DocfulldrawTool2BtDrag_Click);
                fulltoolform.fulldrawTool2.BtSave.Click -= new System.EventHandler(DocfulldrawTool2BtSave_Click);
                fulltoolform.fulldrawTool2.BtSave.Click += new System.EventHandler(DocfulldrawTool2BtSave_Click);
                // In document mode the exit button is hidden, but its handler is still switched to
                // BtDocFullScreenExit_Click, with both exit handlers removed first so only one
                // remains attached.
                fulltoolform.fulldrawTool2.BtVideoFullScreenExit.Visible = false;
                fulltoolform.fulldrawTool2.BtVideoFullScreenExit.Click -= new System.EventHandler(BtVideoFullScreenExit_Click);
                fulltoolform.fulldrawTool2.BtVideoFullScreenExit.Click -= new System.EventHandler(BtDocFullScreenExit_Click);
                fulltoolform.fulldrawTool2.BtVideoFullScreenExit.Click += new System.EventHandler(BtDocFullScreenExit_Click);

                // MultipleScreen is switched to working mode 4 and given the same entity
                // operation, 20 and 0, that the video branch sends to VideoDraw.
                MultipleScreen.KoSetWorkingMode(4);
                MultipleScreen.KoEntityOperate(20, 0);

                // tbResult, the engine's status and tags, and the two MultipleScreen lists are all
                // cleared before sizing, so the new drawing session starts with empty text and
                // empty lists.
                tbResult.Text = "";
                MultipleScreen.KoResetStatus();
                MultipleScreen.KoDeleteAllTag();
                MultipleScreen_output1.Clear();
                MultipleScreen_delSave1.Clear();
                // The drawing size is set only after the clearing steps. Then every window in
                // wnds.KoWindows is switched to function mode 6; with no windows the loop does
                // nothing.
                KoStartAnyScreenDrawSize();
                for (int i = 0; i < wnds.KoWindows.Count; i++)
                {
                    wnds.KoWindows[i].KoSetFunctionMode(6);
                }
                // The engine's own function mode is taken from VERTRES, after each window's mode
                // has been set, and the mouse state is set last.
                MultipleScreen.KoSetFunctionMode(VERTRES);
                MultipleScreen.KoSetMouseState(1);
            }

        }
    }
}
