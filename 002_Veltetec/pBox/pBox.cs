using System.Windows.Forms;

namespace pBox
{
    public class pBox : PictureBox
    {
    }
}
