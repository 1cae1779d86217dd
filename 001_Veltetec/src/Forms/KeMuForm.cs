using System.Windows.Forms;

namespace Veltetec
{
    /// <summary>The subject dialog that MainForm.9.cs shows modally; KeMuFormInit sets it up.</summary>
    public class KeMuForm : Form
    {
    }
}
