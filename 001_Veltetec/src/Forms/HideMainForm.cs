using System.Windows.Forms;

namespace Veltetec
{
    /// <summary>The empty stand-by window that MainForm shows minimised while it is hidden (HidemainformInit).</summary>
    public class HideMainForm : Form
    {
    }
}
