/*
 * Lays out the network-camera picker, a BaseForm: a camera list, a hidden label, a refresh image
 * button and three plain buttons, stacked below the title bar.
 */
using System.Windows.Forms;
using Veltetec.oComponent;
using Veltetec.oComponent.FormEx;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>Chooses a network camera from the list (MainForm.MainCameraAndScreenPicker.cs and MainForm.StudentInteractionDialog.cs fill and draw it).</summary>
    public class SelectIPCamForm : BaseForm
    {
        public ListBox listBox1;
        public Label label1;
        public TipButton btRef;
        public Button btConnect, btCancel, buttonEx1;

        public SelectIPCamForm()
        {
            listBox1 = Make<ListBox>("listBox1");
            listBox1.Size = new System.Drawing.Size(300, 240);
            label1 = Make<Label>("label1");
            // Stack still counts the hidden label's height, so its gap stays between the list and
            // the refresh button.
            label1.Visible = false;
            btRef = Make<TipButton>("btRef");
            btConnect = Make<Button>("btConnect");
            btCancel = Make<Button>("btCancel");
            buttonEx1 = Make<Button>("buttonEx1");
            // Starts at TitleBarHeight + 8, each control 4 px below the previous one.
            Stack(this, listBox1, label1, btRef, btConnect, btCancel, buttonEx1);
            ClientSize = new System.Drawing.Size(320, 460);
        }
    }
}
