// Stand-in for the camera driver layer (oDshowEx, a native DirectShow wrapper): every device handle is a stand-in camera
// that delivers frames of a generated test picture at the size asked for, has a range and default for each of its
// properties and keeps the values set on them (also through the maker's register channel, iris and pan), and records the frames it delivers, as an MJPEG AVI, to the file it is
// given; its preview paints the frames into the window it is given. The number of attached cameras is the environment
// variable ODSHOWEX_CAMERAS (default 1; 0: none). Its serial-number check never passes.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace oDshowns
{
    public enum oDsCameraControlProperty { Aperture }
    public enum eDShowCtrlValueType { Value, Min }
}

public static class oDshowEx
{
    class Device
    {
        public bool Open;
        public Size FrameSize = new Size(640, 480);
        public int FrameIndex;
        public readonly Dictionary<long, int[]> Properties = new Dictionary<long, int[]>();
        public readonly HashSet<int> FilterMessages = new HashSet<int>();
        public int[] GpuDecoder;
        public string RecordFilePath = "";
        public AviWriter Recorder;
        public Thread RecordThread;
        public IntPtr PreviewWindow;
        public Rectangle PreviewRegion;
        public Thread PreviewThread;
    }

    static readonly Dictionary<IntPtr, Device> devices = new Dictionary<IntPtr, Device>();

    static Device Get(IntPtr dev)
    {
        lock (devices)
        {
            if (!devices.TryGetValue(dev, out var d)) devices[dev] = d = new Device();
            return d;
        }
    }

    static long Key(int group, int property) => ((long)group << 32) | (uint)property;

    // ---- devices: the attached cameras have the handles 1..EnumVideos() ----
    public static int EnumVideos() => int.TryParse(Environment.GetEnvironmentVariable("ODSHOWEX_CAMERAS"), out int n) ? n : 1;
    public static string GetVideoDeviceName(IntPtr dev) => "USB Camera " + dev.ToInt64();
    // The device's path, as Windows names a USB video device (its DirectShow display name is "@device:pnp:" and the path).
    public static string GetVideoDevicePath(IntPtr dev) => @"\\?\usb#vid_0000&pid_" + dev.ToInt64().ToString("x4") + @"&mi_00#stand-in#{65e8773d-8f56-11d0-a3b9-00a0c9223196}\global";
    public static int OpenVideoDevice(IntPtr dev, string name) { Get(dev).Open = true; return 1; }
    public static int IsVideoDeviceOpen(IntPtr dev) => Get(dev).Open ? 1 : 0;
    public static int CloseVideoDevice(IntPtr dev) { StopPreview(dev); Get(dev).Open = false; return 1; }
    // The media types the stand-in camera offers, as "format:W×H".
    public static string[] EnumMediaTypes(IntPtr dev) => new[] { "MJPG:640×480", "MJPG:1280×720", "MJPG:1920×1080", "YUY2:640×480" };

    // The stand-in camera has no serial number, so the check never passes.
    public static int SetCheckSN(IntPtr dev, int key, StringBuilder sn, string password) => 0;

    public static int SetGpuDecoderContext(IntPtr dev, int context, int device, int decoderType) { Get(dev).GpuDecoder = new[] { context, device, decoderType }; return 1; }
    public static int AddFilterMsg(IntPtr dev, int message, string key) { lock (devices) Get(dev).FilterMessages.Add(message); return 1; }
    public static int EnumAudios() => 0;
    public static void AddDebugInfo(string text) => Trace.WriteLine(text);

