using System.Windows.Forms;

namespace Veltetec
{
    /// <summary>The interaction dialog that MainForm.98.cs shows modally.</summary>
    public class Dorbenix_HuDongForm : Form
    {
    }
}
