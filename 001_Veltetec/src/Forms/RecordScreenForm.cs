using System.Windows.Forms;

namespace Veltetec
{
    /// <summary>The frame that marks a fixed-size screen-recording area (MainForm.LessonScreenRecording.cs sizes and shows it).</summary>
    public class RecordScreenForm : Form
    {
        public RecordScreenForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
        }
    }
}
