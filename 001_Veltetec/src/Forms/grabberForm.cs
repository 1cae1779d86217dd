/*
 * Builds the preview window: a picture box nested inside another, plus a thin strip along the
 * bottom; the inner box fills the outer one.
 */
using System.Windows.Forms;
using Veltetec.oComponent.FormEx;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>The scan (grabber) preview window: the camera previews into pb_Main inside pb_ (MainForm.EdofStackingTools.cs, 58.cs).</summary>
    public class grabberForm : BaseForm
    {
        public Panel panel1;
        public PictureBox pb_, pb_Main;

        public grabberForm()
        {
            panel1 = Make<Panel>("panel1");
            panel1.Dock = DockStyle.Bottom;
            // Docked to the bottom, the strip is 4 pixels tall across the window's full width.
            panel1.Height = 4;
            pb_ = Make<PictureBox>("pb_");
            pb_Main = Make<PictureBox>("pb_Main");
            pb_Main.Dock = DockStyle.Fill;
            pb_.Controls.Add(pb_Main);
            Controls.Add(pb_);
            Controls.Add(panel1);
            ClientSize = new System.Drawing.Size(800, 800);
        }
    }
}
