using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// The program's TextBox; it adds nothing that 001 uses.
    /// </summary>
    public class TextBoxEx : TextBox
    {
    }
}
