using Veltetec.oComponent.FormEx;

namespace Veltetec
{
    /// <summary>The floating drawing-settings window; MainForm.etTagSettings.cs moves its font button and draw settings panel into it.</summary>
    public class DrawToolSetForm : BaseForm
    {
        public DrawToolSetForm()
        {
            ClientSize = new System.Drawing.Size(260, 360);
        }
    }
}
