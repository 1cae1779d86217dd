using System.Drawing;
using System.Windows.Forms;

namespace WindowsApplication1
{
    /// <summary>
    /// Draws a menu in its strip's own BackColor and ForeColor, the item under the mouse in a
    /// lighter shade (UI layout 0).
    /// </summary>
    public class MyMenuRender : ToolStripProfessionalRenderer
    {
        protected virtual Color SelectedColor(ToolStrip strip)
        {
            return ControlPaint.Light(strip.BackColor);
        }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            using (var brush = new SolidBrush(e.ToolStrip.BackColor))
                e.Graphics.FillRectangle(brush, e.AffectedBounds);
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            using (var brush = new SolidBrush(e.Item.Selected ? SelectedColor(e.ToolStrip) : e.ToolStrip.BackColor))
                e.Graphics.FillRectangle(brush, new Rectangle(Point.Empty, e.Item.Size));
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            e.TextColor = e.ToolStrip.ForeColor;
            base.OnRenderItemText(e);
        }
    }

    /// <summary>
    /// The menus of UI layout 1: the item under the mouse in the layout's green.
    /// </summary>
    public class MyMenuRenderColor1 : MyMenuRender
    {
        protected override Color SelectedColor(ToolStrip strip)
        {
            return Color.FromArgb(142, 202, 70);
        }
    }
}
