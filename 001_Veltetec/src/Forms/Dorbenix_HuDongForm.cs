using System.Windows.Forms;

namespace Veltetec
{
    /// <summary>The interaction dialog that MainForm.StudentVideoParamImport.cs shows modally.</summary>
    public class Dorbenix_HuDongForm : Form
    {
    }
}
