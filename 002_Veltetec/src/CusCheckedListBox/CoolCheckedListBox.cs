using System.Windows.Forms;

namespace CusCheckedListBox
{
    /// <summary>
    /// Checked list of CoolItems; a click on an item checks or unchecks it.
    /// </summary>
    public class CoolCheckedListBox : CheckedListBox
    {
        public CoolCheckedListBox()
        {
            CheckOnClick = true;
        }
    }
}
