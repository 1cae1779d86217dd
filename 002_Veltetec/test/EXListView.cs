using System.Windows.Forms;

namespace test
{
    public class EXListView : ListView
    {
    }
}
