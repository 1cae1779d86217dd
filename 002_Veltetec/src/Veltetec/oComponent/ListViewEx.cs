using System.Windows.Forms;

namespace Veltetec.oComponent
{
    public class ListViewEx : ListView
    {
    }
}
