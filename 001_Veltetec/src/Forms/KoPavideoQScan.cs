using System.Windows.Forms;

namespace Veltetec
{
    /// <summary>
    /// The small window of the scan mode; MainForm.DesktopRecordAndScreenshot.cs places it above the start bar in the
    /// bottom right corner and hides it when another mode starts.
    /// </summary>
    public class KoPavideoQScan : Form
    {
        public KoPavideoQScan()
        {
            Name = "KoPavideoQScan";
            ClientSize = new System.Drawing.Size(320, 240);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            TopMost = true;
        }
    }
}
