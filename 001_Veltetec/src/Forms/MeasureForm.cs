/*
 * Lays out the measuring-tools pop-up as a borderless grid of sixteen 48-px image buttons in a
 * flow panel that fills the form. The first button calibrates; the rest choose a measuring shape,
 * and the last is the results display. Only the layout is set here; the buttons get their texts,
 * images and handlers elsewhere.
 */
using System.Windows.Forms;
using Veltetec.oComponent;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>The full-screen measuring tools pop-up; MainForm.MicroscopeMeasureForm.cs gives its buttons texts, images and handlers.</summary>
    public class MeasureForm : Form
    {
        public FlowLayoutPanel flowLayoutPanel1;
        public TipButton btCalibration, btetCalcLine, btetCalcParallelDist, btetCalcParallelDist2, btetCalcFold, btetCalc3PtVertical,
            btetCalcRectangle, btetCalcPolygon, btetCalcRound, btetCalc3PtRound, btetCalcEllipse, btetCalcAngle, btetCalc4PtAngle,
            btetCalc4PtAngle2, btetCalcPie, btDisplayresul;

        public MeasureForm()
        {
            flowLayoutPanel1 = Make<FlowLayoutPanel>("flowLayoutPanel1");
            // Filling the form lets the panel wrap the buttons at the form's width.
            flowLayoutPanel1.Dock = DockStyle.Fill;
            flowLayoutPanel1.Controls.AddRange(new Control[] {
                btCalibration = Make<TipButton>("btCalibration"), btetCalcLine = Make<TipButton>("btetCalcLine"),
                btetCalcParallelDist = Make<TipButton>("btetCalcParallelDist"), btetCalcParallelDist2 = Make<TipButton>("btetCalcParallelDist2"),
                btetCalcFold = Make<TipButton>("btetCalcFold"), btetCalc3PtVertical = Make<TipButton>("btetCalc3PtVertical"),
                btetCalcRectangle = Make<TipButton>("btetCalcRectangle"), btetCalcPolygon = Make<TipButton>("btetCalcPolygon"),
                btetCalcRound = Make<TipButton>("btetCalcRound"), btetCalc3PtRound = Make<TipButton>("btetCalc3PtRound"),
                btetCalcEllipse = Make<TipButton>("btetCalcEllipse"), btetCalcAngle = Make<TipButton>("btetCalcAngle"),
                btetCalc4PtAngle = Make<TipButton>("btetCalc4PtAngle"), btetCalc4PtAngle2 = Make<TipButton>("btetCalc4PtAngle2"),
                btetCalcPie = Make<TipButton>("btetCalcPie"), btDisplayresul = Make<TipButton>("btDisplayresul") });
            // Overrides any size Make gave them. With the default 3-px margin on every side, each
            // button takes 54 px, so four fit in a row.
            foreach (Control c in flowLayoutPanel1.Controls) c.Size = new System.Drawing.Size(48, 48);
            Controls.Add(flowLayoutPanel1);
            // 216 is four 54-px cells each way, which gives a 4 by 4 grid for the sixteen buttons.
            ClientSize = new System.Drawing.Size(216, 216);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
        }
    }
}
