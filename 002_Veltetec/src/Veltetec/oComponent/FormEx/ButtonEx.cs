namespace Veltetec.oComponent.FormEx
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Flat button of the dark dialogs.
    /// </summary>
    public class ButtonEx : Button
    {
        public ButtonEx()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderColor = Color.Gray;
            BackColor = Color.FromArgb(64, 64, 64);
            UseVisualStyleBackColor = false;
        }
    }
}
