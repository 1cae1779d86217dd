using System.Windows.Forms;

namespace Veltetec
{
    /// <summary>The subject dialog that MainForm.PreviewParamSliders.cs shows modally; KeMuFormInit sets it up.</summary>
    public class KeMuForm : Form
    {
    }
}
