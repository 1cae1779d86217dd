/*
 * Builds a two-column details list with whole-row selection above one button, in a 360×360
 * BaseForm; the rows come from the caller.
 */
using System.Windows.Forms;
using Veltetec.oComponent.FormEx;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>The list of students with a raised hand; StudentHandUPListInit (MainForm.ChatSocketsAndHandUp.cs) fills and wires it.</summary>
    public class StudentHandUPList : BaseForm
    {
        public ListView dataGV;
        public Button btAsk;

        public StudentHandUPList()
        {
            dataGV = Make<ListView>("dataGV");
            dataGV.View = View.Details;
            dataGV.FullRowSelect = true;
            // Headers start empty; the two widths add up to 320 of the 340-pixel list.
            dataGV.Columns.Add("", 120);
            dataGV.Columns.Add("", 200);
            dataGV.Size = new System.Drawing.Size(340, 260);
            btAsk = Make<Button>("btAsk");
            Stack(this, dataGV, btAsk);
            ClientSize = new System.Drawing.Size(360, 360);
        }
    }
}
