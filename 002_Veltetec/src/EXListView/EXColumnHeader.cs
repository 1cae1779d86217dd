using System.Windows.Forms;

namespace test
{
    public class EXColumnHeader : ColumnHeader
    {
        public EXColumnHeader(string text, int width)
        {
            Text = text;
            Width = width;
        }
    }
}
