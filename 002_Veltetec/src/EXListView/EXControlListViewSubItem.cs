using System.Windows.Forms;

namespace test
{
    /// <summary>
    /// Subitem whose cell shows MyControl (see EXListView.AddControlToSubItem).
    /// </summary>
    public class EXControlListViewSubItem : ListViewItem.ListViewSubItem
    {
        public Control MyControl { get; set; }
    }
}
