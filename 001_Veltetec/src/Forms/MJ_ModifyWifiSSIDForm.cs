/*
 * Lays out the SSID prompt: a message label, a 240-px text box and two buttons, stacked top to
 * bottom. Their texts and handlers are set elsewhere.
 */
using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>Asks for a new camera Wi-Fi SSID; MainForm.CameraFirmwareUpdate.cs wires it.</summary>
    public class MJ_ModifyWifiSSIDForm : Form
    {
        public Label lbMsg;
        public TextBox txtInputWifiSSID;
        public Button btOk, btClose;

        public MJ_ModifyWifiSSIDForm()
        {
            lbMsg = Make<Label>("lbMsg");
            // The label sizes itself to the message it is given.
            lbMsg.AutoSize = true;
            txtInputWifiSSID = Make<TextBox>("txtInputWifiSSID");
            txtInputWifiSSID.Width = 240;
            btOk = Make<Button>("btOk");
            btClose = Make<Button>("btClose");
            // Placed at x 8 from y 8 down, 4 px apart, in the order listed.
            Stack(this, lbMsg, txtInputWifiSSID, btOk, btClose);
            ClientSize = new System.Drawing.Size(260, 140);
        }
    }
}
