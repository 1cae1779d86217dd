/*
 * Lays out the choice of recording area: full screen or one of three fixed sizes, each a radio
 * button, plus an OK button.
 */
using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>Chooses the screen-recording area (MainForm.cs reads which mode is checked).</summary>
    public class RecordScreenSetForm : Form
    {
        public RadioButton btFullScreen, btScreen1024, btScreen800, btScreen640;
        public Button btok;

        public RecordScreenSetForm()
        {
            btFullScreen = Make<RadioButton>("btFullScreen");
            // The sizes are only button texts; the button that is checked is what gets read.
            btScreen1024 = Make<RadioButton>("btScreen1024", "1024*768");
            btScreen800 = Make<RadioButton>("btScreen800", "800*600");
            btScreen640 = Make<RadioButton>("btScreen640", "640*480");
            btok = Make<Button>("btok");
            // All four radio buttons share one parent, so checking one clears the others; none
            // starts checked.
            Stack(this, btFullScreen, btScreen1024, btScreen800, btScreen640, btok);
            ClientSize = new System.Drawing.Size(200, 160);
        }
    }
}
