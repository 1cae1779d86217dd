using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;
using Veltetec.oComponent.FormEx;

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
            T c = new T { Name = name, Text = text };
            // An image button has no default size of its own (Control's empty one): an icon's, until its dialog sizes it.
            if (c is oButton) c.Size = new Size(32, 32);
            return c;
        }

        public static void Stack(Control parent, params Control[] controls)
        {
            StackFrom(parent, 8, controls);
        }

        /// <summary>On a BaseForm the controls start below its drawn title bar.</summary>
        public static void Stack(BaseForm form, params Control[] controls)
        {
            StackFrom(form, form.TitleBarHeight + 8, controls);
        }

        private static void StackFrom(Control parent, int y, Control[] controls)
        {
            foreach (Control c in controls)
            {
                c.Location = new Point(8, y);
                y += c.Height + 4;
                parent.Controls.Add(c);
            }
        }
    }
}
