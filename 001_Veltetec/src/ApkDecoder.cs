/*
 * Opens the package as a zip archive, copies its AndroidManifest.xml entry into memory and walks
 * that binary XML chunk by chunk. The string pool chunk is decoded into an array first, and the
 * "manifest" start element is then read through that array to set PkgName and AppVersionCode.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Veltetec
{
    /// <summary>
    /// Reads an Android package's name and version code from its binary AndroidManifest.xml, and
    /// its size.
    /// </summary>
    public class ApkDecoder
    {
        public ApkDecoder(string apkPath)
        {
            // The size is set before the archive is opened, so it is known even when the archive
            // has no manifest entry and the name and version code stay empty.
            ApkSize = new FileInfo(apkPath).Length;
            using (ZipArchive zip = ZipFile.OpenRead(apkPath))
            {
                ZipArchiveEntry entry = zip.GetEntry("AndroidManifest.xml");
                if (entry == null)
                    return;
                using (var ms = new MemoryStream())
                {
                    using (Stream s = entry.Open())
                        s.CopyTo(ms);
                    ReadManifest(ms.ToArray());
                }
            }
        }

        public string PkgName { get; private set; } = "";
        public string AppVersionCode { get; private set; } = "";
        public long ApkSize { get; private set; }

        /// <summary>
        /// Walks the chunks of the binary XML: the string pool, then the manifest element's
        /// attributes "package" and "versionCode".
        /// </summary>
        private void ReadManifest(byte[] x)
        {
            string[] strings = new string[0];
            // The file header's own size sits at offset 2, so the first chunk starts right after
            // it.
            int pos = BitConverter.ToUInt16(x, 2);
            while (pos + 8 <= x.Length)
            {
                int type = BitConverter.ToUInt16(x, pos), header = BitConverter.ToUInt16(x, pos + 2), size = BitConverter.ToInt32(x, pos + 4);
                // A zero or negative chunk size would never advance pos, so the walk stops instead
                // of looping.
                if (size <= 0)
                    return;
                if (type == 0x0001)
                    strings = ReadStrings(x, pos);
                else if (type == 0x0102 && Str(strings, BitConverter.ToInt32(x, pos + 20)) == "manifest")
                {
                    // Attributes begin at the chunk's header size plus the offset at 24, and count
                    // of them follow, each step bytes long.
                    int start = pos + header + BitConverter.ToUInt16(x, pos + 24), step = BitConverter.ToUInt16(x, pos + 26), count = BitConverter.ToUInt16(x, pos + 28);
                    for (int i = 0; i < count; i++)
                    {
                        int a = start + i * step;
                        string name = Str(strings, BitConverter.ToInt32(x, a + 4));
                        int raw = BitConverter.ToInt32(x, a + 8), data = BitConverter.ToInt32(x, a + 16);
                        // A non-negative raw value indexes a pool string. Otherwise the typed data
                        // integer is used, so a versionCode stored as data 42 reads "42".
                        string value = raw >= 0 ? Str(strings, raw) : data.ToString();
                        if (name == "package")
                            PkgName = value;
                        else if (name == "versionCode")
                            AppVersionCode = value;
                    }
                    // Only the first manifest element is read.
                    return;
                }
                pos += size;
            }
        }

        private static string Str(string[] strings, int index)
        {
            return index >= 0 && index < strings.Length ? strings[index] : "";
        }

        private static string[] ReadStrings(byte[] x, int chunk)
        {
            int count = BitConverter.ToInt32(x, chunk + 8), start = chunk + BitConverter.ToInt32(x, chunk + 20);
            bool utf8 = (BitConverter.ToInt32(x, chunk + 16) & 0x100) != 0;
            int offsets = chunk + BitConverter.ToUInt16(x, chunk + 2);
            var result = new string[count];
            for (int i = 0; i < count; i++)
            {
                int p = start + BitConverter.ToInt32(x, offsets + i * 4);
                if (utf8)
                {
                    // A UTF-8 entry holds a character length and then a byte length, each taking
                    // two bytes when its top bit is set. The first of these is skipped.
                    p += (x[p] & 0x80) != 0 ? 2 : 1;
                    // This is the byte length: 0x81 0x20 gives (0x01 << 8) | 0x20 = 288.
                    int len = (x[p] & 0x80) != 0 ? ((x[p] & 0x7F) << 8) | x[p + 1] : x[p];
                    p += (x[p] & 0x80) != 0 ? 2 : 1;
                    result[i] = Encoding.UTF8.GetString(x, p, len);
                }
                else
                {
                    int len = BitConverter.ToUInt16(x, p);
                    if ((len & 0x8000) != 0)
                    {
                        // A set top bit marks a two-unit length whose low 15 bits are the high
                        // half, so the units 0x8001 0x0002 give 65538.
                        len = ((len & 0x7FFF) << 16) | BitConverter.ToUInt16(x, p + 2);
                        p += 2;
                    }
                    // The length counts 16-bit units, so len * 2 bytes are read after the length
                    // field.
                    result[i] = Encoding.Unicode.GetString(x, p + 2, len * 2);
                }
            }
            return result;
        }
    }
}
