using System;
using System.Drawing;
using System.IO;

namespace oModules
{
    /// <summary>
    /// Reads a JPEG's size and resolution from its header without decoding the picture.
    /// </summary>
    public static class FastgetJpgSize
    {
        /// <summary>
        /// size is 0x0 when the header can't be read; pt_x/pt_y are the JFIF dots per inch
        /// (0 when absent).
        /// </summary>
        public static void getJpgSize(string fileName, out Size size, out float pt_x, out float pt_y)
        {
            size = Size.Empty;
            pt_x = pt_y = 0;
            try
            {
                using (BinaryReader r = new BinaryReader(File.OpenRead(fileName)))
                {
                    if (r.ReadByte() != 0xFF || r.ReadByte() != 0xD8)
                        return;
                    while (r.BaseStream.Position < r.BaseStream.Length)
                    {
                        if (r.ReadByte() != 0xFF)
                            return;
                        byte marker = r.ReadByte();
                        while (marker == 0xFF)
                            marker = r.ReadByte();
                        int len = (r.ReadByte() << 8) | r.ReadByte();
                        long next = r.BaseStream.Position + len - 2;
                        if (marker == 0xE0 && len >= 16 && new string(r.ReadChars(5)) == "JFIF\0")
                        {
                            r.ReadBytes(2);
                            byte units = r.ReadByte();
                            int dx = (r.ReadByte() << 8) | r.ReadByte(), dy = (r.ReadByte() << 8) | r.ReadByte();
                            float scale = units == 1 ? 1f : units == 2 ? 2.54f : 0f;
                            pt_x = dx * scale;
                            pt_y = dy * scale;
                        }
                        else if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                        {
                            r.ReadByte();
                            int h = (r.ReadByte() << 8) | r.ReadByte(), w = (r.ReadByte() << 8) | r.ReadByte();
                            size = new Size(w, h);
                            return;
                        }
                        r.BaseStream.Position = next;
                    }
                }
            }
            catch (EndOfStreamException)
            {
            }
        }
    }

    public static class oImageHelper
    {
        /// <summary>
        /// Size of the picture in the file; throws when the file is not a readable image.
        /// </summary>
        public static Size GetImageSize(FileInfo file)
        {
            using (FileStream fs = file.OpenRead())
            using (Image img = Image.FromStream(fs, false, false))
                return img.Size;
        }
    }
}
