using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Veltetec.oTool;
using Xunit;

namespace Veltetec.Tests
{
    public class ToolTests
    {
        [Fact]
        public void MagnifierAttachShowsLensUnderPointerAndDetachRemovesIt()
        {
            using (var form = new Form { Size = new Size(600, 500), StartPosition = FormStartPosition.Manual, Location = new Point(0, 0) })
            using (var lens = new Magnifier())
            {
                form.Show();
                Cursor.Position = form.PointToScreen(new Point(100, 100));
                lens.AttachTo(form);
                for (int i = 0; i < 100 && !lens.Visible; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
                Assert.True(lens.Visible);
                Assert.Same(form, lens.Parent);
                Assert.Equal(new Point(120, 120), lens.Location);

                lens.Detach();
                Assert.False(lens.Visible);
                Assert.DoesNotContain(lens, form.Controls.Cast<Control>());
            }
        }

        /// <summary>
        /// The measuring bar at its designed 197 px lays its 25 shown buttons and calibration list out in rows
        /// within its width, clear of each other (a hidden button takes no place), and grows to hold its last row.
        /// </summary>
        [Fact]
        public void ToolButtonBar_LaysTheShownButtonsInRowsWithinItsWidth()
        {
            using (var bar = new measure { Size = new Size(197, 152) })
            {
                bar.Bt6.Visible = false;
                var shown = bar.Controls.Cast<Control>().Where(c => c.Visible).ToList();
                Assert.Equal(26, shown.Count);
                foreach (Control c in shown)
                {
                    Assert.True(bar.ClientRectangle.Contains(c.Bounds), c.Name + " " + c.Bounds);
                    Assert.DoesNotContain(shown, o => o != c && o.Bounds.IntersectsWith(c.Bounds));
                }
                Assert.Equal(bar.Bt5.Right + 2, bar.Bt7.Left);
            }
        }
    }
}
