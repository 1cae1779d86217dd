/*
 * Frames byte payloads as an 8-byte ASCII header, a little-endian 16-bit length, a little-endian
 * CRC-16 of the payload, and then the payload itself. GetSendPack fills a model for sending and
 * ToByteArray lays it out. GetReceivePack parses a received buffer, skipping past a newline when
 * the buffer is shorter than its declared frame, and marks the model valid only when the CRC
 * matches. CRC16 computes the checksum from a 256-entry table built once in its static
 * constructor.
 */
using System;
using System.Linq;
using System.Text;

namespace Veltetec.Motor
{
    public class BypassModel
    {
        public static byte[] PackHeadBytes = Encoding.ASCII.GetBytes("HLBYPASS");
        public static byte[] ReveiveOKPackBytes = Encoding.ASCII.GetBytes(" OK!\r\n");
        public byte[] Magic { get; private set; }
        public byte[] Data { get; private set; }
        public int DataLen { get; private set; }
        public UInt16 Crc16 { get; private set; }
        private bool isValid = false;

        public bool IsValidPacked()
        {
            return isValid;
        }

        public static BypassModel GetSendPack(byte[] data)
        {
            BypassModel ret = new BypassModel();
            ret.Magic = PackHeadBytes;
            ret.Data = data;
            ret.DataLen = data.Length;
            ret.Crc16 = CRC16.ComputeChecksum(data);
            return ret;
        }

        public static BypassModel GetReceivePack(byte[] data)
        {
            BypassModel ret = new BypassModel();
            if (data == null || ((data.Length - PackHeadBytes.Length) < 4))
            {
                return ret; //data lenght too small
            }
            // The length is bytes 8 and 9, low byte first. For example, 0x2C then 0x01 give 300,
            // so the buffer must hold at least 312 bytes.
            var dataLen = data[PackHeadBytes.Length] + (data[PackHeadBytes.Length + 1] << 8);
            if (((data.Length - PackHeadBytes.Length - 4) - dataLen) < 0)
            {
                // A short frame is treated as noise: everything up to and including the first byte
                // 10 is dropped, and parsing restarts on the rest.
                var newlineIndex = Array.IndexOf(data, (byte)10); //\n
                if (newlineIndex >= 0)
                {
                    return GetReceivePack(data.Skip(newlineIndex + 1).ToArray());
                }
                else
                {
                    return ret;
                }
            }
            byte[] dataSlice = new byte[dataLen];
            Array.Copy(data, PackHeadBytes.Length + 4, dataSlice, 0, dataLen);
            var crc16 = CRC16.ComputeChecksum(dataSlice);
            var recCrc16 = (ushort)(data[PackHeadBytes.Length + 2] + (data[PackHeadBytes.Length + 3] << 8));
            if (recCrc16 != crc16)
            {
                return ret; //crc16 invalid
            }
            // The header bytes are copied as received; only the CRC is checked.
            ret.Magic = new byte[PackHeadBytes.Length];
            Array.Copy(data, 0, ret.Magic, 0, PackHeadBytes.Length);
            ret.DataLen = dataLen;
            ret.Data = dataSlice;
            ret.isValid = true;
            return ret;
        }

        public byte[] ToByteArray()
        {
            // The 12 bytes are the 8 header bytes plus 2 length bytes and 2 CRC bytes; only the
            // low 16 bits of DataLen are written.
            byte[] ret = new byte[12 + Data.Length];
            Array.Copy(Magic, 0, ret, 0, 8);
            ret[8] = (byte)((DataLen) & 0xff);
            ret[9] = (byte)((DataLen >> 8) & 0xff);
            ret[10] = (byte)((Crc16) & 0xff);
            ret[11] = (byte)((Crc16 >> 8) & 0xff);
            Array.Copy(Data, 0, ret, 12, Data.Length);
            return ret;
        }
    }

    public class CRC16
    {
        static readonly ushort[] crc_tab16;
        /// <summary>
        /// This is the reflected form of polynomial 0x8005 with an initial value of 0, the
        /// parameters known as CRC-16/ARC; an empty input gives 0.
        /// </summary>
        const ushort CRC_POLY_16 = 0xA001;
        static bool crc_tab16_init = false;
        static CRC16()
        {
            crc_tab16 = new ushort[256];
            crc_tab16_init = false;
            InitCrc16Tab();
        }
        static void InitCrc16Tab()
        {
            for (ushort i = 0; i < 256; i++)
            {
                ushort crc = 0;
                ushort c = i;

                for (ushort j = 0; j < 8; j++)
                {
                    if (((crc ^ c) % 2) != 0)
                    {
                        crc = (ushort)((crc >> 1) ^ CRC_POLY_16);
                    }
                    else
                    {
                        crc >>= 1;
                    }

                    c >>= 1;
                }
                crc_tab16[i] = crc;
            }
            crc_tab16_init = true;
        }
        public static ushort ComputeChecksum(byte[] inputStr)
        {
            if (!crc_tab16_init) InitCrc16Tab();

            ushort crc = 0;
            foreach (var t in inputStr)
                crc = (ushort)((crc >> 8) ^ crc_tab16[(crc ^ t) & 0xff]);

            return crc;
        }
    }
}
