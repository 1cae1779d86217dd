/*
 * A borderless 120 by 40 window, kept off the taskbar, that holds a single auto-sized label,
 * label1, whose text the caller sets.
 */
using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>The small progress pop-up that shows a percentage in label1.</summary>
    public class Form1ssss : Form
    {
        public Label label1;

        public Form1ssss()
        {
            label1 = Make<Label>("label1");
            // AutoSize lets the label widen for longer text such as "100%" instead of clipping it.
            label1.AutoSize = true;
            Stack(this, label1);
            ClientSize = new System.Drawing.Size(120, 40);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
        }
    }
}
