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
    }
}
