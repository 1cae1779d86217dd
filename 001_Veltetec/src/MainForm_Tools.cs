/*
 * Resets the full-screen drawing control and rebuilds the floating pen toolbar, then starts
 * drawing over the whole screen that holds the main form. ToolBoxFormInit first clears the drawing
 * control's cached data, tags and output lists. It then sizes every toolbar button from the pencil
 * icon and lays out the fixed buttons in one row. Next it loads localized texts and state icons,
 * rewires the click handlers and ticks the current line width and line type. The drawing window is
 * started last, because its size comes from the screen bounds read at that point.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Microsoft.Win32;

using KoDrawLib;

using Veltetec.oComponent;

namespace Veltetec
{
    public partial class MainForm : Veltetec.KoPaLayoutForm
    {
        #region 画笔工具条
        // 工具条参数初始化
        public void ToolBoxFormInit()
        {
            // Font is copied to the form and then to each direct child; controls nested deeper
            // keep whatever font they already had.
            m_ToolBoxForm.Font = frame.CurFont;
            foreach (Control ctl in m_ToolBoxForm.Controls)
            {
                ctl.Font = frame.CurFont;
            }
            // Resetting the drawing control comes before any layout, so that a new session never
            // shows the previous session's results, tags or captured images.
            MultipleScreen.KoEntityOperate(20, 0);//清除超级分屏数据缓存
            tbResult.Text = "";
            MultipleScreen.KoResetStatus();
            MultipleScreen.KoDeleteAllTag();//删除时标
            MultipleScreen_output1.Clear();//清理输出列表
            MultipleScreen_delSave1.Clear();//清理删除抓拍图像列表
            // These zoom and float-parameter values are passed straight to the drawing library;
            // nothing in this method reads them back.
            MultipleScreen.KoAnyVideoDrawZoom(100, 600);
            MultipleScreen.KoSetFloatParam(23, 100);
            //重置画笔样式为实线
            Docdrawset.TeLineParent.Value = 0;
            Docmeasureset.TeLineParent.Value = 0;

            // Runs the shared control-setting step, then the same step on each toolbar panel in
            // turn.
            FindControlSeting();
            FindControl(this.fpltoptools);
            FindControl(DocdrawTool);
            FindControl(DocdrawTool);
            FindControl(drawtoolPl);

            // Keeps the toolbar as its own top-level window above every other window, so it stays
            // clickable over the full-screen drawing surface.
            m_ToolBoxForm.TopLevel = true;
            m_ToolBoxForm.TopMost = true;
            m_ToolBoxForm.BackColor = this.BackColor;
            m_ToolBoxForm.ForeColor = Color.White;
            m_ToolBoxForm.btExit.BackColor = this.BackColor;
            m_ToolBoxForm.fulldrawTool1.BackColor = this.BackColor;
            m_ToolBoxForm.fulldrawTool1.ForeColor = Color.White;
            m_ToolBoxForm.btExit.BackColor = this.BackColor;
            m_ToolBoxForm.btExit.ForeColor = Color.White;
            m_ToolBoxForm.btPenetrate.BackColor = this.BackColor;
            m_ToolBoxForm.btPenetrate.ForeColor = Color.White;
            m_ToolBoxForm.btPrintScreen.BackColor = this.BackColor;
            m_ToolBoxForm.btPrintScreen.ForeColor = Color.White;
            m_ToolBoxForm.btRecordScreen.BackColor = this.BackColor;
            m_ToolBoxForm.btRecordScreen.ForeColor = Color.White;

            // Both branches pass the mode on and rebuild the tool's members; for any other
            // IsImageMode value the tool keeps its earlier members.
            if (IsImageMode == 2)
            {
                m_ToolBoxForm.fulldrawTool1.IsImageMode = IsImageMode;
                m_ToolBoxForm.fulldrawTool1.InitMember();
            }
            else if (IsImageMode == 0)
            {
                m_ToolBoxForm.fulldrawTool1.IsImageMode = IsImageMode;
                m_ToolBoxForm.fulldrawTool1.InitMember();
            }

            // Wide is a button count taken from VERTRES; Width and Height end up holding the
            // pencil icon size, and stay 0 if the flow panel has no controls.
            int Wide = VERTRES, Width = 0, Height = 0;
            foreach (Control ctl in m_ToolBoxForm.fulldrawTool1.flowLayoutPanel1.Controls)
            {
                // Every flow-panel button is forced to the pencil's default image size, so all
                // buttons share one size and the last one written into Width and Height matches
                // the rest.
                ctl.Size = new Size(((oButton)m_ToolBoxForm.fulldrawTool1.BtPencil).ImageDefault.Width,
                    ((oButton)m_ToolBoxForm.fulldrawTool1.BtPencil).ImageDefault.Height);

                Width = ctl.Size.Width;
                Height = ctl.Size.Height;
            }

            foreach (Control ctl in m_ToolBoxForm.Controls)
            {
                if (ctl is TipButton)
                {
                    // Only TipButton children of the form are resized, so they match the
                    // flow-panel buttons; other direct children keep their size.
                    ctl.Size = new Size(Width, Height);
                }
            }

            m_ToolBoxForm.fulldrawTool1.Location = new Point(0, 0);
            // Each button slot is two pixels wider than the icon. For example, a 32-pixel icon
            // with Wide = 16 gives (32 + 2) * 16 = 544 pixels.
            m_ToolBoxForm.fulldrawTool1.Width = (Width + 2) * Wide;
            m_ToolBoxForm.fulldrawTool1.Height = Height + 1;

            // The four fixed buttons are chained left to right. Print-screen starts right at the
            // draw tool's edge, and each later button sits one pixel past the one before it. With
            // a 544-pixel tool and 32-pixel buttons they land at x = 544, 577, 610 and 643.
            m_ToolBoxForm.btPrintScreen.Location = new Point(m_ToolBoxForm.fulldrawTool1.Location.X +
                m_ToolBoxForm.fulldrawTool1.Width, 1);
            m_ToolBoxForm.btRecordScreen.Location = new Point(m_ToolBoxForm.btPrintScreen.Location.X +
                m_ToolBoxForm.btPrintScreen.Width + 1, 1);
            m_ToolBoxForm.btPenetrate.Location = new Point(m_ToolBoxForm.btRecordScreen.Location.X +
                m_ToolBoxForm.btRecordScreen.Width + 1, 1);
            m_ToolBoxForm.btExit.Location = new Point(m_ToolBoxForm.btPenetrate.Location.X +
                m_ToolBoxForm.btPenetrate.Width + 1, 1);
            // The form ends exactly at the exit button's right edge, which is 675 pixels in the
            // example above. The height is one row plus one pixel, so the toolbar is a single
            // strip.
            m_ToolBoxForm.Width = m_ToolBoxForm.btExit.Location.X + m_ToolBoxForm.btExit.Width;
            m_ToolBoxForm.Height = Height + 1;

            // Captions come from the language ini file by section and key, so changing a key here
            // changes which translated text appears.
            m_ToolBoxForm.btExit.Text = oLang.oReadLangFromIni("m_ToolBoxForm", "Text_btExit");
            m_ToolBoxForm.btPenetrate.Text = oLang.oReadLangFromIni("m_ToolBoxForm", "Text_btPenetrate");

            m_ToolBoxForm.fulldrawTool1.btmin.Text =
                oLang.oReadLangFromIni("fulldrawTool", "Text_btmin");
            m_ToolBoxForm.fulldrawTool1.BtPencil.Text =
                oLang.oReadLangFromIni("fulldrawTool", "Text_BtPencil");
            m_ToolBoxForm.fulldrawTool1.Bteraser.Text =
                oLang.oReadLangFromIni("fulldrawTool", "Text_Bteraser");
            m_ToolBoxForm.fulldrawTool1.BtAllell.Text =
                oLang.oReadLangFromIni("fulldrawTool", "Text_BtAllell");
            m_ToolBoxForm.fulldrawTool1.Btline.Text =
                oLang.oReadLangFromIni("fulldrawTool", "Text_Btline");
            m_ToolBoxForm.fulldrawTool1.Btcolor.Text =
                oLang.oReadLangFromIni("fulldrawTool", "Text_Btcolor");
            m_ToolBoxForm.fulldrawTool1.BtShape.Text =
                oLang.oReadLangFromIni("fulldrawTool", "Text_BtShape");
            m_ToolBoxForm.fulldrawTool1.BtDrag.Text = oLang.oReadLangFromIni("fulldrawTool", "Text_BtDrag");
            m_ToolBoxForm.fulldrawTool1.BtSave.Text =
                    oLang.oReadLangFromIni("fulldrawTool", "Text_BtSave");
            m_ToolBoxForm.fulldrawTool1.Btlinetype.Text =
                    oLang.oReadLangFromIni("fulldrawTool", "Text_Btlinetype");
            m_ToolBoxForm.fulldrawTool1.BtYingYuangbi.Text =
                    oLang.oReadLangFromIni("fulldrawTool", "Text_BtYingYuangbi");
            m_ToolBoxForm.fulldrawTool1.Btzhixian.Text =
                    oLang.oReadLangFromIni("drawTool", "ToolTipText_bt8");
            m_ToolBoxForm.fulldrawTool1.BtVideoFullScreenExit.Text =
                oLang.oReadLangFromIni("fulldrawTool", "Text_BtVideoFullScreenExit");


            m_ToolBoxForm.fulldrawTool1.BtTRetLine.Text =
                                oLang.oReadLangFromIni("drawTool", "ToolTipText_bt8");

            // These three captions are copied from buttons on the other toolbars instead of being
            // read from the ini file, so they follow whatever text those buttons already hold.
            m_ToolBoxForm.fulldrawTool1.BtefModifyReSize.Text =
                            objectTool.Bt0.Text;

            m_ToolBoxForm.fulldrawTool1.BtUndo.Text =
                DocobjectTool.Bt1.Text;

            m_ToolBoxForm.fulldrawTool1.BtRedo.Text =
                DocobjectTool.Bt2.Text;
                         
            // Removing the handler before adding it keeps one subscription when this method runs
            // again; without the removal, each call would add another copy and one right click
            // would run the handler several times.
            MultipleScreen.OnRButtonUP -= new AxKoDrawLib._DKoDrawEvents_OnRButtonUPEventHandler(FullScreenDraw1_OnRButtonUP);
            this.MultipleScreen.OnRButtonUP += new AxKoDrawLib._DKoDrawEvents_OnRButtonUPEventHandler(FullScreenDraw1_OnRButtonUP);
            m_ToolBoxForm.fulldrawTool1.BtSave.Visible = false;

            // Each button gets four images of the same file name from four icon folders:
            // SetIcoPath(3) for default, 0 for hover, 2 for selected and 1 for disabled. Keep this
            // pairing if a new button is added.
            string winpath = SetIcoPath(3);
            m_ToolBoxForm.btPenetrate.ImageDefault =
                Veltetec.oTool.Rs.GetEmbeddedResourceImage(winpath + "鼠标穿透.png");

            winpath = SetIcoPath(0);
            m_ToolBoxForm.btPenetrate.ImageOver =
                Veltetec.oTool.Rs.GetEmbeddedResourceImage(winpath + "鼠标穿透.png");

            winpath = SetIcoPath(2);
            m_ToolBoxForm.btPenetrate.ImageSelect =
                Veltetec.oTool.Rs.GetEmbeddedResourceImage(winpath + "鼠标穿透.png");

            winpath = SetIcoPath(1);
            m_ToolBoxForm.btPenetrate.ImageDisable =
                Veltetec.oTool.Rs.GetEmbeddedResourceImage(winpath + "鼠标穿透.png");

            winpath = SetIcoPath(3);
            m_ToolBoxForm.btExit.ImageDefault =
                Veltetec.oTool.Rs.GetEmbeddedResourceImage(winpath + "退出.png");

            winpath = SetIcoPath(0);
            m_ToolBoxForm.btExit.ImageOver =
                Veltetec.oTool.Rs.GetEmbeddedResourceImage(winpath + "退出.png");

            winpath = SetIcoPath(2);
            m_ToolBoxForm.btExit.ImageSelect =
                Veltetec.oTool.Rs.GetEmbeddedResourceImage(winpath + "退出.png");

            winpath = SetIcoPath(1);
            m_ToolBoxForm.btExit.ImageDisable =
                Veltetec.oTool.Rs.GetEmbeddedResourceImage(winpath + "退出.png");

            winpath = SetIcoPath(3);
            m_ToolBoxForm.btPrintScreen.ImageDefault =
                Veltetec.oTool.Rs.GetEmbeddedResourceImage(winpath + "宏观拍照.png");

            winpath = SetIcoPath(0);
            m_ToolBoxForm.btPrintScreen.ImageOver =
                Veltetec.oTool.Rs.GetEmbeddedResourceImage(winpath + "宏观拍照.png");

            winpath = SetIcoPath(2);
            m_ToolBoxForm.btPrintScreen.ImageSelect =
                Veltetec.oTool.Rs.GetEmbeddedResourceImage(winpath + "宏观拍照.png");

            winpath = SetIcoPath(1);
            m_ToolBoxForm.btPrintScreen.ImageDisable =
                Veltetec.oTool.Rs.GetEmbeddedResourceImage(winpath + "宏观拍照.png");

            winpath = SetIcoPath(3);
            m_ToolBoxForm.btRecordScreen.ImageDefault =
                Veltetec.oTool.Rs.GetEmbeddedResourceImage(winpath + "宏观录像.png");

            winpath = SetIcoPath(0);
            m_ToolBoxForm.btRecordScreen.ImageOver =
                Veltetec.oTool.Rs.GetEmbeddedResourceImage(winpath + "宏观录像.png");

            winpath = SetIcoPath(2);
            m_ToolBoxForm.btRecordScreen.ImageSelect =
                Veltetec.oTool.Rs.GetEmbeddedResourceImage(winpath + "宏观录像.png");

            winpath = SetIcoPath(1);
            m_ToolBoxForm.btRecordScreen.ImageDisable =
                Veltetec.oTool.Rs.GetEmbeddedResourceImage(winpath + "宏观录像.png");

            // From here on every handler is detached before it is attached, for the same reason as
            // the right-click handler above: calling this method many times must not stack
            // duplicate handlers.
            m_ToolBoxForm.btPrintScreen.Text = oLang.oReadLangFromIni("DoctheLowerToolbar", "ToolTipText_btPrintScrenn");
            m_ToolBoxForm.btPrintScreen.Click -= m_ToolBoxForm_btPrintScreen_Click;
            m_ToolBoxForm.btPrintScreen.Click += m_ToolBoxForm_btPrintScreen_Click;

            m_ToolBoxForm.btRecordScreen.Text = oLang.oReadLangFromIni("DoctheLowerToolbar", "ToolTipText_btRecordScreen");
            m_ToolBoxForm.btRecordScreen.Click -= btRecordScreen_Click;
            m_ToolBoxForm.btRecordScreen.Click += btRecordScreen_Click;
            m_ToolBoxForm.btRecordScreen.MouseLeave -= m_ToolBoxForm_btRecordScreen_MouseLeave;
            m_ToolBoxForm.btRecordScreen.MouseLeave += m_ToolBoxForm_btRecordScreen_MouseLeave;
            m_ToolBoxForm.btRecordScreen.MouseEnter -= m_ToolBoxForm_btRecordScreen_MouseEnter;
            m_ToolBoxForm.btRecordScreen.MouseEnter += m_ToolBoxForm_btRecordScreen_MouseEnter;

            m_ToolBoxForm.btPenetrate.Click -= m_ToolBoxFormbtPenetrate_Click;
            m_ToolBoxForm.btPenetrate.Click += m_ToolBoxFormbtPenetrate_Click;
            m_ToolBoxForm.ckPenetrate.CheckedChanged -= m_ToolBoxFormbtPenetrate_CheckedChanged;
            m_ToolBoxForm.ckPenetrate.CheckedChanged += m_ToolBoxFormbtPenetrate_CheckedChanged;

            // The exit button is rewired on every call, even though it is laid out and given
            // images like the other fixed buttons.
            m_ToolBoxForm.btExit.Click -= m_ToolBoxFormbtExit_Click;
            m_ToolBoxForm.btExit.Click += m_ToolBoxFormbtExit_Click;

            m_ToolBoxForm.fulldrawTool1.btmin.Click -= fulldrawTool1btmin_Click;
            m_ToolBoxForm.fulldrawTool1.btmin.Click += fulldrawTool1btmin_Click;

            m_ToolBoxForm.fulldrawTool1.BtUndo.Click -= m_ToolBoxFormfulldrawTool1BtUndo_Click;
            m_ToolBoxForm.fulldrawTool1.BtUndo.Click += m_ToolBoxFormfulldrawTool1BtUndo_Click;

            m_ToolBoxForm.fulldrawTool1.BtRedo.Click -= m_ToolBoxFormfulldrawTool1BtRedo_Click;
            m_ToolBoxForm.fulldrawTool1.BtRedo.Click += m_ToolBoxFormfulldrawTool1BtRedo_Click;

            m_ToolBoxForm.fulldrawTool1.BtPencil.Click -= m_ToolBoxFormfulldrawTool1BtPencil_Click;
            m_ToolBoxForm.fulldrawTool1.BtPencil.Click += m_ToolBoxFormfulldrawTool1BtPencil_Click;

            m_ToolBoxForm.fulldrawTool1.BtefModifyReSize.Click -= m_ToolBoxFormfulldrawTool1BtefModifyReSize_Click;
            m_ToolBoxForm.fulldrawTool1.BtefModifyReSize.Click += m_ToolBoxFormfulldrawTool1BtefModifyReSize_Click;

            m_ToolBoxForm.fulldrawTool1.BtTRetLine.Click -= m_ToolBoxFormfulldrawTool1BtTRetLine_Click;
            m_ToolBoxForm.fulldrawTool1.BtTRetLine.Click += m_ToolBoxFormfulldrawTool1BtTRetLine_Click;

            m_ToolBoxForm.fulldrawTool1.BtYingYuangbi.Click -= m_ToolBoxFormfulldrawTool1BtYingYuangbi_Click;
            m_ToolBoxForm.fulldrawTool1.BtYingYuangbi.Click += m_ToolBoxFormfulldrawTool1BtYingYuangbi_Click;

            m_ToolBoxForm.fulldrawTool1.Btzhixian.Click -= m_ToolBoxFormfulldrawTool1Btzhixian_Click;
            m_ToolBoxForm.fulldrawTool1.Btzhixian.Click += m_ToolBoxFormfulldrawTool1Btzhixian_Click;

            m_ToolBoxForm.fulldrawTool1.Bteraser.Click -= m_ToolBoxFormfulldrawTool1Bteraser_Click;
            m_ToolBoxForm.fulldrawTool1.Bteraser.Click += m_ToolBoxFormfulldrawTool1Bteraser_Click;

            m_ToolBoxForm.fulldrawTool1.BtAllell.Click -= m_ToolBoxFormfulldrawTool1BtAllell_Click;
            m_ToolBoxForm.fulldrawTool1.BtAllell.Click += m_ToolBoxFormfulldrawTool1BtAllell_Click;

            m_ToolBoxForm.fulldrawTool1.Btline.Click -= m_ToolBoxFormfulldrawTool1Btline_Click;
            m_ToolBoxForm.fulldrawTool1.Btline.Click += m_ToolBoxFormfulldrawTool1Btline_Click;

            // Each of the seven line-width items and the five line-type items has its own click
            // handler. The menus also get MouseLeave handlers, wired below.
            m_ToolBoxForm.mnlinewidth.Click -= m_ToolBoxFormmnlinewidth_Click;
            m_ToolBoxForm.mnlinewidth.Click += m_ToolBoxFormmnlinewidth_Click;
            m_ToolBoxForm.linewidth1.Click -= m_ToolBoxFormlinewidth1_Click;
            m_ToolBoxForm.linewidth1.Click += m_ToolBoxFormlinewidth1_Click;
            m_ToolBoxForm.linewidth2.Click -= m_ToolBoxFormlinewidth2_Click;
            m_ToolBoxForm.linewidth2.Click += m_ToolBoxFormlinewidth2_Click;
            m_ToolBoxForm.linewidth3.Click -= m_ToolBoxFormlinewidth3_Click;
            m_ToolBoxForm.linewidth3.Click += m_ToolBoxFormlinewidth3_Click;
            m_ToolBoxForm.linewidth4.Click -= m_ToolBoxFormlinewidth4_Click;
            m_ToolBoxForm.linewidth4.Click += m_ToolBoxFormlinewidth4_Click;
            m_ToolBoxForm.linewidth5.Click -= m_ToolBoxFormlinewidth5_Click;
            m_ToolBoxForm.linewidth5.Click += m_ToolBoxFormlinewidth5_Click;
            m_ToolBoxForm.linewidth6.Click -= m_ToolBoxFormlinewidth6_Click;
            m_ToolBoxForm.linewidth6.Click += m_ToolBoxFormlinewidth6_Click;
            m_ToolBoxForm.linewidth7.Click -= m_ToolBoxFormlinewidth7_Click;
            m_ToolBoxForm.linewidth7.Click += m_ToolBoxFormlinewidth7_Click;
            m_ToolBoxForm.mnlinewidth.MouseLeave -= mnlinewidth_MouseLeave;
            m_ToolBoxForm.mnlinewidth.MouseLeave += mnlinewidth_MouseLeave;

            m_ToolBoxForm.fulldrawTool1.Btlinetype.Click -= m_ToolBoxFormfulldrawTool1Btlinetype_Click;
            m_ToolBoxForm.fulldrawTool1.Btlinetype.Click += m_ToolBoxFormfulldrawTool1Btlinetype_Click;
            m_ToolBoxForm.mnlinetype.Click -= m_ToolBoxFormmnlinetype_Click;
            m_ToolBoxForm.mnlinetype.Click += m_ToolBoxFormmnlinetype_Click;
            m_ToolBoxForm.linetype1.Click -= m_ToolBoxFormlinetype1_Click;
            m_ToolBoxForm.linetype1.Click += m_ToolBoxFormlinetype1_Click;
            m_ToolBoxForm.linetype2.Click -= m_ToolBoxFormlinetype2_Click;
            m_ToolBoxForm.linetype2.Click += m_ToolBoxFormlinetype2_Click;
            m_ToolBoxForm.linetype3.Click -= m_ToolBoxFormlinetype3_Click;
            m_ToolBoxForm.linetype3.Click += m_ToolBoxFormlinetype3_Click;
            m_ToolBoxForm.linetype4.Click -= m_ToolBoxFormlinetype4_Click;
            m_ToolBoxForm.linetype4.Click += m_ToolBoxFormlinetype4_Click;
            m_ToolBoxForm.linetype5.Click -= m_ToolBoxFormlinetype5_Click;
            m_ToolBoxForm.linetype5.Click += m_ToolBoxFormlinetype5_Click;
            m_ToolBoxForm.mnlinetype.MouseLeave -= mnlinetype_MouseLeave;
            m_ToolBoxForm.mnlinetype.MouseLeave += mnlinetype_MouseLeave;

            m_ToolBoxForm.fulldrawTool1.Btcolor.Click -= m_ToolBoxFormfulldrawTool1Btcolor_Click;
            m_ToolBoxForm.fulldrawTool1.Btcolor.Click += m_ToolBoxFormfulldrawTool1Btcolor_Click;

            m_ToolBoxForm.fulldrawTool1.BtShape.Click -= m_ToolBoxFormfulldrawTool1BtShape_Click;
            m_ToolBoxForm.fulldrawTool1.BtShape.Click += m_ToolBoxFormfulldrawTool1BtShape_Click;
            // Left-button presses on the drawing control are also routed here, alongside the
            // right-button handler wired earlier.
            MultipleScreen.OnLButtonDown -= FullScreenDraw1_OnLButtonDown;
            MultipleScreen.OnLButtonDown += FullScreenDraw1_OnLButtonDown;

            // The drag button stays hidden, like the save button hidden earlier, so neither takes
            // part in the toolbar while this method is in effect.
            m_ToolBoxForm.fulldrawTool1.BtDrag.Visible = false;

            //鼠标样式主要为了鼠标穿透时(非捕获)，确保鼠标样式统一性
            m_ToolBoxForm.btPenetrate.Selected = true;
            //reset artc colors
            frame.fullscreenColorValue[0] = Docdrawset.ccColor.SelectedColor;
            m_ToolBoxForm.fulldrawTool1.Btcolor.BackColor = Docdrawset.ccColor.SelectedColor;
            frame.fullscreenAlphaValue = 0;

            // All width items are cleared first so that only one can end up ticked. If
            // st_LineWidth is outside 1 to 7, no item is ticked.
            m_ToolBoxForm.linewidth1.Checked = false;
            m_ToolBoxForm.linewidth1.Text = "";
            m_ToolBoxForm.linewidth2.Checked = false;
            m_ToolBoxForm.linewidth2.Text = "";
            m_ToolBoxForm.linewidth3.Checked = false;
            m_ToolBoxForm.linewidth3.Text = "";
            m_ToolBoxForm.linewidth4.Checked = false;
            m_ToolBoxForm.linewidth4.Text = "";
            m_ToolBoxForm.linewidth5.Checked = false;
            m_ToolBoxForm.linewidth5.Text = "";
            m_ToolBoxForm.linewidth6.Checked = false;
            m_ToolBoxForm.linewidth6.Text = "";
            m_ToolBoxForm.linewidth7.Checked = false;
            m_ToolBoxForm.linewidth7.Text = "";

            // Both Text ("√") and Checked are set, so the tick is visible and the checked state
            // can be read back.
            if (AppSetZentatoId.Variables.st_LineWidth == 1)
            {
                m_ToolBoxForm.linewidth1.Text = "√";
                m_ToolBoxForm.linewidth1.Checked = true;
            }
            else if (AppSetZentatoId.Variables.st_LineWidth == 2)
            {
                m_ToolBoxForm.linewidth2.Text = "√";
                m_ToolBoxForm.linewidth2.Checked = true;
            }
            else if (AppSetZentatoId.Variables.st_LineWidth == 3)
            {
                m_ToolBoxForm.linewidth3.Text = "√";
                m_ToolBoxForm.linewidth3.Checked = true;
            }
            else if (AppSetZentatoId.Variables.st_LineWidth == 4)
            {
                m_ToolBoxForm.linewidth4.Text = "√";
                m_ToolBoxForm.linewidth4.Checked = true;
            }
            else if (AppSetZentatoId.Variables.st_LineWidth == 5)
            {
                m_ToolBoxForm.linewidth5.Text = "√";
                m_ToolBoxForm.linewidth5.Checked = true;
            }
            else if (AppSetZentatoId.Variables.st_LineWidth == 6)
            {
                m_ToolBoxForm.linewidth6.Text = "√";
                m_ToolBoxForm.linewidth6.Checked = true;
            }
            else if (AppSetZentatoId.Variables.st_LineWidth == 7)
            {
                m_ToolBoxForm.linewidth7.Text = "√";
                m_ToolBoxForm.linewidth7.Checked = true;
            }

            // Line-type items are cleared the same way. SelectedIndex 0 to 4 maps to linetype1 to
            // linetype5; for -1 or any higher index nothing stays ticked.
            m_ToolBoxForm.linetype1.Checked = false;
            m_ToolBoxForm.linetype1.Text = "";
            m_ToolBoxForm.linetype2.Checked = false;
            m_ToolBoxForm.linetype2.Text = "";
            m_ToolBoxForm.linetype3.Checked = false;
            m_ToolBoxForm.linetype3.Text = "";
            m_ToolBoxForm.linetype4.Checked = false;
            m_ToolBoxForm.linetype4.Text = "";
            m_ToolBoxForm.linetype5.Checked = false;
            m_ToolBoxForm.linetype5.Text = "";

            // 按当前线型勾选菜单项
            if (Docdrawset.CblineType.SelectedIndex == 0)
            {
                m_ToolBoxForm.linetype1.Text = "√";
                m_ToolBoxForm.linetype1.Checked = true;
            }
            else if (Docdrawset.CblineType.SelectedIndex == 1)
            {
                m_ToolBoxForm.linetype2.Text = "√";
                m_ToolBoxForm.linetype2.Checked = true;
            }
            else if (Docdrawset.CblineType.SelectedIndex == 2)
            {
                m_ToolBoxForm.linetype3.Text = "√";
                m_ToolBoxForm.linetype3.Checked = true;
            }
            else if (Docdrawset.CblineType.SelectedIndex == 3)
            {
                m_ToolBoxForm.linetype4.Text = "√";
                m_ToolBoxForm.linetype4.Checked = true;
            }

            else if (Docdrawset.CblineType.SelectedIndex == 4)
            {
                m_ToolBoxForm.linetype5.Text = "√";
                m_ToolBoxForm.linetype5.Checked = true;
            }

            // The insert-text button takes the pencil button's colours, so it matches the restyled
            // flow-panel buttons.
            m_ToolBoxForm.fulldrawTool1.BtinsterFont.Text =
                oLang.oReadLangFromIni("InsertFontPic", "ToolTipText_btInsertFont");
            m_ToolBoxForm.fulldrawTool1.BtinsterFont.ForeColor = m_ToolBoxForm.fulldrawTool1.BtPencil.ForeColor;
            m_ToolBoxForm.fulldrawTool1.BtinsterFont.BackColor = m_ToolBoxForm.fulldrawTool1.BtPencil.BackColor;
            m_ToolBoxForm.fulldrawTool1.BtinsterFont.Click -= fulltoolformfulldrawTool2BtinsterFont_Click;
            m_ToolBoxForm.fulldrawTool1.BtinsterFont.Click += fulltoolformfulldrawTool2BtinsterFont_Click;

            #region 按当前屏幕分辨率重新定位绘图区

            // GetBounds(this) gives the bounds of the screen holding the main form, so on a
            // multi-monitor setup drawing covers that monitor only.
            Rectangle Region_Bounds = new Rectangle();
            Region_Bounds = System.Windows.Forms.Screen.GetBounds(this);
            // Only when the screen size differs from the stored one is the size updated and the
            // running drawing session exited and switched to another working mode. In either case
            // the code below restarts drawing with the current bounds.
            if (Region_Bounds.Width != Val_SizeMM_Width || Region_Bounds.Height != Val_SizeMM_Height)
            {
                Val_SizeMM_Width = Region_Bounds.Width;
                Val_SizeMM_Height = Region_Bounds.Height;
                MultipleScreen.KoExitAnyVideoDraw();
                MultipleScreen.KoSetWorkingMode(4);

            }
            MultipleScreen.KoAnyVideoDrawMove(0, 0);
            // Drawing starts at the origin and uses the full screen size for both rectangle
            // arguments, so the drawn area and the target area are the same size.
            MultipleScreen.KoStartAnyVideoDraw(0, 0, Region_Bounds.Width, Region_Bounds.Height,
                0, 0, Region_Bounds.Width, Region_Bounds.Height);
            // The drawing window is tied to this form's window handle. The handle is cast to int
            // before it is passed to the library.
            MultipleScreen.KoActiveAnyVideoDrawWnd((int)this.Handle , 0, 0, Region_Bounds.Width, Region_Bounds.Height);
            // The host control is placed and sized to match the started drawing area, so what is
            // drawn lines up with the control the user sees.
            this.MultipleScreen.Location = new Point(0, 0);
            this.MultipleScreen.Size = new Size(Region_Bounds.Width, Region_Bounds.Height);
            #endregion

            // Mouse state is set only after drawing has started on the current bounds, as the last
            // step of the toolbar setup.
            MultipleScreen.KoSetMouseState(1);


        }
        #endregion
    }
}
