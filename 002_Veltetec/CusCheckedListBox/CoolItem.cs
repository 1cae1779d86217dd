using System.Windows.Forms;

namespace CusCheckedListBox
{
    public class CoolItem : object
    {
    }
}
