/*
 * Shows a borderless, top-most popup with a scrolling grid of image thumbnails loaded from two
 * folders under the program folder. Init must run first: it stores the cell size, spacing and
 * column count that LoadImages uses to place each cell, and it reads CanManage, so that property
 * has to be set before calling it. Each cell carries its FaceImage in Tag, which the click handler
 * hands to Selected; AddCustomImages copies files in and reloads the grid.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Framework.UI.WinForm.Controls.RTF
{
    /// <summary>
    /// The face picker popup: a grid of the images in ImagePath and CustomImagePath (relative to
    /// the program folder). A click raises Selected with the picked image and hides the popup.
    /// ShowDemo shows the image under the mouse at full size; CanManage adds a button that copies
    /// chosen images into CustomImagePath.
    /// </summary>
    public class ImagePopup : Form
    {
        /// <summary>
        /// Files are matched against these after lower-casing the extension, so .PNG is accepted
        /// too.
        /// </summary>
        private static readonly string[] Extensions = { ".gif", ".png", ".jpg", ".jpeg", ".bmp" };
        private readonly Panel grid = new Panel { AutoScroll = true };
        private readonly PictureBox demo = new PictureBox { SizeMode = PictureBoxSizeMode.CenterImage, BorderStyle = BorderStyle.FixedSingle, Visible = false };
        private readonly Button btAdd = new Button { Name = "btAdd", Text = "+" };
        private int imageWidth, imageHeight, spaceX, spaceY, columns;

        public string ImagePath { get; set; }
        public string CustomImagePath { get; set; }
        public bool CanManage { get; set; }
        public bool ShowDemo { get; set; }

        public event SelectFaceHnadler Selected;

        public ImagePopup()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            TopMost = true;
            btAdd.Click += (s, e) => AddCustomImages();
            Controls.AddRange(new Control[] { demo, grid, btAdd });
        }

        /// <summary>Lays out a grid of the given columns and rows of images with the spacing between them, and loads the images.</summary>
        public void Init(int imageWidth, int imageHeight, int spaceX, int spaceY, int columns, int rows)
        {
            this.imageWidth = imageWidth;
            this.imageHeight = imageHeight;
            this.spaceX = spaceX;
            this.spaceY = spaceY;
            this.columns = columns;
            // Width allows for a scroll bar, while rows only sets the visible height and extra
            // images scroll; e.g. 8 columns of 24-pixel images with spacing 4 give 8 × 28 + 4 =
            // 228 pixels plus the scroll bar.
            grid.Size = new Size(columns * (imageWidth + spaceX) + spaceX + SystemInformation.VerticalScrollBarWidth, rows * (imageHeight + spaceY) + spaceY);
            btAdd.SetBounds(0, grid.Bottom, 32, 24);
            btAdd.Visible = CanManage;
            // The button's height is added to the window only when CanManage is set.
            ClientSize = new Size(grid.Width, grid.Height + (CanManage ? btAdd.Height : 0));
            LoadImages();
        }

        private void LoadImages()
        {
            // A reload first disposes every cell and its image; Image.FromFile keeps the file open
            // until its image is disposed.
            foreach (PictureBox cell in grid.Controls.Cast<PictureBox>().ToList())
            {
                cell.Image.Dispose();
                cell.Dispose();
            }
            // The index runs on across both folders, so the custom images follow the built-in ones
            // in the same grid.
            int i = 0;
            foreach (string dir in new[] { ImagePath, CustomImagePath })
            {
                string full = string.IsNullOrEmpty(dir) ? null : Path.Combine(Application.StartupPath, dir);
                if (full == null || !Directory.Exists(full)) continue;
                foreach (string file in Directory.GetFiles(full).Where(f => Extensions.Contains(Path.GetExtension(f).ToLowerInvariant())).OrderBy(f => f))
                {
                    FaceImage face = new FaceImage { FullName = Path.GetFullPath(file), Image = Image.FromFile(file) };
                    PictureBox cell = new PictureBox { Image = face.Image, SizeMode = PictureBoxSizeMode.Zoom, Size = new Size(imageWidth, imageHeight), Tag = face };
                    // Cells fill row by row: with 8 columns, index 9 lands in column 1, row 1.
                    cell.Location = new Point(spaceX + i % columns * (imageWidth + spaceX), spaceY + i / columns * (imageHeight + spaceY));
                    // The popup hides before Selected is raised.
                    cell.Click += (s, e) => { Hide(); Selected?.Invoke(this, new SelectFaceArgs((FaceImage)((Control)s).Tag)); };
                    cell.MouseEnter += (s, e) => ShowDemoOf((PictureBox)s);
                    cell.MouseLeave += (s, e) => demo.Visible = false;
                    grid.Controls.Add(cell);
                    i++;
                }
            }
        }

        private void ShowDemoOf(PictureBox cell)
        {
            if (!ShowDemo) return;
            demo.Image = cell.Image;
            // The +2 leaves room for the single-pixel border, and the size is capped at the
            // popup's client area.
            demo.Size = new Size(Math.Min(cell.Image.Width + 2, ClientSize.Width), Math.Min(cell.Image.Height + 2, ClientSize.Height));
            // The preview sits in the corner away from the mouse.
            demo.Location = cell.Left + grid.AutoScrollPosition.X < ClientSize.Width / 2 ? new Point(ClientSize.Width - demo.Width, 0) : Point.Empty;
            demo.Visible = true;
            demo.BringToFront();
        }

        private void AddCustomImages()
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Multiselect = true, Filter = "*.gif;*.png;*.jpg;*.jpeg;*.bmp|*.gif;*.png;*.jpg;*.jpeg;*.bmp" })
            {
                if (dialog.ShowDialog() != DialogResult.OK) return;
                string dir = Path.Combine(Application.StartupPath, CustomImagePath);
                Directory.CreateDirectory(dir);
                foreach (string file in dialog.FileNames)
                {
                    string target = Path.Combine(dir, Path.GetFileName(file));
                    // A file whose name already exists in the folder is not copied, so the one
                    // already there is kept.
                    if (!File.Exists(target)) File.Copy(file, target);
                }
            }
            LoadImages();
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            // Focus moving elsewhere, such as a click outside, hides the popup.
            Hide();
        }
    }
}
