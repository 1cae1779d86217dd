using System.Windows.Forms;
using Veltetec.oComponent.FormEx;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>The small notice pop-up at the screen's right edge (MsgeeFormInit_int in MainForm.Funcation.cs), also the waiting window (Waitforit_frm) of a push.</summary>
    public class MsgeeForm : BaseForm
    {
        public Label label1;

        public MsgeeForm()
        {
            label1 = Make<Label>("label1");
            label1.Height = 40;
            Stack(this, label1);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
        }
    }
}
