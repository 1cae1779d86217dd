/*
 * Lays out the short sending or logging-in notice: one self-sizing label below a BaseForm's title
 * bar, in a form kept off the taskbar.
 */
using System.Windows.Forms;
using Veltetec.oComponent.FormEx;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>The short "sending / logging in" notice (sendfileMsgformInit and LoginMsgformInit in MainForm.MainCameraAndScreenPicker.cs).</summary>
    public class SendFileMsgForm : BaseForm
    {
        public Label lbtext_2;

        public SendFileMsgForm()
        {
            lbtext_2 = Make<Label>("lbtext_2");
            lbtext_2.AutoSize = true;
            // Placed at TitleBarHeight + 8, since the form is a BaseForm.
            Stack(this, lbtext_2);
            ClientSize = new System.Drawing.Size(300, 80);
            ShowInTaskbar = false;
        }
    }
}
