/*
 * Creates the pull-target dialog's controls, a checked list, two check boxes, two mode radio
 * buttons and an OK button, and passes them to Stack in that order; it wires no events.
 */
using System.Windows.Forms;
using CusCheckedListBox;
using Veltetec.oComponent;
using Veltetec.oComponent.FormEx;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>Chooses the student screens to pull (MainForm.PullTargetsAndHomework.cs fills the list and reads the checked items and mode).</summary>
    public class toSelcetPullCountForm : BaseForm
    {
        public CoolCheckedListBox listBoxCompute;
        public CheckBoxEx ck_all, btn_check_auido_mic_input_;
        public RadioButton Rd_PushMode1, Rd_PushMode2;
        public Button btOk;

        public toSelcetPullCountForm()
        {
            listBoxCompute = Make<CoolCheckedListBox>("listBoxCompute");
            // With CheckOnClick one click toggles an item's check mark, instead of the first click
            // only selecting it.
            listBoxCompute.CheckOnClick = true;
            listBoxCompute.Size = new System.Drawing.Size(300, 240);
            ck_all = Make<CheckBoxEx>("ck_all");
            btn_check_auido_mic_input_ = Make<CheckBoxEx>("btn_check_auido_mic_input_");
            Rd_PushMode1 = Make<RadioButton>("Rd_PushMode1");
            // Checking the first mode here means a mode is already chosen when the dialog opens.
            Rd_PushMode1.Checked = true;
            Rd_PushMode2 = Make<RadioButton>("Rd_PushMode2");
            btOk = Make<Button>("btOk");
            Stack(this, listBoxCompute, ck_all, btn_check_auido_mic_input_, Rd_PushMode1, Rd_PushMode2, btOk);
            ClientSize = new System.Drawing.Size(320, 460);
        }
    }
}
