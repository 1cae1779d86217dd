using System.Windows.Forms;

namespace Veltetec
{
    /// <summary>The window a USB camera previews into in full screen (held by the camera as FullScreenForm).</summary>
    public class FullScreenForm : Form
    {
        public FullScreenForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            BackColor = System.Drawing.Color.Black;
        }
    }
}
