/*
 * Lays out the Wi-Fi name and password prompt: two labelled text boxes and OK and Cancel buttons,
 * stacked top to bottom. Texts, validation and handlers are set elsewhere.
 */
using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>Asks for a Wi-Fi name and password; MainForm.Funcation.cs wires it.</summary>
    public class ModifyWifiNameForm : Form
    {
        public Label lbWifiName, lbWifipassword;
        public TextBox txtWifiName, txtWifiPassword;
        public Button btOK, btCancel;

        public ModifyWifiNameForm()
        {
            lbWifiName = Make<Label>("lbWifiName");
            txtWifiName = Make<TextBox>("txtWifiName");
            lbWifipassword = Make<Label>("lbWifipassword");
            txtWifiPassword = Make<TextBox>("txtWifiPassword");
            btOK = Make<Button>("btOK");
            btCancel = Make<Button>("btCancel");
            // The order here is the order from top to bottom, starting at y 8 with 4 px between
            // controls.
            Stack(this, lbWifiName, txtWifiName, lbWifipassword, txtWifiPassword, btOK, btCancel);
            ClientSize = new System.Drawing.Size(260, 200);
        }
    }
}
