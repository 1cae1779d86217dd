// Part of the stand-in for the NT stream SDK: the file its recorder writes, an MP4 (ISO base media) file with one video
// track whose samples are the frames as JPEG pictures, each lasting until the next one was taken.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;

namespace NT
{
    sealed class Mp4Writer
    {
        const int TimeScale = 1000;
        readonly FileStream file;
        readonly int width, height;
        readonly List<int> offsets = new List<int>(), sizes = new List<int>(), times = new List<int>();

        public Mp4Writer(string path, int width, int height)
        {
            this.width = width;
            this.height = height;
            file = new FileStream(path, FileMode.Create, FileAccess.Write);
            Write(Box("ftyp", Text("isom"), Int(512), Text("isom"), Text("mp41")));
            Write(Int(0), Text("mdat"));
        }

        public int Frames => sizes.Count;

        // A frame taken at the given time (in milliseconds from the start).
        public void AddFrame(Bitmap frame, int time)
        {
            using (var jpeg = new MemoryStream())
            {
                frame.Save(jpeg, ImageFormat.Jpeg);
                offsets.Add((int)file.Position);
                sizes.Add((int)jpeg.Length);
                times.Add(time);
                jpeg.WriteTo(file);
            }
        }

        // The movie's header (its tables of where each sample lies and how long it lasts) follows the samples.
        public void Close(int endTime)
        {
            int mdatEnd = (int)file.Position, duration = endTime;
            file.Position = 24;
            Write(Int(mdatEnd - 24));
            file.Position = mdatEnd;
            byte[] matrix = Int(0x10000, 0, 0, 0, 0x10000, 0, 0, 0, 0x40000000);
            int[] deltas = times.Select((t, i) => (i + 1 < times.Count ? times[i + 1] : endTime) - t).ToArray();
            Write(Box("moov",
                FullBox("mvhd", 0, Int(0, 0, TimeScale, duration, 0x10000), Short(0x100), new byte[10], matrix, new byte[24], Int(2)),
                Box("trak",
                    FullBox("tkhd", 3, Int(0, 0, 1, 0, duration), new byte[8], Short(0, 0, 0, 0), matrix, Int(width << 16, height << 16)),
                    Box("mdia",
                        FullBox("mdhd", 0, Int(0, 0, TimeScale, duration), Short(0x55C4, 0)),
                        FullBox("hdlr", 0, Int(0), Text("vide"), new byte[12], Text("VideoHandler\0")),
                        Box("minf",
                            FullBox("vmhd", 1, new byte[8]),
                            Box("dinf", FullBox("dref", 0, Int(1), FullBox("url ", 1))),
                            Box("stbl",
                                FullBox("stsd", 0, Int(1), Box("jpeg", new byte[6], Short(1), new byte[16], Short(width, height),
                                    Int(0x480000, 0x480000, 0), Short(1), new byte[32], Short(24, -1))),
                                FullBox("stts", 0, Int(deltas.Length), Int(deltas.SelectMany(d => new[] { 1, d }).ToArray())),
                                FullBox("stsc", 0, Int(1, 1, 1, 1)),
                                FullBox("stsz", 0, Int(0, sizes.Count), Int(sizes.ToArray())),
                                FullBox("stco", 0, Int(offsets.Count), Int(offsets.ToArray()))))))));
            file.Close();
        }

        void Write(params byte[][] parts) { foreach (var p in parts) file.Write(p, 0, p.Length); }

        static byte[] Box(string type, params byte[][] content)
        {
            var box = Int(8 + content.Sum(c => c.Length)).Concat(Text(type));
            return box.Concat(content.SelectMany(c => c)).ToArray();
        }
        static byte[] FullBox(string type, int flags, params byte[][] content) => Box(type, new[] { Int(flags) }.Concat(content).ToArray());
        static byte[] Int(params int[] values) => values.SelectMany(v => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }).ToArray();
        static byte[] Short(params int[] values) => values.SelectMany(v => new[] { (byte)(v >> 8), (byte)v }).ToArray();
        static byte[] Text(string s) => Encoding.ASCII.GetBytes(s);
    }
}
