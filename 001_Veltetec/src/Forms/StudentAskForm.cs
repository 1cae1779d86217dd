/*
 * Builds a two-column details list with whole-row selection and two buttons; the headers are blank
 * and the rows are added by the caller.
 */
using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>The list of student questions; MainForm.ChatSocketsAndHandUp.cs fills it.</summary>
    public class StudentAskForm : Form
    {
        public ListView dataGV;
        public Button btOK, btClera;

        public StudentAskForm()
        {
            dataGV = Make<ListView>("dataGV");
            dataGV.View = View.Details;
            dataGV.FullRowSelect = true;
            // Empty header text; widths 120 and 200 add up to 320 of the list's 340.
            dataGV.Columns.Add("", 120);
            dataGV.Columns.Add("", 200);
            dataGV.Size = new System.Drawing.Size(340, 260);
            btOK = Make<Button>("btOK");
            btClera = Make<Button>("btClera");
            Stack(this, dataGV, btOK, btClera);
            ClientSize = new System.Drawing.Size(360, 340);
        }
    }
}
