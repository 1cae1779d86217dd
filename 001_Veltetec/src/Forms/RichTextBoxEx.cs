using System;
using System.Windows.Forms;

namespace Framework.UI.WinForm.Controls.RTF
{
    /// <summary>
    /// The chat history box of Str_StudentAskForm: a rich text box that can hold pictures inline
    /// (InsertControl places a control at the caret and keeps the lines it covers free).
    /// </summary>
    public class RichTextBoxEx : RichTextBox
    {
        public void InsertControl(Control control)
        {
            control.Location = GetPositionFromCharIndex(SelectionStart);
            Controls.Add(control);
            int lines = Math.Max(1, (control.Height + Font.Height - 1) / Font.Height);
            SelectedText = new string('\n', lines);
        }
    }
}
