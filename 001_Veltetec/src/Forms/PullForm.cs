/*
 * Lays out the student-screen monitor: a docked main panel, sixteen screen panels, and a bottom
 * bar with two buttons and two hidden lists of names and stream addresses. Sizes, positions and
 * the meaning of each panel are set elsewhere.
 */
using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>
    /// The student-screen monitor: MainForm.StreamPullPush.cs splits MainPanel over the sixteen screen panels
    /// and keeps the students' names and stream addresses in the two lists.
    /// </summary>
    public class PullForm : Form
    {
        /// <summary>
        /// The sixteen numbered panels are added straight to the form, not to MainPanel.
        /// </summary>
        public Panel MainPanel, panel1, panel2, panel3, panel4, panel5, panel6, panel7, panel8, panel9, panel10, panel11, panel12, panel13, panel14, panel15, panel16;
        public ListBox listStudentName, listStudentURL;
        public Button btPull, btPreGrouPulls;

        public PullForm()
        {
            MainPanel = Make<Panel>("MainPanel");
            MainPanel.Dock = DockStyle.Fill;
            // Added before MainPanel, so the numbered panels are in front of it in the z-order.
            Controls.Add(panel1 = Make<Panel>("panel1"));
            Controls.Add(panel2 = Make<Panel>("panel2"));
            Controls.Add(panel3 = Make<Panel>("panel3"));
            Controls.Add(panel4 = Make<Panel>("panel4"));
            Controls.Add(panel5 = Make<Panel>("panel5"));
            Controls.Add(panel6 = Make<Panel>("panel6"));
            Controls.Add(panel7 = Make<Panel>("panel7"));
            Controls.Add(panel8 = Make<Panel>("panel8"));
            Controls.Add(panel9 = Make<Panel>("panel9"));
            Controls.Add(panel10 = Make<Panel>("panel10"));
            Controls.Add(panel11 = Make<Panel>("panel11"));
            Controls.Add(panel12 = Make<Panel>("panel12"));
            Controls.Add(panel13 = Make<Panel>("panel13"));
            Controls.Add(panel14 = Make<Panel>("panel14"));
            Controls.Add(panel15 = Make<Panel>("panel15"));
            Controls.Add(panel16 = Make<Panel>("panel16"));
            listStudentName = Make<ListBox>("listStudentName");
            listStudentURL = Make<ListBox>("listStudentURL");
            // Hidden, so they serve as storage for the names and addresses.
            listStudentName.Visible = listStudentURL.Visible = false;
            FlowLayoutPanel bar = Make<FlowLayoutPanel>("flowLayoutPanel1");
            bar.Dock = DockStyle.Bottom;
            bar.Height = 34;
            bar.Controls.AddRange(new Control[] { btPull = Make<Button>("btPull"), btPreGrouPulls = Make<Button>("btPreGrouPulls"),
                listStudentName, listStudentURL });
            // The bar is added last, so docking sizes it first at the bottom and MainPanel fills
            // what is left.
            Controls.Add(MainPanel);
            Controls.Add(bar);
            ClientSize = new System.Drawing.Size(1024, 768);
        }
    }
}
