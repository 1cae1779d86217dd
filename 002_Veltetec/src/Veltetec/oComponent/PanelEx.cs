using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// Panel painted through a buffer, so it doesn't flicker when it changes.
    /// </summary>
    public class PanelEx : Panel
    {
        public PanelEx()
        {
            DoubleBuffered = true;
        }
    }
}
