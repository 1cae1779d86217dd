// Stand-in for the NT stream publisher/player SDK (a native streaming engine that isn't served): a plain SDK that hands
// out handles, keeps what the program sets on each of them and answers its getters from that state. It encodes and
// sends nothing and sees no cameras or microphones of its own; the recorder of a publisher whose source is the screen
// writes the screen's frames to an MP4 file (Mp4Writer.cs).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace NT
{
    public enum NT_PB_AudioCodecType { NT_PB_AUDIO_CODEC_TYPE_AAC = 1, NT_PB_AUDIO_CODEC_TYPE_SPEEX = 2 }
    public enum NT_PB_Video_PlusFormat { NT_PB_VIDEO_PLUS_FORMAT_RGBA = 1 }
    public enum NT_PB_VideoCaptureSourceType { NT_PB_VIDEO_CAPTURE_SOURCE_TYPE_SCREEN = 1 }
    public enum NT_SP_Event_EType : uint { E_SP_EVENT_META_CONNECTED = 0x1000001, E_SP_EVENT_EVENT_PLAY_EOF = 0x1000002 }

    [StructLayout(LayoutKind.Sequential)]
    public struct NT_PB_RectRegion { public int x_, y_, width_, height_; }

    [StructLayout(LayoutKind.Sequential)]
    public struct NT_PB_LayerBaseConfig
    {
        public int type_, index_, enable_;
        public NT_PB_RectRegion region_;
        public int offset_;
        public uint cb_size_;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct NT_PB_ExternalVideoFrameLayerConfig { public NT_PB_LayerBaseConfig base_; }

    [StructLayout(LayoutKind.Sequential)]
    public struct NT_PB_Image
    {
        public uint cb_size_;
        public int format_, width_, height_;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public IntPtr[] plane_;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public int[] stride_;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public int[] plane_size_;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct NT_PB_VideoCaptureCapability { public int width_, height_, max_frame_rate_; }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct NT_PB_RecorderFileNameRuler
    {
        public uint type_;
        public string file_name_prefix_;
        public int append_date_, append_time_;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct NT_SP_RecorderFileNameRuler
    {
        public uint type_;
        public string file_name_prefix_;
        public int append_date_, append_time_;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct NT_SP_PullStreamVideoDataInfo { public int is_key_frame_; public ulong timestamp_, presentation_timestamp_; }

    [StructLayout(LayoutKind.Sequential)]
    public struct NT_SP_PullStreamAuidoDataInfo { public int is_key_frame_; public ulong timestamp_; public IntPtr parameter_info_; public uint parameter_info_size_; }

    public delegate void NT_PB_SDKEventCallBack(IntPtr handle, IntPtr user_data, uint event_id, long param1, long param2, ulong param3, ulong param4,
        [MarshalAs(UnmanagedType.LPStr)] string param5, [MarshalAs(UnmanagedType.LPStr)] string param6, IntPtr param7);
    public delegate void NT_PB_SDKVideoPreviewImageCallBack(IntPtr handle, IntPtr user_data, IntPtr image);
    public delegate void SP_SDKEventCallBack(IntPtr handle, IntPtr user_data, uint event_id, long param1, long param2, ulong param3,
        [MarshalAs(UnmanagedType.LPStr)] string param4, [MarshalAs(UnmanagedType.LPStr)] string param5, IntPtr param6);
    public delegate void SP_SDKPullStreamVideoDataCallBack(IntPtr handle, IntPtr user_data, uint video_codec_id, IntPtr data, uint size, IntPtr info, IntPtr reserve);
    public delegate void SP_SDKPullStreamAudioDataCallBack(IntPtr handle, IntPtr user_data, uint audio_codec_id, IntPtr data, uint size, IntPtr info, IntPtr reserve);
    public delegate void SP_SDKVideoSizeCallBack(IntPtr handle, IntPtr userData, int width, int height);
    public delegate void SP_SDKCaptureImageCallBack(IntPtr handle, IntPtr userData, uint result, [MarshalAs(UnmanagedType.LPStr)] string file_name);
    public delegate void SP_SDKRecorderCallBack(IntPtr handle, IntPtr userData, uint status, [MarshalAs(UnmanagedType.LPStr)] string file_name);

    // The handles and the settings kept on each of them.
    static class Handles
    {
        public const uint Ok = 0, Failed = 1;
        static long next;
        static readonly Dictionary<IntPtr, Dictionary<string, object>> open = new Dictionary<IntPtr, Dictionary<string, object>>();

        public static IntPtr Open()
        {
            lock (open)
            {
                var h = new IntPtr(++next);
                open[h] = new Dictionary<string, object>();
                return h;
            }
        }
        public static uint Close(IntPtr h) { lock (open) return open.Remove(h) ? Ok : Failed; }
        public static uint Set(IntPtr h, object value, [CallerMemberName] string name = null)
        {
            lock (open)
            {
                if (!open.TryGetValue(h, out var s)) return Failed;
                s[name] = value;
                return Ok;
            }
        }
        public static object Get(IntPtr h, string name)
        {
            lock (open) return open.TryGetValue(h, out var s) && s.TryGetValue(name, out var v) ? v : null;
        }
    }

    // A publisher's recording of the screen: the clip set on the handle (the whole primary screen when it is empty), taken
    // at the handle's frame rate (15 a second when none is set) until Stop, into <directory>\<file name prefix>.mp4.
    sealed class ScreenRecorder
    {
        readonly Mp4Writer file;
        readonly Rectangle area;
        readonly int fps;
        readonly Thread thread;
        readonly Stopwatch clock = Stopwatch.StartNew();
        volatile bool stop;

        public ScreenRecorder(string path, Rectangle area, int fps)
        {
            this.area = area.Width > 0 && area.Height > 0 ? area : System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            this.fps = fps > 0 ? fps : 15;
            file = new Mp4Writer(path, this.area.Width, this.area.Height);
            thread = new Thread(Run) { IsBackground = true };
            thread.Start();
        }

        void Run()
        {
            using (var frame = new Bitmap(area.Width, area.Height))
            using (var g = Graphics.FromImage(frame))
                for (long n = 0; !stop; n++)
                {
                    int time = (int)clock.ElapsedMilliseconds;
                    g.CopyFromScreen(area.Location, Point.Empty, area.Size);
                    file.AddFrame(frame, time);
                    int wait = (int)((n + 1) * 1000 / fps - clock.ElapsedMilliseconds);
                    if (wait > 0) Thread.Sleep(wait);
                }
        }

        public void Stop()
        {
            stop = true;
            thread.Join();
            file.Close((int)clock.ElapsedMilliseconds);
        }
    }

    public static class NTSmartPublisherSDK
    {
        public static uint NT_PB_Init(uint flag, IntPtr reserve) => Handles.Ok;
        public static uint NT_PB_Open(out IntPtr handle, uint video_option, uint audio_option, uint extra, IntPtr reserve) { handle = Handles.Open(); return Handles.Set(handle, video_option); }
        public static uint NT_PB_Close(IntPtr handle) => Handles.Close(handle);

        // No cameras or microphones are seen by the stand-in.
        public static uint NT_PB_GetVideoCaptureDeviceNumber(ref int number) { number = 0; return Handles.Ok; }
        public static uint NT_PB_GetVideoCaptureDeviceInfo(int index, StringBuilder name, int nameLength, StringBuilder id, int idLength) => Handles.Failed;
        public static uint NT_PB_GetVideoCaptureDeviceCapabilityNumber(string id, ref int number) { number = 0; return Handles.Failed; }
        public static uint NT_PB_GetVideoCaptureDeviceCapability(string id, int index, ref NT_PB_VideoCaptureCapability capability) => Handles.Failed;
        public static uint NT_PB_StartVideoCaptureDevicePreview(string id, IntPtr hwnd) => Handles.Failed;
        public static uint NT_PB_GetAuidoInputDeviceNumber(ref int number) { number = 0; return Handles.Ok; }
        public static uint NT_PB_GetAuidoInputDeviceName(uint index, StringBuilder name, int nameLength) => Handles.Failed;

        public static uint NT_PB_SetAuidoInputDeviceId(IntPtr handle, uint id) => Handles.Set(handle, id);
        public static uint NT_PB_SetMute(IntPtr handle, int is_mute) => Handles.Set(handle, is_mute);
        public static uint NT_PB_SetAGC(IntPtr handle, int enable) => Handles.Set(handle, enable);
        public static uint NT_PB_SetVAD(IntPtr handle, int enable) => Handles.Set(handle, enable);
        public static uint NT_PB_SetNoiseSuppression(IntPtr handle, int enable) => Handles.Set(handle, enable);
        public static uint NT_PB_SetEchoCancellation(IntPtr handle, int enable, int delay) => Handles.Set(handle, new[] { enable, delay });
        public static uint NT_PB_SetPublisherAudioCodecType(IntPtr handle, int type) => Handles.Set(handle, type);
        public static uint NT_PB_SetPublisherSpeexEncoderQuality(IntPtr handle, int quality) => Handles.Set(handle, quality);
        public static uint NT_PB_SetFrameRate(IntPtr handle, uint frame_rate) => Handles.Set(handle, frame_rate);
        public static uint NT_PB_SetVideoBitRate(IntPtr handle, int kbps) => Handles.Set(handle, kbps);
        public static uint NT_PB_SetVideoMaxBitRate(IntPtr handle, int kbps) => Handles.Set(handle, kbps);
        public static uint NT_PB_SetVideoQuality(IntPtr handle, int quality) => Handles.Set(handle, quality);
        public static uint NT_PB_SetVideoKeyFrameInterval(IntPtr handle, int interval) => Handles.Set(handle, interval);
        public static uint NT_PB_SetVideoMaxKeyFrameInterval(IntPtr handle, int interval) => Handles.Set(handle, interval);
        public static uint NT_PB_SetVideoEncoderProfile(IntPtr handle, int profile) => Handles.Set(handle, profile);
        public static uint NT_PB_SetVideoEncoderSpeed(IntPtr handle, int speed) => Handles.Set(handle, speed);
        public static uint NT_PB_SetVideoCompareSameImage(IntPtr handle, int compare, uint max_interval) => Handles.Set(handle, compare);
        public static uint NT_PB_SetPostUserDataQueueMaxSize(IntPtr handle, int max_size, int reserve) => Handles.Set(handle, max_size);
        public static uint NT_PB_SetScreenClip(IntPtr handle, uint left, uint top, uint width, uint height) => Handles.Set(handle, new[] { left, top, width, height });
        public static uint NT_PB_DisableAeroScreenCapturer(IntPtr handle, int disable) => Handles.Set(handle, disable);
        public static uint NT_PB_EnableDXGIScreenCapturer(IntPtr handle, int enable) => Handles.Set(handle, enable);
        public static uint NT_PB_FlipHorizontalCamera(IntPtr handle, int flip) => Handles.Set(handle, flip);
        public static uint NT_PB_FlipVerticalCamera(IntPtr handle, int flip) => Handles.Set(handle, flip);
        public static uint NT_PB_RotateCamera(IntPtr handle, int degrees) => Handles.Set(handle, degrees);
        public static uint NT_PB_ClearLayersConfig(IntPtr handle, int reserve, uint confs_count, IntPtr reserve2) => Handles.Set(handle, null, "layers");
        // The layer's base config is read from the program's memory, as the SDK would.
        public static uint NT_PB_AddLayerConfig(IntPtr handle, int reserve, IntPtr conf, int type, int reserve2, IntPtr reserve3)
        {
            if (conf == IntPtr.Zero) return Handles.Failed;
            var layer = (NT_PB_LayerBaseConfig)Marshal.PtrToStructure(conf, typeof(NT_PB_LayerBaseConfig));
            return layer.type_ == type ? Handles.Set(handle, layer, "layer" + layer.index_) : Handles.Failed;
        }
        public static uint NT_PB_PostLayerImage(IntPtr handle, int reserve, int index, ref NT_PB_Image image, uint flag, IntPtr reserve2)
            => Handles.Get(handle, "layer" + index) == null ? Handles.Failed : Handles.Ok;
        public static uint NT_PB_PostVideoEncodedDataV2(IntPtr handle, uint codec_id, IntPtr data, uint size, int is_key_frame, ulong timestamp, ulong presentation_timestamp)
            => Handles.Get(handle, "started") == null ? Handles.Failed : Handles.Ok;
        public static uint NT_PB_PostAudioEncodedData(IntPtr handle, uint codec_id, IntPtr data, uint size, int is_key_frame, ulong timestamp, IntPtr parameter_info, uint parameter_info_size)
            => Handles.Get(handle, "started") == null ? Handles.Failed : Handles.Ok;

        public static uint NT_PB_SetURL(IntPtr handle, string url, IntPtr reserve) => Handles.Set(handle, url);
        public static uint NT_PB_StartPublisher(IntPtr handle, IntPtr reserve) => Handles.Get(handle, nameof(NT_PB_SetURL)) == null ? Handles.Failed : Handles.Set(handle, true, "started");
        public static uint NT_PB_StopPublisher(IntPtr handle) => Handles.Set(handle, null, "started");

        public static uint NT_PB_SetRecorderDirectory(IntPtr handle, string dir, IntPtr reserve) => Handles.Set(handle, dir);
        public static uint NT_PB_SetRecorderFileMaxSize(IntPtr handle, uint size) => Handles.Set(handle, size);
        public static uint NT_PB_SetRecorderFileNameRuler(IntPtr handle, ref NT_PB_RecorderFileNameRuler ruler) => Handles.Set(handle, ruler);
        // Recording needs a directory; of the sources, the screen (video option 1) is what the stand-in captures.
        public static uint NT_PB_StartRecorder(IntPtr handle, IntPtr reserve)
        {
            var dir = Handles.Get(handle, nameof(NT_PB_SetRecorderDirectory)) as string;
            var ruler = Handles.Get(handle, nameof(NT_PB_SetRecorderFileNameRuler)) as NT_PB_RecorderFileNameRuler?;
            var clip = Handles.Get(handle, nameof(NT_PB_SetScreenClip)) as uint[] ?? new uint[4];
            if (dir == null || Handles.Get(handle, "recording") != null
                || !Equals(Handles.Get(handle, nameof(NT_PB_Open)), (uint)NT_PB_VideoCaptureSourceType.NT_PB_VIDEO_CAPTURE_SOURCE_TYPE_SCREEN))
                return Handles.Failed;
            string name = ruler?.file_name_prefix_ + ".mp4";
            return Handles.Set(handle, new ScreenRecorder(Path.Combine(dir, name), new Rectangle((int)clip[0], (int)clip[1], (int)clip[2], (int)clip[3]),
                (int)((Handles.Get(handle, nameof(NT_PB_SetFrameRate)) as uint?) ?? 0)), "recording");
        }
        public static uint NT_PB_StopRecorder(IntPtr handle)
        {
            (Handles.Get(handle, "recording") as ScreenRecorder)?.Stop();
            return Handles.Set(handle, null, "recording");
        }

        public static uint NT_PB_OpenRtspServer(ref IntPtr server, int reserve) { server = Handles.Open(); return Handles.Ok; }
        public static uint NT_PB_SetRtspServerPort(IntPtr server, int port) => port > 0 && port < 65536 ? Handles.Set(server, port) : Handles.Failed;
        public static uint NT_PB_SetRtspServerUserNamePassword(IntPtr server, string user_name, string password) => Handles.Set(server, user_name + ":" + password);
        public static uint NT_PB_StartRtspServer(IntPtr server, int reserve) => Handles.Get(server, nameof(NT_PB_SetRtspServerPort)) == null ? Handles.Failed : Handles.Set(server, true, "started");
        public static uint NT_PB_StopRtspServer(IntPtr server) => Handles.Set(server, null, "started");
        public static uint NT_PB_CloseRtspServer(IntPtr server) => Handles.Close(server);
        public static uint NT_PB_SetRtspStreamName(IntPtr handle, string name) => Handles.Set(handle, name);
        public static uint NT_PB_ClearRtspStreamServer(IntPtr handle) => Handles.Set(handle, null, "rtspServer");
        public static uint NT_PB_AddRtspStreamServer(IntPtr handle, IntPtr server, int reserve) => Handles.Get(server, "started") == null ? Handles.Failed : Handles.Set(handle, server, "rtspServer");
        public static uint NT_PB_StartRtspStream(IntPtr handle, int reserve) => Handles.Get(handle, "rtspServer") == null ? Handles.Failed : Handles.Set(handle, true, "rtspStream");
        public static uint NT_PB_StopRtspStream(IntPtr handle) => Handles.Set(handle, null, "rtspStream");
    }

    public static class NTSmartPlayerSDK
    {
        public enum ErrorCode : uint { kSuccess = 0, kCaptureImageRequestsTooMany = 2 }

        public static uint NT_SP_Open(out IntPtr handle, IntPtr hwnd, uint flag, IntPtr reserve) { handle = Handles.Open(); Handles.Set(handle, hwnd, "hwnd"); return Handles.Ok; }
        public static uint NT_SP_Close(IntPtr handle) => Handles.Close(handle);
        public static uint NT_SP_SetURL(IntPtr handle, string url) => Handles.Set(handle, url);
        public static uint NT_SP_SetBuffer(IntPtr handle, int buffer) => Handles.Set(handle, buffer);
        public static uint NT_SP_SetFastStartup(IntPtr handle, int is_fast_startup) => Handles.Set(handle, is_fast_startup);
        public static uint NT_SP_SetLowLatencyMode(IntPtr handle, int mode) => Handles.Set(handle, mode);
        public static uint NT_SP_SetMute(IntPtr handle, int is_mute) => Handles.Set(handle, is_mute);
        public static uint NT_SP_SetRTSPTcpMode(IntPtr handle, int is_using_tcp) => Handles.Set(handle, is_using_tcp);
        public static uint NT_SP_SetReportDownloadSpeed(IntPtr handle, int is_report, int report_interval) => Handles.Set(handle, new[] { is_report, report_interval });
        public static uint NT_SP_SetRotation(IntPtr handle, int degrees) => Handles.Set(handle, degrees);
        public static uint NT_SP_OnWindowSize(IntPtr handle, int width, int height) => Handles.Set(handle, new[] { width, height });
        public static uint NT_SP_SetEventCallBack(IntPtr handle, IntPtr user_data, SP_SDKEventCallBack call_back) => Handles.Set(handle, call_back);
        public static uint NT_SP_SetVideoSizeCallBack(IntPtr handle, IntPtr user_data, SP_SDKVideoSizeCallBack call_back) => Handles.Set(handle, call_back);
        public static uint NT_SP_SetPullStreamVideoDataCallBack(IntPtr handle, IntPtr user_data, SP_SDKPullStreamVideoDataCallBack call_back) => Handles.Set(handle, call_back);
        public static uint NT_SP_SetPullStreamAudioDataCallBack(IntPtr handle, IntPtr user_data, SP_SDKPullStreamAudioDataCallBack call_back) => Handles.Set(handle, call_back);
        public static uint NT_SP_SetRecorderCallBack(IntPtr handle, IntPtr user_data, SP_SDKRecorderCallBack call_back) => Handles.Set(handle, call_back);
        public static uint NT_SP_SetRecorderDirectory(IntPtr handle, string dir) => Handles.Set(handle, dir);
        public static uint NT_SP_SetRecorderFileNameRuler(IntPtr handle, ref NT_SP_RecorderFileNameRuler ruler) => Handles.Set(handle, ruler);

        // Playing needs a URL; the stand-in connects to nothing, so no frame ever arrives.
        public static uint NT_SP_StartPlay(IntPtr handle) => Handles.Get(handle, nameof(NT_SP_SetURL)) == null ? Handles.Failed : Handles.Set(handle, true, "playing");
        public static uint NT_SP_StopPlay(IntPtr handle) => Handles.Set(handle, null, "playing");
        public static uint NT_SP_StartPullStream(IntPtr handle) => Handles.Get(handle, nameof(NT_SP_SetURL)) == null ? Handles.Failed : Handles.Set(handle, true, "pulling");
        public static uint NT_SP_StopPullStream(IntPtr handle) => Handles.Set(handle, null, "pulling");
        public static uint NT_SP_StartRecorder(IntPtr handle) => Handles.Get(handle, nameof(NT_SP_SetRecorderDirectory)) == null ? Handles.Failed : Handles.Set(handle, true, "recording");
        // With no frame received there is nothing to capture.
        public static uint NT_SP_CaptureImage(IntPtr handle, string file_name, IntPtr user_data, SP_SDKCaptureImageCallBack call_back) => Handles.Failed;
    }
}
