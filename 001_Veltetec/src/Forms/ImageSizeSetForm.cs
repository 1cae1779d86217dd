/*
 * Builds a resize dialog. A group box holds two radio buttons for the unit, with pixels checked at
 * the start. It also has two text boxes for each direction, a keep-aspect-ratio check box that
 * starts checked, and OK and Cancel buttons. Only Cancel closes the dialog by itself; what OK does
 * is left to its handler.
 */
using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>Resizes an image by pixels or percent, optionally keeping the aspect ratio (MainForm.IdCardAboutResizeDialogs.cs).</summary>
    public class ImageSizeSetForm : Form
    {
        public GroupBox GroupBoxEx1;
        public RadioButton RbPix, RbPre;
        public Label LbH, LbV, LbB, cbKeepAspectRatio;
        public TextBox TxHH, TxVV, txH, txV;
        public CheckBox CbKeepAspectRatio;
        public Button BtOk, BtCencel;

        public ImageSizeSetForm()
        {
            GroupBoxEx1 = Make<GroupBox>("GroupBoxEx1");
            GroupBoxEx1.Height = 70;
            RbPix = Make<RadioButton>("RbPix");
            RbPre = Make<RadioButton>("RbPre");
            RbPix.Checked = true;
            // Because both radio buttons sit inside the group box, they exclude each other and no
            // other controls.
            Stack(GroupBoxEx1, RbPix, RbPre);
            // After Stack places the radio buttons, each one is shifted 8 pixels down, apparently
            // to clear the group box caption.
            foreach (Control c in GroupBoxEx1.Controls) c.Top += 8;
            LbH = Make<Label>("LbH");
            TxHH = Make<TextBox>("TxHH");
            txH = Make<TextBox>("txH");
            LbV = Make<Label>("LbV");
            TxVV = Make<TextBox>("TxVV");
            txV = Make<TextBox>("txV");
            LbB = Make<Label>("LbB");
            CbKeepAspectRatio = Make<CheckBox>("CbKeepAspectRatio");
            CbKeepAspectRatio.Checked = true;
            // This Label differs from the CheckBox CbKeepAspectRatio only by the case of its first
            // letter; C# treats the two as separate fields.
            cbKeepAspectRatio = Make<Label>("cbKeepAspectRatio");
            BtOk = Make<Button>("BtOk");
            BtCencel = Make<Button>("BtCencel");
            // With DialogResult set to Cancel, a click closes the form when it is shown modally.
            BtCencel.DialogResult = DialogResult.Cancel;
            Stack(this, GroupBoxEx1, LbH, TxHH, txH, LbV, TxVV, txV, LbB, CbKeepAspectRatio, cbKeepAspectRatio, BtOk, BtCencel);
            ClientSize = new System.Drawing.Size(240, 440);
        }
    }
}
