using System.Windows.Forms;

namespace Veltetec.oComponent
{
    public class TextBoxEx : TextBox
    {
    }
}
