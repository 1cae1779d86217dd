using System.Windows.Forms;

namespace Veltetec.oComponent
{
    public class ComboBoxEx : ComboBox
    {
    }
}
