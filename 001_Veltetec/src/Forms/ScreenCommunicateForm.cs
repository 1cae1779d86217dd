/*
 * Lays out the big-screen target picker: a 220-px combo box and an OK button, stacked top to
 * bottom.
 */
using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>Chooses the big-screen communication target.</summary>
    public class ScreenCommunicateForm : Form
    {
        public ComboBox cbScreenComminte;
        public Button btnBigScreenOK;

        public ScreenCommunicateForm()
        {
            cbScreenComminte = Make<ComboBox>("cbScreenComminte");
            cbScreenComminte.Width = 220;
            btnBigScreenOK = Make<Button>("btnBigScreenOK");
            // Starts at y 8 with 4 px between, and fits the 80-px-high client area.
            Stack(this, cbScreenComminte, btnBigScreenOK);
            ClientSize = new System.Drawing.Size(240, 80);
        }
    }
}
