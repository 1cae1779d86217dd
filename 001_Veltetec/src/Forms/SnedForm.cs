/*
 * Holds a notice label and two buttons in a fixed 260×110 window; the label text and both button
 * actions are supplied by the caller.
 */
using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>The file-send notice; snedformInit (MainForm.PhoneCgiRequests.cs) fills and wires it.</summary>
    public class SnedForm : Form
    {
        public Label label1;
        public Button btOpenFile, btClose;

        public SnedForm()
        {
            label1 = Make<Label>("label1");
            // AutoSize keeps a long notice from being clipped.
            label1.AutoSize = true;
            btOpenFile = Make<Button>("btOpenFile");
            btClose = Make<Button>("btClose");
            Stack(this, label1, btOpenFile, btClose);
            ClientSize = new System.Drawing.Size(260, 110);
        }
    }
}
