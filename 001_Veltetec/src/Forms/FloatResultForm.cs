using System.Windows.Forms;
using Veltetec.oComponent.FormEx;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>The floating measurement results window; MainForm.FullScreenVideoOpen.cs adds the result list and wires the report buttons.</summary>
    public class FloatResultForm : BaseForm
    {
        public Button btReportExecl, btReportWord;

        public FloatResultForm()
        {
            btReportExecl = Make<Button>("btReportExecl");
            btReportWord = Make<Button>("btReportWord");
            Stack(this, btReportExecl, btReportWord);
            ClientSize = new System.Drawing.Size(400, 300);
        }
    }
}
