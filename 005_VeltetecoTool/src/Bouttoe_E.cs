using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec.oTool
{
    /// <summary>
    /// A tile of the layout view: one button that fills it.
    /// </summary>
    public class Bouttoe_E : UserControl
    {
        public TipButton bt0 = PanelLayout.Button("bt0");

        public Bouttoe_E()
        {
            Size = new Size(80, 60);
            bt0.Dock = DockStyle.Fill;
            Controls.Add(bt0);
        }
    }
}
