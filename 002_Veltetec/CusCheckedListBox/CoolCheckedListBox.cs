using System.Windows.Forms;

namespace CusCheckedListBox
{
    public class CoolCheckedListBox : CheckedListBox
    {
    }
}
