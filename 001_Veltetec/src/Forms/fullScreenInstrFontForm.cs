using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>Holds the text box for typing a text entity in full screen (MainForm.ShapeFormAndTextInsert.cs/110.cs).</summary>
    public class fullScreenInstrFontForm : Form
    {
        public TextBox txtInsertText;

        public fullScreenInstrFontForm()
        {
            txtInsertText = Make<TextBox>("txtInsertText");
            txtInsertText.Multiline = true;
            txtInsertText.Size = new System.Drawing.Size(200, 60);
            Stack(this, txtInsertText);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
        }
    }
}
