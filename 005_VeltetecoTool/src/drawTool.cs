/*
 * Exposes the buttons of a 38-button tool bar as named properties, so other code can reach each
 * drawing tool's button by its number. The base ToolButtonBar is built with the count, and each
 * BtN property reads the base's Buttons at index N whenever it is used. No state is kept here
 * beyond what the base holds.
 */
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec.oTool
{
    /// <summary>The drawing tools of the document view, one button for each of the 38 tools.</summary>
    public class drawTool : ToolButtonBar
    {
        /// <summary>
        /// The properties below read indexes 0 to 37, so the count passed here must stay at least
        /// 38 for each of them to have a button.
        /// </summary>
        public drawTool() : base(38)
        {}

        /// <summary>
        /// The number in each property's name is the index it reads: Bt0 is Buttons[0], and Bt37,
        /// the last, is Buttons[37]. Each get reads the list afresh, so there is no copy to keep in
        /// step.
        /// </summary>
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
        public TipButton Bt20 { get { return Buttons[20]; } }
        public TipButton Bt21 { get { return Buttons[21]; } }
        public TipButton Bt22 { get { return Buttons[22]; } }
        public TipButton Bt23 { get { return Buttons[23]; } }
        public TipButton Bt24 { get { return Buttons[24]; } }
        public TipButton Bt25 { get { return Buttons[25]; } }
        public TipButton Bt26 { get { return Buttons[26]; } }
        public TipButton Bt27 { get { return Buttons[27]; } }
        public TipButton Bt28 { get { return Buttons[28]; } }
        public TipButton Bt29 { get { return Buttons[29]; } }
        public TipButton Bt30 { get { return Buttons[30]; } }
        public TipButton Bt31 { get { return Buttons[31]; } }
        public TipButton Bt32 { get { return Buttons[32]; } }
        public TipButton Bt33 { get { return Buttons[33]; } }
        public TipButton Bt34 { get { return Buttons[34]; } }
        public TipButton Bt35 { get { return Buttons[35]; } }
        public TipButton Bt36 { get { return Buttons[36]; } }
        public TipButton Bt37 { get { return Buttons[37]; } }
    }
}
