/*
 * Builds the Wi-Fi option window: three group boxes in a row, three buttons under them, and a
 * hidden screen-number panel holding a title label over a top-down column of nine radio buttons.
 * The group boxes are left empty here for other code to fill, and no events are wired; the form
 * only creates, names and places its public controls.
 */
using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>
    /// The Wi-Fi camera options: groupBox1 holds the camera radio buttons and groupBox2 their
    /// labels (both filled at run time); ChoseScreenNoPl picks the screen number.
    /// </summary>
    public class WifiOptionForm : Form
    {
        public GroupBox groupBox1, groupBox2, groupBox3;
        public Button btSearchApc, button2, button3;
        public Panel ChoseScreenNoPl;
        public FlowLayoutPanel choseScreenNoFlp;
        public Label label9;
        public RadioButton rdScreenNo0, rdScreenNo1, rdScreenNo2, rdScreenNo3, rdScreenNo4, rdScreenNo5, rdScreenNo6, rdScreenNo7, rdScreenNo8;

        public WifiOptionForm()
        {
            groupBox1 = Make<GroupBox>("groupBox1");
            groupBox2 = Make<GroupBox>("groupBox2");
            groupBox3 = Make<GroupBox>("groupBox3");
            foreach (GroupBox g in new[] { groupBox1, groupBox2, groupBox3 }) g.Size = new System.Drawing.Size(170, 300);
            groupBox1.Location = new System.Drawing.Point(8, 8);
            groupBox2.Location = new System.Drawing.Point(186, 8);
            groupBox3.Location = new System.Drawing.Point(364, 8);
            btSearchApc = Make<Button>("btSearchApc");
            button2 = Make<Button>("button2");
            button3 = Make<Button>("button3");
            btSearchApc.Location = new System.Drawing.Point(8, 316);
            button2.Location = new System.Drawing.Point(100, 316);
            button3.Location = new System.Drawing.Point(192, 316);

            ChoseScreenNoPl = Make<Panel>("ChoseScreenNoPl");
            ChoseScreenNoPl.Size = new System.Drawing.Size(200, 360);
            // No location is set, so the panel sits at the form's top-left corner when it is
            // shown.
            ChoseScreenNoPl.Visible = false;
            label9 = Make<Label>("label9");
            // Docked to the top, the label keeps its own height and the flow panel fills whatever
            // remains below it.
            label9.Dock = DockStyle.Top;
            choseScreenNoFlp = Make<FlowLayoutPanel>("choseScreenNoFlp");
            choseScreenNoFlp.Dock = DockStyle.Fill;
            // A top-down flow stacks the radio buttons in one column in the order they are added,
            // rdScreenNo0 first.
            choseScreenNoFlp.FlowDirection = FlowDirection.TopDown;
            rdScreenNo0 = Make<RadioButton>("rdScreenNo0");
            rdScreenNo1 = Make<RadioButton>("rdScreenNo1");
            rdScreenNo2 = Make<RadioButton>("rdScreenNo2");
            rdScreenNo3 = Make<RadioButton>("rdScreenNo3");
            rdScreenNo4 = Make<RadioButton>("rdScreenNo4");
            rdScreenNo5 = Make<RadioButton>("rdScreenNo5");
            rdScreenNo6 = Make<RadioButton>("rdScreenNo6");
            rdScreenNo7 = Make<RadioButton>("rdScreenNo7");
            rdScreenNo8 = Make<RadioButton>("rdScreenNo8");
            choseScreenNoFlp.Controls.AddRange(new Control[] { rdScreenNo0, rdScreenNo1, rdScreenNo2, rdScreenNo3, rdScreenNo4,
                rdScreenNo5, rdScreenNo6, rdScreenNo7, rdScreenNo8 });
            // The flow panel must be added before the label: docking is laid out from the
            // last-added control back, so the label claims the top strip first and Fill takes the
            // rest; in the other order Fill would cover the whole panel, label included.
            ChoseScreenNoPl.Controls.Add(choseScreenNoFlp);
            ChoseScreenNoPl.Controls.Add(label9);

            Controls.Add(ChoseScreenNoPl);
            Controls.AddRange(new Control[] { groupBox1, groupBox2, groupBox3, btSearchApc, button2, button3 });
            ClientSize = new System.Drawing.Size(545, 350);
        }
    }
}
