/*
 * Creates the login inputs (device name, IP, port, user name and password), a protocol choice,
 * three buttons and a device tree, and hands them to Stack. Every input starts empty. Reading the
 * values and handling the clicks is left to other code through the public fields.
 */
using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>The IP-camera SDK login and device list window.</summary>
    public class HHSDKForm : Form
    {
        public TextBox txtDeviceName, txtIP, txtPort, txtUserName, txtPassword;
        public ComboBox cbPreviewProtocol;
        public Button btLoginIn, btEnum, button1;
        public TreeView treeDevices;

        public HHSDKForm()
        {
            txtDeviceName = Make<TextBox>("txtDeviceName");
            txtIP = Make<TextBox>("txtIP");
            txtPort = Make<TextBox>("txtPort");
            txtUserName = Make<TextBox>("txtUserName");
            txtPassword = Make<TextBox>("txtPassword");
            // The password box masks its text with the system password character.
            txtPassword.UseSystemPasswordChar = true;
            cbPreviewProtocol = Make<ComboBox>("cbPreviewProtocol");
            cbPreviewProtocol.DropDownStyle = ComboBoxStyle.DropDownList;
            // "TCP" and "UDP" are the only choices, and SelectedItem stays null until code or the
            // user picks one.
            cbPreviewProtocol.Items.AddRange(new object[] { "TCP", "UDP" });
            btLoginIn = Make<Button>("btLoginIn");
            btEnum = Make<Button>("btEnum");
            button1 = Make<Button>("button1");
            treeDevices = Make<TreeView>("treeDevices");
            // The tree is the only control given an explicit height here, 200 pixels.
            treeDevices.Height = 200;
            Stack(this, txtDeviceName, txtIP, txtPort, txtUserName, txtPassword, cbPreviewProtocol, btLoginIn, btEnum, button1, treeDevices);
            ClientSize = new System.Drawing.Size(260, 560);
        }
    }
}
