/*
 * Drives a camera preview and a live image-stitching pipeline for a WPF view. The constructor
 * reads the chosen device and resolution from Global, finds a DirectShow device or builds an RTSP
 * address, starts decoding, and lists the calibrations whose size matches the resolution. When the
 * camera fires its StitchAction, StitchingHandle runs a background loop that polls the latest
 * frame and crops it to the capture area. Depending on the mode, the loop feeds the frame to a
 * native stitcher or stitches a supplied image list, and pushes a scaled mosaic into
 * StitchImageSource. UI calls never touch the native stitcher; they only set flags such as
 * IsResetClicked, CaptureToStitch, SaveImgMark, IsCloseStitch and IsSwitchResolutionClicked, which
 * the loop reads and clears on its next pass. Saved mosaics are cropped, written as JPEG with
 * calibration text in their metadata, and placed in a folder read from an INI file.
 */
using DirectShowLib;
using FFmpeg.AutoGen;
using Serilog;
using velvivio.GlobalState;
using velvivio.Helper;
using velvivio.ModelType;
using oEdof.Helper;
using oEdof.ModelType;
using oEdof.ViewModels;
using OpenCvSharp.Extensions;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using static OpenCvSharp.LineIterator;
using static velvivio.Views.CameraView;
namespace velvivio.ViewModels
{
    /// <summary>
    /// Shares plain fields between UI-thread callers and the background stitching task. Requests
    /// therefore take effect only when the loop next reaches the code that checks them.
    /// </summary>
    public class CameraViewModel : ViewModelbase
    {
        /// <summary>
        /// Win32 INI reader, used only by ReadIniFile; the value is copied into the caller's
        /// StringBuilder up to the given size.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder value, int size, string filePath);
        #region 私有变量
        [DllImport("ntdll.dll", EntryPoint = "memcpy", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Memcpy(IntPtr dest, IntPtr source, int length);

        /// <summary>
        /// Returns a native stitcher handle. The loop passes type 1 for auto and manual modes and
        /// type 2 for static mode, each time with explicit 40000 by 40000 limits.
        /// </summary>
        [DllImport("VeltetecImageStitch.dll", EntryPoint = "CreateStitcher", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CreateStitcher(int type, int max_width = 40000, int max_height = 40000);

        /// <summary>
        /// Applied once right after each CreateStitcher call. Changed settings therefore reach the
        /// stitcher only when the loop rebuilds it.
        /// </summary>
        [DllImport("VeltetecImageStitch.dll", EntryPoint = "SetAdvancedSetting", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool SetAdvancedSetting(IntPtr stitch_handle, ref AdvancedSetting advancedSettingPtr);
        /// <summary>
        /// Feeds one frame into the stitcher. On return, dst_img_ptr holds a native Mat pointer
        /// that the loop wraps with Mat.FromNativePointer. Status text goes into the caller-pinned
        /// buffer of str_len bytes, and the bool is marshalled as one byte.
        /// </summary>
        [DllImport("VeltetecImageStitch.dll", EntryPoint = "DoImageStitch", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DoImageStitch(IntPtr mfif_handle, IntPtr src_img_ptr, ref IntPtr dst_img_ptr, IntPtr err_str, int str_len);
        /// <summary>
        /// Reports where the newest frame lies in the mosaic. The loop treats these values as
        /// mosaic pixels and scales them together with the image.
        /// </summary>
        [DllImport("VeltetecImageStitch.dll", EntryPoint = "GetRealTimeDrawRect", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool GetRealTimeDrawRect(IntPtr stitch_handle, ref int x, ref int y, ref int width, ref int height);

        /// <summary>
        /// Clears the accumulated mosaic but keeps the handle; the loop uses it for reset requests.
        /// ReleaseStitcher below is used when the mode changes and when the loop exits.
        /// </summary>
        [DllImport("VeltetecImageStitch.dll", EntryPoint = "ResetStitcher", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ResetStitcher(ref IntPtr stitch_handle);

        [DllImport("VeltetecImageStitch.dll", EntryPoint = "ReleaseStitcher", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseStitcher(ref IntPtr stitch_handle);

        /// <summary>
        /// Stitches a whole array of native Mat pointers in one call; this is used only in static
        /// mode.
        /// </summary>
        [DllImport("VeltetecImageStitch.dll", EntryPoint = "GetStaticStitchResult", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool GetStaticStitchResult(IntPtr stitch_handle, ref IntPtr[] src_img_list_ptr, int img_number, ref IntPtr dst_img_ptr,IntPtr err_str, int str_len);


        public YUV420PDecodeHelper DecodeHelper { get; } = new YUV420PDecodeHelper();

        /// <summary>
        /// Set only in InitCameraInfo. It stays null when no matching device is found, and then
        /// Play does nothing.
        /// </summary>
        Camera _selCamera = null;
        Resolution _selResolution = null;
        /// <summary>
        /// Parallel to _filteredCalibrations: entry i of this list is the label for
        /// _filteredCalibrations[i].
        /// </summary>
        private List<string> _calibrationItems = new List<string>();
        /// <summary>
        /// A value of -1 means no selection, and GetSelectedCalibration then returns null.
        /// </summary>
        private int _selectedCalibrationIndex = -1;
        private List<Calibration> _filteredCalibrations = new List<Calibration>();
        List<Camera> videoInputDeviceProvider = new List<Camera>();
        /// <summary>
        /// 是否已经初始化拼接功能，
        /// </summary>
        private bool hasInit = false;
        /// <summary>
        /// Size of the first frame, set by InitStitch on the UI thread.
        /// </summary>
        private OpenCvSharp.Size _resolution;
        /// <summary>
        /// Current mosaic. It can be a Mat wrapping the native result, a clone of a cropped frame,
        /// the crop itself, or a region view made when saving.
        /// </summary>
        private OpenCvSharp.Mat _stitchImage = null;
        /// <summary>
        /// Keeps the stitching loop running; it is set by StitchingHandle and cleared by close
        /// requests.
        /// </summary>
        private bool IsStartStitch = false;
        /// <summary>
        /// Asks the loop to exit at the end of its current pass; Play clears it so a new loop is
        /// not closed by a stale request.
        /// </summary>
        private bool IsCloseStitch = false;
        /// <summary>
        /// Reset request; it is honoured only in auto or manual mode, so in static mode it stays
        /// pending.
        /// </summary>
        private bool IsResetClicked = false;
        /// <summary>
        /// Set by ResolutionChanged; the loop turns it into a close request.
        /// </summary>
        private bool IsSwitchResolutionClicked = false;
        /// <summary>
        /// 保存之前的图像和RealRect
        /// </summary>
        OpenCvSharp.Mat stitchImageBeforeSaved = new OpenCvSharp.Mat();
        /// <summary>
        /// Companion to stitchImageBeforeSaved, restored with it.
        /// </summary>
        OpenCvSharp.Rect2d realTimeRectBeforeSaved = new OpenCvSharp.Rect2d(0,0,0,0);
        /// <summary>
        /// REAL-TIME实时画面矩形框
        /// </summary>
        OpenCvSharp.Rect2d realtime_draw_rect = new OpenCvSharp.Rect2d(0,0,0,0);
        /// <summary>
        /// Raised by SavePhoto and consumed once by the loop, which crops and writes the mosaic.
        /// </summary>
        bool SaveImgMark = false;

        /// <summary>
        /// 图片是否可以保存
        /// </summary>
        public bool IsImgCanBeSave = true;

        /// <summary>
        /// 截图的范围
        /// </summary>
        Rect captureScaleRect = new Rect(0.1, 0.1, 0.8, 0.8);

        /// <summary>
        /// Pixel crop computed from cropScaleRect against the mosaic size at save time.
        /// </summary>
        OpenCvSharp.Rect cropRect = new OpenCvSharp.Rect(0,0,0,0);
        /// <summary>
        /// Fractions of the mosaic to save, supplied by SavePhoto; the default is the whole image.
        /// </summary>
        Rect cropScaleRect = new Rect(0,0,1,1);
        /// <summary>
        /// Backing field for CaptureAreaX; the four capture-area fields are changed only through
        /// their properties.
        /// </summary>
        private double _captureAreaX;
        private double _captureAreaY;
        private double _captureAreaWidth;
        private double _captureAreaHeight;

        /// <summary>
        /// 拼接模式
        /// </summary>
        public StitchMode stitch_mode = StitchMode.AutoStitch;
        /// <summary>
        /// 是否是圆柱拼接
        /// </summary>
        public bool IsCylindricalStitch = false;
        /// <summary>
        /// 拉取图片进行拼接
        /// </summary>
        public bool CaptureToStitch = false;
        /// <summary>
        /// Must be set through SetStitchImgList before a static stitch is triggered. The list is
        /// stored by reference, not copied.
        /// </summary>
        List<OpenCvSharp.Mat> static_img_list;
        /// <summary>
        /// 拼接灵敏度，0-低，1-中低，2-高
        /// </summary>
        private int _stitchSensitivity = 1;

        /// <summary>
        /// Result of the last native stitch call, readable through GetStitchRestultMark.
        /// </summary>
        private bool stitch_mark = false;

        /// <summary>
        /// Replaced, not mutated, on every display update; the UI binds to StitchImageSource.
        /// </summary>
        private WriteableBitmap _stitchImageSource;


        /// <summary>
        /// Order matters: InitCalibration filters by SelResolution, which InitCameraInfo sets
        /// first. InitCameraInfo ends the process when the device or resolution setting is empty.
        /// </summary>
        public CameraViewModel() : base(null)
        {
            // 初始化相机信息（又可以选择模式了，但必须在拼接图像后面）
            InitCameraInfo();
            // 绑定关闭相机预览
            Global.CloseWindowAction = CloseWindowHandle;
            InitCalibration();
        }

        /// <summary>
        /// Registered as Global.CloseWindowAction. Clearing IsStartStitch lets the loop finish its
        /// pass and release the stitcher, and the camera is stopped only if one was found.
        /// </summary>
        private void CloseWindowHandle(Camera obj)
        {
            IsStartStitch = false;
            if (SelCamera != null)
            {
                Stop();
            }
        }
        #endregion
        /// <summary>
        /// 初始化相机信息
        /// </summary>
        public void InitCameraInfo()
        {
            // Holds either a DirectShow device path or a network address, depending on the branch
            // below.
            string commonDevice = Global.SelectedDevice;
            if (string.IsNullOrEmpty(commonDevice))
            {
                MessageBox.Show("未能找到设备，请检查配置文件！", "警告", MessageBoxButton.OK, MessageBoxImage.Error);
                Log.Debug("device.txt 配置为空！");
                Environment.Exit(0);
            }
            if (string.IsNullOrEmpty(Global.SelectedResolution))
            {
                MessageBox.Show("分辨率配置异常，请检查配置文件！", "警告", MessageBoxButton.OK, MessageBoxImage.Error);
                Log.Debug("deviceNane.txt 配置为空！");
                Environment.Exit(0);
            }
            // 分辨率标准化
            string resolution = Global.SelectedResolution.Replace("×", "x").ToLower();

            // Network branch: a standalone launch whose resolution carries a "|channel" suffix, or
            // a child launch with an RTSP device type.
            if ((Global.StarType == Global.StartTypeEnum.INDEPENDENT_EXE && resolution.Contains("|")) || (Global.StarType == Global.StartTypeEnum.CHILD_EXE && Global.DeviceType == Global.DeviceTypeEnum.RTSP_TYPE))
            {
                if (resolution.Contains("|"))
                {
                    // Takes the last character as the channel and cuts the last two. "1920x1080|2"
                    // gives channel "2" and resolution "1920x1080", so only single-character
                    // channels parse this way.
                    string nvr_channelNo = resolution.Substring(resolution.Length - 1, 1);
                    resolution = resolution.Substring(0, resolution.Length - 2);
                    if (Global.StarType == Global.StartTypeEnum.INDEPENDENT_EXE)
                    {
                        commonDevice = "rtsp://" + commonDevice + "/av0_" + nvr_channelNo;
                    }
                }
                _selResolution = new Resolution(resolution);

                // Built with a null moniker, since this branch has no local DirectShow device.
                DsDevice device = new DsDevice(null);
                _selCamera = new Camera(device, -1, commonDevice);
                // Lets the camera decide when stitching starts; its callback runs
                // StartStitchingHandle.
                _selCamera.StitchAction = StartStitchingHandle;
                
                Play();
            }
            else
            {
                // 从本地文件中读取数据。
                _selResolution = new Resolution(resolution);
                // The resolution is set before the search, so SelResolution is valid even when no
                // device matches.
                DsDevice selDevice = null;
                List<DsDevice> listSource = DshowHelper.DsDevices.ToList();
                string targetDeviceStr = commonDevice.ToLower();
                Log.Information("Target device:" + targetDeviceStr);

                // The first device wins if it matches either exactly, after lowercasing, or by the
                // looser substring test below.
                for (int i = 0; i < listSource.Count; i++)
                {
                    string sourceStr = listSource[i].DevicePath.ToLower();      //@device:pnp:\\?\usb#vid_04b4&pid_6600&mi_00#6&1b52eb29&0&0000#{65e8773d-8f56-11d0-a3b9-00a0c9223196}\global
                    Log.Information("Source device:" + sourceStr);

                    if (sourceStr.Equals(targetDeviceStr))
                    {
                        selDevice = listSource[i];
                        break;
                    }

                    // The verbatim strings remove the two-character text sequences backslash-r and
                    // backslash-n, not control characters. Double backslashes become "#" to match
                    // the DirectShow path form.
                    string target_temp=targetDeviceStr.Replace(@"\r","").Replace(@"\n","");
                    target_temp = target_temp.Replace(@"\\", "#");

                    if (sourceStr.Contains(target_temp))
                    {
                        selDevice = listSource[i];
                        break;
                    }
                }

                // On failure only a message is shown. _selCamera stays null, Play is not called,
                // and the application keeps running.
                if (selDevice == null)
                {
                    MessageBox.Show("未找到相机！请检查设备是否连接正常！");
                }
                else
                {
                    Log.Debug(string.Format("查找对应的相机！DevicePath={0}，DeviceName={1}", selDevice.DevicePath, selDevice.Name));
                    _selCamera = new Camera(selDevice, -1,commonDevice);
                    _selCamera.StitchAction = StartStitchingHandle;
                    Play();
                }
            }
        }

       
        /// <summary>
        /// Can be null when no device was found; callers such as Stop and ResolutionChanged use it
        /// without checking.
        /// </summary>
        public Camera SelCamera
        {
            get
            {
                return this._selCamera;
            }
        }
     
        /// <summary>
        /// 播放相机
        /// </summary>
        public void Play()
        {
            // Clearing both close flags here stops a loop started after this call from exiting on
            // its first pass.
            if (_selCamera != null)
            {
                SelCamera.IsStartup = true;
                IsCloseStitch = false;
                IsSwitchResolutionClicked = false;
                SelCamera.Decoding();
            }
        }

        /// <summary>
        /// 停止预览
        /// </summary>
        public void Stop()
        {
            // The loop sees IsCloseStitch at the end of its current pass; SelCamera must not be
            // null here.
            IsCloseStitch = true;
            SelCamera.IsStartPreview = false;
            SelCamera.Stop();
        }

        /// <summary>
        /// Blocks the caller, polling every 100 ms, while a previous Photograph task is still
        /// encoding. Then it asks the camera to save its own frame and hands the crop fractions to
        /// the loop, which saves the stitched image on its next full pass.
        /// </summary>
        public void SavePhoto(Rect scale_info)
        {
            while (!IsImgCanBeSave)
            {
                Thread.Sleep(100);
            }
            SelCamera.Photograph(FilePath);
            cropScaleRect = scale_info;
            SaveImgMark = true;
        }

        /// <summary>
        /// Play clears the close flags, and then the preview is turned back on.
        /// </summary>
        public void ReStart()
        {
            this.Play();
            SelCamera.IsStartPreview = true;
        }


        public Resolution SelResolution
        {
            get
            {
                return this._selResolution;
            }

        }

        /// <summary>
        /// 标定下拉框数据源
        /// </summary>
        public List<string> CalibrationItems
        {
            get
            {
                return this._calibrationItems;
            }
            set
            {
                this.SetProperty(ref this._calibrationItems, value, nameof(this.CalibrationItems));
            }
        }

        /// <summary>
        /// 当前选中的标定项索引
        /// </summary>
        public int SelectedCalibrationIndex
        {
            get
            {
                return this._selectedCalibrationIndex;
            }
            set
            {
                this.SetProperty(ref this._selectedCalibrationIndex, value, nameof(this.SelectedCalibrationIndex));
            }
        }

        /// <summary>
        /// 初始化标定列表，根据当前分辨率过滤并生成前缀标记
        /// </summary>
        private void InitCalibration()
        {
            // Keeps only calibrations whose width and height equal the selected video size.
            var list = Global.GetCalibrations();
            _filteredCalibrations = list.Where(x => x.Width == SelResolution.VideoSize.Width && x.Height == SelResolution.VideoSize.Height).ToList();
            int index = 1;
            // The closure increments index as ToList runs, giving labels "1_A", "2_B" and so on,
            // numbered from 1 in list order.
            var items = _filteredCalibrations.Select(x => $"{index++}_{x.Name}").ToList();
            CalibrationItems = items;
            if (CalibrationItems.Count > 0)
            {
                // Selects the first entry when any exist; otherwise the index stays -1.
                SelectedCalibrationIndex = 0;
            }
        }

        private Calibration GetSelectedCalibration()
        {
            // Returns null for -1 or an index past the filtered list, and SaveBitmap then writes
            // no metadata.
            if (SelectedCalibrationIndex >= 0 && SelectedCalibrationIndex < _filteredCalibrations.Count)
            {
                return _filteredCalibrations[SelectedCalibrationIndex];
            }
            return null;
        }

        public List<Camera> VideoInputDeviceProvider
        {
            get
            {
                return this.videoInputDeviceProvider;
            }
            set
            {
                this.SetProperty(ref this.videoInputDeviceProvider, value, nameof(VideoInputDeviceProvider));
            }
        }

        public Bitmap GetCurrentFrame()
        {
            // Returns null when there is no camera, and the loop then waits 100 ms and polls
            // again.
            return this.SelCamera?.GetCurrentBitmap();
        }

        /// <summary>
        /// Async void and fire-and-forget. It flags a close, waits 500 ms, stops the camera, then
        /// waits up to ten one-second steps for the loop to clear IsStartStitch. After that it
        /// restarts whether or not the loop ended.
        /// </summary>
        public async void ResolutionChanged()
        {
            IsSwitchResolutionClicked = true;
            IsCloseStitch = true;

            await Task.Delay(500);
            SelCamera.IsStartPreview = false;
            SelCamera.Stop();

            for (int i = 0; i < 10; i++)
            {
                if (IsStartStitch)
                {
                    await Task.Delay(1000);
                }
                else
                {
                    break;
                }
            }
            this.ReStart();
        }

        /// <summary>
        /// X方向尺寸
        /// </summary>
        public double CaptureAreaX
        {
            get => _captureAreaX;
            // Raises the change under CaptureAreaMargin rather than under its own name, so
            // bindings to the computed margin re-read it; CaptureAreaY does the same.
            set => SetProperty(ref _captureAreaX, value, nameof(CaptureAreaMargin));
        }

        /// <summary>
        /// Y方向尺寸
        /// </summary>
        public double CaptureAreaY
        {
            get => _captureAreaY;
            set => SetProperty(ref _captureAreaY, value, nameof(CaptureAreaMargin));
        }

        /// <summary>
        /// 宽度
        /// </summary>
        public double CaptureAreaWidth
        {
            get => _captureAreaWidth;
            // Width and height notify under their own names, unlike X and Y.
            set => SetProperty(ref _captureAreaWidth, value, nameof(CaptureAreaWidth));
        }
        /// <summary>
        /// 高度
        /// </summary>
        public double CaptureAreaHeight
        {
            get => _captureAreaHeight;
            set => SetProperty(ref _captureAreaHeight, value, nameof(CaptureAreaHeight));
        }
        /// <summary>
        /// Places the capture area by its left and top offsets only; right and bottom are zero.
        /// </summary>
        public Thickness CaptureAreaMargin => new Thickness(CaptureAreaX, CaptureAreaY, 0, 0);

        /// <summary>
        /// 更新拼接最大图片尺寸显示图
        /// </summary>
        public event Action<int, int> UpdateStitchMaxImgSizeInfo;
        /// <summary>
        /// 更新拼接当前图片尺寸显示
        /// </summary>
        public event Action<int, int> UpdateCurrentImgSizeInfo;
        /// <summary>
        /// 更新拼接错误信息
        /// </summary>
        public event Action<string> UpdateStitchErrInfo;
        /// <summary>
        /// 更新拼接区域信息
        /// </summary>
        public event Action<double, double ,double,double> UpdateStitchAeraInfo;
        
        /// <summary>
        /// 拼接灵敏度
        /// </summary>
        public int StitchSensitivity
        {
            get
            {
                return this._stitchSensitivity;
            }
            set
            {
                // A new value reaches the stitcher only when the loop rebuilds it, on the first
                // pass or after a mode or cylindrical change.
                this.SetProperty(ref this._stitchSensitivity, value, nameof(this.StitchSensitivity));
            }
        }

        /// <summary>
        /// 设置用于静态拼接的图像列表
        /// </summary>
        /// <param name="img_list"></param>
        public void SetStitchImgList(List<OpenCvSharp.Mat> img_list)
        {
            // The Mats must stay alive until the static stitch runs, because only their native
            // pointers are passed.
            static_img_list = img_list;
        }

        /// <summary>
        /// 返回拼接结果标记
        /// </summary>
        /// <returns></returns>
        public bool GetStitchRestultMark()
        {
            // Written by the background loop and reset to false at each rebuild, reset or attempt.
            return stitch_mark;
        }

        /// <summary>
        /// 根据拼接灵敏度获取对应的配置参数
        /// </summary>
        /// <returns></returns>
        private (int featurePoints, int matchPoints) GetStitchParameters()
        {
            // Config keys override the defaults. Sensitivity 0 gives (40, 20), 1 gives (60, 30)
            // and 2 gives (100, 40); any other value falls back to the moderate pair.
            switch (StitchSensitivity)
            {
                case 0: // 低 - 灵敏
                    return (ConfigHelper.GetIntSetting("sensitiveFeaturePointNumber", 40),
                            ConfigHelper.GetIntSetting("sensitiveMatchPointNumber", 20));
                case 1: // 中低 - 稳定(中等)
                    return (ConfigHelper.GetIntSetting("moderateFeaturePointNumber", 60),
                            ConfigHelper.GetIntSetting("moderateMatchPointNumber", 30));
                case 2: // 高 - 高稳定
                    return (ConfigHelper.GetIntSetting("stableFeaturePointNumber", 100),
                            ConfigHelper.GetIntSetting("stableMatchPointNumber", 40));
                default:
                    return (ConfigHelper.GetIntSetting("moderateFeaturePointNumber", 60),
                            ConfigHelper.GetIntSetting("moderateMatchPointNumber", 30));
            }
        }

        /// <summary>
        /// 初始化拼接图像显示，将图像设置为指定尺寸并用RGB(37,37,37)填充
        /// </summary>
        /// <param name="width">图像宽度</param>
        /// <param name="height">图像高度</param>
        private void ResetStitchImageSource(int width, int height)
        {
            // 创建新的WriteableBitmap
            StitchImageSource = new WriteableBitmap(width, height, 0, 0, System.Windows.Media.PixelFormats.Bgr24, null);

            // 计算每行像素的字节数（Bgr24格式，每个像素3字节）
            int bytesPerPixel = (StitchImageSource.Format.BitsPerPixel + 7) / 8;
            // Rows are packed without padding: a 1920-pixel row is 5760 bytes, and 1080 rows need
            // 6,220,800 bytes. Both callers run this inside Dispatcher.Invoke because the bitmap
            // is created for a bound property.
            int stride = bytesPerPixel * width;

            // 创建一个新的像素数组
            byte[] pixels = new byte[stride * height];

            // 填充RGB(37, 37, 37)
            for (int i = 0; i < pixels.Length; i += bytesPerPixel)
            {
                // The loop steps 3 bytes at a time, so each pixel gets the same value 37 in all
                // three channels.
                pixels[i] = 37;     // B
                pixels[i + 1] = 37; // G
                pixels[i + 2] = 37; // R
            }

            // 将像素数据写入WriteableBitmap
            StitchImageSource.WritePixels(new Int32Rect(0, 0, width, height), pixels, stride, 0);
        }

        /// <summary>
        /// 重置拼接图像(手动拼接)
        /// </summary>
        public void ResetStitch()
        {
            // Only sets the flag; the loop performs the reset on its next pass in auto or manual
            // mode.
            IsResetClicked = true;
        }

        /// <summary>
        /// 初始化拼接图像
        /// </summary>
        private void InitStitch(int w, int h)
        {
            // Runs synchronously on the UI thread. With no current Application the body is
            // skipped, yet the caller still sets hasInit.
            Application.Current?.Dispatcher.Invoke(() =>
            {
                this._resolution = new OpenCvSharp.Size(w, h);
                ResetStitchImageSource(w,h);
                Log.Debug($"初始化,Stitch,size={w}x{h}");
            });
        }

        /// <summary>
        /// Entry point for the camera's StitchAction; it starts the stitching loop.
        /// </summary>
        private void StartStitchingHandle(Bitmap bitmap)
        {
            this.StitchingHandle();
        }
        
        /// <summary>
        /// IsStartStitch is set before Task.Run, so ResolutionChanged and CloseWindowHandle see a
        /// running loop at once. The rest runs on the thread pool until a close request or
        /// CloseWindowHandle clears the flag.
        /// </summary>
        public async void StitchingHandle()
        {
            IsStartStitch = true;
            Log.Debug("启动拼接");
            await Task.Run(async () =>
            {
                // One buffer is reused for every native status message and pinned only around each
                // native call.
                byte[] err_str_buf = new byte[1024];
                IntPtr stitch_tool = IntPtr.Zero;

                int count = 0;
                bool first_build = true;
                // Snapshots used to detect a mode or cylindrical switch between passes.
                var last_stitch_mode = this.stitch_mode;
                var lastCylindricalStitch = this.IsCylindricalStitch;
                bool Reset_CaptureToStitch = false;
                int MaxStitchWidth = 40000;
                int MaxStitchHeight = 40000;
                // These Mats live across passes; they are released at the start of each stitching
                // pass before the new frame is converted.
                OpenCvSharp.Mat origin_mat = new OpenCvSharp.Mat();
                OpenCvSharp.Rect stitch_roi = new OpenCvSharp.Rect();
                OpenCvSharp.Mat bitmapMat = new OpenCvSharp.Mat();

                while (IsStartStitch)
                {
                    var currentBitmap = this.GetCurrentFrame();
                    if(currentBitmap==null)
                    {
                        // No frame yet, for example just after start or with no camera; the loop
                        // polls again after 100 ms.
                        await Task.Delay(100);
                        continue;
                    }

                    if (!hasInit)
                    {
                        // The first frame's size becomes the stitch size and the grey placeholder
                        // size.
                        this.InitStitch(currentBitmap.Width, currentBitmap.Height);
                        hasInit = true;
                    }
                    Reset_CaptureToStitch = false;
                    //切换拼接模式的时候，重新构建拼接工具
                    if (first_build || last_stitch_mode != stitch_mode || lastCylindricalStitch!=IsCylindricalStitch)
                    {
                        first_build = false;
                        stitch_mark = false;
                        realtime_draw_rect = new OpenCvSharp.Rect2d(0, 0, 0, 0);
                        stitchImageBeforeSaved = null;
                        UpdateStitchAeraInfo?.Invoke(0,0,0,0);
                        ReleaseStitcher(ref stitch_tool);

                        if (_stitchImage != null && !_stitchImage.IsDisposed)
                        {
                            _stitchImage.Dispose();
                        }

                        stitch_tool = IntPtr.Zero;
                        // Auto and manual both use type 1, and static uses type 2; any other mode
                        // value leaves the handle zero.
                        switch (this.stitch_mode)
                        {
                            case StitchMode.AutoStitch:
                                stitch_tool = CreateStitcher(1,MaxStitchWidth, MaxStitchHeight);
                                break;
                            case StitchMode.ManualStitch:
                                stitch_tool = CreateStitcher(1, MaxStitchWidth, MaxStitchHeight);
                                break;
                            case StitchMode.StaticStitch:
                                stitch_tool = CreateStitcher(2, MaxStitchWidth, MaxStitchHeight);
                                break;
                        }

                        // 根据拼接灵敏度获取对应的算法参数
                        var (featurePoints, matchPoints) = GetStitchParameters();

                        var advancedSetting = new AdvancedSetting()
                        {
                            openSeamFusion = true,
                            lowQualitySupport = false,
                            limitStitchDirection = LimitStitchDirection.NoLimit,
                            featurePointNumber = featurePoints, // 根据灵敏度设置特征点数量
                            matchPointNumber = matchPoints,     // 根据灵敏度设置匹配点数量
                            brightnessFix = true
                        };
                        // Cylindrical stitching limits growth to the downward direction.
                        if (this.IsCylindricalStitch)
                        {
                            advancedSetting.limitStitchDirection = LimitStitchDirection.LimitToDown;
                        }
                        SetAdvancedSetting(stitch_tool, ref advancedSetting);
                        count = 0;

                        last_stitch_mode = stitch_mode;
                        lastCylindricalStitch = IsCylindricalStitch;
                        UpdateStitchMaxImgSizeInfo?.Invoke(MaxStitchWidth, MaxStitchHeight);
                        UpdateCurrentImgSizeInfo?.Invoke(0, 0);
                        UpdateStitchErrInfo?.Invoke("");

                        // 重置界面上显示的拼接图像
                        Application.Current?.Dispatcher.Invoke(() =>
                        {
                            // 设置背景色为灰色
                            ResetStitchImageSource(currentBitmap.Width, currentBitmap.Height);
                        });
                    }

                    // A reset pass does no stitching. Because save and close handling live in the
                    // else branch, those requests also wait one more pass.
                    if ((this.stitch_mode == StitchMode.AutoStitch || this.stitch_mode == StitchMode.ManualStitch) && IsResetClicked)
                    {
                        stitch_mark = false;
                        realtime_draw_rect = new OpenCvSharp.Rect2d(0, 0, 0, 0);
                        stitchImageBeforeSaved = null;
                        UpdateStitchAeraInfo?.Invoke(0, 0, 0, 0);
                        ResetStitcher(ref stitch_tool);
                        if (_stitchImage != null && !_stitchImage.IsDisposed)
                        {
                            _stitchImage.Dispose();
                        }
                        IsResetClicked = false;

                        UpdateCurrentImgSizeInfo?.Invoke(0, 0);
                        UpdateStitchErrInfo?.Invoke("");

                        // 重置界面上显示的拼接图像
                        Application.Current?.Dispatcher.Invoke(() =>
                        {
                            // 设置背景色为灰色
                            ResetStitchImageSource(currentBitmap.Width, currentBitmap.Height);
                        });
                        count = 0;
                    }
                    else
                    {

                        //此处需要深拷贝下，不然currentBitmap 可能被诊断使用，导致错误访问
                        // 拼接复用这个图片
                        bitmapMat.Release();
                        origin_mat.Release();
                        origin_mat = OpenCvSharp.Extensions.BitmapConverter.ToMat(currentBitmap);
                        // The ROI follows captureScaleRect. A 1280x720 frame with the default area
                        // gives X=128, Y=72, W=1024, H=576, and bitmapMat is a view sharing
                        // origin_mat's pixels.
                        stitch_roi.X = (int)(captureScaleRect.X * origin_mat.Cols);
                        stitch_roi.Y = (int)(captureScaleRect.Y * origin_mat.Rows);
                        stitch_roi.Width = (int)(captureScaleRect.Width * origin_mat.Cols);
                        stitch_roi.Height = (int)(captureScaleRect.Height * origin_mat.Rows);
                        bitmapMat = new OpenCvSharp.Mat(origin_mat,stitch_roi);
                        // In auto mode CaptureToStitch is not cleared by the loop, so every frame
                        // is stitched while it stays set. Manual mode clears it below.
                        if ((this.stitch_mode == StitchMode.AutoStitch || this.stitch_mode == StitchMode.ManualStitch) && CaptureToStitch)
                        {
                            IntPtr resultMatPtr = IntPtr.Zero;

                            stitch_mark = false;
                            // Pinning keeps the managed buffer at a fixed address while native
                            // code writes the status text. The finally block unpins it even if the
                            // call throws.
                            GCHandle errHandle = GCHandle.Alloc(err_str_buf, GCHandleType.Pinned);
                            try
                            {
                                stitch_mark = DoImageStitch(stitch_tool, bitmapMat.CvPtr, ref resultMatPtr, errHandle.AddrOfPinnedObject(), err_str_buf.Length); // 执行图像拼接任务，并获取拼接结果。
                            }
                            finally
                            {
                                errHandle.Free();
                            }
                            int draw_rect_x = 0, draw_rect_y=0, draw_rect_width = 0, draw_rect_height=0;
                            // Queried after every attempt, successful or not, and copied into
                            // realtime_draw_rect.
                            GetRealTimeDrawRect(stitch_tool, ref draw_rect_x, ref draw_rect_y, ref draw_rect_width, ref draw_rect_height);
                            realtime_draw_rect.X= draw_rect_x;
                            realtime_draw_rect.Y= draw_rect_y;
                            realtime_draw_rect.Width = draw_rect_width;
                            realtime_draw_rect.Height = draw_rect_height;

                            // Decodes with the system default code page and drops trailing NULs.
                            string run_info = Encoding.Default.GetString(err_str_buf).TrimEnd('\0');

                            if (stitch_mark) // 拼接成功，则刷新主体拼接图片。
                            {
                                stitchImageBeforeSaved = null;
                                // The native result pointer becomes the new mosaic, and the old
                                // backup is discarded.
                                _stitchImage = OpenCvSharp.Mat.FromNativePointer(resultMatPtr);

                                UpdateCurrentImgSizeInfo?.Invoke(_stitchImage.Width, _stitchImage.Height);
                            }
                            else
                            {
                                // 如果拼接失败，且是第一张图片，直接将当前图片赋值给拼接图片
                                if (_stitchImage == null || _stitchImage.IsDisposed)
                                {
                                    // A clone is needed because bitmapMat is released at the start
                                    // of the next pass.
                                    _stitchImage = bitmapMat.Clone();
                                }
                                else if (stitchImageBeforeSaved != null && !stitchImageBeforeSaved.IsDisposed)//说明之前已经拼接失败了，这里将之前备份的拼接图像赋值给_stitchImage
                                {
                                    // Reached after a save cropped the mosaic. The uncropped
                                    // mosaic and its rectangle return, so the display reverts to
                                    // the full image.
                                    _stitchImage = stitchImageBeforeSaved;
                                    realtime_draw_rect = realTimeRectBeforeSaved;
                                }
                            }

                            // Manual mode stops capturing after a success or after several
                            // failures. After a rebuild the counter starts at 0, so the seventh
                            // straight failure clears the trigger. Because this branch leaves the
                            // counter at 1, the sixth attempt after it does.
                            if (stitch_mode == StitchMode.ManualStitch && (stitch_mark || count > 5))
                            {
                                Reset_CaptureToStitch = true;
                                count = 0;
                            }

                            count++;
                            UpdateStitchErrInfo?.Invoke(run_info);
                            Console.WriteLine(run_info);
                            Log.Debug(run_info);
                            
                            OpenCvSharp.Mat display_stitch_img = new OpenCvSharp.Mat();

                            if (_stitchImage == null || _stitchImage.IsDisposed)
                            {
                                // With no mosaic the crop itself is shown, unscaled.
                                display_stitch_img = bitmapMat;
                            }
                            else
                            {
                                // Produces a scaled copy, and also rewrites realtime_draw_rect in
                                // place as fractions of that copy.
                                UpdateRealTimeRectForDisplay(currentBitmap.Width, currentBitmap.Height, ref _stitchImage, ref display_stitch_img, ref realtime_draw_rect);
                            }
                            UpdateStitchImgToUI(ref display_stitch_img);
                            // bitmapMat is owned by the loop and released next pass, so only a
                            // separate copy is disposed here.
                            if (!ReferenceEquals(display_stitch_img, bitmapMat))
                            {
                                display_stitch_img.Dispose();
                            }
                            display_stitch_img = null;
                        }

                        // Static stitching runs once per trigger over static_img_list, and the
                        // trigger is cleared whatever the outcome.
                        if (stitch_mode == StitchMode.StaticStitch && CaptureToStitch)
                        {
                            GCHandle handle = GCHandle.Alloc(err_str_buf, GCHandleType.Pinned);
                            IntPtr buffAddress = handle.AddrOfPinnedObject();

                            IntPtr resultMatPtr = IntPtr.Zero;

                            // Only the native pointers are passed, so the listed Mats must not be
                            // disposed before the call returns.
                            IntPtr[] matArray = static_img_list.Select(mat=>mat.CvPtr).ToArray();

                            stitch_mark = false;
                            stitch_mark = GetStaticStitchResult(stitch_tool, ref matArray, static_img_list.Count(), ref resultMatPtr,buffAddress, err_str_buf.Length); // 执行图像拼接任务，并获取拼接结果。
                            
                            string run_info = Encoding.Default.GetString(err_str_buf).TrimEnd('\0');
                            UpdateStitchErrInfo?.Invoke(run_info);
                            Console.WriteLine(run_info);
                            Log.Debug(run_info);

                            if (stitch_mark) // 拼接成功，则刷新主体拼接图片。
                            {
                                stitchImageBeforeSaved = null;
                                _stitchImage = OpenCvSharp.Mat.FromNativePointer(resultMatPtr);
                                UpdateCurrentImgSizeInfo?.Invoke(_stitchImage.Width, _stitchImage.Height);

                                // A static result has no live frame inside it, so the rectangle is
                                // zeroed and the mosaic is shown at full size.
                                realtime_draw_rect.X = 0; realtime_draw_rect.Y = 0; realtime_draw_rect.Width = 0; realtime_draw_rect.Height = 0;
                                UpdateStitchImgToUI(ref _stitchImage);
                            }
                            else
                            {
                                // 如果拼接失败，则用之前保存的 图像
                                if (stitchImageBeforeSaved != null && !stitchImageBeforeSaved.IsDisposed)
                                {
                                    _stitchImage = stitchImageBeforeSaved;
                                }

                                if (!string.IsNullOrEmpty(run_info))
                                {
                                    var app_current = Application.Current;
                                    // Invoke is synchronous, so the loop waits until the user
                                    // closes the message box.
                                    app_current?.Dispatcher.Invoke(() =>
                                    {
                                        MessageBox.Show(app_current.MainWindow, run_info);
                                    });
                                }
                            }
                            // Unpinned only after run_info has been decoded from the buffer.
                            handle.Free();
                            Reset_CaptureToStitch = true;
                            matArray = null;    
                        }

                        // Clearing the trigger here covers both the manual and static cases that
                        // set Reset_CaptureToStitch.
                        if (Reset_CaptureToStitch)
                        {
                            this.CaptureToStitch = false;
                            Reset_CaptureToStitch = false;
                        }

                        if (this.SaveImgMark)
                        {
                            if (this._stitchImage == null || this._stitchImage.IsDisposed)
                            {
                                // With no mosaic yet, the current cropped frame is what gets
                                // saved.
                                this._stitchImage = bitmapMat;
                            }
                            this.SaveImgMark = false;
                            // Fractions become mosaic pixels. For example, (0.25, 0, 0.5, 1) on a
                            // 4000x3000 mosaic gives X=1000, Y=0, W=2000, H=3000.
                            this.cropRect.X = (int)(this.cropScaleRect.X * this._stitchImage.Width);
                            this.cropRect.Y = (int)(this.cropScaleRect.Y * this._stitchImage.Height);
                            this.cropRect.Width = (int)(this.cropScaleRect.Width * this._stitchImage.Width);
                            this.cropRect.Height = (int)(this.cropScaleRect.Height * this._stitchImage.Height);

                            // The crop must lie inside the mosaic and be wider and taller than one
                            // pixel. Otherwise nothing is saved here, and SaveImgMark is already
                            // cleared.
                            if (this._stitchImage != null && !this._stitchImage.IsDisposed && cropRect.X >= 0 && cropRect.Y >= 0
                                && cropRect.Width > 1 && cropRect.Height > 1 && cropRect.X + cropRect.Width <= this._stitchImage.Width
                                && (cropRect.Y + cropRect.Height <= this._stitchImage.Height))
                            {
                                // The uncropped mosaic and rectangle are kept so a failed next
                                // stitch can restore them.
                                realTimeRectBeforeSaved = realtime_draw_rect;
                                stitchImageBeforeSaved = this._stitchImage;
                                // A region view sharing the backup's pixels becomes the mosaic,
                                // and Photograph encodes it on another task.
                                this._stitchImage = new OpenCvSharp.Mat(this._stitchImage, cropRect);
                                this.Photograph(this._stitchImage);
                                OpenCvSharp.Mat display_stitch_img=new OpenCvSharp.Mat();
                                // Scaled so that the longer side fits the camera frame, the same
                                // way as the live display.
                                double scale_ratio = GetScaleRatio(currentBitmap.Width, currentBitmap.Height, ref this._stitchImage);
                                OpenCvSharp.Cv2.Resize(this._stitchImage,display_stitch_img, new OpenCvSharp.Size(this._stitchImage.Width*scale_ratio, this._stitchImage.Height*scale_ratio));
                                UpdateStitchImgToUI(ref display_stitch_img);
                            }
                        }

                        // A resolution switch is turned into a close request, which the next block
                        // honours in this same pass.
                        if (this.IsSwitchResolutionClicked)
                        {
                            this.IsSwitchResolutionClicked = false;
                            this.IsCloseStitch = true;
                        }

                        // Leaving the loop here lets the code after it release the native
                        // stitcher.
                        if (this.IsCloseStitch)
                        {
                            this.IsCloseStitch = false;
                            this.IsStartStitch = false;
                        }
                    }
                    
                }
                // Runs only once the loop ends.
                ReleaseStitcher(ref stitch_tool);
                Console.WriteLine("拼接退出");
            });
        }

        /// <summary>
        ///  ////获取缩放系数
        /// </summary>
        /// <param name="originImgWidth"></param>
        /// <param name="originImgHeight"></param>
        /// <param name="stitch_img"></param>
        /// <returns></returns>
        private double GetScaleRatio(int originImgWidth, int originImgHeight,ref OpenCvSharp.Mat stitch_img)
        {
            // Fits the mosaic's longer side to the frame's matching dimension and never enlarges.
            // With a 1920x1080 frame, 6000x2000 gives 0.32, 1500x5000 gives 1080/5000 = 0.216, and
            // 800x600 gives 2.4, capped to 1.0.
            double width_ratio = 1.0;

            //由于目前采用"原图大小"显示拼接图，因此在拼接图宽或高大于UI原图区宽高，则需要等比例缩放。
            if (stitch_img.Width >= stitch_img.Height) //宽图。
            {
                width_ratio = ((double)originImgWidth) / ((double)stitch_img.Width);
            }
            else //长图。
            {
                width_ratio = ((double)originImgHeight) / ((double)stitch_img.Height);
            }
            if (width_ratio > 1.0)
            {
                width_ratio = 1.0;
            }
            return width_ratio;
        }

        public void SetCaptureAreaScale(Rect areaScale)
        {
            // The camera and the loop get the same rectangle. The reset request restarts the
            // mosaic from frames cut with the new area.
            this.captureScaleRect = this.SelCamera.CaptureAreaScale = areaScale;
            this.IsResetClicked = true;
        }

        /// <summary>
        /// 根据缩放系数，调整矩形框在原图中的大小
        /// </summary>
        /// <param name="originImgWidth"></param>
        /// <param name="originImgHeight"></param>
        /// <param name="stitch_img"></param>
        /// <param name="display_stitch_img"></param>
        /// <param name="rect_for_display"></param>
        private void UpdateRealTimeRectForDisplay(int originImgWidth, int originImgHeight, ref OpenCvSharp.Mat stitch_img, ref OpenCvSharp.Mat display_stitch_img, ref OpenCvSharp.Rect2d rect_for_display)
        {

            // For a 1920-wide frame and a 4000x2000 mosaic, the ratio is 0.48 and the display copy
            // is 1920x960.
            double width_ratio =  GetScaleRatio(originImgWidth, originImgHeight, ref stitch_img);
            OpenCvSharp.Cv2.Resize(stitch_img, display_stitch_img, new OpenCvSharp.Size(stitch_img.Width*width_ratio, stitch_img.Height*width_ratio));

            // Scaled coordinates are truncated to whole pixels: X=2000 becomes 960.
            rect_for_display.X = (int)(width_ratio * rect_for_display.X);
            rect_for_display.Y = (int)(width_ratio * rect_for_display.Y);
            rect_for_display.Width = (int)(width_ratio * rect_for_display.Width);
            rect_for_display.Height = (int)(width_ratio * rect_for_display.Height);

            // Converts to fractions of the display copy, so X=960 becomes 0.5. The caller's
            // rectangle is changed through ref, and the next native query overwrites it.
            rect_for_display.X /= display_stitch_img.Width;
            rect_for_display.Y /= display_stitch_img.Height;
            rect_for_display.Width /= display_stitch_img.Width;
            rect_for_display.Height /= display_stitch_img.Height;
        }

        /// <summary>
        /// 限流器，防止UI卡死
        /// </summary>
        private DateTime _lastExecution = DateTime.MinValue;

        private void UpdateStitchImgToUI(ref OpenCvSharp.Mat display_stitch_img)
        {
            // 限流：如果距离上次执行不到50毫秒，直接跳过
            if (DateTime.UtcNow - _lastExecution < TimeSpan.FromMilliseconds(50))
                return;

            // 更新最后执行时间
            _lastExecution = DateTime.UtcNow;

            //更新图像需要10毫秒左右
            //更新WriteableBitmap------------cost time=9ms
            var bitmap=display_stitch_img.ToBitmap();

            // Conversion to Bitmap happens on the calling thread; the bitmap is built
            // synchronously on the UI thread, and assigning StitchImageSource also publishes the
            // area rectangle. The GDI bitmap is disposed only after Invoke returns.
            Application.Current?.Dispatcher.Invoke(() =>
            {
                StitchImageSource = new WriteableBitmap(bitmap.Width, bitmap.Height, 0, 0, System.Windows.Media.PixelFormats.Bgr24, null);
                WriteableBitmapHelper.BitmapCopyToWriteableBitmap(bitmap, StitchImageSource, new Rectangle(0,0,bitmap.Width,bitmap.Height),0,0,System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            });
            bitmap.Dispose();
        }

        #region 其他方法

        /// <summary>
        /// 文件路径
        /// </summary>
        public string FilePath
        {
            get
            {
                // Both default paths are under the public Documents folder and are built from
                // Camera.projectName and Camera.pathName.
                string defaultPath = @"C:\Users\Public\Documents\setting\app\" + Camera.projectName + ".ini";
                string defaultSavePath = @"C:\Users\Public\Documents\" + Camera.pathName;
                // Reads PictureSavePath from section AdsetForm of the INI file at defaultPath. A
                // missing key yields an empty string, and SaveBitmap's Path.Combine then gives a
                // bare file name relative to the working directory.
                string iniSavePath = ReadIniFile("AdsetForm", "PictureSavePath", defaultPath);

                // 如果路径为默认路径，则按日期创建新目录
                if (iniSavePath == defaultSavePath)
                {
                    // The default folder gets a subfolder named by today's date in yyyyMMdd form.
                    return System.IO.Path.Combine(defaultSavePath, DateTime.Now.ToString("yyyyMMdd"));
                }
                else
                {
                    return ReadIniFile("AdsetForm", "PictureSavePath", defaultPath);
                }
            }
        }

        //读写INI文件
        public string ReadIniFile(string section, string key, string filePath)
        {
            // The third argument is the INI file path, and the default value is always empty.
            // Values longer than the 255-character buffer are cut short.
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(section, key, "", temp, 255, filePath);
            return temp.ToString();
        }

        //产生图片
        public void Photograph(OpenCvSharp.Mat mergeImage)
        {
            // Runs without being awaited. IsImgCanBeSave is false while encoding and is restored
            // on success or on any exception, which is what SavePhoto polls.
            Task.Run(() =>
            {
                try
                {
                    IsImgCanBeSave = false;
                    Bitmap bitmap = mergeImage.ToBitmap();
                    SaveBitmap(bitmap);
                    IsImgCanBeSave = true;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                    IsImgCanBeSave = true;
                }
            });
        }

        /// <summary>
        /// 保存图片到指定路径
        /// </summary>
        /// <param name="bitmap"></param>
        private void SaveBitmap(System.Drawing.Bitmap bitmap)
        {
            // Names have one-second resolution. A second save within the same second finds the
            // file already present and writes nothing.
            string fileName = DateTime.Now.ToString("yyyyMMddHHmmss") + "_stitch" + ".jpg";
            string filePath = Path.Combine(FilePath, fileName);
            if (!File.Exists(filePath))
            {
                // 尝试将标定信息写入图片元数据 (使用 PropertyItem 0x9286 - UserComment)
                try
                {
                    var calib = GetSelectedCalibration();
                    if (calib != null)
                    {
                        string comment = calib.ToString();
                        // PropertyItem has no public constructor, so Activator creates it with
                        // nonPublic set to true.
                        PropertyItem propItem = (PropertyItem)Activator.CreateInstance(typeof(PropertyItem), true);
                        propItem.Id = 0x9286;
                        propItem.Type = 2; // ASCII
                        // The calibration's ToString text is stored as a NUL-terminated ASCII
                        // string, so non-ASCII characters do not survive.
                        byte[] commentBytes = Encoding.ASCII.GetBytes(comment + "\0");
                        propItem.Value = commentBytes;
                        propItem.Len = commentBytes.Length;
                        bitmap.SetPropertyItem(propItem);
                    }
                }
                catch (Exception ex)
                {
                    // A metadata failure is only logged, and the image is still saved without the
                    // comment.
                    Log.Debug("Failed to add calibration info to image metadata: " + ex.Message);
                }

                bitmap.Save(filePath, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
        }

        #endregion


        public WriteableBitmap StitchImageSource
        {
            get
            {
                return this._stitchImageSource;
            }
            set
            {
                // Every assignment comes from code running on the dispatcher, so the change
                // notification fires on the UI thread.
                this.SetProperty(ref this._stitchImageSource, value, nameof(this.StitchImageSource));
                // Republishes the current live rectangle with each new bitmap, so the overlay
                // follows the image that was just shown.
                UpdateStitchAeraInfo?.Invoke(realtime_draw_rect.X, realtime_draw_rect.Y, realtime_draw_rect.Width, realtime_draw_rect.Height);
            }
        }
    }
}
