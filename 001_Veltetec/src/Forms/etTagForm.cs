/*
 * Creates the tag tool panel's controls, a label, a colour picker, a font-size slider and two
 * buttons, and passes them to Stack in display order; the form wires no events itself.
 */
using System.Windows.Forms;
using Veltetec.oComponent;
using Veltetec.oComponent.FormEx;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>The tag (counting) tool panel: count, colour and font size, clear and export (MainForm.etTagSettings.cs).</summary>
    public class etTagForm : BaseForm
    {
        public Label label1, lbColor, lbFontSize;
        public ColorControl colorControl1;
        public TrackEditBarEx teFontSize;
        public Button btClearAll, btOutput;

        public etTagForm()
        {
            label1 = Make<Label>("label1");
            // AutoSize lets the label grow with whatever text is later set on it.
            label1.AutoSize = true;
            lbColor = Make<Label>("lbColor");
            colorControl1 = Make<ColorControl>("colorControl1");
            // The colour control gets an explicit 240 by 44 size, within the 260-wide client area.
            colorControl1.Size = new System.Drawing.Size(240, 44);
            lbFontSize = Make<Label>("lbFontSize");
            teFontSize = Make<TrackEditBarEx>("teFontSize");
            btClearAll = Make<Button>("btClearAll");
            btOutput = Make<Button>("btOutput");
            Stack(this, label1, lbColor, colorControl1, lbFontSize, teFontSize, btClearAll, btOutput);
            ClientSize = new System.Drawing.Size(260, 360);
        }
    }
}
