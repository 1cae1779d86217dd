/*
 * Handles the drawing toolbar's text and shape buttons for a main form that draws through KoDraw
 * controls, plus the inline text box used to type text onto the canvas. Each shape button sets a
 * KoDraw function mode and entity type on the drawing surface, puts the matching icon set on the
 * toolbar's shape button, and closes the shapeform popup. The text-edit handlers share the fields
 * pt, m_bEdit and instrfont across events. One event opens the text box, and the next one writes
 * the typed text to MultipleScreen with KoAddText and hides the box. The text button attaches the
 * full-screen text-edit handler before it selects entity type 9, so later text-edit events from
 * MultipleScreen reach that handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;

using System.Drawing.Imaging;

using System.Net.Sockets;
using Veltetec.oComponent;
using Veltetec.oTool;
using AxKoDrawLib;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Runtime.InteropServices;
using ThoughtWorks.QRCode.Codec;
using System.Web;


namespace Veltetec
{
    #region MainForm

    public partial class MainForm : Veltetec.KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Runs on each OnShowTextEdit event and moves between two states, box closed and empty or
        /// box open with text pending. Example: an event with bShow=1, bEdit=0 and x=120, y=80
        /// while the box is empty stores pt=(120,80) and opens a 400-wide box there. After the user
        /// types "Hi", an event with bShow=0 leaves pt unchanged and calls
        /// KoAddText("Hi",120,80,0), because m_bEdit was false. An event with bShow=1 while text is
        /// pending also commits and hides the box instead of opening a new one.
        /// </summary>
        private void DocMultipleScreen_OnShowTextEdit(object sender, AxKoDrawLib._DKoDrawEvents_OnShowTextEditEvent e)
        {
            #region 文字輸入框
            // The text box form is created lazily and again after disposal, so every step below
            // may assume instrfont exists. A new form starts hidden at the current mouse position.
            if (this.instrfont == null || this.instrfont.IsDisposed)
            {
                instrfont = new fullScreenInstrFontForm();
                instrfont.Visible = false;

                instrfont.Location = new Point(Control.MousePosition.X, Control.MousePosition.Y);
                // Writes the box's screen position into button3's caption as "X=Y".
                button3.Text = instrfont.Location.X.ToString() + "=" + instrfont.Location.Y.ToString();
                instrfont.Visible = false;

            }
            #endregion

            // The text typed so far decides the branch. Empty means no edit session is open.
            // Non-empty means the previous event opened the box and the text now has to be written
            // to the canvas.
            string stOriginalData = instrfont.txtInsertText.Text;
            // The current bounds are copied here so that only the width is changed later, and only
            // when a new text is started.
            Rectangle rec = instrfont.txtInsertText.Bounds;
            instrfont.txtInsertText.BackColor = Color.White;

            // For an edit of existing text, the event's editX/editY replace x/y, so the stored
            // origin below is the position of the existing text.
            if (e.bEdit == 1)
            {
                e.x = e.editX;
                e.y = e.editY;

            }

            // 文字輸入框開啟後會，直接再按一次文字基本設定，會導致原始xy清空
            if (stOriginalData == "")
            {

                //開啟輸入框的表示Show輸入框，把原點存起來
                pt.x = e.x;
                // pt is updated only while no text is pending. A second event that arrives after
                // the user has typed therefore keeps the origin from the opening event.
                pt.y = e.y;
            }

            // Every later placement in this call uses pointstart, whichever branch runs.
            Point pointstart = new Point(pt.x, pt.y);

            // The Tag is read only when m_bEdit is true. The Tag holds the entity id stored when
            // the box was opened for an edit. A new text gets id 0.
            int EditID = m_bEdit ? (int)instrfont.txtInsertText.Tag : 0;

            // A bShow of 0 closes the box. Pending text is committed first, then the box is
            // cleared, hidden and moved back to the origin.
            if (e.bShow == 0)
            {
                if (stOriginalData != "")
                {
                    // Adds the pending text to MultipleScreen at the stored origin. EditID is
                    // non-zero only when the box was opened for an existing entity.
                    MultipleScreen.KoAddText(stOriginalData, pointstart.X, pointstart.Y, EditID);
                }
                instrfont.txtInsertText.Text = "";
                instrfont.txtInsertText.Visible = false;
                instrfont.Location = new Point(pt.x, pt.y);
                instrfont.Visible = false;
                // Resets the edit flag so that the next session starts as a new text unless its
                // event sets bEdit.
                m_bEdit = false;
            }
            else
            {
                // A show request that arrives with text pending does the same commit-and-hide as a
                // close. The box then stays hidden until a later event opens it.
                if (stOriginalData != "")
                {

                    MultipleScreen.KoAddText(stOriginalData, pointstart.X, pointstart.Y, EditID);
                    instrfont.txtInsertText.Visible = false;

                    instrfont.Location = new Point(pt.x, pt.y);
                    instrfont.Visible = false;

                    instrfont.txtInsertText.Text = "";
                    m_bEdit = false;
                }
                else
                {
                    // An edit fills the box with the entity's current text. A new text clears the
                    // box, sets the width to 400 and calls Show.
                    if (e.bEdit == 1)
                    {
                        instrfont.txtInsertText.Text = e.orgText;
                    }
                    else
                    {
                        instrfont.txtInsertText.Text = "";
                        rec.Width = 400;
                        instrfont.Show();
                    }

                    // The bounds are assigned on both paths. In edit mode they are the unchanged
                    // bounds copied earlier.
                    instrfont.txtInsertText.Bounds = rec;

                    StringBuilder clr = new StringBuilder();
                    clr.AppendFormat("#{0:X6}", e.textColor);

                    int ss2 = 5;
                    // The fore colour comes from KoGetParam(54, 0) through intToColor, not from
                    // e.textColor.
                    ss2 = MultipleScreen.KoGetParam(54, 0);//color
                    Color myColor2;

                    myColor2 = intToColor(ss2);

                    instrfont.txtInsertText.ForeColor = myColor2;

                    LOGFONT lf = new LOGFONT();
                    // An unmanaged buffer the size of LOGFONT is allocated. The empty structure is
                    // copied into it, KoGetFont(6, …) fills it from the pointer passed as an int,
                    // and PtrToStructure copies the result back into lf.
                    IntPtr pLogFont = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(lf));

                    System.Runtime.InteropServices.Marshal.StructureToPtr(lf, pLogFont, false);

                    MultipleScreen.KoGetFont(6, pLogFont.ToInt32());
                    System.Runtime.InteropServices.Marshal.PtrToStructure(pLogFont, lf);

                    // The buffer is freed right after the copy back, before lf is used, so the
                    // unmanaged memory is not held past this block.
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(pLogFont);

                    // Font.FromLogFont builds a managed Font from the filled LOGFONT, so the text
                    // box shows the same face and size as the drawing control.
                    Font fnt = Font.FromLogFont(lf);

                    instrfont.txtInsertText.Font = fnt;
                    // The box is placed at the stored origin, made visible and focused so that
                    // keystrokes go straight into it.
                    instrfont.Location = new Point(pointstart.X, pointstart.Y);
                    button3.Text = instrfont.Location.X.ToString() + "=" + instrfont.Location.Y.ToString();
                    instrfont.Visible = true;
                    instrfont.txtInsertText.Visible = true;
                    instrfont.txtInsertText.Focus();

                    // m_bEdit and the Tag are set last. The next event reads them to choose the
                    // entity id passed to KoAddText.
                    m_bEdit = ((e.bEdit == 1) ? true : false);
                    instrfont.txtInsertText.Tag = e.nEntityId;
                }
            }
        }
        /// <summary>
        /// Follows the same open, commit and close cycle as the handler above, for the same
        /// MultipleScreen control and the shared pt, m_bEdit and instrfont fields. It differs in
        /// two ways: it does not write the box position into button3, and a newly created box is
        /// positioned before it is hidden. Any change to the cycle has to be made in both handlers.
        /// </summary>
        private void fullscreen_OnShowTextEdit(object sender, AxKoDrawLib._DKoDrawEvents_OnShowTextEditEvent e)
        {
            #region 文字輸入框
            // The box form is created on demand, hidden, at the mouse position, so the rest of the
            // method can assume instrfont exists.
            if (this.instrfont == null || this.instrfont.IsDisposed)
            {
                instrfont = new fullScreenInstrFontForm();
                instrfont.Location = new Point(Control.MousePosition.X, Control.MousePosition.Y);
                instrfont.Visible = false;

            }
            #endregion

            // Empty text means the box is closed. Non-empty text means typed text is waiting to be
            // written to the canvas.
            string stOriginalData = instrfont.txtInsertText.Text;
            Rectangle rec = instrfont.txtInsertText.Bounds;
            instrfont.txtInsertText.BackColor = Color.White;

            // For an edit, the event coordinates are replaced by editX/editY so that the box opens
            // over the existing text.
            if (e.bEdit == 1)
            {
                e.x = e.editX;
                e.y = e.editY;

            }

            // 文字輸入框開啟後會，直接再按一次文字基本設定，會導致原始xy清空
            if (stOriginalData == "")
            {

                //開啟輸入框的表示Show輸入框，把原點存起來
                pt.x = e.x;
                // Because pt changes only when no text is pending, the origin stays fixed between
                // the opening event and the commit.
                pt.y = e.y;
            }

            Point pointstart = new Point(pt.x, pt.y);

            // The entity id saved in the Tag is used only for an edit session. A new text is added
            // with id 0.
            int EditID = m_bEdit ? (int)instrfont.txtInsertText.Tag : 0;

            // Close request: any pending text is committed at the origin, then the box is cleared
            // and hidden, and edit mode ends.
            if (e.bShow == 0)
            {
                if (stOriginalData != "")
                {

                    // Writes the typed text to MultipleScreen at the origin stored when the box
                    // was opened.
                    MultipleScreen.KoAddText(stOriginalData, pointstart.X, pointstart.Y, EditID);
                }
                instrfont.txtInsertText.Text = "";
                instrfont.txtInsertText.Visible = false;
                instrfont.Location = new Point(pt.x, pt.y);
                instrfont.Visible = false;
                m_bEdit = false;
            }
            else
            {
                // A show request with text pending commits and hides instead of opening. The next
                // event then finds the box empty and opens it.
                if (stOriginalData != "")
                {

                    MultipleScreen.KoAddText(stOriginalData, pointstart.X, pointstart.Y, EditID);
                    instrfont.txtInsertText.Visible = false;

                    instrfont.Location = new Point(pt.x, pt.y);
                    instrfont.Visible = false;

                    instrfont.txtInsertText.Text = "";
                    m_bEdit = false;
                }
                else
                {
                    // Edit mode loads the existing text. New mode starts empty, at width 400, and
                    // calls Show.
                    if (e.bEdit == 1)
                    {
                        instrfont.txtInsertText.Text = e.orgText;
                    }
                    else
                    {
                        instrfont.txtInsertText.Text = "";
                        rec.Width = 400;
                        instrfont.Show();
                    }

                    instrfont.txtInsertText.Bounds = rec;

                    StringBuilder clr = new StringBuilder();
                    clr.AppendFormat("#{0:X6}", e.textColor);

                    int ss2 = 5;
                    // The colour comes from KoGetParam(54, 0), turned into a Color by intToColor.
                    ss2 = MultipleScreen.KoGetParam(54, 0);//color
                    Color myColor2;

                    myColor2 = intToColor(ss2);

                    instrfont.txtInsertText.ForeColor = myColor2;

                    LOGFONT lf = new LOGFONT();
                    // The font goes through an unmanaged buffer: the structure is copied in,
                    // KoGetFont(6, …) fills it, it is copied back, and then the buffer is freed.
                    IntPtr pLogFont = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(lf));

                    System.Runtime.InteropServices.Marshal.StructureToPtr(lf, pLogFont, false);

                    MultipleScreen.KoGetFont(6, pLogFont.ToInt32());
                    System.Runtime.InteropServices.Marshal.PtrToStructure(pLogFont, lf);

                    System.Runtime.InteropServices.Marshal.FreeHGlobal(pLogFont);

                    // Builds a managed Font from the filled LOGFONT and applies it to the text
                    // box.
                    Font fnt = Font.FromLogFont(lf);

                    instrfont.txtInsertText.Font = fnt;
                    // The box is shown and focused at the stored origin, ready for typing.
                    instrfont.Location = new Point(pointstart.X, pointstart.Y);
                    instrfont.Visible = true;
                    instrfont.txtInsertText.Visible = true;
                    instrfont.txtInsertText.Focus();

                    // Sets the edit flag and entity id that the next event uses when it commits.
                    m_bEdit = ((e.bEdit == 1) ? true : false);
                    instrfont.txtInsertText.Tag = e.nEntityId;
                }
            }
        }

        /// <summary>
        /// 白板 文字輔助視窗 KoAddText
        ///  自動產生設計工具 全畫面繪圖工具列 文字輔助視窗 插入文字按鈕左CLICK事件
        /// </summary>
        private void shapeformbtinsterFont_Click(object sender, System.EventArgs e)
        {
            // Removing the handler before adding it keeps exactly one subscription however often
            // the button is clicked. Removing a delegate that is not attached does nothing.
            MultipleScreen.OnShowTextEdit -= new _DKoDrawEvents_OnShowTextEditEventHandler(this.fullscreen_OnShowTextEdit);
            MultipleScreen.OnShowTextEdit += new _DKoDrawEvents_OnShowTextEditEventHandler(this.fullscreen_OnShowTextEdit);

            // Function mode 0 with entity type 9 selects text placement on MultipleScreen. From
            // then on the control raises OnShowTextEdit, which reaches fullscreen_OnShowTextEdit.
            MultipleScreen.KoSetFunctionMode(0);

            MultipleScreen.KoSetEntityType(9);
            if (m_ToolBoxForm != null)
            {
            }

            // The shapeform popup is closed once a choice is made.
            if (shapeform != null)
            {
                shapeform.Close();
            }
        }
        /// <summary>
        /// 白板 SHAPE左CLICK事件
        ///  自動產生設計工具 全畫面繪圖工具列 圖形內容視窗 等腰三角按鈕左CLICK事件
        /// </summary>
        private void DocshapeformbtetIsosceles_tri_Click(object sender, System.EventArgs e)
        {
            // Each Doc shape handler follows the same pattern. It toggles its own ss flag and
            // refreshes control settings, sets the entity type on one or all drawing surfaces,
            // puts the shape's icons on the toolbar and closes the popup. The triangle uses entity
            // type 24.
            bool bBtncontentState;

            //白板文件
            bBtncontentState = ssIsbtetIsosceles;
            // The flag is read before ssIsSetingInit runs and written back afterwards, so it ends
            // as the inverse of its value before the click, whatever ssIsSetingInit does to it.
            this.ssIsSetingInit();
            ssIsbtetIsosceles = bBtncontentState;
            ssIsbtetIsosceles = !ssIsbtetIsosceles;
            // FindControlSeting runs after the flag changes, so it sees the new value.
            FindControlSeting();

            // Marks this shape's button as selected.
            btetIsosceles_tri.Selected = true;

            // && binds tighter than ||, so this reads as IsFullScreen, or IsMJWifiSystemDocEdit,
            // or (selected player hidden and ScreenNumber is 1). The player list is indexed only
            // when the first two are false.
            if (IsFullScreen == true || IsMJWifiSystemDocEdit == true || wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == false && wnds.ScreenNumber == 1)
            {
                // 全螢幕編輯
                MultipleScreen.KoSetMouseState(1);
                // In this branch MultipleScreen gets mouse state 1, and each window in
                // wnds.KoWindows gets function mode 0 and the shape's entity type, so any of them
                // can draw the shape.
                foreach(AxKoDraw d in wnds.KoWindows)
                {
                    // Function mode 0 is set on each window before its entity type, the same order
                    // used on MultipleScreen in the else branch.
                    d.KoSetFunctionMode(0);
                    d.KoSetEntityType(24);//multiple document
                }
            }
            else
            {
                // 一般編輯
                if (4 != MultipleScreen.KoGetWorkingMode())
                    MultipleScreen.KoSetWorkingMode(4);

                // MainForm_Activated runs only while the form is visible in Doc mode. It follows
                // the working-mode check and comes before the mouse and entity settings.
                if (frame.AppMode == AppMode.Doc && this.Visible == true)
                {
                    MainForm_Activated();
                }

                // Outside the full-screen branch only MultipleScreen is set up, with mouse state
                // 0.
                MultipleScreen.KoSetMouseState(0);
                MultipleScreen.KoSetFunctionMode(0);
                MultipleScreen.KoSetEntityType(24);//multiple document
            }

            #region 'fulltool
            // The full-screen toolbar exists only sometimes, so its icons are updated only when it
            // is present.
            if (fulltoolform != null)
            {
                // Resource names are this prefix plus the shape's file name. Each shape has four
                // states: default, over, down and disable.
                string res = "oTool.Resources.drawTool.";

                fulltoolform.fulldrawTool2.BtShape.ImageDefault = Rs.GetEmbeddedResourceImage(res + "isoscelestriangle_default.png");
                fulltoolform.fulldrawTool2.BtShape.ImageOver = Rs.GetEmbeddedResourceImage(res + "isoscelestriangle_over.png");
                fulltoolform.fulldrawTool2.BtShape.ImageSelect = Rs.GetEmbeddedResourceImage(res + "isoscelestriangle_down.png");
                fulltoolform.fulldrawTool2.BtShape.ImageDisable = Rs.GetEmbeddedResourceImage(res + "isoscelestriangle_disable.png");

                // Refresh runs after all four images are assigned, then the button is marked
                // selected so that it shows the down image of the new shape.
                fulltoolform.fulldrawTool2.Refresh();

                fulltoolform.fulldrawTool2.BtShape.Selected = true;
            }
            #endregion

            // Closes the shapeform popup.
            if (shapeform != null)
            {
                shapeform.Close();
            }
        }

        /// <summary>
        /// 展台 SHAPE左CLICK事件
        ///  自動產生設計工具  圖形內容視窗 等腰三角按鈕左CLICK事件
        /// </summary>
        private void BoothshapeformbtetIsosceles_tri_Click(object sender, System.EventArgs e)
        {
            // APP消回圖形模式
            CamUi cam = frame.SelectedCam;

            // The Booth handlers act on VideoDraw and do nothing at all without a selected camera,
            // so the toolbar also stays unchanged.
            if (cam == null) return;

            // While IsVideoFullScreen is true the drawing control is left as it is. Only the
            // toolbar icons and the popup are updated.
            if (IsVideoFullScreen == true)
            {
            }
            else
            {
                // 視訊進行中切換模式
                // APP消回圖形模式
                VideoDraw.KoSetMouseState(0);
                // In windowed video the VideoDraw control gets mouse state 0, function mode 0 and
                // entity type 24, matching the Doc triangle.
                VideoDraw.KoSetFunctionMode(0);
                VideoDraw.KoSetEntityType(24);
            }


            #region 'fulltool
            // Puts the triangle icons on the full-screen toolbar's shape button, if that toolbar
            // exists.
            if (fulltoolform != null)
            {
                string res = "oTool.Resources.drawTool.";

                fulltoolform.fulldrawTool2.BtShape.ImageDefault = Rs.GetEmbeddedResourceImage(res + "isoscelestriangle_default.png");
                fulltoolform.fulldrawTool2.BtShape.ImageOver = Rs.GetEmbeddedResourceImage(res + "isoscelestriangle_over.png");
                fulltoolform.fulldrawTool2.BtShape.ImageSelect = Rs.GetEmbeddedResourceImage(res + "isoscelestriangle_down.png");
                fulltoolform.fulldrawTool2.BtShape.ImageDisable = Rs.GetEmbeddedResourceImage(res + "isoscelestriangle_disable.png");

                // Redraws the toolbar after the image change, then marks the shape button
                // selected.
                fulltoolform.fulldrawTool2.Refresh();

                fulltoolform.fulldrawTool2.BtShape.Selected = true;
            }
            #endregion



            // Closes the shapeform popup.
            if (shapeform != null)
            {
                shapeform.Close();
            }
        }

        /// <summary>
        /// 白板 SHAPE左CLICK事件
        ///  自動產生設計工具 整合視窗 等腰三角按鈕左CLICK事件
        /// </summary>
        private void shapeformbtetIsosceles_tri_Click(object sender, System.EventArgs e)
        {
            // This handler sets only function mode and entity type 24 on MultipleScreen. It leaves
            // mouse state, working mode and the ss flags unchanged.
            MultipleScreen.KoSetFunctionMode(0);
            MultipleScreen.KoSetEntityType(24);//multidocument
            // Updates the m_ToolBoxForm toolbar (fulldrawTool1), not the full-screen one, and
            // refreshes the whole form.
            if (m_ToolBoxForm != null)
            {
                string res = "oTool.Resources.drawTool.";

                m_ToolBoxForm.fulldrawTool1.BtShape.ImageDefault = Rs.GetEmbeddedResourceImage(res + "isoscelestriangle_default.png");
                m_ToolBoxForm.fulldrawTool1.BtShape.ImageOver = Rs.GetEmbeddedResourceImage(res + "isoscelestriangle_over.png");
                m_ToolBoxForm.fulldrawTool1.BtShape.ImageSelect = Rs.GetEmbeddedResourceImage(res + "isoscelestriangle_down.png");
                m_ToolBoxForm.fulldrawTool1.BtShape.ImageDisable = Rs.GetEmbeddedResourceImage(res + "isoscelestriangle_disable.png");

                m_ToolBoxForm.Refresh();

                m_ToolBoxForm.fulldrawTool1.BtShape.Selected = true;
            }
            // Closes the shapeform popup.
            if (shapeform != null)
            {
                shapeform.Close();
            }
        }

        /// <summary>
        /// 白板 SHAPE左CLICK事件
        ///  自動產生設計工具 圖形內容視窗 橢圓按鈕左CLICK事件
        /// </summary>
        private void DocshapeformbtetEllipse_Click(object sender, System.EventArgs e)
        {
            // Ellipse version of the Doc handler, using entity type 26 and the ssIsbtetEllipse
            // flag.
            bool bBtncontentState;

            //白板文件
            bBtncontentState = ssIsbtetEllipse;
            // The saved flag survives ssIsSetingInit and is then inverted, so each click flips the
            // ellipse flag.
            this.ssIsSetingInit();
            ssIsbtetEllipse = bBtncontentState;
            ssIsbtetEllipse = !ssIsbtetEllipse;
            FindControlSeting();

            btetEllipse.Selected = true;

            // Same full-screen test as the triangle handler. The player indexer is reached only
            // when neither full-screen flag is set.
            if (IsFullScreen == true || IsMJWifiSystemDocEdit == true || wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == false && wnds.ScreenNumber == 1)
            {
                // 全螢幕編輯
                MultipleScreen.KoSetMouseState(1);
                // Each KoDraw window gets entity type 26.
                foreach (AxKoDraw d in wnds.KoWindows)
                {
                    d.KoSetFunctionMode(0);
                    d.KoSetEntityType(26);//multiple document
                }
            }
            else
            {
                // 一般編輯
                if (4 != MultipleScreen.KoGetWorkingMode())
                    MultipleScreen.KoSetWorkingMode(4);

                // Activation runs only in Doc mode while the form is visible.
                if (frame.AppMode == AppMode.Doc && this.Visible == true)
                {
                    MainForm_Activated();
                }

                MultipleScreen.KoSetMouseState(0);
                MultipleScreen.KoSetFunctionMode(0);
                MultipleScreen.KoSetEntityType(26);//multiple document
            }

            #region 'fulltool
            // Loads the ellipse icon set into the full-screen toolbar's shape button.
            if (fulltoolform != null)
            {
                string res = "oTool.Resources.drawTool.";
                fulltoolform.fulldrawTool2.BtShape.ImageDefault = Rs.GetEmbeddedResourceImage(res + "ellipes_default.png");
                fulltoolform.fulldrawTool2.BtShape.ImageOver = Rs.GetEmbeddedResourceImage(res + "ellipes_over.png");
                fulltoolform.fulldrawTool2.BtShape.ImageSelect = Rs.GetEmbeddedResourceImage(res + "ellipes_down.png");
                fulltoolform.fulldrawTool2.BtShape.ImageDisable = Rs.GetEmbeddedResourceImage(res + "ellipes_disable.png");

                fulltoolform.fulldrawTool2.Refresh();
                fulltoolform.fulldrawTool2.BtShape.Selected = true;
            }
            #endregion

            // Closes the shapeform popup.
            if (shapeform != null)
            {
                shapeform.Close();
            }
        }

        /// <summary>
        /// 展台 SHAPE左CLICK事件
        ///  自動產生設計工具  圖形內容視窗 橢圓按鈕左CLICK事件
        /// </summary>
        private void BoothshapeformbtetEllipse_Click(object sender, System.EventArgs e)
        {
            // APP消回圖形模式
            CamUi cam = frame.SelectedCam;

            // With no selected camera the handler returns before touching VideoDraw or the
            // toolbar.
            if (cam == null) return;

            // In video full screen the drawing control is left as it is.
            if (IsVideoFullScreen == true)
            {
            }
            else
            {
                // 視訊進行中切換模式
                // APP消回圖形模式
                VideoDraw.KoSetMouseState(0);
                VideoDraw.KoSetFunctionMode(0);
                // Sets entity type 26 on VideoDraw.
                VideoDraw.KoSetEntityType(26);
            }

            #region 'fulltool
            if (fulltoolform != null)
            {
                // Unlike the other Booth handlers, this one also skips a toolbar that has been
                // disposed, not only a null one.
                if (!fulltoolform.IsDisposed)
                {
                    string res = "oTool.Resources.drawTool.";
                    fulltoolform.fulldrawTool2.BtShape.ImageDefault = Rs.GetEmbeddedResourceImage(res + "ellipes_default.png");
                    fulltoolform.fulldrawTool2.BtShape.ImageOver = Rs.GetEmbeddedResourceImage(res + "ellipes_over.png");
                    fulltoolform.fulldrawTool2.BtShape.ImageSelect = Rs.GetEmbeddedResourceImage(res + "ellipes_down.png");
                    fulltoolform.fulldrawTool2.BtShape.ImageDisable = Rs.GetEmbeddedResourceImage(res + "ellipes_disable.png");

                    fulltoolform.fulldrawTool2.Refresh();
                    fulltoolform.fulldrawTool2.BtShape.Selected = true;
                }
            }
            #endregion

            // Closes the shapeform popup.
            if (shapeform != null)
            {
                shapeform.Close();
            }
        }

        /// <summary>
        /// 白板 SHAPE左CLICK事件
        ///  自動產生設計工具 整合視窗 橢圓按鈕左CLICK事件
        /// </summary>
        private void shapeformbtetEllipse_Click(object sender, System.EventArgs e)
        {
            // Sets only function mode and entity type 26 on MultipleScreen, for the m_ToolBoxForm
            // toolbar.
            MultipleScreen.KoSetFunctionMode(0);
            MultipleScreen.KoSetEntityType(26);//multidocument

            // Loads the ellipse icons into fulldrawTool1 and refreshes the form before marking the
            // button selected.
            if (m_ToolBoxForm != null)
            {
                string res = "oTool.Resources.drawTool.";

                m_ToolBoxForm.fulldrawTool1.BtShape.ImageDefault = Rs.GetEmbeddedResourceImage(res + "ellipes_default.png");
                m_ToolBoxForm.fulldrawTool1.BtShape.ImageOver = Rs.GetEmbeddedResourceImage(res + "ellipes_over.png");
                m_ToolBoxForm.fulldrawTool1.BtShape.ImageSelect = Rs.GetEmbeddedResourceImage(res + "ellipes_down.png");
                m_ToolBoxForm.fulldrawTool1.BtShape.ImageDisable = Rs.GetEmbeddedResourceImage(res + "ellipes_disable.png");


                m_ToolBoxForm.Refresh();

                m_ToolBoxForm.fulldrawTool1.BtShape.Selected = true;
            }
            // Closes the shapeform popup.
            if (shapeform != null)
            {
                shapeform.Close();
            }
        }

        /// <summary>
        /// 白板 SHAPE左CLICK事件
        ///  自動產生設計工具 圖形內容視窗 矩形按鈕左CLICK事件
        /// </summary>
        private void DocshapeformbtetRectangle_Click(object sender, System.EventArgs e)
        {
            // Rectangle version of the Doc handler, using entity type 7 and the ssIsbtetRectangle
            // flag.
            bool bBtncontentState;

            //白板文件
            bBtncontentState = ssIsbtetRectangle;
            // The flag is read first so the reset in ssIsSetingInit does not lose it. It is then
            // inverted.
            this.ssIsSetingInit();
            ssIsbtetRectangle = bBtncontentState;
            ssIsbtetRectangle = !ssIsbtetRectangle;
            FindControlSeting();

            btetRectangle.Selected = true;

            // Same full-screen test. When it holds, every KoDraw window is switched, not only
            // MultipleScreen.
            if (IsFullScreen == true || IsMJWifiSystemDocEdit == true || wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == false && wnds.ScreenNumber == 1)
            {
                // 全螢幕編輯
                MultipleScreen.KoSetMouseState(1);
                foreach (AxKoDraw d in wnds.KoWindows)
                {
                    d.KoSetFunctionMode(0);
                    // Each window gets entity type 7.
                    d.KoSetEntityType(7);//multiple document
                }
            }
            else
            {
                // 一般編輯
                if (4 != MultipleScreen.KoGetWorkingMode())
                    MultipleScreen.KoSetWorkingMode(4);

                // Activation runs only in Doc mode while the form is visible.
                if (frame.AppMode == AppMode.Doc && this.Visible == true)
                {
                    MainForm_Activated();
                }

                MultipleScreen.KoSetMouseState(0);
                MultipleScreen.KoSetFunctionMode(0);
                MultipleScreen.KoSetEntityType(7);//multiple document
            }

            #region 'fulltool
            // Loads the rectangle icon set into the full-screen toolbar.
            if (fulltoolform != null)
            {
                string res = "oTool.Resources.drawTool.";

                fulltoolform.fulldrawTool2.BtShape.ImageDefault = Rs.GetEmbeddedResourceImage(res + "rectangle_default.png");
                fulltoolform.fulldrawTool2.BtShape.ImageOver = Rs.GetEmbeddedResourceImage(res + "rectangle_over.png");
                fulltoolform.fulldrawTool2.BtShape.ImageSelect = Rs.GetEmbeddedResourceImage(res + "rectangle_down.png");
                fulltoolform.fulldrawTool2.BtShape.ImageDisable = Rs.GetEmbeddedResourceImage(res + "rectangle_disable.png");

                fulltoolform.fulldrawTool2.Refresh();
                fulltoolform.fulldrawTool2.BtShape.Selected = true;
            }
            #endregion

            // Closes the shapeform popup.
            if (shapeform != null)
            {
                shapeform.Close();
            }
        }

        /// <summary>
        /// 展台 SHAPE左CLICK事件
        ///  自動產生設計工具  圖形內容視窗 矩形按鈕左CLICK事件
        /// </summary>
        private void BoothshapeformbtetRectangle_Click(object sender, System.EventArgs e)
        {
            // APP消回圖形模式
            CamUi cam = frame.SelectedCam;

            // A selected camera is required before VideoDraw is changed.
            if (cam == null) return;

            // In video full screen only the toolbar icons and the popup change.
            if (IsVideoFullScreen == true)
            {
            }
            else
            {
                // 視訊進行中切換模式
                // APP消回圖形模式
                VideoDraw.KoSetMouseState(0);
                VideoDraw.KoSetFunctionMode(0);
                // Sets entity type 7 on VideoDraw.
                VideoDraw.KoSetEntityType(7);
            }

            #region 'fulltool
            // Puts the rectangle icons on the full-screen toolbar if it exists.
            if (fulltoolform != null)
            {
                string res = "oTool.Resources.drawTool.";
                fulltoolform.fulldrawTool2.BtShape.ImageDefault = Rs.GetEmbeddedResourceImage(res + "rectangle_default.png");
                fulltoolform.fulldrawTool2.BtShape.ImageOver = Rs.GetEmbeddedResourceImage(res + "rectangle_over.png");
                fulltoolform.fulldrawTool2.BtShape.ImageSelect = Rs.GetEmbeddedResourceImage(res + "rectangle_down.png");
                fulltoolform.fulldrawTool2.BtShape.ImageDisable = Rs.GetEmbeddedResourceImage(res + "rectangle_disable.png");

                fulltoolform.fulldrawTool2.Refresh();

                fulltoolform.fulldrawTool2.BtShape.Selected = true;
            }
            #endregion



            // Closes the shapeform popup.
            if (shapeform != null)
            {
                shapeform.Close();
            }
        }

        /// <summary>
        /// 白板 SHAPE左CLICK事件
        ///  自動產生設計工具 整合視窗 矩形按鈕左CLICK事件
        /// </summary>
        private void shapeformbtetRectangle_Click(object sender, System.EventArgs e)
        {
            // Sets only function mode and entity type 7 on MultipleScreen, for the m_ToolBoxForm
            // toolbar.
            MultipleScreen.KoSetFunctionMode(0);
            MultipleScreen.KoSetEntityType(7);//multidocument
            // Loads the rectangle icons into fulldrawTool1, refreshes, then marks the button
            // selected.
            if (m_ToolBoxForm != null)
            {
                string res = "oTool.Resources.drawTool.";


                m_ToolBoxForm.fulldrawTool1.BtShape.ImageDefault = Rs.GetEmbeddedResourceImage(res + "rectangle_default.png");
                m_ToolBoxForm.fulldrawTool1.BtShape.ImageOver = Rs.GetEmbeddedResourceImage(res + "rectangle_over.png");
                m_ToolBoxForm.fulldrawTool1.BtShape.ImageSelect = Rs.GetEmbeddedResourceImage(res + "rectangle_down.png");
                m_ToolBoxForm.fulldrawTool1.BtShape.ImageDisable = Rs.GetEmbeddedResourceImage(res + "rectangle_disable.png");

                m_ToolBoxForm.Refresh();

                m_ToolBoxForm.fulldrawTool1.BtShape.Selected = true;
            }
            // Closes the shapeform popup.
            if (shapeform != null)
            {
                shapeform.Close();
            }
        }

        /// <summary>
        /// 白板 SHAPE左CLICK事件
        ///  自動產生設計工具 圖形內容視窗 同心圓按鈕左CLICK事件
        /// </summary>
        private void DocshapeformbtetConcentriCircles_Click(object sender, System.EventArgs e)
        {
            // Concentric-circles version of the Doc handler, using entity type 33 and the
            // ssIsbtetConcentriCircles flag.
            bool bBtncontentState;

            //白板文件
            bBtncontentState = ssIsbtetConcentriCircles;
            // The flag is saved around ssIsSetingInit and then inverted, so each click flips it.
            this.ssIsSetingInit();
            ssIsbtetConcentriCircles = bBtncontentState;
            ssIsbtetConcentriCircles = !ssIsbtetConcentriCircles;
            FindControlSeting();

            btetConcentriCircles.Selected = true;

            // Same full-screen test as the other Doc handlers.
            if (IsFullScreen == true || IsMJWifiSystemDocEdit == true || wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == false && wnds.ScreenNumber == 1)
            {
                // 全螢幕編輯
                MultipleScreen.KoSetMouseState(1);
                foreach (AxKoDraw d in wnds.KoWindows)
                {
                    d.KoSetFunctionMode(0);
                    // Each KoDraw window gets entity type 33.
                    d.KoSetEntityType(33);//multiple document
                }
            }
            else
            {
                // 一般編輯
                if (4 != MultipleScreen.KoGetWorkingMode())
                    MultipleScreen.KoSetWorkingMode(4);

                // Activation runs only in Doc mode while the form is visible.
                if (frame.AppMode == AppMode.Doc && this.Visible == true)
                {
                    MainForm_Activated();
                }

                MultipleScreen.KoSetMouseState(0);
                MultipleScreen.KoSetFunctionMode(0);
                MultipleScreen.KoSetEntityType(33);//multiple document
            }

            #region 'fulltool
            // Loads the concentric-circle icon set into the full-screen toolbar.
            if (fulltoolform != null)
            {
                string res = "oTool.Resources.drawTool.";

                fulltoolform.fulldrawTool2.BtShape.ImageDefault = Rs.GetEmbeddedResourceImage(res + "concentriccircles_default.png");
                fulltoolform.fulldrawTool2.BtShape.ImageOver = Rs.GetEmbeddedResourceImage(res + "concentriccircles_over.png");
                fulltoolform.fulldrawTool2.BtShape.ImageSelect = Rs.GetEmbeddedResourceImage(res + "concentriccircles_down.png");
                fulltoolform.fulldrawTool2.BtShape.ImageDisable = Rs.GetEmbeddedResourceImage(res + "concentriccircles_disable.png");

                fulltoolform.fulldrawTool2.Refresh();

                fulltoolform.fulldrawTool2.BtShape.Selected = true;
            }
            #endregion


            // Closes the shapeform popup.
            if (shapeform != null)
            {
                shapeform.Close();
            }
        }

        /// <summary>
        /// 展台 SHAPE左CLICK事件
        ///  自動產生設計工具  圖形內容視窗 同心圓按鈕左CLICK事件
        /// </summary>
        private void BoothshapeformbtetConcentriCircles_Click(object sender, System.EventArgs e)
        {
            // APP消回圖形模式
            CamUi cam = frame.SelectedCam;

            // A selected camera is required before VideoDraw is changed.
            if (cam == null) return;

            // In video full screen the drawing control is left as it is.
            if (IsVideoFullScreen == true)
            {
            }
            else
            {
                // 視訊進行中切換模式
                // APP消回圖形模式
                VideoDraw.KoSetMouseState(0);
                VideoDraw.KoSetFunctionMode(0);
                // Sets entity type 33 on VideoDraw.
                VideoDraw.KoSetEntityType(33);
            }

            #region 'fulltool
            // Updates the full-screen toolbar icons if it exists.
            if (fulltoolform != null)
            {
                string res = "oTool.Resources.drawTool.";

                fulltoolform.fulldrawTool2.BtShape.ImageDefault = Rs.GetEmbeddedResourceImage(res + "concentriccircles_default.png");
                fulltoolform.fulldrawTool2.BtShape.ImageOver = Rs.GetEmbeddedResourceImage(res + "concentriccircles_over.png");
                fulltoolform.fulldrawTool2.BtShape.ImageSelect = Rs.GetEmbeddedResourceImage(res + "concentriccircles_down.png");
                fulltoolform.fulldrawTool2.BtShape.ImageDisable = Rs.GetEmbeddedResourceImage(res + "concentriccircles_disable.png");

                fulltoolform.fulldrawTool2.Refresh();

                fulltoolform.fulldrawTool2.BtShape.Selected = true;
            }
            #endregion



            // Closes the shapeform popup.
            if (shapeform != null)
            {
                shapeform.Close();
            }
        }

        /// <summary>
        /// 白板 SHAPE左CLICK事件
        ///  自動產生設計工具 整合視窗 同心圓按鈕左CLICK事件
        /// </summary>
        private void shapeformbtetConcentriCircles_Click(object sender, System.EventArgs e)
        {
            // Sets only function mode and entity type 33 on MultipleScreen, for the m_ToolBoxForm
            // toolbar.
            MultipleScreen.KoSetFunctionMode(0);
            MultipleScreen.KoSetEntityType(33);//multidocument
            // Loads the concentric-circle icons into fulldrawTool1, refreshes, then marks the
            // button selected.
            if (m_ToolBoxForm != null)
            {
                string res = "oTool.Resources.drawTool.";


                m_ToolBoxForm.fulldrawTool1.BtShape.ImageDefault = Rs.GetEmbeddedResourceImage(res + "concentriccircles_default.png");
                m_ToolBoxForm.fulldrawTool1.BtShape.ImageOver = Rs.GetEmbeddedResourceImage(res + "concentriccircles_over.png");
                m_ToolBoxForm.fulldrawTool1.BtShape.ImageSelect = Rs.GetEmbeddedResourceImage(res + "concentriccircles_down.png");
                m_ToolBoxForm.fulldrawTool1.BtShape.ImageDisable = Rs.GetEmbeddedResourceImage(res + "concentriccircles_disable.png");

                m_ToolBoxForm.Refresh();

                m_ToolBoxForm.fulldrawTool1.BtShape.Selected = true;
            }
            // Closes the shapeform popup.
            if (shapeform != null)
            {
                shapeform.Close();
            }
        }

        /// <summary>
        /// 圖形內容視窗失去焦點時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShapeForm_Deactivate(object sender, EventArgs e)
        {
            // The popup closes as soon as it loses focus, so it acts as a transient menu. The null
            // and disposed checks keep a second Close from reaching a form that is already gone.
            if (shapeform != null)
            {
                if (!shapeform.IsDisposed)
                {
                    shapeform.Close();
                }
            }
        }
    }

    #endregion
    }
