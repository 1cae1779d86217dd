using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DirectShowLib;
using FFmpeg.AutoGen;
using oEdof.Helper;
using oEdof.ViewModels;
using Prism.Mvvm;
using Serilog;

namespace edof.ModelType
{
    /// <summary>
    /// The camera that 001 handed over: opened through FFmpeg (the DirectShow device by name, or
    /// the RTSP stream of a network camera) and decoded on a worker thread. The newest frame is kept
    /// for GetCurrentBitmap and shown through VideoSource.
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
        /// Set to hand the next frame to MergeAction, once.
        /// </summary>
        public bool IsStartup { get; set; }

        public Action<Bitmap> MergeAction { get; set; }

        public WriteableBitmap VideoSource
        {
            get { return _videoSource; }
            private set { SetProperty(ref _videoSource, value); }
        }

        public void Decoding(int width, int height)
        {
            IsStartPreview = true;
            string url = _device?.Name != null ? "video=" + _device.Name
                : _source.StartsWith("rtsp://") ? _source : "rtsp://" + _source + "/av0_" + CameraViewModel.rtspType;
            _decodeTask = Task.Run(() => DecodeLoop(url, _device?.Name != null ? "dshow" : null, new System.Drawing.Size(width, height)));
        }

        private unsafe void DecodeLoop(string url, string format, System.Drawing.Size size)
        {
            try
            {
                var decoder = new FFdcHelper(url, format, size);
                var converter = new FFCHelper(decoder.FrameSize, decoder.PixelFormat, decoder.FrameSize,
                    AVPixelFormat.AV_PIX_FMT_BGR24, this, new YUV420PDecodeHelper());
                while (IsStartPreview && decoder.TryDecodeNextFrame(out AVFrame frame))
                {
                    AVFrame bgr = converter.Convert(frame);
                    var rect = new Rectangle(0, 0, bgr.width, bgr.height);
                    using (var view = new Bitmap(bgr.width, bgr.height, bgr.linesize[0], System.Drawing.Imaging.PixelFormat.Format24bppRgb, (IntPtr)bgr.data[0]))
                    {
                        var copy = view.Clone(rect, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                        lock (_frameLock)
                        {
                            _currentBitmap?.Dispose();
                            _currentBitmap = copy;
                        }
                    }
                    var startup = IsStartup ? GetCurrentBitmap() : null;
                    IsStartup = false;
                    Application.Current?.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        ShowFrame(rect);
                        if (startup != null)
                        {
                            MergeAction?.Invoke(startup);
                        }
                    }));
                }
            }
            catch (Exception ex)
            {
                Log.Debug("相机解码异常：" + ex.Message);
            }
            FFdcHelper.closeStream();
        }

        private void ShowFrame(Rectangle rect)
        {
            if (VideoSource == null || VideoSource.PixelWidth != rect.Width || VideoSource.PixelHeight != rect.Height)
            {
                VideoSource = new WriteableBitmap(rect.Width, rect.Height, 96, 96, PixelFormats.Bgr24, null);
            }
            lock (_frameLock)
            {
                if (_currentBitmap != null && _currentBitmap.Width == rect.Width && _currentBitmap.Height == rect.Height)
                {
                    WriteableBitmapHelper.BitmapCopyToWriteableBitmap(_currentBitmap, VideoSource, rect, 0, 0, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                }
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
        /// Saves the newest frame as EDOF_yyyyMMddHHmmss.jpg in the given folder.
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
                bitmap.Save(Path.Combine(folder, "EDOF_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".jpg"), ImageFormat.Jpeg);
            }
        }

        /// <summary>
        /// Ends the decode loop and waits for it (up to 3 s); the loop closes the stream.
        /// </summary>
        public void Stop()
        {
            IsStartPreview = false;
            _decodeTask?.Wait(3000);
        }
    }

    /// <summary>
    /// Handed to FFCHelper with each conversion; holds no state of its own.
    /// </summary>
    public class YUV420PDecodeHelper
    {
    }

    public enum EdofTypeEnum
    {
        Edof_Manual = 0,
        Edof_Auto,
        Edof_Full_Range,
        Edof_One_Thrid_Range,
        Edof_Two_Thrid_Range,
        Edof_ResetForStart,
        Edof_Stopped
    }
}
