using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Veltetec.Motor;
using Xunit;

namespace Veltetec.Tests
{
    public class LibTests
    {
        /// <summary>
        /// A move (0x4D 'W', up by 100 steps) goes out as one HLBYPASS frame to an MCU stand-in on
        /// this machine, and the MCU's reply frame reaches ActionParseCommand.
        /// </summary>
        [Fact]
        public void MotorServiceSendsMoveFrameOverTcpAndPassesReplyOn()
        {
            byte[] move = { 0x4D, 0x57, 0x00, 0x04, 0x2F, 0x00, 0x64 };
            // "HLBYPASS", length 7 LE, CRC-16/ARC 0xF1A1 LE, then the data
            byte[] expected = { 0x48, 0x4C, 0x42, 0x59, 0x50, 0x41, 0x53, 0x53, 0x07, 0x00, 0xA1, 0xF1, 0x4D, 0x57, 0x00, 0x04, 0x2F, 0x00, 0x64 };
            byte[] status = { 0x4D, 0x52, 0x00, 0x00, 0x64 };
            byte[] reply = BypassModel.GetSendPack(status).ToByteArray();

            var listener = new TcpListener(IPAddress.Loopback, 8806);
            listener.Start();
            try
            {
                Task<byte[]> mcu = Task.Run(() =>
                {
                    using (TcpClient c = listener.AcceptTcpClient())
                    {
                        NetworkStream s = c.GetStream();
                        byte[] buf = new byte[256];
                        int n = s.Read(buf, 0, buf.Length);
                        s.Write(reply, 0, reply.Length);
                        return buf.Take(n).ToArray();
                    }
                });
                byte[] received = null;
                var service = new MotorService(new MotorTcpClient("127.0.0.1"), null);
                service.ActionParseCommand += r => received = r;
                service.Connect();
                Assert.True(service.IsConnected());

                service.SendCommand(move);

                Assert.Equal(expected, mcu.Result);
                BypassModel answer = BypassModel.GetReceivePack(received);
                Assert.True(answer.IsValidPacked());
                Assert.Equal(status, answer.Data);
                service.CloseClient();
            }
            finally
            {
                listener.Stop();
            }
        }
        /// <summary>
        /// new FrameClass(ini) takes the language from the section named for the product ([Veltetec])
        /// of the settings ini, and the paths and start modes (by name or number) from [AdsetForm],
        /// where the settings form writes them; keys it lacks keep their defaults.
        /// </summary>
        [Fact]
        public void FrameClassReadsLanguageAndSettingsSectionsOfSettingsIni()
        {
            string ini = Path.Combine(Path.GetTempPath(), "frame-" + Guid.NewGuid().ToString("N") + ".ini");
            File.WriteAllLines(ini, new[]
            {
                "[Veltetec]", "Language=0x0804.ini", "PictureSavePath=/elsewhere",
                "[AdsetForm]", "PictureSavePath=/pics", "VideoSavePath=/videos",
                "AppMode=Doc", "CamMode=1", "WifiMode=1",
            });

            var frame = new FrameClass(ini);

            Assert.Equal("0x0804.ini", frame.LangFileName);
            Assert.Equal("/pics", frame.PictureSavePath);
            Assert.Equal("/videos", frame.VideoSavePath);
            Assert.Equal("/pics", frame.PDFSavePath);
            Assert.Equal(AppMode.Doc, frame.AppMode);
            Assert.Equal(Veltetec.oComponent.SplitMode.Two, frame.CamMode);
            Assert.Equal("1", frame.WifiMode);
            File.Delete(ini);
        }

        /// <summary>
        /// A dark grey pair packed by RGB2YUV422 and unpacked by YUV2RGB422 comes back as the same
        /// grey: both sides use the same (studio) range.
        /// </summary>
        [Fact]
        public void YuvRoundTrip_KeepsADarkGrey()
        {
            var processor = new 格式转换.ImageProcessor();
            byte[] grey = Enumerable.Repeat((byte)20, 6).ToArray();

            processor.RGB2YUV422(grey, out byte[] yuv, 2);
            processor.YUV2RGB422(yuv, out byte[] back, 2);

            Assert.All(back, b => Assert.InRange(b, 18, 22));
        }
    }
}
