/*
 * Runs a camera preview together with a multi-focus image fusion loop and a focus motor sweep.
 * Construction reads the chosen device and resolution from global state, builds a Camera and a
 * motor controller, and gives the camera a callback that starts merging. MergingHandle feeds each
 * current frame to a native fusion handle and pushes the result into MergedImageSource on the UI
 * dispatcher. Public and static flags, set by other methods and by motor status callbacks, end
 * that loop or the sweep. Thread_WaitForStopped steps the motor, waits for a stopped signal, then
 * chains the next run. Fused images are saved as JPEG files under a folder read from an INI file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Media.Imaging;
using System.Runtime.InteropServices;

using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DirectShowLib;
using System.Windows;
using OpenCvSharp.Extensions;
using OpenCvSharp;
using oEdof;
using System.Windows;
using System.Threading.Tasks;
using System.Threading;
using oEdof.Views;
using oEdof.Helper;
using static oEdof.Helper.StereoEdofMotor;
using System.Resources;
using System.Reflection.Emit;
using System.Windows.Media;
using System.Drawing;
using OpenCvSharp;
using System.Drawing.Imaging;
using edof.ModelType;
using System.Windows.Threading;
using Serilog;
using System.Runtime.InteropServices;
using System.Text;



namespace oEdof.ViewModels
{
    public  class CameraViewModel : ViewModelbase
    {
        /// <summary>
        /// Static, so every instance shares it. returnCode fills it with the single channel
        /// character taken from a resolution string that contains "|".
        /// </summary>
        public static string rtspType;
        public YUV420PDecodeHelper DecodeHelper { get; } = new YUV420PDecodeHelper();
        private List<Camera> videoInputDeviceProvider = new List<Camera>();
        public static int testI = 0;
        public static string returnFlag = "true";
        
        //--------中文注释：合影---------

        /// <summary>
        ///  合影区域
        /// </summary>
        public System.Drawing.Rectangle _mergerect;

        /// <summary>
        /// 合影图片，上一张
        /// </summary>
        public OpenCvSharp.Mat _mergeImage;

        /// <summary>
        /// 合影图片待处理
        /// </summary>
        public OpenCvSharp.Mat _mergeImage1;

        /// <summary>
        /// 合影图片当前
        /// </summary>
        public OpenCvSharp.Mat _mergeImage2;

        /// <summary>
        /// 视频播放大小
        /// </summary>
        public OpenCvSharp.Size _resolution;

        /// <summary>
        /// 拍照
        /// </summary>
        public bool IsPhotograph;

        /// <summary>
        /// 暂停
        /// </summary>
        public bool IsPauseMerge;

        /// <summary>
        /// Recomputed from each motor status report: true only when the motor reports IsStopped. A
        /// left or right out-of-range error also sets it while a wait is active.
        /// </summary>
        private static bool stopMark = false;
        /// <summary>
        /// True while Thread_WaitForStopped is waiting for the motor to stop. Status callbacks
        /// raise isMovingToStopped only while it is set, and PauseMerge uses it to decide whether
        /// to force-stop a sweep.
        /// </summary>
        private static bool checkIsRuning = false;
        /// <summary>
        /// Cleared before each wait and set by the status or error callbacks. The wait loops in
        /// Thread_WaitForStopped spin until it becomes true.
        /// </summary>
        private static bool isMovingToStopped = false;

        /// <summary>
        /// Set by Stop, and by PauseMerge during a wait. The stepping loop checks it on every pass
        /// and sends no further steps once it is true. It is read and then cleared at the start of
        /// each sweep.
        /// </summary>
        private static bool forceStopFusion = false;

        /// <summary>
        /// Passing null to the base means no view is created by reflection. InitCameraInfo runs
        /// before the close handler is registered in global state.
        /// </summary>
        public CameraViewModel() : base(null)
        {
            InitCameraInfo();
            GlobalState.Global.CloseWindowAction = CloseWindowHandle;

        }
        /// <summary>
        /// Starts ffmpeg to transcode the stream to MJPEG at 640x480. Standard error is then read
        /// line by line on the calling thread until ffmpeg closes it, so the call blocks for as
        /// long as the process runs.
        /// </summary>
        public void InitWifiCam()
        {
            Process proc = new Process();

            proc.StartInfo.FileName = "ffmpeg";

            proc.StartInfo.Arguments = "-i rtsp://192.168.30.12/av0_1 -an -vcodec mjpeg -s 640x480";

            proc.StartInfo.RedirectStandardError = true;

            proc.StartInfo.UseShellExecute = false;

            proc.StartInfo.RedirectStandardOutput = true;

            proc.OutputDataReceived += OnOutputDataReceived;


            if (proc.Start() == true)
            {
                // Asynchronous reading of standard output starts before the blocking read of
                // standard error, so both redirected pipes are drained at the same time.
                proc.BeginOutputReadLine();

                System.IO.StreamReader sr = proc.StandardError;

                string tempLine;

                while ((tempLine = sr.ReadLine()) != null)
                {
                    Console.WriteLine(tempLine);
                }
                proc.Close();
            }
            else
            {
                Console.WriteLine("Error starting");
            }
        }

        /// <summary>
        /// Copies the UTF-16 characters of one output line as raw bytes, two per character (a
        /// 100-character line gives 200 bytes), and builds a Bitmap from them.
        /// </summary>
        private void OnOutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (e.Data == null) return;

            byte[] data = new byte[e.Data.Length * sizeof(char)];

            Buffer.BlockCopy(e.Data.ToCharArray(), 0, data, 0, data.Length);

            using (var stream = new MemoryStream(data))
            {
                var bitmap = new Bitmap(stream);
            }
        }
        /// <summary>
        /// Same ffmpeg command as InitWifiCam, but standard error is delivered line by line to
        /// OutputBak2 through events. WaitForExit blocks until ffmpeg ends.
        /// </summary>
        public void ConvertVideo()
        {
            var process = new Process
            {
                StartInfo =
                {
                    FileName = "ffmpeg",
                    Arguments = "-i rtsp://192.168.30.12/av0_1 -an -vcodec mjpeg -s 640x480", // 根据需求更改输出格式
                    UseShellExecute = false,
                    RedirectStandardError = true,
                    CreateNoWindow = false
                }
            };
            process.ErrorDataReceived += OutputBak2;
            process.Start();
            process.BeginErrorReadLine();
            process.WaitForExit();
            process.Close();
            process.Dispose();

        }
        private void OutputBak(object sendProcess, DataReceivedEventArgs output)
        {
            if (output.Data == null) return;
            byte[] data = new byte[output.Data.Length * sizeof(char)];
            System.Buffer.BlockCopy(output.Data.ToCharArray(), 0, data, 0, data.Length);
            using (var stream = new MemoryStream(data))
            {
                try
                {
                    stream.Position = 0;
                    var bitmap = new Bitmap(stream);
                }
                catch (Exception e)
                {
                    Console.WriteLine("-----> 20230530:" + e.StackTrace);
                }
            }
        }
        /// <summary>
        /// Each line arrives without its line terminator. It is UTF-8 encoded and passed to the
        /// Bitmap constructor, and any decoding exception is printed instead of thrown.
        /// </summary>
        private void OutputBak2(object sendProcess, DataReceivedEventArgs output)
        {
            if (output.Data == null) return;
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(output.Data)))
            {
                try
                {
                    stream.Position = 0;
                    var bitmap = new Bitmap(stream);
                }
                catch (Exception e)
                {
                    Console.WriteLine("-----> 20230530:" + e.StackTrace);
                }
            }
        }
        /// <summary>
        /// Asks ffmpeg for one BMP frame per second on standard output and reads frames until the
        /// process exits.
        /// </summary>
        public void test2()
        {
            string ffmpegPath = "ffmpeg"; // 替换为FFmpeg可执行文件的路径
            string inputUrl = "rtsp://192.168.30.12/av0_1"; // 替换为视频流的URL

            var startInfo = new ProcessStartInfo
            {
                FileName = ffmpegPath,
                Arguments = $"-i {inputUrl} -vf fps=1 -f image2 -c:v bmp -",
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using (var process = new Process { StartInfo = startInfo })
            {
                process.Start();
                while (!process.HasExited)
                {
                    using (var reader = new BinaryReader(process.StandardOutput.BaseStream))
                    {
                        // A BMP file and info header together take 54 bytes. Width and height are
                        // little-endian Int32 values at offsets 18 and 22.
                        byte[] data = reader.ReadBytes(54); // 读取BMP文件头部信息
                        int width = BitConverter.ToInt32(data, 18);
                        int height = BitConverter.ToInt32(data, 22);
                        int bytesPerPixel = 3;
                        // Three bytes per pixel, so a 640x480 frame gives 921600 bytes to read.
                        int frameSize = width * height * bytesPerPixel;

                        byte[] imageData = reader.ReadBytes(frameSize);
                        

                        using (var stream = new MemoryStream(imageData))
                        {
                            try
                            {
                                stream.Position = 0;
                                var bitmap = new Bitmap(stream);

                            }
                            catch (Exception e)
                            {
                                Console.WriteLine("-----> 20230530:" + e.StackTrace);
                            }

                        }
                    }
                }
            }
            

        }


        /// <summary>
        /// Returns true after cleanup, or false when the dialog is closed without confirming. The
        /// dialog is shown only when a motor exists, a first position was recorded and a later
        /// report showed a different position; otherwise cleanup runs without asking.
        /// </summary>
        private bool CloseWindowHandle(Camera obj)
        {

            if (StereoEdofMotor == null || _initialMotorPosition == -1 || !_hasMotorPositionChanged)
            {
                if (StereoEdofMotor != null)
                {
                    StereoEdofMotor.SetCanHeartBeatRead(false);
                    StereoEdofMotor.Dispose();
                    StereoEdofMotor = null;
                }
                IsStartMerge = false;
                if (SelCamera != null)
                {
                    // Together with clearing IsStartMerge, these flags make a running
                    // MergingHandle loop end after its current pass.
                    IsSwitchResolutionClicked = true;
                    IsCloseMerge = true;

                    SelCamera.IsStartPreview = false;
                    SelCamera.Stop();

                }

                return true;
            }
            CloseConfirmDialog dialog = new CloseConfirmDialog();
            if (dialog.ShowDialog() == true && dialog.IsConfirmed)
            {

                IsStartMerge = false;
                if (SelCamera != null)
                {
                    IsSwitchResolutionClicked = true;
                    IsCloseMerge = true;

                    SelCamera.IsStartPreview = false;
                    SelCamera.Stop();
                   

                }
                switch (dialog.SelectedOption)
                {
                    case CloseOption.OpenPos:
                        // Moves back to the position taken from the first motor status report,
                        // cast to ushort.
                        StereoEdofMotor.MoveToTargetPos(false, (ushort)_initialMotorPosition);
                        break;
                    case CloseOption.OriginalPos:
                        StereoEdofMotor.MoveToOriginFromCurrentPos(StereoEdofMotor.SelectedMotorEnum.SelectedLeft);
                        break;
                    case CloseOption.CurrentPos:
                        // Keep current position, do nothing
                        break;
                }
                Thread.Sleep(10);
                if (StereoEdofMotor != null)
                {
                    StereoEdofMotor.SetCanHeartBeatRead(false);
                    StereoEdofMotor.Dispose();
                    StereoEdofMotor = null;
                }
                return true;
            }

            return false;
        }
        /// <summary>
        /// The resolution setting accepts "×" or "x" as the separator. A value containing "|" is
        /// treated as a network source; anything else selects a DirectShow device by its device
        /// path.
        /// </summary>
        public void InitCameraInfo()
        {
            string selectedDevice = GlobalState.Global.SelectedDevice;
            var resolution = GlobalState.Global.SelectedResolution.Replace("×", "x");
            if (resolution.Contains("|"))
            {
                // For a value like "1920x1080|1", the last character "1" is the channel and
                // dropping the last two characters leaves "1920x1080".
                var channel = resolution.Substring(resolution.Length - 1, 1);
                resolution = resolution.Substring(0, resolution.Length - 2);
                SelResolution = new oEdof.ModelType.Resolution(returnCode(resolution,channel));
                DsDevice noDevice = new DsDevice(null);
                SelCamera = new Camera(noDevice, -1, selectedDevice);
                StereoEdofMotor = StereoEdofMotorFactory.CreateStereoEdofMotor(selectedDevice, GlobalState.Global.SelectedResolution);

            }
            else
            {
                SelResolution = new oEdof.ModelType.Resolution(resolution);
                // If no device path matches, dsDevice is null and the log call that reads its
                // properties throws.
                DsDevice dsDevice = (Helper.DshowHelper.DsDevices.ToList().Where(p => p.DevicePath.Equals(selectedDevice))).FirstOrDefault();
                Log.Debug(String.Format("查找对应的相机！DevicePath={0}，DeviceName={1}", dsDevice.DevicePath, dsDevice.Name));
                SelCamera = new Camera(dsDevice, -1, selectedDevice);
                StereoEdofMotor = StereoEdofMotorFactory.CreateStereoEdofMotor(selectedDevice, GlobalState.Global.SelectedResolution);
                if (StereoEdofMotor == null)
                {
                    Log.Debug("串口马达初始化失败，验证指令未返回预期响应");
                }
            }

            if (SelCamera != null)
            {
                // The merge callback is attached before decoding starts, so the camera can call
                // StartMergeHandle. The decoder gets its frame size from SelResolution.
                SelCamera.MergeAction = StartMergeHandle;
                int Width = SelResolution.VideoSize.Width;
                int Height = SelResolution.VideoSize.Height;
                SelCamera.Decoding(Width, Height);

            }

        }

        /// <summary>
        /// Stores the channel in the static rtspType and returns the resolution text unchanged.
        /// </summary>
        public string returnCode(string resolution, string type)
        {
            
            
                rtspType = type;
         
            return resolution;
        }

        public edof.ModelType.Camera SelCamera
        {
            get; private set;
        }

        /// <summary>
        /// Prepares the merge output at the selected resolution. It does nothing when there is no
        /// camera.
        /// </summary>
        public void Play()
        {

            if (SelCamera != null)
            {
                int Width = SelResolution.VideoSize.Width;
                int Height = SelResolution.VideoSize.Height;
                InitMerge(Width, Height);
            }

        }

        /// <summary>
        /// Keeps the merge loop running. StartMergeHandle sets it, and the loop clears it once
        /// IsCloseMerge or IsResetClicked is seen.
        /// </summary>
        public bool IsStartMerge;
        public bool IsCloseMerge;
        /// <summary>
        /// Only cleared inside the merge loop; no shown code acts on it.
        /// </summary>
        public bool IsSaveMerge;
        public bool IsResetClicked;
        /// <summary>
        /// Inside the loop it is turned into IsCloseMerge. StartMergeHandle clears it when a new
        /// merge starts.
        /// </summary>
        public bool IsSwitchResolutionClicked;
        /// <summary>
        /// Becomes true the first time a status report differs from _initialMotorPosition.
        /// _initialMotorPosition is -1 until the first report arrives. Together they decide whether
        /// closing asks the user.
        /// </summary>
        private bool _hasMotorPositionChanged = false;
        private int _initialMotorPosition = -1;

        /// <summary>
        /// Does not clear IsStartMerge directly. The loop sees IsCloseMerge and ends itself, and
        /// forceStopFusion halts any motor stepping.
        /// </summary>
        public void Stop()
        {
            IsPauseMerge = false;
            IsCloseMerge = true;

            forceStopFusion = true;
        }


        /// <summary>
        /// The camera's own photo is always taken. While merging runs, the fused image is saved by
        /// the loop on its next pass; otherwise the last fused Mat, if any, is saved directly.
        /// </summary>
        public void SavePhoto()
        {
            SelCamera.Photograph(FilePath);
            if (IsStartMerge)
            {
                IsPhotograph = true;
            }
            else
            {
                if (_mergeImage != null)
                {
                    Photograph(_mergeImage);
                }
            }
        }

        /// <summary>
        /// InitMerge runs before preview is switched back on, so the output bitmap and IsCloseMerge
        /// are reset first.
        /// </summary>
        public void ReStart()
        {
            Play();

            SelCamera.IsStartPreview = true;
        }


        public oEdof.ModelType.Resolution SelResolution
        {
            get;
            private set;
        }

        public List<Camera> VideoInputDeviceProvider
        {
            get
            {
                return videoInputDeviceProvider;
            }
            set
            {
                SetProperty(ref videoInputDeviceProvider, value);
            }
        }

        /// <summary>
        /// Returns null when there is no camera. The merge loop treats null as "no frame yet".
        /// </summary>
        public Bitmap GetCurrentFrame()
        {

            return SelCamera?.GetCurrentBitmap();
        }
        /// <summary>
        /// Signals the loop to close, waits 500 ms, and stops the camera. It then checks
        /// IsStartMerge up to 10 times, one second apart, so it waits at most about 10 s. It
        /// restarts whether or not the loop has ended.
        /// </summary>
        public async void ResolutionChanged()
        {
            IsSwitchResolutionClicked = true;
            IsCloseMerge = true;
            await Task.Delay(500);
            SelCamera.IsStartPreview = false;
            SelCamera.Stop();

            for (int i = 0; i < 10; i++)
            {
                if (IsStartMerge)
                {
                    await Task.Delay(1000);
                }
                else
                {
                    break;
                }
            }

            ReStart();
        }
        /// <summary>
        /// Only raises a flag. The merge loop ends, and because IsCloseMerge is not set it re-arms
        /// SelCamera.IsStartup and clears the flag.
        /// </summary>
        public void ResetMerge()
        {
            IsResetClicked = true;
        }
        /// <summary>
        /// The loop keeps running but idles in 50 ms waits. If a motor wait is active, the sweep is
        /// also force-stopped.
        /// </summary>
        public void PauseMerge()
        {
            IsPauseMerge = true;
            if (checkIsRuning == true)
            {
                forceStopFusion = true;
            }
        }

        //-----------合影结果输出窗口-------
        public void InitMerge(int w, int h)
        {
            // StartMergeHandle later builds the output rectangle from this size.
            _resolution = new OpenCvSharp.Size(w, h);
            // When paused, the existing output bitmap and camera state are kept so that resuming
            // continues the same image.
            if (!IsPauseMerge)
            {
                //清除之前的图像
                MergedImageSource =new WriteableBitmap(w, h, 0, 0, PixelFormats.Bgr24, null);
                SelCamera.IsStartup = true;
            }
            // Cleared so that the next merge loop is not ended on its first pass.
            IsCloseMerge = false;
            Log.Debug(String.Format("初始化,Merge,size={0},{1}", w, h));
        }
        [DllImport("cvHelper.dll",
   EntryPoint = "multiFocusBandBlenderEx",
   CallingConvention = CallingConvention.Cdecl)]

        private static extern IntPtr multiFocusBandBlenderEx([In]IntPtr inMat, [In] IntPtr inMat2, int option);

        [DllImport("ntdll.dll",
       EntryPoint = "memcpy",
       CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Memcpy([In]IntPtr dest, [In]IntPtr source, [In]int length);

        /// <summary>
        /// Win32 call that copies the value of an INI key into the buffer, or the given default
        /// when the key is missing.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key, string defaultValue,
            StringBuilder value, int size, string filePath);

        //视频合影
        public void StartMergeHandle(System.Drawing.Bitmap bitmap)
        {
            // A non-null first frame starts a merge: the flags are set and the frame is drawn into
            // the output. A null frame skips this setup, and the loop then runs only if
            // IsStartMerge is already true.
            if (bitmap != null)
            {
                Log.Debug("初始化融合参数");
                IsStartMerge = true;
                IsSwitchResolutionClicked = false;
                _mergerect = new System.Drawing.Rectangle(0, 0, _resolution.Width, _resolution.Height);
                //-------------输出图像-------------
                WriteableBitmapHelper.BitmapCopyToWriteableBitmap(bitmap, MergedImageSource, _mergerect, 0, 0, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            }
            MergingHandle();

        }
        /// <param name="merge_number">Input1~number:带合成的图像（8位 灰度/BGR）</param>
        /// <param name="grad_size">>0: 梯度大小，越大对噪声越不敏感</param>
        [DllImport("VeltetecMultiFocusImageFusion.dll",
    EntryPoint = "CreateMfif",
    CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr CreateMfif(int merge_number, int grad_size);

        /// <param name="mfif_handle">句柄</param>
        /// <param name="src_img_ptr">输入图片地址</param>
        /// <param name="dst_img_ptr">输出图片地址</param>
        [DllImport("VeltetecMultiFocusImageFusion.dll",
     EntryPoint = "MergeMultiFocusImage",
     CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool MergeMultiFocusImage(IntPtr mfif_handle, IntPtr src_img_ptr, ref IntPtr dst_img_ptr);

        /// <summary>
        /// Takes the handle by reference. It is called once after the loop ends, pairing with the
        /// CreateMfif call at its start.
        /// </summary>
        [DllImport("VeltetecMultiFocusImageFusion.dll",
     EntryPoint = "ReleaseMfif",
     CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseMfif(ref IntPtr mfif_handle);


        //融合处理
        public async void MergingHandle()
        {
            // The whole loop runs on a thread-pool task. Because the method is async void, callers
            // do not wait for it.
            Log.Debug("启动融合");
            await Task.Run(async () =>
            {
                Bitmap bmp = GetCurrentFrame();
                //--------------test
                System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height);
                BitmapData bitmapData = bmp.LockBits(rect, ImageLockMode.ReadWrite, bmp.PixelFormat);
                // Wraps the first frame's locked pixels as an 8-bit, 3-channel Mat. This seeds
                // _mergeImage so the fusion step below has an image from the first pass.
                _mergeImage = Mat.FromPixelData(bmp.Height, bmp.Width, MatType.CV_8UC3, bitmapData.Scan0);
                bmp.UnlockBits(bitmapData);
                IntPtr fusion_tool = IntPtr.Zero;
                // Creates the fusion handle with 2 inputs and gradient size 100, matching the
                // parameter notes on CreateMfif.
                fusion_tool = CreateMfif(2, 100);

                // Each pass either idles 50 ms while paused, waits 50 ms when no frame is
                // available, or fuses one frame and then checks the control flags.
                while (IsStartMerge)
                {
                    if (IsPauseMerge)
                    {
                        await Task.Delay(50);
                    }
                    else
                    {
                        var bitmap = GetCurrentFrame();
                        // This continue, like the one on a failed fusion, also skips the
                        // photograph and stop-flag checks for that pass.
                        if (bitmap == null)
                        {
                            await Task.Delay(50);
                            continue;
                        }
                        //------------测试---------------
                        System.Drawing.Rectangle rect1 = new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height);
                        BitmapData bitmapData1 = bitmap.LockBits(rect1, ImageLockMode.ReadWrite, bitmap.PixelFormat);
                        Mat bitmapMat1 = Mat.FromPixelData(bitmapData1.Height, bitmapData1.Width, MatType.CV_8UC3, bitmapData1.Scan0);
                        bitmap.UnlockBits(bitmapData1);

                        if (_mergeImage != null && !_mergeImage.IsDisposed)
                        {
                            IntPtr resultPtr = IntPtr.Zero;
                            // On success, the native result pointer becomes the new _mergeImage.
                            // On failure the pass is skipped and the previous fused image stays.
                            if (MergeMultiFocusImage(fusion_tool, bitmapMat1.CvPtr, ref resultPtr))
                            {
                                _mergeImage = Mat.FromNativePointer(resultPtr);
                            }
                            else
                            {
                                continue;
                            }
                        }

                        // Builds a Bitmap over the fused Mat's pixel buffer with a stride of
                        // Width*3, for example 1920 bytes per row at width 640. It uses the first
                        // frame's pixel format.
                        var bitmap2 = new Bitmap(_mergeImage.Width, _mergeImage.Height, _mergeImage.Width * 3, bmp.PixelFormat, _mergeImage.Data);
                        // The copy into the WriteableBitmap is queued on the UI dispatcher,
                        // because MergedImageSource belongs to the UI thread. It is skipped when
                        // there is no running Application.
                        Application.Current?.Dispatcher.BeginInvoke(new Action(() =>
                        {

                            WriteableBitmapHelper.BitmapCopyToWriteableBitmap(bitmap2, MergedImageSource, _mergerect, 0, 0, System.Drawing.Imaging.PixelFormat.Format24bppRgb);


                        }));
                    }

                    // A photo request from SavePhoto is served here with the current fused image,
                    // and the flag is cleared so only one file is written per request.
                    if (IsPhotograph)
                    {
                        IsPhotograph = false;
                        Photograph(_mergeImage);
                    }
                    if (IsSaveMerge)
                    {
                        IsSaveMerge = false;
                    }
                    if (IsSwitchResolutionClicked)
                    {
                        IsSwitchResolutionClicked = false;
                        IsCloseMerge = true;
                    }
                    // Either flag ends the loop after this pass.
                    if (IsCloseMerge || IsResetClicked)
                    {
                        IsStartMerge = false;
                    }

                }
                ReleaseMfif(ref fusion_tool);
                // A reset without a close re-arms the camera so a fresh merge can start. Both
                // flags are cleared so the next run starts clean.
                if (IsResetClicked)
                {
                    if (!IsCloseMerge)
                    {
                        SelCamera.IsStartup = true;
                    }
                    IsResetClicked = false;
                }
                if (IsCloseMerge)
                {
                    IsCloseMerge = false;
                }
            });
        }
        public void multiFocus(Mat bitmapMat, Bitmap bmp)
        {

        }
        /// <summary>
        /// Re-reads the INI file on every access. When PictureSavePath equals the default documents
        /// folder for Camera.pathName, a yyyyMMdd subfolder is added. Otherwise the stored value is
        /// returned as read, which is an empty string when the key is missing.
        /// </summary>
        public string FilePath
        {
            get
            {
                var savePath = ReadIniFile("AdsetForm", "PictureSavePath", @"C:\Users\Public\Documents\setting\app\" + Camera.projectName + ".ini");
                if (savePath == @"C:\Users\Public\Documents\" + Camera.pathName)
                {
                    return Path.Combine(@"C:\Users\Public\Documents\" + Camera.pathName, DateTime.Now.ToString("yyyyMMdd"));
                }
                else
                {
                    return ReadIniFile("AdsetForm", "PictureSavePath", @"C:\Users\Public\Documents\setting\app\" + Camera.projectName + ".ini");
                }
            }
        }
        /// <summary>
        /// The buffer holds 255 characters, so longer values come back cut to fit.
        /// </summary>
        public string ReadIniFile(string section, string key, String filePath)
        {
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(section, key, "", temp, 255, filePath);
            return temp.ToString();
        }
        /// <summary>
        /// Conversion and saving run on a thread-pool task. Any exception is printed rather than
        /// passed to the caller.
        /// </summary>
        public void Photograph(Mat mergeImage)
        {
            Task.Run(() =>
            {
                try
                {
                    Bitmap bitmap = BitmapConverter.ToBitmap(mergeImage);
                    saveBitmap(bitmap);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                }
            });
        }

        /// <summary>
        /// Names the file EDOF_, then a yyyyMMddHHmmss timestamp, then _merger.jpg. The folder is
        /// created when missing. A second save within the same second finds the file already there
        /// and writes nothing.
        /// </summary>
        private void saveBitmap(Bitmap bitmap)
        {
            string filename = "EDOF_" + DateTime.Now.ToString("yyyyMMddHHmmss") + "_merger" + ".jpg";
            string fileFullName = Path.Combine(FilePath, filename);
            if (!Directory.Exists(FilePath))
            {
                Directory.CreateDirectory(FilePath);
            }
            if (!File.Exists(fileFullName))
            {
                bitmap.Save(fileFullName, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
        }
        private WriteableBitmap mergedImageSource;
        /// <summary>
        /// SetProperty raises change notification, so the view picks up the new bitmap when
        /// InitMerge replaces it.
        /// </summary>
        public WriteableBitmap MergedImageSource
        {
            get
            {
                return mergedImageSource;
            }
            set
            {
                SetProperty(ref mergedImageSource, value);
            }
        }
        //变倍电机--------------------------------------------------------------
        public StereoEdofMotor StereoEdofMotor { get; private set; }

        /// <summary>
        /// Mode to run after an Edof_ResetForStart move finishes. It is reset to Edof_Stopped when
        /// taken.
        /// </summary>
        public EdofTypeEnum NextEdofTypeEnum;
        /// <summary>
        /// Selects the behaviour for the mode given. Edof_ResetForStart resets the merge and moves
        /// to the end of the range: the minimum when Reversed, the maximum otherwise. The scan
        /// modes step the motor towards a target. Edof_Stopped and Edof_Manual send nothing and
        /// wait 1.5 s. Every mode then waits for a stopped signal before chaining: a reset runs
        /// NextEdofTypeEnum, a stopped run with nothing queued returns to origin, and other runs
        /// that were not force-stopped or manual queue a stopped run.
        /// </summary>
        public async Task Thread_WaitForStopped(Object input)
        {
            EdofTypeEnum edofTypeEnum = (EdofTypeEnum)input;
            bool ifSend = false;
            // Edof_Auto and Edof_Full_Range keep the full range. The third-range modes narrow it
            // before the target is computed.
            StepRangeType stepRangeType = StepRangeType.StepRange_Full;
            ushort maxTopPos, minTopPos;
            switch (edofTypeEnum)
            {
                case EdofTypeEnum.Edof_ResetForStart:
                    {
                        ResetMerge();
                        minTopPos = 0;
                        maxTopPos = 0;
                        StereoEdofMotor.GetPositionRange(ref minTopPos, ref maxTopPos);
                        StereoEdofMotor.MoveToTargetPos(false, StereoEdofMotor.Reversed ? minTopPos : maxTopPos);
                    }
                    break;
                case EdofTypeEnum.Edof_Auto:
                    {
                        ifSend = true;
                    }
                    break;
                case EdofTypeEnum.Edof_Full_Range:
                    {
                        ifSend = true;
                    }
                    break;
                case EdofTypeEnum.Edof_One_Thrid_Range:
                    {
                        stepRangeType = StepRangeType.StepRange_One_Third;
                        ifSend = true;
                    }
                    break;
                case EdofTypeEnum.Edof_Two_Thrid_Range:
                    {
                        stepRangeType = StepRangeType.StepRange_Two_Third;
                        ifSend = true;
                    }
                    break;
                case EdofTypeEnum.Edof_Stopped:
                    {

                    }
                    break;
            }


            bool timeOut = false;
            if (ifSend)
            {
                // The merge is reset with a 200 ms pause only when the previous run was not
                // force-stopped. The flag is then cleared so this sweep can send steps.
                if (!forceStopFusion) { 
                ResetMerge();
                await Task.Delay(200);
                }
                isMovingToStopped = false;
                checkIsRuning = true;
                //获取实际最大行程对应的步数
                forceStopFusion = false;
                int targetPos = GetMaxTopPosForMove(stepRangeType, StereoEdofMotor.Reversed);
                bool noSend = false;
                int sleepMS = 1;
                int moveStep = StereoEdofMotor.GetMoveStepValue(_moveStepLevel);
                int waitCount = 10;
                int countForRead = 0;
                // Integer division: a target of 3000 with a step of 100 gives 31 expected steps. A
                // step value of 0 throws here.
                int expectedStepCount = 1 + targetPos / moveStep;
                Stopwatch stopWatch = new Stopwatch();
                stopWatch.Start();
                do
                {
                    // Heartbeat reading is on for passes where the count is 0, 10, 20 and so on,
                    // and off for the others. The check below turns it on for every pass from
                    // expectedStepCount-3 onward; with 31 expected steps, that is from the 28th
                    // pass.
                    if (countForRead == 0 || (countForRead % waitCount) == 0)
                    {
                        StereoEdofMotor.SetCanHeartBeatRead(true);
                    }
                    else if (countForRead == 1 || (countForRead % waitCount) != 0)

                    {
                        StereoEdofMotor.SetCanHeartBeatRead(false);
                    }
                    if ((++countForRead) >= (expectedStepCount - 3))
                    {
                        StereoEdofMotor.SetCanHeartBeatRead(true);
                    }
                    // Position comes from the latest status report. When Reversed, the target is
                    // reached once the position is at or above it; otherwise once it is at or
                    // below it.
                    bool ifEqualTargetPos = StereoEdofMotor.Reversed ? MotorStatusInfos.motorCurrentPos >= targetPos : MotorStatusInfos.motorCurrentPos <= targetPos;

                    // Each step waits until the send queue is empty, so step commands do not pile
                    // up ahead of the motor.
                    StereoEdofMotor.WaitForEmptySendQueue();
                    if (!ifEqualTargetPos && forceStopFusion == false)
                    {
                        // Every step is sent with isUp true, and its size comes from the current
                        // step level.
                        StereoEdofMotor.MoveByStep(StereoEdofMotor.SelectedMotorEnum.SelectedLeft, true, (ushort)moveStep);
                    }
                    else
                    {
                        noSend = true;
                        Console.WriteLine(string.Format("融合指令耗时: {0} 毫秒", stopWatch.ElapsedMilliseconds));

                    }
                    await Task.Delay(sleepMS);
                    // The sweep gives up after 210000 ms (210 s). The wait loop below also exits
                    // on this timeout.
                    timeOut = stopWatch.ElapsedMilliseconds > 210000;

                } while (noSend == false && timeOut == false);
                // A forced stop in Auto mode drops any queued commands and resets the merge.
                if (edofTypeEnum == EdofTypeEnum.Edof_Auto && forceStopFusion == true)
                {
                    StereoEdofMotor.ClearSendQueue();
                    ResetMerge();
                }
                stopWatch.Stop();
                StereoEdofMotor.SetCanHeartBeatRead(true);
            }
            else
            {
                isMovingToStopped = false;
                checkIsRuning = true;
                await Task.Delay(1500);
            }
            // Reads motor status about every millisecond until a callback sets isMovingToStopped
            // or the sweep timed out.
            while (true)
            {
                StereoEdofMotor.ReadMotorStatus();
                if (isMovingToStopped || timeOut )
                {
                    checkIsRuning = false;
                    break;
                }
                await Task.Delay(1);
            }
            StereoEdofMotor.ClearSendQueue();

            if (edofTypeEnum == EdofTypeEnum.Edof_ResetForStart)
            {
                EdofTypeEnum tempEdofTypeEnum = NextEdofTypeEnum;
                NextEdofTypeEnum = EdofTypeEnum.Edof_Stopped;
                // The chained run is awaited, so this call completes only after the next mode has
                // also finished.
                await Task.Run(() => Thread_WaitForStopped(tempEdofTypeEnum));
                return;

            }
            if (NextEdofTypeEnum == EdofTypeEnum.Edof_Stopped && edofTypeEnum == EdofTypeEnum.Edof_Stopped)
            {
                await Task.Delay(50);
                // Returns to origin at speed level 6. The earlier level is restored right after
                // the move command is issued.
                SpeedLevel orgSpeedLevel = StereoEdofMotor.GetSpeedLevel();
                StereoEdofMotor.SetSpeedLevel(SpeedLevel.SpeedLevel_6);
                StereoEdofMotor.MoveToOriginFromCurrentPos(StereoEdofMotor.SelectedMotorEnum.SelectedLeft);
                StereoEdofMotor.SetSpeedLevel(orgSpeedLevel);
                isMovingToStopped = false;
                checkIsRuning = true;

                while (true)
                {
                    if (isMovingToStopped || timeOut)
                    {
                        checkIsRuning = false;
                        // Merging is unpaused once the return to origin has stopped.
                        IsPauseMerge = false;
                        break;
                    }
                    await Task.Delay(1);
                }
                return;
            }
            // Manual runs and force-stopped runs are not followed by an automatic stopped run.
            if (!forceStopFusion && edofTypeEnum != EdofTypeEnum.Edof_Manual)
            {
                NextEdofTypeEnum = EdofTypeEnum.Edof_Stopped;
                await Task.Run(() => Thread_WaitForStopped(EdofTypeEnum.Edof_Stopped));
            }

        }
        /// <summary>
        /// Step size comes from the level set through SetMoveStepLevel.
        /// </summary>
        public void MoveByStep(bool isUp)
        {
            int moveStep = StereoEdofMotor.GetMoveStepValue(_moveStepLevel);
            StereoEdofMotor.MoveByStep(StereoEdofMotor.SelectedMotorEnum.SelectedLeft, isUp, (ushort)moveStep);
        }

        public void MoveToOriginFromCurrentPos()
        {
            StereoEdofMotor.MoveToOriginFromCurrentPos(StereoEdofMotor.SelectedMotorEnum.SelectedLeft);
        }

        public void MotorVersionvUpdated(string version)
        {
            StereoEdofMotor.MCUVersion = version;
        }

        /// <summary>
        /// The first report fixes the initial position, and any later report at a different
        /// position marks it changed once. A stop signal is raised only while a wait is active and
        /// the motor reports IsStopped.
        /// </summary>
        public void MotorStatusInfoUpdateUpdated(MotorStatusInfos info)
        {
            if (_initialMotorPosition == -1)
            {
                _initialMotorPosition = info.motorCurrentPos;
            }
            else if (info.motorCurrentPos != _initialMotorPosition && !_hasMotorPositionChanged)
            {
                _hasMotorPositionChanged = true;
            }
            MotorStatusInfos = info;
            stopMark = false;
            if (info.motorRunStatus == MotorRunStatus.IsStopped)
            {
                stopMark = true;
            }
            if (checkIsRuning && stopMark)
            {
                isMovingToStopped = true;
            }

        }

        /// <summary>
        /// A left or right out-of-range error only sets stopMark, which the next status report
        /// recomputes. Only the combined left-and-right error ends a wait directly.
        /// </summary>
        public void MotorErrCodeUpdated(MotorErrCode motorErrCode)
        {
            switch (motorErrCode)
            {
                case MotorErrCode.StepOutOfRange_L:
                    if (checkIsRuning)
                    {
                        stopMark = true;
                    }
                    break;
                case MotorErrCode.StepOutOfRange_R:
                    if (checkIsRuning)
                    {
                        stopMark = true;
                    }
                    break;
                case MotorErrCode.StepOutOfRange_LR:
                    if (checkIsRuning)
                    {
                        isMovingToStopped = true;
                    }
                    break;
                case MotorErrCode.NoErr:
                    break;
                default:
                    break;
            }
        }

        public void SetSpeedLevel(SpeedLevel speedLevel)
        {
            StereoEdofMotor.SetSpeedLevel(speedLevel);
        }

        /// <summary>
        /// Holds the enum's default value until SetMoveStepLevel is called.
        /// </summary>
        private StereoEdofMotor.MoveStepLevel _moveStepLevel;
        /// <summary>
        /// Latest status report, replaced on every update. The stepping loop in
        /// Thread_WaitForStopped reads its position.
        /// </summary>
        public StereoEdofMotor.MotorStatusInfos MotorStatusInfos = new StereoEdofMotor.MotorStatusInfos();

        public void SetMoveStepLevel(StereoEdofMotor.MoveStepLevel moveStepLevel)
        {
            _moveStepLevel = moveStepLevel;
        }
    }
}
