using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// Label used beside TextBoxExljt (e.g. the unit after a value box).
    /// </summary>
    public class LabelExljt : Label
    {
    }
}
