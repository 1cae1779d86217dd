/*
 * Places two 32x32 tab buttons side by side in a fill-docked flow panel. Each click handler marks
 * its own button selected and clears the other, so after any click exactly one is selected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec.oTool
{
    /// <summary>
    /// Two tab buttons over the picture list; the one clicked is shown selected.
    /// </summary>
    public class TabMacpic : UserControl
    {
        public TipButton Bttable1 = PanelLayout.Button("Bttable1");
        public TipButton Bttable2 = PanelLayout.Button("Bttable2");

        public TabMacpic()
        {
            Size = new Size(80, 36);
            Bttable1.Click += Bttable1_Click;
            Bttable2.Click += Bttable2_Click;
            PanelLayout.Fill(this, Bttable1, Bttable2);
        }

        /// <summary>
        /// Unlike the second handler this one is public, so code can select the first tab directly.
        /// </summary>
        public void Bttable1_Click(object sender, EventArgs e)
        {
            Bttable1.Selected = true;
            Bttable2.Selected = false;
        }

        private void Bttable2_Click(object sender, EventArgs e)
        {
            Bttable2.Selected = true;
            Bttable1.Selected = false;
        }
    }
}
