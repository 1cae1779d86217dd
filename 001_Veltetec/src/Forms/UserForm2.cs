/*
 * Creates a user editor: a message label, six labelled text boxes for name, ID, school,
 * department, class and country, then OK and cancel buttons. In the Stack call each label comes
 * right before its text box, so the argument order pairs them. Nothing here sets text, checks
 * input or wires handlers.
 */
using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>Creates or edits a user; User2formInit (MainForm.StudentProfileLogin.cs) fills and wires it.</summary>
    public class UserForm2 : Form
    {
        public Label lbMsg, lbUserName, lbUserID, lbSchool, lbDepartment, lbClass, lbCountry;
        public TextBox txtUserName, txtUserID, txtSchool, txtDepartment, txtClass, txtCountry;
        public Button btOK, btCancal;

        public UserForm2()
        {
            lbMsg = Make<Label>("lbMsg");
            lbMsg.AutoSize = true;
            lbUserName = Make<Label>("lbUserName");
            txtUserName = Make<TextBox>("txtUserName");
            lbUserID = Make<Label>("lbUserID");
            txtUserID = Make<TextBox>("txtUserID");
            lbSchool = Make<Label>("lbSchool");
            txtSchool = Make<TextBox>("txtSchool");
            lbDepartment = Make<Label>("lbDepartment");
            txtDepartment = Make<TextBox>("txtDepartment");
            lbClass = Make<Label>("lbClass");
            txtClass = Make<TextBox>("txtClass");
            lbCountry = Make<Label>("lbCountry");
            txtCountry = Make<TextBox>("txtCountry");
            btOK = Make<Button>("btOK");
            btCancal = Make<Button>("btCancal");
            // Keep each label directly before its box when adding a field; the 480-pixel height
            // was chosen for these fifteen controls, so more fields may need a larger ClientSize.
            Stack(this, lbMsg, lbUserName, txtUserName, lbUserID, txtUserID, lbSchool, txtSchool, lbDepartment, txtDepartment,
                lbClass, txtClass, lbCountry, txtCountry, btOK, btCancal);
            ClientSize = new System.Drawing.Size(260, 480);
        }
    }
}
