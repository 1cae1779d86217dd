using System;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Threading;
using System.Runtime.InteropServices;

namespace oPhotoAlbum2
{
    /// <summary>
    /// Builds fixed-size thumbnails that keep the source aspect ratio, centred on a white
    /// background.
    /// </summary>
    public class Thumbnail
    {
        private int rcWidth;
        private int rcHeight;

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="cxRegion">썸넬의 최대 가로크기</param>
        /// <param name="cyRegion">썸넬의 최대 세로크기</param>

        public Thumbnail(int cxRegion, int cyRegion)
        {
            rcWidth  = cxRegion;
            rcHeight = cyRegion;
        }

        /// <summary>
        /// 파일 경로로부터 THUMBNAIL을 추출하는 함수
        /// </summary>
        /// <param name="strFilePath">jpeg 파일을 불러오기 위한 경로</param>
        /// <returns>원본 이미지의 비율을 유지하여 rcWidth * rcHeight 영역에 맞춘 Image 반환</returns>
        public Image GetThumbnail(string strFilePath, IntPtr hbit)
        {
            // A bitmap handle takes priority over the path, and the path is used only when the
            // handle is zero.
            if (strFilePath == null && hbit == IntPtr.Zero)
                return null;

            Image objImage = null;
            FileStream stmFile = null;
            if (hbit == IntPtr.Zero)
            {
                // 파일을 여는 중 IO 예외가 발생하면 500ms 대기 후 다시 읽기를 시도한다.
                // A file that is not there (any more) gives no thumbnail.
                while (true)
                {
                    try
                    {
                        stmFile = new FileStream(strFilePath, FileMode.Open, FileAccess.Read);
                        if (stmFile.Length != 0)
                            break;
                        stmFile.Dispose();
                        stmFile = null;
                        Thread.Sleep(500);
                    }
                    catch
                    {
                        if (!File.Exists(strFilePath))
                            return null;
                        Thread.Sleep(500);
                    }
                }
                // The stream has to stay open while the image is in use, which is why it is closed
                // only after drawing.
                objImage = Image.FromStream(stmFile, true, false);    // jpeg 파일을 읽음
            }
            else if (hbit != IntPtr.Zero)
            {
                objImage = System.Drawing.Image.FromHbitmap(hbit);
            }
            
            int nImageWidht = objImage.Width;                              // 원본 이미지의 가로 크기
            int nImageHeight = objImage.Height;                            // 원본 이미지의 세로 크기

            float scale_factor = 0.0f;
            float scale_factor_x = (float)rcWidth / (float)nImageWidht;
            float scale_factor_y = (float)rcHeight / (float)nImageHeight;

            int offsetX = 0;
            int offsetY = 0;

            // The smaller ratio wins so the whole image fits. For example, 200x100 into a 100x100
            // box gives scale 0.5, a 100x50 image and a top offset of 25.
            if (scale_factor_y < scale_factor_x)
            {
                scale_factor = scale_factor_y; //원본 이미지의 비율유지를 위해 재조정된 비율값
                offsetX = (int)((rcWidth - nImageWidht * scale_factor) / 2);
            }
            else
            {
                scale_factor = scale_factor_x; //원본 이미지의 비율유지를 위해 재조정된 비율값
                offsetY = (int)((rcHeight - nImageHeight * scale_factor) / 2);
            }

            int nWidth = (int)(nImageWidht * scale_factor);     // 실제로 보여지게될 이미지의 가로
            int nHeight = (int)(nImageHeight * scale_factor);    // 실제로 보여지게될 이미지의 세로

            Bitmap objBitmap = null;
            objBitmap = new Bitmap(rcWidth, rcHeight);

            // Copying the source DPI keeps DrawImage from rescaling by resolution.
            // A JPEG without a density (as libgdiplus writes them) reports 0 dpi, which
            // SetResolution rejects; it then keeps the bitmap's default.
            if (objImage.HorizontalResolution > 0 && objImage.VerticalResolution > 0)
                objBitmap.SetResolution(objImage.HorizontalResolution, objImage.VerticalResolution);
            Graphics objGraphics = Graphics.FromImage(objBitmap);

            System.Drawing.Color color = System.Drawing.Color.FromArgb(255, 255, 255, 255); // 하얀색;

            // White Background
            objGraphics.Clear(color);
            objGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            objGraphics.DrawImage(objImage, offsetX, offsetY, nWidth, nHeight);
            objGraphics.Dispose();

            if (objImage != null)
            {
                objImage.Dispose();
                objImage = null;
            }

            if (stmFile != null)
            {
                stmFile.Close();
                stmFile.Dispose();
                stmFile = null;
            }

            // The result goes through an HBITMAP with white as background, and that handle is
            // freed once the image has been copied from it.
            IntPtr nativeBitmap = objBitmap.GetHbitmap(color);
            objBitmap.Dispose();

            // Picture Box에 표시될 rcWidth*rcHeight 이미지
            Image image_self = System.Drawing.Image.FromHbitmap(nativeBitmap);
            DeleteObject(nativeBitmap);
            return image_self;
        }
    }
}
