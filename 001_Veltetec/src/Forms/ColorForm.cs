/*
 * Builds a fixed-size pop-up whose controls are public fields: a label, a colour control, a second
 * label and a track bar. Other code reaches and wires them directly, and the constructor only
 * creates them and arranges them.
 */
using System.Windows.Forms;
using Veltetec.oComponent;
using Veltetec.oComponent.FormEx;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>The pen colour and transparency pop-up (MainForm.Color.cs wires it).</summary>
    public class ColorForm : BaseForm
    {
        public Label label1, lbteLineParent;
        public ColorControl colorControl1;
        public TrackEditBarEx teLineParent;

        public ColorForm()
        {
            label1 = Make<Label>("label1");
            colorControl1 = Make<ColorControl>("colorControl1");
            lbteLineParent = Make<Label>("lbteLineParent");
            teLineParent = Make<TrackEditBarEx>("teLineParent");
            // The argument order is the order in which the four controls are handed to Stack, so
            // change the sequence here to rearrange them.
            Stack(this, label1, colorControl1, lbteLineParent, teLineParent);
            ClientSize = new System.Drawing.Size(260, 240);
        }
    }
}
