/*
 * Shows one picture that fills the form, scaled to fit; the image itself is set elsewhere.
 */
using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>Shows a QR code image; QDCodeformInit (MainForm) sets it.</summary>
    public class QDCodeForm : Form
    {
        public PictureBox QDCodeImage;

        public QDCodeForm()
        {
            QDCodeImage = Make<PictureBox>("QDCodeImage");
            QDCodeImage.Dock = DockStyle.Fill;
            // Zoom keeps the image's aspect ratio and leaves bars where the shapes differ.
            QDCodeImage.SizeMode = PictureBoxSizeMode.Zoom;
            Controls.Add(QDCodeImage);
            ClientSize = new System.Drawing.Size(300, 300);
        }
    }
}
