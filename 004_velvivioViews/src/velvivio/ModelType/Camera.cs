using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DirectShowLib;
using oEdof.Helper;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using Prism.Mvvm;
using Serilog;

namespace velvivio.ModelType
{
    /// <summary>
    /// The camera that was handed over: read through OpenCV (the DirectShow device at its place in
    /// the device list, or a stream URL through FFmpeg) on a worker thread. The newest frame is
    /// kept for GetCurrentBitmap and shown through VideoSource.
    /// </summary>
    public class Camera : BindableBase
    {
        /// <summary>
        /// 001's product name (its ini is setting\app\projectName.ini) and its default picture folder name.
        /// </summary>
        public static string projectName = string.Empty;
        public static string pathName = string.Empty;

        private readonly DsDevice _device;
        private readonly string _source;
        private readonly object _frameLock = new object();
        private Bitmap _currentBitmap;
        private Task _decodeTask;
        private WriteableBitmap _videoSource;

        public Camera(DsDevice device, int index, string source)
        {
            _device = device;
            _source = source;
        }

        public bool IsStartPreview { get; set; }

        /// <summary>
        /// Set to hand the next frame to StitchAction, once.
        /// </summary>
        public bool IsStartup { get; set; }

        public Action<Bitmap> StitchAction { get; set; }

        /// <summary>
        /// The part of the frame (as fractions) that stitching takes.
        /// </summary>
        public System.Windows.Rect CaptureAreaScale { get; set; } = new System.Windows.Rect(0.1, 0.1, 0.8, 0.8);

        public WriteableBitmap VideoSource
        {
            get { return _videoSource; }
            private set { SetProperty(ref _videoSource, value); }
        }

        public void Decoding()
        {
            IsStartPreview = true;
            _decodeTask = Task.Run(() => DecodeLoop());
        }

        private void DecodeLoop()
        {
            try
            {
                int index = Array.FindIndex(DshowHelper.DsDevices, d => d.DevicePath == _device?.DevicePath);
                using (var capture = _device?.DevicePath != null ? new VideoCapture(index, VideoCaptureAPIs.DSHOW) : new VideoCapture(_source, VideoCaptureAPIs.FFMPEG))
                using (var frame = new Mat())
                {
                    while (IsStartPreview && capture.Read(frame) && !frame.Empty())
                    {
                        var bitmap = frame.ToBitmap();
                        lock (_frameLock)
                        {
                            _currentBitmap?.Dispose();
                            _currentBitmap = bitmap;
                        }
                        var startup = IsStartup ? GetCurrentBitmap() : null;
                        IsStartup = false;
                        Application.Current?.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            ShowFrame();
                            if (startup != null)
                            {
                                StitchAction?.Invoke(startup);
                            }
                        }));
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Debug("相机读取异常：" + ex.Message);
            }
        }

        private void ShowFrame()
        {
            lock (_frameLock)
            {
                if (_currentBitmap == null)
                {
                    return;
                }
                var rect = new Rectangle(0, 0, _currentBitmap.Width, _currentBitmap.Height);
                if (VideoSource == null || VideoSource.PixelWidth != rect.Width || VideoSource.PixelHeight != rect.Height)
                {
                    VideoSource = new WriteableBitmap(rect.Width, rect.Height, 96, 96, PixelFormats.Bgr24, null);
                }
                WriteableBitmapHelper.BitmapCopyToWriteableBitmap(_currentBitmap, VideoSource, rect, 0, 0, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            }
        }

        /// <summary>
        /// A copy of the newest frame (the caller owns it), or null before the first frame.
        /// </summary>
        public Bitmap GetCurrentBitmap()
        {
            lock (_frameLock)
            {
                return _currentBitmap?.Clone(new Rectangle(0, 0, _currentBitmap.Width, _currentBitmap.Height), _currentBitmap.PixelFormat);
            }
        }

        /// <summary>
        /// Saves the newest frame as yyyyMMddHHmmss.jpg in the given folder.
        /// </summary>
        public void Photograph(string folder)
        {
            using (var bitmap = GetCurrentBitmap())
            {
                if (bitmap == null || string.IsNullOrEmpty(folder))
                {
                    return;
                }
                Directory.CreateDirectory(folder);
                bitmap.Save(Path.Combine(folder, DateTime.Now.ToString("yyyyMMddHHmmss") + ".jpg"), ImageFormat.Jpeg);
            }
        }

        /// <summary>
        /// Ends the read loop and waits for it (up to 3 s).
        /// </summary>
        public void Stop()
        {
            IsStartPreview = false;
            _decodeTask?.Wait(3000);
        }
    }

    /// <summary>
    /// Kept by the view model; holds no state of its own.
    /// </summary>
    public class YUV420PDecodeHelper
    {
    }
}
