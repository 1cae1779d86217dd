using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// Drop-down list of the five line types (index 0 to 4: solid, dash, dot, dash-dot,
    /// dash-dot-dot), each drawn as a sample line.
    /// </summary>
    public class ComboBoxExLineX : ComboBox
    {
        private static readonly DashStyle[] styles = { DashStyle.Solid, DashStyle.Dash, DashStyle.Dot, DashStyle.DashDot, DashStyle.DashDotDot };

        public ComboBoxExLineX()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (DashStyle s in styles)
                Items.Add(s);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0 || e.Index >= styles.Length)
                return;
            bool selected = (e.State & DrawItemState.Selected) != 0;
            using (Pen p = new Pen(selected ? SystemColors.HighlightText : ForeColor, 2))
            {
                p.DashStyle = styles[e.Index];
                int y = e.Bounds.Y + e.Bounds.Height / 2;
                e.Graphics.DrawLine(p, e.Bounds.X + 4, y, e.Bounds.Right - 4, y);
            }
        }
    }
}
