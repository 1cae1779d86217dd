/*
 * Builds a borderless, top-most window holding the drawing tool strip, four tool buttons, a hidden
 * check box and a panel docked at the bottom that hosts the AxKoDraw canvas filling it.
 * LineMenu.Build creates two context menus, one for line width and one for line type, and hands
 * back their items through out parameters. Nothing here positions the buttons or sizes the window.
 */
using System.Windows.Forms;
using AxKoDrawLib;
using Veltetec.oComponent;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>
    /// The desktop drawing tool box: the tool strip, print screen, record, mouse pass-through and
    /// exit, and the canvas (FullScreenDraw1 in fullScpanel) drawn over the desktop
    /// (MainForm.DesktopRecordAndScreenshot.cs, MainForm_Tools.cs, MainFormHandleEvents.cs).
    /// </summary>
    public class ToolBoxForm : Form
    {
        public FullDrawTool fulldrawTool1;
        public TipButton btPrintScreen, btRecordScreen, btPenetrate, btExit;
        public CheckBox ckPenetrate;
        public Panel fullScpanel;
        public AxKoDraw FullScreenDraw1;
        public ContextMenuStrip mnlinewidth, mnlinetype;
        public ToolStripMenuItem linewidth1, linewidth2, linewidth3, linewidth4, linewidth5, linewidth6, linewidth7,
            linetype1, linetype2, linetype3, linetype4, linetype5;

        public ToolBoxForm()
        {
            fulldrawTool1 = Make<FullDrawTool>("fulldrawTool1");
            btPrintScreen = Make<TipButton>("btPrintScreen");
            btRecordScreen = Make<TipButton>("btRecordScreen");
            btPenetrate = Make<TipButton>("btPenetrate");
            btExit = Make<TipButton>("btExit");
            ckPenetrate = Make<CheckBox>("ckPenetrate");
            ckPenetrate.Visible = false;
            FullScreenDraw1 = Make<AxKoDraw>("FullScreenDraw1");
            FullScreenDraw1.Dock = DockStyle.Fill;
            fullScpanel = Make<Panel>("fullScpanel");
            fullScpanel.Dock = DockStyle.Bottom;
            // The canvas is added to fullScpanel, not the form, so its Fill docking sizes it to
            // the panel, and the panel's bottom docking decides where it sits.
            fullScpanel.Controls.Add(FullScreenDraw1);
            Controls.AddRange(new Control[] { fulldrawTool1, btPrintScreen, btRecordScreen, btPenetrate, btExit, ckPenetrate, fullScpanel });
            // Build returns the menu and sets the seven width items through the out arguments in
            // the order given.
            mnlinewidth = LineMenu.Build("mnlinewidth", out linewidth1, out linewidth2, out linewidth3, out linewidth4, out linewidth5,
                out linewidth6, out linewidth7);
            mnlinetype = LineMenu.Build("mnlinetype", out linetype1, out linetype2, out linetype3, out linetype4, out linetype5);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            // TopMost keeps the tool box above the other windows it draws over.
            TopMost = true;
        }
    }
}
