using System.Drawing;
using System.Windows.Forms;

namespace pBox
{
    /// <summary>
    /// Frame holding a picture (pictureBox1) that its owner moves and zooms inside it by
    /// zoomStep pixels per step.
    /// </summary>
    public class pBox : UserControl
    {
        public PictureBox pictureBox1;

        /// <summary>
        /// The picture shown, null for none.
        /// </summary>
        public Image image;

        public int zoomStep = 20;

        public pBox()
        {
            pictureBox1 = new PictureBox();
            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            Controls.Add(pictureBox1);
            InitialPicture();
        }

        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                pictureBox1.Image = value;
            }
        }

        /// <summary>
        /// Puts the picture back over the whole frame.
        /// </summary>
        public void InitialPicture()
        {
            pictureBox1.Location = new Point(0, 0);
            pictureBox1.Size = ClientSize;
        }
    }
}
