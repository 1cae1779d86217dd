/*
 * A user control that holds nineteen TipButtons in a flow panel filling the control. InitMember
 * makes every button square, gives it four blank state bitmaps, and sizes the control to fit all
 * the buttons in one row. The constructor runs InitMember while IsImageMode is still 0. Owners
 * that set IsImageMode must call InitMember again and then reassign their own images.
 */
using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>
    /// The drawing tool strip of the full-screen windows (FullToolForm.fulldrawTool2,
    /// ToolBoxForm.fulldrawTool1); MainForm wires the buttons and swaps their images.
    /// </summary>
    public class FullDrawTool : UserControl
    {
        public FlowLayoutPanel flowLayoutPanel1;
        public TipButton BtDrag, BtPencil, Btline, Btzhixian, BtShape, BtinsterFont, Btcolor, Btlinetype, Bteraser, BtYingYuangbi,
            BtTRetLine, BtefModifyReSize, BtUndo, BtRedo, BtAllell, BtMeasure, BtSave, BtVideoFullScreenExit, btmin;
        /// <summary>2 is the large (touch) layout; InitMember sizes the buttons for it.</summary>
        public int IsImageMode;

        public FullDrawTool()
        {
            flowLayoutPanel1 = Make<FlowLayoutPanel>("flowLayoutPanel1");
            flowLayoutPanel1.Dock = DockStyle.Fill;
            // Each assignment inside the array initializer both sets a public field and adds that
            // button to the panel; the array order is the left-to-right order in the flow layout.
            flowLayoutPanel1.Controls.AddRange(new Control[] {
                BtDrag = Make<TipButton>("BtDrag"), BtPencil = Make<TipButton>("BtPencil"), Btline = Make<TipButton>("Btline"),
                Btzhixian = Make<TipButton>("Btzhixian"), BtShape = Make<TipButton>("BtShape"), BtinsterFont = Make<TipButton>("BtinsterFont"),
                Btcolor = Make<TipButton>("Btcolor"), Btlinetype = Make<TipButton>("Btlinetype"), Bteraser = Make<TipButton>("Bteraser"),
                BtYingYuangbi = Make<TipButton>("BtYingYuangbi"), BtTRetLine = Make<TipButton>("BtTRetLine"),
                BtefModifyReSize = Make<TipButton>("BtefModifyReSize"), BtUndo = Make<TipButton>("BtUndo"), BtRedo = Make<TipButton>("BtRedo"),
                BtAllell = Make<TipButton>("BtAllell"), BtMeasure = Make<TipButton>("BtMeasure"), BtSave = Make<TipButton>("BtSave"),
                BtVideoFullScreenExit = Make<TipButton>("BtVideoFullScreenExit"), btmin = Make<TipButton>("btmin") });
            Controls.Add(flowLayoutPanel1);
            InitMember();
        }

        /// <summary>Gives every button its size and (blank) images for the current IsImageMode.</summary>
        public void InitMember()
        {
            // Mode 2 gives 48-pixel buttons, and any other value gives 32-pixel buttons.
            int side = IsImageMode == 2 ? 48 : 32;
            // The foreach casts every panel child to TipButton, so adding any other kind of
            // control to the panel would make this loop throw InvalidCastException.
            foreach (TipButton b in flowLayoutPanel1.Controls)
            {
                b.Size = new Size(side, side);
                // Each call replaces all four state images with fresh blank bitmaps, so real
                // images must be assigned after InitMember, not before.
                b.ImageDefault = new Bitmap(side, side);
                b.ImageOver = new Bitmap(side, side);
                b.ImageSelect = new Bitmap(side, side);
                b.ImageDisable = new Bitmap(side, side);
            }
            // The extra 6 pixels per button matches the default 3-pixel margin on each side. With
            // 19 buttons this gives 722×38 at 32 pixels, or 1026×54 at 48 pixels.
            Size = new Size((side + 6) * flowLayoutPanel1.Controls.Count, side + 6);
        }
    }
}
