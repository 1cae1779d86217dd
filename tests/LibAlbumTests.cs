using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Veltetec.Tests
{
    /// <summary>
    /// Needs oPhotoAlbum2.oListView in the build, which reads MainForm.IsImageMode.
    /// </summary>
    public class LibAlbumTests
    {
        /// <summary>
        /// A folder of two JPEGs is listed with placeholder tiles, the real thumbnails replace
        /// them, and the list paints at both stages.
        /// </summary>
        [Fact]
        public void AlbumListsFolderAndLoadsThumbnails()
        {
            string dir = Path.Combine(Path.GetTempPath(), "album-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (string name in new[] { "a.jpg", "b.jpg" })
                using (var bmp = new Bitmap(320, 240))
                {
                    using (Graphics g = Graphics.FromImage(bmp)) g.Clear(Color.Red);
                    bmp.Save(Path.Combine(dir, name), ImageFormat.Jpeg);
                }
            using (var form = new Form())
            {
                var lv = new ListView { Dock = DockStyle.Fill, View = View.LargeIcon };
                form.Controls.Add(lv);
                form.Show();
                var album = new oPhotoAlbum2.oListView(lv);

                album.AddItems2ListView(IntPtr.Zero, dir);
                using (var shot = new Bitmap(lv.Width, lv.Height)) lv.DrawToBitmap(shot, lv.ClientRectangle);
                Assert.Equal(2, lv.Items.Count);
                Assert.Equal("320*240", lv.Items[0].SubItems[4].Text);

                album.LoadDocs2ListView(true);
                using (var shot = new Bitmap(lv.Width, lv.Height)) lv.DrawToBitmap(shot, lv.ClientRectangle);
                Color middle = ((Bitmap)album.il.Images[1]).GetPixel(album.il.ImageSize.Width / 2, album.il.ImageSize.Height / 2);
                Assert.True(middle.R > 200 && middle.G < 50 && middle.B < 50);
            }
        }
    }
}
