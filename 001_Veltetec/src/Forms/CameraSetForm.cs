/*
 * Builds the Wi-Fi camera network dialog: a title label, then label and text box pairs for camera
 * name, router SSID, router password, PhoneToSSID, its password and gateway, followed by OK and
 * Cancel on a 300x480 client area. No label text, box value or handler is set here, so everything
 * shown and done comes from the owner through the public fields.
 */
using System.Windows.Forms;
using Veltetec.oComponent.FormEx;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>The Wi-Fi camera network settings; CameraSetformInit (MainForm.WifiCameraSetForm.cs) fills and wires it.</summary>
    public class CameraSetForm : BaseForm
    {
        public Label lbtiltleName, lbCameraName, lbRouterSSID, lbRouterPassWord, lbPhoneToSSID, lbPhoneToSSIDPassWord, lbsGateWay;
        public TextBox txtCameraName, txtRouterSSID, txtRouterPassWord, txtPhoneToSSID, txtPhoneToSSIDPassWord, txtsGateWay;
        /// <summary>
        /// btOK and btCancel get no DialogResult here, so closing the dialog is left to their
        /// handlers.
        /// </summary>
        public Button btOK, btCancel;

        public CameraSetForm()
        {
            lbtiltleName = Make<Label>("lbtiltleName");
            lbCameraName = Make<Label>("lbCameraName");
            txtCameraName = Make<TextBox>("txtCameraName");
            lbRouterSSID = Make<Label>("lbRouterSSID");
            txtRouterSSID = Make<TextBox>("txtRouterSSID");
            lbRouterPassWord = Make<Label>("lbRouterPassWord");
            txtRouterPassWord = Make<TextBox>("txtRouterPassWord");
            lbPhoneToSSID = Make<Label>("lbPhoneToSSID");
            txtPhoneToSSID = Make<TextBox>("txtPhoneToSSID");
            lbPhoneToSSIDPassWord = Make<Label>("lbPhoneToSSIDPassWord");
            txtPhoneToSSIDPassWord = Make<TextBox>("txtPhoneToSSIDPassWord");
            lbsGateWay = Make<Label>("lbsGateWay");
            txtsGateWay = Make<TextBox>("txtsGateWay");
            btOK = Make<Button>("btOK");
            btCancel = Make<Button>("btCancel");
            // Each label is passed just before the text box it names.
            Stack(this, lbtiltleName, lbCameraName, txtCameraName, lbRouterSSID, txtRouterSSID, lbRouterPassWord, txtRouterPassWord,
                lbPhoneToSSID, txtPhoneToSSID, lbPhoneToSSIDPassWord, txtPhoneToSSIDPassWord, lbsGateWay, txtsGateWay, btOK, btCancel);
            ClientSize = new System.Drawing.Size(300, 480);
        }
    }
}
