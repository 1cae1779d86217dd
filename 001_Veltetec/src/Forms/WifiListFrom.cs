/*
 * Builds the Wi-Fi camera list window with fixed coordinates: three equal group boxes in a row,
 * each filled by a scrolling panel, a connect button below them, and a screen-number panel that
 * starts hidden. The form wires no events and fills none of the panels; it only creates, names and
 * places the public controls so other code can populate and handle them.
 */
using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>
    /// The list of Wi-Fi cameras to connect to; MainForm.VideoParamSliders.cs adds a radio button (panel1) and a
    /// check box (panel2) per camera, and ChoseScreenNoPl picks the screen number.
    /// </summary>
    public class WifiListFrom : Form
    {
        public GroupBox groupBox1, groupBox2, groupBox3;
        public Panel panel1, panel2, panel3, ChoseScreenNoPl;
        public Button btCountectApc, btChoseScreenNo;
        public Label label9;
        public RadioButton rdScreenNo0, rdScreenNo1, rdScreenNo2, rdScreenNo3, rdScreenNo4, rdScreenNo5, rdScreenNo6, rdScreenNo7, rdScreenNo8;

        public WifiListFrom()
        {
            groupBox1 = Make<GroupBox>("groupBox1");
            groupBox2 = Make<GroupBox>("groupBox2");
            groupBox3 = Make<GroupBox>("groupBox3");
            panel1 = Make<Panel>("panel1");
            panel2 = Make<Panel>("panel2");
            panel3 = Make<Panel>("panel3");
            // Every box is 170 by 300, and with the x positions set below (8, 186, 364) each box
            // ends 8 pixels before the next starts, e.g. 8 + 170 + 8 = 186.
            foreach (GroupBox g in new[] { groupBox1, groupBox2, groupBox3 }) g.Size = new System.Drawing.Size(170, 300);
            // Filling the group box and scrolling lets a panel hold more camera entries than fit
            // in 300 pixels.
            foreach (Panel p in new[] { panel1, panel2, panel3 }) { p.Dock = DockStyle.Fill; p.AutoScroll = true; }
            groupBox1.Controls.Add(panel1);
            groupBox2.Controls.Add(panel2);
            groupBox3.Controls.Add(panel3);
            groupBox1.Location = new System.Drawing.Point(8, 8);
            groupBox2.Location = new System.Drawing.Point(186, 8);
            groupBox3.Location = new System.Drawing.Point(364, 8);
            btCountectApc = Make<Button>("btCountectApc");
            // At y 316 the button sits 8 pixels under the boxes, which end at 8 + 300.
            btCountectApc.Location = new System.Drawing.Point(8, 316);

            ChoseScreenNoPl = Make<Panel>("ChoseScreenNoPl");
            ChoseScreenNoPl.Size = new System.Drawing.Size(200, 360);
            ChoseScreenNoPl.Location = new System.Drawing.Point(170, 8);
            ChoseScreenNoPl.Visible = false;
            label9 = Make<Label>("label9");
            rdScreenNo0 = Make<RadioButton>("rdScreenNo0");
            rdScreenNo1 = Make<RadioButton>("rdScreenNo1");
            rdScreenNo2 = Make<RadioButton>("rdScreenNo2");
            rdScreenNo3 = Make<RadioButton>("rdScreenNo3");
            rdScreenNo4 = Make<RadioButton>("rdScreenNo4");
            rdScreenNo5 = Make<RadioButton>("rdScreenNo5");
            rdScreenNo6 = Make<RadioButton>("rdScreenNo6");
            rdScreenNo7 = Make<RadioButton>("rdScreenNo7");
            rdScreenNo8 = Make<RadioButton>("rdScreenNo8");
            btChoseScreenNo = Make<Button>("btChoseScreenNo");
            Stack(ChoseScreenNoPl, label9, rdScreenNo0, rdScreenNo1, rdScreenNo2, rdScreenNo3, rdScreenNo4, rdScreenNo5, rdScreenNo6,
                rdScreenNo7, rdScreenNo8, btChoseScreenNo);

            // Added before the group boxes, the panel gets the front-most index, so once shown it
            // is drawn over groupBox1's right edge and over groupBox2, which its area (x 170 to
            // 370) covers.
            Controls.Add(ChoseScreenNoPl);
            Controls.AddRange(new Control[] { groupBox1, groupBox2, groupBox3, btCountectApc });
            ClientSize = new System.Drawing.Size(545, 350);
        }
    }
}
