/*
 * Lays out the target-screen picker: a screen list, a count label, a group of four screen-count
 * radio buttons, a hidden message and three buttons. The controls inside the group box are stacked
 * first and then moved down, and then the whole column is stacked on the form.
 */
using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>Chooses the screens a stream is sent to; MainForm.MainCameraAndScreenPicker.cs fills and wires it.</summary>
    public class SelectScreenToForm : Form
    {
        public ListBox SelectScreenToList;
        public Label lbSelectScreenCount, lbmsg;
        public GroupBox gbSelectScreen;
        public RadioButton rd2Screen, rd4Screen, rd6Screen, rd9Screen;
        public Button btDel, btOK, btCancel;

        public SelectScreenToForm()
        {
            SelectScreenToList = Make<ListBox>("SelectScreenToList");
            lbSelectScreenCount = Make<Label>("lbSelectScreenCount");
            lbSelectScreenCount.AutoSize = true;
            gbSelectScreen = Make<GroupBox>("gbSelectScreen");
            rd2Screen = Make<RadioButton>("rd2Screen");
            rd4Screen = Make<RadioButton>("rd4Screen");
            rd6Screen = Make<RadioButton>("rd6Screen");
            rd9Screen = Make<RadioButton>("rd9Screen");
            // Height set before the form's Stack, which uses it to place lbmsg below the group.
            gbSelectScreen.Height = 140;
            // The group box is not a BaseForm, so its radio buttons start at y 8.
            Stack(gbSelectScreen, rd2Screen, rd4Screen, rd6Screen, rd9Screen);
            // Moves each radio button 10 px lower, below the group box's caption, so the first one
            // lands at y 18.
            foreach (Control c in gbSelectScreen.Controls) c.Top += 10;
            lbmsg = Make<Label>("lbmsg");
            lbmsg.AutoSize = true;
            // Hidden, but its height still goes into the stack, so the buttons stay below its
            // slot.
            lbmsg.Visible = false;
            btDel = Make<Button>("btDel");
            btOK = Make<Button>("btOK");
            btCancel = Make<Button>("btCancel");
            // A plain Form, so this starts at y 8 with no title-bar offset.
            Stack(this, SelectScreenToList, lbSelectScreenCount, gbSelectScreen, lbmsg, btDel, btOK, btCancel);
            ClientSize = new System.Drawing.Size(240, 440);
        }
    }
}