    // ---- properties: (group, property) -> value and flags (1 automatic, 2 manual); a property not yet set has its default ----
    // The stand-in camera's range { min, max, default, flags } of the properties its picture page shows, as a UVC camera
    // reports them: VideoProcAmp (group 0) brightness, contrast, hue, saturation, sharpness, gamma, white balance and gain,
    // and CameraControl (group 1) exposure; and the exposure and gain of its register channel (group 2, below), in its own steps.
    static readonly Dictionary<long, int[]> ranges = new Dictionary<long, int[]>
    {
        { Key(0, 0), new[] { -64, 64, 0, 2 } }, { Key(0, 1), new[] { 0, 95, 32, 2 } }, { Key(0, 2), new[] { -2000, 2000, 0, 2 } },
        { Key(0, 3), new[] { 0, 100, 56, 2 } }, { Key(0, 4), new[] { 0, 7, 2, 2 } }, { Key(0, 5), new[] { 100, 300, 100, 2 } },
        { Key(0, 7), new[] { 2800, 6500, 4600, 1 } }, { Key(0, 9), new[] { 0, 100, 0, 2 } }, { Key(1, 4), new[] { -13, -1, -6, 1 } },
        { Key(2, 8), new[] { 1, 255, 150, 2 } }, { Key(2, 3), new[] { 0, 14, 0, 2 } },
    };

    // The camera's register channel (the maker's, over CameraControl): iris (1, 5) written with a register's number times ten
    // selects it, and pan (1, 0) then reads it, or writes it where the register sets. Register 0xRRNN: row RR 0x80 and 0xB1
    // read the value of NN, 0x90 and 0xB2 its minimum, 0xA0 and 0xB3 its maximum, 0xC1 its default, 0x00 and 0xB4 set it.
    // Row to { family, 0 minimum / 1 maximum / 2 default / 3 value / 4 set }.
    static readonly Dictionary<int, int[]> registerRows = new Dictionary<int, int[]>
    {
        { 0x00, new[] { 0, 4 } }, { 0x80, new[] { 0, 3 } }, { 0x90, new[] { 0, 0 } }, { 0xA0, new[] { 0, 1 } }, { 0xB1, new[] { 0xB, 3 } },
        { 0xB2, new[] { 0xB, 0 } }, { 0xB3, new[] { 0xB, 1 } }, { 0xB4, new[] { 0xB, 4 } }, { 0xC1, new[] { 0xC, 2 } },
    };
    // A family's NN to its property: 8 exposure, B 3 and 15 gain, C 1..6 contrast, hue, saturation, sharpness, gamma and gain.
    // Any other register leaves pan plain pan.
    static readonly Dictionary<int, long> registerProperties = new Dictionary<int, long>
    {
        { 0x008, Key(2, 8) }, { 0xB03, Key(2, 3) }, { 0xB0F, Key(2, 3) }, { 0xC01, Key(0, 1) }, { 0xC02, Key(0, 2) },
        { 0xC03, Key(0, 3) }, { 0xC04, Key(0, 4) }, { 0xC05, Key(0, 5) }, { 0xC06, Key(0, 9) },
    };

    // The register the last iris write selected, as { what, group, property }; null where it selects none.
    static int[] Register(Device d)
    {
        if (!d.Properties.TryGetValue(Key(1, 5), out var iris) || iris[0] % 10 != 0) return null;
        int number = iris[0] / 10;
        if (!registerRows.TryGetValue(number >> 8, out var row) || !registerProperties.TryGetValue(row[0] << 8 | number & 0xFF, out long property)) return null;
        return new[] { row[1], (int)(property >> 32), (int)property };
    }

    public static int SetDeviceProperty(IntPtr dev, int group, int property, int value, int flags, string key)
    {
        lock (devices)
        {
            int[] register = group == 1 && property == 0 ? Register(Get(dev)) : null;
            if (register != null && register[0] == 4) { group = register[1]; property = register[2]; }
            Get(dev).Properties[Key(group, property)] = new[] { value, flags };
            return 1;
        }
    }
    public static int GetDeviceProperty(IntPtr dev, int group, int property, ref int value, ref int flags, string key)
    {
        lock (devices)
        {
            int[] register = group == 1 && property == 0 ? Register(Get(dev)) : null;
            if (register != null && register[0] == 3) return GetDeviceProperty(dev, register[1], register[2], ref value, ref flags, key);
            if (register != null && register[0] != 4) { value = ranges[Key(register[1], register[2])][register[0]]; return 1; }
            if (Get(dev).Properties.TryGetValue(Key(group, property), out var v)) { value = v[0]; flags = v[1]; return 1; }
            if (!ranges.TryGetValue(Key(group, property), out var r)) return 0;
            value = r[2];
            flags = r[3];
            return 1;
        }
    }
    // The standard properties are the same ones, by the same group and number.
    public static int SetDeviceStandardProperty(IntPtr dev, int group, int property, int value, int flags, string key) => SetDeviceProperty(dev, group, property, value, flags, key);
    public static int GetDeviceStandardProperty(IntPtr dev, int group, int property, ref int value, ref int flags, string key) => GetDeviceProperty(dev, group, property, ref value, ref flags, key);
    public static int GetDeviceStandardDefaultPropty(IntPtr dev, int group, int property, ref int min, ref int max, ref int defaultValue, ref int flags, string key)
    {
        if (!ranges.TryGetValue(Key(group, property), out var r)) return 0;
        min = r[0];
        max = r[1];
        defaultValue = r[2];
        flags = r[3];
        return 1;
    }

