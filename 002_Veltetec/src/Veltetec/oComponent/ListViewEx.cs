using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// ListView painted through a buffer, so it doesn't flicker when it changes.
    /// </summary>
    public class ListViewEx : ListView
    {
        public ListViewEx()
        {
            DoubleBuffered = true;
        }
    }
}
