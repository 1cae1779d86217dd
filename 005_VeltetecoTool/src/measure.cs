/*
 * Builds a 26-button bar through the base ToolButtonBar, adds a calibration list to its right and
 * widens the bar to hold it. Named properties read the base's Buttons by index, but only for 0 to
 * 19 and 22; the other indexes have no property here.
 */
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec.oTool
{
    /// <summary>
    /// The measuring tools of the document view (one button for each of the 26 indexes its handler takes: 20 font,
    /// 21 annotation, 22 tag, 23 ruler, 24 tape, 25 scale bar) and the list of calibrations to measure with.
    /// </summary>
    public class measure : ToolButtonBar
    {
        /// <summary>
        /// A pick-only list, so a calibration can only be chosen from the items put into it.
        /// </summary>
        public ComboBox cbSelsetDiaoDin = new ComboBox { Name = "cbSelsetDiaoDin", DropDownStyle = ComboBoxStyle.DropDownList, Width = 120 };

        public measure() : base(26)
        {
            // The list is placed at the bar's current width, which is where the buttons laid out
            // by the base constructor end. For a bar 780 wide it starts at x = 780, 4 pixels from
            // the top.
            cbSelsetDiaoDin.Location = new System.Drawing.Point(Width, 4);
            Controls.Add(cbSelsetDiaoDin);
            // This runs after the Location is set, so the list sits just past the old edge. The
            // bar then grows by 120 to take it in, from 780 to 900 in the example.
            Width += cbSelsetDiaoDin.Width;
        }

        public TipButton Bt0 { get { return Buttons[0]; } }
        public TipButton Bt1 { get { return Buttons[1]; } }
        public TipButton Bt2 { get { return Buttons[2]; } }
        public TipButton Bt3 { get { return Buttons[3]; } }
        public TipButton Bt4 { get { return Buttons[4]; } }
        public TipButton Bt5 { get { return Buttons[5]; } }
        public TipButton Bt6 { get { return Buttons[6]; } }
        public TipButton Bt7 { get { return Buttons[7]; } }
        public TipButton Bt8 { get { return Buttons[8]; } }
        public TipButton Bt9 { get { return Buttons[9]; } }
        public TipButton Bt10 { get { return Buttons[10]; } }
        public TipButton Bt11 { get { return Buttons[11]; } }
        public TipButton Bt12 { get { return Buttons[12]; } }
        public TipButton Bt13 { get { return Buttons[13]; } }
        public TipButton Bt14 { get { return Buttons[14]; } }
        public TipButton Bt15 { get { return Buttons[15]; } }
        public TipButton Bt16 { get { return Buttons[16]; } }
        public TipButton Bt17 { get { return Buttons[17]; } }
        public TipButton Bt18 { get { return Buttons[18]; } }
        public TipButton Bt19 { get { return Buttons[19]; } }
        /// <summary>
        /// Index 22 is the only one above 19 with a property; 20, 21 and 23 to 25 are reached only
        /// through Buttons.
        /// </summary>
        public TipButton Bt22 { get { return Buttons[22]; } }
    }
}
