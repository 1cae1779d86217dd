using System.Windows.Forms;

namespace test
{
    public class EXListViewItem : ListViewItem
    {
    }
}
