using System.Windows.Forms;

namespace Veltetec
{
    /// <summary>The camera advanced-settings window that MainForm closes when the camera goes away.</summary>
    public class CamAdSetForm : Form
    {
    }
}
