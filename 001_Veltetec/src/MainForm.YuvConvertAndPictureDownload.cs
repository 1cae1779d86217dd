/*
 * Fetches still frames from network cameras and turns them into image files for MainForm. Two
 * camera types return a raw NV12 frame. A background worker saves it to a temp file while
 * DownloadffmpegToBMPPicture polls the shared thread field. The frame size is then inferred from
 * the file length against ResolutionList, and ffmpeg.exe converts the raw frame to the output
 * image. Other devices return an image that is saved and re-encoded through GDI+. Several
 * in-memory YUV-to-RGB converters, BMP and raw writers, a snapshot-plus-overlay compositor and a
 * nearest-neighbour magnifier work on byte arrays and Bitmaps without that shared download state.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Windows.Forms.Design;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing.Text;
using System.Drawing.Design;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Net;
using System.Net.Sockets;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using Veltetec.tools;
using System.Diagnostics;
using Microsoft.Win32;
using KoPAKoDrawEvents_KoPaATGSCOMTypeEventHandler = AxKoDrawLib._DKoPAKoDrawEvents_KoPaATGSCOMTypeEventHandler;
using KoPAKoDrawEvents_KoPaRClickCOMTypeEventHandler = AxKoDrawLib._DKoPAKoDrawEvents_KoPaRClickCOMTypeEventHandler;
using KoPAKoDrawEvents_KoPaSelectChangeCOMTypeEventHandler = AxKoDrawLib._DKoPAKoDrawEvents_KoPaSelectChangeCOMTypeEventHandler;
using KoPAKoDrawEvents_KoPaToolChangeCOMTypeEventHandler = AxKoDrawLib._DKoPAKoDrawEvents_KoPaToolChangeCOMTypeEventHandler;
using KoPAKoDrawEvents_KoPaDrawingSelectChangeCOMTypeEventHandler = AxKoDrawLib._DKoPAKoDrawEvents_KoPaDrawingSelectChangeCOMTypeEventHandler;
using KoPAKoDrawEvents_KoPaDblClickCOMTypeEventHandler = AxKoDrawLib._DKoPAKoDrawEvents_KoPaDblClickCOMTypeEventHandler;
using KoPAKoDrawEvents_KoPaScreenSelectCOMTypeEventHandler = AxKoDrawLib._DKoPAKoDrawEvents_KoPaScreenSelectCOMTypeEventHandler;
using KoPAKoDrawEvents_KoPaMouseMoveCOMTypeEventHandler = AxKoDrawLib._DKoPAKoDrawEvents_KoPaMouseMoveCOMTypeEventHandler;
using KoPAKoDrawEvents_KoPasetCursorCOMTypeEventHandler = AxKoDrawLib._DKoPAKoDrawEvents_KoPasetCursorCOMTypeEventHandler;
using System.Data.SqlClient;
using System.Web.UI;
using System.Security.Cryptography;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Data.OleDb;
using System.Reflection.Emit;
using System.Runtime.Serialization.Formatters.Binary;

using AxKoDrawLib;
using KoDrawLib;
using System.Security.AccessControl;
using ThoughtWorks.QRCode.Codec;
using System.IO.Ports;
using System.Security.Principal;
using System.Management;
using System.Runtime.Remoting.Channels;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using AForge.Video;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Veltetec
{
    #region MainForm
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {

        /// <summary>
        /// Opens a document through DocOpen and switches to the drag tool by calling the btDrag
        /// click handler. Then, when the selected window's video player is hidden and there is one
        /// screen, it replaces the full tool form: any existing undisposed instance is closed
        /// before a new one is created, initialised and shown. Any exception is caught and nothing
        /// further runs.
        /// </summary>
        private void DoctheLowerToolbarbtOpenFile_Click(object sender, EventArgs e)
        {
            try
            {
                DocOpen();
                DocfulldrawTool2BtDrag_Click(btDrag, null);
                if (!wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible)
                {
                    if (wnds.ScreenNumber == 1)
                    {
                        if (fulltoolform != null)
                            if (!fulltoolform.IsDisposed)
                                fulltoolform.Close();
                        fulltoolform = new FullToolForm();
                        FullToolFormInit();
                        fulltoolform.Show();
                    }
                }
            }

            catch (Exception ex)
            {

            }
        }

        #region 记录视频尺寸

        /// <summary>
        /// An NV12 frame has a full Y plane plus one interleaved chroma plane of half that size, so
        /// bytes = w*h*1.5, rounded up to whole KB. Example: 1920×1080 gives 3,110,400 bytes, and
        /// /1024 = 3037.5, which rounds to 3038.
        /// </summary>
        private static int CalculateSize(int width, int height)
        {
            return (int)Math.Ceiling(width * height * 1.5 / 1024);
        }

        /// <summary>
        /// 根据文件大小匹配预设分辨率
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <param name="width">输出宽度（输入可任意值）</param>
        /// <param name="height">输出高度（输入可任意值）</param>
        /// <returns>文件大小（KB），异常返回0</returns>
        public static int MatchFileSizeToPresetResolutions(string path, ref int width, ref int height)
        {
            // The file length is rounded up to KB exactly as CalculateSize rounds, so the two
            // integers can be compared with ==. The first entry in ResolutionList whose estimate
            // matches wins, so list order decides between presets of equal size.
            try
            {
                var file = new FileInfo(path);
                // A missing file returns 0 and leaves width and height as the caller passed them;
                // the other exit paths set them to -1.
                if (!file.Exists)
                {
                    return 0;
                }

                // Example: a 3,110,400-byte file is 3037.5 KB, rounded to 3038, which matches the
                // 1920×1080 estimate.
                int fileSizeKB = (int)Math.Ceiling(file.Length / 1024.0);

                // 遍历预设分辨率列表
                foreach (var (w, h) in ResolutionList)
                {
                    int estimatedSize = CalculateSize(w, h);
                    if (fileSizeKB == estimatedSize)
                    {
                        width = w;
                        height = h;
                        return fileSizeKB;
                    }
                }

                // 无匹配时重置输出参数
                width = -1;
                height = -1;
                // With no match the size is still returned; the -1 dimensions tell the caller that
                // no preset fitted.
                return fileSizeKB;
            }
            catch
            {
                // Any exception, for example from reading file information, yields 0 KB and -1
                // dimensions.
                width = -1;
                height = -1;
                return 0;
            }
        }


        #endregion


        #region 打开网页一张图片下载ffmpeg
        /// <summary>
        /// Downloads Temp_picUrl with a 15 s timeout and writes any non-text body to Sanp_tmep.
        /// There is no catch, so a network or file error propagates after both streams are closed,
        /// and the thread field is then left unchanged.
        /// </summary>
        private void sss_DownloadfYuv()
        {
            bool bo = false;
            WebResponse response = null;
            Stream stream = null;
            try
            {
                bool result11 = Glabal.SetAllowUnsafeHeaderParsing(true);
                int timeOut = 15000;
                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(Temp_picUrl);
                if (timeOut != -1)
                    httpRequest.Timeout = 15000;
                response = httpRequest.GetResponse();
                stream = response.GetResponseStream();
                if (!response.ContentType.ToLower().StartsWith("text/"))
                {
                    bo = SaveBMPBinaryFile(response, Sanp_tmep);
                }
            }
            finally
            {
                if (stream != null) stream.Close();
                if (response != null) response.Close();
            }
            // Clearing this field is what the polling loop in DownloadffmpegToBMPPicture waits
            // for.
            sss_DownloadfYuv_oThread = null;
        }

        /// <summary>
        /// Thread body started by DownloadffmpegToBMPPicture; it reads the URL from
        /// DownloadfYuv_picUrl and saves the body to Sanp_tmep. Errors are logged, not rethrown: an
        /// unhandled exception on this thread would end the process.
        /// </summary>
        private void DownloadfYuv_void()
        {
            WebResponse response = null;
            Stream stream = null;
            bool bo = false;
            try
            {
                bool result11 = Glabal.SetAllowUnsafeHeaderParsing(true);

                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(DownloadfYuv_picUrl);
                httpRequest.Timeout = 20000;

                response = httpRequest.GetResponse();

                stream = response.GetResponseStream();
                if (!response.ContentType.ToLower().StartsWith("text/"))
                {
                    bo = SaveBMPBinaryFile(response, Sanp_tmep);
                }

            }
            catch (Exception err)
            {
                LogHelper.logError.Info("fail to download yuv:" + err.Message + "\n" + err.StackTrace);
            }
            finally
            {
                // Nulling the field in finally signals completion to the waiting loop after
                // success or failure alike.
                sss_DownloadfYuv_oThread = null;
                if (response != null)
                {
                    response.Close();
                    stream.Close();
                }

            }
        }

        /// <summary>
        /// The width and height arguments are fallbacks; a file size that matches a preset
        /// overrides them. Returns true once ffmpeg has been run on an existing temp file, which
        /// does not by itself confirm the output image exists.
        /// </summary>
        public bool DownloadffmpegToBMPPicture(string picUrl, string savePath, int timeOut, int width, int height)
        {
            int sum = -1;
            if (width == 3840 && height == 2160)
            {
                if (sum >= 1)
                    Delay(500);
            }

            bool ret = false;
            WebResponse response = null;
            Stream stream = null;
            try
            {
                // Same temp path that the worker writes through the Sanp_tmep field.
                Sanp_tmep = AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\temp_01.yuv";
                // Removing the previous temp file means that the existence check after the wait
                // sees only data written by this call's worker.
                if (File.Exists(Sanp_tmep)) File.Delete(Sanp_tmep);

                Console.WriteLine("test111-1");


                // A worker still running from an earlier call is aborted before the shared URL and
                // thread fields are replaced.
                if (sss_DownloadfYuv_oThread != null)
                    sss_DownloadfYuv_oThread.Abort();
                DownloadfYuv_picUrl = picUrl;
                DownloadfYuv_picUrl = picUrl;

                // Marked background so it does not keep the process alive at exit.
                sss_DownloadfYuv_oThread = new Thread(new ThreadStart(DownloadfYuv_void));
                sss_DownloadfYuv_oThread.IsBackground = true;
                sss_DownloadfYuv_oThread.Start();
                // Checks every 100 ms for up to 300 rounds (about 30 s) until the worker nulls the
                // field; after that the code continues whether or not the worker has finished.
                for (int i = 0; i < 300; i++)
                {
                    if (sss_DownloadfYuv_oThread == null)
                    {
                        break;
                    }
                    this.Delay(100);
                }
                #region 读取分辨率
                Console.WriteLine("test111-2=" + AppSetZentatoId.Variables.UsbMax_PreviewRes_Width.ToString());
                if (File.Exists(Sanp_tmep))
                {

                    // Example: a temp file of 3038 KB resolves to 1920×1080, replacing whatever
                    // size the caller passed.
                    int width_nv12 = -1; int height_nv12 = -1; int picnv12size = MatchFileSizeToPresetResolutions(Sanp_tmep, ref width_nv12, ref height_nv12);
                    if (width_nv12 != -1 && height_nv12 != -1)
                    {
                        width = width_nv12;
                        height = height_nv12;
                    }
                    #endregion
                    // Raw NV12 has no header, so ffmpeg needs the size given explicitly; a wrong
                    // size produces a skewed or garbled image rather than an error here.
                    ffmpeg_NV12ToBmp(Sanp_tmep, savePath, width.ToString(), height.ToString());
                    ret = true;
                }
                else
                {
                    Console.WriteLine("test111111111=没有生成文件" + Sanp_tmep.ToString());
                }

            }
            finally
            {
                if (stream != null) stream.Close();
                if (response != null) response.Close();
            }

            return ret;
        }
        #endregion

        #region 回式巡航随机数截图





        #region NV12转BMP 随机数
        /// <summary>
        /// Writes a 24-bit BMP from a frame held as three planes (R, G, B), each width*height
        /// bytes. Each row is padded to a multiple of 4 bytes. Example: width 1001 gives 3003
        /// bytes, 3003 % 4 = 3, so 1 pad byte and a stride of 3004; width 640 gives 1920 bytes and
        /// no padding.
        /// </summary>
        private static void WriteBMP(byte[] rgbFrame, int width, int height, string bmpFile)
        {
            int k1 = (width * 3 % 4);
            int k2 = 0;
            k1 = k1 == 0 ? 0 : 4 - k1;
            k2 = width * 3 + k1;
            using (FileStream fs = File.Open(bmpFile, FileMode.Create))
            {
                using (BinaryWriter bw = new BinaryWriter(fs))
                {
                    // BinaryWriter's default UTF-8 encoding writes each of these ASCII chars as a
                    // single byte, forming the two-byte signature.
                    bw.Write('B');
                    bw.Write('M');
                    // File size = pixel bytes + 54 header bytes (14 file header + 40 info header),
                    // followed by a zero reserved field and the pixel-data offset 54.
                    bw.Write(k2 * height + 54);
                    bw.Write(0);
                    bw.Write(54);
                    // Info header: size 40, width, a positive height (bottom-up rows), 1 plane, 24
                    // bits per pixel, no compression, image byte count, then four zero fields for
                    // resolution and palette.
                    bw.Write((int)40);
                    bw.Write(width);
                    bw.Write(height);
                    bw.Write((ushort)(1));
                    bw.Write((ushort)24);
                    bw.Write((int)0);
                    bw.Write(k2 * height);
                    bw.Write((int)0);
                    bw.Write((int)0);
                    bw.Write((int)0);
                    bw.Write((int)0);
                    byte[] data = new byte[k2 * height];
                    int frameSize = width * height;
                    int offset = frameSize * 2;
                    // Source row j goes to output row height-1-j because BMP rows are stored
                    // bottom-up. Bytes are written B, G, R: blue from the third plane (offset
                    // 2*frameSize), green from the second and red from the first, which is the
                    // layout ConvertYUV2RGB produces.
                    for (int i = height - 1, j = 0; i >= 0; i--, j++)
                        for (int ii = 0, k = 0; ii < width; ii++)
                        {
                            data[i * k2 + k++] = rgbFrame[offset + j * width + ii];

                            data[i * k2 + k++] = rgbFrame[frameSize + j * width + ii];
                            data[i * k2 + k++] = rgbFrame[j * width + ii];
                        }
                    bw.Write(data, 0, data.Length);
                    bw.Flush();
                }
            }
        }

        /// <summary>
        /// Converts planar 4:2:0 input to three output planes (R, G, B) of width*height each,
        /// clamped to 0..255. The coefficients come from YUV2RGB_CONVERT_MATRIX. One chroma sample
        /// serves each 2×2 block: for width 4, pixel (row 3, col 3) reads chroma index
        /// (3/2)*(4/2)+(3/2) = 3.
        /// </summary>
        private static void ConvertYUV2RGB(byte[] yuvFrame, byte[] rgbFrame, int width, int height)
        {
            int planeSize = width * height;
            // Offset of the plane that follows the first chroma plane. It feeds red and green,
            // while the plane at planeSize feeds green and blue. Example 640×480: 307200 + 76800 =
            // 384000.
            int uPlaneSize = planeSize + (width * height >> 2);
            int colorSize = width * height;
            int planeSize2 = colorSize * 2;
            int colorYUV = 0;
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    colorYUV = (int)(yuvFrame[i * width + j] + (yuvFrame[uPlaneSize + (i / 2) * (width / 2) + (j / 2)] - 128) * YUV2RGB_CONVERT_MATRIX[0, 2]);
                    rgbFrame[i * width + j] = (byte)((colorYUV < 0) ? 0 : ((colorYUV > 255) ? 255 : colorYUV));
                    colorYUV = (int)(yuvFrame[i * width + j] + (yuvFrame[planeSize + (i / 2) * (width / 2) + (j / 2)] - 128) * YUV2RGB_CONVERT_MATRIX[1, 1] + (yuvFrame[uPlaneSize + (i / 2) * (width / 2) + (j / 2)] - 128) * YUV2RGB_CONVERT_MATRIX[1, 2]);
                    rgbFrame[colorSize + i * width + j] = (byte)((colorYUV < 0) ? 0 : ((colorYUV > 255) ? 255 : colorYUV));
                    colorYUV = (int)(yuvFrame[i * width + j] + (yuvFrame[planeSize + (i / 2) * (width / 2) + (j / 2)] - 128) * YUV2RGB_CONVERT_MATRIX[2, 1]);
                    rgbFrame[planeSize2 + i * width + j] = (byte)((colorYUV < 0) ? 0 : ((colorYUV > 255) ? 255 : colorYUV));
                }
            }
        }









        #endregion
        #region NV21转BMP
        /// <summary>
        /// Reads a Y plane followed by interleaved chroma pairs starting at width*height. The first
        /// byte of each pair goes to V1 and the second to U1; R uses U1 and B uses V1. The divisor
        /// is MAX_PULL_ADDR_NUM where NV12_To_RGB uses 100. Output is 3 bytes per pixel, B,G,R,
        /// with rows flipped bottom-up.
        /// </summary>
        private void NV21_T_RGB(int width, int height, byte[] yuyv, byte[] rgb)
        {

            int nv_start = width * height;  // NV start index
            // For all number of rows
            int i, j;

            int out_ij = 0;
            int indice = 0;
            int index = 0;
            int Y1, U1, V1, R, G, B;
            for (j = 0; j < height; j++)
            {


                for (i = 0; i < width; i++)
                {

                    // A chroma row holds width bytes (width/2 pairs) and serves two image rows,
                    // and i - i%2 snaps to the start of the pair. Example: width 8, j=3, i=5 gives
                    // 1*8 + 5 - 1 = 12.
                    index = (j / 2) * width + i - i % 2;
                    Y1 = yuyv[indice];
                    V1 = yuyv[nv_start + index];
                    U1 = yuyv[nv_start + index + 1];
                    R = Y1 + (140 * (U1 - 128)) / MAX_PULL_ADDR_NUM;
                    G = Y1 - (34 * (V1 - 128)) / MAX_PULL_ADDR_NUM - (71 * (U1 - 128)) / MAX_PULL_ADDR_NUM;
                    B = Y1 + (177 * (V1 - 128)) / MAX_PULL_ADDR_NUM;
                    if (R > 255)
                        R = 255;
                    if (G > 255)
                        G = 255;
                    if (B > 255)
                        B = 255;
                    if (R < 0)
                        R = 0;
                    if (G < 0)
                        G = 0;
                    if (B < 0)
                        B = 0;
                    // indice grows by one per pixel, so indice % width equals i; the row is
                    // mirrored vertically for bottom-up BMP layout.
                    out_ij = indice % width + ((height - j - 1) * width);

                    rgb[out_ij * 3] = (byte)B;
                    rgb[out_ij * 3 + 1] = (byte)G;
                    rgb[out_ij * 3 + 2] = (byte)R;

                    indice++;





                    //Cr 和 Cb 是一样的，位置也是一样的，只有在存储的时候相反，所以可以通过 offset 0,1 来互换位置

                }

            }
        }


        /// <summary>
        /// Copies three planes out of an unmanaged YV12 buffer: Y (w*h bytes), then a quarter-size
        /// plane read as V, then a quarter-size plane read as U. Example 640×480: Y 307200 bytes, V
        /// at +307200, U at +384000, each 76800 bytes. The V bytes are passed second, which binds
        /// to the parameter named pUPlaneByte in the overload.
        /// </summary>
        public static byte[] GetRgb32_From_Yv12(IntPtr pYV12, int lPicHeight, int lPicWidth)
        {
            byte[] pYPlaneByte = new byte[lPicHeight * lPicWidth];
            byte[] pVPlaneByte = new byte[(lPicHeight / 2) * (lPicWidth / 2)];
            byte[] pUPlaneByte = new byte[(lPicHeight / 2) * (lPicWidth / 2)];

            IntPtr yPtr = (IntPtr)(pYV12.ToInt32());
            IntPtr vPtr = (IntPtr)(pYV12.ToInt32() + (lPicHeight * lPicWidth));
            IntPtr uPtr = (IntPtr)(pYV12.ToInt32() + (lPicHeight * lPicWidth) + (lPicHeight / 2) * (lPicWidth / 2));

            System.Runtime.InteropServices.Marshal.Copy(yPtr, pYPlaneByte, 0, lPicHeight * lPicWidth);
            System.Runtime.InteropServices.Marshal.Copy(vPtr, pVPlaneByte, 0, (lPicHeight / 2) * (lPicWidth / 2));
            System.Runtime.InteropServices.Marshal.Copy(uPtr, pUPlaneByte, 0, (lPicHeight / 2) * (lPicWidth / 2));

            byte[] pictureRGB = GetRgb32_From_Yv12(pYPlaneByte, pVPlaneByte, pUPlaneByte, lPicHeight, lPicWidth);


            return pictureRGB;
        }

        /// <summary>
        /// 将yv12数据转换为 rgb32格式
        /// </summary>
        /// <param name="pYPlaneByte"></param>
        /// <param name="pUPlaneByte"></param>
        /// <param name="pVPlaneByte"></param>
        /// <returns></returns>
        public static byte[] GetRgb32_From_Yv12(byte[] pYPlaneByte, byte[] pUPlaneByte, byte[] pVPlaneByte, int lPicHeight, int lPicWidth)
        {
            // Produces 4 bytes per pixel in the order B, G, R, then a fourth byte taken from
            // rgb24Index, which stays 0 here. Chroma scaling uses >>8 as /256: red ≈ y +
            // 1.402*(second arg - 128), green subtracts ≈0.344 and ≈0.715 parts, and blue ≈ y +
            // 1.773*(third arg - 128).
            int nRgbBufferLen = lPicWidth * lPicHeight;
            byte[] pRgb24Data = new byte[nRgbBufferLen * 4];

            int nHalfPicWidth = lPicWidth / 2;
            int nHalfPicHeight = lPicHeight / 2;

            int y, u, v;
            int r0, g0, b0;
            int rgb24Index = 0;
            for (int yIndex = 0; yIndex < lPicHeight; yIndex++)
            {
                for (int xIndex = 0; xIndex < lPicWidth; xIndex++)
                {
                    y = (int)pYPlaneByte[yIndex * lPicWidth + xIndex];
                    u = (int)pUPlaneByte[(yIndex / 2) * (lPicWidth / 2) + (xIndex / 2)];
                    v = (int)pVPlaneByte[(yIndex / 2) * (lPicWidth / 2) + (xIndex / 2)];

                    r0 = y + (u - 128) + (((u - 128) * 103) >> 8);
                    g0 = y - (((v - 128) * 88) >> 8) - (((u - 128) * 183) >> 8);
                    b0 = y + (v - 128) + (((v - 128) * 198) >> 8);

                    // Clamping to 0..255 matters because Convert.ToByte throws OverflowException
                    // for values outside the byte range.
                    r0 = Math.Max(0, Math.Min(255, r0));
                    g0 = Math.Max(0, Math.Min(255, g0));
                    b0 = Math.Max(0, Math.Min(255, b0));
                    pRgb24Data[4 * (yIndex * lPicWidth + xIndex)] = Convert.ToByte(b0);

                    pRgb24Data[4 * (yIndex * lPicWidth + xIndex) + 1] = Convert.ToByte(g0);

                    pRgb24Data[4 * (yIndex * lPicWidth + xIndex) + 2] = Convert.ToByte(r0);

                    pRgb24Data[4 * (yIndex * lPicWidth + xIndex) + 3] = Convert.ToByte(rgb24Index);

                }
            }


            return pRgb24Data;
        }

        /// <summary>
        /// FileMode.Create truncates an existing file, so the bytes fully replace any earlier
        /// content.
        /// </summary>
        public void Write(string path, byte[] picByte)
        {
            FileStream fs = new FileStream(path, FileMode.Create);
            BinaryWriter bw = new BinaryWriter(fs);
            bw.Write(picByte, 0, picByte.Length);
            bw.Close();
            fs.Close();
        }








        #endregion

        #region YUV转RGB算法
        /// <summary>
        /// Same layout as NV21_T_RGB, but the first byte of each chroma pair is read as U and the
        /// second as V. Output is B,G,R with rows kept top-down rather than flipped. Example: Y=100
        /// with U=V=128 gives R=G=B=100.
        /// </summary>
        private void NV12_To_RGB(int width, int height, byte[] yuyv, byte[] rgb)
        {
            int UVStart = width * height;  // UV start index
            int i, j;
            int y_index = 0;//yuyv数组的索引
            int out_ij = 0;
            int index = 0;
            byte Y, U, V;
            int R, G, B;//存储转换后的R G B
            for (j = 0; j < height; j++)
            {
                for (i = 0; i < width; i++)
                {
                    index = (j / 2) * width + i - i % 2;  //求索引 起点为UVStart
                    Y = yuyv[y_index];//yuyv 数组 第0-width * height个是Y
                    V = yuyv[UVStart + index + 1]; //yuyv 数组 width * height-width*height*3/2个是UV，奇数位置是V
                    U = yuyv[UVStart + index];

                    // Integer division truncates toward zero: U=129 gives 140*1/100 = 1, and U=127
                    // gives -1.
                    R = Y + (140 * (U - 128)) / 100;       //Equation to transform YUV to RGB
                    G = Y - (34 * (V - 128)) / 100 - (71 * (U - 128)) / 100;
                    B = Y + (177 * (V - 128)) / 100;
                    if (R > 255) R = 255;     //Saturation adjustment
                    if (G > 255) G = 255;
                    if (B > 255) B = 255;
                    if (R < 0) R = 0;
                    if (G < 0) G = 0;
                    if (B < 0) B = 0;
                    out_ij = (j * width) + i;

                    rgb[out_ij * 3] = (byte)B;
                    rgb[out_ij * 3 + 1] = (byte)G;
                    rgb[out_ij * 3 + 2] = (byte)R;

                    y_index++;//copy y

                }
            }

        }
        /// <summary>
        /// yuv420p格式转换为rgb24格式
        /// </summary>
        /// <param name="ch_YuvData">待转换的yuv格式的数据</param>
        /// <param name="i_width">图像宽度</param>
        /// <param name="i_height">图像高度</param>
        /// <param name="ch_RgbData">转换后的rgb格式的数据</param>
        /// <returns></returns>
        private bool yuv420pToRgb24(byte[] ch_YuvData, int i_width, int i_height, byte[] ch_RgbData)
        {
            // Expects a Y plane, then a quarter-size plane at planeSize read through uIndex, then
            // another at planeSize*5/4 read through vIndex. Writes 3 bytes per pixel: red at +2
            // from the first chroma plane, green at +1, blue at +0 from the second. Each completed
            // call returns true; an index past an array's end throws.
            int colorYUV = 0;
            //获取图像的像素点
            int planeSize = i_width * i_height;
            //YUV中U所在的位置
            int uPlaneSize = planeSize;
            //YUV中V所在的位置
            int vPlaneSize = planeSize / 4 + planeSize;

            for (int i = 0; i < i_height; i++)
            {
                //转换过程中的偏移量
                int offSet = i * i_width;
                // Chroma rows are half as wide and each serves two image rows. Example: width 4,
                // row i=3 gives offset 1*2 = 2, and column j=3 adds 1.
                int uOffset = (i / 2) * (i_width / 2);
                int vOffSet = uOffset;

                for (int j = 0; j < i_width; j++)
                {
                    //YUV数据中的索引值
                    int yuvIndex = offSet + j;
                    int uIndex = uPlaneSize + uOffset + j / 2;
                    int vIndex = vPlaneSize + vOffSet + j / 2;

                    //rgb24数据的索引值
                    int rgb24Index = yuvIndex * 3;

                    //公式转换操作
                    double value = (ch_YuvData[yuvIndex] & 0xff) + 1.4075 * ((ch_YuvData[uIndex] & 0xff) - 128);
                    colorYUV = (int)((ch_YuvData[yuvIndex] & 0xff) + 1.4075 * ((ch_YuvData[uIndex] & 0xff) - 128));
                    ch_RgbData[rgb24Index + 2] = (byte)((colorYUV < 0) ? 0 : ((colorYUV > 255) ? 255 : colorYUV));

                    colorYUV = (int)((ch_YuvData[yuvIndex] & 0xff) - 0.3455 * ((ch_YuvData[vIndex] & 0xff) - 128) - 0.7169 * ((ch_YuvData[uIndex] & 0xff) - 128));
                    ch_RgbData[rgb24Index + 1] = (byte)((colorYUV < 0) ? 0 : ((colorYUV > 255) ? 255 : colorYUV));

                    colorYUV = (int)((ch_YuvData[yuvIndex] & 0xff) + 1.779 * ((ch_YuvData[vIndex] & 0xff) - 128));
                    ch_RgbData[rgb24Index] = (byte)((colorYUV < 0) ? 0 : ((colorYUV > 255) ? 255 : colorYUV));
                }
            }




            return true;
        }

        #endregion
        /// <summary>
        /// Copies the response stream to savePath in 1 KB chunks until Read returns 0 at end of
        /// stream, replacing any existing file. Returns true when the copy completes; an exception
        /// propagates after both streams are closed.
        /// </summary>
        private static bool SaveBinaryFile(WebResponse response, string savePath)
        {
            bool ret = false;
            byte[] buffer = new byte[1024];
            Stream outStream = null;
            Stream inStream = null;
            try
            {
                if (File.Exists(savePath)) File.Delete(savePath);
                outStream = File.Create(savePath);
                inStream = response.GetResponseStream();
                int l;
                do
                {
                    l = inStream.Read(buffer, 0, buffer.Length);
                    if (l > 0)
                        outStream.Write(buffer, 0, l);
                }
                while (l > 0);
                ret = true;
            }
            finally
            {
                if (outStream != null) outStream.Close();
                if (inStream != null) inStream.Close();
            }

            return ret;
        }
        /// <summary>
        /// Same copy loop as SaveBinaryFile, writing the response bytes unchanged; the NV12
        /// download workers use it to store raw frames.
        /// </summary>
        private static bool SaveBMPBinaryFile(WebResponse response, string savePath)
        {
            bool ret = false;
            byte[] buffer = new byte[1024];
            Stream outStream = null;
            Stream inStream = null;
            try
            {

                if (File.Exists(savePath)) File.Delete(savePath);
                outStream = File.Create(savePath);
                inStream = response.GetResponseStream();
                int l;
                do
                {
                    l = inStream.Read(buffer, 0, buffer.Length);
                    if (l > 0)
                        outStream.Write(buffer, 0, l);
                }
                while (l > 0);
                ret = true;
            }
            finally
            {
                if (outStream != null) outStream.Close();
                if (inStream != null) inStream.Close();
            }

            return ret;
        }

        #region ffmpeg方式实现BMP截图

        /// <summary>
        /// -y lets ffmpeg overwrite the output without prompting, and -s and -pix_fmt nv12 describe
        /// the headerless input. The output format follows bmpPath's extension. Example: "1920" and
        /// "1080" produce "-y -s 1920x1080 -pix_fmt nv12 -i &lt;yuv&gt; &lt;bmp&gt;", with both
        /// paths passed through addQuotes.
        /// </summary>
        private void ffmpeg_NV12ToBmp(string yuv_path, string bmpPath, string width, string height)
        {
            ExeCmd(Application.StartupPath + @"\ffmpeg.exe", "-y -s " + width.ToString() + "x" + height.ToString() + " -pix_fmt nv12 -i " + addQuotes(yuv_path.ToString()) + " " + addQuotes(bmpPath.ToString()), null);
        }




        /// <summary>
        /// Loads the image and redraws it stretched to the requested size with high-quality
        /// interpolation, then disposes the source. Both sizes zero returns null after loading; one
        /// zero makes the Bitmap constructor throw ArgumentException.
        /// </summary>
        private Bitmap ConvertBitmapToScreen(string strBitmapPath, int iBitmapWidth, int iBitmapHeight)
        {
            Image img = Image.FromFile(strBitmapPath);
            int o_width = img.Width;
            int o_height = img.Height;
            if (iBitmapHeight == 0 && iBitmapWidth == 0)
            {
                return null;
            }
            Bitmap bitmap = new Bitmap(iBitmapWidth, iBitmapHeight);
            Graphics g = Graphics.FromImage(bitmap);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            Rectangle ofrom = new Rectangle(0, 0, iBitmapWidth, iBitmapHeight);
            g.DrawImage(img, ofrom, 0, 0, o_width, o_height, GraphicsUnit.Pixel);

            img.Dispose();
            return bitmap;
        }

        #endregion



        /// <summary>
        /// 根据图像数据大小决定
        /// </summary>
        /// <param name="rawValues"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public Bitmap ToColorBitmap2(int[] rawValues, int width, int height)
        {
            // Reuses a ring of 15 bitmaps, rebuilt when m_bFrmSizeChange is set or before first
            // use (index < 0). Each call hands out the next slot, so a returned bitmap is
            // overwritten 15 calls later; after slot 14 the index wraps to 0. Any exception during
            // the copy returns null.
            Bitmap bitmap;
            if (m_bFrmSizeChange || m_nCurrBitmapIdx < 0)
            {
                for (int i = 0; i < 15; i++)
                {
                    m_pBitmaps[i] = new Bitmap(width, height, PixelFormat.Format24bppRgb);
                }
                m_nCurrBitmapIdx = 0;
                m_bFrmSizeChange = false;
            }
            bitmap = m_pBitmaps[m_nCurrBitmapIdx];
            m_nCurrBitmapIdx++;
            if (m_nCurrBitmapIdx >= 15) m_nCurrBitmapIdx = 0;
            try
            {
                // Locking a 24bpp bitmap as 32bppRgb lets GDI+ supply a 4-byte-per-pixel buffer,
                // so one int per pixel from rawValues fits. UnlockBits converts it back into the
                // bitmap's 24-bit storage.
                BitmapData bd = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppRgb);
                IntPtr iptr = bd.Scan0;

                Marshal.Copy(rawValues, 0, iptr, width * height); //这个函数可以将非托管内存块复制到托管内存中，让你避免使用不安全代码
                bitmap.UnlockBits(bd);
                return bitmap;
            }
            catch (Exception)
            {
                return null;
            }
        }

        #region NV12截图

        /// <summary>
        /// Reads the source column by column and writes des sequentially, so source column i
        /// becomes des row i (height bytes each). Example width 4, height 2: des starts src[0],
        /// src[4], src[1], src[5]. The chroma pairs are then walked the same way, two bytes per
        /// step; des must hold width*height*3/2 bytes.
        /// </summary>
        public static void rotateYUV240SP(byte[] src, byte[] des, int width, int height)
        {

            int wh = width * height;
            //旋转Y
            int k = 0;
            for (int i = 0; i < width; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    des[k] = src[width * j + i];
                    k++;
                }
            }

            for (int i = 0; i < width; i += 2)
            {
                for (int j = 0; j < height / 2; j++)
                {
                    des[k] = src[wh + width * j + i];
                    des[k + 1] = src[wh + width * j + i + 1];
                    k += 2;
                }
            }
        }
        /// <summary>
        /// Offsets 0 and 1 mean the first byte of each interleaved chroma pair is U and the second
        /// is V.
        /// </summary>
        public Bitmap nv12ToBitmap(byte[] data, int w, int h)
        {
            return spToBitmap(data, w, h, 0, 1);
        }
        /// <summary>
        /// Fixed-point conversion scaled by 1024: 1192 ≈ 1.164, 1634 ≈ 1.596, 833 ≈ 0.813, 400 ≈
        /// 0.391, 2066 ≈ 2.018. Results are clamped to 262143 (2^18 - 1, 8 integer plus 10 fraction
        /// bits) and packed into 0xRRGGBB ints before being copied into a pooled bitmap.
        /// </summary>
        private Bitmap spToBitmap(byte[] data, int w, int h, int uOff, int vOff)
        {
            int numPixeles = w * h;
            int[] rgbOut = new int[numPixeles];
            int idxYin = 0;
            int idxUVin = numPixeles;

            for (int i = 0; i < h; i++)
            {
                for (int j = 0; j < w; j++)
                {
                    int idxYTemp = (data[idxYin]) & 0xff;
                    // Get UV values of the current pixel (since in NV U and V are
                    // interleaved, we need to take two bytes and substract every
                    // one of them a 128 value)
                    int Utemp = ((data[idxUVin + uOff]) & 0xff) - 128;
                    int Vtemp = ((data[idxUVin + vOff]) & 0xff) - 128;

                    int y1192temp = 1192 * idxYTemp;
                    int r = y1192temp + 1634 * Vtemp;
                    int g = y1192temp - 833 * Vtemp - 400 * Utemp;
                    int b = y1192temp + 2066 * Utemp;

                    r = r < 0 ? 0 : Math.Min(r, 262143);
                    g = g < 0 ? 0 : Math.Min(g, 262143);
                    b = b < 0 ? 0 : Math.Min(b, 262143);

                    // (r << 6) moves the top 8 of 18 bits into bits 16-23, (g >> 2) moves them
                    // into bits 8-15, and blue is shifted by VERTRES and masked to the low byte.
                    // Example: Y=255, U=V=128 gives r = 303960, which clamps to 262143 and packs
                    // to 0xFF0000 for red.
                    rgbOut[idxYin] = ((r << 6) & 0xff0000) |
                        (g >> 2) & 0xff00 | (b >> (VERTRES)) & 0xff;

                    // The test uses idxYin before the increment, so the chroma index advances 2
                    // after each odd pixel: one pair serves two horizontal pixels.
                    if ((idxYin++ & 1) == 1)
                        idxUVin += 2;
                }
                // A row advances idxUVin by w (for even w); after an even row it rewinds w so the
                // next row reuses the same chroma row, and after an odd row it moves on to the
                // next one.
                if ((i & 1) == 0)
                    idxUVin -= w;
            }

            return ToColorBitmap2(rgbOut, w, h);
        }
        #endregion

        #region 音视频下载图片


        /// <summary>
        /// For USBCamer1200Network and IMX678 devices, picUrl is replaced by a bmp_cgi URL built
        /// from s_ip and the stored camera credentials. The frame goes through the raw-NV12/ffmpeg
        /// path, and a false result is retried once. Other device types download picUrl as an image
        /// and re-save it. Errors are logged, and H264Picbox is hidden on every path before
        /// returning.
        /// </summary>
        public bool DownloadPicture(string picUrl, string savePath, int timeOut, DVS_MACHINE_TYPE nDeviceType, string s_ip, bool directConnect, string Wan_CameraIP)
        {
            bool result = false;
            try
            {
                {
                    WebResponse response = null;
                    Stream stream = null;
                    try
                    {
                        if (nDeviceType == DVS_MACHINE_TYPE.USBCamer1200Network)
                        {
                            picUrl = "http://" + s_ip.ToString() + "/cgi-bin/bmp_cgi?channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword");
                            // When not connected directly and s_ip carries no explicit port, the
                            // WAN HTTP port from GettoWanPort is inserted, turning "host/cgi-bin"
                            // into "host:<port>/cgi-bin".
                            if (!directConnect && !s_ip.Contains(":"))
                            {
                                picUrl = picUrl.Replace("/cgi-bin", ":" + GettoWanPort(MainForm.PortType.HTTP, Wan_CameraIP).ToString() + "/cgi-bin");
                            }

                            // Fallback size from the current main stream size: 4000×3000 or
                            // 1600×1200 map to 4000×3000, 1920×1080 stays, anything else gives
                            // 3840×2160. These apply only when the file size matches no preset.
                            int width__ = 4000; int height__ = 3000;
                            if ((this.ddMainWidth == 4000 && this.ddMainHeight == 3000) || (this.ddMainWidth == 1600 && this.ddMainHeight == 1200))
                            {
                                width__ = 4000; height__ = 3000;
                            }
                            else if (this.ddMainWidth == 1920 && this.ddMainHeight == 1080)
                            {
                                width__ = 1920; height__ = 1080;
                            }
                            else
                            {
                                width__ = 3840; height__ = 2160;
                            }
                            result = DownloadffmpegToBMPPicture(picUrl.ToString(), savePath.ToString(), 20000, width__, height__);

                            if (result == false)
                            {
                                result = DownloadffmpegToBMPPicture(picUrl.ToString(), savePath.ToString(), 20000, width__, height__);
                            }
                        }
                        else if (nDeviceType == DVS_MACHINE_TYPE.IMX678)
                        {
                            picUrl = "http://" + s_ip.ToString() + "/cgi-bin/bmp_cgi?channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword");
                            if (!directConnect && !s_ip.Contains(":"))
                            {
                                picUrl = picUrl.Replace("/cgi-bin", ":" + GettoWanPort(MainForm.PortType.HTTP, Wan_CameraIP).ToString() + "/cgi-bin");
                            }

                            // IMX678 mapping: 2880×2160 or 1600×1200 give 2880×2160, 3840×2160 or
                            // 1920×1080 give 1920×1080, and anything else gives 3840×2160. The &&
                            // pairs bind before ||.
                            int width__ = 3840; int height__ = 2160;
                            if ((this.ddMainWidth == 2880 && this.ddMainHeight == 2160) || (this.ddMainWidth == 1600 && this.ddMainHeight == 1200))
                            {
                                width__ = 2880; height__ = 2160;
                            }
                            else if (this.ddMainWidth == 3840 && this.ddMainHeight == 2160 || (this.ddMainWidth == 1920 && this.ddMainHeight == 1080))
                            {
                                width__ = 1920; height__ = 1080;
                            }
                            else
                            {
                                width__ = 3840; height__ = 2160;
                            }

                            result = DownloadffmpegToBMPPicture(picUrl.ToString(), savePath.ToString(), 30000, width__, height__);

                            if (result == false)
                            {
                                result = DownloadffmpegToBMPPicture(picUrl.ToString(), savePath.ToString(), 20000, width__, height__);
                            }
                        }
                        else
                        {

                            // A temp file deleted beforehand means the existence check below sees
                            // only this download's output.
                            string FilePath = AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\temp_01.bmp";
                            if (File.Exists(FilePath))
                                File.Delete(FilePath);

                            bool result11 = Glabal.SetAllowUnsafeHeaderParsing(true);
                            HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(picUrl);
                            // Any timeOut other than -1 sets a fixed 7000 ms; -1 leaves
                            // HttpWebRequest's default of 100 s.
                            if (timeOut != -1)
                                httpRequest.Timeout = 7000;
                            response = httpRequest.GetResponse();
                            stream = response.GetResponseStream();
                            if (!response.ContentType.ToLower().StartsWith("text/"))
                                result = SaveBinaryFile(response, FilePath);

                            if (File.Exists(FilePath))
                            {
                                // Bitmap.FromFile keeps the file open until the bitmap is
                                // disposed, so Dispose must come before File.Delete.
                                Bitmap bt = (Bitmap)Bitmap.FromFile(FilePath.ToString());
                                bt.Save(savePath);
                                bt.Dispose();
                                bt = null;
                                File.Delete(FilePath);
                            }

                        }
                    }
                    finally
                    {
                        if (stream != null) stream.Close();
                        if (response != null) response.Close();
                    }
                }
            }
            catch (System.Exception ex)
            {
                writeLog("Error3099-2");
                writeLog(ex.ToString());
            }
            H264Picbox.Visible = false;
            Console.WriteLine("test111-1222=拍照时截屏显示，拍完后，不显示。对策拍照瞬间黑屏");

            return result;
        }
        #endregion

        #region 保存通道1的jpg照片

        /// <summary>
        /// Compares each codec's FormatID from the GetImageDecoders list against the format's Guid;
        /// returns null when none matches.
        /// </summary>
        private static ImageCodecInfo GetEncoder(ImageFormat format)
        {
            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();
            foreach (ImageCodecInfo codec in codecs)
            {
                if (codec.FormatID == format.Guid)
                {
                    return codec;
                }
            }
            return null;
        }

        /// <summary>
        /// Stores frame.PictureSavePath, asks MultipleScreen.KoSaveAnyVideoDrawImage to render the
        /// drawing layer there as a2.png, and draws the snapshot and then that overlay onto a white
        /// 24bpp canvas. The overlay is stretched to the snapshot's size so their coordinates line
        /// up. The result is saved to USBCamera_snapshot_path and both source files are deleted;
        /// errors are logged.
        /// </summary>
        private void USB_SanpShot_NO_LoadDoc2ListView(string USBCamera_snapshot_path, string SanpPath)
        {
            try
            {
                StringBuilder frameDir = new StringBuilder(MAX_PATH);
                StringBuilder frameName = new StringBuilder(MAX_PATH);
                StringBuilder frameFormat = new StringBuilder(MAX_PATH);
                StringBuilder tmpPath3 = new StringBuilder(MAX_PATH);
                StringBuilder savePath = new StringBuilder(MAX_PATH);
                frameDir.Append(frame.PictureSavePath);
                if (!Directory.Exists(frameDir.ToString())) Directory.CreateDirectory(frameDir.ToString());
                frameName.Append("a1");
                frameFormat.Append(".jpg");
                if (frameFormat.ToString() == "")
                {
                    frameFormat.Length = 0;
                    frameFormat.Append(".jpg");
                }
                tmpPath3.Length = 0;
                tmpPath3.Append(frameDir + @"\a2.png");
                MultipleScreen.KoSaveAnyVideoDrawImage(tmpPath3.ToString(), 0);

                // If either image is missing the method returns with nothing saved and nothing
                // deleted.
                if (!File.Exists(SanpPath.ToString())) return;
                if (!File.Exists(tmpPath3.ToString())) return;
                Bitmap bitmap1 = (Bitmap)Bitmap.FromFile(SanpPath.ToString());
                Bitmap bitmap2 = (Bitmap)Bitmap.FromFile(tmpPath3.ToString());

                Rectangle rect = new Rectangle(0, 0, 0, 0);
                rect.X = 0;
                rect.Y = 0;
                rect.Width = bitmap1.Width;
                rect.Height = bitmap1.Height;

                Bitmap pic = new Bitmap(bitmap1.Width, bitmap1.Height, PixelFormat.Format24bppRgb);
                Graphics g = Graphics.FromImage(pic);
                SolidBrush sb = new SolidBrush(Color.White);
                g.FillRectangle(sb, rect);
                g.DrawImage(bitmap1, 0, 0, bitmap1.Width, bitmap1.Height);
                g.DrawImage(bitmap2, 0, 0, bitmap1.Width, bitmap1.Height);

                frameName.Length = 0;
                frameName.Append(DateTime.Now.ToString("yyyyMMddHHmmss"));
                frameFormat.Length = 0;
                frameFormat.Append(AppSetZentatoId.Variables.SanpShotFormat.ToString());
                if (frameFormat.ToString() == "")
                {
                    frameFormat.Length = 0;
                    frameFormat.Append(".jpg");
                }
                if (AppSetZentatoId.Variables.IsSanpShotAudio)
                {
                    System.Media.SoundPlayer mySound = new System.Media.SoundPlayer(Application.StartupPath + @"\Res\SnapVoice.wav");
                    // PlaySync blocks until the sound ends, so the save happens after the shutter
                    // sound.
                    mySound.PlaySync();
                }

                savePath.Length = 0;
                savePath.Append(USBCamera_snapshot_path);

                // Upscales two preview sizes to their full resolutions: 2400×1800 to 4000×3000 and
                // 2400×1350 to 3840×2160. Other sizes are saved as drawn.
                if (pic.Width == 2400 && pic.Height == 1800)
                    pic = new Bitmap(pic, 4000, 3000);
                else if (pic.Width == 2400 && pic.Height == 1350)
                    pic = new Bitmap(pic, 3840, 2160);
                string extension = Path.GetExtension(savePath.ToString());
                // Non-BMP output starts with the JPEG codec and switches to TIFF or PNG by
                // extension, with a quality parameter of 100. Any other extension, such as
                // ".jpeg", keeps the JPEG codec.
                if (extension.ToLower() != ".bmp")
                {

                    ImageCodecInfo myImageCodecInfo = GetEncoder(ImageFormat.Jpeg);
                    if (extension.ToLower() == ".tiff")
                        myImageCodecInfo = GetEncoder(ImageFormat.Tiff);
                    else if (extension.ToLower() == ".jpg")
                        myImageCodecInfo = GetEncoder(ImageFormat.Jpeg);
                    else if (extension.ToLower() == ".png")
                        myImageCodecInfo = GetEncoder(ImageFormat.Png);
                    System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality;
                    EncoderParameters myEncoderParameters = new EncoderParameters(1);
                    EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, 100L);
                    myEncoderParameters.Param[0] = myEncoderParameter;
                    pic.Save(savePath.ToString(), myImageCodecInfo, myEncoderParameters);
                }
                else
                {
                    pic.Save(savePath.ToString(), System.Drawing.Imaging.ImageFormat.Bmp);
                }
                // Both loaded bitmaps hold their files open, so they are disposed before the
                // deletes below.
                bitmap1.Dispose();
                bitmap1 = null;
                bitmap2.Dispose();
                bitmap2 = null;
                pic.Dispose();
                pic = null;

                if (File.Exists(SanpPath.ToString())) File.Delete(SanpPath.ToString());
                if (File.Exists(tmpPath3.ToString())) File.Delete(tmpPath3.ToString());

            }
            catch (Exception ex)
            {

                writeLog("error_1111");
                writeLog(ex.ToString());
            }
        }

        #endregion



        public static unsafe Bitmap Magnifier(Bitmap srcbitmap, double multiple)
        {
            // Nearest-neighbour scaling: destination pixel (j, i) copies 4 bytes from source pixel
            // (floor(j/multiple), floor(i/multiple)). Example: multiple 2 maps destination (5, 3)
            // to source (2, 1); a multiple below 1 shrinks by sampling.
            Bitmap destbitmap = new Bitmap((int)(srcbitmap.Size.Width * multiple), (int)(srcbitmap.Size.Height * multiple));
            BitmapData srcbmData = srcbitmap.LockBits(new Rectangle(new System.Drawing.Point(0, 0), srcbitmap.Size),
                ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            // Both bitmaps are locked as 32bppArgb, so each pixel is 4 bytes, and rows are
            // addressed through Stride to allow for row padding.
            BitmapData desbmpData = destbitmap.LockBits(new Rectangle(new System.Drawing.Point(0, 0), destbitmap.Size), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            byte* srcptr = (byte*)srcbmData.Scan0.ToPointer();
            byte* desptr = (byte*)desbmpData.Scan0.ToPointer();

            for (int i = 0; i < desbmpData.Height; ++i)//行循环
            {
                for (int j = 0; j < desbmpData.Width; ++j)//列循环
                {
                    byte* desptr1 = (byte*)((long)desptr + (long)(desbmpData.Stride * i)) + j * 4;
                    byte* srcptr1 = (byte*)((long)srcptr + (long)((int)(i / multiple) * srcbmData.Stride)) + (int)(j / multiple) * 4;
                    *desptr1 = *srcptr1;
                    desptr1[1] = srcptr1[1];
                    desptr1[2] = srcptr1[2];
                    desptr1[3] = srcptr1[3];


                }
            }

            srcbitmap.UnlockBits(srcbmData);
            destbitmap.UnlockBits(desbmpData);
            return destbitmap;
        }

        #endregion
    }
}
#endregion
