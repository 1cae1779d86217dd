/*
 * Prepares the teacher-side chat window held in Str_StudentAskform before it is shown: it resets
 * the main form's left toolbar, copies the main form's colours and current font onto the chat
 * window, and gives every tool button four state images, localized text and event handlers. It
 * then sizes and stacks the input area according to IsImageMode, makes the toolbar buttons the
 * same height, and positions the voice button and its picture beside the send row. Handlers are
 * removed before they are added, so calling the method again does not attach duplicates. It ends
 * by aborting btMsg_Ask_oThread if it exists, showing btMsg_Ask with a fixed image, and refreshing
 * saved messages.
 */
using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;
using Veltetec.oTool;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        #region 教师端老是弹出的那个窗口  在这设置！
        public void Str_StudentAskForm_Init()
        {
            //左边工具栏复位
            DocfulldrawTool2BtDrag_Click(btDrag, null);

            // The chat window takes the main form's colours first, because the loops below copy
            // these values from the chat window onto its child controls.
            Str_StudentAskform.BackColor = this.BackColor;
            Str_StudentAskform.ForeColor = this.ForeColor;
            #region//设置窗体
            Str_StudentAskform.ShowIcon = false;
            Str_StudentAskform.ShowInTaskbar = true;
            // As an owned form, the chat window stays in front of the main form and is minimized
            // and closed with it, while ShowInTaskbar still gives it its own taskbar entry.
            Str_StudentAskform.Owner = this;
            #endregion
            //当屏幕为1，取消注册鼠标键盘事件  
            if (wnds.ScreenNumber == 1)
            {
                // Each AxKoDraw control in wnds.KoWindows receives the same CR_INVALID_DATA
                // argument. With more than one screen, this loop is skipped and the drawing
                // controls keep their current setting.
                foreach (AxKoDrawLib.AxKoDraw axKoDraw in wnds.KoWindows)
                {
                    axKoDraw.KoEnableMouseKey(CR_INVALID_DATA);
                }
            }
            // The loops below and the line after them overwrite this value, so btnSend's final
            // text colour is the White set after the loops.
            Str_StudentAskform.btnSend.ForeColor = this.BackColor;
            Str_StudentAskform.Text = "";
            // Only the form's direct children get the current font and colours here. Controls
            // nested inside panels are reached only through the two panel loops that follow, and
            // any deeper nesting is not touched.
            foreach (Control con in Str_StudentAskform.Controls)
            {
                con.Font = frame.CurFont;
                con.BackColor = Str_StudentAskform.BackColor;
                con.ForeColor = Str_StudentAskform.ForeColor;
            }
            foreach (Control con in Str_StudentAskform.flowLayoutPanel4.Controls)
            {
                con.Font = frame.CurFont;
                con.BackColor = Str_StudentAskform.BackColor;
                con.ForeColor = Str_StudentAskform.ForeColor;
            }
            foreach (Control con in Str_StudentAskform.flowLayoutPanel3.Controls) {
                con.Font = frame.CurFont;
                con.BackColor = Str_StudentAskform.BackColor;
                con.ForeColor = Str_StudentAskform.ForeColor;
            }
            //两个输入框的颜色最终由这里决定
            Str_StudentAskform.textBox2.BackColor = Str_StudentAskform.textBox3.BackColor = TextBoxBackColor;
            // This runs after all three loops, so the send button keeps white text even if a loop
            // recoloured it.
            Str_StudentAskform.btnSend.ForeColor = Color.White;
            // button4 gets the font and back colour again after the loops, which also covers the
            // case where it is not a direct child of the form or of either panel.
            Str_StudentAskform.button4.Font = frame.CurFont;
            Str_StudentAskform.button4.BackColor = Str_StudentAskform.BackColor;
            #region 表情按钮
            // The same icon pattern repeats for every button below: SetIcoPath() with no argument
            // gives the folder for ImageDefault, 0 for ImageOver, 2 for ImageSelect and 1 for
            // ImageDisable. Each image is loaded by passing folder plus file name to
            // Rs.GetEmbeddedResourceImage.
            string icoPath = SetIcoPath();
            Str_StudentAskform.btQQFace.ImageDefault = Rs.GetEmbeddedResourceImage(icoPath + "表情.png");
            icoPath = SetIcoPath(0);
            Str_StudentAskform.btQQFace.ImageOver = Rs.GetEmbeddedResourceImage(icoPath + "表情.png");
            icoPath = SetIcoPath(2);
            Str_StudentAskform.btQQFace.ImageSelect = Rs.GetEmbeddedResourceImage(icoPath + "表情.png");
            icoPath = SetIcoPath(1);
            Str_StudentAskform.btQQFace.ImageDisable = Rs.GetEmbeddedResourceImage(icoPath + "表情.png");
            // Most labels are read with oLang.oReadLangFromIni using a section and a key. This one
            // uses the "MainForm" section, while most chat-window buttons use
            // "Str_StudentAskForm".
            Str_StudentAskform.btQQFace.Text = oLang.oReadLangFromIni("MainForm", "Text_btQQFace");
            // Removing a handler that is not attached does nothing in .NET, so the -= then += pair
            // leaves exactly one subscription, however many times this method runs.
            Str_StudentAskform.btQQFace.MouseDown -= Str_StudentAskform_btQQFace_Click;
            Str_StudentAskform.btQQFace.MouseDown += Str_StudentAskform_btQQFace_Click;
            #endregion

            #region 语音按钮
            icoPath = SetIcoPath();
            Str_StudentAskform.btStuditAsk.ImageDefault = Rs.GetEmbeddedResourceImage(icoPath + "语音模式.png");
            icoPath = SetIcoPath(0);
            Str_StudentAskform.btStuditAsk.ImageOver = Rs.GetEmbeddedResourceImage(icoPath + "语音模式.png");
            icoPath = SetIcoPath(2);
            Str_StudentAskform.btStuditAsk.ImageSelect = Rs.GetEmbeddedResourceImage(icoPath + "语音模式.png");
            icoPath = SetIcoPath(1);
            Str_StudentAskform.btStuditAsk.ImageDisable = Rs.GetEmbeddedResourceImage(icoPath + "语音模式.png");
            Str_StudentAskform.btStuditAsk.Text = oLang.oReadLangFromIni("Str_StudentAskForm", "Text_btStuditAsk");
            Str_StudentAskform.btStuditAsk.MouseDown -= btStuditAsk_Click;
            // The voice button reacts on MouseDown and MouseEnter but is hidden a few lines below.
            // It is still sized and positioned later, so setting it visible elsewhere places it
            // correctly.
            Str_StudentAskform.btStuditAsk.MouseDown += btStuditAsk_Click; //右下角 语音的操作
			Str_StudentAskform.btStuditAsk.MouseEnter -= btStuditAsk_MouseEnter;
			Str_StudentAskform.btStuditAsk.MouseEnter += btStuditAsk_MouseEnter;
			Str_StudentAskform.btStuditAsk.Visible = false;
			#endregion

			#region 返回按钮
			icoPath = SetIcoPath();
            Str_StudentAskform.btRedo.ImageDefault = Rs.GetEmbeddedResourceImage(icoPath + "返回.png");
            icoPath = SetIcoPath(0);
            Str_StudentAskform.btRedo.ImageOver = Rs.GetEmbeddedResourceImage(icoPath + "返回.png");
            icoPath = SetIcoPath(2);
            Str_StudentAskform.btRedo.ImageSelect = Rs.GetEmbeddedResourceImage(icoPath + "返回.png");
            icoPath = SetIcoPath(1);
            Str_StudentAskform.btRedo.ImageDisable = Rs.GetEmbeddedResourceImage(icoPath + "返回.png");
            // The back button reuses the main form's btUndo caption instead of reading its own
            // language key, so the two labels always match.
            Str_StudentAskform.btRedo.Text = btUndo.Text;//撤销
            Str_StudentAskform.btRedo.MouseDown -= Str_StudentAskform_btRedo_Click;
            Str_StudentAskform.btRedo.MouseDown += Str_StudentAskform_btRedo_Click;
            #endregion
            #region 禁言按钮
            icoPath = SetIcoPath();
            Str_StudentAskform.btNomsg.ImageDefault = Rs.GetEmbeddedResourceImage(icoPath + "禁言.png");
            icoPath = SetIcoPath(0);
            Str_StudentAskform.btNomsg.ImageOver = Rs.GetEmbeddedResourceImage(icoPath + "禁言.png");
            icoPath = SetIcoPath(2);
            Str_StudentAskform.btNomsg.ImageSelect = Rs.GetEmbeddedResourceImage(icoPath + "禁言.png");
            icoPath = SetIcoPath(1);
            Str_StudentAskform.btNomsg.ImageDisable = Rs.GetEmbeddedResourceImage(icoPath + "禁言.png");
            Str_StudentAskform.btNomsg.Text = oLang.oReadLangFromIni("MainForm", "Text_btNomsg");
            Str_StudentAskform.btNomsg.MouseDown -= Str_StudentAskform_btNomsg_Click;
            Str_StudentAskform.btNomsg.MouseDown += Str_StudentAskform_btNomsg_Click;
            // The no-speaking button is wired but starts hidden, like the voice button.
            Str_StudentAskform.btNomsg.Visible = false;
            #endregion
            // Subtracted from the input-area width to get flowLayoutPanel4's width in modes 0 and
            // 2, e.g. 910 - 10 = 900 in mode 2 and 380 - 10 = 370 in mode 0.
            const int marginH = 10;
            // IsImageMode picks one of three layouts. Any value other than 0, 1 or 2 skips all
            // three, leaving the window and text boxes at their designer sizes while the common
            // stacking code below still runs.
            if (IsImageMode == 2)
            {
                Str_StudentAskform.IsMaxMinBoxMode = 2;
                Str_StudentAskform.TitleBarHeight = 50;
                Str_StudentAskform.Width = 1200;
                Str_StudentAskform.Height = 1300;
                // flInpulayout starts one pixel below the 50-pixel title bar, at Y = 51. Its
                // height fills the rest of the window: 1300 - 51 = 1249, and the mode-2 block
                // further down adds 25 to give 1274.
                Str_StudentAskform.flInpulayout.Location = new Point(Str_StudentAskform.flInpulayout.Location.X, Str_StudentAskform.TitleBarHeight + 1);
                Str_StudentAskform.flInpulayout.Width = 910;
                Str_StudentAskform.flInpulayout.Height = Str_StudentAskform.Height - Str_StudentAskform.flInpulayout.Location.Y;
                Str_StudentAskform.textBox3.Width = Str_StudentAskform.flInpulayout.Width;
                Str_StudentAskform.textBox3.Height = 855;
                Str_StudentAskform.flowLayoutPanel3.Width = Str_StudentAskform.flInpulayout.Width;
                foreach (Control con in Str_StudentAskform.flowLayoutPanel3.Controls)
                {
                    // In this mode the toolbar buttons are set to 80×80. The input box height
                    // below is three button heights plus 13: 80 * 3 + 13 = 253.
                    con.Size = new System.Drawing.Size(80, 80);
                }
                Str_StudentAskform.textBox2.Width = Str_StudentAskform.flowLayoutPanel3.Width;
                Str_StudentAskform.textBox2.Height = 80 * 3 + 13;
                Str_StudentAskform.flowLayoutPanel4.Width = Str_StudentAskform.flInpulayout.Width - marginH;
                Str_StudentAskform.btnSend.Height = 40;
            }
            else if (IsImageMode == 0)
            {
                Str_StudentAskform.Width = 390;
                Str_StudentAskform.Height = 645;
                // Mode 0 keeps the current TitleBarHeight. The input area then fills the 645-pixel
                // window minus that offset and a 5-pixel bottom margin, and AutoScroll is turned
                // off below.
                Str_StudentAskform.flInpulayout.Location = new Point(Str_StudentAskform.flInpulayout.Location.X, Str_StudentAskform.TitleBarHeight + 1);
                Str_StudentAskform.flInpulayout.Width = 380;
                Str_StudentAskform.flInpulayout.Height = Str_StudentAskform.Height - Str_StudentAskform.flInpulayout.Location.Y - 5;
                Str_StudentAskform.textBox3.Width = Str_StudentAskform.flInpulayout.Width;
                Str_StudentAskform.textBox3.Height = 370;
                // The toolbar panel is 10 pixels narrower than the input area (370), and its
                // buttons are set to 35×35.
                Str_StudentAskform.flowLayoutPanel3.Width = Str_StudentAskform.flInpulayout.Width - 10;
                foreach (Control con in Str_StudentAskform.flowLayoutPanel3.Controls)
                {
                    con.Size = new System.Drawing.Size(35, 35);
                }
                Str_StudentAskform.textBox2.Width = Str_StudentAskform.textBox3.Width;
                Str_StudentAskform.textBox2.Height = 160;
                Str_StudentAskform.flowLayoutPanel4.Width = Str_StudentAskform.flInpulayout.Width - marginH;
                Str_StudentAskform.flInpulayout.AutoScroll = false;
                Str_StudentAskform.btnSend.Height = 28;
            }
            else if (IsImageMode == 1)//中等320宽
            {
                // Mode 1 changes only button size, the input area's top, textBox2's width and
                // textBox3's height. The window size and flInpulayout size stay as they were.
                foreach (Control con in Str_StudentAskform.flowLayoutPanel3.Controls)
                {
                    con.Size = new System.Drawing.Size(50, 50);
                }
                Str_StudentAskform.flInpulayout.Location = new Point(Str_StudentAskform.flInpulayout.Location.X, Str_StudentAskform.TitleBarHeight + 1);
                Str_StudentAskform.textBox2.Width = Str_StudentAskform.textBox3.Width;
                Str_StudentAskform.textBox3.Height = 470;
            }
            // The stacking below uses this height, which is two pixels taller than btWorkHome at
            // this point. The button heights are set again further down, from the default image.
            Str_StudentAskform.flowLayoutPanel3.Height = Str_StudentAskform.btWorkHome.Height + 2;
            // The controls are stacked top to bottom without gaps: the chat display textBox3, then
            // the toolbar panel at its bottom edge, then the input box textBox2, then
            // flowLayoutPanel4. Each Y is the previous control's Y plus its height.
            Str_StudentAskform.flowLayoutPanel3.Location = new Point(Str_StudentAskform.textBox3.Location.X, Str_StudentAskform.textBox3.Location.Y + Str_StudentAskform.textBox3.Height);
            Str_StudentAskform.textBox2.Location = new Point(Str_StudentAskform.textBox3.Location.X, Str_StudentAskform.flowLayoutPanel3.Location.Y + Str_StudentAskform.flowLayoutPanel3.Height);
            Str_StudentAskform.flowLayoutPanel4.Location = new Point(Str_StudentAskform.textBox3.Location.X, Str_StudentAskform.textBox2.Location.Y + Str_StudentAskform.textBox2.Height);
            // The handlers for button3, button4 and button5, the text-box events and FormClosed
            // use the same remove-then-add pattern, so re-initializing never doubles a handler.
            Str_StudentAskform.button3.Click -= Str_StudentAskform_button3_Click;
            Str_StudentAskform.button3.Click += Str_StudentAskform_button3_Click;
            Str_StudentAskform.button4.Click -= Str_StudentAskform_button4_Click;
            Str_StudentAskform.button4.Click += Str_StudentAskform_button4_Click;
            Str_StudentAskform.button5.Click -= Str_StudentAskform_button5_Click;
            Str_StudentAskform.button5.Click += Str_StudentAskform_button5_Click;
            Str_StudentAskform.textBox3.TextChanged -= Str_StudentAskform_textBox3_TextChanged;
            Str_StudentAskform.textBox3.TextChanged += Str_StudentAskform_textBox3_TextChanged;
            Str_StudentAskform.textBox3.MouseEnter -= Str_StudentAskform_textBox3_MouseEnter;
            Str_StudentAskform.textBox3.MouseEnter += Str_StudentAskform_textBox3_MouseEnter;
            Str_StudentAskform.textBox3.MouseLeave -= Str_StudentAskform_textBox3_MouseLeave;
            Str_StudentAskform.textBox3.MouseLeave += Str_StudentAskform_textBox3_MouseLeave;
            Str_StudentAskform.FormClosed -= Str_StudentAskform_FormClosed;
            Str_StudentAskform.FormClosed += Str_StudentAskform_FormClosed;
            Str_StudentAskform.textBox2.KeyDown -= Str_StudentAskform_textBox2_KeyDown;
            Str_StudentAskform.textBox2.KeyDown += Str_StudentAskform_textBox2_KeyDown;
            Str_StudentAskform.textBox2.KeyPress -= Str_StudentAskform_textBox2_KeyPress;
            Str_StudentAskform.textBox2.KeyPress += Str_StudentAskform_textBox2_KeyPress;
            // textBox2 shares the richtBox_TextChanged handler by name rather than a handler
            // specific to this chat window.
            Str_StudentAskform.textBox2.TextChanged -= richtBox_TextChanged;
            Str_StudentAskform.textBox2.TextChanged += richtBox_TextChanged;
            #region 下发作业 下发图片 一键拍摄 一键分享 文字设置  导出聊天记录
            icoPath = SetIcoPath();
            Str_StudentAskform.btWorkHome.ImageDefault = Rs.GetEmbeddedResourceImage(icoPath + "下发作业.png");
            icoPath = SetIcoPath(0);
            Str_StudentAskform.btWorkHome.ImageOver = Rs.GetEmbeddedResourceImage(icoPath + "下发作业.png");
            icoPath = SetIcoPath(2);
            Str_StudentAskform.btWorkHome.ImageSelect = Rs.GetEmbeddedResourceImage(icoPath + "下发作业.png");
            icoPath = SetIcoPath(1);
            Str_StudentAskform.btWorkHome.ImageDisable = Rs.GetEmbeddedResourceImage(icoPath + "下发作业.png");
            Str_StudentAskform.btWorkHome.Text = oLang.oReadLangFromIni("Str_StudentAskForm", "Text_btWorkHome");
            Str_StudentAskform.btWorkHome.MouseDown -= btToWorkHome_Click;
            // The toolbar buttons in this region get the same four-state images and localized
            // text. Most act on MouseDown, while btFontSetting responds to MouseClick and also
            // tracks MouseEnter and MouseLeave.
            Str_StudentAskform.btWorkHome.MouseDown += btToWorkHome_Click;

            icoPath = SetIcoPath();
            Str_StudentAskform.btWorkHomeImage.ImageDefault = Rs.GetEmbeddedResourceImage(icoPath + "下发图片.png");
            icoPath = SetIcoPath(0);
            Str_StudentAskform.btWorkHomeImage.ImageOver = Rs.GetEmbeddedResourceImage(icoPath + "下发图片.png");
            icoPath = SetIcoPath(2);
            Str_StudentAskform.btWorkHomeImage.ImageSelect = Rs.GetEmbeddedResourceImage(icoPath + "下发图片.png");
            icoPath = SetIcoPath(1);
            Str_StudentAskform.btWorkHomeImage.ImageDisable = Rs.GetEmbeddedResourceImage(icoPath + "下发图片.png");
            Str_StudentAskform.btWorkHomeImage.Text = oLang.oReadLangFromIni("Str_StudentAskForm", "Text_btWorkHomeImage");
            Str_StudentAskform.btWorkHomeImage.MouseDown -= Str_StudentAskform_btWorkHomeImage_MouseDown;
            Str_StudentAskform.btWorkHomeImage.MouseDown += Str_StudentAskform_btWorkHomeImage_MouseDown;

            icoPath = SetIcoPath();
            Str_StudentAskform.btSnapShot.ImageDefault = Rs.GetEmbeddedResourceImage(icoPath + "一键拍照.png");
            icoPath = SetIcoPath(0);
            Str_StudentAskform.btSnapShot.ImageOver = Rs.GetEmbeddedResourceImage(icoPath + "一键拍照.png");
            icoPath = SetIcoPath(2);
            Str_StudentAskform.btSnapShot.ImageSelect = Rs.GetEmbeddedResourceImage(icoPath + "一键拍照.png");
            icoPath = SetIcoPath(1);
            Str_StudentAskform.btSnapShot.ImageDisable = Rs.GetEmbeddedResourceImage(icoPath + "一键拍照.png");
            Str_StudentAskform.btSnapShot.Text = oLang.oReadLangFromIni("Str_StudentAskForm", "Text_btSnapShot");
            Str_StudentAskform.btSnapShot.MouseDown -= Str_StudentAskform_btSnapShot_MouseDown;
            Str_StudentAskform.btSnapShot.MouseDown += Str_StudentAskform_btSnapShot_MouseDown;

            icoPath = SetIcoPath();
			Str_StudentAskform.btDiaoDin.ImageDefault = Rs.GetEmbeddedResourceImage(icoPath + "一键分享标定.png");
            icoPath = SetIcoPath(0);
			Str_StudentAskform.btDiaoDin.ImageOver = Rs.GetEmbeddedResourceImage(icoPath + "一键分享标定.png");
            icoPath = SetIcoPath(2);
			Str_StudentAskform.btDiaoDin.ImageSelect = Rs.GetEmbeddedResourceImage(icoPath + "一键分享标定.png");
            icoPath = SetIcoPath(1);
			Str_StudentAskform.btDiaoDin.ImageDisable = Rs.GetEmbeddedResourceImage(icoPath + "一键分享标定.png");
            // btDiaoDin receives images and text here, but this method does not attach an event
            // handler to it.
            Str_StudentAskform.btDiaoDin.Text = oLang.oReadLangFromIni("Str_StudentAskForm", "Text_btDiaoDin");

            icoPath = SetIcoPath();
			Str_StudentAskform.btFontSetting.ImageDefault = Rs.GetEmbeddedResourceImage(icoPath + "文字设置.png");
			icoPath = SetIcoPath(0);
            Str_StudentAskform.btFontSetting.ImageOver = Rs.GetEmbeddedResourceImage(icoPath + "文字设置.png");
            icoPath = SetIcoPath(2);
			Str_StudentAskform.btFontSetting.ImageSelect = Rs.GetEmbeddedResourceImage(icoPath + "文字设置.png");
            icoPath = SetIcoPath(1);
            Str_StudentAskform.btFontSetting.ImageDisable = Rs.GetEmbeddedResourceImage(icoPath + "文字设置.png");
            icoPath = SetIcoPath();
            Str_StudentAskform.btMsgOutput.ImageDefault = Rs.GetEmbeddedResourceImage(icoPath + "导出聊天记录.png");
			icoPath = SetIcoPath(0);
			Str_StudentAskform.btMsgOutput.ImageOver = Rs.GetEmbeddedResourceImage(icoPath + "导出聊天记录.png");
            icoPath = SetIcoPath(2);
            Str_StudentAskform.btMsgOutput.ImageSelect = Rs.GetEmbeddedResourceImage(icoPath + "导出聊天记录.png");
			icoPath = SetIcoPath(1);
			Str_StudentAskform.btMsgOutput.ImageDisable = Rs.GetEmbeddedResourceImage(icoPath + "导出聊天记录.png");
            Str_StudentAskform.btMsgOutput.Text = oLang.oReadLangFromIni("Str_StudentAskForm", "Text_btMsgOutput");
            Str_StudentAskform.btMsgOutput.MouseDown -= Str_StudentAskform_btMsgOutput_Click;
            Str_StudentAskform.btMsgOutput.MouseDown += Str_StudentAskform_btMsgOutput_Click;
            // btFontSetting's text and handlers are set after btMsgOutput's block, although its
            // images are loaded just before it.
            Str_StudentAskform.btFontSetting.Text = oLang.oReadLangFromIni("Str_StudentAskForm", "Text_btFontSetting");
            Str_StudentAskform.btFontSetting.MouseClick -= Str_StudentAskform_btFontSetting_Click;
            Str_StudentAskform.btFontSetting.MouseClick += Str_StudentAskform_btFontSetting_Click;
            Str_StudentAskform.btFontSetting.MouseEnter -= Str_StudentAskform_btFontSetting_MouseEnter;
            Str_StudentAskform.btFontSetting.MouseEnter += Str_StudentAskform_btFontSetting_MouseEnter;
            Str_StudentAskform.btFontSetting.MouseLeave -= Str_StudentAskform_btFontSetting_MouseLeave;
            Str_StudentAskform.btFontSetting.MouseLeave += Str_StudentAskform_btFontSetting_MouseLeave;
            #endregion
            #region 设置头部按钮roll上去后的高度
            // These local aliases only shorten the height chain below. They refer to the same
            // controls as the chat window's fields.
            FlowLayoutPanel flowLayoutPanel = Str_StudentAskform.flowLayoutPanel3;
            TipButton btWorkHome = Str_StudentAskform.btWorkHome;
            TipButton btWorkHomeImage = Str_StudentAskform.btWorkHomeImage;
            TipButton btSnapShot = Str_StudentAskform.btSnapShot;
            TipButton btDiaoDin = Str_StudentAskform.btDiaoDin;
            TipButton btFontSetting = Str_StudentAskform.btFontSetting;
            TipButton btMsgOutput = Str_StudentAskform.btMsgOutput;
            TipButton btQQFace = Str_StudentAskform.btQQFace;

            // Every toolbar button takes its height from btWorkHome's default image, passed along
            // the chain one by one. The toolbar panel ends up exactly that tall, without the +2
            // applied earlier.
            Str_StudentAskform.btRedo.Height = Str_StudentAskform.btNomsg.Height = Str_StudentAskform.btWorkHome.ImageDefault.Height;
            btQQFace.Height = Str_StudentAskform.btRedo.Height;
            btMsgOutput.Height = btQQFace.Height;
            btFontSetting.Height = btMsgOutput.Height;
            btDiaoDin.Height = btFontSetting.Height;
            btSnapShot.Height = btDiaoDin.Height;
            btWorkHomeImage.Height = btSnapShot.Height;
            btWorkHome.Height = btWorkHomeImage.Height;
            flowLayoutPanel.Height = btWorkHome.Height;

            #endregion END
            {
                #region 发送按钮
                // The voice button copies btWorkHome's size, so this must run after the height
                // chain above. If the order were swapped, it would use the old height.
                Str_StudentAskform.btStuditAsk.Size = new Size(Str_StudentAskform.btWorkHome.Width, Str_StudentAskform.btWorkHome.Height);
                Str_StudentAskform.btStuditAsk.BringToFront();
                // The position is built from the offset of flInpulayout plus the offset of
                // flowLayoutPanel4 inside it, plus 2 pixels. That places the voice button over the
                // left end of the send row, and BringToFront keeps it above that row.
                Str_StudentAskform.btStuditAsk.Location = new Point(Str_StudentAskform.flInpulayout.Location.X + Str_StudentAskform.flowLayoutPanel4.Location.X
                    , Str_StudentAskform.flInpulayout.Location.Y + Str_StudentAskform.flowLayoutPanel4.Location.Y + 2);
                Str_StudentAskform.StuditAskPic.Visible = false;
                Str_StudentAskform.StuditAskPic.VisibleChanged -= Str_StudentAskform_StuditAskPic_VisibleChanged;
                Str_StudentAskform.StuditAskPic.VisibleChanged += Str_StudentAskform_StuditAskPic_VisibleChanged;
                Str_StudentAskform.StuditAskPic.Size = new Size(42 * 4, 35);
                Str_StudentAskform.StuditAskPic.BringToFront();
                // The picture sits 2 pixels to the right of the voice button and is centred
                // vertically using integer halves. With a 40-pixel button: 40 / 2 - 35 / 2 = 20 -
                // 17 = 3 pixels below the button's top.
                Str_StudentAskform.StuditAskPic.Location = new Point(Str_StudentAskform.btStuditAsk.Location.X +
                    Str_StudentAskform.btStuditAsk.Width + 2, Str_StudentAskform.btStuditAsk.Location.Y + (Str_StudentAskform.btStuditAsk.Height / 2 - Str_StudentAskform.StuditAskPic.Height / 2));
                // In the largest layout, the input area grows by 25 pixels and the window by 30,
                // only after the voice button has been placed. That keeps room under the send row
                // without moving the controls already positioned.
                if (IsImageMode == 2)
                {
                    Str_StudentAskform.flInpulayout.Height = Str_StudentAskform.flInpulayout.Height + 25;
                    Str_StudentAskform.Height = Str_StudentAskform.Height + 30;
                }
                // Drag and drop is enabled on the chat display, and richTextBox1_DragDrop, a
                // handler shared by name, is attached once.
                Str_StudentAskform.textBox3.EnableAutoDragDrop = true;
                Str_StudentAskform.textBox3.DragDrop -= richTextBox1_DragDrop;
                Str_StudentAskform.textBox3.DragDrop += richTextBox1_DragDrop;
                #endregion

                // If btMsg_Ask_oThread exists, it is aborted and the field cleared. btMsg_Ask is
                // then given the fixed default image and made visible, so it ends in a known still
                // state.
                if(btMsg_Ask_oThread != null)
				{
                    btMsg_Ask_oThread.Abort();
                    btMsg_Ask_oThread = null;
				}
                icoPath = SetIcoPath();
                this.btMsg_Ask.ImageDefault = Rs.GetEmbeddedResourceImage(icoPath + "站内互动.png");
                this.btMsg_Ask.Visible = true;

                // The address box shows HostIP as text.
                Str_StudentAskform.txtIP.Text = HostIP.ToString();
                Str_StudentAskform.btnListin.Click -= Str_StudentAskform_btnListin_Click;
                Str_StudentAskform.btnListin.Click += Str_StudentAskform_btnListin_Click;
                icoPath = SetIcoPath();
                Str_StudentAskform.btnSend.ImageDefault = Rs.GetEmbeddedResourceImage(icoPath + "发送.png");
                icoPath = SetIcoPath(0);
                Str_StudentAskform.btnSend.ImageOver = Rs.GetEmbeddedResourceImage(icoPath + "发送.png");
                icoPath = SetIcoPath(2);
                Str_StudentAskform.btnSend.ImageSelect = Rs.GetEmbeddedResourceImage(icoPath + "发送.png");
                icoPath = SetIcoPath(1);
                Str_StudentAskform.btnSend.ImageDisable = Rs.GetEmbeddedResourceImage(icoPath + "发送.png");
                // The send button copies btWorkHome's size, and the send row's panel takes its
                // height. The button starts disabled, and nothing in this method enables it.
                Str_StudentAskform.btnSend.Size = Str_StudentAskform.btWorkHome.Size;
                Str_StudentAskform.flowLayoutPanel4.Height = Str_StudentAskform.btnSend.Size.Height;
                Str_StudentAskform.btnSend.Enabled = false;
                Str_StudentAskform.btnSend.MouseDown -= Str_StudentAskform_btnSend_Click;
                Str_StudentAskform.btnSend.MouseDown += Str_StudentAskform_btnSend_Click;
                Str_StudentAskform.lbsuditName.Text = oLang.oReadLangFromIni("Str_StudentAskForm", "Text_label3");
                Str_StudentAskform.label5.Text = oLang.oReadLangFromIni("Str_StudentAskForm", "Text_label5");
                Str_StudentAskform.btnSend.Text = oLang.oReadLangFromIni("Str_StudentAskForm", "Text_btnSend");
                // Saved messages are refreshed only after every control has been created, wired
                // and laid out. btRedo's enabled state then comes from the shared Is_Msg_Redo
                // setting.
                SaveMsg_formNoOpen_Refresh();
                Str_StudentAskform.btRedo.Enabled = AppSetZentatoId.Variables.Is_Msg_Redo;
            }
        }
        #endregion
    }
}
