// Stand-in for the M8 camera's SDK (Uvc8M.M8): the device opened by vendor and product id is a stand-in camera of
// oDshowEx, whose test picture the preview paints, fitted to the given area, into the given window until it is stopped.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Threading;

namespace Uvc8M
{
    public static class M8
    {
        public enum VIEW_MODE { ViewImageMode_Adapt }

        static IntPtr device = IntPtr.Zero;
        static Size previewSize = new Size(640, 480), snapSize = new Size(640, 480);
        static IntPtr window;
        static Rectangle area;
        static Thread previewThread;
        static volatile bool previewing;

        static int snapFormat, snapQuality;
        static string snapDirectory = "", snapFileName = "";
        static IntPtr snapNotifyWindow;

        public static int OpenDeviceByID(int vendorId, int productId, int index)
        {
            device = new IntPtr(((long)vendorId << 24) | ((long)productId << 8) | (uint)index);
            return oDshowEx.OpenVideoDevice(device, "M8");
        }

        public static int CloseDevice() { StopPrevew(); device = IntPtr.Zero; return 1; }

        public static int InitPreviewMediaType(int format, int width, int height) { previewSize = new Size(width, height); return 1; }
        public static int InitSnapMediaType(int format, int width, int height) { snapSize = new Size(width, height); return 1; }

        public static int InitVideoWindow(IntPtr hwnd, VIEW_MODE mode, Rectangle rect) { window = hwnd; area = rect; return 1; }

        public static int InitSnapFileParams(int format, int quality, string directory, string fileName, IntPtr notifyWindow)
        {
            snapFormat = format; snapQuality = quality; snapDirectory = directory ?? ""; snapFileName = fileName ?? ""; snapNotifyWindow = notifyWindow;
            return 1;
        }

        public static int InitRecordParam() => 1;
        public static int InitFrameParam(bool enable, int frames) => 1;

        public static int StartPreview()
        {
            if (device == IntPtr.Zero || window == IntPtr.Zero || previewing) return 0;
            previewing = true;
            previewThread = new Thread(Preview) { IsBackground = true };
            previewThread.Start();
            return 1;
        }

        public static int StopPrevew()
        {
            if (!previewing) return 0;
            previewing = false;
            previewThread.Join();
            return 1;
        }

        // Paints about 15 frames a second, scaled to fit the area with the picture's aspect ratio kept.
        static void Preview()
        {
            byte[] buffer = new byte[previewSize.Width * previewSize.Height * 4];
            while (previewing)
            {
                oDshowEx.GrabberBGR32ImageData(device, buffer, previewSize.Width, previewSize.Height);
                using (var bmp = new Bitmap(previewSize.Width, previewSize.Height, PixelFormat.Format32bppArgb))
                {
                    var data = bmp.LockBits(new Rectangle(Point.Empty, bmp.Size), ImageLockMode.WriteOnly, bmp.PixelFormat);
                    Marshal.Copy(buffer, 0, data.Scan0, buffer.Length);
                    bmp.UnlockBits(data);
                    float scale = Math.Min((float)area.Width / bmp.Width, (float)area.Height / bmp.Height);
                    int w = (int)(bmp.Width * scale), h = (int)(bmp.Height * scale);
                    try
                    {
                        using (var g = Graphics.FromHwnd(window))
                            g.DrawImage(bmp, area.X + (area.Width - w) / 2, area.Y + (area.Height - h) / 2, w, h);
                    }
                    catch (Exception) { previewing = false; }
                }
                Thread.Sleep(66);
            }
        }
    }
}