    // ---- frames ----
    // A test picture: eight colour bars with a white square that moves one step each frame.
    static Bitmap TestPicture(Device d, int width, int height)
    {
        var bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb);
        var bars = new[] { Color.White, Color.Yellow, Color.Cyan, Color.Lime, Color.Magenta, Color.Red, Color.Blue, Color.Black };
        using (var g = Graphics.FromImage(bmp))
        {
            for (int i = 0; i < bars.Length; i++)
                using (var b = new SolidBrush(bars[i])) g.FillRectangle(b, i * width / bars.Length, 0, (i + 1) * width / bars.Length - i * width / bars.Length, height);
            int side = Math.Max(1, Math.Min(width, height) / 8), step = d.FrameIndex++;
            g.FillRectangle(Brushes.White, step * side / 4 % Math.Max(1, width - side), (height - side) / 2, side, side);
            g.DrawRectangle(Pens.Black, step * side / 4 % Math.Max(1, width - side), (height - side) / 2, side, side);
        }
        return bmp;
    }

    static Bitmap Frame(IntPtr dev, int width, int height)
    {
        var d = Get(dev);
        lock (d)
        {
            if (width > 0 && height > 0) d.FrameSize = new Size(width, height);
            return TestPicture(d, d.FrameSize.Width, d.FrameSize.Height);
        }
    }

    static void CopyRows(Bitmap bmp, PixelFormat format, int bytesPerPixel, byte[] buffer)
    {
        var data = bmp.LockBits(new Rectangle(Point.Empty, bmp.Size), ImageLockMode.ReadOnly, format);
        try
        {
            int row = bmp.Width * bytesPerPixel;
            for (int y = 0; y < bmp.Height && (y + 1) * row <= buffer.Length; y++)
                Marshal.Copy(data.Scan0 + y * data.Stride, buffer, y * row, row);
        }
        finally { bmp.UnlockBits(data); }
    }

    // Width and height 0 take the last size asked for.
    public static int GrabberBGR32ImageData(IntPtr dev, byte[] buffer, int width, int height)
    {
        using (var bmp = Frame(dev, width, height)) CopyRows(bmp, PixelFormat.Format32bppArgb, 4, buffer);
        return 1;
    }

    public static int GrabberImageData(IntPtr dev, byte[] buffer)
    {
        using (var bmp = Frame(dev, 0, 0))
        using (var rgb = bmp.Clone(new Rectangle(Point.Empty, bmp.Size), PixelFormat.Format24bppRgb))
            CopyRows(rgb, PixelFormat.Format24bppRgb, 3, buffer);
        return 1;
    }

    public static IntPtr GrabberImageToHbitmap(IntPtr dev, string key)
    {
        using (var bmp = Frame(dev, 0, 0)) return bmp.GetHbitmap();
    }

    // Nearest-neighbour scaling of a packed image with the given bytes per pixel.
    public static int ZoomImage(byte[] src, int width, int height, byte[] dst, int destWidth, int destHeight, int channel)
    {
        if (width <= 0 || height <= 0 || destWidth <= 0 || destHeight <= 0) return 0;
        for (int y = 0; y < destHeight; y++)
        {
            int sy = (int)((long)y * height / destHeight);
            for (int x = 0; x < destWidth; x++)
                Buffer.BlockCopy(src, (sy * width + (int)((long)x * width / destWidth)) * channel, dst, (y * destWidth + x) * channel, channel);
        }
        return 1;
    }

    // ---- preview: about 15 frames a second, fitted with their aspect ratio into the region (the whole client area when
    // it is empty) of the program's window; painted on the window's own thread ----
    public static int SetPreviewWindow(IntPtr dev, IntPtr hwnd, Rectangle region)
    {
        var d = Get(dev);
        lock (d) { d.PreviewWindow = hwnd; d.PreviewRegion = region; }
        return 1;
    }

    public static int StartPreview(IntPtr dev, int width, int height)
    {
        var d = Get(dev);
        lock (d)
        {
            if (!d.Open || d.PreviewThread != null) return 0;
            if (width > 0 && height > 0) d.FrameSize = new Size(width, height);
            d.PreviewThread = new Thread(() => Preview(dev, d)) { IsBackground = true };
            d.PreviewThread.Start();
        }
        return 1;
    }

    public static int StopPreview(IntPtr dev)
    {
        var d = Get(dev);
        Thread t;
        lock (d) { t = d.PreviewThread; d.PreviewThread = null; }
        if (t == null) return 0;
        if (t != Thread.CurrentThread) t.Join();
        return 1;
    }

    // Each frame is handed to the window's Paint (the frame a window shows is kept with the window).
    static readonly Dictionary<Control, Bitmap> shownFrames = new Dictionary<Control, Bitmap>();

    static void Preview(IntPtr dev, Device d)
    {
        while (true)
        {
            Control window;
            lock (d)
            {
                if (d.PreviewThread != Thread.CurrentThread) return;
                window = Control.FromHandle(d.PreviewWindow);
            }
            if (window != null && window.IsHandleCreated && !window.IsDisposed)
            {
                Bitmap bmp = Frame(dev, 0, 0);
                try
                {
                    window.BeginInvoke(new MethodInvoker(() =>
                    {
                        lock (shownFrames)
                        {
                            if (!shownFrames.TryGetValue(window, out Bitmap old))
                                window.Paint += (s, e) => PaintFrame(window, d, e.Graphics);
                            old?.Dispose();
                            shownFrames[window] = bmp;
                        }
                        window.Invalidate();
                    }));
                }
                catch (Exception) { bmp.Dispose(); }
            }
            Thread.Sleep(66);
        }
    }

    static void PaintFrame(Control window, Device d, Graphics g)
    {
        Rectangle region;
        lock (d) region = d.PreviewRegion;
        lock (shownFrames)
        {
            if (!shownFrames.TryGetValue(window, out Bitmap bmp)) return;
            Rectangle area = region.IsEmpty ? window.ClientRectangle : region;
            float scale = Math.Min((float)area.Width / bmp.Width, (float)area.Height / bmp.Height);
            int w = (int)(bmp.Width * scale), h = (int)(bmp.Height * scale);
            g.DrawImage(bmp, area.X + (area.Width - w) / 2, area.Y + (area.Height - h) / 2, w, h);
        }
    }

    // ---- recording ----
    public static int SetRecordFilePath(IntPtr dev, string path) { Get(dev).RecordFilePath = path ?? ""; return 1; }
    public static int GetRecordFilePath(IntPtr dev, StringBuilder path, string key) { path.Clear().Append(Get(dev).RecordFilePath); return 1; }

    // Records the frames the device delivers, 15 a second, until StopRecord.
    public static int StartRecord(IntPtr dev, IntPtr hwnd, string key)
    {
        var d = Get(dev);
        lock (d)
        {
            if (d.Recorder != null || d.RecordFilePath.Length == 0) return 0;
            d.Recorder = new AviWriter(d.RecordFilePath, d.FrameSize.Width, d.FrameSize.Height, 15);
            var recorder = d.Recorder;
            d.RecordThread = new Thread(() =>
            {
                var clock = Stopwatch.StartNew();
                for (long n = 0; ; n++)
                {
                    Bitmap bmp;
                    lock (d)
                    {
                        if (d.Recorder != recorder) return;
                        bmp = TestPicture(d, recorder.Width, recorder.Height);
                    }
                    // Encoded outside the device's lock, so the preview's painting is not starved.
                    using (bmp) recorder.AddFrame(bmp);
                    int wait = (int)((n + 1) * 1000 / recorder.Fps - clock.ElapsedMilliseconds);
                    if (wait > 0) Thread.Sleep(wait);
                }
            }) { IsBackground = true };
            d.RecordThread.Start();
        }
        return 1;
    }

    public static int StopRecord(IntPtr dev, string key)
    {
        var d = Get(dev);
        AviWriter recorder;
        lock (d) { recorder = d.Recorder; d.Recorder = null; }
        if (recorder == null) return 0;
        d.RecordThread.Join();
        recorder.Close();
        return 1;
    }

    // A minimal AVI file (RIFF, one MJPG video stream, idx1 index).
    class AviWriter
    {
        readonly BinaryWriter w;
        readonly List<(int offset, int size)> index = new List<(int, int)>();
        readonly long moviStart;
        public readonly int Width, Height, Fps;

        public AviWriter(string path, int width, int height, int fps)
        {
            Width = width; Height = height; Fps = fps;
            w = new BinaryWriter(new FileStream(path, FileMode.Create, FileAccess.Write));
            Write("RIFF"); w.Write(0); Write("AVI ");
            Write("LIST"); w.Write(4 + 8 + 56 + 8 + 4 + 8 + 56 + 8 + 40); Write("hdrl");
            Write("avih"); w.Write(56);
            w.Write(1000000 / fps); w.Write(0); w.Write(0); w.Write(0x10); w.Write(0); w.Write(0); w.Write(1); w.Write(0);
            w.Write(width); w.Write(height); w.Write(0); w.Write(0); w.Write(0); w.Write(0);
            Write("LIST"); w.Write(4 + 8 + 56 + 8 + 40); Write("strl");
            Write("strh"); w.Write(56); Write("vids"); Write("MJPG");
            w.Write(0); w.Write((short)0); w.Write((short)0); w.Write(0); w.Write(1); w.Write(fps); w.Write(0); w.Write(0); w.Write(0); w.Write(-1); w.Write(0);
            w.Write((short)0); w.Write((short)0); w.Write((short)width); w.Write((short)height);
            Write("strf"); w.Write(40);
            w.Write(40); w.Write(width); w.Write(height); w.Write((short)1); w.Write((short)24); Write("MJPG"); w.Write(width * height * 3); w.Write(0); w.Write(0); w.Write(0); w.Write(0);
            Write("LIST"); w.Write(0); moviStart = w.BaseStream.Position; Write("movi");
        }

        void Write(string fourcc) => w.Write(Encoding.ASCII.GetBytes(fourcc));

        public void AddFrame(Bitmap frame)
        {
            byte[] jpeg;
            using (var ms = new MemoryStream()) { frame.Save(ms, ImageFormat.Jpeg); jpeg = ms.ToArray(); }
            index.Add(((int)(w.BaseStream.Position - moviStart), jpeg.Length));
            Write("00dc"); w.Write(jpeg.Length); w.Write(jpeg);
            if (jpeg.Length % 2 == 1) w.Write((byte)0);
        }

        public void Close()
        {
            long moviEnd = w.BaseStream.Position;
            Write("idx1"); w.Write(index.Count * 16);
            foreach (var (offset, size) in index) { Write("00dc"); w.Write(0x10); w.Write(offset); w.Write(size); }
            long end = w.BaseStream.Position;
            w.Seek(4, SeekOrigin.Begin); w.Write((int)(end - 8));
            w.Seek(48, SeekOrigin.Begin); w.Write(index.Count);
            w.Seek(140, SeekOrigin.Begin); w.Write(index.Count);
            w.Seek((int)moviStart - 4, SeekOrigin.Begin); w.Write((int)(moviEnd - moviStart));
            w.Close();
        }
    }
}
