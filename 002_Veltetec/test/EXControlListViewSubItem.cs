using System.Windows.Forms;

namespace test
{
    public class EXControlListViewSubItem : ListViewItem.ListViewSubItem
    {
    }
}
