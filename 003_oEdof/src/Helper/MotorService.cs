/*
 * Sends commands to a motor controller over a stream obtained from an IMotorClient, wrapping each
 * payload in a bypass packet. The packet holds 8 header bytes, a little-endian 16-bit length, a
 * little-endian 16-bit CRC of the payload, then the payload. MotorService connects first, then for
 * each command writes one packet and blocks for one read of the reply, which it passes raw to
 * ActionParseCommand subscribers. BypassModel.GetReceivePack can decode such replies, and CRC16
 * supplies the table-driven checksum used when building and checking packets.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.Linq;
using System.IO;

namespace oEdof.Helper
{
    class MotorService
    {
        /// <summary>
        /// Read timeout in milliseconds applied to the stream, so a wait for a reply ends with an
        /// exception after 60 seconds.
        /// </summary>
        private readonly int stream_timeout = 60000;
        private bool isConnected = false;
        /// <summary>
        /// Reply buffer reused by every command; each command performs one read of at most 1024
        /// bytes.
        /// </summary>
        private byte[] receiveBuffer = new byte[1024];
        private IMotorClient _motorClient;
        private Stream motorStream;
        private bool exitMark = false;
        public static bool isErrToExit = false;
        public event Action<byte[]> ActionParseCommand;
        public MotorService(IMotorClient motorClient)
        {
            _motorClient = motorClient;
        }

        public bool IsConnected()
        {
            return isConnected;
        }

        /// <summary>
        /// Failures are only printed and leave isConnected false; without a client nothing happens
        /// and isConnected also stays false.
        /// </summary>
        public void Connect()
        {
            try
            {
                if (_motorClient != null)
                {
                    _motorClient.Connect();
                    motorStream = _motorClient.GetStream();
                    // A stream without timeout support throws here, and the catch below then
                    // leaves isConnected false.
                    motorStream.ReadTimeout = stream_timeout;
                    isConnected = true;
                }

            }
            catch (Exception e)
            {
                string log = "创建到MCU的tcp连接异常：" + e.Message + e.StackTrace;
                Console.WriteLine("{0} {1}", DateTime.Now.ToString("HH:mm:ss.fff"), log);
            }
        }
        /// <summary>
        /// A null payload is ignored. Otherwise the payload is logged as hex, e.g. {0x01, 0xA0}
        /// prints "01 a0 ", then wrapped in a bypass packet and sent.
        /// </summary>
        public void SendCommand(byte[] datas)
        {
            if (datas == null)
            {
                return;
            }
            string data = "Send to MCU Data: ";
            for (int i = 0; i < datas.Length; i++)
            {
                data += datas[i].ToString("x2") + " ";
            }
            Console.WriteLine("{0} {1}", DateTime.Now.ToString("HH:mm:ss.fff"), data);
            datas = BypassModel.GetSendPack(datas).ToByteArray();
            try
            {
                // Without a connected stream nothing is sent, yet the 60 ms pause below still
                // happens.
                if (motorStream != null)
                {
                    // The lock keeps each write paired with its own read when several threads send
                    // commands.
                    lock (motorStream)
                    {
                        motorStream.Write(datas, 0, datas.Length);
                        // Blocks until the device replies or the read timeout expires; a timeout
                        // or I/O error lands in the catch and marks the service disconnected.
                        int read = motorStream.Read(receiveBuffer, 0, receiveBuffer.Length);
                        if (read > 0)
                        {
                            byte[] result = new byte[read];
                            System.Buffer.BlockCopy(receiveBuffer, 0, result, 0, read);
                            // Subscribers receive the raw bytes still in packet form and run on
                            // this thread while the lock is held.
                            this.ActionParseCommand?.Invoke(result);
                        }
                    }
                }
                // Fixed pause after each command, so back-to-back sends are spaced at least 60 ms
                // apart.
                Thread.Sleep(60);
            }
            catch (Exception ex)
            {
                string log = "发送MCU指令异常：" + ex.Message + ex.StackTrace;
                Console.WriteLine("{0} {1}", DateTime.Now.ToString("HH:mm:ss.fff"), log);
                isConnected = false;
            }
        }

        /// <summary>
        /// Closes the client and drops the stream reference, so later SendCommand calls send
        /// nothing; repeated calls find both fields null and skip them.
        /// </summary>
        public void CloseClient()
        {
            try
            {
                exitMark = true;
                if(receiveBuffer != null)
                {
                    Array.Clear(receiveBuffer, 0, receiveBuffer.Length);
                }
                if (_motorClient != null)
                {
                    _motorClient.Close();
                    _motorClient = null;
                }
                if (motorStream != null)
                {
                    motorStream = null;
                }
            }
            catch (Exception e)
            {
                string log = "关闭MCU的tcp连接异常：" + e.Message + e.StackTrace;
                Console.WriteLine("{0} {1}", DateTime.Now.ToString("HH:mm:ss.fff"), log);
            }
        }

        ~MotorService()
        {
            CloseClient();
        }

    }
    /// <summary>
    /// Reflected (least-significant-bit-first) CRC-16 with polynomial 0xA001 and initial value 0,
    /// computed a byte at a time from a 256-entry table.
    /// </summary>
    public class CRC16
    {
        private static readonly ushort[] crc_tab16 = new ushort[256];
        private static bool crc_tab16_init = false;
        private const ushort CRC_POLY_16 = 0xA001;

        static CRC16()
        {
            InitCrc16Tab();
        }

        /// <summary>
        /// Entry i is the register after pushing byte i through eight steps of the bitwise
        /// algorithm. For example, entry 0 is 0, and entry 1 steps through 0xA001, 0xF001, 0xD801,
        /// 0xCC01, 0xC601, 0xC301, 0xC181 to 0xC0C1.
        /// </summary>
        private static void InitCrc16Tab()
        {
            for (ushort i = 0; i < 256; i++)
            {
                ushort crc = 0;
                ushort c = i;
                for (ushort j = 0; j < 8; j++)
                {
                    if (((crc ^ c) & 0x0001) != 0)
                    {
                        crc = (ushort)((crc >> 1) ^ CRC_POLY_16);
                    }
                    else
                    {
                        crc = (ushort)(crc >> 1);
                    }
                    c = (ushort)(c >> 1);
                }
                crc_tab16[i] = crc;
            }
            crc_tab16_init = true;
        }


        /// <summary>
        /// Each byte is XORed into the register's low byte to select a table entry, which is XORed
        /// with the register shifted right by 8. For {0x01}: index 1, result 0xC0C1. Empty input
        /// returns 0 and a null array throws.
        /// </summary>
        public static ushort ComputeChecksum(byte[] inputStr)
        {
            if (!crc_tab16_init)
            {
                InitCrc16Tab();
            }
            ushort crc = 0;
            foreach (var c in inputStr)
            {
                crc = (ushort)((crc >> 8) ^ crc_tab16[(crc ^ c) & 0xff]);
            }
            return crc;
        }
    }

    //外设透传模块模式
    public class BypassModel
    {
        /// <summary>
        /// Eight ASCII bytes that start every packet built by ToByteArray.
        /// </summary>
        public static byte[] PackHeadBytes = System.Text.Encoding.ASCII.GetBytes("HLBYPASS");

        public static byte[] ReveiveOKPackBytes = System.Text.Encoding.ASCII.GetBytes(" OK!\r\n");


        public byte[] Magic { get; private set; }
        public byte[] Data { get; private set; }

        public int DataLen { get; private set; }

        public ushort Crc16 { get; private set; }

        bool isValid = false;
        public bool IsValidPacked()
        {
            return isValid;
        }
        /// <summary>
        /// Builds a send packet whose length is the payload length and whose CRC covers only the
        /// payload, not the header; a null payload throws.
        /// </summary>
        public static BypassModel GetSendPack(byte[] data)
        {
            return new BypassModel
            {
                Magic = PackHeadBytes,
                Data = data,
                DataLen = data.Length,
                Crc16 = CRC16.ComputeChecksum(data),
            };
        }

        /// <summary>
        /// Parses a packet that starts at offset 0. A buffer shorter than 12 bytes gives an invalid
        /// result, and e.g. a 3-byte payload needs 8 + 4 + 3 = 15 bytes.
        /// </summary>
        public static BypassModel GetReceivePack(byte[] data)
        {
            var ret = new BypassModel();
            if (data == null || data.Length - PackHeadBytes.Length < 4)
            {
                return ret;
            }
            // Little-endian length from bytes 8 and 9, e.g. 0x03 then 0x00 gives 3.
            int dataLen = data[PackHeadBytes.Length] + (data[PackHeadBytes.Length + 1] << 8);
            // When the buffer is too short for the declared payload, parsing restarts just after
            // the first newline byte, which skips a leading text line. Each retry shortens the
            // buffer, so the recursion ends.
            if (data.Length - PackHeadBytes.Length - 4 - dataLen < 0)
            {
                var index = System.Array.IndexOf(data, (byte)10);//"\n"
                if (index >= 0)
                {
                    return GetReceivePack(data.Skip(index+1).ToArray());
                }
                return ret;
            }
            var dataByts = new byte[dataLen];
            System.Array.Copy(data, PackHeadBytes.Length + 4, dataByts, 0, dataLen);
            ushort crc16 = CRC16.ComputeChecksum(dataByts);
            // The stored CRC in bytes 10 and 11, little-endian, must equal the CRC of the copied
            // payload; otherwise the result stays invalid.
            if ((ushort)(data[PackHeadBytes.Length + 2] + (data[PackHeadBytes.Length + 3] << 8)) != crc16)
            {
                //校验失败
                return ret;
            }
            ret.Magic = new byte[PackHeadBytes.Length];
            System.Array.Copy(data, 0, ret.Magic, 0, PackHeadBytes.Length);
            ret.DataLen = dataLen;
            ret.Data = dataByts;
            // Only a fully parsed packet with a matching checksum sets isValid; every early return
            // leaves it false with null Magic and Data.
            ret.isValid = true;
            return ret;
        }


        /// <summary>
        /// Lays out the header at bytes 0-7, length low and high at 8-9, CRC low and high at 10-11,
        /// and the payload from 12, so a 3-byte payload gives 15 bytes. Lengths above 65535 keep
        /// only their low 16 bits.
        /// </summary>
        public byte[] ToByteArray()
        {
            var result = new byte[12 + Data.Length];
            System.Array.Copy(Magic, 0, result, 0, 8);
            result[8] = (byte)(DataLen & 0xFF);
            result[9] = (byte)((DataLen >> 8) & 0xFF);

            result[10] = (byte)(Crc16 & 0xFF);
            result[11] = (byte)((Crc16 >> 8) & 0xFF);

            System.Array.Copy(Data, 0, result, 12, Data.Length);
            return result;
        }

    }
}
