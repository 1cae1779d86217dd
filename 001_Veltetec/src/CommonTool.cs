/*
 * Static helpers for WinForms screens and images: padding small numbers to two digits, building a
 * rounded rectangle path, showing a modal alert, checking numeric text, resizing an image file,
 * converting images to and from byte arrays, and an emboss filter. The methods share no state and
 * can be called in any order. The image-producing methods return new images that the caller owns.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Veltetec
{
    public static class CommonTool
    {
        /// <summary>
        /// 序列化 个位数前一位补0
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public static string getSerial(int i)
        {
            // Values up to 9 get a leading zero, so 7 becomes "07" while 12 stays "12".
            if (i > 9)
                return i.ToString();
            else
                return "0" + i.ToString();
        }
        public static GraphicsPath GetRoundedRectPath(Rectangle rect, int radius)
        {
            // The radius argument is used as the size of each corner's arc box, so it acts as a
            // diameter; with rect (0,0,100,60) and radius 20 the boxes are 20x20 at (0,0), (80,0),
            // (80,40) and (0,40), giving corners of radius 10.
            int diameter = radius;
            Rectangle arcRect = new Rectangle(rect.Location, new Size(diameter, diameter));
            GraphicsPath path = new GraphicsPath();

            // 左上角
            path.AddArc(arcRect, 180, 90);

            // 右上角
            arcRect.X = rect.Right - diameter;
            path.AddArc(arcRect, 270, 90);

            // 右下角
            arcRect.Y = rect.Bottom - diameter;
            path.AddArc(arcRect, 0, 90);

            // 左下角
            arcRect.X = rect.Left;
            path.AddArc(arcRect, 90, 90);

            // AddArc joins each new arc to the previous one with a straight line, which forms the
            // top, right and bottom edges; CloseFigure adds the left edge back to the first arc.
            path.CloseFigure();
            return path;
        }


        /// <summary>
        /// 弹出窗口 展示提示信息
        /// </summary>
        /// <param name="information"></param>
        /// <param name="cover"></param>
        /// <param name="countDown"></param>
        /// <param name="textAlign"></param>
        /// <returns></returns>
        public static DialogResult ShowAlert(string information, bool cover = true, int countDown = 10, ContentAlignment textAlign = ContentAlignment.MiddleCenter)
        {
            // The form is made topmost and shown modally, so the call blocks until it closes and
            // then returns the result it set.
            FormInformation fi = new FormInformation(information, cover, countDown, textAlign);
            fi.TopMost = true;
            fi.ShowDialog();
            return fi.DialogResult;
        }
        /// <summary>
        /// 判断是否是数字
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsNumeric(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }
            // The pattern is an optional sign, digits, at most one point, then digits; every part
            // is optional, so "-3", "4." and ".5" match, as does a lone sign or point, while "1e5"
            // and "1,000" do not.
            return Regex.IsMatch(value, @"^[+-]?\d*[.]?\d*$");
        }

        /// <summary>
        /// 压缩图片
        /// </summary>
        /// <param name="imagePath">图片路径</param>
        /// <param name="iWidth">压缩后的宽度</param>
        /// <param name="iHeight">压缩后的高度</param>
        /// <returns>Bitmap位图</returns>
        public static Image ImageCompress(string imagePath, int iWidth, int iHeight)
        {
            // Image.FromFile keeps the file locked until the image is disposed, so the source is
            // disposed once it has been copied.
            Image image = Image.FromFile(imagePath);
            Image b = new Bitmap(iWidth, iHeight);
            Graphics g = Graphics.FromImage(b);
            // The whole source is stretched into iWidth x iHeight without keeping the aspect
            // ratio; for example, 800x600 drawn into 200x200 shrinks the width by 4 and the height
            // by 3.
            g.DrawImage(image, new Rectangle(0, 0, iWidth, iHeight), new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
            g.Dispose();
            image.Dispose();
            return b;
        }

        /// <summary>
        /// Image to Byte[]
        /// </summary>
        /// <param name="PictureFile"></param>
        /// <returns></returns>
        public static byte[] ImgToByte(Image PictureFile)
        {
            if (PictureFile != null)
            {
                // The image is copied and re-encoded as JPEG into memory, and the stream's
                // underlying buffer is returned.
                Image img = new Bitmap(PictureFile);
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                img.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                return ms.GetBuffer();
            }
            return null;
        }


        /// <summary> 
        /// Byte[]转Image 
        /// </summary> 
        /// <param name="imagedata"></param> 
        /// <returns></returns> 
        public static Image ByteToImg(object imagedata)
        {
            // The check against DBNull.Value suits a value read from a database field; any other
            // value must be a byte[] or the cast throws InvalidCastException.
            if (imagedata != DBNull.Value)
            {
                MemoryStream ms = new MemoryStream((byte[])imagedata);
                Bitmap bmpt = new Bitmap(ms);
                // The stream is left open because a GDI+ image built from a stream needs that
                // stream for its lifetime.
                return Image.FromStream(ms);
            }
            return null;
        }
        /// <summary>
        /// 浮雕实现
        /// </summary>
        /// <param name="sourceImage"></param>
        /// <returns></returns>
        public static Image ReliefImage(Image sourceImage)
        {
            if (sourceImage == null)
                return null;

            // col walks x and row walks y.
            int height = sourceImage.Height;
            int width = sourceImage.Width;
            Bitmap resultImage = new Bitmap(width, height);
            // The cast requires sourceImage to be a Bitmap, otherwise it throws
            // InvalidCastException.
            Bitmap orginImage = (Bitmap)sourceImage;

            // Both loops stop one short of the right and bottom edges because each pixel is
            // compared with its lower-right neighbor; that last column and row are never set and
            // keep the new bitmap's initial transparent color.
            for (int col = 0; col < width - 1; col++)
            {
                for (int row = 0; row < height - 1; row++)
                {
                    int r = 0, g = 0, b = 0;
                    Color color = orginImage.GetPixel(col, row);
                    Color neighbor = orginImage.GetPixel(col + 1, row + 1);
                    //size of the convolution mask = 1 
                    //gray图像转换效果最好 但也可用于彩色图像 
                    r = Math.Abs(color.R - neighbor.R + 128);
                    g = Math.Abs(color.G - neighbor.G + 128);
                    b = Math.Abs(color.B - neighbor.B + 128);
                    if (r > 255) r = 255;
                    if (r < 0) r = 0;
                    if (g > 255) g = 255;
                    if (g < 0) g = 0;
                    if (b > 255) b = 255;
                    if (b < 0) b = 0;
                    resultImage.SetPixel(col, row, Color.FromArgb(r, g, b));
                }
            }
            return resultImage;
        }
    }
}
