using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// The program's TabControl; it adds nothing that 001 uses.
    /// </summary>
    public class TabControlEx : TabControl
    {
    }
}
