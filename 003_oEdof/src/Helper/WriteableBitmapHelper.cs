using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Media.Imaging;

namespace oEdof.Helper
{
    public static class WriteableBitmapHelper
    {
        /// <summary>
        /// Copies the area srcRect of the bitmap, read in the given format, into the writeable
        /// bitmap at (destX, destY). Runs on the writeable bitmap's own (UI) thread.
        /// </summary>
        public static void BitmapCopyToWriteableBitmap(Bitmap src, WriteableBitmap dst, Rectangle srcRect, int destX, int destY, PixelFormat srcPixelFormat)
        {
            BitmapData data = src.LockBits(srcRect, ImageLockMode.ReadOnly, srcPixelFormat);
            try
            {
                dst.WritePixels(new Int32Rect(destX, destY, srcRect.Width, srcRect.Height), data.Scan0, data.Stride * srcRect.Height, data.Stride);
            }
            finally
            {
                src.UnlockBits(data);
            }
        }
    }
}
