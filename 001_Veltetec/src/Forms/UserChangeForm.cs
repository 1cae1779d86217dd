/*
 * Creates a single-select details list with check boxes and five named columns, above new, edit,
 * delete and OK buttons.
 */
using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>The user list; UserChangeFormInit (MainForm.PhoneCgiRequests.cs) fills, draws and wires it.</summary>
    public class UserChangeForm : Form
    {
        public ListView dataGV;
        public Button btNew, btEdit, btDel, btOK;

        public UserChangeForm()
        {
            dataGV = Make<ListView>("dataGV");
            dataGV.View = View.Details;
            // Rows carry check boxes, while MultiSelect false allows one selected row, so checked
            // and selected are separate states.
            dataGV.CheckBoxes = true;
            dataGV.FullRowSelect = true;
            dataGV.MultiSelect = false;
            // Headers are added in this order, so column 0 is Name and column 4 is ID.
            foreach (string h in new[] { "Name", "School", "Department", "Class", "ID" }) dataGV.Columns.Add(h);
            dataGV.Size = new System.Drawing.Size(520, 260);
            btNew = Make<Button>("btNew");
            btEdit = Make<Button>("btEdit");
            btDel = Make<Button>("btDel");
            btOK = Make<Button>("btOK");
            Stack(this, dataGV, btNew, btEdit, btDel, btOK);
            ClientSize = new System.Drawing.Size(540, 400);
        }
    }
}
