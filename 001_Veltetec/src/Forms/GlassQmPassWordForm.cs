using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>The password prompt before the camera Wi-Fi and firmware settings; the check is MainForm's (MainForm.CameraGroupingAndEmojiPicker.cs).</summary>
    public class GlassQmPassWordForm : Form
    {
        public TextBox txtPassWord;
        public Button btOK, btCancel;

        public GlassQmPassWordForm()
        {
            txtPassWord = Make<TextBox>("txtPassWord");
            txtPassWord.UseSystemPasswordChar = true;
            txtPassWord.Width = 200;
            btOK = Make<Button>("btOK");
            btCancel = Make<Button>("btCancel");
            Stack(this, txtPassWord, btOK, btCancel);
            ClientSize = new System.Drawing.Size(220, 110);
        }
    }
}
