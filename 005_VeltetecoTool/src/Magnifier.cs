/*
 * Shows a round lens that follows the mouse over a target control and displays a zoomed copy of
 * the screen under the cursor. AttachTo adds the lens as a child of the target and starts a 50 ms
 * timer. Each tick moves the lens beside the cursor and, if no capture is running, starts a
 * background worker. The worker has the UI thread copy the target's screen area, then crops a
 * square around the last mouse position, scales it to the lens size and draws a crosshair and
 * border. On completion the bitmap is swapped into a lock-guarded field that OnPaint draws, and
 * Detach stops the timer, removes the lens and drops the image.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace Veltetec.oTool
{
    /// <summary>
    /// 供 Control A 调用的智能放大镜类
    /// </summary>
    public class Magnifier : UserControl // 1. 必须继承 UserControl
    {
        private Control _targetControl; // 记录被附加的控件
        private readonly Timer _refreshTimer;
        private readonly BackgroundWorker _imageWorker;
        /// <summary>
        /// Integer division: 200 / 3 gives 66, so a 66-pixel square is stretched to 200 pixels, a
        /// zoom of about 3.03.
        /// </summary>
        private int _sourceRegionSize => _magnifierSize / _zoomFactor;
        private readonly int _zoomFactor = 3;
        private readonly int _magnifierSize = 200;
        /// <summary>
        /// Guards _currentMagnifiedImage, which the completion handler swaps and OnPaint and Detach
        /// read or release.
        /// </summary>
        private readonly object _imageLock = new object();
        /// <summary>
        /// Client-relative cursor position written by each tick and read by the worker to center
        /// the crop.
        /// </summary>
        private Point _lastMousePos;
        private Bitmap _currentMagnifiedImage;

        // 构造函数（初始化内部逻辑）
        public Magnifier()
        {
            this.Size = new Size(_magnifierSize, _magnifierSize);
            this.DoubleBuffered = true;

            // Clips the control to a circle; the ellipse spans 0 to 199 so its edge stays inside
            // the 200-pixel square.
            GraphicsPath path = new GraphicsPath();
            path.AddEllipse(0, 0, _magnifierSize - 1, _magnifierSize - 1);
            this.Region = new Region(path);

            // A Windows Forms timer, so ticks run on the UI thread, about 20 per second.
            _refreshTimer = new Timer { Interval = 50 };
            _refreshTimer.Tick += RefreshTimer_Tick;

            _imageWorker = new BackgroundWorker();
            _imageWorker.WorkerSupportsCancellation = true;
            _imageWorker.DoWork += ImageWorker_DoWork;
            _imageWorker.RunWorkerCompleted += ImageWorker_RunWorkerCompleted;

            // Hidden until a tick finds the cursor over the target.
            this.Visible = false;
        }

        /// <summary>
        /// 核心方法：附加到目标控件
        /// </summary>
        public void AttachTo(Control targetControl)
        {
            // A second call moves the lens: it leaves the previous target first.
            Detach();
            _targetControl = targetControl;
            // As a child of the target, the lens's Location is in the target's client coordinates,
            // the same space UpdateMagnifierPosition computes in.
            _targetControl.Controls.Add(this);
            this.BringToFront();
            _refreshTimer.Start();
        }

        public void Detach()
        {
            _refreshTimer.Stop();
            if (_targetControl != null)
            {
                _targetControl.Controls.Remove(this);
                _targetControl = null;
            }
            this.Visible = false;
            lock (_imageLock)
            {
                // Released under the same lock the completion handler uses for its swap.
                _currentMagnifiedImage?.Dispose();
                _currentMagnifiedImage = null;
            }
            if (_imageWorker.IsBusy)
            {
                // The worker checks CancellationPending once, right after the capture, and then
                // reports a cancellation.
                _imageWorker.CancelAsync();
            }
        }

        private void RefreshTimer_Tick(object sender, EventArgs e)
        {
            UpdateMagnifierPosition();
        }

        private void UpdateMagnifierPosition()
        {
            if (_targetControl == null || _targetControl.IsDisposed)
            {
                this.Visible = false;
                return;
            }

            Point absoluteMousePos = Control.MousePosition;
            Point relativeMousePos = _targetControl.PointToClient(absoluteMousePos);

            // Outside the client area the lens hides and no capture is started.
            if (!_targetControl.ClientRectangle.Contains(relativeMousePos))
            {
                this.Visible = false;
                return;
            }

            _lastMousePos = relativeMousePos;

            // The lens sits 20 pixels below and right of the cursor and flips to the other side on
            // any axis where it would overflow; with width 500 and cursor X 400, 420 + 200 exceeds
            // 500, so X becomes 400 - 20 - 200 = 180.
            int offset = 20;
            Point newLocation = new Point(relativeMousePos.X + offset, relativeMousePos.Y + offset);

            if (newLocation.X + _magnifierSize > _targetControl.Width)
            {
                newLocation.X = relativeMousePos.X - offset - _magnifierSize;
            }
            if (newLocation.Y + _magnifierSize > _targetControl.Height)
            {
                newLocation.Y = relativeMousePos.Y - offset - _magnifierSize;
            }

            this.Location = newLocation;
            this.Visible = true;

            // IsBusy limits capture to one run at a time; ticks during a run only move the lens.
            if (!_imageWorker.IsBusy)
            {
                _imageWorker.RunWorkerAsync();
            }
        }

        private void ImageWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (_targetControl == null || _targetControl.IsDisposed)
            {
                e.Cancel = true;
                return;
            }

            try
            {
                BackgroundWorker worker = sender as BackgroundWorker;
                Bitmap sourceImage = null;

                // Invoke blocks the worker until the capture has run on the UI thread, where the
                // target's properties are read.
                this.Invoke((MethodInvoker)delegate
                {
                    sourceImage = CaptureSourceImage();
                });

                if (sourceImage == null || worker.CancellationPending)
                {
                    sourceImage?.Dispose();
                    e.Cancel = true;
                    return;
                }

                // Square centered on the cursor; with the cursor at (100, 80) and a 66-pixel side
                // it is (67, 47, 66, 66).
                Rectangle sourceRect = new Rectangle(
                    _lastMousePos.X - _sourceRegionSize / 2,
                    _lastMousePos.Y - _sourceRegionSize / 2,
                    _sourceRegionSize,
                    _sourceRegionSize
                );

                // Near an edge the clipped square is smaller than 66 pixels, yet it is still
                // scaled over the full 200-pixel lens.
                sourceRect.Intersect(new Rectangle(0, 0, sourceImage.Width, sourceImage.Height));

                Bitmap magnifiedImage = new Bitmap(_magnifierSize, _magnifierSize);
                using (Graphics g = Graphics.FromImage(magnifiedImage))
                {
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                    g.DrawImage(
                        sourceImage,
                        new Rectangle(0, 0, _magnifierSize, _magnifierSize),
                        sourceRect,
                        GraphicsUnit.Pixel
                    );
                    // The decoration is drawn into the bitmap, so OnPaint only has to copy it.
                    DrawDecoration(g);
                }

                sourceImage.Dispose();
                e.Result = magnifiedImage;
            }
            catch (Exception)
            {
                // Any exception, such as Invoke on a disposed lens, is reported as a cancellation
                // so the completion handler ignores it.
                e.Cancel = true;
            }
        }

        private void ImageWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread; cancelled or failed runs keep the previous image.
            if (e.Cancelled || e.Error != null) return;

            Bitmap newImage = e.Result as Bitmap;
            if (newImage != null)
            {
                lock (_imageLock)
                {
                    // Swap first, then dispose, so the field never refers to a disposed bitmap.
                    Bitmap oldImage = _currentMagnifiedImage;
                    _currentMagnifiedImage = newImage;
                    oldImage?.Dispose();
                }
                this.Invalidate();
            }
        }

        /// <summary>
        /// 截取源图像
        /// </summary>
        private Bitmap CaptureSourceImage()
        {
            if (_targetControl == null || _targetControl.IsDisposed) return null;

            // Bounds are in the parent's client coordinates; RectangleToScreen turns them into
            // screen coordinates for CopyFromScreen.
            Rectangle targetScreenBounds = _targetControl.Bounds;
            if (_targetControl.Parent != null)
            {
                targetScreenBounds = _targetControl.Parent.RectangleToScreen(targetScreenBounds);
            }

            // The bitmap is as large as the target, and the worker disposes it after cropping.
            Bitmap capture = new Bitmap(targetScreenBounds.Width, targetScreenBounds.Height);
            using (Graphics g = Graphics.FromImage(capture))
            {
                g.CopyFromScreen(targetScreenBounds.Location, Point.Empty, targetScreenBounds.Size);
            }
            return capture;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Returns early when detached, leaving only the base background.
            if (!this.Visible || _targetControl == null || _targetControl.IsDisposed) return;

            Bitmap imageToDraw;
            lock (_imageLock)
            {
                imageToDraw = _currentMagnifiedImage;
            }

            if (imageToDraw != null)
            {
                e.Graphics.DrawImage(imageToDraw, 0, 0);
            }
        }

        private void DrawDecoration(Graphics g)
        {
            // Crosshair lines through pixel 100 mark the point under the cursor.
            int center = _magnifierSize / 2;
            using (Pen crossPen = new Pen(Color.Red, 1f))
            {
                g.DrawLine(crossPen, center, 0, center, _magnifierSize);
                g.DrawLine(crossPen, 0, center, _magnifierSize, center);
            }
            using (Pen borderPen = new Pen(Color.Black, 2f))
            {
                // Inset by 1 and shrunk by 3 so the 2-pixel border stays inside the circular
                // region.
                g.DrawEllipse(borderPen, 1, 1, _magnifierSize - 3, _magnifierSize - 3);
            }
        }

        // 释放资源
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Stopping the timer keeps further ticks from running against a disposed lens.
                _refreshTimer?.Stop();
                _refreshTimer?.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // Resets the size to 200 so the control keeps matching the circular region set in the
            // constructor.
            this.Size = new Size(_magnifierSize, _magnifierSize);
        }

    }
}
