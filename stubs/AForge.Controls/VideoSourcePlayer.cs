// Stand-in for AForge.Controls' VideoSourcePlayer: a control that runs a video source, hands each frame to its
// NewFrame handlers and shows the last frame scaled into its client area.
using System.Drawing;
using System.Windows.Forms;
using AForge.Video;

namespace AForge.Controls
{
    public class VideoSourcePlayer : Control
    {
        public delegate void NewFrameHandler(object sender, ref Bitmap image);

        IVideoSource videoSource;
        Bitmap currentFrame;
        readonly object frameLock = new object();

        public VideoSourcePlayer() { SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true); }

        public event NewFrameHandler NewFrame;

        public IVideoSource VideoSource
        {
            get => videoSource;
            set
            {
                if (videoSource != null) videoSource.NewFrame -= OnSourceFrame;
                videoSource = value;
                if (videoSource != null) videoSource.NewFrame += OnSourceFrame;
                lock (frameLock) currentFrame = null;
                Invalidate();
            }
        }

        public void Start() => videoSource?.Start();
        public void SignalToStop() => videoSource?.SignalToStop();
        public void WaitForStop() => videoSource?.WaitForStop();

        void OnSourceFrame(object sender, NewFrameEventArgs e)
        {
            var image = (Bitmap)e.Frame.Clone();
            NewFrame?.Invoke(this, ref image);
            // The handlers may keep the frame they were given, so it is shown as it is and not disposed here.
            lock (frameLock) currentFrame = image;
            if (IsHandleCreated) BeginInvoke((MethodInvoker)Invalidate);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            lock (frameLock)
                if (currentFrame != null) e.Graphics.DrawImage(currentFrame, ClientRectangle);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) SignalToStop();
            base.Dispose(disposing);
        }
    }
}
