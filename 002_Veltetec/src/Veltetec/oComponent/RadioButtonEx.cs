using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// The program's RadioButton; it adds nothing that 001 uses.
    /// </summary>
    public class RadioButtonEx : RadioButton
    {
    }
}
