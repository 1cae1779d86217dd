/*
 * Creates a message label, one check box and two buttons and stacks them in a fixed 320×150
 * window; the text and handlers are set by the caller.
 */
using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>The snapshot-region message with its two choices (MainForm.IdCardAboutResizeDialogs.cs).</summary>
    public class ShowMessageForm : Form
    {
        public Label Label1;
        public CheckBox ManualSingleClip;
        public Button OK, OK2;

        public ShowMessageForm()
        {
            Label1 = Make<Label>("Label1");
            // AutoSize lets the label grow to fit whatever message the caller puts in it.
            Label1.AutoSize = true;
            ManualSingleClip = Make<CheckBox>("ManualSingleClip");
            ManualSingleClip.AutoSize = true;
            OK = Make<Button>("OK");
            OK2 = Make<Button>("OK2");
            Stack(this, Label1, ManualSingleClip, OK, OK2);
            ClientSize = new System.Drawing.Size(320, 150);
        }
    }
}
