/*
 * Lays out a scrolling area for the caller's per-student check boxes between two labels, then a
 * select-all check box and send and close buttons. ck_all has no handler here, so checking it
 * changes nothing unless the caller wires it.
 */
using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>Sends homework to the students checked in flowLayoutPanel1 (MainForm.PullTargetsAndHomework.cs adds a check box per student).</summary>
    public class ToWorkHomeForm : Form
    {
        public Label lb_text1, lb_text2;
        public FlowLayoutPanel flowLayoutPanel1;
        public CheckBox ck_all;
        public Button btSendFile, btClose;

        public ToWorkHomeForm()
        {
            lb_text1 = Make<Label>("lb_text1");
            lb_text1.AutoSize = true;
            flowLayoutPanel1 = Make<FlowLayoutPanel>("flowLayoutPanel1");
            flowLayoutPanel1.Size = new System.Drawing.Size(360, 200);
            // AutoScroll keeps every student reachable when their check boxes overflow the 360×200
            // area.
            flowLayoutPanel1.AutoScroll = true;
            lb_text2 = Make<Label>("lb_text2");
            lb_text2.AutoSize = true;
            ck_all = Make<CheckBox>("ck_all");
            btSendFile = Make<Button>("btSendFile");
            btClose = Make<Button>("btClose");
            Stack(this, lb_text1, flowLayoutPanel1, lb_text2, ck_all, btSendFile, btClose);
            ClientSize = new System.Drawing.Size(380, 380);
        }
    }
}
