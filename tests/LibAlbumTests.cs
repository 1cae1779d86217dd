using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Veltetec.Tests
{
    /// <summary>
    /// Needs oPhotoAlbum2.oListView in the build, which reads MainForm.IsImageMode.
    /// </summary>
    public class LibAlbumTests
    {
        /// <summary>A new folder holding a 320x240 JPEG of one colour under each name.</summary>
        static string FolderOf(Color color, params string[] names)
        {
            string dir = Path.Combine(Path.GetTempPath(), "album-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (string name in names)
                using (var bmp = new Bitmap(320, 240))
                {
                    using (Graphics g = Graphics.FromImage(bmp)) g.Clear(color);
                    bmp.Save(Path.Combine(dir, name), ImageFormat.Jpeg);
                }
            return dir;
        }

        /// <summary>The middle pixel of the album's tile index.</summary>
        static Color Middle(oPhotoAlbum2.oListView album, int index)
        {
            return ((Bitmap)album.il.Images[index]).GetPixel(album.il.ImageSize.Width / 2, album.il.ImageSize.Height / 2);
        }

        /// <summary>
        /// A folder of two JPEGs is listed with placeholder tiles, the real thumbnails replace
        /// them, and the list paints at both stages.
        /// </summary>
        [Fact]
        public void AlbumListsFolderAndLoadsThumbnails()
        {
            string dir = FolderOf(Color.Red, "a.jpg", "b.jpg");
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
                Color middle = Middle(album, 1);
                Assert.True(middle.R > 200 && middle.G < 50 && middle.B < 50);
            }
        }

        /// <summary>A new tile size empties the album; the folder then loads again with thumbnails of that size.</summary>
        [Fact]
        public void AlbumTileSizeChange_LoadsTheFolderAtTheNewSize()
        {
            string dir = FolderOf(Color.Red, "a.jpg");
            var album = new oPhotoAlbum2.oListView(new ListView { View = View.LargeIcon });
            album.AddItems2ListView(IntPtr.Zero, dir);
            album.SetImageSize(64, 48);
            album.AddItems2ListView(IntPtr.Zero, dir);
            album.LoadDocs2ListView(true);
            Assert.Equal(new Size(64, 48), album.il.ImageSize);
            Color middle = Middle(album, 0);
            Assert.True(middle.R > 200 && middle.G < 50 && middle.B < 50, middle.ToString());
        }

        /// <summary>
        /// A picture the program saves (its path in the program's "folder\name" form) joins the
        /// list under its file name, and its thumbnail is still there when the list draws.
        /// </summary>
        [Fact]
        public void AlbumAddsASavedPictureByName_AndDrawsItsThumbnail()
        {
            string dir = FolderOf(Color.Lime, "b.jpg");
            var album = new oPhotoAlbum2.oListView(new ListView { View = View.LargeIcon });

            album.LoadDoc2ListView(dir + "\\b.jpg", IntPtr.Zero);
            Assert.Equal("b.jpg", album.lv.Items[0].Text);
            Color middle = Middle(album, album.lv.Items[0].ImageIndex);
            Assert.True(middle.G > 200 && middle.R < 50 && middle.B < 50, middle.ToString());
        }

        /// <summary>
        /// A video beside a picture: the loader lists both and gives the video the Res\ file-type
        /// icon shipped beside the program.
        /// </summary>
        [Fact]
        public void AlbumLoaderSurvivesAVideoInTheFolder()
        {
            string dir = FolderOf(Color.Red, "a.jpg");
            File.WriteAllBytes(Path.Combine(dir, "clip.avi"), new byte[4096]);
            var album = new oPhotoAlbum2.oListView(new ListView { View = View.LargeIcon });
            album.AddItems2ListView(IntPtr.Zero, dir);

            var loader = new System.Threading.Thread(() => album.LoadDocs2ListView(true)) { IsBackground = true };
            loader.Start();
            Assert.True(loader.Join(20000), "the loader hangs on the video");
            Assert.Equal(2, album.lv.Items.Count);
            Color tile = Middle(album, album.lv.Items.Cast<ListViewItem>().Single(i => i.Text == "clip.avi").Index);
            Assert.True(tile.R > 200 && tile.G > 200 && tile.B > 200, tile.ToString());
        }

        /// <summary>
        /// A picture that another program holds open is left out of the list and stays on disk;
        /// a picture that is gone when it is added gives no tile and no wait.
        /// </summary>
        [Fact]
        public void AlbumLeavesOutAPictureHeldOpenOrGone_AndKeepsTheFile()
        {
            string dir = FolderOf(Color.Red, "a.jpg", "held.jpg");
            var album = new oPhotoAlbum2.oListView(new ListView { View = View.LargeIcon });
            var ok = new System.Windows.Forms.Timer { Interval = 100 };
            ok.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.GetType().Name == "MessageBoxForm") f.Close();
            };
            ok.Start();
            using (new FileStream(Path.Combine(dir, "held.jpg"), FileMode.Open, FileAccess.Read, FileShare.None))
                album.AddItems2ListView(IntPtr.Zero, dir);
            ok.Stop();
            Assert.True(File.Exists(Path.Combine(dir, "held.jpg")));
            Assert.Equal(new[] { "a.jpg" }, album.lv.Items.Cast<ListViewItem>().Select(i => i.Text));

            var adder = new System.Threading.Thread(() => album.LoadDoc2ListView(dir + "\\gone.jpg", IntPtr.Zero)) { IsBackground = true };
            adder.Start();
            Assert.True(adder.Join(5000), "adding a picture that is gone waits for ever");
            Assert.Single(album.lv.Items);
        }

        /// <summary>
        /// Removing a file by its path (as Save As does before it writes over one) deletes that file,
        /// not the listed picture of the same name in the album's folder.
        /// </summary>
        [Fact]
        public void AlbumRemovingAFileByPath_DeletesThatFileOnly()
        {
            string dir = FolderOf(Color.Red, "x.jpg"), other = FolderOf(Color.Blue, "x.jpg");
            var album = new oPhotoAlbum2.oListView(new ListView { View = View.LargeIcon });
            album.AddItems2ListView(IntPtr.Zero, dir);

            album.DelteFilesFromFilePath(Path.Combine(other, "x.jpg"));
            Assert.True(File.Exists(Path.Combine(dir, "x.jpg")));
            Assert.False(File.Exists(Path.Combine(other, "x.jpg")));
        }

        /// <summary>
        /// The dimensions column is added to each picture's own row, a TIFF's too, when the album
        /// shows all four save folders and a picture lies among the PDFs (where it is not listed).
        /// </summary>
        [Fact]
        public void AlbumDimensionsGoOnEachPicturesOwnRow()
        {
            string pics = FolderOf(Color.Red, "a.jpg"), pdfs = FolderOf(Color.Red, "b.jpg", "d.jpg");
            using (Image jpg = Image.FromFile(Path.Combine(pics, "a.jpg"))) jpg.Save(Path.Combine(pics, "c.tiff"), ImageFormat.Tiff);
            File.WriteAllBytes(Path.Combine(pdfs, "x.pdf"), new byte[64]);
            string[] folders = { pics, pdfs, FolderOf(Color.Red), FolderOf(Color.Red) };
            var album = new oPhotoAlbum2.oListView(new ListView { View = View.LargeIcon });
            album.AddItems2ListView(IntPtr.Zero, folders);

            album.GetSubItemsListView(IntPtr.Zero, folders);
            Assert.Equal(new[] { "a.jpg 6", "c.tiff 6", "x.pdf 4" }, album.lv.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems.Count).OrderBy(t => t));
            Assert.Equal(new[] { "320*240", "320*240" }, album.lv.Items.Cast<ListViewItem>().Where(i => i.Text != "x.pdf").Select(i => i.SubItems[5].Text));
        }

        /// <summary>A folder holding a.jpg red, b.jpg green and c.jpg blue, listed with their thumbnails.</summary>
        static oPhotoAlbum2.oListView AlbumOfThree(out string dir, ListView lv = null)
        {
            dir = FolderOf(Color.Red, "a.jpg");
            File.Move(Path.Combine(FolderOf(Color.Lime, "b.jpg"), "b.jpg"), Path.Combine(dir, "b.jpg"));
            File.Move(Path.Combine(FolderOf(Color.Blue, "c.jpg"), "c.jpg"), Path.Combine(dir, "c.jpg"));
            var album = new oPhotoAlbum2.oListView(lv ?? new ListView { View = View.LargeIcon });
            album.AddItems2ListView(IntPtr.Zero, dir);
            album.LoadDocs2ListView(true);
            return album;
        }

        /// <summary>Each row shows its own file's thumbnail (a red, b green, c blue) and indexes its own file.</summary>
        static void AssertRowsShowTheirOwnFiles(oPhotoAlbum2.oListView album)
        {
            Assert.Equal(album.lv.Items.Count, album.listFileInfo.Count);
            foreach (ListViewItem row in album.lv.Items)
            {
                Assert.Equal(row.Text, album.listFileInfo[row.Index].Name);
                Color tile = Middle(album, row.ImageIndex), want = row.Text == "a.jpg" ? Color.Red : row.Text == "b.jpg" ? Color.Lime : Color.Blue;
                Assert.True(Math.Abs(tile.R - want.R) < 60 && Math.Abs(tile.G - want.G) < 60 && Math.Abs(tile.B - want.B) < 60, row.Text + " shows " + tile);
            }
        }

        /// <summary>
        /// Deleting the selected middle picture (the list's Delete) leaves the other rows with their
        /// own thumbnails, files and detail columns.
        /// </summary>
        [Fact]
        public void AlbumDeletingAMiddlePicture_LeavesTheOthersInStep()
        {
            string dir;
            using (var form = new Form())
            {
                var lv = new ListView { View = View.LargeIcon };
                form.Controls.Add(lv);
                form.Show();
                var album = AlbumOfThree(out dir, lv);
                lv.Items[1].Selected = true;
                album.DeleteFiles();
                Assert.Equal(2, lv.Items.Count);
                AssertRowsShowTheirOwnFiles(album);
                Assert.All(lv.Items.Cast<ListViewItem>(), row => Assert.Equal("320*240", row.SubItems[4].Text));
            }
        }

        /// <summary>
        /// Removing a picture by its path leaves the other rows in step: a file already gone
        /// (Deleteljt), and a new capture saved over (it heads the list with the last thumbnail).
        /// </summary>
        [Fact]
        public void AlbumRemovingAPictureByPath_LeavesTheOthersInStep()
        {
            string dir;
            var album = AlbumOfThree(out dir);
            album.Deleteljt(Path.Combine(dir, album.lv.Items[1].Text));
            AssertRowsShowTheirOwnFiles(album);

            album = AlbumOfThree(out dir);
            File.Move(Path.Combine(dir, "c.jpg"), Path.Combine(dir, "c.tmp"));
            album.AddItems2ListView(IntPtr.Zero, dir);
            album.LoadDocs2ListView(true);
            File.Move(Path.Combine(dir, "c.tmp"), Path.Combine(dir, "c.jpg"));
            album.LoadDoc2ListView(dir + "\\c.jpg", IntPtr.Zero);
            album.DelteFilesFromFilePath(Path.Combine(dir, "c.jpg"));
            AssertRowsShowTheirOwnFiles(album);
        }
    }
}
