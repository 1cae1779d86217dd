/*
 * Converts between GDI+ bitmaps and packed byte buffers, and between 24-bit RGB and 4:2:2 YUV byte
 * layouts. GetColorData and GetBmp move pixels between a Bitmap and a tightly packed buffer of 3
 * bytes per pixel, dropping or restoring the padding at the end of each row. The RGB-to-YUV
 * methods read that buffer as B, G, R bytes and emit Y, U, Y, V groups that cover two pixels.
 * YUV2RGB422 expands such groups back to two 3-byte pixels. Every channel value is clamped to
 * 0..255.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace 格式转换
{
    class ImageProcessor
    {
        /// <summary>
        /// Returns null for a null bitmap. Otherwise it locks the bitmap as 24bpp and copies only
        /// 3*w bytes per row, so the result has no padding: a 5-pixel row is 15 bytes, while its
        /// Stride is 16.
        /// </summary>
        public byte[] GetColorData(Bitmap bmp)
        {
            if( bmp == null ) return null;
            int w = bmp.Width;
            int h = bmp.Height;
            Rectangle rc24 = new Rectangle(0, 0, w, h);
            BitmapData bmpData = bmp.LockBits(rc24, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            byte[] data = new byte[3 * w * h];
            for (int row = 0; row < h; row++)
                Marshal.Copy(IntPtr.Add(bmpData.Scan0, row * bmpData.Stride), data, row * 3 * w, 3 * w);
            bmp.UnlockBits(bmpData);
            return data;
        }
        /// <summary>
        /// Returns null unless data holds exactly 3*w*h bytes. Each row is copied to its Stride
        /// offset, so the buffer must be laid out the way GetColorData produces it.
        /// </summary>
        public Bitmap GetBmp(byte[] data, int w, int h)
        {
            if (data == null || !(data.Length==(3 * w * h))) return null;
            Bitmap bmp = new Bitmap(w, h);
            BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            for (int row = 0; row < h; row++)
                Marshal.Copy(data, row * 3 * w, IntPtr.Add(bmpData.Scan0, row * bmpData.Stride), 3 * w);
            bmp.UnlockBits(bmpData);
            return bmp;
        }
        /// <summary>
        /// Bytes are read in B, G, R order, which matches what GetColorData returns, and
        /// rgbData.Length must be a multiple of 3. Each pixel writes two bytes: its Y, then U for
        /// even-numbered pixels or V for odd ones, giving Y0 U0 Y1 V1. yuvData is sized like
        /// rgbData, so the pixels fill its first two thirds. Example: pure blue (0,0,255) gives Y
        /// 40 and U 239.
        /// </summary>
        public void rgb2yuv422Packed(byte[] rgbData, out byte[] yuvData)
        {
            int i, j;
            int bw = 0;
            yuvData = new byte[rgbData.Length];
            bool bFlag = true;
            for (i = 0; i < rgbData.Length; i += 3)
            {
                int r = rgbData[i + 2];
                int g = rgbData[i + 1];
                int b = rgbData[i + 0];
                //Y
                j = (int)((0.257 * r) + (0.504 * g) + (0.098 * b) + 16); if (j > 255) j = 255; else if (j < 0) j = 0;
                yuvData[bw++] = (byte)j;
                if (bFlag)
                {//U
                    j = (int)(-(0.148 * r) - (0.291 * g) + (0.439 * b) + 128); if (j > 255) j = 255; else if (j < 0) j = 0;
                    yuvData[bw++] = (byte)j;
                    bFlag = false;
                }
                else
                {//V
                    j = (int)((0.439 * r) - (0.368 * g) - (0.071 * b) + 128); if (j > 255) j = 255; else if (j < 0) j = 0;
                    yuvData[bw++] = (byte)j;
                    bFlag = true;
                }
            }
        }
        //U = -0.1687 * r - 0.3313 * g + 0.5 * b + 128
        //Y = 0.257 * r + 0.504 * g + 0.098 * b + 16
        //U = -0.148 * r - 0.291 * g + 0.439 * b + 128
        //V = 0.439 * r - 0.368 * g - 0.071 * b + 128
        //U = -0.148 * r - 0.291 * g + 0.439 * b + 128             -----0.146
        //V = 0.439 * r - 0.368 * g - 0.071 * b + 128                   -----0.439
        //Cb = -0.1687 * R - 0.3313 * G + 0.5 * B + 128
        //Cr = 0.5 * R - 0.418 * G - 0.0813 * B + 128
        //U = Cb - 128 = -0.1687 * R - 0.3313 * G + 0.5 * B
        //V = Cr - 128 = 0.5 * R - 0.418 * G - 0.0813 * B

        //        在采集和采样过程中，我们脑中是有颜色概念的，比如我们可以认为蓝色为（0, 0, B）；其中，0 表示不含红色，0 表示不含绿色，B 表示蓝色的亮度。
        //        YUV，是另外一种颜色编码方法，常用于各种影像处理组件中。YUV 在对照片或视频编码时，主要的作用是将亮度和色彩分开，这样就可以做到彩色电视机和黑白电视机的兼容。
        //        YCrCb 是YUV 压缩版，不同之处在于 YCrCb 在计算机系统中应用比较多，JPEG、MPEG 均采用此格式.
        //        一般人们所讲的 YUV 大部分是指 YCrCb。

        //        我 们常见的捕获到的视频画面是由 RGB 组成的，RGB 格式颜色总共占用 (2^8)^3=2^24 次方，约 1600 万种颜色，而处理这些颜色的数据量是很大的，而且和人眼的感知能力不太匹配，于是 YUV 颜色模式就派上了用场，它是被"研究"过的。
//RGB 转 YUV（浮点算法）：
        //Y =      0.299 * R + 0.587 * G + 0.114 * B
        //U = - 0.1687 * R - 0.3313 * G + 0.5 * B + 128
        //V =      0.5 * R - 0.4187 * G - 0.0813 * B + 128

        //比如说上面的 RGB（0,0,255）转换为 YUX 的计算方法如下：
        //Y = 0.299 * 0 + 0.587 * 0 + 0.114 * 255 = 29.07
        //U = -0.1687 * 0 - 0.3313 * 0 + 0.5 * 255 + 128= 255.5
        //V =  0.5 * 0 - 0.4187 * 0 - 0.0813 * 255 + 128 = 107.37

        //YUV 转 RGB（浮点算法）：
        //R = Y + 1.402 (V-128)
        //G = Y - 0.34414 (B-128) - 0.71414 (V-128)
        //B = Y + 1.772 (U-128)
        private void InitTable()
        {
            // Fills the static tables with coefficients scaled by 256 for integer math; for
            // example, 298 ≈ 1.164 × 256 and 408 ≈ 1.596 × 256. The arrays are static, so every
            // call rewrites the same values for all instances.
            for (int i = 0; i < 256; i++)
            {
                RGB_Y[i] = 298 * (i - 16);
                RGBR_V[i] = 408 * (i - 128);
                RGBG_U[i] = 100 * (128 - i);
                RGBG_V[i] = 208 * (128 - i);
                RGBB_U[i] = 517 * (i - 128);
                YUVY_R[i] = 66 * i;
                YUVY_G[i] = 129 * i;
                YUVY_B[i] = 25 * i;
                YUVU_R[i] = -38 * i;
                YUVU_G[i] = -74 * i;
                YUVU_B[i] = 112 * i;
                YUVV_R[i] = 112 * i;
                YUVV_G[i] = -94 * i;
                YUVV_B[i] = -18 * i;
                coff_rv[i]=(8.0d+1.402*(i-128))*256.0f;
                coff_gu[i] = (-0.34413d *(i-128))* 256.0f;
                coff_gv[i] = (-0.71414d *(i - 128))*256.0f;
                coff_bu[i] = (1.772d *(i - 128)) * 256.0f;
            }
        }

        /// <summary>
        /// Clamps to 0..255 and truncates toward zero: 254.9 becomes 254 and -3.2 becomes 0. x is
        /// passed by ref but is not changed.
        /// </summary>
        private int Comp(ref double x)
        {
            if(x>255)return 255;
            else if(x<0)return 0;
            else return (int)x;
        }

        private static int[] RGB_Y = new int[256];
        private static int[] RGBR_V = new int[256];
        private static int[] RGBG_U = new int[256];
        private static int[] RGBG_V = new int[256];
        private static int[] RGBB_U = new int[256];
        private static int[] YUVY_R = new int[256];
        private static int[] YUVY_G = new int[256];
        private static int[] YUVY_B = new int[256];
        private static int[] YUVU_R = new int[256];
        private static int[] YUVU_G = new int[256];
        private static int[] YUVU_B = new int[256];
        private static int[] YUVV_R = new int[256];
        private static int[] YUVV_G = new int[256];
        private static int[] YUVV_B = new int[256];
        private static double[] coff_rv = new double[256];
        private static double[] coff_gu = new double[256];
        private static double[] coff_gv = new double[256];
        private static double[] coff_bu = new double[256];
        /// <summary>
        /// size is the pixel count, and the output gets 2*size bytes. Each loop pass reads two
        /// 3-byte B, G, R pixels and writes one Y0 U Y1 V group. rgbp is tested only at the top of
        /// the loop, so pRGB must hold 6 bytes for every pass that starts. An odd size leaves the
        /// last two output bytes at zero.
        /// </summary>
        public void RGB2YUV422(byte[] pRGB, out byte[] pYUV, int size)
        {
            InitTable();
            pYUV = new byte[size * 2];
            int yuvsize = size / 2;
            int i;
            int rgbp = 0;
            int yuvp =0; ;
            for (i = 0; i < yuvsize&&rgbp < pRGB.Length; i++)
            {
                int r0, g0, b0, r1, g1, b1;
                b0 = pRGB[rgbp++];
                g0 = pRGB[rgbp++];
                r0 = pRGB[rgbp++];
                b1 =pRGB[rgbp++];
                g1 = pRGB[rgbp++];
                r1 = pRGB[rgbp++];

                double y0, u0, v0, y1, u1, v1;
                // Studio-range coefficients, as in rgb2yuv422Packed and the inverse YUV2RGB422,
                // so black maps to Y=16.
                y0 = (0.257 * r0 + 0.504 * g0 + 0.098 * b0 + 16);
                u0 = (-0.148 * r0 - 0.291 * g0 + 0.439 * b0 + 128);
                v0 = (0.439 * r0 - 0.368 * g0 - 0.071 * b0 + 128);
                y1 = (0.257 * r1 + 0.504 * g1 + 0.098 * b1 + 16);
                u1 = (-0.148 * r1 - 0.291 * g1 + 0.439 * b1 + 128);
                v1 = (0.439 * r1 - 0.368 * g1 - 0.071 * b1 + 128);
                pYUV[yuvp++] = (byte)Comp(ref y0);
                // The stored U is the mean of both pixels' U values; for example, 240 and 128 give
                // 184.
                pYUV[yuvp++] = (byte)((Comp(ref u0) + Comp(ref u1))>>1);
                pYUV[yuvp++] = (byte)Comp(ref y1);
                // V comes from the first pixel only.
                pYUV[yuvp++] = (byte)Comp(ref v0);
            }

        }

        /// <summary>
        /// size is the pixel count, and pYUV must hold 2*size bytes in Y0 U Y1 V groups. Each group
        /// becomes two pixels that share U and V, written as R, G, B. An odd size leaves the last
        /// pixel at zero.
        /// </summary>
        public void YUV2RGB422(byte[] pYUV, out byte[] pRGB, int size)
        {
            pRGB = new byte[size * 3];
            int yuvsize = size >> 1;
            int y, u, v, y1;
            int yuvp = 0;
            int rgbp = 0;
            while (yuvsize-->0)
            {
                y = pYUV[yuvp++];
                u = pYUV[yuvp++];
                y1 = pYUV[yuvp++];
                v = pYUV[yuvp++];
                
                // Example: Y 235 with U and V at 128 gives 1.164 × 219 ≈ 254.9 on every channel,
                // stored as 254, while Y 16 gives 0.
                double r = (1.164* (y - 16) + 1.596 * (v - 128));
                double g = (1.164*(y - 16) - 0.813 * (v-128) - 0.392 * (u-128));
                double b = (1.164 * (y - 16) + 2.017 * (u-128));

                pRGB[rgbp++] = (byte)Comp(ref r);
                pRGB[rgbp++] = (byte)Comp(ref g);
                pRGB[rgbp++] = (byte)Comp(ref b);

                r = (1.164 * (y1 - 16) + 1.596 * (v - 128));
                g = (1.164 * (y1 - 16) - 0.813 * (v - 128) - 0.392 * (u - 128));
                b = (1.164 * (y1 - 16) + 2.017 * (u - 128));

                pRGB[rgbp++] = (byte)Comp(ref r);
                pRGB[rgbp++] = (byte)Comp(ref g);
                pRGB[rgbp++] = (byte)Comp(ref b);
            }
        }
    }
}
