using System.Windows.Forms;

namespace test
{
    public class EXListViewItem : ListViewItem
    {
        public EXListViewItem(string text) : base(text)
        {
        }
    }
}
