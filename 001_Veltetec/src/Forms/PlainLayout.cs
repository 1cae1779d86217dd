using System.Drawing;
using System.Windows.Forms;

namespace Veltetec
{
    /// <summary>
    /// Plain layout for the dialogs that MainForm fills and wires itself: each control gets its
    /// designer name, and a parent's controls are stacked top to bottom.
    /// </summary>
    internal static class PlainLayout
    {
        public static T Make<T>(string name, string text = "") where T : Control, new()
        {
            return new T { Name = name, Text = text };
        }

        public static void Stack(Control parent, params Control[] controls)
        {
            int y = 8;
            foreach (Control c in controls)
            {
                c.Location = new Point(8, y);
                y += c.Height + 4;
                parent.Controls.Add(c);
            }
        }
    }
}
