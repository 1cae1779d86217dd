/*
 * Lays out the borderless window a pushed stream plays in: a black inner panel inside an outer
 * panel, two image buttons and a hidden label. Their sizes, positions and handlers are set
 * elsewhere.
 */
using System.Windows.Forms;
using Veltetec.oComponent;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>The full-screen window a pushed stream plays in (MainForm.WifiCameraSetForm.cs sizes it, MainForm.WndProc.cs shows it).</summary>
    public class PushForm1 : Form
    {
        public Panel FullScreenMainPanel, FullScreenPanel;
        public Label lbBlackSuZheng;
        public TipButton btRecordScreen, btPrintScreen;

        public PushForm1()
        {
            FullScreenMainPanel = Make<Panel>("FullScreenMainPanel");
            FullScreenPanel = Make<Panel>("FullScreenPanel");
            // The black background shows wherever no video is drawn.
            FullScreenPanel.BackColor = System.Drawing.Color.Black;
            FullScreenMainPanel.Controls.Add(FullScreenPanel);
            lbBlackSuZheng = Make<Label>("lbBlackSuZheng");
            lbBlackSuZheng.AutoSize = true;
            lbBlackSuZheng.Visible = false;
            btRecordScreen = Make<TipButton>("btRecordScreen");
            btPrintScreen = Make<TipButton>("btPrintScreen");
            // Controls added earlier are in front in the z-order, so the buttons and label stay
            // above the video panel.
            Controls.AddRange(new Control[] { btRecordScreen, btPrintScreen, lbBlackSuZheng, FullScreenMainPanel });
            FormBorderStyle = FormBorderStyle.None;
        }
    }
}
