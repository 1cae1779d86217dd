/*
 * A borderless bar of seven 64-pixel buttons placed side by side by hand, plus a five-item context
 * menu. The width of the bar follows from the number of buttons. The menu is not attached to any
 * control here, so the owner decides where to show it.
 */
using System.Windows.Forms;
using Veltetec.oComponent;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>
    /// The start bar of the booth, scan, micro-lesson and desktop modes, with its drop-down menu
    /// (MainForm.LessonScreenRecording.cs, 85.cs, 87.cs and 88.cs handle its buttons and items).
    /// </summary>
    public class KoPaVideoFormMenu : Form
    {
        public TipButton btBooth, btScan, btWeiKe, btBeiKe, btDesktop, btMenu, btMin;
        public ContextMenuStrip mnbtMenu;
        public ToolStripMenuItem mnFileSaveSetUp, mnRecordScreeenSet, mnbtModifyWifiName, mnHelp, mnRightExit;

        public KoPaVideoFormMenu()
        {
            btBooth = Make<TipButton>("btBooth");
            btScan = Make<TipButton>("btScan");
            btWeiKe = Make<TipButton>("btWeiKe");
            btBeiKe = Make<TipButton>("btBeiKe");
            btDesktop = Make<TipButton>("btDesktop");
            btMenu = Make<TipButton>("btMenu");
            btMin = Make<TipButton>("btMin");
            int x = 0;
            foreach (TipButton b in new[] { btBooth, btScan, btWeiKe, btBeiKe, btDesktop, btMenu, btMin })
            {
                // x advances by 64 per button, so btBooth sits at 0 and btMin at 384.
                b.SetBounds(x, 0, 64, 64);
                x += 64;
                Controls.Add(b);
            }
            // The menu items get English captions here, while the buttons get none.
            mnFileSaveSetUp = new ToolStripMenuItem { Name = "mnFileSaveSetUp", Text = "Settings" };
            mnRecordScreeenSet = new ToolStripMenuItem { Name = "mnRecordScreeenSet", Text = "Screen recording settings" };
            mnbtModifyWifiName = new ToolStripMenuItem { Name = "mnbtModifyWifiName", Text = "Wi-Fi name" };
            mnHelp = new ToolStripMenuItem { Name = "mnHelp", Text = "Help" };
            mnRightExit = new ToolStripMenuItem { Name = "mnRightExit", Text = "Exit" };
            mnbtMenu = new ContextMenuStrip { Name = "mnbtMenu" };
            mnbtMenu.Items.AddRange(new ToolStripItem[] { mnFileSaveSetUp, mnRecordScreeenSet, mnbtModifyWifiName, mnHelp, mnRightExit });
            // After the loop x is 448, so the client area is exactly 448×64 and fits all seven
            // buttons.
            ClientSize = new System.Drawing.Size(x, 64);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
        }
    }
}
