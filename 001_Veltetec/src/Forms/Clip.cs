using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace Veltetec
{
    /// <summary>
    /// The region picker: a borderless window over a screen region that shows a still of it (the
    /// whole screen captured, or an image file drawn at a zoom) and lets a rectangle be dragged on
    /// it. When the drag ends, DrawSelectedRectOk is raised and the OK / Save / Close bar appears
    /// below the rectangle. OK and Save raise OKClick and SaveClick; with no handler, OK copies
    /// the selection to the clipboard and Save asks for a file in DefaultDir.
    /// </summary>
    public class Clip : Form
    {
        public ToolStripButton tbtnOK, tbtnSave, tbtnClose;
        public event EventHandler DrawSelectedRectOk, OKClick, SaveClick;
        public string DefaultDir;

        private readonly ToolStrip bar;
        private readonly Bitmap image;
        private readonly float zoom;
        private Point start, end;
        private bool dragging;

        /// <summary>
        /// The selection in the image's pixels: the drag's start point and its extent, so width
        /// and height are negative when it was dragged up or left.
        /// </summary>
        public Rectangle RectSelected { get; private set; }

        /// <summary>Picks on a still of the whole primary screen.</summary>
        public Clip() : this(null, Screen.PrimaryScreen.Bounds, 1F)
        {
        }

        /// <summary>Picks on the image in file, drawn at zoom over the screen rectangle region.</summary>
        public Clip(string file, Rectangle region, float zoom)
        {
            this.zoom = zoom > 0 ? zoom : 1F;
            if (file == null)
            {
                image = new Bitmap(Math.Max(1, region.Width), Math.Max(1, region.Height));
                using (Graphics g = Graphics.FromImage(image))
                {
                    g.CopyFromScreen(region.Location, Point.Empty, region.Size);
                }
            }
            else
            {
                // A copy, so the file stays free to be written while the picker is open.
                using (Image img = Image.FromFile(file))
                {
                    image = new Bitmap(img);
                }
            }
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            Bounds = region;
            ShowInTaskbar = false;
            DoubleBuffered = true;
            KeyPreview = true;
            Cursor = Cursors.Cross;
            tbtnOK = new ToolStripButton { Name = "tbtnOK", Image = new Bitmap(16, 16), DisplayStyle = ToolStripItemDisplayStyle.Image };
            tbtnSave = new ToolStripButton { Name = "tbtnSave", Image = new Bitmap(16, 16), DisplayStyle = ToolStripItemDisplayStyle.Image };
            tbtnClose = new ToolStripButton { Name = "tbtnClose", Image = new Bitmap(16, 16), DisplayStyle = ToolStripItemDisplayStyle.Image };
            tbtnOK.Click += tbtnOK_Click;
            tbtnSave.Click += tbtnSave_Click;
            tbtnClose.Click += (s, e) => Close();
            bar = new ToolStrip(tbtnOK, tbtnSave, tbtnClose) { Name = "bar", Dock = DockStyle.None, GripStyle = ToolStripGripStyle.Hidden, Visible = false, Cursor = Cursors.Default };
            Controls.Add(bar);
        }

        private Rectangle Dragged
        {
            get { return Rectangle.FromLTRB(Math.Min(start.X, end.X), Math.Min(start.Y, end.Y), Math.Max(start.X, end.X), Math.Max(start.Y, end.Y)); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawImage(image, 0, 0, image.Width * zoom, image.Height * zoom);
            if (start != end)
            {
                e.Graphics.DrawRectangle(Pens.Red, Dragged);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            dragging = true;
            start = end = e.Location;
            bar.Visible = false;
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!dragging) return;
            end = e.Location;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!dragging) return;
            dragging = false;
            end = e.Location;
            Invalidate();
            if (start == end) return;
            RectSelected = new Rectangle((int)(start.X / zoom), (int)(start.Y / zoom), (int)((end.X - start.X) / zoom), (int)((end.Y - start.Y) / zoom));
            Rectangle r = Dragged;
            bar.Location = new Point(Math.Max(0, Math.Min(r.Right - bar.Width, ClientSize.Width - bar.Width)),
                r.Bottom + bar.Height <= ClientSize.Height ? r.Bottom : Math.Max(0, r.Top - bar.Height));
            bar.Visible = true;
            DrawSelectedRectOk?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Escape) Close();
        }

        /// <summary>The selected part of the image, cut to the image's bounds.</summary>
        private Bitmap Selection()
        {
            Rectangle r = RectSelected;
            r = Rectangle.FromLTRB(Math.Min(r.Left, r.Right), Math.Min(r.Top, r.Bottom), Math.Max(r.Left, r.Right), Math.Max(r.Top, r.Bottom));
            r.Intersect(new Rectangle(Point.Empty, image.Size));
            return image.Clone(r, image.PixelFormat);
        }

        private void tbtnOK_Click(object sender, EventArgs e)
        {
            if (OKClick != null)
            {
                OKClick(this, e);
            }
            else
            {
                using (Bitmap b = Selection()) Clipboard.SetImage(b);
            }
            if (!IsDisposed) Close();
        }

        private void tbtnSave_Click(object sender, EventArgs e)
        {
            if (SaveClick != null)
            {
                SaveClick(this, e);
            }
            else
            {
                using (SaveFileDialog dialog = new SaveFileDialog { InitialDirectory = DefaultDir, Filter = "*.jpg|*.jpg|*.bmp|*.bmp|*.png|*.png" })
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        ImageFormat[] formats = { ImageFormat.Jpeg, ImageFormat.Bmp, ImageFormat.Png };
                        using (Bitmap b = Selection()) b.Save(dialog.FileName, formats[dialog.FilterIndex - 1]);
                    }
                }
            }
            if (!IsDisposed) Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            image.Dispose();
            base.OnFormClosed(e);
        }
    }
}
