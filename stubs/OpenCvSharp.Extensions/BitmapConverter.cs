// Stand-in for OpenCvSharp.Extensions (not served): copies the pixels between System.Drawing bitmaps and OpenCvSharp Mats.
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace OpenCvSharp.Extensions
{
    public static class BitmapConverter
    {
        // 24-bit bitmaps become BGR Mats, 32-bit ones BGRA, 8-bit grey; any other format is drawn into 32-bit first.
        public static Mat ToMat(this Bitmap src)
        {
            if (src == null) throw new ArgumentNullException(nameof(src));
            switch (src.PixelFormat)
            {
                case PixelFormat.Format24bppRgb: return Copy(src, MatType.CV_8UC3, 3);
                // Format32bppRgb gives a four-channel Mat here, with its unused fourth byte copied
                // in; OpenCvSharp's own ToMat gives that format three channels (BGR).
                case PixelFormat.Format32bppArgb: case PixelFormat.Format32bppRgb: case PixelFormat.Format32bppPArgb: return Copy(src, MatType.CV_8UC4, 4);
                case PixelFormat.Format8bppIndexed when IsGrey(src.Palette): return Copy(src, MatType.CV_8UC1, 1);
            }
            // Other formats, including 1-bit and non-grey 8-bit indexed, are redrawn as
            // four-channel here; OpenCvSharp gives indexed bitmaps one channel and throws
            // NotImplementedException for formats it lacks.
            using (var argb = new Bitmap(src.Width, src.Height, PixelFormat.Format32bppArgb))
            {
                using (var g = Graphics.FromImage(argb)) g.DrawImage(src, 0, 0, src.Width, src.Height);
                return Copy(argb, MatType.CV_8UC4, 4);
            }
        }

        static bool IsGrey(ColorPalette p)
        {
            for (int i = 0; i < p.Entries.Length; i++)
                if (p.Entries[i].R != i || p.Entries[i].G != i || p.Entries[i].B != i) return false;
            return p.Entries.Length == 256;
        }

        static unsafe Mat Copy(Bitmap src, MatType type, int channels)
        {
            var mat = new Mat(src.Height, src.Width, type);
            var data = src.LockBits(new Rectangle(0, 0, src.Width, src.Height), ImageLockMode.ReadOnly, src.PixelFormat);
            try
            {
                long row = (long)src.Width * channels;
                for (int y = 0; y < src.Height; y++)
                    Buffer.MemoryCopy((byte*)data.Scan0 + (long)y * data.Stride, (byte*)mat.Ptr(y), row, row);
            }
            finally { src.UnlockBits(data); }
            return mat;
        }

        // 1 channel gives an 8-bit grey bitmap, 3 a 24-bit one, 4 a 32-bit ARGB one; the Mat may be a region of a larger one.
        public static unsafe Bitmap ToBitmap(this Mat src)
        {
            if (src == null) throw new ArgumentNullException(nameof(src));
            if (src.Depth() != MatType.CV_8U) throw new ArgumentException("Only 8-bit Mats can be converted", nameof(src));
            int channels = src.Channels();
            var format = channels == 1 ? PixelFormat.Format8bppIndexed : channels == 3 ? PixelFormat.Format24bppRgb
                : channels == 4 ? PixelFormat.Format32bppArgb : throw new ArgumentException("Unsupported number of channels: " + channels, nameof(src));
            var bmp = new Bitmap(src.Cols, src.Rows, format);
            if (channels == 1)
            {
                var palette = bmp.Palette;
                for (int i = 0; i < 256; i++) palette.Entries[i] = Color.FromArgb(i, i, i);
                bmp.Palette = palette;
            }
            var data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.WriteOnly, format);
            try
            {
                long row = (long)src.Cols * channels;
                for (int y = 0; y < src.Rows; y++)
                    Buffer.MemoryCopy((byte*)src.Ptr(y), (byte*)data.Scan0 + (long)y * data.Stride, data.Stride, row);
            }
            finally { bmp.UnlockBits(data); }
            return bmp;
        }
    }
}
