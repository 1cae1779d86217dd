/*
 * Creates the two option check boxes plus confirm and cancel buttons for a small BaseForm dialog;
 * the caller reads the boxes' checked state.
 */
using System.Windows.Forms;
using Veltetec.oComponent.FormEx;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>The cross-ruler options (MainForm.LayoutPlanEditor.cs/74.cs read the two check boxes).</summary>
    public class ShowRusForm1 : BaseForm
    {
        public CheckBox Ck_SnapSave, CK_ShowRusIsShow;
        public Button btAdSetOK, btCancel;

        public ShowRusForm1()
        {
            Ck_SnapSave = Make<CheckBox>("Ck_SnapSave");
            CK_ShowRusIsShow = Make<CheckBox>("CK_ShowRusIsShow");
            // Both check boxes size themselves to their text, which is not set here.
            Ck_SnapSave.AutoSize = CK_ShowRusIsShow.AutoSize = true;
            btAdSetOK = Make<Button>("btAdSetOK");
            btCancel = Make<Button>("btCancel");
            Stack(this, Ck_SnapSave, CK_ShowRusIsShow, btAdSetOK, btCancel);
            ClientSize = new System.Drawing.Size(340, 200);
        }
    }
}
