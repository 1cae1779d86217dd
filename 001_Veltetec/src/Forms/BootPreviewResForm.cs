using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>Picks the preview resolution with a slider over videoParam.CbPreviewRes's items (MainForm.CrosshairAndEmptyHandlers.cs).</summary>
    public class BootPreviewResForm : Form
    {
        public TrackBar BootPreviewRes;

        public BootPreviewResForm()
        {
            BootPreviewRes = Make<TrackBar>("BootPreviewRes");
            BootPreviewRes.Width = 260;
            Stack(this, BootPreviewRes);
            ClientSize = new System.Drawing.Size(280, 70);
        }
    }
}
