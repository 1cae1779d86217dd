/*
 * Builds the multi-channel merge window. It is a title-bar BaseForm holding a toolbar strip, a
 * split container and a scrolling control panel, stacked in that order. The split container holds
 * the image list on the left and two 400-px channel views side by side on the right. The control
 * panel holds the channel list and settings as one column, plus two columns of radio buttons,
 * position boxes and nudge and dialog buttons. Every control is a public field named as the
 * designer would name it, so other code can fill and wire it.
 */
using System.Windows.Forms;
using Veltetec.oComponent;
using Veltetec.oComponent.FormEx;
using test;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>
    /// The multi-channel (fluorescence) merge window: image list (lvDoc) and the two channel views
    /// in spEx3, channel list and controls in panel1; MainForm.MultiChannelDialogInit.cs to 70.cs fill and wire it.
    /// </summary>
    public class MultiChannelForm : BaseForm
    {
        /// <summary>
        /// Holds the image list in Panel1 and both channel views in Panel2.
        /// </summary>
        public SplitContainerEx spEx3;
        public ListView lvDoc;
        public ContextMenuStrip mnListViewRight, mnOpenPreviewMode;
        public ToolStripMenuItem mnRightDel, PreviewMode1, PreviewMode2, PreviewMode3;
        /// <summary>
        /// pc1WindwosForm and pc2WindwosForm each hold one channel's PictureBox and pBox, layered
        /// over each other.
        /// </summary>
        public Panel pc1WindwosForm, pc2WindwosForm, panel1;
        public PictureBox pic1, pic2;
        public pBox.pBox pBox1, pBox2;
        public EXListView exListView1;
        public Label label1, label2, label3, lbquAN;
        public ComboBoxEx cbquAN;
        public CheckBox ckCore;
        public RadioButton rd1, rd2, rd3, rd4;
        public MyNumericUpDown nutxt_X, nutxt_Y;
        public TipButton btOpenImage, btCameraSnapshot, btImageFormSet, btUndo, btRedo, btZoomIn, btZoomOut, btZoomAutoSize, btUp, btdown,
            btleft, btright;
        public Button btApply, btOK, btCancel, button1;

        public MultiChannelForm()
        {
            lvDoc = Make<ListView>("lvDoc");
            lvDoc.Dock = DockStyle.Fill;
            mnRightDel = new ToolStripMenuItem { Name = "mnRightDel" };
            // Each context menu is built with named items.
            mnListViewRight = new ContextMenuStrip { Name = "mnListViewRight" };
            mnListViewRight.Items.Add(mnRightDel);
            PreviewMode1 = new ToolStripMenuItem { Name = "PreviewMode1" };
            PreviewMode2 = new ToolStripMenuItem { Name = "PreviewMode2" };
            PreviewMode3 = new ToolStripMenuItem { Name = "PreviewMode3" };
            mnOpenPreviewMode = new ContextMenuStrip { Name = "mnOpenPreviewMode" };
            mnOpenPreviewMode.Items.AddRange(new ToolStripItem[] { PreviewMode1, PreviewMode2, PreviewMode3 });

            // The assignments inside the calls also set the pic and pBox fields.
            pc1WindwosForm = ChannelView("pc1WindwosForm", pic1 = Make<PictureBox>("pic1"), pBox1 = Make<pBox.pBox>("pBox1"));
            pc2WindwosForm = ChannelView("pc2WindwosForm", pic2 = Make<PictureBox>("pic2"), pBox2 = Make<pBox.pBox>("pBox2"));
            // Puts the second view past the first one's 400 px, with a 10-px gap.
            pc2WindwosForm.Left = 410;
            spEx3 = Make<SplitContainerEx>("spEx3");
            spEx3.Size = new System.Drawing.Size(1040, 420);
            spEx3.Panel1.Controls.Add(lvDoc);
            spEx3.Panel2.Controls.AddRange(new Control[] { pc1WindwosForm, pc2WindwosForm });

            panel1 = Make<Panel>("panel1");
            panel1.Size = new System.Drawing.Size(1040, 320);
            // Lets the controls stacked below the panel's 320-px height be scrolled into view.
            panel1.AutoScroll = true;
            exListView1 = Make<EXListView>("exListView1");
            exListView1.View = View.Details;
            exListView1.Size = new System.Drawing.Size(800, 120);
            // A Panel is not a BaseForm, so this Stack starts at y 8 with no title-bar offset.
            Stack(panel1, exListView1, label1 = Make<Label>("label1"), label2 = Make<Label>("label2"), label3 = Make<Label>("label3"),
                lbquAN = Make<Label>("lbquAN"), cbquAN = Make<ComboBoxEx>("cbquAN"), ckCore = Make<CheckBox>("ckCore"));
            // Column at x 840, right of the 800-px list that starts at x 8.
            Row(panel1, 840, rd1 = Make<RadioButton>("rd1"), rd2 = Make<RadioButton>("rd2"), rd3 = Make<RadioButton>("rd3"),
                rd4 = Make<RadioButton>("rd4"), nutxt_X = Make<MyNumericUpDown>("nutxt_X"), nutxt_Y = Make<MyNumericUpDown>("nutxt_Y"));
            // A second column 100 px further right.
            Row(panel1, 940, btUp = Make<TipButton>("btUp"), btdown = Make<TipButton>("btdown"), btleft = Make<TipButton>("btleft"),
                btright = Make<TipButton>("btright"), btApply = Make<Button>("btApply"), btOK = Make<Button>("btOK"),
                btCancel = Make<Button>("btCancel"), button1 = Make<Button>("button1"));
            // The list only offers its own items; no free text can be typed.
            cbquAN.DropDownStyle = ComboBoxStyle.DropDownList;

            FlowLayoutPanel tools = Make<FlowLayoutPanel>("flowLayoutPanel1");
            tools.Size = new System.Drawing.Size(1040, 40);
            tools.Controls.AddRange(new Control[] {
                btOpenImage = Make<TipButton>("btOpenImage"), btCameraSnapshot = Make<TipButton>("btCameraSnapshot"),
                btImageFormSet = Make<TipButton>("btImageFormSet"), btUndo = Make<TipButton>("btUndo"), btRedo = Make<TipButton>("btRedo"),
                btZoomIn = Make<TipButton>("btZoomIn"), btZoomOut = Make<TipButton>("btZoomOut"), btZoomAutoSize = Make<TipButton>("btZoomAutoSize") });
            // The form is a BaseForm, so the stack starts below its title bar, at TitleBarHeight +
            // 8. With the 40-px toolbar and 420-px split container, spEx3 sits 52 px lower and
            // panel1 476 px lower.
            Stack(this, tools, spEx3, panel1);
            // In front of spEx3, which grows into it (mode 1 and the resize layout make spEx3 taller).
            panel1.BringToFront();
            ClientSize = new System.Drawing.Size(1060, 880);
        }

        /// <summary>
        /// Makes a 400-px square panel in which a pBox and a PictureBox both fill the whole area.
        /// </summary>
        private static Panel ChannelView(string name, PictureBox pic, pBox.pBox box)
        {
            Panel p = Make<Panel>(name);
            p.Size = new System.Drawing.Size(400, 400);
            pic.Dock = DockStyle.Fill;
            box.Dock = DockStyle.Fill;
            // The pBox is added first and so is in front of the PictureBox in the z-order.
            p.Controls.Add(box);
            p.Controls.Add(pic);
            return p;
        }

        /// <summary>
        /// Like Stack, but at a given x: controls go down from y 8, each 4 px below the previous
        /// one, so two 24-px controls land at y 8 and 36.
        /// </summary>
        private static void Row(Control parent, int x, params Control[] controls)
        {
            int y = 8;
            foreach (Control c in controls)
            {
                c.Location = new System.Drawing.Point(x, y);
                y += c.Height + 4;
                parent.Controls.Add(c);
            }
        }
    }
}
