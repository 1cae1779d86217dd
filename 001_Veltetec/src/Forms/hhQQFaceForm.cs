using System.Windows.Forms;
using Veltetec.oComponent;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>
    /// The emoji and sticker picker: MainForm.CameraGroupingAndEmojiPicker.cs fills panel1 with emoji labels and gives the
    /// ten picture boxes of panel2 their stickers; bt1/bt2 switch between the two panels.
    /// </summary>
    public class hhQQFaceForm : Form
    {
        public Panel panel1, panel2;
        public PictureBox pictureBox1;
        public TipButton bt1, bt2, btClose;

        public hhQQFaceForm()
        {
            panel1 = Make<Panel>("panel1");
            panel2 = Make<Panel>("panel2");
            panel2.Visible = false;
            for (int i = 1; i <= 10; i++) panel2.Controls.Add(Make<PictureBox>("pictureBox" + (i + 1)));
            pictureBox1 = Make<PictureBox>("pictureBox1");
            pictureBox1.Visible = false;
            bt1 = Make<TipButton>("bt1");
            bt2 = Make<TipButton>("bt2");
            btClose = Make<TipButton>("btClose");
            Controls.AddRange(new Control[] { panel1, panel2, pictureBox1, bt1, bt2, btClose });
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
        }
    }
}
