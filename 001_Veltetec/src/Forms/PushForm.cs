/*
 * Lays out the push dialog: a server-address box, camera and screen check boxes, and push and stop
 * buttons, stacked top to bottom. The actual push is wired elsewhere.
 */
using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>Pushes the camera or the screen to a streaming server.</summary>
    public class PushForm : Form
    {
        public TextBox txtPushServerAdd;
        public CheckBox ckPushCamera, ckPushScreen;
        public Button btPush, btStopPush;

        public PushForm()
        {
            txtPushServerAdd = Make<TextBox>("txtPushServerAdd");
            txtPushServerAdd.Width = 260;
            ckPushCamera = Make<CheckBox>("ckPushCamera");
            ckPushScreen = Make<CheckBox>("ckPushScreen");
            btPush = Make<Button>("btPush");
            btStopPush = Make<Button>("btStopPush");
            // Each control sits at x 8, from y 8 down, 4 px apart.
            Stack(this, txtPushServerAdd, ckPushCamera, ckPushScreen, btPush, btStopPush);
            ClientSize = new System.Drawing.Size(280, 180);
        }
    }
}
