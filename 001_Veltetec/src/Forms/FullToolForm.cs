/*
 * A borderless, top-most tool window that hosts one FullDrawTool and takes the tool's size. It
 * also builds two context menus through LineMenu, which returns the menu items through out
 * parameters into public fields. The five-item overload names the items from the menu name. The
 * seven-item overload calls it and then appends two more items, so the width menu gets seven items
 * and the type menu gets five.
 */
using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>
    /// The floating drawing tool bar of full-screen video and documents, with its line width and
    /// line type menus; MainForm wires and moves it.
    /// </summary>
    public class FullToolForm : Form
    {
        public FullDrawTool fulldrawTool2;
        public ContextMenuStrip mnlinewidth, mnlinetype;
        public ToolStripMenuItem linewidth1, linewidth2, linewidth3, linewidth4, linewidth5, linewidth6, linewidth7,
            linetype1, linetype2, linetype3, linetype4, linetype5;

        public FullToolForm()
        {
            fulldrawTool2 = Make<FullDrawTool>("fulldrawTool2");
            Controls.Add(fulldrawTool2);
            // This copies the tool's size at this moment, as set by its constructor's InitMember;
            // if the tool is later resized for another IsImageMode, the form does not follow
            // automatically.
            ClientSize = fulldrawTool2.Size;
            // Passing seven out arguments selects the seven-item overload.
            mnlinewidth = LineMenu.Build("mnlinewidth", out linewidth1, out linewidth2, out linewidth3, out linewidth4, out linewidth5,
                out linewidth6, out linewidth7);
            mnlinetype = LineMenu.Build("mnlinetype", out linetype1, out linetype2, out linetype3, out linetype4, out linetype5);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
        }
    }

    /// <summary>The line width / line type menus shared by FullToolForm and ToolBoxForm.</summary>
    internal static class LineMenu
    {
        public static ContextMenuStrip Build(string name, out ToolStripMenuItem i1, out ToolStripMenuItem i2, out ToolStripMenuItem i3,
            out ToolStripMenuItem i4, out ToolStripMenuItem i5)
        {
            ContextMenuStrip menu = new ContextMenuStrip { Name = name };
            // Only the exact name "mnlinetype" gives the "linetype" prefix; any other name, such
            // as "mnlinewidth", gives items named linewidth1 to linewidth5.
            string item = name == "mnlinetype" ? "linetype" : "linewidth";
            ToolStripMenuItem[] items = new ToolStripMenuItem[5];
            // Suffixes are 1-based, so i = 0 yields a name ending in "1".
            for (int i = 0; i < 5; i++) menu.Items.Add(items[i] = new ToolStripMenuItem { Name = item + (i + 1) });
            i1 = items[0]; i2 = items[1]; i3 = items[2]; i4 = items[3]; i5 = items[4];
            return menu;
        }

        public static ContextMenuStrip Build(string name, out ToolStripMenuItem i1, out ToolStripMenuItem i2, out ToolStripMenuItem i3,
            out ToolStripMenuItem i4, out ToolStripMenuItem i5, out ToolStripMenuItem i6, out ToolStripMenuItem i7)
        {
            ContextMenuStrip menu = Build(name, out i1, out i2, out i3, out i4, out i5);
            // The sixth and seventh items are always named linewidth6 and linewidth7, whatever
            // name was passed in.
            menu.Items.Add(i6 = new ToolStripMenuItem { Name = "linewidth6" });
            menu.Items.Add(i7 = new ToolStripMenuItem { Name = "linewidth7" });
            return menu;
        }
    }
}
