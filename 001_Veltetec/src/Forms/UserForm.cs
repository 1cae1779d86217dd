/*
 * Builds a login window with a message label, a 240-wide pick-only user list, and login and
 * new-user buttons.
 */
using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>The user login dialog; UserLoginFormInit (MainForm.StudentProfileLogin.cs) fills and wires it.</summary>
    public class UserForm : Form
    {
        public Label lbloginMsg;
        public ComboBox CbUserList;
        public Button btLogin, btNewUser;

        public UserForm()
        {
            lbloginMsg = Make<Label>("lbloginMsg");
            lbloginMsg.AutoSize = true;
            CbUserList = Make<ComboBox>("CbUserList");
            // DropDownList lets a user only be chosen from the filled list, never typed in.
            CbUserList.DropDownStyle = ComboBoxStyle.DropDownList;
            CbUserList.Width = 240;
            btLogin = Make<Button>("btLogin");
            btNewUser = Make<Button>("btNewUser");
            Stack(this, lbloginMsg, CbUserList, btLogin, btNewUser);
            ClientSize = new System.Drawing.Size(260, 140);
        }
    }
}
