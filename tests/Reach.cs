using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Veltetec.Tests
{
    internal static class Reach
    {
        /// <summary>
        /// Fails unless a real mouse click could reach the control: it is enabled and shown with all its
        /// parents, and the control found at its centre from its window down (the topmost child at each
        /// level) is the control itself or one of its own children, so its centre lies inside the window
        /// and no other control covers it there.
        /// </summary>
        internal static void Able(Control c)
        {
            Assert.True(c.Visible && c.Enabled && c.Width > 0 && c.Height > 0, c.Name + " is not shown and enabled");
            Control window = c.TopLevelControl;
            Point centre = c.PointToScreen(new Point(c.Width / 2, c.Height / 2));
            Control hit = window;
            Assert.True(window.RectangleToScreen(window.ClientRectangle).Contains(centre), c.Name + "'s centre is outside its window");
            for (Control child; (child = hit.GetChildAtPoint(hit.PointToClient(centre), GetChildAtPointSkip.Invisible)) != null; )
                hit = child;
            Assert.True(hit == c || c.Contains(hit), c.Name + " is covered at its centre by " + (hit.Name == "" ? hit.GetType().Name : hit.Name));
        }
    }
}
