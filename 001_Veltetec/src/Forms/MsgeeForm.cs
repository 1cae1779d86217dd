using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>The small notice pop-up at the screen's right edge (MsgeeFormInit_int in MainForm.Funcation.cs).</summary>
    public class MsgeeForm : Form
    {
        public Label label1;

        public MsgeeForm()
        {
            label1 = Make<Label>("label1");
            label1.Height = 40;
            Stack(this, label1);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
        }
    }
}
