using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec.oTool
{
    /// <summary>
    /// The drawing toolbar of the full-screen and tool box forms: pencil, lines, shapes, text,
    /// colour, line type, eraser, move, resize, measure, undo/redo, clear, save and exit.
    /// </summary>
    public class fulldrawTool : UserControl
    {
        public FlowLayoutPanel flowLayoutPanel1 = new FlowLayoutPanel { Name = "flowLayoutPanel1", Dock = DockStyle.Fill };
        public TipButton btmin = PanelLayout.Button("btmin");
        public TipButton BtPencil = PanelLayout.Button("BtPencil");
        public TipButton Btline = PanelLayout.Button("Btline");
        public TipButton Btzhixian = PanelLayout.Button("Btzhixian");
        public TipButton BtTRetLine = PanelLayout.Button("BtTRetLine");
        public TipButton BtShape = PanelLayout.Button("BtShape");
        public TipButton BtinsterFont = PanelLayout.Button("BtinsterFont");
        public TipButton Btcolor = PanelLayout.Button("Btcolor");
        public TipButton Btlinetype = PanelLayout.Button("Btlinetype");
        public TipButton Bteraser = PanelLayout.Button("Bteraser");
        public TipButton BtYingYuangbi = PanelLayout.Button("BtYingYuangbi");
        public TipButton BtDrag = PanelLayout.Button("BtDrag");
        public TipButton BtefModifyReSize = PanelLayout.Button("BtefModifyReSize");
        public TipButton BtMeasure = PanelLayout.Button("BtMeasure");
        public TipButton BtUndo = PanelLayout.Button("BtUndo");
        public TipButton BtRedo = PanelLayout.Button("BtRedo");
        public TipButton BtAllell = PanelLayout.Button("BtAllell");
        public TipButton BtSave = PanelLayout.Button("BtSave");
        public TipButton BtVideoFullScreenExit = PanelLayout.Button("BtVideoFullScreenExit");

        /// <summary>MainForm's image mode: 2 is the enlarged touch layout.</summary>
        public int IsImageMode;

        public fulldrawTool()
        {
            flowLayoutPanel1.Controls.AddRange(new Control[] { btmin, BtPencil, Btline, Btzhixian, BtTRetLine, BtShape,
                BtinsterFont, Btcolor, Btlinetype, Bteraser, BtYingYuangbi, BtDrag, BtefModifyReSize, BtMeasure,
                BtUndo, BtRedo, BtAllell, BtSave, BtVideoFullScreenExit });
            Controls.Add(flowLayoutPanel1);
            Size = new Size(660, 34);
            InitMember();
        }

        /// <summary>
        /// Loads each button's images (oTool.Resources.fulldrawTool.&lt;button&gt;.png); in the
        /// enlarged mode 2 they are drawn 1.5 times as large. MainForm sizes the buttons to them.
        /// </summary>
        public void InitMember()
        {
            foreach (Control control in flowLayoutPanel1.Controls)
            {
                TipButton button = (TipButton)control;
                Image image = Rs.GetEmbeddedResourceImage("oTool.Resources.fulldrawTool." + button.Name + ".png");
                if (IsImageMode == 2)
                    image = new Bitmap(image, image.Width * 3 / 2, image.Height * 3 / 2);
                button.ImageDefault = button.ImageOver = button.ImageSelect = button.ImageDisable = image;
                button.Size = image.Size;
            }
        }
    }
}
