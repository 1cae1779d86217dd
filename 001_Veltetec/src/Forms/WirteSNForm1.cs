/*
 * Builds a serial-number entry form of 32 single-character boxes laid out in two rows of 16, with
 * a hidden message label and a confirm button under them. Each box's place is derived from how
 * many controls the form already holds, so the boxes must be created first and in order.
 */
using System.Windows.Forms;
using Veltetec.oComponent;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>
    /// Writes a camera serial number, one character per box; WirteSNformInit and
    /// WirteSNform1_btAdSetOK_Click (MainForm_analy.cs) fill, check and write it.
    /// </summary>
    public class WirteSNForm1 : Form
    {
        public TextBoxEx txtSn1, txtSn2, txtSn3, txtSn4, txtSn5, txtSn6, txtSn7, txtSn8, txtSn9, txtSn10, txtSn11, txtSn12, txtSn13, txtSn14, txtSn15, txtSn16, txtSn17, txtSn18, txtSn19, txtSn20, txtSn21, txtSn22, txtSn23, txtSn24, txtSn25, txtSn26, txtSn27, txtSn28, txtSn29, txtSn30, txtSn31, txtSn32;
        public Label lbMessage;
        public Button btAdSetOK;

        public WirteSNForm1()
        {
            // These calls must come before any other control is added, since Sn takes each box's
            // grid index from Controls.Count.
            txtSn1 = Sn("txtSn1");
            txtSn2 = Sn("txtSn2");
            txtSn3 = Sn("txtSn3");
            txtSn4 = Sn("txtSn4");
            txtSn5 = Sn("txtSn5");
            txtSn6 = Sn("txtSn6");
            txtSn7 = Sn("txtSn7");
            txtSn8 = Sn("txtSn8");
            txtSn9 = Sn("txtSn9");
            txtSn10 = Sn("txtSn10");
            txtSn11 = Sn("txtSn11");
            txtSn12 = Sn("txtSn12");
            txtSn13 = Sn("txtSn13");
            txtSn14 = Sn("txtSn14");
            txtSn15 = Sn("txtSn15");
            txtSn16 = Sn("txtSn16");
            txtSn17 = Sn("txtSn17");
            txtSn18 = Sn("txtSn18");
            txtSn19 = Sn("txtSn19");
            txtSn20 = Sn("txtSn20");
            txtSn21 = Sn("txtSn21");
            txtSn22 = Sn("txtSn22");
            txtSn23 = Sn("txtSn23");
            txtSn24 = Sn("txtSn24");
            txtSn25 = Sn("txtSn25");
            txtSn26 = Sn("txtSn26");
            txtSn27 = Sn("txtSn27");
            txtSn28 = Sn("txtSn28");
            txtSn29 = Sn("txtSn29");
            txtSn30 = Sn("txtSn30");
            txtSn31 = Sn("txtSn31");
            txtSn32 = Sn("txtSn32");
            lbMessage = Make<Label>("lbMessage");
            lbMessage.SetBounds(8, 80, 600, 20);
            lbMessage.Visible = false;
            btAdSetOK = Make<Button>("btAdSetOK");
            btAdSetOK.Location = new System.Drawing.Point(8, 108);
            Controls.Add(lbMessage);
            Controls.Add(btAdSetOK);
            // Width is 16 columns of 28 pixels plus 16 pixels of margin, 464 in all.
            ClientSize = new System.Drawing.Size(16 * 28 + 16, 140);
        }

        private TextBoxEx Sn(string name)
        {
            TextBoxEx box = Make<TextBoxEx>(name);
            // While only boxes have been added, the count is the index of this box: txtSn17 gets
            // 16, giving column 0, row 1, at x 8, y 38.
            int i = Controls.Count;
            // MaxLength 1 limits each box to one typed character.
            box.MaxLength = 1;
            box.SetBounds(8 + (i % 16) * 28, 8 + (i / 16) * 30, 24, 24);
            Controls.Add(box);
            return box;
        }
    }
}
