/*
 * Builds the chat window in two parts: a top-down, non-wrapping flInpulayout holding the history
 * box, a row of nine tool buttons, the input box and a right-to-left send row; and below it a set
 * of extra controls, several hidden at start. No handlers, text or images are set here, so the
 * caller supplies all of them. The history box is read-only, so messages reach it only through
 * code.
 */
using System.Windows.Forms;
using Framework.UI.WinForm.Controls.RTF;
using Veltetec.oComponent;
using Veltetec.oComponent.FormEx;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>
    /// The student's question and chat window: history (textBox3), tool bar (flowLayoutPanel3),
    /// input (textBox2) and send bar (flowLayoutPanel4) inside flInpulayout; MainForm.TeacherChatWindowInit.cs to
    /// 77.cs lay it out, fill it and wire it.
    /// </summary>
    public class Str_StudentAskForm : BaseForm
    {
        public FlowLayoutPanel flInpulayout, flowLayoutPanel3, flowLayoutPanel4;
        public RichTextBoxEx textBox3;
        public RichTextBox textBox2;
        public TextBox textBox1, txtIP;
        public TipButton btQQFace, btFontSetting, btSnapShot, btWorkHomeImage, btWorkHome, btMsgOutput, btDiaoDin, btNomsg, btRedo,
            btStuditAsk, btnSend;
        public PictureBox StuditAskPic;
        public Label StuditAskNane, lbsuditName, label5;
        public ProgressBar textProgressBar1;
        public Button btnListin, button3, button4, button5;

        public Str_StudentAskForm()
        {
            textBox3 = Make<RichTextBoxEx>("textBox3");
            // Read-only, so the user types into textBox2 and only code writes the history.
            textBox3.ReadOnly = true;
            textBox3.Size = new System.Drawing.Size(370, 300);
            flowLayoutPanel3 = Make<FlowLayoutPanel>("flowLayoutPanel3");
            flowLayoutPanel3.Size = new System.Drawing.Size(370, 40);
            // Each button is created and stored in its field inside the array, so the fields and
            // the flow panel share the same instances.
            flowLayoutPanel3.Controls.AddRange(new Control[] {
                btQQFace = Make<TipButton>("btQQFace"), btFontSetting = Make<TipButton>("btFontSetting"),
                btSnapShot = Make<TipButton>("btSnapShot"), btWorkHomeImage = Make<TipButton>("btWorkHomeImage"),
                btWorkHome = Make<TipButton>("btWorkHome"), btMsgOutput = Make<TipButton>("btMsgOutput"),
                btDiaoDin = Make<TipButton>("btDiaoDin"), btNomsg = Make<TipButton>("btNomsg"), btRedo = Make<TipButton>("btRedo") });
            // Resizes the nine tool buttons to 32×32 after they are added; nine of them take 288
            // pixels before margins, inside the panel's 370.
            foreach (Control c in flowLayoutPanel3.Controls) c.Size = new System.Drawing.Size(32, 32);
            textBox2 = Make<RichTextBox>("textBox2");
            textBox2.Size = new System.Drawing.Size(370, 80);
            flowLayoutPanel4 = Make<FlowLayoutPanel>("flowLayoutPanel4");
            flowLayoutPanel4.Size = new System.Drawing.Size(370, 40);
            // RightToLeft puts the first control added, btnSend, at the right edge, with
            // btStuditAsk to its left.
            flowLayoutPanel4.FlowDirection = FlowDirection.RightToLeft;
            flowLayoutPanel4.Controls.AddRange(new Control[] { btnSend = Make<TipButton>("btnSend"), btStuditAsk = Make<TipButton>("btStuditAsk") });
            flInpulayout = Make<FlowLayoutPanel>("flInpulayout");
            flInpulayout.FlowDirection = FlowDirection.TopDown;
            // With wrapping off the four parts stay in one column; their heights 300 + 40 + 80 +
            // 40 = 460 fit the 480-high panel before margins.
            flInpulayout.WrapContents = false;
            flInpulayout.Size = new System.Drawing.Size(380, 480);
            flInpulayout.Controls.AddRange(new Control[] { textBox3, flowLayoutPanel3, textBox2, flowLayoutPanel4 });

            StuditAskPic = Make<PictureBox>("StuditAskPic");
            StuditAskPic.Visible = false;
            StuditAskNane = Make<Label>("StuditAskNane");
            StuditAskNane.Visible = false;
            lbsuditName = Make<Label>("lbsuditName");
            label5 = Make<Label>("label5");
            txtIP = Make<TextBox>("txtIP");
            textBox1 = Make<TextBox>("textBox1");
            textBox1.Multiline = true;
            textProgressBar1 = Make<ProgressBar>("textProgressBar1");
            textProgressBar1.Visible = false;
            btnListin = Make<Button>("btnListin");
            button3 = Make<Button>("button3");
            button4 = Make<Button>("button4");
            button5 = Make<Button>("button5");
            Stack(this, flInpulayout, StuditAskPic, StuditAskNane, lbsuditName, label5, txtIP, textBox1, textProgressBar1, btnListin,
                button3, button4, button5);
            ClientSize = new System.Drawing.Size(400, 900);
        }
    }
}
