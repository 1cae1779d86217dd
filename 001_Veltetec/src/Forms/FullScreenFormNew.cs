/*
 * Builds a borderless form that contains a panel, which in turn holds an AForge VideoSourcePlayer
 * with a black background. Neither control is docked, so the code that opens the form has to size
 * both and start playback.
 */
using System.Windows.Forms;
using AForge.Controls;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>The full-screen video window: FullScreenFormInit (MainForm.FullScreenVideoOpen.cs) sizes it and plays into FullScreenPanel.</summary>
    public class FullScreenFormNew : Form
    {
        public Panel FullScreenMainPanel;
        public VideoSourcePlayer FullScreenPanel;

        public FullScreenFormNew()
        {
            FullScreenMainPanel = Make<Panel>("FullScreenMainPanel");
            FullScreenPanel = Make<VideoSourcePlayer>("FullScreenPanel");
            FullScreenPanel.BackColor = System.Drawing.Color.Black;
            // The player sits inside the panel rather than directly on the form, so resizing the
            // form alone leaves the player's size unchanged.
            FullScreenMainPanel.Controls.Add(FullScreenPanel);
            Controls.Add(FullScreenMainPanel);
            FormBorderStyle = FormBorderStyle.None;
        }
    }
}
