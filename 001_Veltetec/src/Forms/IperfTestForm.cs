/*
 * A details-view list of fixed 420×240 size and a test button. The list has no columns, so rows
 * will not show until columns are added.
 */
using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>The network bandwidth test list and its start button.</summary>
    public class IperfTestForm : Form
    {
        public ListView dataGV;
        public Button btTest;

        public IperfTestForm()
        {
            dataGV = Make<ListView>("dataGV");
            dataGV.View = View.Details;
            dataGV.Size = new System.Drawing.Size(420, 240);
            btTest = Make<Button>("btTest");
            Stack(this, dataGV, btTest);
            ClientSize = new System.Drawing.Size(440, 300);
        }
    }
}
