/*
 * Builds a single 900 by 40 strip of drawing settings: a colour picker, a line-width slider, a
 * line-type list and a second slider, each with its caption label. The controls are fields made by
 * initializers, and the constructor hands them to PanelLayout.Fill.
 */
using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec.oTool
{
    /// <summary>
    /// The settings of the drawing and measuring tools: colour, line width, line type and transparency.
    /// </summary>
    public class drawsetting : UserControl
    {
        public ColorControl ccColor = new ColorControl { Name = "ccColor" };
        public Label lbteLineWidth = new Label { Name = "lbteLineWidth", AutoSize = true };
        public TrackEditBarEx TeLineWidth = PanelLayout.Track("TeLineWidth");
        public Label lblinetype = new Label { Name = "lblinetype", AutoSize = true };
        /// <summary>
        /// 120 pixels wide, narrower than the sliders around it.
        /// </summary>
        public ComboBoxExLineX CblineType = new ComboBoxExLineX { Name = "CblineType", Width = 120 };
        public Label lbteLineParent = new Label { Name = "lbteLineParent", AutoSize = true };
        public TrackEditBarEx TeLineParent = PanelLayout.Track("TeLineParent");

        public drawsetting()
        {
            Size = new Size(900, 40);
            // The arguments are passed in the order of the strip, with each label just before the
            // control it names; changing the order changes what reaches PanelLayout.Fill.
            PanelLayout.Fill(this, ccColor, lbteLineWidth, TeLineWidth, lblinetype, CblineType, lbteLineParent, TeLineParent);
        }
    }
}
