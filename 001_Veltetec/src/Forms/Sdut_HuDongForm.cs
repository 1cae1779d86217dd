/*
 * Lays out the student picker, a BaseForm: a check list, a hidden progress bar, a select-all box
 * and an OK button. Filling, wiring and reading are done elsewhere.
 */
using System.Windows.Forms;
using CusCheckedListBox;
using Veltetec.oComponent;
using Veltetec.oComponent.FormEx;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>Chooses the students to send to, with a progress bar (MainForm.StudentInteractionDialog.cs fills, wires and reads it).</summary>
    public class Sdut_HuDongForm : BaseForm
    {
        public CoolCheckedListBox listBoxCompute;
        public ProgressBar textProgressBar1;
        public CheckBoxEx ck_all;
        public Button btOk;

        public Sdut_HuDongForm()
        {
            listBoxCompute = Make<CoolCheckedListBox>("listBoxCompute");
            // One click toggles an item's check, instead of needing a click to select and another
            // to check.
            listBoxCompute.CheckOnClick = true;
            listBoxCompute.Size = new System.Drawing.Size(300, 240);
            textProgressBar1 = Make<ProgressBar>("textProgressBar1");
            // Hidden at first; its slot in the stack stays reserved.
            textProgressBar1.Visible = false;
            ck_all = Make<CheckBoxEx>("ck_all");
            btOk = Make<Button>("btOk");
            // On a BaseForm the stack starts below the drawn title bar.
            Stack(this, listBoxCompute, textProgressBar1, ck_all, btOk);
            ClientSize = new System.Drawing.Size(320, 400);
        }
    }
}
