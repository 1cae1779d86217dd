using System.Windows.Forms;

namespace Veltetec
{
    /// <summary>The screen shot backdrop on which the recording area is picked with the mouse (MainForm.Event.cs).</summary>
    public class RecorScreenMouselForm : Form
    {
        public RecorScreenMouselForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
        }
    }
}
