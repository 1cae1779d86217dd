using System.Windows.Forms;

namespace Veltetec.oComponent
{
    public class PanelEx : Panel
    {
    }
}
