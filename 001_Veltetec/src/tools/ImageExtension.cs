using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Veltetec.tools
{
    public static class ImageExtension
    {
        /// <summary>
        /// Saves the image in the format its file extension names (jpg, bmp, png, gif, tif); any
        /// other extension is saved as JPEG.
        /// </summary>
        public static void SaveFormatAsFileExt(this Image image, string fileName)
        {
            ImageFormat format;
            switch (Path.GetExtension(fileName).ToLower())
            {
                case ".bmp": format = ImageFormat.Bmp; break;
                case ".png": format = ImageFormat.Png; break;
                case ".gif": format = ImageFormat.Gif; break;
                case ".tif":
                case ".tiff": format = ImageFormat.Tiff; break;
                default: format = ImageFormat.Jpeg; break;
            }
            image.Save(fileName, format);
        }
    }
}
