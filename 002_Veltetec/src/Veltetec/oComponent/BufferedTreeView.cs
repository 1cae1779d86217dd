using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// TreeView painted through a buffer, so it doesn't flicker when it changes.
    /// </summary>
    public class BufferedTreeView : TreeView
    {
        public BufferedTreeView()
        {
            DoubleBuffered = true;
        }
    }
}
